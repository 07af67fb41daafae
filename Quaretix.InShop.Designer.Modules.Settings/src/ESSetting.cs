/*
 * Settings page for a login name and a password, stored per warehouse in a connection-string
 * section; only the password is kept encrypted.
 */
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Ostatní nastavení: přihlášení, pod kterým se k datovému skladu aktivního obchodu připojují
    /// výměna dat s ekonomickým systémem a plánovač (Shop.DatabaseLayer.ConnectionString.N).
    /// </summary>
    [TabID(900150)]
    public class ESSetting : SettingsControls.ConfigSettingsPage, ISettingsInterface
    {
        public ESSetting()
        {
            Name = "ESSetting";
            AddRow("BusinessLayerUID", InstanceInfo.Infrastructure.LanguageManager.GetString(1682), false);
            AddRow("BusinessLayerPWD", InstanceInfo.Infrastructure.LanguageManager.GetString(1683), true);
        }

        protected override string Section
        {
            // The active warehouse index ends the section name, e.g. index 2 gives
            // Shop.DatabaseLayer.ConnectionString.2, so each warehouse keeps its own login.
            get { return "Shop.DatabaseLayer.ConnectionString." + InstanceInfo.Infrastructure.WarehouseIndex; }
        }

        protected override bool IsEncrypted(string key)
        {
            // Compared exactly, so only the BusinessLayerPWD row is encrypted.
            return key == "BusinessLayerPWD";
        }

        public string Description
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(2142); }
        }

        public Image Image
        {
            get { return Properties.Resources.settings2; }
        }
    }
}
