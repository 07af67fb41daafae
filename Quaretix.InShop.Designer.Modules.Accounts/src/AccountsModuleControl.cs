/*
 * Manages the customer accounts codebook: it loads accounts into a sorted grid, shows a person or
 * firm detail panel for the selected row, and replaces the add button with a person/company
 * dropdown. Deletion runs through DeleteItem, which asks CanDeleteItem about each selected row. An
 * account with orders triggers a three-way choice (ban, delete with orders, do nothing) that can
 * be remembered for the rest of the run through doTheSameForAll and doWithAccount, and the wait
 * form wf is shared across these calls. Items are first marked deleted and then saved together,
 * with known errors shown to the user. A loyalty context submenu either calls a remote loyalty
 * connector for the selected accounts or sets each account's local points-access state, and the
 * class also supplies print templates and sync settings.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.WaitForm;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Modules.Loyalty;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Codebook of accounts filtered by activeEnumRole and, optionally, by the built-in flag; the
    /// IPrint members are at the end of the class.
    /// </summary>
    public class AccountsModuleControl : BaseCodebook, IPrint
    {
        /// <summary>
        /// Editor control type that GetMasterEditFormForEdit instantiates through
        /// Activator.CreateInstance and casts to UserControl, so any type stored here needs a
        /// public parameterless constructor and must derive from UserControl.
        /// </summary>
        internal static Type CLIENT_USER_CONTROL_TYPE = typeof(AccountEdit);
        
        private const string CONFIG_DETAIL_AREA_HEIGHT_KEY = "DetailAreaKey";        

        /// <summary>
        /// Choice made in the CanDeleteItem dialog for an account that has orders; kept in
        /// doWithAccount so it can be reapplied when the user ticks the option to do the same for
        /// all.
        /// </summary>
        private enum DoWithAccountEnum
        {
            DoNothing = 0,
            BanAccount = 1,
            DeleteWithOrders = 2
        }
        
        /// <summary>
        /// Set by AddButtonClick from the clicked menu item's Tag just before AddItem runs, and
        /// exposed through CreatingNewFirm.
        /// </summary>
        private bool creatingNewFirm;
        private PersonDetail personDetailControl;
        private FirmDetail firmDetailControl;
        /// <summary>
        /// Wait form created by DeleteItem for each delete run; CanDeleteItem hides and reshows it
        /// around its dialog, so it has to exist before CanDeleteItem is reached from DeleteItem.
        /// </summary>
        private WaitFormHelper wf;
        /// <summary>
        /// Reset to false at the start of every DeleteItem run and then taken from the dialog, so a
        /// remembered choice applies only within one deletion run.
        /// </summary>
        private bool doTheSameForAll = false;
        /// <summary>
        /// Role written to AccountCollection.IDRole in SetCollectionParameters; changing it through
        /// ActiveEnumRole reloads the data.
        /// </summary>
        private EnumRole activeEnumRole = EnumRole.CUSTOMER;
        private DoWithAccountEnum doWithAccount = DoWithAccountEnum.DoNothing;
        /// <summary>
        /// Null means SetCollectionParameters leaves the built-in filter untouched; true or false
        /// is copied to AccountCollection.AccountBuiltIn.
        /// </summary>
        private bool? _ShowBuiltIn = null;       

        #region Constructor       

        /// <summary>
        /// Export and import share the same file name base, and the help topic is a path relative
        /// to the help set.
        /// </summary>
        public AccountsModuleControl()
        {
            ExportFileName = "CUSTOMER";
            ImportFileName = "CUSTOMER";
            HelpTopic = "adresar\\adresar.html";
        }
        #endregion Constructor

        #region Base Class Overrides

        /// <summary>
        /// Customer sync allows full and incremental download and incremental upload, but no full
        /// upload.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();
            syncStructure.SyncType = "CUSTOMERS";
            syncStructure.SyncEnabled = true;
            syncStructure.DownloadAll = true;
            syncStructure.DownloadChanges = true;
            syncStructure.UploadChanges = true;
            syncStructure.UploadAll = false;
        }

        /// <summary>
        /// Persists the column layout only when both the grid and its definition exist, so a call
        /// made before the grid is built does nothing.
        /// </summary>
        public void SaveSettings()
        {
            if (DataGrid != null && DataGrid.GridDefinition != null)
                DataGrid.GridDefinition.SaveDefinition();
        }
        #endregion

        /// <summary>
        /// In Edit mode an editor already open for the same primary key is brought forward,
        /// restored first if minimized, and null is returned instead of a second form, so callers
        /// must handle null. In Add mode Index is left unset because there is no existing row;
        /// every other mode points the form at the row given by index.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {            
            if (editorMode == EditorModes.Edit)
            {
                MasterEditForm masterEditForm = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                if (masterEditForm != null)
                {
                    if (masterEditForm.WindowState == FormWindowState.Minimized)
                        masterEditForm.WindowState = FormWindowState.Normal;
                    masterEditForm.Activate();
                    return null;
                }
            }

            // The form is named after the runtime type, so a subclass gets its own name here.
            var form = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            form.Codebook = this;
            form.DataCollection = DataCollection;
            if (editorMode != EditorModes.Add)
                form.Index = index;

            form.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);
            return form;
        }

        public bool CreatingNewFirm
        {
            get { return creatingNewFirm; }
            set { creatingNewFirm = value; }
        }       
       
        /// <summary>
        /// Called by DeleteItem before the account is marked deleted; an existing personal discount
        /// is removed and the account saved, with PrepareForUpdate called before the change.
        /// </summary>
        public override void DeletingItem(BaseBusinessObject obj)
        {
            var account = (Account)obj;
            if (account.RightsHolder.PersonalDiscount != null)
            {
                account.PrepareForUpdate();
                account.RightsHolder.RemovePersonalDiscount();
                account.Save();
            }
        }

        /// <summary>
        /// Runs in two passes. First each selected row is checked by CanDeleteItem, which may
        /// prompt, ban the account or delete its orders; approved items lose their discount and
        /// addresses, are marked deleted, and any open editor for them is closed. Second, every
        /// item in DataCollection is saved, which writes the marks. Afterwards the data is reloaded
        /// and the grid refreshed. OnItemDeleted sits outside the finally block, so it runs only
        /// when nothing threw.
        /// </summary>
        public override void DeleteItem(string message)
        {
            // Any answer but Yes returns without touching any item.
            if (StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(StrId.DeleteItemCaption), message,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, Infrastructure.LanguageManager) != DialogResult.Yes)
                return;
            
            Cursor.Current = Cursors.WaitCursor;

            wf = new WaitFormHelper(Infrastructure, false);

            try
            {
                wf.SetInfoLabel(Infrastructure.LanguageManager.GetString(StrId.DeletingItems));
                wf.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                wf.Show();
                // Clears a choice remembered from an earlier run so that the first account with
                // orders prompts again.
                doTheSameForAll = false;

                // Example: with three rows selected the bar maximum is 3 and the bar advances to
                // 1, 2 and 3 whether or not each row was approved.
                for (int i = 0; i <= DataGrid.SelectedRows.Count - 1; i++)
                {
                    BaseBusinessObject baseBusinessObject = (BaseBusinessObject)DataCollection[DataGrid.SelectedRows[i].Index];
                    if (CanDeleteItem(baseBusinessObject))
                    {
                        DeletingItem(baseBusinessObject);

                        if (baseBusinessObject is Account)
                            DeleteAccountAddress(baseBusinessObject as Account);

                        // This only marks the item; the write happens in the save loop below.
                        baseBusinessObject.SignedAsDeleted(false);

                        MasterEditForm masterEditForm = GetOpenedMasterForm(baseBusinessObject.PrimaryKey);
                        if (masterEditForm != null)
                            masterEditForm.ForceClose();
                        
                    }
                    wf.SetProgressBarValue(i + 1);
                }

                // Saves every item in the collection, not only the selected ones; Save(true) is
                // the call that persists the deletion marks set in the first loop.
                for (int i = 0; i < DataCollection.Count; i++)
                {
                    try
                    {
                        (DataCollection[i] as BaseBusinessObject).Save(true);
                    }
                    catch (EAccountHasNotRight)
                    {
                        // A missing right shows one message and stops saving the remaining items.
                        ShowMessageEAccountHasNotRight();
                        break;
                    }
                    catch (EDeleteBuiltInObject)
                    {
                        // A built-in object shows a message and the loop goes on with the next
                        // item.
                        ShowMessageEDeleteBuiltIn();
                    }
                    catch (ESQLError e)
                    {
                        // A database error that names ACCOUNTHASORDERS, in its own message or in
                        // the inner exception, is shown as a notice with the account's username.
                        // Any other SQL error propagates, which skips the reload and
                        // OnItemDeleted.
                        if (e.Message.Contains("ACCOUNTHASORDERS") ||
                           (e.InnerException != null && e.InnerException.Message.Contains("ACCOUNTHASORDERS")))
                        {
                            StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.DeleteCustomerCaption),
                                String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.CustomerHasOrdersCannotDelete),
                                              (DataCollection[i] as Account).Username),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            throw e;
                    }
                }

                // Reloads so that marked items leave the grid, then updates the detail panel for
                // the new selection.
                wf.SetInfoLabel(Infrastructure.LanguageManager.GetString(StrId.LoadingData));
                DoPrepareData();
                DataGrid.Refresh();
                DoGridSelectionChanged();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                wf.Dispose();
            }
            OnItemDeleted();
        }

        /// <summary>
        /// Marks the delivery, invoice and contact addresses of the account's subject as deleted
        /// and saves each one at once. Any exception is logged and swallowed, so a failure here
        /// does not stop DeleteItem.
        /// </summary>
        private void DeleteAccountAddress(Account account)
        {
            try
            {
                if (account != null && account.Subject != null)
                {
                    Subject subject = account.Subject;
                    if (subject.DeliveryAddress != null)
                    {
                        subject.DeliveryAddress.SignedAsDeleted(false);
                        subject.DeliveryAddress.Save(false);
                    }
                    if (subject.InvoiceAddress != null)
                    {
                        // When the firm's own address is the same record as the invoice address,
                        // the firm's link is cleared first so it does not point to a deleted
                        // address; the contact address gets the same check below.
                        if (subject.Firm != null && subject.Firm.IDFirmAddress == subject.IDInvoiceAddress)
                            subject.Firm.FirmAddress = null;
                        subject.InvoiceAddress.SignedAsDeleted(false);
                        subject.InvoiceAddress.Save(false);
                    }
                    if (subject.ContactAddress != null)
                    {
                        if (subject.Firm != null && subject.Firm.IDFirmAddress == subject.IDContactAddress)
                            subject.Firm.FirmAddress = null;
                        subject.ContactAddress.SignedAsDeleted(false);
                        subject.ContactAddress.Save(false);
                    }
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, Infrastructure);
            }

        }

        /// <summary>
        /// Returns true when the item may be marked deleted. Non-accounts and accounts without
        /// orders pass straight through. For an account with orders the user chooses between ban
        /// (the account is kept and disabled, false), delete with orders (the orders are removed,
        /// true) and nothing (false). When doTheSameForAll is set, the stored choice is applied
        /// without a dialog. Exceptions are logged and give false.
        /// </summary>
        public override bool CanDeleteItem(BaseBusinessObject obj)
        {
            try
            {
                if (obj is Account)
                {
                    Account account = obj as Account;
                    if (account.Orders != null && account.Orders.Count != 0)
                    {
                        // Every enum case returns, so when a choice is remembered the dialog below
                        // is never built.
                        if (doTheSameForAll)
                        {
                            switch (doWithAccount)
                            {
                                case DoWithAccountEnum.DoNothing:
                                    return false;
                                case DoWithAccountEnum.BanAccount:
                                    BanAccount(account);
                                    return false;
                                case DoWithAccountEnum.DeleteWithOrders:
                                    DeleteOrdersByAccount(account);
                                    return true;
                            }
                        }

                        // The radio buttons' Names, not their localized texts, identify the choice
                        // later, so they must match the strings tested in the OK branch.
                        RadioButton rdBan = new RadioButton();
                        rdBan.Text = Infrastructure.LanguageManager.GetString(StrId.BlockCustomerAccount);
                        rdBan.Name = "BanAccount";

                        RadioButton rdDel = new RadioButton();
                        rdDel.Text = Infrastructure.LanguageManager.GetString(StrId.DeleteCustomerWithOrders);
                        rdDel.Name = "DeleteWithOrders";

                        RadioButton rdNothing = new RadioButton();
                        rdNothing.Text = Infrastructure.LanguageManager.GetString(StrId.DoNothing);
                        rdNothing.Name = "DoNothing";
                        
                        MSMultiChoice msg = new MSMultiChoice(Infrastructure,
                            string.Format(Infrastructure.LanguageManager.GetString(StrId.CustomerHasOrdersQuestion), account.Username));
                        msg.Text = Infrastructure.LanguageManager.GetString(StrId.Customer) + " - "
                            + account.ContactPersonFirstName + " " + account.ContactPersonSurname + " (" + account.Username + ")";
                        msg.AddControl(rdBan);
                        msg.AddControl(rdDel);
                        msg.AddControl(rdNothing);
                        // The wait form is hidden so it does not cover the modal dialog, and it is
                        // shown again afterwards.
                        this.wf.Hide();
                        msg.ShowDialog(ParentForm);
                        DialogResult result = msg.Result;
                        // Taken whatever the dialog result is, so the option is recorded after OK
                        // as well as Cancel.
                        doTheSameForAll = msg.DoTheSameForAll;
                        this.wf.Show();

                        // Example: the user picks delete with orders and ticks the option;
                        // doWithAccount becomes DeleteWithOrders, the orders are deleted and true
                        // is returned, and later accounts with orders in this run skip the dialog.
                        switch (result)
                        {
                            case DialogResult.OK:
                                foreach (Control ctrl in msg.ListOfControls)
                                {
                                    RadioButton rdCtrl = ctrl as RadioButton;

                                    if (rdCtrl.Name == "BanAccount" && rdCtrl.Checked)
                                    {
                                        doWithAccount = DoWithAccountEnum.BanAccount;
                                        BanAccount(account);
                                        return false;
                                    }
                                    if (rdCtrl.Name == "DeleteWithOrders" && rdCtrl.Checked)
                                    {
                                        doWithAccount = DoWithAccountEnum.DeleteWithOrders;
                                        DeleteOrdersByAccount(account);
                                        return true;
                                    }
                                    if (rdCtrl.Name == "DoNothing" && rdCtrl.Checked)
                                    {
                                        doWithAccount = DoWithAccountEnum.DoNothing;
                                        return false;
                                    }
                                }
                                // OK with no radio button checked ends here and keeps the account.
                                return false;
                            case DialogResult.Cancel:
                                return false;
                        }
                        return false;                        
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, Infrastructure);
            }
            return false;
        }

        /// <summary>
        /// Marks each order's delivery and invoice addresses and the order itself as deleted,
        /// saving each one at once. The module identified by the fixed Guid is then asked, through
        /// the inter-module invoker, to run its Refresh method. Errors are only logged, so
        /// CanDeleteItem still returns true if this fails part way.
        /// </summary>
        private void DeleteOrdersByAccount(Account account)
        {
            try
            {
                if (account.Orders != null &&
                    account.Orders.Count > 0)
                {
                    foreach (Order order in account.Orders)
                    {
                        if (order.DeliveryAddress != null)
                        {
                            order.DeliveryAddress.SignedAsDeleted(false);
                            order.DeliveryAddress.Save();
                        }
                        if (order.InvoiceAddress != null)
                        {
                            order.InvoiceAddress.SignedAsDeleted(false);
                            order.InvoiceAddress.Save();
                        }
                        order.SignedAsDeleted(false);
                        order.Save();
                    }
                    
                    Infrastructure.ModuleManager.InterModuleMethodInvoker
                        .InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), "Refresh");
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, Infrastructure);
            }
        }

        /// <summary>
        /// Disables the account and saves it instead of deleting it; errors are only logged.
        /// </summary>
        private void BanAccount(Account account)
        {
            try
            {
                account.Disabled = true;
                account.Save(true);
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, Infrastructure);
         }
        }

        #region GUI and Data Preparation

        /// <summary>
        /// Appends three images to ImageList in the order used by PaintCellBitmap's ImageIndex
        /// values, then swaps the add button for the person/company dropdown.
        /// </summary>
        public override void PrepareGUI()
        {
            base.PrepareGUI();

            HeaderText = Infrastructure.LanguageManager.GetString(StrId.CustomersHeader);
            ImageList.Images.Add(Resources.kostka);
            ImageList.Images.Add(Resources.user_red);
            ImageList.Images.Add(Resources.house);
            ChangeAddButtons();
        }

        /// <summary>
        /// The body runs only while ContextMenuUpdated is false. The separator and printStrip are
        /// both inserted at position 2, so printStrip ends up above the separator: items A, B, C
        /// become A, B, separator, C and then A, B, printStrip, separator, C. Errors are logged,
        /// not shown.
        /// </summary>
        protected override void UpdateContextMenu()
        {
            try
            {
                if (!ContextMenuUpdated)
                {
                    base.UpdateContextMenu();
                    ContextMenuStrip.Items.Insert(2, new ToolStripSeparator());
                    printStrip = new ToolStripMenuItem();
                    printStrip.Image = Resources.clubcard_gift_16x16;
                    printStrip.Text = this.Infrastructure.LanguageManager.GetString(StrId.LoyaltyProgram);
                    (printStrip as ToolStripMenuItem).DropDownDirection = ToolStripDropDownDirection.Right;
                    ContextMenuStrip.Items.Insert(2, printStrip);

                    // The loyalty submenu holds four direct actions that work through the loyalty
                    // connector or its forms, plus a state submenu whose entries change the
                    // account record itself.
                    ToolStripMenuItem item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.SuspendLoyaltyAccount));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    // This top-level item suspends the accounts on the loyalty service, as the
                    // next one resumes them there.
                    item1.Click += LoyaltySuspend;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    (printStrip as ToolStripMenuItem).DropDownItems.Add(item1);

                    item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.ActivateLoyaltyAccount));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    item1.Click += LoyaltyActivate;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    (printStrip as ToolStripMenuItem).DropDownItems.Add(item1);

                    item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.AddPoints));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    item1.Click += LoyaltyMakeDeposits;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    (printStrip as ToolStripMenuItem).DropDownItems.Add(item1);

                    item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.SetPoints));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    item1.Click += LoyaltySetValues;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    (printStrip as ToolStripMenuItem).DropDownItems.Add(item1);

                    // Each entry in this state submenu asks for confirmation and writes one
                    // PointsAccountAccess value to every selected account.
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(Infrastructure.LanguageManager.GetString(StrId.LoyaltyAccountState));
                    menuItem.DropDownDirection = ToolStripDropDownDirection.Right;
                    (printStrip as ToolStripMenuItem).DropDownItems.Add(menuItem);

                    item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.StateDefault));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    item1.Click += SetAccountStateDefault;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    menuItem.DropDownItems.Add(item1);

                    item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.StateActive));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    item1.Click += SetAccountStateActive;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    menuItem.DropDownItems.Add(item1);

                    item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.StateBlocked));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    item1.Click += SetAccountStateDisabled;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    menuItem.DropDownItems.Add(item1);

                    item1 = new ToolStripMenuItem(this.Infrastructure.LanguageManager.GetString(StrId.StateSuspended));
                    item1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    item1.Click += SetAccountStateSuspended;
                    item1.TextImageRelation = TextImageRelation.ImageBeforeText;
                    menuItem.DropDownItems.Add(item1);                        
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, Infrastructure);
            }
        }

        /// <summary>
        /// After Yes, each selected account's PointsAccountAccess is set to Clear, stored as a
        /// short, and the accounts are saved one at a time; nothing happens with no selection or on
        /// No. The three handlers that follow differ only in their message and value.
        /// </summary>
        private void SetAccountStateDefault(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0 && MessageBox.Show(Infrastructure.LanguageManager.GetString(StrId.ConfirmSetDefaultState), Infrastructure.LanguageManager.GetString(StrId.LoyaltyProgramCaption), 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    var acc = (Account)GetItemFromCollection(dataRow.Index);
                    acc.PointsAccountAccess = (short)PointsAccountAccess.Clear;
                    acc.Save();
                }
            }

        }
        private void SetAccountStateActive(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0 && MessageBox.Show(Infrastructure.LanguageManager.GetString(StrId.ConfirmActivate), Infrastructure.LanguageManager.GetString(StrId.LoyaltyProgramCaption),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    var acc = (Account)GetItemFromCollection(dataRow.Index);
                    acc.PointsAccountAccess = (short)PointsAccountAccess.Active;
                    acc.Save();
                }
            }

        }
        private void SetAccountStateSuspended(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0 && MessageBox.Show(Infrastructure.LanguageManager.GetString(StrId.ConfirmSuspend), Infrastructure.LanguageManager.GetString(StrId.LoyaltyProgramCaption),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    var acc = (Account)GetItemFromCollection(dataRow.Index);
                    acc.PointsAccountAccess = (short)PointsAccountAccess.Suspended;
                    acc.Save();
                }
            }
        }
        private void SetAccountStateDisabled(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0 && MessageBox.Show(Infrastructure.LanguageManager.GetString(StrId.ConfirmBlock), Infrastructure.LanguageManager.GetString(StrId.LoyaltyProgramCaption),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    var acc = (Account)GetItemFromCollection(dataRow.Index);
                    acc.PointsAccountAccess = (short)PointsAccountAccess.Disabled;
                    acc.Save();
                }
            }
        }

        /// <summary>
        /// Builds a connector from the shop domain and from the ServerUser and ServerPassword
        /// values in the config section named after the warehouse index; for example, index 2 reads
        /// the section "Shop.Connection.2". The UniqueIDs of all selected rows are then sent in one
        /// resume call with a fixed note.
        /// </summary>
        private void LoyaltyActivate(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0)
            {
                LoyaltyConnector loyaltyCon = new LoyaltyConnector(Infrastructure.ConfigManager.GetShopDomain(Infrastructure.WarehouseIndex),
                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    uniqueIDs.Add(((Account)GetItemFromCollection(dataRow.Index)).UniqueID);
                }

                var response = loyaltyCon.resumeAccounts(uniqueIDs.ToArray(), "Hromadně aktivováno");
            }
        }
        /// <summary>
        /// Same as LoyaltyActivate, but it suspends the accounts.
        /// </summary>
        private void LoyaltySuspend(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0)
            {
                LoyaltyConnector loyaltyCon = new LoyaltyConnector(Infrastructure.ConfigManager.GetShopDomain(Infrastructure.WarehouseIndex),
                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    uniqueIDs.Add(((Account)GetItemFromCollection(dataRow.Index)).UniqueID);
                }

                var response = loyaltyCon.suspendAccounts(uniqueIDs.ToArray(), "Hromadně suspendováno");
            }
        }
        /// <summary>
        /// Collects the UniqueIDs of the selected accounts the same way as LoyaltyActivate and
        /// passes them, with the connector, to a modal makeDeposits form; with no selection no form
        /// opens.
        /// </summary>
        private void LoyaltyMakeDeposits(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0)
            {
                LoyaltyConnector loyaltyCon = new LoyaltyConnector(Infrastructure.ConfigManager.GetShopDomain(Infrastructure.WarehouseIndex),
                                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
                                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    uniqueIDs.Add(((Account)GetItemFromCollection(dataRow.Index)).UniqueID);
                }

                PropertiesSettings.makeDeposits form = new PropertiesSettings.makeDeposits(uniqueIDs.ToArray(), loyaltyCon);
                form.ShowDialog();
            }
        }
        /// <summary>
        /// Works like LoyaltyMakeDeposits but opens the setValues form.
        /// </summary>
        private void LoyaltySetValues(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0)
            {
                LoyaltyConnector loyaltyCon = new LoyaltyConnector(Infrastructure.ConfigManager.GetShopDomain(Infrastructure.WarehouseIndex),
                                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerUser"),
                                                                        Infrastructure.ConfigManager.ReadValue("Shop.Connection." + Infrastructure.WarehouseIndex.ToString(), "ServerPassword"));

                List<string> uniqueIDs = new List<string>();
                foreach (DataGridViewRow dataRow in DataGrid.SelectedRows)
                {
                    uniqueIDs.Add(((Account)GetItemFromCollection(dataRow.Index)).UniqueID);
                }

                PropertiesSettings.setValues form = new PropertiesSettings.setValues(uniqueIDs.ToArray(), loyaltyCon);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Replaces the plain btnAdd with a dropdown offering company or person. The IndexOfKey
        /// checks let repeated calls do no harm: btnAdd is removed only when present, and
        /// btnAddCombo is added only once. The dropdown's image is copied from whichever item is
        /// first after the removal, and the button is inserted at position 0.
        /// </summary>
        protected virtual void ChangeAddButtons()
        {
            if (ToolStrip.Items.IndexOfKey("btnAdd") > -1)
                ToolStrip.Items.RemoveByKey("btnAdd");

            if (ToolStrip.Items.IndexOfKey("btnAddCombo") == -1)
            {

                ToolStripDropDownButton ddBtn = new ToolStripDropDownButton();
                ddBtn.Text = Infrastructure.LanguageManager.GetString(StrId.NewCustomer);
                ddBtn.Image = ToolStrip.Items[0].Image;
                // This Name is the key that the IndexOfKey check above looks for.
                ddBtn.Name = "btnAddCombo";

                ToolStripMenuItem mniFirm = new ToolStripMenuItem();
                mniFirm.Text = Infrastructure.LanguageManager.GetString(StrId.Company);
                // AddButtonClick reads the Tag as an int: 2 sets creatingNewFirm and any other
                // value clears it.
                mniFirm.Tag = 2;
                mniFirm.Click += AddButtonClick;
                ddBtn.DropDownItems.Add(mniFirm);

                ToolStripMenuItem mniPerson = new ToolStripMenuItem();
                mniPerson.Text = Infrastructure.LanguageManager.GetString(StrId.Person);
                // Tag 1 makes AddButtonClick clear creatingNewFirm.
                mniPerson.Tag = 1;
                mniPerson.Click += AddButtonClick;
                ddBtn.DropDownItems.Add(mniPerson);

                ToolStrip.Items.Insert(0, ddBtn);
            }
        }

        /// <summary>
        /// Unboxes the Tag as an int, so every item wired to this handler needs an int Tag;
        /// creatingNewFirm is set before AddItem so it holds the right value while the add runs.
        /// </summary>
        private void AddButtonClick(object sender, EventArgs e)
        {
            if ((int)((ToolStripItem)sender).Tag == 2)
                creatingNewFirm = true;
            else
                creatingNewFirm = false;

            AddItem();
        }

        /// <summary>
        /// Group-membership collections are left alone; any other basic collection is cast to
        /// AccountCollection, so a different type there throws. IDRole is always set, while
        /// AccountBuiltIn changes only when ShowBuiltIn has a value.
        /// </summary>
        public override void SetCollectionParameters(SortedCollection collection)
        {
            if (!(collection.BasicCollection is AccountInAccountGroupCollectionForAccountGroup))
            {
                ((AccountCollection)collection.BasicCollection).IDRole = this.activeEnumRole;

                if (_ShowBuiltIn.HasValue)
                    ((AccountCollection)collection.BasicCollection).AccountBuiltIn = _ShowBuiltIn;
            }
        }

        /// <summary>
        /// Wraps a fresh account collection in a SortedCollection. When it is empty, both detail
        /// panels are hidden, because no selected row will refresh them. The sorted-view toolbar
        /// button is hidden on every call.
        /// </summary>
        public override void PrepareData()
        {
            var accountCollection = InstanceInfo.Infrastructure.BusinessCore.GetAccountCollection();
            DataCollection = new SortedCollection(accountCollection);
            if (accountCollection.Count == 0)
            {
                if (firmDetailControl != null)
                    firmDetailControl.Visible = false;
                if (personDetailControl != null)
                    personDetailControl.Visible = false;
            }
            FilterToolbarControl.ViewSortedButtonVisible = false;
        }
        #endregion

        
        /// <summary>
        /// Setting the same role does nothing; a different role reloads the data at once through
        /// PrepareData.
        /// </summary>
        public EnumRole ActiveEnumRole
        {
            get { return activeEnumRole; }
            set {
                if (activeEnumRole != value)
                {
                    activeEnumRole = value;
                    PrepareData();
                }
            }
        }

        public bool? ShowBuiltIn
        {
            get { return _ShowBuiltIn; }
            set { _ShowBuiltIn = value; }
        }

        /// <summary>
        /// Works only on the column shown first: image 0 for an account without a subject, 1 for a
        /// subject without a firm, 2 for a firm. A row with no account returns with the base
        /// result.
        /// </summary>
        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);

            if (DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex == 0)
            {
                Account account = ((Account)GetItemFromCollection(e.GridViewCellPaintingEventArgs.RowIndex));
                if (account == null)
                    return;

                if (account.Subject == null)
                    e.ImageIndex = 0;
                else
                    if (account.Subject.Firm == null)
                        e.ImageIndex = 1;
                    else
                        e.ImageIndex = 2;
            }
        }

        #region Grid

        /// <summary>
        /// Supplies computed values for three columns. Street and city are formatted from the
        /// subject's contact address and stay unset when there is no subject or address. Last
        /// access is its long date and long time joined by a comma. All other columns are handled
        /// by the base class.
        /// </summary>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            Account account = (Account)GetItemFromCollection(e.RowIndex);
            string sColumnName = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;

            if (sColumnName.CompareTo("subjectstreet") == 0)
            {
                if (account.Subject != null && account.Subject.ContactAddress != null)
                    e.Value = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.STREETADDRESS);
            }
            else
                if (sColumnName.CompareTo("subjectcity") == 0)
                {
                    if (account.Subject != null && account.Subject.ContactAddress != null)
                        e.Value = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.CITYADDRESS);
                }
                else
                    if (sColumnName.CompareTo("lastaccess") == 0)
                    {
                        e.Value = string.Format("{0}, {1}", account.LastAccess.ToLongDateString(),
                            account.LastAccess.ToLongTimeString());
                    }
                    else
                        base.CellValueNeeded(sender, e);

            // Eight leading spaces in the first displayed column keep the text clear of the icon
            // drawn by PaintCellBitmap; a null value becomes just the spaces.
            if (((DataGridView)DataGrid).Columns[e.ColumnIndex].DisplayIndex == 0)
                e.Value = "        " + e.Value;
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Returns an empty string while Infrastructure is not set.
        /// </summary>
        public override string ModalWindowCaption
        {
            get { return Infrastructure != null ? Infrastructure.LanguageManager.GetString(StrId.CustomersCaption) : string.Empty; }
        }

        /// <summary>
        /// Shows a wait cursor while the detail loads and restores it in finally, even if loading
        /// throws.
        /// </summary>
        public override void GridSelectionChanged()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ShowAccountDetail();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Uses only the first selected row. An account without a subject or without a firm goes to
        /// the person panel, and one with a firm goes to the firm panel.
        /// </summary>
        private void ShowAccountDetail()
        {
            if (DataGrid.SelectedRows.Count > 0)
            {
                Account account = ((Account)GetItemFromCollection(DataGrid.SelectedRows[0].Index));
                if (account == null)
                    return;

                if (account.Subject == null || account.Subject.Firm == null)
                {
                    ShowPersonDetail(account);
                }
                else
                    ShowFirmDetail(account);
            }
        }

        /// <summary>
        /// The panel is created and docked into DetailClientArea on first use and reused
        /// afterwards; the firm panel is hidden so that only one panel is visible. ShowFirmDetail
        /// mirrors this.
        /// </summary>
        private void ShowPersonDetail(Account account)
        {
            if (personDetailControl == null)
            {
                personDetailControl = new PersonDetail();
                DetailClientArea.Controls.Add(personDetailControl);
                personDetailControl.Dock = DockStyle.Fill;
            }
            
            personDetailControl.ShowAccountInfo(account);
            personDetailControl.Visible = true;
            
            if (firmDetailControl != null)
                    firmDetailControl.Visible = false;
        }

        private void ShowFirmDetail(Account account)
        {
            if (firmDetailControl == null)
            {
                firmDetailControl = new FirmDetail();
                DetailClientArea.Controls.Add(firmDetailControl);
                firmDetailControl.Dock = DockStyle.Fill;
            }

            firmDetailControl.ShowFirmInfo(account);
            firmDetailControl.Visible = true;

            if (personDetailControl != null)
                personDetailControl.Visible = false;
        }

        #endregion Event Methods

        #region WinForm Designer generated code
        /// <summary>
        /// Turns on ShowDetailClientArea; the person and firm panels are added to DetailClientArea.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AccountsModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "AccountsModuleControl";
            this.ShowDetailClientArea = true;
            this.ResumeLayout(false);
        }

        public bool SupportPrinting
        {
            get { return true; }
        }

        /// <summary>
        /// Returns two templates keyed by name; the name "AccountListLabel" is also the one
        /// GetPrintSettingsControl matches. Both share the localized page-number header, and each
        /// has its own localized text and footer.
        /// </summary>
        public List<PrinterTemplate> GetPrintTemplates()
        {
            List<PrinterTemplate> templates = new List<PrinterTemplate>();
            templates.Add(new PrinterTemplate("AccountList", InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.AccountListTemplate), null, InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.PageNumberHeader), InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.AccountListFooter)));
            templates.Add(new PrinterTemplate("AccountListLabel", InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.AccountLabelsTemplate), null, InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.PageNumberHeader), InstanceInfo.Infrastructure.LanguageManager.GetString(StrId.AccountLabelsFooter)));
            return templates;
        }

        /// <summary>
        /// Both templates print from an AccountCollection.
        /// </summary>
        public Type PrintCollectionType
        {
            get { return typeof(AccountCollection); }
        }

        /// <summary>
        /// The name is compared ignoring case; only the label template gets a settings control, and
        /// every other template gets null.
        /// </summary>
        public System.Windows.Forms.UserControl GetPrintSettingsControl(PrinterTemplate selectedTemplate)
        {
            if (string.Compare(selectedTemplate.Name, "AccountListLabel", true) == 0)
                return new AccountsPrintSettingsControl(Infrastructure);
            return null;
        }
        
        #endregion
    }
}
