namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Selects which ExchangeEntity item a lookup returns.
    /// </summary>
    public enum ExchangeEntityItemType
    {
        /// <summary>
        /// definice pro vraceni prvniho cilu resp. prvni import nebo export ExchangeEntity prvku
        /// </summary>
        Transfers,
        
        /// <summary>
        /// Looks up a transfer by its ID.
        /// </summary>
        TransfersById,

        /// <summary>
        /// definice pro metodu resp. samotny prvek ExchangeEntity
        /// </summary>
        TransferElements
    }
}
