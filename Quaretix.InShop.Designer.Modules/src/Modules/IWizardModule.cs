namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Interface oznacuje modul, ktery je wizardem.
    /// </summary>
    public interface IWizardModule
    {
        /// <summary>
        /// Metoda pro wizard rozhodne, zda ma byt wizard zobrazen (napr. pouze po instalaci...)
        /// </summary>
        bool ShowFirstRunWizardNeeded();
    }
}
