/*
 * Dialog for creating or editing one Filter. The constructor picks either a simple or an advanced
 * filter constructor control and hosts it in pnlClientContainer. It also listens to the filter's
 * change events so it can enable the Save button and show warnings. The user can switch between
 * the two constructors, and both work on the same Filter object. Closing with OK sets the fast
 * flag and, when SaveOnExit is true, saves through filterManager, which the caller must assign
 * before showing the dialog. Window placement is restored on load, and on close the chosen mode is
 * stored per module and the placement per account.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer
{
    public partial class FilterEdit : Form
    {
        /// <summary>
        /// Selects which header and subtitle updateTitles shows; the visibility of the save-as-fast
        /// checkbox is set separately in the constructor, from whether a filter was passed in.
        /// </summary>
        public enum EditingMode
        {
            New,
            Edit
        }

        DesignerInfrastructure infrastructure;
        Guid moduleID;
        Filter filter;
        private EditingMode _mode;
        IFilterConstructor filterConstructor;

        /// <summary>
        /// Returns the stored advanced-mode flag for this module, keyed by the module ID string;
        /// when no value has been written yet it returns false, so the simple constructor is
        /// preferred.
        /// </summary>
        private Boolean ShowAdvancedMode()
        {
            Boolean result = false;
            if (infrastructure.SQLConfig.ValueExists(this.moduleID.ToString(), "advancedmode"))
                result = infrastructure.SQLConfig.ReadBoolean(this.moduleID.ToString(), "advancedmode");
            return result;
        }

        /// <summary>
        /// Records true when the advanced FilterConstructor is showing, so the next dialog for this
        /// module opens in the same mode; ApplyChanges commits the write.
        /// </summary>
        private void WriteLastMode()
        {
            infrastructure.SQLConfig.WriteValue(this.moduleID.ToString(), "advancedmode", this.filterConstructor is FilterConstructor);
            infrastructure.SQLConfig.ApplyChanges();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infrastructure"></param>
        /// <param name="moduleID"></param>
        /// <param name="filter"></param>
        public FilterEdit(DesignerInfrastructure infrastructure, Guid moduleID, Filter filter)
            : this(infrastructure, moduleID, filter, 1)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infrastructure"></param>
        /// <param name="moduleID"></param>
        /// <param name="filter"></param>
        /// <param name="newindex">Číslo pro generování názvu nového filtru</param>
        public FilterEdit(DesignerInfrastructure infrastructure, Guid moduleID, Filter filter, int newindex)
        {
            InitializeComponent();

            // Defaults to saving in FormClosing; FilterEditHelper turns this off when it does the
            // saving itself.
            this.SaveOnExit = true;

            this.infrastructure = infrastructure;
            this.moduleID = moduleID;
            this.filter = filter;
            if (this.filter == null)
            {
                // The parameter is assigned too because the event subscriptions and Loading calls
                // below use the parameter, so they reach the new filter rather than null.
                filter = new Filter();
                this.filter = filter;
                this.filter.AccountID = infrastructure.BusinessCore.UserSession.IDAccount;
                this.filter.ModuleID = moduleID;
                // The name is the localized FilterEdit_NewFilter string, a space and the index, so
                // newindex 3 ends the name with " 3".
                this.filter.Name = String.Format("{0} {1}", infrastructure.LanguageManager.GetString("FilterEdit_NewFilter"), newindex);
                this.chkSaveAsFast.Visible = true; //pouze u nových
                _mode = EditingMode.New;
            }
            else
            {
                this.chkSaveAsFast.Visible = false;
                _mode = EditingMode.Edit;
            }
            filter.OnChanged += new EventHandler(filter_OnChanged);
            filter.onFilterStateChanged += new EventHandler(filter_onFilterStateChanged);

            // Loading stays true only while the constructor control and the localized texts are
            // built, and is reset right after.
            filter.Loading = true;
            // Simple mode is used only if the filter qualifies as simple and the stored preference
            // for this module is not advanced; a non-simple filter always opens in the advanced
            // constructor.
            Boolean CreateSimpleMode = filter.IsSimpleFilter;
            if (CreateSimpleMode)
                CreateSimpleMode = !this.ShowAdvancedMode();
            this.CreateFilterConstructor(CreateSimpleMode);
            UpdateGUIData();
            filter.Loading = false;

            Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);
        }

        void filter_onFilterStateChanged(object sender, EventArgs e)
        {
            // Switching is allowed only while the filter is still simple; btnSwithMode_Click
            // checks the same condition for the advanced-to-simple direction.
            btnSwitchMode.Enabled = filter.IsSimpleFilter;
        }

        void filter_OnChanged(object sender, EventArgs e)
        {
            // Rules in order: a simple filter whose first level has no select conditions cannot be
            // saved; a fast filter that fails CanBeFast shows an error and cannot be saved;
            // otherwise the fast checkbox follows CanBeFast and is unchecked when disabled. The
            // early returns leave shown warnings in place, and only the passing path clears them
            // and enables Save.
            Filter currentFilter = sender as Filter;
            if (currentFilter != null)
            {
                if (currentFilter.IsSimpleFilter)
                {
                    if (currentFilter.Levels.Count > 0)
                    {
                        if (currentFilter.Levels[0].SelectConditions.Count == 0)
                        {
                            btnOK.Enabled = false;
                            return;
                        }
                    }
                }
                Boolean bCanBeFast = currentFilter.CanBeFast();
                if (currentFilter.IsFast)
                {
                    if (!bCanBeFast)
                    {
                        warningPanel1.AddError(infrastructure.LanguageManager.GetString(this, "ErrFastFilterNeedOneEmptyField"));
                        btnOK.Enabled = false;
                        return;
                    }
                }
                else
                {
                    chkSaveAsFast.Enabled = currentFilter.CanBeFast();
                    if (!chkSaveAsFast.Enabled)
                        chkSaveAsFast.Checked = false;
                }
            }
            warningPanel1.ClearAll();
            btnOK.Enabled = true;
        }



        /// <summary>
        /// Removes the previous constructor's control from the container and builds the other kind
        /// over the same filter, so edits carry across a switch. The button text and tooltip name
        /// the mode the user would switch to; in simple mode they show the advanced texts.
        /// </summary>
        private void CreateFilterConstructor(Boolean SimpleFilter)
        {
            if (filterConstructor != null)
                this.pnlClientContainer.Controls.Remove(filterConstructor.Control);
            if (SimpleFilter)
            {
                this.filterConstructor = new SimpleFilterConstructor(infrastructure, moduleID, filter);
                this.btnSwitchMode.Text = infrastructure.LanguageManager.GetString("FilterEdit.SwitchButton.AdvancedText");
                this.mkToolTip1.SetToolTip(this.btnSwitchMode, infrastructure.LanguageManager.GetString("FilterEdit.SwitchButton.AdvancedToolTip"));
            }
            else
            {
                this.filterConstructor = new FilterConstructor(infrastructure, moduleID, filter);
                this.btnSwitchMode.Text = infrastructure.LanguageManager.GetString("FilterEdit.SwitchButton.SimpleText");
                this.mkToolTip1.SetToolTip(this.btnSwitchMode, infrastructure.LanguageManager.GetString("FilterEdit.SwitchButton.SimpleToolTip"));
            }
            this.filterConstructor.Control.Dock = DockStyle.Fill;
            this.pnlClientContainer.Controls.Add(filterConstructor.Control);
        }

        private void UpdateGUIData()
        {
            updateTitles();
            btnOK.Text = infrastructure.LanguageManager.GetString(LanguageManager.StringEnum.Save);
            btnCancel.Text = infrastructure.LanguageManager.GetString(LanguageManager.StringEnum.Cancel);
            this.infrastructure.LanguageManager.LocalizeControl(this);
        }

        private void updateTitles()
        {
            // Header and window title depend on the mode; the slim subtitle shows the detail text,
            // which is replaced by the new-filter subtitle when the mode is New.
            if (_mode == EditingMode.New)
                this.tpHeader.Text = infrastructure.LanguageManager.GetString(InShop.Localize.FilterNewIdentificator);
            else
                this.tpHeader.Text = infrastructure.LanguageManager.GetString(InShop.Localize.FilterEditIdentificator);

            this.tpSlimHeader.Text = " " + infrastructure.LanguageManager.GetString(InShop.Localize.FilterDetailIdentificator);
            if (_mode == EditingMode.New)
            {
                this.tpSlimHeader.Text = " " + infrastructure.LanguageManager.GetString(this, "subtitle.new");
            }

            this.Text = tpHeader.Text;
        }

        /// <summary>
        /// metoda pro nastavení módu formu
        /// </summary>
        /// <param name="mode"></param>
        private void setMode(EditingMode mode)
        {
            _mode = mode;
            updateTitles();
        }

        /// <summary>
        /// Setting the mode refreshes the titles at once, so callers can change it after
        /// construction.
        /// </summary>
        public EditingMode Mode
        {
            get { return _mode; }
            set
            {
                setMode(value);
            }
        }

        public IFilterConstructor FilterConstructor
        {
            get { return filterConstructor; }
        }



        private void FilterEdit_Load(object sender, EventArgs e)
        {
            // Placement is stored per account; it is saved again when the form closes.
            infrastructure.FormPlacementManager.LoadFormPlacement(this, infrastructure.BusinessCore.UserSession.IDAccount);
        }

        private void FilterEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the constructor mode in use at close, then the window placement.
            WriteLastMode();
            infrastructure.FormPlacementManager.SaveFormPlacement(this, infrastructure.BusinessCore.UserSession.IDAccount);

        }

        private void btnSwithMode_Click(object sender, EventArgs e)
        {
            // Going from advanced back to simple happens only while the filter is still simple;
            // going from simple to advanced is always allowed.
            if (this.filterConstructor is FilterConstructor)
            {
                if (this.filter.IsSimpleFilter)
                {
                    this.CreateFilterConstructor(true);
                }
            }
            else
            {
                this.CreateFilterConstructor(false);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void FilterEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {

                
                if (this.DialogResult == DialogResult.OK)
                {
                    // Moving focus to the OK button takes it from whichever editor held it,
                    // letting that control's leave and validation events run before the filter is
                    // read.
                    this.btnOK.Focus();
                    // The fast flag is taken from the checkbox only when the checkbox is shown,
                    // which the constructor does for new filters.
                    this.filter.IsFast = this.chkSaveAsFast.Visible && this.chkSaveAsFast.Checked;
                    // filterManager must be set whenever SaveOnExit is true; EditFilter, and
                    // CreateFilter with queryName, leave it true.
                    if (this.SaveOnExit)
                    {
                        this.filterManager.SaveFilter(this.filter);
                    }
                }
            }
            catch (Exception exc)
            {
                // A failed save shows the message and cancels the close, so the dialog stays open
                // with the user's edits.
                GUI.Dialogs.StandardHTMLDialog.Show(Application.ProductName, exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            } 
        }


        private FilterManager _filterManager;
        public FilterManager filterManager
        {
            get { return _filterManager; }
            set { _filterManager = value; }
        }

        private Boolean _saveOnExit;
        public Boolean SaveOnExit
        {
            get { return _saveOnExit; }
            set { _saveOnExit = value; }
        }

    }
}
