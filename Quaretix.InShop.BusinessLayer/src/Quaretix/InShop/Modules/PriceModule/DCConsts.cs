namespace Quaretix.InShop.Modules.PriceModule
{
    /// <summary>
    /// Values of the price-module settings that select how discounts are applied.
    /// </summary>
    public static class DCConsts
    {
        /// <summary>
        /// Setting AMOUNTPRICES/DISCOUNTAPPLY: which discounts apply to quantity-tier prices
        /// (0 none, 1 only personal and group discounts, 2 all).
        /// </summary>
        public enum AMOUNTPRICEDISCOUNTMODE
        {
            DISCOUNT_MINIMAL = 1,
        }
    }
}
