/*
 * Object with per-language attribute records that can add one per Language.
 */
namespace Quaretix.InShop.BusinessLayer
{
    public interface ILanguageDependant
    {
		BaseBusinessObject AddNewLanguageAttrs(InShop.BusinessLayer.Language inLanguage);
        InShop.BusinessLayer.BasicCollection LanguageAttrs { get; }
    }
}
