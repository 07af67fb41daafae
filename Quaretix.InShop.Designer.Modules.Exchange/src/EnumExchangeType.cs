namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Agendy datové výměny jako bity PreExchange.ExchangeTypeNum / SyncAgend (katalog 1, zákazníci 2,
    /// web 4, nastavení 8, objednávky 16).
    /// </summary>
    public enum EnumExchangeType : int
    {
        ExchangeTypeCatalog = 1,
        ExchangeTypeCustomer = 2,
        ExchangeTypeLayout = 4,
        ExchangeTypeSettings = 8,
        ExchangeTypeOrder = 16
    }
}
