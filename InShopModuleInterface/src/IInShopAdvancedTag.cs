/*
 * Describes advanced tags: a tag returns an info object with its name, description, group ID and
 * parameter list, and each parameter lists value entries that pair a default value with a profile
 * ID.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    /// <summary>
	/// Rozhraní rozšířeného tagu
	/// </summary>
    public interface IInShopAdvancedTag
    {
        InShopAdvancedTagInfo GetAdvancedTagInfo();
    }

    public interface IInShopAdvancedTagInfo
    {
        string TagName { get; set; }
        string TagDescription { get; set; }
        int TagGroupID { get; set; }

        List<InShopAdvancedTagParamInfo> TagParams { get; set; }
    }

    /// <summary>
    /// With no access modifier, this interface and the next are internal to this assembly, unlike
    /// the two public ones above.
    /// </summary>
    interface IInShopAdvancedTagParamInfo
    {  
        string ParamName { get; set; }
        string ParamDescription { get; set; }

        List<InShopAdvancedTagParamValueInfo> ParamValues { get; set; }

    }

    interface IInShopAdvancedTagParamValueInfo
    {
        object DefaultValue { get; set; }
        int ProfileID { get; set; }

    }
}
