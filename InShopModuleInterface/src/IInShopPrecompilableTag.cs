namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Interface pro tagy, které mohou být předkompilovány
    /// </summary>
    public interface IInShopPrecompilableTag
    {
        /// <summary>
        /// Zkontroluje vlastnosti tagu
        /// </summary>
        void CheckProperties();
        /// <summary>
        /// Přiřadí parametry tagu
        /// </summary>
        void AssignParams();
        /// <summary>
        /// Vrací výsledek předkompilovaného tagu
        /// </summary>
        /// <param name="shopManager">Instance ShopManageru</param>
        /// <param name="parameters">Parametry tagu</param>
        /// <returns>Výsledek předkompilovaného tagu</returns>
        object Precompile(IBaseShopManager shopManager, InShopModuleParametersTable parameters);
    }

}
