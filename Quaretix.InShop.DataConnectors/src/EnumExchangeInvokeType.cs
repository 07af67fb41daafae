namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// The explicit values 0 and 1 keep stored or compared numbers stable.
    /// </summary>
    public enum  EnumExchangeInvokeType
    {
        /// <summary>
        /// Manualy invoke by user
        /// </summary>
        MANUAL=0,
        /// <summary>
        /// Automation by sheduler
        /// </summary>
        SCHEDULED=1
    }
}
