using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Rozhraní procesoru pro inShop tagy
	/// </summary>
	public interface IInShopModuleTagProcessor
	{
		/// <summary>
		/// Registruje procesor tagu
		/// </summary>
		/// <returns>Výsledek registrace</returns>
		bool RegisterTagProcessor();
		/// <summary>
		/// Inicializuje procesor tagu
		/// </summary>
		/// <param name="infrastructure">Infrastruktura procesoru tagu</param>
		/// <returns>Jestli byla inicializace úspěšná</returns>
		bool Initialize(InShopModuleInfrastructure infrastructure);
		/// <summary>
		/// Zpracuje tag
		/// </summary>
		/// <param name="tagName">Tag</param>
		/// <param name="parameters">Parametry tagu</param>
		/// <returns>Zpracovaný záznam</returns>
		object ProcessTag(string tagName, InShopModuleParametersTable parameters);
        /// <summary>
        /// Zpracuje tag
        /// </summary>        
        /// <param name="parentIdentity">Identifikátor rodičovského záznamu</param>
        /// <param name="tagName">Tag</param>
		/// <param name="parameters">Parametry tagu</param>
		/// <returns>Zpracovaný záznam</returns>
		object ProcessTag(string parentIdentity, string tagName, InShopModuleParametersTable parameters);
        /// <summary>
        /// Vrací kolekci podle zadaného tagName
        /// </summary>
        /// <param name="tagName">Jméno tagu</param>
        /// <param name="parameters">Parametry</param>
        /// <returns>Kolekce podle jména tagu</returns>
        IInShopCollection GetCollection(string tagName, InShopModuleParametersTable parameters);
        /// <summary>
        /// Vrací kolekci podle zadaného identifikátoru a jména tagu
        /// </summary>
        /// <param name="tagName">Jméno tagu</param>
        /// <param name="Identity">Identifikátor tagu</param>
        /// <param name="parameters">Parametry</param>
        /// <returns></returns>
        IInShopCollection GetCollection(string tagName, string Identity, InShopModuleParametersTable parameters);
        /// <summary>
        /// Vrací podporované tagy
        /// </summary>
        /// <returns>Podporované tagy</returns>
        List<InShopModuleTagInfo> GetSupportedTags();
    }
}
