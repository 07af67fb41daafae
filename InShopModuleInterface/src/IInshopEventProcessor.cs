namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Rozhraní pro process událostí
    /// </summary>
	public interface IInshopEventProcessor : IInShopModuleActionProcessor
    {
        /// <summary>
        /// Vrací popis eventu
        /// </summary>
        /// <returns>Popis eventu</returns>
        string GetDescription();
        /// <summary>
        /// Je event povolený?
        /// </summary>
        /// <returns>True - event je povolen</returns>
        bool IsEnabled();
        /// <summary>
        /// Registrace eventu
        /// </summary>
        /// <returns>True - event je registrován</returns>
        bool RegisterEventProcessor();
        
    }
}
