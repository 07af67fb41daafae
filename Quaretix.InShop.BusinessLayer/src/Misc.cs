/*
 * Holds several business types: an empty collection of URL reference holders, the Session record
 * created when a user logs in, a collection of per-language property text values, and the link
 * between a property and a property group with its attribute record. The Session login
 * constructors check the account, fill SessionAttributes and save the new record at once, while a
 * session loaded by ID goes through CheckAttributes in its getters before reading stored values.
 * PropertyInPropertyGroup either loads an existing link by its two foreign keys or, when allowed,
 * prepares an unsaved new link marked INSERTED. The lookup methods scan their collections in index
 * order and return the first match or null.
 */
using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Users.Logging;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Adds nothing to BasicCollection beyond a parameterless constructor.
    /// </summary>
    public class URLReferenceHolderCollection : BasicCollection
    {
        public URLReferenceHolderCollection()
        {
        }
    }

    /// <summary>
    /// Třída reprezentující uživatelský přístup do redakčního systému.
    /// </summary>
    public class Session : BaseBusinessObject
    {
        /// <summary>
        /// Plain field behind UserNest; it is not stored in the session attributes and nothing here
        /// loads it.
        /// </summary>
        Nest _UserNest = null; // uzel
        /// <summary>
        /// Owner account cache, set by the login constructors or filled lazily from IDAccount in
        /// the UserAccount getter.
        /// </summary>
        Account _UserAccount = null; // uzivatelsky ucet
        /// <summary>
        /// Stored record of the session; created by the login constructors or by CreateAttributes,
        /// so it stays null until one of them runs.
        /// </summary>
        SessionAttributes _Attributes = null;

        /// <summary>
        /// Hands the session's attribute record to the base class.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }

        /// <summary>
        /// Login by name and password: the Account is built from the name, the password is checked
        /// first and the Disabled flag second. On success the account id, the current time as
        /// LoggedIn and Active = true are written and the record is saved before the constructor
        /// returns. A wrong password throws EInvalidPassword and a disabled account throws
        /// EDisabledAccount, and nothing is saved in either case.
        /// </summary>
        internal Session(string inpUserName, string inpPassword, BusinessCore inpBusinessCore)
            : base(inpBusinessCore)
        {
            _Attributes = new SessionAttributes();
            Account myAccount = new Account(this._BusinessCore, inpUserName);
            if (myAccount.ValidatePassword(inpPassword))
            {
                if (!myAccount.Disabled)
                {
                    this._UserAccount = myAccount;
                    _Attributes.IDAccount = myAccount.IDAccount;
                    _Attributes.LoggedIn = System.DateTime.Now;
                    _Attributes.Active = true;
                    // The save state is set to INSERTED before Save so the session is written as a
                    // new record.
                    this._SaveState = EnumSaveState.INSERTED;
                    this.Save();
                    this._BusinessCore.DebugToDB("session saved");
                }
                else
                    throw new EDisabledAccount();
            }
            else throw new EInvalidPassword(null);
        }

        /// <summary>
        /// Login for an Account the caller already holds, with no password check; the disabled
        /// check, attribute filling and immediate save match the name and password constructor.
        /// </summary>
        internal Session(Account myAccount, BusinessCore inpBusinessCore)
            : base(inpBusinessCore)
        {
            _Attributes = new SessionAttributes();
            if(!myAccount.Disabled)
            {
                this._UserAccount = myAccount;
                _Attributes.IDAccount = myAccount.IDAccount;
                _Attributes.LoggedIn = System.DateTime.Now;
                _Attributes.Active = true;
                this._SaveState = EnumSaveState.INSERTED;
                this.Save();
                this._BusinessCore.DebugToDB("session saved");
            }
            else throw new EDisabledAccount();
        }

        /// <summary>
        /// Načte existující session.
        /// </summary>
        /// <param name="inpBusinessCore">Využívá v konstruktoru předka.</param>
        /// <param name="inpSessionID">Session, kterou chceme načíst.</param>
        public Session(BusinessCore inpBusinessCore, int inpSessionID)
            : base(inpBusinessCore, inpSessionID)
        {

        }

        /// <summary>
        /// ID aktuální session.
        /// </summary>
        public int IDSession { get { return _Attributes.IDSession; } }

        /// <summary>
        /// Čas přihlášení.
        /// </summary>
        public DateTime LoggedIn
        {
            get
            {
                // Goes through CheckAttributes before reading the stored value, like the other
                // stored-value getters here; IDSession reads the field without it.
                CheckAttributes();
                return _Attributes.LoggedIn;
            }
        }

        /// <summary>
        /// Čas odhlášení - null v případě, že uživatel se neodhlásil.
        /// </summary>
        public DateTime LoggedOut
        {
            get
            {
                CheckAttributes();
                return _Attributes.LoggedOut;
            }
            set
            {
                // The old and new values both go to SetAttrribute, and its return value is what
                // gets stored.
                _Attributes.LoggedOut = SetAttrribute(_Attributes.LoggedOut, value);
            }
        }

        protected override void CreateAttributes()
        {
            // Creates the record only when none exists, so attributes already filled by a login
            // constructor are kept.
            if(_Attributes == null)_Attributes = new SessionAttributes();
        }

        /// <summary>
        /// Určuje, jestli je zadaná session aktivní pro přístup do redakčního systému.
        /// </summary>
        public bool Active
        {
            get
            {
                CheckAttributes();
                return _Attributes.Active;
            }
            set
            {
                _Attributes.Active = SetAttrribute(_Attributes.Active, value);
            }
        }

        /// <summary>
        /// ID uživatelského účtu.
        /// </summary>
        public int IDAccount
        {
            get
            {
                CheckAttributes();
                return _Attributes.IDAccount;
            }
        }

        /// <summary>
        /// Načte vlastníka session.
        /// </summary>
        public Account UserAccount
        {
            get
            {
                // Lazy load: on first access with no cached account the account for IDAccount is
                // fetched from the business core and kept for later calls.
                if (_UserAccount == null)
                {
                    _UserAccount = this._BusinessCore.GetAccount(IDAccount);
                }
                return _UserAccount;
            }
            set
            {
                // SetProperty gets the cached account, the new one, a reference to the stored
                // IDAccount and the new key; a null account passes int.MinValue as the key.
                _UserAccount = (Account)SetProperty(_UserAccount, value, ref _Attributes.IDAccount, value != null ? value.IDAccount : int.MinValue);
            }
        }

        /// <summary>
        /// Uzel uživatelského účtu session.
        /// </summary>
        public Nest UserNest
        {
            get
            {
                return _UserNest;
            }
            set
            {
                _UserNest = value;
            }
        }
    }

    public class PropertyTextValueLangAttrsCollection:BasicCollection
    {
        internal PropertyTextValueLangAttrsCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }
        internal PropertyTextValueLangAttrsCollection(BusinessCore inpBussinessCore, string Name)
            : base(inpBussinessCore, Name)
        {
        }

        /// <summary>
        /// Linear search comparing IDLanguage with the language's id; a null language or no match
        /// returns null, and with duplicate languages the lowest index wins.
        /// </summary>
        public PropertyTextValueLangAttrs FindValueByLanguage(Language lang)
        {
            if (lang != null)
            {
                for (int c = 0; c < Count; c++)
                {
                    if (this[c].IDLanguage == lang.IDLanguage) return this[c];
                }
            }
            return null;
        }

        public PropertyTextValueLangAttrs this[int index]
        {
            get
            {
                // Typed access: the item from GetObject is cast to PropertyTextValueLangAttrs.
                return (PropertyTextValueLangAttrs)GetObject(index);
            }
        }
    }

    /// <summary>
    /// Extended property text value multilang attributes for exchange only
    /// </summary>
    public class PropertyTextValueLangAttrsCollectionExchange : PropertyTextValueLangAttrsCollection
    {
        public PropertyTextValueLangAttrsCollectionExchange(BusinessCore inpBussinessCore, string Name):base(inpBussinessCore,Name)
        {
        }
    }

    /// <summary>
    /// Atributy pro PropertyInPropertyGroup, použiváno převážně pro import/export
    /// </summary>
    [Serializable]
    public class PropertyInPropertyGroupAttributes : BaseAttributes
    {
        /// <summary>
        /// Vrátí id záznamu
        /// </summary>
        /// <returns></returns>
        public override int GetPrimaryKey()
        {
            // IDRow serves as the primary key of the link record.
            return IDRow;
        }
        /// <summary>
        /// Nastaví id záznamu
        /// </summary>
        /// <param name="Value"></param>
        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }

        /// <summary>
        /// IDRow
        /// </summary>
        public int IDRow = int.MinValue;

        /// <summary>
        /// IDPropertyGroup
        /// </summary>
        public int IDPropertyGroup = int.MinValue;
        /// <summary>
        /// IDProperty
        /// </summary>
        public int IDProperty = int.MinValue;
    }

    /// <summary>
    /// Objekt, který reprezentuje vazbu mezi skupinou vlastností a vlastností jako takovou (definuje, které vlastnosti jsou ve které PG viditelné...)
    /// </summary>
    public class PropertyInPropertyGroup : BaseBusinessObject
    {
        /// <summary>
        /// Created together with the object, so CreateNew can write the two ids into it directly.
        /// </summary>
        private PropertyInPropertyGroupAttributes _Attributes = new PropertyInPropertyGroupAttributes();
        private Property _Property = null;
        private PropertyGroup _PropertyGroup = null;

        /// <summary>
        /// Konstruktor pro načítání z DB (eg. IDPropertyGroup a IDProperty)
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey"></param>
        public PropertyInPropertyGroup(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        /// <summary>
        /// The lookup uses the IDProperty argument together with the IDProduct argument as the
        /// property group id.
        /// </summary>
        public PropertyInPropertyGroup(BusinessCore inBusinessCore, int IDProduct, int IDProperty)
            : base(inBusinessCore)
        {
            // Fields and values are paired by position, so the second constructor argument is
            // matched against intIDPropertyGroup.
            string[] fields = new string[2] { "intIDProperty", "intIDPropertyGroup" };
            object[] data = new object[2] { IDProperty, IDProduct };
            LoadByForeignKeys(fields, data);
        }
        public PropertyInPropertyGroup(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }
        public PropertyInPropertyGroup(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        internal PropertyInPropertyGroup(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        /// <summary>
        /// Konstruktor pro vytvoření nového objektu
        /// </summary>
        /// <param name="inBusinessCore">Zdroj</param>
        /// <param name="inProperty">Pro kterou Property se to má generovat</param>
        /// <param name="inPropertyGroup">pro kterou PG se to má generovat</param>
        internal PropertyInPropertyGroup(BusinessCore inBusinessCore, Property inProperty, PropertyGroup inPropertyGroup, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // A missing property or group throws ENullObject before any lookup.
            if (inProperty == null || inPropertyGroup == null) throw new ENullObject();
            // A lookup is only possible when both keys are set. If either key is int.MinValue, a
            // new link is prepared when CreateNewIfNotExists is true, otherwise EObjectNotInserted
            // is thrown.
            if (inProperty.PrimaryKey != Int32.MinValue && inPropertyGroup.PrimaryKey != Int32.MinValue)
            {
                string[] fields = new string[2] { "intIDProperty", "intIDPropertyGroup" };
                object[] data = new object[2] { inProperty.PrimaryKey, inPropertyGroup.PrimaryKey };
                try
                {
                    // When no stored link exists, LoadByForeignKeys throws EdbItmNotExists; it
                    // becomes a new unsaved link if creation is allowed and is thrown on
                    // otherwise.
                    LoadByForeignKeys(fields, data);
                }
                catch (EdbItmNotExists o)
                {
                    if (CreateNewIfNotExists) CreateNew(inProperty, inPropertyGroup);
                    else throw o;
                }
            }
            else if (CreateNewIfNotExists) CreateNew(inProperty, inPropertyGroup);
            else throw new EObjectNotInserted();
        }

        /// <summary>
        /// Vytvoření nového objektu
        /// </summary>
        /// <param name="inProperty"></param>
        /// <param name="inPropertyGroup"></param>
        private void CreateNew(Property inProperty, PropertyGroup inPropertyGroup)
        {
            // Fills both cached objects and both ids and marks the object INSERTED; nothing is
            // written to storage here.
            _PropertyGroup = inPropertyGroup;
            _Property = inProperty;
            _Attributes.IDPropertyGroup = inPropertyGroup.PrimaryKey;
            _Attributes.IDProperty = inProperty.PrimaryKey;
            _SaveState = EnumSaveState.INSERTED;
        }

        public PropertyInPropertyGroup(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public int IDRow
        {
            get
            {
                return _Attributes.IDRow;
            }
        }
        public int IDPropertyGroup
        {
            get
            {
                // CheckAttributes gets the attribute name here, unlike the parameterless calls in
                // Session.
                CheckAttributes("IDPropertyGroup");
                return _Attributes.IDPropertyGroup;
            }
            internal set
            {
                _Attributes.IDPropertyGroup = SetAttrribute(_Attributes.IDPropertyGroup, value);
            }
        }
        public int IDProperty
        {
            get
            {
                CheckAttributes("IDProperty");
                return _Attributes.IDProperty;
            }
            internal set
            {
                _Attributes.IDProperty = SetAttrribute(_Attributes.IDProperty, value);
            }
        }
        [ExchangeAttrs(true)]
        public Property Property
        {
            get
            {
                // GetPropertyValue gets the property name, the cached object and the IDProperty
                // key, and its result replaces the cache.
                return _Property = (Property)GetPropertyValue("Property", _Property, IDProperty);
            }
            set
            {
                // The new key comes from value.IDProperty, or int.MinValue when the value is null.
                _Property = (Property)SetProperty(_Property, value, ref _Attributes.IDProperty, value != null ? value.IDProperty : int.MinValue);
            }
        }
        [ExchangeAttrs(true)]
        public PropertyGroup PropertyGroup
        {
            get
            {
                return _PropertyGroup = (PropertyGroup)GetPropertyValue("PropertyGroup", _PropertyGroup, IDPropertyGroup);
            }
            set
            {
                // Same as Property: the key comes from value.IDPropertyGroup, or int.MinValue when
                // the value is null.
                _PropertyGroup = (PropertyGroup)SetProperty(_PropertyGroup, value, ref _Attributes.IDPropertyGroup, value != null ? value.IDPropertyGroup : int.MinValue);
            }
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
    }
}
