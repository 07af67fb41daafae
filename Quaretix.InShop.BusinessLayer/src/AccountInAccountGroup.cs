/*
 * Models one row that links an account to an account group, plus two typed collections of such
 * rows. The link keeps both keys in _Attributes and caches the related Account and AccountGroup
 * objects. The setters update the cache and the key together through SetProperty, and int.MinValue
 * serves as the key of a null or unsaved side. The internal constructor either loads an existing
 * row by both foreign keys or marks a new one INSERTED. The per-account collection searches
 * memberships by group type or by price-group discount.
 */
using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Users.Accounts;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Membership of an account in an account group (a standard group or a price group).
    /// </summary>
    public class AccountInAccountGroup : BaseBusinessObject
    {
        #region Access Methods

        public int IDRow
        {
            // Unlike the two key getters, IDRow reads the key without CheckAttributes.
            get { return _Attributes.IDRow; }
        }

        public int IDAccount
        {
            get
            {
                // The Account getter also comes through here, since it passes IDAccount to
                // GetPropertyValue.
                CheckAttributes("IDAccount");
                return _Attributes.IDAccount;
            }
        }

        public int IDAccountGroup
        {
            get
            {
                CheckAttributes("IDAccountGroup");
                return _Attributes.IDAccountGroup;
            }
        }

        public Account Account
        {
            // The result is written back to _Account, so the cache always holds whatever
            // GetPropertyValue last returned.
            get { return _Account = (Account)GetPropertyValue("Account", _Account, IDAccount); }
            // Setting null stores int.MinValue in IDAccount, the same marker the constructor
            // treats as an unsaved account.
            set { _Account = (Account)SetProperty(_Account, value, ref _Attributes.IDAccount, value != null ? value.IDAccount : int.MinValue); }
        }

        [ExchangeAttrs(true)]
        public AccountGroup AccountGroup
        {
            get { return _AccountGroup = (AccountGroup)GetPropertyValue("AccountGroup", _AccountGroup, IDAccountGroup); }
            set { _AccountGroup = (AccountGroup)SetProperty(_AccountGroup, value, ref _Attributes.IDAccountGroup, value != null ? value.IDAccountGroup : int.MinValue); }
        }

        #endregion

        /// <summary>
        /// Holds both foreign keys; the Attributes override hands this instance to the base class.
        /// </summary>
        private AccountInAccountGroupAttributes _Attributes = new AccountInAccountGroupAttributes();

        /// <summary>
        /// Caches filled by the property getters or by CreateNew; they stay null until first use.
        /// </summary>
        private Account _Account = null;
        private AccountGroup _AccountGroup = null;

        #region Constructors

        public AccountInAccountGroup(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public AccountInAccountGroup(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public AccountInAccountGroup(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        public AccountInAccountGroup(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Loads the membership by the pair of keys when both sides are saved; a missing row is
        /// created only when CreateNewIfNotExists is true, otherwise EdbItmNotExists is thrown.
        /// With an unsaved side a new membership is created, or EObjectNotInserted is thrown.
        /// </summary>
        internal AccountInAccountGroup(BusinessCore inBusinessCore, Account inAccount, AccountGroup inAccountGroup, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // Both sides are required, and the check runs before any lookup.
            if (inAccount == null || inAccountGroup == null)
                throw new ENullObject();

            // A row can be looked up only when both sides already have a primary key.
            if (inAccount.IDAccount != int.MinValue && inAccountGroup.IDAccountGroup != int.MinValue)
            {
                try
                {
                    // Column names pair with values by position: account first, then group.
                    LoadByForeignKeys(new string[] { "intIDAccount", "intIDAccountGroup" },
                        new object[] { inAccount.IDAccount, inAccountGroup.IDAccountGroup });
                }
                catch (EdbItmNotExists)
                {
                    // The bare throw keeps the original EdbItmNotExists and its stack trace.
                    if (CreateNewIfNotExists)
                        CreateNew(inAccount, inAccountGroup);
                    else
                        throw;
                }
            }
            else if (CreateNewIfNotExists)
                CreateNew(inAccount, inAccountGroup);
            else
                throw new EObjectNotInserted();
        }

        /// <summary>
        /// The keys are copied now, so an unsaved side leaves int.MinValue in _Attributes. The row
        /// is marked INSERTED rather than loaded.
        /// </summary>
        private void CreateNew(Account inAccount, AccountGroup inAccountGroup)
        {
            _Account = inAccount;
            _AccountGroup = inAccountGroup;

            _Attributes.IDAccount = inAccount.IDAccount;
            _Attributes.IDAccountGroup = inAccountGroup.IDAccountGroup;

            _SaveState = EnumSaveState.INSERTED;
        }

        #endregion

        #region Overridden methods for handling attributes

        /// <summary>
        /// The base class reaches the two keys only through this override.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override BaseModule Get_Module()
        {
            // Every membership reports the account-group module, whichever account it belongs to.
            return _BusinessCore.MicroCore.Users.Accounts.AccountGroup;
        }

        #endregion
    }

    /// <summary>
    /// Groups the account is a member of.
    /// </summary>
    public class AccountInAccountGroupCollectionForAccount : AccountInAccountGroupCollection
    {
        public AccountInAccountGroupCollectionForAccount(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public AccountInAccountGroupCollectionForAccount(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// First membership whose group is of the given type; null when there is none.
        /// </summary>
        public AccountInAccountGroup FindFirstAccountGroupByType(AccountGroup.EnumAccountGroupType GroupType)
        {
            // A linear scan in collection order, so if several groups share a type, the earliest
            // membership wins. Memberships whose group resolves to null are skipped.
            for (int i = 0; i < Count; i++)
                if (this[i].AccountGroup != null && this[i].AccountGroup.Type == (short)GroupType)
                    return this[i];
            return null;
        }

        /// <summary>
        /// Price group of the account with exactly this discount; null when there is none.
        /// </summary>
        public AccountGroup FindAccountGroupByDiscount(double Discount)
        {
            for (int i = 0; i < Count; i++)
            {
                AccountGroup group = this[i].AccountGroup;
                // The discount is compared with exact double equality, so 10.0 matches a stored
                // 10.0 but not 9.9999. Only PRICEACCOUNT groups qualify, and the first match in
                // order is returned.
                if (group != null && group.Type == (short)AccountGroup.EnumAccountGroupType.PRICEACCOUNT && group.AccountGroupDiscount == Discount)
                    return group;
            }
            return null;
        }
    }

    /// <summary>
    /// Accounts that are members of the group.
    /// </summary>
    public class AccountInAccountGroupCollectionForAccountGroup : AccountInAccountGroupCollection
    {
        public AccountInAccountGroupCollectionForAccountGroup(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public AccountInAccountGroupCollectionForAccountGroup(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
    }
}
