namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Rozhraní pro definování user control použitého v include controlu
    /// </summary>
    public interface IIncludedTemplate
    {
        #region Properties
        /// <summary>
        /// Aktuální cesta souboru templatu
        /// </summary>
        string TemplatePath { get; set; }
        #endregion
    }
}
