/*
 * Hosts a multi-page installer dialog. The constructor keeps only the page controls whose page
 * types match the requested ones, connects each to shared infrastructure, this form and the
 * installer settings, and stacks them hidden in the client panel. Navigation works by page name.
 * Next asks the current page for the next name and records the current one in a history list, Back
 * removes the last entry from that list, and ShowPage changes which page is visible and calls its
 * PageShow. Pages report results through ReturnNumber, ReturnNumberErrText and a shared key/value
 * table. Cancel and closing the window go through an optional confirmation dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer
{
    /// <summary>
    /// Trida Wizardu
    /// </summary>
    public class Wizard : Form
    {
        private Settings _settings;
        private LanguageManager _languageManager;
        private DoubleBufferedPanel pnlTitlePage;
        private PictureBox pictureBox1;
        private DoubleBufferedPanel pnlBack;
        private DoubleBufferedPanel pnlClientPanel;
        private DoubleBufferedPanel pnlButtons;
        private Button btnNext;
        private Button btnCancel;
        private Button btnBack;

        /// <summary>
        /// Jazyk instalatoru
        /// </summary>
        public LanguageManager LanguageManager
        {
            get
            {
                // Built on first read, which happens in the constructor when the button texts are
                // set. The languages folder is resolved relative to the executable's folder, one
                // level up, and cs-CZ is selected only after all languages have loaded.
                if (_languageManager == null)
                {
                    _languageManager = new LanguageManager();
                    _languageManager.LanguageDirectory = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), @"..\languages");
                    _languageManager.LoadLanguages();
                    _languageManager.SelectLanguage("cs-CZ");
                }
                return _languageManager;
            }
        }

        /// <summary>
        /// Indikator zda se ma po kliknuti na tlacitko Cancel zobrazit potvrzovaci dialog
        /// </summary>
        public bool CloseConfirmation
        {
            get
            {
                return _closeConfirmation;
            }
            set
            {
                _closeConfirmation = value;
            }
        }

        /// <summary>
        /// Kolekce stranek wizardu
        /// </summary>
        private Hashtable _pages = new Hashtable();

        /// <summary>
        /// Nazev zakladni stranky
        /// </summary>
        private string _firstPageName = string.Empty;

        /// <summary>
        /// Nazev stranky, ktera je aktualni
        /// </summary>
        private string _actualPageName = string.Empty;

        private Hashtable InternalParameters
        {
            get
            {
                return _internalParameters;
            }
        }
        private Hashtable _internalParameters = new Hashtable();

        /// <summary>
        /// Priznak zda se ma zavrit wizard v pripade pozadavku o zobrazeni neexistujici stranky
        /// </summary>
        public bool CloseAtNonexistentPage
        {
            get
            {
                return _closeAtNonexistentPage;
            }
            set
            {
                _closeAtNonexistentPage = value;
            }
        }
        /// <summary>
        /// Back-navigation stack. btnNext_Click appends the page being left and btnBack_Click
        /// removes from the end. Its count decides whether Back is enabled in ShowActualPage.
        /// </summary>
        private List<string> _previousPageNames = new List<string>();
        /// <summary>
        /// When true, both Cancel and closing the window ask the user first. Paths in this class
        /// that close on purpose set it to false beforehand so the prompt is skipped.
        /// </summary>
        private bool _closeConfirmation = true;
        /// <summary>
        /// When false, ShowPage falls back to the start page for an unknown name instead of closing
        /// with OK.
        /// </summary>
        private bool _closeAtNonexistentPage = false;
        /// <summary>
        /// Stays Unknown until a page assigns it, as the DoAction page does when its callback runs.
        /// </summary>
        private ReturnNumber _returnNumber = Quaretix.InShop.Modules.Scheduler.Installer.ReturnNumber.Unknown;
        /// <summary>
        /// Navratova hodnota
        /// </summary>
        public ReturnNumber ReturnNumber
        {
            get
            {
                return _returnNumber;
            }
            set
            {
                _returnNumber = value;
            }
        }

        private string _returnNumberErrText = string.Empty;
        /// <summary>
        /// Text chyby pokud ReturnNumber indikuje chybu
        /// </summary>
        public string ReturnNumberErrText
        {
            get
            {
                return _returnNumberErrText;
            }
            set
            {
                _returnNumberErrText = value;
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// pageTypes selects which pages are included, and an entry of PageType.All includes every
        /// page. The first included page becomes both the start page and the current page. If
        /// nothing matches, the current name stays empty and no page is ever shown.
        /// </summary>
        public Wizard(Settings settings, PageType[] pageTypes)
        {
            InitializeComponent();

            DoubleBuffered = true;

            //Texty na tlacitkach
            btnNext.Text = LanguageManager.GetString(1668);
            btnBack.Text = LanguageManager.GetString(1667);
            btnCancel.Text = LanguageManager.GetString(13);
            
            //Text v titlebaru
            Text = LanguageManager.GetString(4600);

            List<UserControl> allPages = new List<UserControl>();
            allPages.Add(new WizardPageWelcome());
            allPages.Add(new WizardPageChoice());
            allPages.Add(new WizardPageAccount());
            allPages.Add(new WizardPageFileName());
            allPages.Add(new WizardPagePreInstallSummary());
            allPages.Add(new WizardPageDoAction());
            allPages.Add(new WizardPageEnd());

            // The foreach cast requires every page control to implement IWizardPage. A page is
            // kept if any requested type is All or equals one of its own types. For example,
            // requesting only DoAction keeps just the pages whose PageTypes contain DoAction.
            foreach (IWizardPage  page in allPages)
            {
                bool containsRequestedTypes = false;
                foreach (PageType requestedPageType in pageTypes)
                {
                    if (requestedPageType == PageType.All)
                    {
                        containsRequestedTypes = true;
                        break;
                    }

                    foreach (PageType pageType in page.PageTypes)
                    {
                        if (requestedPageType == pageType)
                            containsRequestedTypes = true;
                    }
                }

                if (containsRequestedTypes)
                {
                    if (_pages.Count == 0)
                    {
                        _firstPageName = page.PageName;
                        _actualPageName = page.PageName;
                    }
                    // Hashtable.Add throws on a repeated key, so each included page needs a
                    // distinct PageName. This name is the key that ShowPage and GetNextPageName
                    // results refer to.
                    _pages.Add(page.PageName, page);
                }
            }


            WizardPageInfrastructure infrastructure = new WizardPageInfrastructure(LanguageManager);
            // Iterates the Hashtable, so pages get UpdateGUI and are added to the panel in hash
            // order, not list order.
            foreach (UserControl userControl in _pages.Values)
            {
                IWizardPage page = userControl as IWizardPage;

                // These three must be assigned before UpdateGUI and PageShow, because pages read
                // the language manager, the wizard and the settings there.
                page.Infrastructure = infrastructure;
                page.Wizard = this;
                page.InstallerSettings = settings;
                page.UpdateGUI();

                userControl.BackColor = Color.Transparent;
                userControl.Dock = DockStyle.Fill;
                userControl.Visible = false;
                pnlClientPanel.Controls.Add(userControl);

            }
            ShowActualPage();

            ThemeColorManager.ThemeForm(this);
        }
        /// <summary>
        /// Prida prvek do interni kolekce
        /// </summary>
        /// <param name="key">klic</param>
        /// <param name="value">Hodnota</param>
        public void AddToInternalParameters(string key, object value)
        {
            // Inserts or overwrites, so a repeated key keeps only the last value.
            if (_internalParameters.ContainsKey(key))
                _internalParameters[key] = value;
            else
                _internalParameters.Add(key, value);
        }
        
        /// <summary>
        /// Pozada o parametr pro dane klice
        /// </summary>
        /// <param name="key">Klic</param>
        /// <returns>Hodnota</returns>
        public object GetInternalParameter(string key)
        {
            // A Hashtable returns null for a missing key, so callers cannot tell an absent key
            // from a stored null.
            return _internalParameters[key];
        }

        /// <summary>
        /// Zobrazi aktualni stranku
        /// </summary>
        private void ShowActualPage()
        {
            // Any exception, including one thrown by a page's PageShow, is caught and discarded.
            try
            {
                // Back is enabled only when there is history to return to, while Cancel and Next
                // are re-enabled on every show. The buttons are set before PageShow so a page can
                // override them, as the DoAction page does.
                if (_previousPageNames.Count < 1)
                {
                    UpdateWizardButtons(true, false, true);
                }
                else
                {
                    UpdateWizardButtons(true, true, true);
                }

                if (_pages.ContainsKey(_actualPageName))
                {
                    foreach (UserControl userControl in _pages.Values)
                    {
                        userControl.Visible = false;
                    }

                    UserControl pageToShow = _pages[_actualPageName] as UserControl;
                    pageToShow.Visible = true;
                    (pageToShow as IWizardPage).PageShow();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Zobrazi stranku podle zadaneho jmena
        /// </summary>
        /// <param name="pageName">Jmeno stranky</param>
        public void ShowPage(string pageName)
        {
            // For an unknown name the wizard either closes with OK without the confirmation
            // prompt, or returns to the start page. ShowActualPage runs in every branch. In the
            // closing branch the current name is unchanged, so the current page gets PageShow
            // again.
            if (_pages.ContainsKey(pageName))
                _actualPageName = pageName;
            else
            {
                if (CloseAtNonexistentPage)
                {
                    CloseConfirmation = false;
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    _actualPageName = _firstPageName;
                }
            }
            ShowActualPage();
        }

        /// <summary>
        /// Zmena stavu tlacitek wizardu
        /// </summary>
        /// <param name="cancelBtnState">Cancel</param>
        /// <param name="prevBtnState">Prev</param>
        /// <param name="nextBtnState">Next</param>
        public void UpdateWizardButtons(bool cancelBtnState, bool prevBtnState, bool nextBtnState)
        {
            btnCancel.Enabled = cancelBtnState;
            btnNext.Enabled = nextBtnState;
            btnBack.Enabled = prevBtnState;
        }

        /// <summary>
        /// Zmena texu BtnNext na Akce....
        /// </summary>
        public void BtnNextStateText_Action()
        {
            // The three BtnNextStateText methods only relabel Next; the click handler and the
            // navigation stay the same.
            btnNext.Text = LanguageManager.GetString(4603);
        }

        /// <summary>
        /// Zmena texu BtnNext na Dalsi>
        /// </summary>
        public void BtnNextStateText_Next()
        {
            btnNext.Text = LanguageManager.GetString(1668);
        }

        /// <summary>
        /// Zmena texu BtnNext na Dokoncit
        /// </summary>
        public void BtnNextStateText_End()
        {
            btnNext.Text = LanguageManager.GetString(4629);
        }

        /// <summary>
        /// Vykresleni pozadi
        /// </summary>
        private void pnlBack_Paint(object sender, PaintEventArgs e)
        {
            // Repaints the whole panel with the theme's background gradient. The page and button
            // panels are transparent, so the gradient shows behind them.
            ColorElementData colorElementData = ThemeColorManager.GetColorElementData(ColorElement.FormGradientBackground);
            using (LinearGradientBrush brush = new LinearGradientBrush(pnlBack.ClientRectangle, colorElementData.FirstColor, colorElementData.SecondColor, colorElementData.GradientAngle))
            {
                e.Graphics.FillRectangle(brush, pnlBack.ClientRectangle);
            }
        }

        /// <summary>
        /// Potvrzovaci dialog pri uzavirani wizardu
        /// </summary>
        private void Wizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close. Closes started by this class clear CloseConfirmation first, so
            // only a user close such as the title-bar button reaches the prompt. Answering No
            // cancels the close, and Yes sets the result to Cancel.
            if (CloseConfirmation)
            {
                if (StandardHTMLDialog.Show(LanguageManager.GetString(4601), LanguageManager.GetString(4602), MessageBoxButtons.YesNo, MessageBoxIcon.Question, LanguageManager) == DialogResult.Yes)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Obsluha tlacitka Next
        /// </summary>
        public void btnNext_Click(object sender, EventArgs e)
        {
            // Vlastni udalost vyvolana tlacitkem Next
            string nextPageName = ((IWizardPage)_pages[_actualPageName]).GetNextPageName();

            // History is used by default. A NextButtonEventArgs can clear the history first and
            // can skip recording the current page, so Back will not return to it. A null e, as
            // sent by the DoAction page, keeps the defaults.
            bool useHostory = true;
            if (e != null && e is NextButtonEventArgs)
            {
                NextButtonEventArgs np = e as NextButtonEventArgs;
                if (np.CleanHistory)
                    _previousPageNames.Clear();
                useHostory = np.UseHistory;
            }

            // Prida do kolekce pouze v pripade, ze se stranka opravdu zmenila
            if (useHostory && nextPageName != _actualPageName)
            {
                // Example: moving through pages A, B and C leaves history [A, B]. Back then shows
                // B and leaves [A], so Back stays enabled. A next name equal to the current page
                // records nothing.
                _previousPageNames.Add(_actualPageName);
            }

            ShowPage(nextPageName);
        }

        /// <summary>
        /// Nahrazeni standardni obsluhy tlacitka Back
        /// </summary>
        public void btnBack_Click(object sender, EventArgs e)
        {
            // With empty history Back returns to the start page. Otherwise it removes the last
            // recorded name and shows that page, so the history shrinks by one per click.
            if (_previousPageNames.Count== 0)
                ShowPage(_firstPageName);
            else
            {
                int index = _previousPageNames.Count - 1;
                string pageName = _previousPageNames[index];
                _previousPageNames.RemoveAt(index);
                ShowPage(pageName);
            }
        }

        /// <summary>
        /// Nahrazeni standardni obsluhy tlacitka Cancel
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            // A confirmed Cancel clears CloseConfirmation before Close, so Wizard_FormClosing does
            // not ask a second time. Declining leaves the wizard open and unchanged.
            if (CloseConfirmation)
            {
                if (StandardHTMLDialog.Show(LanguageManager.GetString(4601), LanguageManager.GetString(4602), MessageBoxButtons.YesNo, MessageBoxIcon.Question, LanguageManager) == DialogResult.Yes)
                {
                    CloseConfirmation = false;
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        #region Designer code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a picture strip docked left. The remaining space holds a gradient panel with
        /// 15-pixel padding, containing the page area above a bottom strip with Cancel, Back and
        /// Next. The button texts set here are replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.pnlTitlePage = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlBack = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlClientPanel = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.pnlButtons = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlTitlePage.SuspendLayout();
            this.pnlBack.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTitlePage
            // 
            this.pnlTitlePage.Controls.Add(this.pnlBack);
            this.pnlTitlePage.Controls.Add(this.pictureBox1);
            this.pnlTitlePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTitlePage.Location = new System.Drawing.Point(0, 0);
            this.pnlTitlePage.Name = "pnlTitlePage";
            this.pnlTitlePage.Size = new System.Drawing.Size(593, 248);
            this.pnlTitlePage.TabIndex = 0;
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBack.Controls.Add(this.pnlClientPanel);
            this.pnlBack.Controls.Add(this.pnlButtons);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(183, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new System.Windows.Forms.Padding(15, 15, 15, 0);
            this.pnlBack.Size = new System.Drawing.Size(410, 248);
            this.pnlBack.TabIndex = 1;
            this.pnlBack.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBack_Paint);
            // 
            // pnlClientPanel
            // 
            this.pnlClientPanel.BackColor = System.Drawing.Color.Transparent;
            this.pnlClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientPanel.Location = new System.Drawing.Point(15, 15);
            this.pnlClientPanel.Name = "pnlClientPanel";
            this.pnlClientPanel.Size = new System.Drawing.Size(380, 196);
            this.pnlClientPanel.TabIndex = 7;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.Transparent;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(15, 211);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(380, 37);
            this.pnlButtons.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Location = new System.Drawing.Point(143, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.SystemColors.Control;
            this.btnBack.Location = new System.Drawing.Point(221, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 21);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "< Zpet";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.Location = new System.Drawing.Point(299, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 21);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "Dalsi >";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = global::Quaretix.InShop.Modules.Scheduler.Installer.Properties.Resources.services;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(183, 248);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // Wizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(593, 248);
            this.Controls.Add(this.pnlTitlePage);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Wizard_FormClosing);
            this.pnlTitlePage.ResumeLayout(false);
            this.pnlBack.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
