namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Typy pro metody Channels.metadata a kolekce Channles
    /// </summary>
    public enum MetadataTypes
    {
        /// <summary>
        /// Used when the kind cannot be determined.
        /// </summary>
        Uknow,
        /// <summary>
        /// Konfigurace aplikace InShop
        /// </summary>
        IniFile,
        /// <summary>
        /// log png connectoru
        /// </summary>
        LogFile,
        /// <summary>
        /// Slozka vedlejsiho exportu nebo importu InSHop.log
        /// </summary>
        LogFolder
    }
}
