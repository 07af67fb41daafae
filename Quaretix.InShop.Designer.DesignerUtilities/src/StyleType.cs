namespace Quaretix.InShop.Designer.DesignerUtilities {
    /// <summary>
    /// Kind of a parsed stylesheet entry: a rule with its declarations, or a comment kept as raw text.
    /// </summary>
    public enum StyleType {
        Style,
        Comment
    }
}
