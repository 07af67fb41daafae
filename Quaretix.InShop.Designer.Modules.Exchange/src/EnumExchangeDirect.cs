namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// smer importu
    /// </summary>
    public enum EnumExchangeDirect {
        /// <summary>
        /// Smer dosud jeste neurcen
        /// </summary>
        UNDEFINED = 0,
        /// <summary>
        /// Import
        /// </summary>
        IMPORT = 1,
        /// <summary>
        /// Export
        /// </summary>
        EXPORT = 2
    }
}
