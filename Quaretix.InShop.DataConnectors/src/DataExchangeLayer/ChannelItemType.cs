namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Prvek kolekce Channels
    /// </summary>
    public enum ChannelItemType
    {
        /// <summary>
        /// Metoda pro vraceni vazebniho identifikatoru mezi obchodem a externi aplikaci
        /// </summary>
        Binding,
        /// <summary>
        /// Kolekce exportnich entit zajistujicich export/import dat o okolocich obsahu jako napr. "Produkt", "Zakaznik", "Obrazek" atd.
        /// </summary>
        Entites,
        /// <summary>
        /// Looks up the entities by name.
        /// </summary>
        EntitesByName,
        /// <summary>
        /// Metoda pro cteni umisteni pro jednotlive druhy data exportu, mimo logy vetsinou ISDF vstupu a vystup dat v ruznych formatech.
        /// </summary>
        Location
    }
}
