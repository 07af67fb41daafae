/*
 * Implements a wizard page that holds no input: it shows a localized explanation and always leads
 * to the server communication settings page. Validation and saving just return a new
 * ValidationResult with nothing checked, and the hooks for showing and closing do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.WizardModule {
    /// <summary>
    /// Stranka pruvodce pred nastavenim propojeni se serverovou casti prodejny: vysvetli, kde
    /// udaje propojeni vzit (zaverecna zprava), nebo jak serverovou cast zalozit.
    /// </summary>
    public class QuestionForServer : UserControl, IWizardPage {
        private DefaultWizard _wizard;
        private Label lblInfo;

        public QuestionForServer() {
            lblInfo = new Label();
            lblInfo.Name = "lblInfo";
            lblInfo.Location = new Point(14, 20);
            lblInfo.Size = new Size(525, 120);
            Controls.Add(lblInfo);
            Name = "QuestionForServer";
            Load += new EventHandler(QuestionForServer_Load);
        }

        /// <summary>
        /// Static so other pages can name this page as their next page without an instance; PageKey
        /// returns the same value.
        /// </summary>
        public static string Key {
            get { return "QuestionForServer"; }
        }

        public string PageKey {
            get { return Key; }
        }

        /// <summary>
        /// Read from the language manager on every access; the navigator shows the same text as the
        /// caption.
        /// </summary>
        public string PageCaption {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString("ServerComunicationSettings.HeaderSubtitle"); }
        }

        public string NavigatorCaption {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString("ServerComunicationSettings.HeaderSubtitle"); }
        }

        public string MainNextPageKey {
            get { return ServerComunicationSettings.Key; }
        }

        /// <summary>
        /// There is no branching: the next page is always the main one.
        /// </summary>
        public string NextPageKey {
            get { return MainNextPageKey; }
        }

        public DefaultWizard Wizard {
            get { return _wizard; }
            set { _wizard = value; }
        }

        public bool CanClose {
            get { return true; }
        }

        public string HelpKeyword {
            get { return String.Empty; }
        }

        /// <summary>
        /// The page stores nothing, so saving is the same as validating.
        /// </summary>
        public ValidationResult ValidAndSave() {
            return Validate();
        }

        public ValidationResult Validate() {
            return new ValidationResult();
        }

        public void Shown() {
        }

        public void WizardClosing(object sender, FormClosingEventArgs e) {
        }

        /// <summary>
        /// The text is set at Load rather than in the constructor, so creating the page doesn't
        /// read InstanceInfo.Infrastructure.
        /// </summary>
        private void QuestionForServer_Load(object sender, EventArgs e) {
            lblInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3627);
        }
    }
}
