using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Interface pro popis akce
    /// </summary>
    public interface IInShopModuleActionInfo
    {
        /// <summary>
        /// Jméno akce
        /// </summary>
        string ActionName { get; set; }
        /// <summary>
        /// Popis akce
        /// </summary>
        string ActionDescription { get; set; }
        /// <summary>
        /// Parametry akce
        /// </summary>
        List<InShopModuleActionInfoParam> ActionParameters { get; set; }
    }

    /// <summary>
    /// Interface pro popis parametrů akce
    /// </summary>
    public interface IInShopModuleActionInfoParam
    {
        /// <summary>
        /// Jméno parametru
        /// </summary>
        string ParamName { get; set; }
        /// <summary>
        /// Popis parametru
        /// </summary>
        string ParamDescription { get; set; }
        /// <summary>
        /// Výchozí hodnota parametru
        /// </summary>
        object DefaultValue { get; set; }
        /// <summary>
        /// Je položka povinná
        /// </summary>
        bool Required { get; set; }
    }
}
