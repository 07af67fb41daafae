/*
 * Base node type whose named value lookup returns an empty string by default.
 */
using Quaretix.InShop.Modules.HtmlParser.Parser;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class HtmlTagNode : HtmlNode
    {

        internal virtual string getNodeValue(string nodeName)
        {
            return string.Empty;
        }

    }
}
