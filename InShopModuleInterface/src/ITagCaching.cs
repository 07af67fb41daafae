namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Kontext cachování tagů
    /// </summary>
    public interface ITagCachingContext
    {
        /// <summary>
        /// Přidá cestu templatu
        /// </summary>
        /// <param name="templatePath">Cesta templatu</param>
        void AddTemplatePath(string templatePath);
        /// <summary>
        /// Nastaví volbu cachování tagu
        /// </summary>
        /// <param name="value">Volba cachování</param>
        void SetTagCachingOption(ITagCachingOption value);
    }

    /// <summary>
    /// Volba cachování tagu
    /// </summary>
    public interface ITagCachingOption
    {
        /// <summary>
        /// Hodnota volby
        /// </summary>
        EnumTagCachingOption Option { get; }
    }
}
