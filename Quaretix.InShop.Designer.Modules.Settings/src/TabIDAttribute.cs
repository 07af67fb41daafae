using System;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Číslo položky stromu agend, kterou stránka nastavení zobrazuje; ModuleControl podle něj
    /// hledá typ stránky (GetSettingsTabType).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class TabIDAttribute : Attribute
    {
        private int tabID;

        public TabIDAttribute(int tabID)
        {
            this.tabID = tabID;
        }

        public int TabID
        {
            get { return tabID; }
        }
    }
}

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Čísla stránek nastavení (položky stromu agend modulu Nastavení).
    /// </summary>
    public enum TabNames
    {
        Settings_ServerCommunication = 900100,
        Settings_DataExchange = 900110,
        GlobalSetSectionSettings = 900120,
        Settings_PriceRules = 900130,
        Settings_FriendlyURLSetting = 900140,
        Settings_ESSetting = 900150,
        Settings_SchedulerErrorSettings = 900160
    }
}
