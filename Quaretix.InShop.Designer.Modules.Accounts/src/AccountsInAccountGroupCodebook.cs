/*
 * Lists the accounts that belong to one account group and lets the user add accounts to it or
 * remove them. The group is set from outside through AccountGroup before the codebook is shown,
 * because PrepareData, the captions, DeleteItem and AddItem all read it. The grid is bound to the
 * group's account-group link rows, but GetItemFromCollection hands out the linked Account. Editing
 * opens a MasterEditForm over the same collection, or brings an already open form for that row to
 * the front. Printing is switched off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules
{
    [BaseClassType(typeof(AccountsModuleControl))]
    public class AccountsInAccountGroupCodebook : AccountsModuleControl, IPrint
    {
        /// <summary>
        /// Read by PrepareData, the captions, DeleteItem and AddItem, so it must be set before the
        /// codebook is prepared.
        /// </summary>
        private AccountGroup accountGroup;
        public AccountGroup AccountGroup
        {
            get { return accountGroup; }
            set { this.accountGroup = value; }
        }

        public override void PrepareGUI()
        {
            base.PrepareGUI();
            // Turns on the detail area and takes the Add and Delete button texts from the language
            // resources.
            base.ShowDetailClientArea = true;
            this.DeleteText = InstanceInfo.Infrastructure.LanguageManager.GetString( 2358 );
            this.AddText = InstanceInfo.Infrastructure.LanguageManager.GetString( 2357 );
        }
        /// <summary>
        /// Left empty, so this codebook makes no changes of its own to the add buttons.
        /// </summary>
        protected override void ChangeAddButtons()
        {
        }

        #region IItemCollection Members

        public override void DeleteItem()
        {
            // The group's text is escaped as markup entities before it goes into the resource
            // message, so '<' and '>' in the name show as written.
            base.DeleteItem(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2355), ((ISObjectBase)accountGroup).TextID.Replace(">", "&gt;").Replace("<", "&lt;")));
        }

        /// <summary>
        /// Runs for each link row being removed and calls AssignForUpdate(false) on the account it
        /// points to.
        /// </summary>
        public override void DeletingItem(BaseBusinessObject obj)
        {
            ((ISObjectBase)((obj as AccountInAccountGroup).Account)).AssignForUpdate(false);
        }

        public override void PrepareData()
        {
            // On the first call the group's link rows are wrapped in a SortedCollection. On later
            // calls the same link collection is refreshed from its source and assigned again.
            if (DataCollection == null)
                DataCollection = new SortedCollection(accountGroup.AccountInAccountGroups);
            else
            {
                accountGroup.AccountInAccountGroups.Refresh(); 
                DataCollection = DataCollection;
            }
        }

        public override BaseBusinessObject GetItemFromCollection(int index)
        {
            // The grid holds link rows. When the row at index is a link, its Account is returned,
            // and any other row gives null.
            AccountInAccountGroup accountInAccountGroup = base.GetItemFromCollection(index) as AccountInAccountGroup;
            if (accountInAccountGroup != null)
                return ((AccountInAccountGroup)DataCollection[index]).Account;
            return null;
        }

        public override void AddItem()
        {
            AccountsModuleControl cCodebook = new AccountsModuleControl();
            cCodebook.ActiveEnumRole = EnumRole.CUSTOMER;
            cCodebook.ShowBuiltIn = false;
            // Opens a multi-select codebook limited to the customer role with built-in accounts
            // hidden. Each account picked there gets this group and is saved, and then the grid is
            // reloaded. If nothing is picked, only the reload happens.
            List<BaseBusinessObject> lstAccounts = CodebookHelper.ShowCodebookForSelection(true, cCodebook, InstanceInfo.Infrastructure, InstanceInfo.Invoker);

            for (int i = 0; i < lstAccounts.Count ;i++)
            {
                (lstAccounts[i] as Account).AddAccountGroup(accountGroup);
                lstAccounts[i].Save(true);
            }
            this.RefreshGrid(); 
        }
        #endregion

        #region IMasterEditCodebook Members

        public override string ModalWindowCaption
        {
            get
            {
                return string.Format(base.Infrastructure.LanguageManager.GetString(425), accountGroup.ISObject.TextID);
            }
        }

        public override string WindowCaption
        {
            get
            {
                return string.Format( base.Infrastructure.LanguageManager.GetString( 425 ), accountGroup.ISObject.TextID ); 
            }
        }

        private Type CLIENT_USER_CONTROL_TYPE = typeof( AccountsInAccountGroupCodebookEdit );

        public override Codebooks.MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            if( editorMode == EditorModes.Edit )
            {
                // In Edit mode, a form already open for the row's primary key is restored if
                // minimized and activated, and null is returned so that no second form is created.
                MasterEditForm openedMasterForm = GetOpenedMasterForm( ((BaseBusinessObject)DataCollection[index]).PrimaryKey );
                if( openedMasterForm != null )
                {
                    if( openedMasterForm.WindowState == FormWindowState.Minimized )
                        openedMasterForm.WindowState = FormWindowState.Normal;
                    openedMasterForm.Activate();
                    return null;
                }
            }

            MasterEditForm f = new MasterEditForm( GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode );

            f.Codebook = this;
            f.DataCollection = DataCollection;

            // Index is set only outside Add mode.
            if( editorMode != EditorModes.Add )
                f.Index = index;

            f.ClientUserControl = (UserControl)Activator.CreateInstance( CLIENT_USER_CONTROL_TYPE );

            return f;
        }

        #endregion

        #region IPrint Members

        /// <summary>
        /// Printing is not supported, and the other IPrint members return null.
        /// </summary>
        bool IPrint.SupportPrinting { get { return false; } }

        List<PrinterTemplate> IPrint.GetPrintTemplates()
        {
            return null;
        }

        Type IPrint.PrintCollectionType { get { return null; } }

        UserControl IPrint.GetPrintSettingsControl(PrinterTemplate selectedTemplate)
        {
            return null;
        }
        #endregion
    }
}
