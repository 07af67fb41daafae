/*
 * Declares a two-member enumeration that separates the normal context from the quotedValue
 * context.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    enum ContextType
    {
        normal,
        quotedValue
    }
}
