namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Price calculation item for a component of an assembly.
    /// </summary>
    public interface ICompItemForPriceCalc : ISubItemForPriceCalc
    {
		ComponentDiscountCollection ComponentDiscounts{get;}

        /// <summary>
        /// Object ComponentOfProduct for component.
        /// </summary>
        ComponentOfProduct ComponentOfProduct { get; }

        /// <summary>
        /// Selected product for component.
        /// </summary>
        IItemForPriceCalc SelectedProduct { get; }

        /// <summary>
        /// Cena komponenty
        /// </summary>
        Quaretix.InShop.Modules.PriceModule.PricesForComponent ComponentPrices { get; }

        /// <summary>
        /// Maximal count for order.
        /// </summary>
        new double Count { get; }

        /// <summary>
        /// Recalculates the component price.
        /// </summary>
        void RecalculateCompPrice();
    }
}
