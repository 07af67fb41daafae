/*
 * Modal dialog that asks whether a new language should start from one of the system's neutral
 * cultures or start empty. The constructor fills the list with neutral cultures that have a
 * two-letter code, sorted by display name. Setting Infrastructure replaces the built-in title and
 * button captions with localized text. After the dialog closes, the caller reads PrefillLang and
 * SelectLang.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks.Languages
{
    /// <summary>
    /// Volba, jak pridat jazyk: predvyplnit nazev a kod podle jazyka systemu (PrefillLang,
    /// SelectLang), nebo prazdny jazyk.
    /// </summary>
    public class LangSystemForm : Form
    {
        private const int TEXT_OK = 10;
        private const int TEXT_CANCEL = 13;
        private const int TEXT_LANGUAGE = 2098;

        private DesignerInfrastructure infrastructure;
        private RadioButton rbPrefill;
        private RadioButton rbEmpty;
        private ListBox lbLanguages;
        private Button btnOK;
        private Button btnCancel;

        public LangSystemForm()
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);

            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
            // Sorts by DisplayName using the current culture's comparison; this is also the text
            // the ListBox shows through CultureItem.ToString.
            Array.Sort(cultures, delegate(CultureInfo a, CultureInfo b) { return string.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCulture); });
            foreach (CultureInfo culture in cultures)
            {
                // The invariant culture has no two-letter code of its own.
                if (culture.TwoLetterISOLanguageName.Length == 2)
                    lbLanguages.Items.Add(new CultureItem(culture));
            }
        }

        /// <summary>
        /// Builds the controls by hand. Both radio buttons sit directly on the form, so Windows
        /// Forms keeps exactly one of them checked, and rbPrefill starts checked. OK and Cancel
        /// carry DialogResult values, so clicking either closes the modal dialog with that result;
        /// AcceptButton and CancelButton map Enter and Esc to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbPrefill = new RadioButton();
            this.rbEmpty = new RadioButton();
            this.lbLanguages = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // rbPrefill
            // 
            this.rbPrefill.Checked = true;
            this.rbPrefill.Location = new Point(12, 10);
            this.rbPrefill.Name = "rbPrefill";
            this.rbPrefill.Size = new Size(300, 20);
            this.rbPrefill.Text = "Jazyk podle seznamu jazyků systému";
            this.rbPrefill.CheckedChanged += new EventHandler(rbPrefill_CheckedChanged);
            // 
            // lbLanguages
            // 
            this.lbLanguages.Location = new Point(30, 34);
            this.lbLanguages.Name = "lbLanguages";
            this.lbLanguages.Size = new Size(282, 186);
            this.lbLanguages.DoubleClick += new EventHandler(lbLanguages_DoubleClick);
            // 
            // rbEmpty
            // 
            this.rbEmpty.Location = new Point(12, 226);
            this.rbEmpty.Name = "rbEmpty";
            this.rbEmpty.Size = new Size(300, 20);
            this.rbEmpty.Text = "Nový jazyk bez předvyplnění";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(156, 256);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 256);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Storno";
            // 
            // LangSystemForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 290);
            this.Controls.Add(this.rbPrefill);
            this.Controls.Add(this.lbLanguages);
            this.Controls.Add(this.rbEmpty);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LangSystemForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set
            {
                infrastructure = value;
                // Without a LanguageManager, the captions keep their built-in text.
                if (infrastructure != null && infrastructure.LanguageManager != null)
                {
                    this.Text = infrastructure.LanguageManager.GetString(TEXT_LANGUAGE);
                    btnOK.Text = infrastructure.LanguageManager.GetString(TEXT_OK);
                    btnCancel.Text = infrastructure.LanguageManager.GetString(TEXT_CANCEL);
                }
            }
        }

        /// <summary>
        /// Jazyk se pridava pres editor jazyka (true); jinak standardni pridani.
        /// </summary>
        public bool PrefillLang
        {
            get { return rbPrefill.Checked; }
        }

        /// <summary>
        /// Zvoleny jazyk systemu; null, pokud neni zadny vybran.
        /// </summary>
        public CultureInfo SelectLang
        {
            get
            {
                CultureItem item = lbLanguages.SelectedItem as CultureItem;
                // Returns null when the empty option is chosen, even if a list entry is still
                // selected from before.
                return rbPrefill.Checked && item != null ? item.Culture : null;
            }
        }

        private void rbPrefill_CheckedChanged(object sender, EventArgs e)
        {
            // This fires both when rbPrefill is checked and when it is unchecked, so the list is
            // disabled exactly while the empty option is chosen.
            lbLanguages.Enabled = rbPrefill.Checked;
        }

        private void lbLanguages_DoubleClick(object sender, EventArgs e)
        {
            // Without a selection the double-click is ignored; otherwise the dialog closes as if
            // OK had been pressed.
            if (lbLanguages.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Wraps a CultureInfo so the list shows its DisplayName, while SelectLang can hand back
        /// the culture itself.
        /// </summary>
        private class CultureItem
        {
            public readonly CultureInfo Culture;

            public CultureItem(CultureInfo culture)
            {
                Culture = culture;
            }

            public override string ToString()
            {
                return Culture.DisplayName;
            }
        }
    }
}
