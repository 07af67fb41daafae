using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Metody modulu Nastavení volané jménem (Settings.InvokeMethod); pracuje jen přes InstanceInfo.
    /// </summary>
    public class MethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// Vybraná položka stromu agend: zobrazí stránku nastavení se stejným číslem (TabID).
        /// </summary>
        public void ContentTreeNodeSelected(TreeItemInfo treeItemInfo)
        {
            if (InstanceInfo.Instance != null && treeItemInfo != null)
                InstanceInfo.Instance.ShowSettingsTab(treeItemInfo.ItemID);
        }

        public void SettingsOnTabChanged()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.SettingsOnTabChanged();
        }

        public void SettingsOnTabNotChanged()
        {
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.SettingsOnTabNotChanged();
        }
    }
}
