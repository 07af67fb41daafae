namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Selects the import or the export channels.
    /// </summary>
    public enum ChannelsItemType
    {
        /// <summary>
        /// Represent import Channels
        /// </summary>
        Import,
        /// <summary>
        /// Represent export Channels
        /// </summary>
        Export
    }
}
