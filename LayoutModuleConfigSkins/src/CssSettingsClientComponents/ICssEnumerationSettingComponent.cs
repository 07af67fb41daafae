namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// interface pro komponenty, kterym se nastavi povolene hodnoty
    /// </summary>
    public interface ICssEnumerationSettingComponent
    {
        /// <summary>
        /// seznam povolenych hodnot
        /// </summary>
        string[] AllowedValues { get; set;}
    }
}
