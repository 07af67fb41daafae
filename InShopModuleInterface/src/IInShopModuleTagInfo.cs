using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    /// <summary>
	/// Rozhraní popisu tagu
	/// </summary>
    public interface IInShopModuleTagInfo
    {
        /// <summary>
        /// Jméno tagu
        /// </summary>
        string TagName { get; set; }
        /// <summary>
        /// Popisek tagu
        /// </summary>
        string TagDescription { get; set; }
        /// <summary>
        /// Parametry tagu
        /// </summary>
        List<InShopModuleTagInfoParam> TagParameters { get; set; }
	}

    /// <summary>
    /// Rozhraní popisu parametru
    /// </summary>
    public interface IInShopModuleTagInfoParam
    {
        /// <summary>
        /// Jméno parametru
        /// </summary>
        string ParamName { get; set; }
        /// <summary>
        /// Popisek tagu
        /// </summary>
        string ParamDescription { get; set; }
        /// <summary>
        /// Výchozí hodnota tagu
        /// </summary>
        object DefaultValue { get; set; }
        /// <summary>
        /// Je parametr povinný?
        /// </summary>
        bool Required { get; set; }
    }
}
