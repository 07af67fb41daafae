namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Zpusob naplneni IExportable - pri exportu
    /// </summary>
    public enum EnumExportMode
    {
        /// <summary>
        /// Neexportuji se zadne objekty
        /// </summary>
        NONE ,

        /// <summary>
        /// vsechny objekty
        /// </summary>
        ALL ,

        /// <summary>
        /// pouze zmeny
        /// </summary>
        CHANGES
    }

}
