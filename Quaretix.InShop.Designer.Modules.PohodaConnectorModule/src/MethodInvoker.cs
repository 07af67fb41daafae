namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    /// <summary>
    /// Obsluha metod volanych z aplikacniho frameworku.
    /// </summary>
    public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// Zpracovani udalosti, kdy v navigacnim panelu byla vybrana alespon jedna polozka stromu
        /// </summary>
        /// <param name="treeItemInfo">Informace o vybrane polozce</param>
        public void ContentTreeNodeSelected(Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo treeItemInfo)
        {
         
        }

        /// <summary>
        /// Aktivuje zobrazeni uzivatelskeho rozhrani modulu jakozto aktivniho
        /// </summary>
        /// <returns>True, pokud aktivace probehla v poradku</returns>
        public bool ActivateControl()
        {
            // The return value is passed straight back to the framework as the activation result.
            // InstanceInfo.Instance is not checked for null here, unlike in ActiveLanguageChanged.
            return InstanceInfo.Instance.Activate();
        }

        /// <summary>
        /// Zpracovani udalosti, kdy je v aplikaci zmenen aktivni jazyk
        /// </summary>
        public void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
        {
            // A language change can arrive when no module instance exists, so the call is skipped
            // then.
            if (InstanceInfo.Instance != null)
            {
                // The language argument is not passed on.
                InstanceInfo.Instance.ChangeLanguage();
            }
        }
    }
}
