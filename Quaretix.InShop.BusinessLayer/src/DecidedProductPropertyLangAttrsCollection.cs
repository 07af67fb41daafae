namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce jazykovych hodnot rozhodujicich vlastnosti
    /// </summary>
    public class DecidedProductPropertyLangAttrsCollection : BasicCollection
    {
        /// <summary>
        /// Parameterless constructor; the collection adds no members of its own.
        /// </summary>
        public DecidedProductPropertyLangAttrsCollection()
            : base()
        {
        }
    }
}
