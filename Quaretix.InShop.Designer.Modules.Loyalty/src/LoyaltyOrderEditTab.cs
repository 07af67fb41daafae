/*
 * Shows an order's loyalty points: the gained and used totals held on the order, and a grid of the
 * order's points transactions fetched through a LoyaltyConnector. The host assigns Infrastructure,
 * which builds the loyalty setting and localizes the control, then ActualItem, then calls
 * IndexChanged, which runs showData, then refreshAccountState, then refreshPointsStates. The
 * commit and cancel buttons send the order to the connector and redraw the grid and buttons from
 * the returned result. The _eventsLock counter is raised around every programmatic update, so
 * change handlers fire DataChanged only for user edits.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web.Services;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Loyalty.LoyaltyService;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.Loyalty;

namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    public partial class LoyaltyOrderEditTab : UserControl, IIntegrableEditControl, IMasterEditControl
    {
        #region Constructors

        /// <summary>
        /// The connector is created here, so its connection state is known before any
        /// infrastructure arrives. While _infrastructure is still null, getText returns an empty
        /// string, so the localized warning text only appears when UpdateGUI runs after
        /// Infrastructure is set.
        /// </summary>
        public LoyaltyOrderEditTab() : base()
        {
            InitializeComponent();

            _Connector = new LoyaltyConnector();

            btnRefresh.Enabled = _Connector.Connected;
            if (!_Connector.Connected)
            {
                warningPanel1.AddStrongWarning(getText("WarningConnectionNotEstablished"));

                warningPanel1.Visible = true;
            }
        }
        #endregion // Constructors

        private DesignerInfrastructure _infrastructure;
        private string Title;

        /// <summary>
        /// Keys are built from the runtime type name, e.g. key "WarningConnectionNotEstablished"
        /// becomes "LoyaltyOrderEditTab.WarningConnectionNotEstablished". Until infrastructure and
        /// its LanguageManager exist, the result is an empty string.
        /// </summary>
        private string getText(string key)
        {
            if ((_infrastructure == null) || (_infrastructure.LanguageManager == null)) return string.Empty;
            return _infrastructure.LanguageManager.GetString(this.GetType().Name + "." + key);
        }

        /// <summary>
        /// Currently editing order.
        /// </summary>
        public Quaretix.InShop.BusinessLayer.Order ActualOrder { get { return actualItem as Quaretix.InShop.BusinessLayer.Order; } }

        #region IIntegrableEditControl interface members

        public event System.EventHandler OnDataChanged;

        public IMasterEditControl Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// The setter dereferences the value, so it needs a non-null infrastructure. It is also the
        /// only place that creates setting, which BoolToCanBuyForPoints reads.
        /// </summary>
        DesignerInfrastructure IMasterEditControl.Infrastructure
        {
            get { return _infrastructure; }
            set
            {
                _infrastructure = value;

                setting = new LoyaltySetting(_infrastructure.BusinessCore);
                UpdateGUI();
            }
        }

        /// <summary>
        /// Clears the changed flag and then reloads. Because showData locks events while writing
        /// values, switching items never leaves IsDataChanged true.
        /// </summary>
        void IMasterEditControl.IndexChanged()
        {
            _isDataChanged = false;
            showData();
        }

        void IMasterEditControl.ActiveLanguageChanged()
        {
            ;
        }

        void IMasterEditControl.DefaultCurrencyChanged()
        {
            ;
        }

        Quaretix.InShop.BusinessLayer.BaseBusinessObject IMasterEditControl.ActualItem
        {
            get { return actualItem; }
            set { actualItem = value; }
        }

        /// <summary>
        /// Nothing is written back to the order. Saving only clears the changed flag and reports
        /// success.
        /// </summary>
        bool IMasterEditControl.UpdateObject(bool showMessage, bool checkVersion)
        {
            _isDataChanged = false;
            return true;
        }

        /// <summary>
        /// The flag is set before the event is raised, so a handler that reads IsDataChanged
        /// already sees true.
        /// </summary>
        public void DataChanged()
        {
            _isDataChanged = true;
            if (OnDataChanged != null)
                OnDataChanged(this, System.EventArgs.Empty);
        }

        bool IMasterEditControl.IsDataChanged
        {
            get { return _isDataChanged; }
        }

        System.Windows.Forms.UserControl IMasterEditControl.ClientUserControl
        {
            get { return this; }
        }

        EditorModes IMasterEditControl.EditorMode
        {
            set { editorMode = value; }
        }

        IMasterEditForm IMasterEditControl.MasterEditForm
        {
            set { masterEditForm = value; }
        }

        /// <summary>
        /// Unlike the private UpdateGUI, this needs both _infrastructure and its LanguageManager to
        /// be non-null.
        /// </summary>
        void IMasterEditControl.UpdateGUI()
        {
            _infrastructure.LanguageManager.LocalizeControl(this);
        }

        /// <summary>
        /// Runs from the Infrastructure setter. It localizes when a language manager exists and
        /// re-adds the connection warning, now with localized text.
        /// </summary>
        private void UpdateGUI()
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
                _infrastructure.LanguageManager.LocalizeControl(this);

            if (!_Connector.Connected)
            {
                warningPanel1.AddStrongWarning(getText("WarningConnectionNotEstablished"));

                warningPanel1.Visible = true;
            }
        }

        Quaretix.InShop.BusinessLayer.BaseBusinessObject IMasterEditControl.CreateNewItem()
        {
            return null;
        }

        void IMasterEditControl.FocusDefaultControl()
        {
            ;
        }

        string IMasterEditControl.CurrentWindowText
        {
            get { return Title; }
        }

        Quaretix.InShop.BusinessLayer.BaseBusinessObject IMasterEditControl.OnActualItemChanging(Quaretix.InShop.BusinessLayer.BaseBusinessObject item)
        {
            return item;
        }

        /// <summary>
        /// Delegates to owner, so owner must be assigned before the host calls this.
        /// </summary>
        bool IMasterEditControl.RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return owner.RefreshItemInCollection(index, dataCollection);
        }

        void IMasterEditControl.MasterFormClosing()
        {
            ;
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {
            ;
        }
        #endregion // IIntegrableEditControl interface members

        #region Privates
        private EditorModes editorMode = EditorModes.Edit;
        private LoyaltyConnector _Connector;

        private Quaretix.InShop.BusinessLayer.BaseBusinessObject actualItem = null;
        private IMasterEditControl owner = null;
        private IMasterEditForm masterEditForm;
        private Quaretix.InShop.BusinessLayer.Loyalty.LoyaltySetting setting;

        /// <summary>
        /// This is a nesting counter: each lock adds one and each unlock takes one away, and
        /// handlers act only at zero. During showData the count reaches 2 inside
        /// refreshPointsStates and stays above zero until the outer unlock.
        /// </summary>
        private int _eventsLock = 0;
        private bool _isDataChanged = false;

        /// <summary>
        /// When the actual item is not an Order, the as-cast yields null and nothing is loaded or
        /// fetched.
        /// </summary>
        private void showData()
        {         
            if (ActualOrder == null)
                return;

            lockEvents();
            try
            {
                // These writes happen under the lock, so the TextChanged handler on
                // cePriceInPoints does not call DataChanged.
                ceIncommingPoints.Value = ActualOrder.GainedPoints;
                cePriceInPoints.Value = ActualOrder.UsedPoints;

                dataGridView1.Rows.Clear();

                refreshAccountState();
            }
            finally
            {
                unlockEvents();
            }
        }

        private void lockEvents()
        {
            _eventsLock++;
        }
        /// <summary>
        /// The guard keeps the counter from dropping below zero on an extra unlock.
        /// </summary>
        private void unlockEvents()
        {
            if (_eventsLock > 0)
                _eventsLock--;
        }
        #endregion

        #region GUI Events
        private void chkBuyForPointsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_eventsLock == 0)
            {
                DataChanged();
            }
        }

        /// <summary>
        /// This maps a checkbox state to the per-item flag according to the configured item range.
        /// Checked gives ENABLED only for OnlyMarkedItems. Unchecked gives DISABLED for AllItems.
        /// Every other combination gives UNSPECIFIED.
        /// </summary>
        private CanBuyForPointsEnum BoolToCanBuyForPoints( bool value )
        {
            if ( value )
            {
                switch (setting.BuyingForPointsSetting.ItemsRange)
                {
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems:
                        return CanBuyForPointsEnum.ENABLED;
                }
                return CanBuyForPointsEnum.UNSPECIFIED;
            }
            else
            {
                switch (setting.BuyingForPointsSetting.ItemsRange)
                {
                    case BuyingForPointsSetting.BuyingItemsRangeEnum.AllItems:
                        return CanBuyForPointsEnum.DISABLED;
                }
                return CanBuyForPointsEnum.UNSPECIFIED;
            }            
        }

        private void chkBuyForPointsDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_eventsLock == 0)
            {
                DataChanged();
            }
        }

        /// <summary>
        /// Wired in the designer to cePriceInPoints. Only changes made while no lock is held count
        /// as edits.
        /// </summary>
        private void cePriceInPoints_TextChanged(object sender, EventArgs e)
        {
            if (_eventsLock == 0)
            {
                DataChanged();
            }
        }

        /// <summary>
        /// Both buttons are hidden first, then only ever switched on inside the loop, so the final
        /// state does not depend on transaction order. Any PREPARED transaction shows both buttons;
        /// otherwise, any COMMITTED one shows cancel alone. For example, [COMMITTED, PREPARED]
        /// shows both buttons.
        /// </summary>
        private void refreshPointsStates(LoyaltyOrderRequestResult result)
        {
            try
            {
                _eventsLock++;

                btnCancelPoints.Visible = btnCommitPoints.Visible= false;
                dataGridView1.Rows.Clear();

                foreach (basicTransactionInfo info in result.transactions)
                {
                    // Int32.MinValue in a before- or after-commit account sum is drawn as a dash
                    // instead of a number. The remaining values go into the grid as they are, in
                    // designer column order.
                    int rowIndex = dataGridView1.Rows.Add(new object[] { info.Description, info.PointsValue,
                info.AccountPointsSumBeforeCommit == Int32.MinValue ? "—":info.AccountPointsSumBeforeCommit.ToString(),
                info.AccountPointsSumAfterCommit == Int32.MinValue ? "—":info.AccountPointsSumAfterCommit.ToString(),
                info.Type, info.State, info.Created, info.Committed });
                    // Rows with positive points are green; rows with zero or negative points are
                    // yellow.
                    dataGridView1.Rows[rowIndex].DefaultCellStyle.BackColor = info.PointsValue > 0 ? Color.LightGreen : Color.LightYellow;
                    if (info.State == EnumPointsTransactionState.PREPARED)
                    {
                        btnCommitPoints.Visible = btnCancelPoints.Visible = true;
                    }
                    else if (info.State == EnumPointsTransactionState.COMMITTED)
                        btnCancelPoints.Visible = true;
                }
            }
            finally
            {
                // The finally block restores the counter even if reading the transactions throws,
                // so later user edits are not silently ignored.
                _eventsLock--;
            }
        }

        /// <summary>
        /// The buttons are hidden before the connection check, so a disconnected control offers
        /// neither commit nor cancel and leaves the grid as it is.
        /// </summary>
        public void refreshAccountState()
        {
            btnCommitPoints.Visible = btnCancelPoints.Visible = false;
            if (!_Connector.Connected) return;

            
            var result = _Connector.getOrderTransactions(ActualOrder);
            refreshPointsStates(result);
        }

        /// <summary>
        /// The lock keeps grid and button updates during a manual refresh from being seen as user
        /// edits.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                _eventsLock++;

                refreshAccountState();
            }
            finally
            {
                _eventsLock--;
            }
        }

        /// <summary>
        /// The grid is redrawn from what the connector returns, not from a new fetch. If the
        /// returned transactions are all COMMITTED, only cancel stays visible.
        /// </summary>
        private void btnCommitPoints_Click(object sender, EventArgs e)
        {
            try
            {
                _eventsLock++;
                var result = _Connector.commitOrderTransactions(ActualOrder);
                refreshPointsStates(result);
            }
            finally
            {
                _eventsLock--;
            }
        }

        /// <summary>
        /// Like commit, the screen shows the state returned by cancelOrderTransactions. If that
        /// result holds no PREPARED or COMMITTED transaction, both buttons end hidden.
        /// </summary>
        private void btnCancelPoints_Click(object sender, EventArgs e)
        {
            try
            {
                _eventsLock++;
                var result = _Connector.cancelOrderTransactions(ActualOrder);
                refreshPointsStates(result);
            }
            finally
            {
                _eventsLock--;
            }                    
        }
        #endregion // GUI Events
    }
}
