/*
 * Names the editing commands as string values gathered in one static class, so callers refer to a
 * field instead of typing the command text. The commands cover text style, justification, colors,
 * font, links, indenting, undo and redo, selection, and inserting paragraphs, marquees, lists and
 * images.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Holds the command identifiers for the HTMLDocument.Execute method.
    /// </summary>
    public static class HTMLDocumentCommandIdentifiers
    {
        /// <summary>
        /// Each value is spelled exactly like its field name. The fields are static but neither
        /// const nor readonly, so an assignment anywhere changes the value that every later caller
        /// reads.
        /// </summary>
        public static string Bold = "Bold";
        public static string Italic = "Italic";
        public static string Underline = "Underline";
        public static string StrikeThrough = "StrikeThrough";
        public static string JustifyCenter = "JustifyCenter";
        public static string JustifyFull = "JustifyFull";
        public static string JustifyLeft = "JustifyLeft";
        public static string JustifyRight = "JustifyRight";
        public static string JustifyNone = "JustifyNone";
        public static string BackColor = "BackColor";
        public static string CreateLink = "CreateLink";
        public static string Unlink = "Unlink";
        public static string FontName = "FontName";
        public static string FontSize = "FontSize";
        public static string ForeColor = "ForeColor";
        public static string Indent = "Indent";
        public static string Outdent = "Outdent";
        public static string Undo = "Undo";
        public static string Redo = "Redo";
        public static string SelectAll = "SelectAll";
        public static string InsertParagraph = "InsertParagraph";
        public static string InsertMarquee = "InsertMarquee";
        public static string InsertOrderedList = "InsertOrderedList";
        public static string InsertUnorderedList = "InsertUnorderedList";
        public static string InsertImage = "InsertImage";
    }
}
