using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
    /// <summary>
    /// Komunikace se serverem: adresa obchodu, FTP a přihlášení k serveru aktivního obchodu
    /// (Shop.Connection.N v config.xml, N = WarehouseIndex).
    /// </summary>
    [TabID(900100)]
    public class ServerComunicationSettings : ConfigSettingsPage, ISettingsInterface
    {
        public ServerComunicationSettings()
        {
            Name = "ServerComunicationSettings";
            AddRow("WWWAddress", "WWW", false);
            AddRow("FtpAddress", "FTP", false);
            AddRow("FtpUser", "FTP login", false);
            AddRow("FtpPassword", "FTP password", true);
            AddRow("ServerUser", "Server login", false);
            AddRow("ServerPassword", "Server password", true);
        }

        protected override string Section
        {
            get { return "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex; }
        }

        protected override bool IsEncrypted(string key)
        {
            return key != "WWWAddress" && key != "FtpAddress";
        }

        public string Description
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(1164); }
        }

        public Image Image
        {
            get { return Properties.Resources.komunikace_se_serverem_strom; }
        }
    }
}
