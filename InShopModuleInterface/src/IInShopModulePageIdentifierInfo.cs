namespace Quaretix.InShop.Modules
{
    /// <summary>
	/// Rozhraní popisu info stránek
	/// </summary>
    public interface IInShopModulePageIdentifierInfo
    {
        /// <summary>
        /// Jméno identifieru
        /// </summary>
        string PageIdentName { get; set; }
        /// <summary>
        /// Poupis identiifieru stránky
        /// </summary>
        string PageIdentDescription { get; set; }
        /// <summary>
        /// Je to default identifier?
        /// </summary>
		bool IsDefault { get; set; }
    }
}
