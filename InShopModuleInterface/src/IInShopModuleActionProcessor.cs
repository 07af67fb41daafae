using System.Collections.Generic;

using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.BusinessLayer;
using System.Web;

namespace Quaretix.InShop.Modules
{
	/// <summary>
    /// Rozhraní procesoru akcí
	/// </summary>
    public interface IInShopModuleActionProcessor
	{
		/// <summary>
		/// Registruje procesor akcí 
		/// </summary>
		/// <returns>Výsledek registrace</returns>
		bool RegisterActionProcessor();
		/// <summary>
		/// Inicializuje procesor akcí
		/// </summary>
		/// <param name="infrastructure">Infrastruktura</param>
		/// <returns>Uspěšnost inicializace</returns>
		bool Initialize(InShopModuleInfrastructure infrastructure);
        /// <summary>
        /// Zpracuje akci
        /// </summary>
        /// <param name="actionName">Jméno akce</param>
        /// <param name="parameters">Parametry akce</param>
        /// <returns>Výsledek zpracování akce</returns>
        InShopModuleActionProcessorResult ProcessAction(string actionName, InShopModuleParametersTable parameters);
        /// <summary>
        /// Vrací seznam podporovaných akcí
        /// </summary>
        /// <returns></returns>
        List<InShopModuleActionInfo> GetSupportedActions();
        /// <summary>
        /// Vrací jména page identifierů, které tento action podporuje
        /// </summary>
        /// <returns></returns>
        List<InshopModulePageIdentifierInfo> GetSupportedPageIdentifiers();
    }
}
