namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Obsluha metod volanych z aplikacniho frameworku.
    /// </summary>
    public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
        public void ContentTreeNodeSelected(Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo treeItemInfo)
        {
        }

        /// <summary>
        /// Aktivuje zobrazeni uzivatelskeho rozhrani modulu jakozto aktivniho
        /// </summary>
        public bool ActivateControl()
        {
            return InstanceInfo.Instance.Activate();
        }

        /// <summary>
        /// Zpracovani udalosti, kdy je v aplikaci zmenen aktivni jazyk
        /// </summary>
        public void ActiveLanguageChanged(Quaretix.InShop.BusinessLayer.Language language)
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.ChangeLanguage();
        }
    }
}
