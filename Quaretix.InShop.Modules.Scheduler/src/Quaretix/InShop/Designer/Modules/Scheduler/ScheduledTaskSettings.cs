/*
 * Application-scoped settings for the scheduler module, read and written through a SQL-backed
 * settings provider under the group "Modules.ScheduledTaskModule". The module has three string
 * settings: the sender address for mails, the recipient of error notices and the recipient of the
 * summary report. Each property reads and writes the ApplicationSettingsBase indexer under its own
 * name.
 */
using System.Configuration;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{

    #region Setting documentation

    /// <summary>
    /// Email_sender
    /// nazov adresy, z ktoroho su maily poslane
    /// 
    /// Email_recipient
    /// adresa, na ktoru uivofmovat chybovych stavoch
    /// 
    /// Report_recipient
    /// adresa, na ktoru posielat sumarny reprt ohladne bezania uloh
    /// 
    /// </summary>

    #endregion

    [SettingsProvider(typeof(Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider))]
    [SettingsGroupName("Modules.ScheduledTaskModule")]
    public class ScheduledTaskSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// This repeats the text of the SettingsGroupName attribute above, so the two must be
        /// changed together.
        /// </summary>
        public const string SettingsGroupName = "Modules.ScheduledTaskModule";

       

        [ApplicationScopedSetting()]
        public string Email_recipient
        {
            get
            {
                // ApplicationSettingsBase looks settings up by property name, so this key string
                // must stay identical to the property name or the lookup throws
                // SettingsPropertyNotFoundException.
                return (string)this["Email_recipient"];
            }
            set
            {
                this["Email_recipient"] = value;
            }
        }


        [ApplicationScopedSetting()]
        public string Email_sender
        {
            get
            {
                return (string)this["Email_sender"];
            }
            set
            {
                this["Email_sender"] = value;
            }
        }
         

        [ApplicationScopedSetting()]
        public string Report_recipient
        {
            get
            {
                return (string)this["Report_recipient"];
            }
            set
            {
                this["Report_recipient"] = value;
            }
        } 

    }
}
