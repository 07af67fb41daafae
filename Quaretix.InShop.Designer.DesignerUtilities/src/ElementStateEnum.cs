namespace Quaretix.InShop.Designer.DesignerUtilities {
    /// <summary>
    /// Save state of a CSS element, ordered by strength: a larger value is a stronger change.
    /// Modified differs from the inherited value, New is an edit not saved yet.
    /// </summary>
    public enum ElementStateEnum {
        Unchanged,
        Modified,
        New
    }
}
