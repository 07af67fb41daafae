/*
 * Runs a dialog that steps through pages kept by integer index. Pages are registered with AddPage
 * and the caller shows the first one with ShowPage. From then on Next and Back drive navigation:
 * each page decides through GetNextPageIndex where Next leads, and the indices left behind are
 * pushed on a stack so Back returns along the same path. Pages call UpdateWizardButtons and
 * AddToInternalParameters to control the buttons and to leave values for the caller. Next to an
 * index with no registered page closes the dialog with OK, while the Cancel button or Esc closes
 * it with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages
{
    /// <summary>
    /// Pruvodce obnovou databaze ze zalohy: stranky podle indexu, tlacitka Zpet/Storno/Dalsi
    /// ovladana strankou, vybrane hodnoty v internich parametrech. Dalsi na index, ktery
    /// pruvodce nema, ho ukonci s OK.
    /// </summary>
    public class Wizard : Form
    {
        /// <summary>
        /// Pripona souboru se zalohou databaze.
        /// </summary>
        public const string BACKUP_EXTENSION = ".dbbackup";

        /// <summary>
        /// Znacka na konci souboru se zalohou (za popisem zalohy v XML a jeho delkou).
        /// </summary>
        public const string BACKUP_FILE_IDENTIFIER = "SHOP-DATABASE-BACKUP";

        /// <summary>
        /// Keyed by page index; Dictionary.Add throws on a duplicate, so each index can be
        /// registered only once.
        /// </summary>
        private Dictionary<int, IWizardPage> pages = new Dictionary<int, IWizardPage>();
        /// <summary>
        /// Indices already shown at least once; ShowPage uses this list to work out the firstShow
        /// flag it passes to PageShow.
        /// </summary>
        private List<int> shownPages = new List<int>();
        /// <summary>
        /// Indices left by Next, with the most recent on top; after moving through pages 0, 2 and
        /// 5, Back shows 2 and then 0.
        /// </summary>
        private Stack<int> history = new Stack<int>();
        private Dictionary<string, object> internalParameters = new Dictionary<string, object>();
        /// <summary>
        /// Stays -1 until the first ShowPage, so ShowPage must run before either Next or Back is
        /// clicked.
        /// </summary>
        private int currentIndex = -1;
        private Panel pnlPage;
        private Button btnBack;
        private Button btnNext;
        private Button btnCancel;
        private DesignerInfrastructure infrastructure;

        public Wizard(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
            pnlPage = new Panel();
            btnBack = new Button();
            btnNext = new Button();
            btnCancel = new Button();
            SuspendLayout();
            pnlPage.Location = new Point(0, 0);
            pnlPage.Size = new Size(373, 335);
            pnlPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnBack.Name = "btnBack";
            // The three 80-pixel buttons sit 6 pixels apart at x 116, 202 and 288; the last one
            // ends at 368, leaving 5 pixels to the 373-pixel client edge, and the Bottom|Right
            // anchors keep that spacing when the form grows.
            btnBack.Location = new Point(116, 345);
            btnBack.Size = new Size(80, 25);
            btnBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnBack.Click += new EventHandler(btnBack_Click);
            btnNext.Name = "btnNext";
            btnNext.Location = new Point(202, 345);
            btnNext.Size = new Size(80, 25);
            btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnNext.Click += new EventHandler(btnNext_Click);
            btnCancel.Name = "btnCancel";
            // Together with CancelButton, this makes both the button and Esc close the dialog with
            // DialogResult.Cancel without a click handler.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(288, 345);
            btnCancel.Size = new Size(80, 25);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelButton = btnCancel;
            ClientSize = new Size(373, 380);
            Controls.AddRange(new Control[] { pnlPage, btnBack, btnNext, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "Wizard";
            Text = infrastructure.LanguageManager.GetString(1873);
            btnBack.Text = infrastructure.LanguageManager.GetString(1667);
            btnNext.Text = infrastructure.LanguageManager.GetString(1668);
            btnCancel.Text = infrastructure.LanguageManager.GetString(13);
            ResumeLayout(false);
        }

        /// <summary>
        /// Prida stranku pod danym indexem.
        /// </summary>
        public void AddPage(int index, IWizardPage page)
        {
            // The page receives the wizard and the infrastructure here, so both are set before its
            // first PageShow; the cast below requires every page to be a Control.
            page.Infrastructure = infrastructure;
            page.Wizard = this;
            ((Control)page).Dock = DockStyle.Fill;
            pages.Add(index, page);
        }

        /// <summary>
        /// Zobrazi stranku s danym indexem.
        /// </summary>
        public void ShowPage(int index)
        {
            IWizardPage page = pages[index];
            // The panel hosts one page at a time; the previous page leaves the panel but stays in
            // the dictionary with its state.
            pnlPage.Controls.Clear();
            pnlPage.Controls.Add((Control)page);
            currentIndex = index;
            bool firstShow = !shownPages.Contains(index);
            if (firstShow)
                shownPages.Add(index);
            // UpdateGUI runs before PageShow on every show, so the page's texts are refreshed
            // before it reacts to being shown.
            page.UpdateGUI();
            page.PageShow(firstShow);
        }

        /// <summary>
        /// Povoli tlacitka Zpet, Storno a Dalsi.
        /// </summary>
        public void UpdateWizardButtons(bool backEnabled, bool cancelEnabled, bool nextEnabled)
        {
            // Back stays disabled while the history is empty, even if the page asks for it,
            // because there is no index to return to.
            btnBack.Enabled = backEnabled && history.Count > 0;
            btnCancel.Enabled = cancelEnabled;
            btnNext.Enabled = nextEnabled;
        }

        /// <summary>
        /// Ulozi hodnotu vybranou strankou (napr. soubor zalohy).
        /// </summary>
        public void AddToInternalParameters(string name, object value)
        {
            // The indexer overwrites any earlier value stored under the same name.
            internalParameters[name] = value;
        }

        /// <summary>
        /// Hodnoty vybrane strankami.
        /// </summary>
        public Dictionary<string, object> InternalParameters
        {
            get { return internalParameters; }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // An index that is not a key ends the wizard instead of throwing, and in that case
            // nothing is pushed on the history.
            int next = pages[currentIndex].GetNextPageIndex(true);
            if (!pages.ContainsKey(next))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            history.Push(currentIndex);
            ShowPage(next);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // The page is told that Back was pressed, but its returned index is not used; the
            // target always comes from the history stack.
            pages[currentIndex].GetNextPageIndex(false);
            if (history.Count > 0)
                ShowPage(history.Pop());
        }
    }
}
