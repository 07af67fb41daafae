namespace Quaretix.InShop.Designer.DesignerUtilities {
    /// <summary>
    /// Browser family a CSS value is written for: the unprefixed syntax, the IE filters and the
    /// vendor-prefixed gradients (WebkitOld is the old -webkit-gradient(linear, ...) form).
    /// </summary>
    public enum BrowserCompatibilityEnum {
        standard,
        IE8,
        IE9,
        IE10,
        Mozilla,
        Opera,
        Webkit,
        WebkitOld
    }
}
