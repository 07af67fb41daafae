namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Panel that edits several CSS elements at once; OtherElements lists the names accepted by the
    /// per-element methods.
    /// </summary>
    public interface ICssGroupSettingsClientComponent: ICssSettingsClientComponent
    {
        /// <summary>
        /// pole elementu pro najiti a ulozeni 
        /// </summary>
        string[] OtherElements { get; }
        /// <summary>
        /// nastavi novou hodnotu - ukladani ne! - pro odpovidajici element
        /// </summary>
        /// <param name="element">Název elementu</param>
        /// <param name="value">hodnota</param>
        void SetElementValue(string element, string value);

        string GetElementValue(string element);

        void SetElementDefaultValue(string element, string value);

        /// <summary>
        /// Collects the CSS of all elements in the group, in a preview form when forPreview is
        /// true.
        /// </summary>
        string getAllCss(bool forPreview);
    }
}
