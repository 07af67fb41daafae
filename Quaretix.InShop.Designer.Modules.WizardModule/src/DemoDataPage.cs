/*
 * Wizard page offering one button that loads demonstration data into the shop, and otherwise it
 * never holds the wizard back. Through IWizardPage its key links it into the wizard and its next
 * page is always BasicSettings. Validation returns a fresh ValidationResult without checking or
 * saving anything. Captions and the button text come from the language manager when they are read
 * or when the page loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.AboutBox;

namespace Quaretix.InShop.Designer.Modules.WizardModule {
    /// <summary>
    /// Stranka pruvodce s nabidkou nahrat do obchodu demonstracni data (<see cref="DemoData.fillDemoData"/>).
    /// </summary>
    public class DemoDataPage : UserControl, IWizardPage {
        /// <summary>
        /// Set by the wizard through the Wizard property, and this class never reads it itself.
        /// </summary>
        private DefaultWizard _wizard;
        private Button btnFillDemoData;

        public DemoDataPage() {
            btnFillDemoData = new Button();
            btnFillDemoData.Name = "btnFillDemoData";
            btnFillDemoData.Location = new Point(14, 20);
            btnFillDemoData.Size = new Size(220, 28);
            btnFillDemoData.Click += new EventHandler(btnFillDemoData_Click);
            Controls.Add(btnFillDemoData);
            Name = "DemoDataPage";
            Load += new EventHandler(DemoDataPage_Load);
        }

        /// <summary>
        /// Static, so other pages can name this page as their next one without an instance. PageKey
        /// returns the same value.
        /// </summary>
        public static string Key {
            get { return "DemoDataPage"; }
        }

        public string PageKey {
            get { return Key; }
        }

        /// <summary>
        /// The caption and navigator caption use the same localized string id and are fetched on
        /// every read.
        /// </summary>
        public string PageCaption {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4501); }
        }

        public string NavigatorCaption {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4501); }
        }

        public string MainNextPageKey {
            get { return BasicSettings.Key; }
        }

        /// <summary>
        /// There is no branching, so the next page is always the main one.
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

        private void DemoDataPage_Load(object sender, EventArgs e) {
            // The text is set when the page loads, not when it is constructed.
            btnFillDemoData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4502);
        }

        private void btnFillDemoData_Click(object sender, EventArgs e) {
            // Each click builds a new DemoData and runs it again, and the page keeps no record of
            // an earlier run.
            new DemoData(InstanceInfo.Infrastructure).fillDemoData();
        }
    }
}
