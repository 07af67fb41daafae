/*
 * Stores one loyalty points movement as a business object whose raw values live in a
 * LoyalityPointsTransactionAttributes instance. Every attribute-backed getter calls
 * CheckAttributes with its own property name before returning the field, and every setter goes
 * through SetAttrribute, with enums kept as int or short and cast at the property boundary. The
 * account and order links are held twice: as ID fields in the attributes and as cached objects
 * resolved through GetPropertyValue and replaced through SetProperty. A new transaction gets its
 * account, order, amount, description, type, state and unique ID from the internal creation
 * constructor, while the balance sums and the two dates have no setter in this class.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    /// <summary>
    /// LoyalityPointsTransactionAttributes - atributy objektu LoyalityPointsTransaction
    /// </summary>
    public class LoyalityPointsTransactionAttributes : BaseAttributes
    {
        /// <summary>
        /// IDPointsTransaction serves as the primary key, so reading and assigning the key through
        /// the BaseAttributes overrides both touch this one field.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDPointsTransaction;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDPointsTransaction = Value;
        }

        /// <summary>
        /// int.MinValue marks an ID that is not set; the PointsAccount and Order setters also write
        /// this value into their ID fields when given null.
        /// </summary>
        public int IDPointsTransaction = int.MinValue;
        public string Description = string.Empty;
        public int IDPointsAccount = int.MinValue;
        public int IDOrder = int.MinValue;
        public int Type = int.MinValue;
        public int State = int.MinValue;
        /// <summary>
        /// The int.MinValue default converts to -2147483648.0, so an unset amount or sum reads as
        /// that number rather than as zero.
        /// </summary>
        public double PointsValue = int.MinValue;
        public double AccountPointsSumBefore = int.MinValue;
        /// <summary>
        /// DBEngine.DATETIME_NULL_VALUE stands for an empty date in both Created and Committed
        /// until the attributes are filled.
        /// </summary>
        public DateTime Created = DBEngine.DATETIME_NULL_VALUE;
        public DateTime Committed = DBEngine.DATETIME_NULL_VALUE;
        public string UniqueID = string.Empty;
        public double AccountPointsSumBeforeCommit = int.MinValue;
        public double AccountPointsSumAfterCommit = int.MinValue;
        /// <summary>
        /// Error starts at 0 rather than the int.MinValue sentinel, so a fresh object's Error
        /// getter casts 0 to EnumPointsTransactionError.
        /// </summary>
        public short Error = 0;
    }

    /// <summary>
    /// LoyalityPointsTransaction - 
    /// <para>Description = attribute:Description : varchar</para>
    /// <para>IDPointsAccount = attribute:IDPointsAccount : int</para>
    /// <para>IDOrder = attribute:IDOrder : int</para>
    /// <para>Type = attribute:Type : int</para>
    /// <para>State = attribute:State : int</para>
    /// <para>PointsValue = attribute:PointsValue : float</para>
    /// <para>AccountPointsSumBefore = attribute:AccountPointsSumBefore : float</para>
    /// <para>Created = attribute:Created : datetime</para>
    /// <para>Committed = attribute:Committed : datetime</para>
    /// <para>UniqueID = attribute:UniqueID : varchar</para>
    /// <para>AccountPointsSumBeforeCommit = attribute:AccountPointsSumBeforeCommit : float</para>
    /// <para>AccountPointsSumAfterCommit = attribute:AccountPointsSumAfterCommit : float</para>
    /// <para>Error = attribute:Error : smallint</para>
    /// </summary>
    public class LoyalityPointsTransaction : BaseBusinessObject
    {
        #region Definice vnitřních proměnných

        /// <summary>
        /// Created when the field is initialised, so CreateAttributes finds it already present in
        /// the normal case.
        /// </summary>
        LoyalityPointsTransactionAttributes _Attributes = new LoyalityPointsTransactionAttributes();

        // Odkazy na ostatní objekty - přiřadí se při načítání při požadavku na získání původních dat
        LoyalityPointsAccount _PointsAccount = null;
        /// <summary>
        /// Both cached references start null and are filled by the PointsAccount and Order getters
        /// or setters.
        /// </summary>
        Order _Order = null;

        #endregion // Definice vnitřních proměnných

        #region Implementace atributů BaseBusinessObject

        /// <summary>
        /// Atributy objektu
        /// </summary>
        protected override BaseAttributes Attributes { get { return _Attributes; } }

        /// <summary>
        /// Vytvoří objekt atributů - pokud objekt atributů již existuje, nic nedělá
        /// </summary>
        protected override void CreateAttributes()
        {
            // The null check keeps any attributes already loaded or set; only a missing object is
            // replaced with one holding the default values.
            if (_Attributes == null) _Attributes = new LoyalityPointsTransactionAttributes();
        }

        #endregion // Implementace atributů BaseBusinessObject

        #region Standardní properties

        /// <summary>
        /// IDPointsTransaction - 
        /// </summary>
        public int IDPointsTransaction
        {
            get
            {
                // The string passed to CheckAttributes is the property's own name; every
                // attribute-backed getter in this class follows the same pattern before reading
                // its field.
                CheckAttributes("IDPointsTransaction");
                return _Attributes.IDPointsTransaction;
            }
        }

        /// <summary>
        /// IDPointsAccount - 
        /// </summary>
        public int IDPointsAccount
        {
            get
            {
                // There is no setter here; the field changes only through the PointsAccount
                // setter, which receives it by ref.
                CheckAttributes("IDPointsAccount");
                return _Attributes.IDPointsAccount;
            }
        }

        /// <summary>
        /// IDOrder - 
        /// </summary>
        public int IDOrder
        {
            get
            {
                // Read-only here; the Order setter writes this field by ref.
                CheckAttributes("IDOrder");
                return _Attributes.IDOrder;
            }
        }

        /// <summary>
        /// Type - 
        /// </summary>
        public EnumPointsTransactionType Type
        {
            get
            {
                CheckAttributes("Type");
                // The stored int is cast with no range check, so any number, including
                // int.MinValue on an unset record, becomes an EnumPointsTransactionType value even
                // when it matches no named member.
                return (EnumPointsTransactionType)_Attributes.Type;
            }
            // Private, so the type is fixed by the creation constructor and cannot be changed from
            // outside.
            private set
            {
                // Both values are boxed so SetAttrribute is called with object arguments; its
                // result is unboxed back to int for storage in the attributes.
                _Attributes.Type = (int)SetAttrribute((object)_Attributes.Type, (object)value);
            }
        }

        /// <summary>
        /// State - 
        /// </summary>
        public EnumPointsTransactionState State
        {
            get
            {
                CheckAttributes("State");
                return (EnumPointsTransactionState)_Attributes.State;
            }
            set
            {
                // Unlike Type, State has a public setter, so it can move on after the transaction
                // is created.
                _Attributes.State = (int)SetAttrribute((object)_Attributes.State, (object)value);
            }
        }

        /// <summary>
        /// Error - 
        /// </summary>
        public EnumPointsTransactionError Error
        {
            get
            {
                CheckAttributes("Error");
                return (EnumPointsTransactionError)_Attributes.Error;
            }
            set
            {
                // Error is stored as a short, so the result of SetAttrribute is unboxed to short
                // rather than int.
                _Attributes.Error = (short)SetAttrribute((object)_Attributes.Error, (object)value);
            }
        }

        /// <summary>
        /// Description - 
        /// </summary>
        public string Description
        {
            get
            {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set
            {
                _Attributes.Description = SetAttrribute(_Attributes.Description, value);
            }
        }

        /// <summary>
        /// PointsValue - 
        /// </summary>
        public double PointsValue
        {
            get
            {
                CheckAttributes("PointsValue");
                return _Attributes.PointsValue;
            }
            // Private, so the points amount is set only by the creation constructor.
            private set
            {
                _Attributes.PointsValue = SetAttrribute(_Attributes.PointsValue, value);
            }
        }

        /// <summary>
        /// AccountPointsSumBefore - 
        /// </summary>
        public double AccountPointsSumBefore
        {
            get
            {
                CheckAttributes("AccountPointsSumBefore");
                // There is no setter in this class; the value is whatever the attributes object
                // holds, with the int.MinValue default when nothing was loaded.
                return _Attributes.AccountPointsSumBefore;
            }
        }

        /// <summary>
        /// AccountPointsSumBeforeCommit -
        /// </summary>
        public double AccountPointsSumBeforeCommit
        {
            get
            {
                CheckAttributes("AccountPointsSumBeforeCommit");
                return _Attributes.AccountPointsSumBeforeCommit;
            }
        }


        /// <summary>
        /// AccountPointsSumAfterCommit -
        /// </summary>
        public double AccountPointsSumAfterCommit
        {
            get
            {
                CheckAttributes("AccountPointsSumAfterCommit");
                return _Attributes.AccountPointsSumAfterCommit;
            }
        }

        /// <summary>
        /// Committed - 
        /// </summary>
        public DateTime Committed
        {
            get
            {
                CheckAttributes("Committed");
                // Committed and Created are read-only here and stay at DATETIME_NULL_VALUE unless
                // the attributes are filled from stored data.
                return _Attributes.Committed;
            }
        }

        /// <summary>
        /// Created - 
        /// </summary>
        public DateTime Created
        {
            get
            {
                CheckAttributes("Created");
                return _Attributes.Created;
            }
        }

        /// <summary>
        /// UniqueID - 
        /// </summary>
        public string UniqueID
        {
            get
            {
                CheckAttributes("UniqueID");
                return _Attributes.UniqueID;
            }
            private set
            {
                // Private, so the unique ID is given only through the creation constructor.
                _Attributes.UniqueID = SetAttrribute(_Attributes.UniqueID, value);
            }
        }

        #endregion // Standardní properties

        #region Odpovídající remote objekty

        /// <summary>
        /// PointsAccount - 
        /// Odkaz na objekt PointsAccount
        /// </summary>
        public LoyalityPointsAccount PointsAccount
        {
            // GetPropertyValue gets the property name, the cached object and the current ID, and
            // its result is written back into _PointsAccount, which is passed in again on the next
            // read.
            get { return _PointsAccount = (LoyalityPointsAccount)GetPropertyValue("PointsAccount", _PointsAccount, IDPointsAccount); }
            // SetProperty receives the old object, the new one, the ID field by ref and the new
            // ID, which is int.MinValue when value is null; internal, so only this assembly can
            // relink the account.
            internal set { _PointsAccount = (LoyalityPointsAccount)SetProperty(_PointsAccount, value, ref _Attributes.IDPointsAccount, value != null ? value.IDPointsAccount : int.MinValue); }
        }

        /// <summary>
        /// Order - 
        /// Odkaz na objekt Order
        /// </summary>
        public Order Order
        {
            // Resolves the order the same way as PointsAccount, keyed by IDOrder and cached in
            // _Order.
            get { return _Order = (Order)GetPropertyValue("Order", _Order, IDOrder); }
            // A null order clears IDOrder to int.MinValue through SetProperty.
            internal set { _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder, value != null ? value.IDOrder : int.MinValue); }
        }

        #endregion // Odpovídající remote objekty

        /// <summary>
        /// LoyalityPointsTransaction standard constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">IDPointsTransaction</param>
        internal LoyalityPointsTransaction(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// LoyalityPointsTransaction constructor - nova transakce
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="pAccount"></param>
        /// <param name="order"></param>
        /// <param name="pValue"></param>
        /// <param name="description"></param>
        /// <param name="pType"></param>
        /// <param name="pState"></param>
        /// <param name="uniqueID"></param>
        internal LoyalityPointsTransaction(BusinessCore inBusinessCore, LoyalityPointsAccount pAccount, Order order, double pValue, string description,
            EnumPointsTransactionType pType, EnumPointsTransactionState pState, string uniqueID)
            : base(inBusinessCore)
        {
            // Each assignment goes through a property setter, so the links pass through
            // SetProperty and the values through SetAttrribute instead of being written to the
            // attributes directly; this is the one place that reaches the private setters of
            // PointsValue, Type and UniqueID.
            Order = order;
            PointsAccount = pAccount;
            PointsValue = pValue;
            Description = description;
            Type = pType;
            State = pState;
            UniqueID = uniqueID;
        }

        /// <summary>
        /// LoyalityPointsTransaction standard constructor
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="Data">Remote data for object</param>
        /// <param name="Property">Property where data object change will send MsgEvent</param>
        public LoyalityPointsTransaction(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        /// <summary>
        /// Kept outside the attributes object, so it is not part of the stored values and is null
        /// until LastError is assigned.
        /// </summary>
        private string m_error_msg;
        public string LastError
        {
            get { return this.m_error_msg; }
            set { this.m_error_msg = value; }
        }
    }
}
