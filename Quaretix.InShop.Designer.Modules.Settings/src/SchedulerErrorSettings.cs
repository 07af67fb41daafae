/*
 * Settings page with three e-mail address rows whose values go to the scheduler's
 * ScheduledTaskSettings instead of a plain configuration section. The settings object is created
 * on the first read or write, after the SQL settings provider has been given the infrastructure's
 * SQL configuration. WriteOtherValues saves it and then applies the configuration's changes.
 */
using System.Configuration;
using System.Drawing;
using Quaretix.InShop.Designer.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Settings
{
    /// <summary>
    /// Správa chyb: adresy zpráv plánovače (ScheduledTaskSettings v nastavení uloženém v databázi):
    /// příjemce chybových zpráv, jejich odesílatel a příjemce souhrnných zpráv (úloha ESReport).
    /// </summary>
    [TabID((int)TabNames.Settings_SchedulerErrorSettings)]
    public class SchedulerErrorSettings : SettingsControls.ConfigSettingsPage, ISettingsInterface
    {
        // the plug-in's settings class, held by its base type: the page's type loads (GetSettingsTabType) where the
        // scheduler's library is not at hand
        private ApplicationSettingsBase settings;

        public SchedulerErrorSettings()
        {
            Name = "SchedulerErrorSettings";
            AddRow("Email_recipient", getText("EmailRecipientsForm.captionRecipient"), false);
            AddRow("Email_sender", getText("EmailRecipientsForm.captionSender"), false);
            AddRow("Report_recipient", getText("EmailRecipientsForm.captionReportRecipient"), false);
        }

        private static string getText(string key)
        {
            return InstanceInfo.Infrastructure.LanguageManager.GetString("ScheduledTasks", key);
        }

        protected override string Section
        {
            get { return ScheduledTaskSettings.SettingsGroupName; }
        }

        protected override bool IsEncrypted(string key)
        {
            // No value on this page is stored encrypted.
            return false;
        }

        private ApplicationSettingsBase Settings
        {
            get
            {
                // The provider gets the SQL configuration before the settings object exists, and
                // that object is then reused for every later read and write.
                if (settings == null)
                {
                    Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = InstanceInfo.Infrastructure.SQLConfig;
                    settings = new ScheduledTaskSettings();
                }
                return settings;
            }
        }

        protected override string ReadValue(string key)
        {
            // The setting's value is cast to string: null stays null, and a value of another type
            // throws InvalidCastException.
            return (string)Settings[key];
        }

        protected override void WriteValue(string key, string value)
        {
            Settings[key] = value;
        }

        protected override void WriteOtherValues()
        {
            // Saved through the settings provider first; only then does the SQL configuration
            // apply its changes.
            Settings.Save();
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
        }

        public string Description
        {
            get { return getText("EmailRecipientsForm.WindowCaption"); }
        }

        public Image Image
        {
            get { return Properties.Resources.settings2; }
        }
    }
}
