namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    /// <summary>
    /// Typ tagu v sade Box, Paragraph, Inline
    /// </summary>
    public enum HtmlTagTypeEnum
    {
        /// <summary>
        /// zacatek dokumentu
        /// </summary>
        DOCUMENT,
        /// <summary>
        /// Tag na konci obsahuje oddelovac radku a pote nasleduje text
        /// </summary>
        BOX,
        /// <summary>
        /// Tag obsahujici text odradkovany od predhozi a nasledujiciho tagu
        /// </summary>
        PARAGRAPH, 
        /// <summary>
        /// Tag obsahujici text obklopeny ostatnimi tagy nebo textem
        /// </summary>
        INLINE,
        /// <summary>
        /// Typ tagu neni znam
        /// </summary>
        UNKNOWN
    }
}
