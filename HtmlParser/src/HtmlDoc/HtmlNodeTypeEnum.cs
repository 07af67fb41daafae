namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{

    /// <summary>
    /// Declares the six public node kinds, from TAG to TAGATTRIBUTE.
    /// </summary>
    public enum HtmlNodeTypeEnum
    {
        TAG,
        TEXT,
        WHITESPACE, 
        REMARK, 
        CDATA, 
        TAGATTRIBUTE
    }
}
