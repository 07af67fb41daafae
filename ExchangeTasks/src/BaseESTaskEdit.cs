/*
 * Edits the settings of an exchange task: direction (import or export), a mode from the combo box
 * plus mirror and with-files flags for import, and which data sets to include. ShowTask builds or
 * reuses a TaskBase, wraps it in an ESTaskData and pushes its values into the controls under an
 * event lock. Reading Task or calling UpdateTask runs acceptValues, which reads the controls back
 * into that ESTaskData and copies it onto the TaskBase. Init should come before ShowTask, and
 * ShowTask before Task or UpdateTask unless ReadOnly is set, because showValues needs
 * _infrastructure and creates the _esTask that acceptValues writes to. In read-only mode the
 * checkbox handlers undo user clicks, and the change handlers report edits through DataChanged
 * unless the lock counter is above zero.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Editace loklnho nastaven exportn lohy
    /// </summary>
    public partial class BaseESTaskEdit : System.Windows.Forms.UserControl, ITaskBaseEdit
    {
        /// <summary>
        /// The task being edited; set through the Task setter, or created in showValues when still
        /// null, and updated by acceptValues.
        /// </summary>
        TaskBase _task = null;
        /// <summary>
        /// When set, it gives a new task its ident and replaces the title text with its Label.
        /// </summary>
        TaskInfo _taskInfo = null;
        DesignerInfrastructure _infrastructure = null;
        EditorModes _EditorMode;
        bool _ReadOnly = false;

        /// <summary>
        /// Rebuilt from _task on every showValues; the controls are filled from it and written back
        /// into it, and only acceptValues copies it onto _task.
        /// </summary>
        ESTaskData _esTask = null;
        /// <summary>
        /// Prefix for getText lookups; it holds the runtime type name, so a subclass gets its own
        /// keys, e.g. "MoneyS5TaskEdit".
        /// </summary>
        protected String _textKey = null;

        /// <summary>
        /// Gates the "Only store" import checkbox: while false it is kept disabled and unchecked,
        /// so Store can only be set by a subclass that turns this on.
        /// </summary>
        bool _enableViewImportStore = false;
        public BaseESTaskEdit()
        {
            InitializeComponent();
            TitleVisible = true;
            _textKey = this.GetType().Name;
        }

        public bool EnableViewImportStore
        {
            get { return _enableViewImportStore; }
            set { _enableViewImportStore = value; }
        }

        /// <summary>
        /// Ident given to a newly created TaskBase when neither a task nor a TaskInfo was supplied.
        /// </summary>
        protected String _defTaskIdent = null;
        public String DefTaskIdent
        {
            get { return _defTaskIdent; }
            set { _defTaskIdent = value; }
        }

        private void TaskBaseEdit_Load(object sender, EventArgs e)
        {
        }

        #region Values init/accept
        /// <summary>
        /// A counter, not a flag, so nested lock/unlock pairs stay balanced; while above zero
        /// RaiseDataChanged stays silent and read-only handlers do not revert changes.
        /// </summary>
        int _eventLock = 0;
        
        private void lockEvents() { _eventLock++; }
        private void unlockEvents() { if (_eventLock > 0) _eventLock--; }

        /// <summary>
        /// Looks up section "ScheduledTasks" with key "&lt;_textKey&gt;.&lt;key&gt;", e.g.
        /// "MoneyS5TaskEdit.Title", and falls back to def when there is no infrastructure, no
        /// language manager, or an empty result.
        /// </summary>
        private string getText(string key, string def) 
        {
            if (_infrastructure == null || _infrastructure.LanguageManager == null)
                return def;

            string val = _infrastructure.LanguageManager.GetString("ScheduledTasks", _textKey + "." + key);
            if (string.IsNullOrEmpty(val))
                return def;

            return val;
        }

        /// <summary>
        /// Does nothing in read-only mode, so _task keeps its values; otherwise the mode is set
        /// first, then direction and data sets, then everything is copied to _task.
        /// </summary>
        private void acceptValues()
        {
            if (!_ReadOnly)
            {
                _esTask.Mode = acceptMode();
                
                // Direction depends only on rbImport, so if neither radio button is checked the
                // task is saved as an export.
                if (rbImport.Checked)
                {
                    _esTask.Import = true; _esTask.Export = false;
                    acceptImport();
                }
                else
                {
                    _esTask.Import = false; _esTask.Export = true;
                    acceptExport();
                }

                _esTask.CopyTo(_task);
            }
        }

        /// <summary>
        /// For export the combo choice is returned as is and the mirror and with-files boxes are
        /// ignored; for import the flags pick a variant, e.g. combo index 1 (OnlyChange) with only
        /// mirror checked gives OnlyChangeMirror, and index 0 with both checked gives
        /// AllWithFilesMirror.
        /// </summary>
        private DataConnectors.Mode acceptMode()
        {
            DataConnectors.Mode res = getModeByComboIndex(comboMode.SelectedIndex);
            if (rbExport.Checked) return res;
            else
            {
                if (res == DataConnectors.Mode.OnlyChange)
                {
                    if (checkMirror.Checked && checkWithFiles.Checked) return DataConnectors.Mode.OnlyChangeWithFilesMirror;
                    else if (checkMirror.Checked) return DataConnectors.Mode.OnlyChangeMirror;
                    else if (checkWithFiles.Checked) return DataConnectors.Mode.OnlyChangeWithFiles;
                    else return res;
                }
                else
                {
                    if (checkMirror.Checked && checkWithFiles.Checked) return DataConnectors.Mode.AllWithFilesMirror;
                    else if (checkMirror.Checked) return DataConnectors.Mode.AllMirror;
                    else if (checkWithFiles.Checked) return DataConnectors.Mode.AllWithFiles;
                    else return res;
                }
            }
        }

        /// <summary>
        /// The inverse of acceptMode: the mode family picks the combo index and the flags pick the
        /// checkboxes, e.g. AllWithFiles gives index 0 with only with-files checked.
        /// </summary>
        private void showMode(DataConnectors.Mode mode) 
        { 
            comboMode.SelectedIndex = getComboModeIndex(mode);
            comboMode.Enabled = !_ReadOnly;

            // Both boxes are cleared first so a plain OnlyChange or All mode does not keep check
            // states from an earlier task.
            checkWithFiles.Checked = false;
            checkMirror.Checked = false;
            switch (mode)
            {
                case Quaretix.InShop.DataConnectors.Mode.OnlyChange: 
                case Quaretix.InShop.DataConnectors.Mode.All:
                    //nezatrhavat nic
                    break;
                case Quaretix.InShop.DataConnectors.Mode.OnlyChangeMirror: 
                case Quaretix.InShop.DataConnectors.Mode.AllMirror:  
                    checkMirror.Checked = true; break;
                case Quaretix.InShop.DataConnectors.Mode.OnlyChangeWithFiles: 
                case Quaretix.InShop.DataConnectors.Mode.AllWithFiles: 
                    checkWithFiles.Checked = true; break;
                case Quaretix.InShop.DataConnectors.Mode.OnlyChangeWithFilesMirror: 
                case Quaretix.InShop.DataConnectors.Mode.AllWithFilesMirror:
                    checkWithFiles.Checked = true; checkMirror.Checked = true; break;
            }
            checkMirror.Enabled = !_ReadOnly;
            checkWithFiles.Enabled = !_ReadOnly;
        }

        /// <summary>
        /// Index 0 maps to All and every other index, including -1 for no selection, maps to
        /// OnlyChange; this must stay the inverse of getComboModeIndex.
        /// </summary>
        private DataConnectors.Mode getModeByComboIndex(int index)
        {
            if (index == 0) return DataConnectors.Mode.All;
            else return DataConnectors.Mode.OnlyChange;
        }

        /// <summary>
        /// Runs under the event lock so the programmatic changes below raise no DataChanged and are
        /// not undone by read-only handlers; finally releases the lock even if a step throws.
        /// </summary>
        private void showValues()
        {
            lockEvents();
            try
            {
                if (!TitleVisible)
                {
                    lblTitle.Visible = false;
                    // pMain moves to the top when the title is hidden, or sits 3 pixels below it.
                    pMain.Top = 0;
                }
                else
                {
                    lblTitle.Visible = true;
                    pMain.Top = lblTitle.Bottom + 3;
                }
                
                if (_task == null)
                {
                    // A missing task is created here from _infrastructure.BusinessCore, which
                    // fails if Init has not supplied the infrastructure.
                    if (_taskInfo != null)
                    {
                        _task = new TaskBase(_infrastructure.BusinessCore);
                        _task.TaskIdent = _taskInfo.TaskIdent;
                    }
                    else
                    {
                        _task = new TaskBase(_infrastructure.BusinessCore);
                        _task.TaskIdent = _defTaskIdent;
                    }
                }

                _esTask = new ESTaskData(_task);

                lblTitle.Text = _task.TaskIdent;
                if (_taskInfo != null)
                    lblTitle.Text = _taskInfo.Label;

                // Setting these fires the radio handlers, which fill their panels; the lock keeps
                // that silent.
                rbExport.Checked = _esTask.Export;
                rbImport.Checked = _esTask.Import;

                // In read-only mode only the checked direction stays enabled, so it can be read
                // but not switched; if neither is checked both are disabled.
                rbExport.Enabled = !_ReadOnly || rbExport.Checked;
                rbImport.Enabled = !_ReadOnly || rbImport.Checked;

                // Both panels are hidden first and then exactly one is shown; when Import is false
                // the export panel is shown even if Export is also false.
                panelImport.Visible = false; panelExport.Visible = false;
                showMode(_esTask.Mode);
                if (_esTask.Import)
                    showImport();
                else
                    showExport();
            }
            finally
            {
                unlockEvents();
            }
        }

        private void UpdateGui()
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                _infrastructure.LanguageManager.LocalizeControl("ScheduledTasks", this);
        }

        /// <summary>
        /// The four OnlyChange variants map to index 1; every other mode maps to 0.
        /// </summary>
        private int getComboModeIndex(DataConnectors.Mode mode)
        {
            switch (mode)
            {
                case Quaretix.InShop.DataConnectors.Mode.OnlyChange:
                case Quaretix.InShop.DataConnectors.Mode.OnlyChangeWithFiles:
                case Quaretix.InShop.DataConnectors.Mode.OnlyChangeMirror:
                case Quaretix.InShop.DataConnectors.Mode.OnlyChangeWithFilesMirror:
                    return 1;
                default: return 0;
            }
        }

        /// <summary>
        /// Re-reads the import flags from _esTask, so switching direction resets the checkboxes to
        /// the task's saved values rather than keeping on-screen edits.
        /// </summary>
        private void showImport()
        {
            panelImport.Visible = true; panelExport.Visible = false;
            // Catalogue is shown checked when either Catalog or Store is set, e.g. Catalog false
            // and Store true shows both boxes checked when the store view is enabled, which
            // acceptImport turns back into Store only.
            checkImportCatalogue.Checked = _esTask.Catalog || _esTask.Store;

            if (checkImportCatalogue.Checked && EnableViewImportStore)
            {
                checkImportStore.Checked = _esTask.Store;
                checkImportStore.Enabled = !_ReadOnly || checkImportStore.Checked;
            }
            else
            { checkImportStore.Enabled = false; checkImportStore.Checked = false; }

            checkImportCustomers.Checked = _esTask.Customers;
            checkImportOrders.Checked = _esTask.Orders;

            // In read-only mode checked boxes stay enabled so their state is readable and
            // unchecked ones are disabled; clicks on the enabled ones are undone by their
            // handlers.
            checkImportCatalogue.Enabled = !_ReadOnly || checkImportCatalogue.Checked;
            checkImportCustomers.Enabled = !_ReadOnly || checkImportCustomers.Checked;
            checkImportOrders.Enabled = !_ReadOnly || checkImportOrders.Checked;
        }

        /// <summary>
        /// Orders implies customers: with Orders true and Customers false both boxes end up checked
        /// and customers is disabled, so accepting saves Customers as true.
        /// </summary>
        private void showExport()
        {
            panelExport.Visible = true; panelImport.Visible = false;
            checkExportCustomers.Checked = _esTask.Customers;
            checkExportOrders.Checked = _esTask.Orders;

            if (checkExportOrders.Checked)
            {
                checkExportCustomers.Checked = true;
                checkExportCustomers.Enabled = false;
            }
            else
                checkExportCustomers.Enabled = !_ReadOnly || checkExportCustomers.Checked;

            checkExportOrders.Enabled = !_ReadOnly || checkExportOrders.Checked;
        }

        /// <summary>
        /// Catalog and Store are exclusive: catalogue alone gives Catalog, catalogue plus
        /// only-store gives Store, and an unchecked catalogue clears both whatever the store box
        /// shows.
        /// </summary>
        private void acceptImport()
        {
            if (!_ReadOnly)
            {
                _esTask.Catalog = checkImportCatalogue.Checked && !checkImportStore.Checked;
                _esTask.Store = checkImportCatalogue.Checked && checkImportStore.Checked;
                _esTask.Orders = checkImportOrders.Checked; 
                _esTask.Customers = checkImportCustomers.Checked; 
            }
        }

        private void acceptExport()
        {
            if (!_ReadOnly)
            {
                _esTask.Orders = checkExportOrders.Checked;
                _esTask.Customers = checkExportCustomers.Checked;
            }
        }
        #endregion Values init/accept

        #region ITaskBaseEdit Members
       
        /// <summary>
        /// Reading this has a side effect: pending control edits are accepted first. The setter
        /// only stores the task; ShowTask is needed to display it.
        /// </summary>
        public TaskBase Task
        {
            get
            {
                acceptValues(); return _task;
            }
            set
            {
                _task = value;
            }
        }
       
        /// <summary>
        /// Localization runs here and not in the constructor because the language manager only
        /// becomes available with the infrastructure.
        /// </summary>
        public void Init(DesignerInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            UpdateGui();
        }

        public TaskInfo TaskInfo
        {
            set
            {
                _taskInfo = value;
            }
        }

        /// <summary>
        /// Sets the title visibility, then showValues also repositions pMain for it.
        /// </summary>
        public void ShowTask()
        {
            lblTitle.Visible = TitleVisible;
            showValues(); 
        }

        public void UpdateTask()
        {
            acceptValues();
        }

        public EditorModes EditorMode
        {
            set
            {
                _EditorMode = value;
            }
        }

        /// <summary>
        /// Enabled states are computed in showValues, so a change takes full effect on the next
        /// ShowTask, though the handlers read it at once.
        /// </summary>
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }
        bool _titleVisible;
        public bool TitleVisible { get { return _titleVisible; } set { _titleVisible=value; } }
        #endregion ITaskBaseEdit Members
        #region ITaskBaseEdit Members


        public event EventHandler DataChanged;
        #endregion

        /// <summary>
        /// Silent while the lock counter is above zero; the null check covers the case of no
        /// subscribers.
        /// </summary>
        private void RaiseDataChanged()
        {
            if (_eventLock == 0) if (DataChanged != null) DataChanged(this, new EventArgs());
        }


        /// <summary>
        /// Runs whenever rbImport changes, including when it is cleared, and always shows the
        /// import panel.
        /// </summary>
        private void rbImport_CheckedChanged(object sender, EventArgs e)
        {
            showImport();
            RaiseDataChanged();
        }

        private void rbExport_CheckedChanged(object sender, EventArgs e)
        {
            showExport();
            RaiseDataChanged();
        }

        private void comboMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            RaiseDataChanged();
        }

        /// <summary>
        /// When editable, only-store follows the catalogue box if the store view is enabled; in
        /// read-only mode the click is undone. Either way a disabled only-store box is cleared, so
        /// unchecking catalogue also drops Store.
        /// </summary>
        private void chkImportCatalogue_CheckedChanged(object sender, EventArgs e)
        {
            if (!_ReadOnly)
            {
                if (EnableViewImportStore)
                    checkImportStore.Enabled = checkImportCatalogue.Checked;
                else
                    checkImportStore.Enabled = false;
            }
            else
            {
                if (_eventLock == 0)
                {
                    // The lock keeps the undoing assignment from re-entering this branch and
                    // undoing it again, and mutes the nested DataChanged so only this call raises
                    // one.
                    lockEvents();
                    checkImportCatalogue.Checked = !checkImportCatalogue.Checked;
                    unlockEvents();
                }
            }
            if (!checkImportStore.Enabled) checkImportStore.Checked = false;
            RaiseDataChanged();
        }

        /// <summary>
        /// Same undo pattern as the catalogue handler, used by the remaining checkbox handlers too.
        /// </summary>
        private void chkImportStore_CheckedChanged(object sender, EventArgs e)
        {
            if (_ReadOnly && _eventLock == 0) { lockEvents(); checkImportStore.Checked = !checkImportStore.Checked; unlockEvents(); }
            RaiseDataChanged();
        }

        private void chkImportCustomers_CheckedChanged(object sender, EventArgs e)
        {
            if (_ReadOnly && _eventLock == 0) { lockEvents(); checkImportCustomers.Checked = !checkImportCustomers.Checked; unlockEvents(); }
            RaiseDataChanged();
        }

        private void chkImportOrders_CheckedChanged(object sender, EventArgs e)
        {
            if (_ReadOnly && _eventLock == 0) { lockEvents(); checkImportOrders.Checked = !checkImportOrders.Checked; unlockEvents(); }
            RaiseDataChanged();
        }

        private void chkMirror_CheckedChanged(object sender, EventArgs e)
        {
            if (_ReadOnly && _eventLock == 0) { lockEvents(); checkMirror.Checked = !checkMirror.Checked; unlockEvents(); }
            RaiseDataChanged();
        }

        private void chkWithFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (_ReadOnly && _eventLock == 0) { lockEvents(); checkWithFiles.Checked = !checkWithFiles.Checked; unlockEvents(); }
            RaiseDataChanged();
        }

        private void chkExportCustomers_CheckedChanged(object sender, EventArgs e)
        {
            if (_ReadOnly && _eventLock == 0) { lockEvents(); checkExportCustomers.Checked = !checkExportCustomers.Checked; unlockEvents(); }
            RaiseDataChanged();
        }

        /// <summary>
        /// When editable, checking orders forces customers on and disables it; unchecking orders
        /// re-enables customers but leaves it checked. The customers assignment also fires its own
        /// handler, so one click can raise DataChanged twice.
        /// </summary>
        private void chkExportOrders_CheckedChanged(object sender, EventArgs e)
        {
            if (_ReadOnly && _eventLock == 0) { lockEvents(); checkExportOrders.Checked = !checkExportOrders.Checked; unlockEvents(); }
            else if (!_ReadOnly)
            {
                if (checkExportOrders.Checked) checkExportCustomers.Checked = true;
                checkExportCustomers.Enabled = !checkExportOrders.Checked;
            }
            RaiseDataChanged();
        }

        private void chkExportCustomers_CheckStateChanged(object sender, EventArgs e)
        {

        }

    }
}
