/*
 * Scan state for bracket depth and quoting, changed by getNextPosition.
 */
namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    class ExpressionContext
    {
        public ContextType type = ContextType.normal;
        public char quot = '\0';
        public int openedBrackets = 0;
    }
}
