namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Services As Order Item Enum.
    /// </summary>
    public enum ServicesAsOrderItem
    {
        /// <summary>
        /// The always Export as order item.
        /// </summary>
        Always,

        /// <summary>
        /// Never export order item.
        /// </summary>
        Never,

        /// <summary>
        /// Only order item with value. Value <> 0.
        /// </summary>
        OnlyWithValue,

        /// <summary>
        /// Only order item with value and discount. Value <> 0 | Discount <> 0.
        /// </summary>
        OnlyWithValueAndDiscount
    }
}
