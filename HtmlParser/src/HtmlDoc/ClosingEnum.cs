/*
 * Declares an internal six-member enumeration of closing states, from UNCLOSED to UNOPENED.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    internal enum ClosingEnum
    {
        UNCLOSED,
        NORMAL_CLOSED,
        SINGLE,
        AUTO_CLOSED_SINGLE,
        AUTO_CLOSED_WITHCHILDREN,
        UNOPENED,
    }
}
