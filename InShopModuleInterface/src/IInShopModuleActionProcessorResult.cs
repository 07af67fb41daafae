namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Rozhraní výsledku zpracování akce
	/// </summary>
    public interface IInShopModuleActionProcessorResult
	{
		/// <summary>
		/// Nastavení výsledku akce
		/// </summary>
		bool Result { get; set; }
		/// <summary>
        /// Jméno page identifieru určující stránku, která bude zobrazena v dalším kroku
		/// </summary>
        string PageIdentifier { get; set; }
		/// <summary>
        /// Bylo požadováno přesměrování na jinou stránku
		/// </summary>
        bool Redirected { get; set; }
		/// <summary>
        /// Cíl pro přesměrování
		/// </summary>
        string RedirectUrl { get; set; }
        /// <summary>
        /// Následující akce, která se má provést
        /// </summary>
        InShopNextAction NextAction { get; set; }

    }
}
