/*
 * Lets the user pick which of all known languages a profile supports and which one is its default,
 * then writes both choices into the profile and saves it when OK is pressed. Setting Profile fills
 * a checked list and a drop-down from the same language collection and in the same order, so an
 * index in either control is also an index into languages. btnOk_Click relies on that shared
 * order. Profile must therefore be set before the dialog is shown, and neither list may be
 * re-sorted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Jazyky profilu: zaskrtnute jazyky profil podporuje, vybrany je jeho vychozi jazyk. OK zmeny
    /// ulozi primo do profilu.
    /// </summary>
    public class ProfileSupportedLanguages : Form
    {
        private CheckedListBox clbLanguages;
        private ComboBox cbDefaultLanguage;
        private Label lblDefaultLanguage;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// All languages known to the business layer, kept so that OK can map list indexes back to
        /// Language objects.
        /// </summary>
        private LanguageCollection languages;
        private Profile profile;

        public ProfileSupportedLanguages()
        {
            clbLanguages = new CheckedListBox();
            cbDefaultLanguage = new ComboBox();
            lblDefaultLanguage = new Label();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            clbLanguages.CheckOnClick = true;
            clbLanguages.Location = new Point(12, 12);
            clbLanguages.Size = new Size(300, 180);
            lblDefaultLanguage.Location = new Point(12, 203);
            lblDefaultLanguage.Size = new Size(110, 20);
            cbDefaultLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDefaultLanguage.Location = new Point(124, 200);
            cbDefaultLanguage.Size = new Size(188, 21);
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(156, 235);
            btnOk.Size = new Size(75, 25);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(237, 235);
            btnCancel.Size = new Size(75, 25);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 272);
            Controls.AddRange(new Control[] { clbLanguages, lblDefaultLanguage, cbDefaultLanguage, btnOk, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "ProfileSupportedLanguages";
            ResumeLayout(false);
        }

        /// <summary>
        /// Upravovany profil; nastavenim se naplni seznam jazyku.
        /// </summary>
        public Profile Profile
        {
            get { return profile; }
            set
            {
                profile = value;
                languages = profile.ProfileLanguages.BusinessCore.GetLanguages();
                // Both lists are emptied first, so setting Profile again rebuilds them rather than
                // appending.
                clbLanguages.Items.Clear();
                cbDefaultLanguage.Items.Clear();
                Language defaultLanguage = profile.DefaultLanguage;
                // One pass adds each language to both controls at the same index. Example: with
                // languages cs, en, de and a profile holding only en as default, en is checked at
                // index 1 and the drop-down selects index 1. With no default language,
                // SelectedIndex stays at -1 after the clear.
                foreach (Language language in languages)
                {
                    bool supported = false;
                    // A language counts as supported when any profile language has its ID;
                    // duplicates in the profile change nothing.
                    foreach (ProfileLanguage profileLanguage in profile.ProfileLanguages)
                        supported |= profileLanguage.IDLanguage == language.IDLanguage;
                    clbLanguages.Items.Add(language.Name, supported);
                    cbDefaultLanguage.Items.Add(language.Name);
                    if (defaultLanguage != null && defaultLanguage.IDLanguage == language.IDLanguage)
                        cbDefaultLanguage.SelectedIndex = cbDefaultLanguage.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Texty okna z jazykoveho manazeru Designeru.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Captions come from numbered entries of the Designer's language manager; without
            // infrastructure or a language manager the form, label and buttons keep empty texts.
            base.OnLoad(e);
            DesignerInfrastructure infrastructure = Quaretix.InShop.Designer.Modules.WizardModule.InstanceInfo.Infrastructure;
            if (infrastructure != null && infrastructure.LanguageManager != null)
            {
                Text = infrastructure.LanguageManager.GetString(1613);
                lblDefaultLanguage.Text = infrastructure.LanguageManager.GetString(218);
                btnOk.Text = infrastructure.LanguageManager.GetString(10);
                btnCancel.Text = infrastructure.LanguageManager.GetString(13);
            }
        }

        /// <summary>
        /// Runs before the form closes with DialogResult.OK, which is set on the button. It applies
        /// the dialog to the profile in three steps: add or remove each language, mark the default,
        /// save.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The default language is always one of the supported ones.
            if (cbDefaultLanguage.SelectedIndex >= 0)
                clbLanguages.SetItemChecked(cbDefaultLanguage.SelectedIndex, true);
            // Index i is valid in both languages and the checked list because the Profile setter
            // built them together.
            for (int i = 0; i < languages.Count; i++)
            {
                if (clbLanguages.GetItemChecked(i))
                    profile.AddLanguage(languages[i]);
                else
                    profile.RemoveLanguage(languages[i]);
            }
            // Runs after the add/remove loop, so a default that was just added also gets its flag.
            // Every other profile language is cleared, and with no selection none is default.
            foreach (ProfileLanguage profileLanguage in profile.ProfileLanguages)
                profileLanguage.IsDefault = cbDefaultLanguage.SelectedIndex >= 0 && profileLanguage.IDLanguage == languages[cbDefaultLanguage.SelectedIndex].IDLanguage;
            // Saving happens even when nothing was changed.
            profile.Save();
        }
    }
}
