using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    /// <summary>
    /// LoyalityPointsAccount - bodovy ucet zakaznika
    /// <para>PointsValue = committed points of the account</para>
    /// <para>PointsToCommit = points of prepared transactions, not yet committed</para>
    /// <para>Remark = reason of the last change of the account state</para>
    /// </summary>
    public class LoyalityPointsAccount : BaseBusinessObject
    {
        #region Definice vnitřních proměnných

        LoyalityPointsAccountAttributes _Attributes = new LoyalityPointsAccountAttributes();

        Account _Account = null;
        LoyalityPointsTransactionCollectionForPointAccount _Transactions = null;

        #endregion // Definice vnitřních proměnných

        #region Implementace atributů BaseBusinessObject

        protected override BaseAttributes Attributes { get { return _Attributes; } }

        #endregion // Implementace atributů BaseBusinessObject

        #region Standardní properties

        public int IDPointsAccount
        {
            get { return _Attributes.IDPointsAccount; }
        }

        public int IDAccount
        {
            get
            {
                CheckAttributes("IDAccount");
                return _Attributes.IDAccount;
            }
        }

        public double PointsValue
        {
            get
            {
                CheckAttributes("PointsValue");
                return _Attributes.PointsValue;
            }
            private set
            {
                _Attributes.PointsValue = SetAttrribute(_Attributes.PointsValue, value);
            }
        }

        public double PointsToCommit
        {
            get
            {
                CheckAttributes("PointsToCommit");
                return _Attributes.PointsToCommit;
            }
            private set
            {
                _Attributes.PointsToCommit = SetAttrribute(_Attributes.PointsToCommit, value);
            }
        }

        public string Remark
        {
            get
            {
                CheckAttributes("Remark");
                return _Attributes.Remark;
            }
            set
            {
                _Attributes.Remark = SetAttrribute(_Attributes.Remark, value);
            }
        }

        #endregion // Standardní properties

        #region Odpovídající remote objekty

        public Account Account
        {
            get { return _Account = (Account)GetPropertyValue("Account", _Account, IDAccount); }
        }

        /// <summary>
        /// Transactions of this account.
        /// </summary>
        public LoyalityPointsTransactionCollectionForPointAccount Transactions
        {
            get
            {
                if (_Transactions == null)
                    _Transactions = new LoyalityPointsTransactionCollectionForPointAccount(_BusinessCore, "PointsTransactions", this);
                return _Transactions;
            }
        }

        #endregion // Odpovídající remote objekty

        #region Konstruktory

        internal LoyalityPointsAccount(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public LoyalityPointsAccount(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        /// <summary>
        /// Points account of the account. A saved account without a points account, and an
        /// unsaved account, get a new empty one that is written with the account's next save.
        /// </summary>
        internal LoyalityPointsAccount(BusinessCore inBusinessCore, Account inAccount)
            : base(inBusinessCore)
        {
            if (inAccount == null)
                throw new ENullObject();

            if (inAccount.IDAccount != int.MinValue)
            {
                try
                {
                    LoadByForeignKeys(new string[] { "intIDAccount" }, new object[] { inAccount.IDAccount });
                    _Account = inAccount;
                    return;
                }
                catch (EdbItmNotExists)
                {
                }
            }

            _Account = inAccount;
            _Attributes.IDAccount = inAccount.IDAccount;
            _SaveState = EnumSaveState.INSERTED;
        }

        #endregion // Konstruktory

        #region Transakce

        /// <summary>
        /// Administrator's change of the points by Value. A committed change moves PointsValue at
        /// once, otherwise it waits in PointsToCommit. A committed change that would take the
        /// account below zero is stored as NOT_VALID with the error GOING_TO_DEBET and changes
        /// nothing. The transaction and the account are saved; the transaction is returned.
        /// </summary>
        public LoyalityPointsTransaction makeAdminPointTransaction(double Value, string Description, bool Commit, string UniqueID)
        {
            LoyalityPointsTransaction transaction = new LoyalityPointsTransaction(_BusinessCore, this, null, Value, Description,
                EnumPointsTransactionType.ADMINISTRATOR,
                Commit ? EnumPointsTransactionState.COMMITTED : EnumPointsTransactionState.PREPARED, UniqueID);

            if (Commit)
            {
                if (PointsValue + Value < 0)
                {
                    transaction.State = EnumPointsTransactionState.NOT_VALID;
                    transaction.Error = EnumPointsTransactionError.GOING_TO_DEBET;
                }
                else
                    PointsValue = PointsValue + Value;
            }
            else
                PointsToCommit = PointsToCommit + Value;

            Save();
            transaction.Save();
            if (_Transactions != null)
                _Transactions.Add(transaction);
            return transaction;
        }

        /// <summary>
        /// Cancels every prepared transaction of the account; their points leave PointsToCommit.
        /// The remark is kept with each cancelled transaction.
        /// </summary>
        public void CancelAllWaitingPoints(string Remark)
        {
            LoyalityPointsTransactionCollectionForPointAccount prepared = Transactions.GetPreparedTransaction();
            for (int i = 0; i < prepared.Count; i++)
            {
                LoyalityPointsTransaction transaction = (LoyalityPointsTransaction)prepared[i];
                if (transaction.State != EnumPointsTransactionState.PREPARED)
                    continue;

                transaction.State = EnumPointsTransactionState.CANCELED;
                if (!string.IsNullOrEmpty(Remark))
                    transaction.Description = Remark;
                PointsToCommit = PointsToCommit - transaction.PointsValue;
                transaction.Save();
            }
            Save();
            _Transactions = null;
        }

        #endregion // Transakce

        /// <summary>
        /// A points account made for an unsaved account takes the account's key when saved.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            if (_Account != null && _Account.IDAccount != int.MinValue)
                _Attributes.IDAccount = SetAttrribute(_Attributes.IDAccount, _Account.IDAccount);
            base.SaveAttrs(CheckVersion);
        }
    }
}
