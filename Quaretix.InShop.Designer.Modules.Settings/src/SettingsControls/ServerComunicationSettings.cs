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
            // Popisky jako na strance pruvodce "Nastaveni komunikace se serverem" (Quaretix.InShop.Designer.Modules.WizardModule).
            AddRow("WWWAddress", InstanceInfo.Infrastructure.LanguageManager.GetString(1173), false);
            AddRow("FtpAddress", InstanceInfo.Infrastructure.LanguageManager.GetString(1170), false);
            AddRow("FtpUser", InstanceInfo.Infrastructure.LanguageManager.GetString(1171), false);
            AddRow("FtpPassword", InstanceInfo.Infrastructure.LanguageManager.GetString(1172), true);
            AddRow("ServerUser", InstanceInfo.Infrastructure.LanguageManager.GetString(1192), false);
            AddRow("ServerPassword", InstanceInfo.Infrastructure.LanguageManager.GetString(1193), true);
        }

        /// <summary>
        /// Vymena prenasi data jen pres FTP (bez FtpIsEnabled skonci "Http method not supported now!"),
        /// proto ulozene spojeni FTP prenos zapina, jako to dela pruvodce (Quaretix.InShop.Designer.Modules.WizardModule).
        /// </summary>
        protected override void WriteOtherValues()
        {
            InstanceInfo.Infrastructure.ConfigManager.WriteValue(Section, "FtpIsEnabled", "true");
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
