/*
 * Declares five closing results, named like the ClosingEnum members but without UNOPENED.
 */
namespace Quaretix.InShop.Modules.HtmlParser.Parser
{
    internal enum CloseTagResult
    {
        UNCLOSED,
        NORMAL_CLOSED,
        SINGLE,
        AUTO_CLOSED_SINGLE,
        AUTO_CLOSED_WITHCHILDREN
    }
}
