namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Adds further element names to a group panel; the list can only be set.
    /// </summary>
    public interface ICssGroupSettingsClientComponent2 : ICssGroupSettingsClientComponent,ICssSettingsClientComponent
    {
        /// <summary>
        /// rozsiruje nastaveni adalsich elementu. Protoze pri volani setElementValue asi nejde pouzit urlk
        /// </summary>
        string[] NextElements { set; }
    }
}
