/*
 * Models a subject that links to one firm and to contact, delivery and invoice addresses, and that
 * owns a collection of named optional fields. The attributes record holds the foreign IDs, and
 * private fields cache the loaded objects. Each object property passes its cache and ID to
 * GetPropertyValue on read, and keeps the ID in step through SetProperty on write. Changes in
 * loaded dependants can mark the subject for sending. SaveAttrs then saves each loaded dependant,
 * copies its ID into the attributes, saves the subject itself and finally its optional fields.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using Quaretix.InShop.MicroCore;
    using StringInt = System.Collections.Generic.KeyValuePair<string, int>;
    using Quaretix.InShop.MicroCore.Users.Subjects;
    
    
    /// <summary>
    /// Business representation of Company
    /// </summary>
    /// <b>Version:</b> 4.31.04.00.00.00<br></br>
    /// <b>Create:</b> 26.1.2010<br></br>
    /// <b>LastChange:</b> 26.1.2010<br></br>
    public class Subject : ISObjectBase
    {
        bool _AttributesChanged;
        /// <summary>
        /// Attributes springs from base datalayer
        /// </summary>
        SubjectAttributes _Attributes;
        /// <summary>
        /// Property ID
        /// </summary>
        public int IDSubject
        {
            // IDSubject reads the attribute directly, while the other ID getters first call
            // CheckAttributes with their own property name.
            get { return _Attributes.IDSubject; }
        }
        /// <summary>
        /// Property ID
        /// </summary>
        public int IDFirm
        {
            get
            {
                CheckAttributes("IDFirm");
                return _Attributes.IDFirm;
            }
        }
        /// <summary>
        /// Property ID
        /// </summary>
        public int IDContactAddress
        {
            get
            {
                CheckAttributes("IDContactAddress");
                return _Attributes.IDContactAddress;
            }
        }
        /// <summary>
        /// Property ID
        /// </summary>
        public int IDDeliveryAddress
        {
            get
            {
                CheckAttributes("IDDeliveryAddress");
                return _Attributes.IDDeliveryAddress;
            }
        }
        /// <summary>
        /// Property ID
        /// </summary>
        public int IDInvoiceAddress
        {
            get
            {
                CheckAttributes("IDInvoiceAddress");
                return _Attributes.IDInvoiceAddress;
            }
        }

        #region Fields
        /// <summary>
        /// Property Object
        /// </summary>
        Address _ContactAddress;

        /// <summary>
        /// Property Object
        /// </summary>
        [ExchangeAttrs(true)]
        public Firm Firm
        {
            get
            {
                // The result of GetPropertyValue is written back to the cache field, so later
                // reads and SaveAttrs, which test the backing fields, see the resolved firm.
                _Firm = (Firm)GetPropertyValue("Firm", _Firm, IDFirm);
                return _Firm;
            }
            // Assigning null stores int.MinValue as IDFirm, and assigning a firm stores its
            // IDFirm, so the attribute and the cached object change together.
            set { _Firm = (Firm)SetProperty(_Firm, value, ref _Attributes.IDFirm, (value != null) ? value.IDFirm : int.MinValue); }
        }
        /// <summary>
        /// Property Object
        /// </summary>
        [ExchangeAttrs(true)]
        public Address DeliveryAddress
        {
            get
            {
                _DeliveryAddress = (Address)GetPropertyValue("DeliveryAddress", _DeliveryAddress, IDDeliveryAddress);
                return _DeliveryAddress;
            }
            set { _DeliveryAddress = (Address)SetProperty(_DeliveryAddress, value, ref _Attributes.IDDeliveryAddress, (value != null) ? value.IDAddress : int.MinValue); }
        }
        /// <summary>
        /// Prace s objektem kontaktni adresy. Pokud neexistuje, je vytvoren novy
        /// </summary>
        public Address ContactAddressObject
        {
            get
            {
                // The check reads ContactAddress through its getter. A missing address is replaced
                // by a new one assigned through the setter, so IDContactAddress takes the new
                // address's IDAddress. Unlike CreateNewContactAddress, this makes no PrefillValues
                // call.
                if (ContactAddress == null) ContactAddress = new Address(_BusinessCore);
                return ContactAddress;
            }
        }
        /// <summary>
        /// Prace s objektem adresy dodani. Pokud neexistuje, je vytvoren novy
        /// </summary>
        public Address DeliveryAddressObject
        {
            get
            {
                // Uses the same get-or-create pattern as ContactAddressObject, here for the
                // delivery address and IDDeliveryAddress.
                if (DeliveryAddress == null) DeliveryAddress = new Address(_BusinessCore);
                return DeliveryAddress;
            }
        }
        /// <summary>
        /// Prace s objektem fakturacni adresy. Pokud neexistuje, je vytvoren novy
        /// </summary>
        public Address InvoiceAddressObject
        {
            get
            {
                if (InvoiceAddress == null) InvoiceAddress = new Address(_BusinessCore);
                return InvoiceAddress;
            }
        }
        Address _DeliveryAddress;

        /// <summary>
        /// Prace s firmou, pokud nelze, je vytvorena nova
        /// </summary>
        public Firm FirmObject
        {
            get
            {
                // The new firm is assigned through the Firm setter, so IDFirm follows it, whereas
                // CreateNewFirm sets only the cache field.
                if (Firm == null) Firm = new Firm(_BusinessCore);
                return Firm;
            }
        }
        /// <summary>
        /// Property Object
        /// </summary>
        [ExchangeAttrs(true)]
        public Address ContactAddress
        {
            get
            {
                _ContactAddress = (Address)GetPropertyValue("ContactAddress", _ContactAddress, IDContactAddress);
                return _ContactAddress;
            }
            set { _ContactAddress = (Address)SetProperty(_ContactAddress, value, ref _Attributes.IDContactAddress, (value != null) ? value.IDAddress : int.MinValue); }
        }
        /// <summary>
        /// Property Object
        /// </summary>
        [ExchangeAttrs(true)]
        public Address InvoiceAddress
        {
            get
            {
                _InvoiceAddress = (Address)GetPropertyValue("InvoiceAddress", _InvoiceAddress, IDInvoiceAddress);
                return _InvoiceAddress;
            }
            set { _InvoiceAddress = (Address)SetProperty(_InvoiceAddress, value, ref _Attributes.IDInvoiceAddress, (value != null) ? value.IDAddress : int.MinValue); }
        }
        Address _InvoiceAddress;
        Firm _Firm;

        AccountCollection _SubjectAccounts;

        AccountCollection SubjectAccounts
        {
            set { _SubjectAccounts = value; }
            get { return _SubjectAccounts; }
        }

        [ExchangeAttrs(false, "Subject")]
        public SubjectOptionalFieldCollection SubjectOptionalFields
        {
            get
            {
                // Created on first access, passing "OptionalFields" and this subject. SaveAttrs
                // saves the collection only once this getter has created it.
                if (_SubjectOptionalFields == null)
                    _SubjectOptionalFields = new SubjectOptionalFieldCollection(_BusinessCore, "OptionalFields", this);

                return _SubjectOptionalFields;
            }
        }
        /// <summary>
        /// property SubjectOptionalFields
        /// </summary>
        SubjectOptionalFieldCollection _SubjectOptionalFields;

        /// <summary>
        /// Pokus o ziskani definovaneho parametru. Pokud neexistuje, pak je vytvoren
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public SubjectOptionalField AddSubjectOptionalField(string name, string value)
        {
            // Works as an upsert by name. If FindField returns a field, only its value is
            // overwritten and nothing is added, so calling with ("color", "red") and then
            // ("color", "blue") leaves one field whose value is "blue". Otherwise a new field is
            // linked to this subject, named, given the value and added to the collection.
            SubjectOptionalField newObject = SubjectOptionalFields.FindField(name);
            if (newObject == null)
            {
                newObject = new SubjectOptionalField(_BusinessCore);
                newObject.Subject = this;
                newObject.Name = name;
                newObject.Value = value;

                SubjectOptionalFields.Add(newObject);
            }
            else
                newObject.Value = value;
            return newObject;
        }
        #endregion
        /// <summary>
        /// Constructor. Create instance and assigns to LayerCore
        /// </summary>
        public Subject(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        /// <summary>
        /// Passes the SUBJECT object type to the base, as does the external-ID overload; the
        /// primary-key and ObjectData overloads pass no type.
        /// </summary>
        public Subject(BusinessCore inBusinessCore)
            : base((int)ISObjectTypeEnum.SUBJECT, inBusinessCore)
        {
        }
        /// <summary>
        /// Constructor mapping ObjectData to Business object
        /// </summary>
        public Subject(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        public Subject(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base((int)ISObjectTypeEnum.SUBJECT, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        { }

        



        public override void MarkAsChangedByDependantISObjectBases()
        {
            // Each loaded dependant first passes on its own dependants' changes and is then
            // checked for ObjectNotSaved; if any one is unsaved, the subject is marked to be sent.
            // For example, editing only the invoice address leaves that address unsaved, so the
            // subject is marked too. Dependants whose cache field is null are skipped and are not
            // loaded here.
            bool somethingDirty = false;
            if (_Firm != null)
            {
                _Firm.MarkAsChangedByDependantISObjectBases();
                if (_Firm.ObjectNotSaved) somethingDirty = true;
            }
            if (_ContactAddress != null)
            {
                _ContactAddress.MarkAsChangedByDependantISObjectBases();
                if (_ContactAddress.ObjectNotSaved) somethingDirty = true;
            }
            if (_DeliveryAddress != null)
            {
                _DeliveryAddress.MarkAsChangedByDependantISObjectBases();
                if (_DeliveryAddress.ObjectNotSaved) somethingDirty = true;
            }
            if (_InvoiceAddress != null)
            {
                _InvoiceAddress.MarkAsChangedByDependantISObjectBases();
                if (_InvoiceAddress.ObjectNotSaved) somethingDirty = true;
            }
            if (somethingDirty) MarkAsSend();
        }

        /// <summary>
        /// override SaveAttrs implement dependant objects
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            // Changes in dependants are passed on only when the subject itself reports no unsaved
            // state.
            if (!ObjectNotSaved)
                MarkAsChangedByDependantISObjectBases();
            if (_Firm != null)
            {
                // Each dependant is saved before its ID is read, so the value SetAttrribute writes
                // into the subject's attributes is the one held after that save. This is also
                // where a firm made by CreateNewFirm gets its ID into IDFirm. Dependants that were
                // never loaded are not saved.
                _Firm.Save(CheckVersion);
                _Attributes.IDFirm = SetAttrribute(_Attributes.IDFirm, Firm.IDFirm);
            }
            if (_ContactAddress != null)
            {
                _ContactAddress.Save(CheckVersion);
                _Attributes.IDContactAddress = SetAttrribute(_Attributes.IDContactAddress, ContactAddress.IDAddress);
            }
            if (_DeliveryAddress != null)
            {
                _DeliveryAddress.Save(CheckVersion);
                _Attributes.IDDeliveryAddress = SetAttrribute(_Attributes.IDDeliveryAddress, DeliveryAddress.IDAddress);
            }
            if (_InvoiceAddress != null)
            {
                _InvoiceAddress.Save(CheckVersion);
                _Attributes.IDInvoiceAddress = SetAttrribute(_Attributes.IDInvoiceAddress, InvoiceAddress.IDAddress);
            }
            // The subject's own attributes are saved after all four dependants and before the
            // optional fields. The optional fields are saved only if the collection was created.
            base.SaveAttrs(CheckVersion);
            if (_SubjectOptionalFields != null) SubjectOptionalFields.SaveCollection(CheckVersion);
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState result = base.GetPropertiesState();

            // The base state is raised to UPDATED whenever the optional-fields collection reports
            // anything other than UNCHANGED; otherwise the base result is returned unchanged.
            if (WriteCollectionToSaveInfos(_SubjectOptionalFields, "SubjectOptionalFields") != EnumSaveState.UNCHANGED)
                result = EnumSaveState.UPDATED;

            return result;
        }

        internal override bool CanSaveInLoadFromXml(BaseBusinessObject parent)
        {

            // Loading from XML under an Account parent returns false; any other parent, including
            // null, returns true.
            if ((parent is Account))
            {
                return false;
            }
           
            return true;
        }

        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();

            // Unlike SaveAttrs, these checks use the public properties, so each dependant is read
            // through GetPropertyValue with its stored ID rather than only when it is already
            // cached.
            if (Firm != null) Firm.PrepareForUpdate();
            if (DeliveryAddress != null) DeliveryAddress.PrepareForUpdate();
            if (ContactAddress != null) ContactAddress.PrepareForUpdate();
            if (InvoiceAddress != null) InvoiceAddress.PrepareForUpdate();
            
        }
        #region Meta handling
        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes { get { return _Attributes; } }
        protected override void CreateAttributes()
        {
            // Creates the record only when it is absent, so repeated calls keep the existing
            // values.
            if (_Attributes == null) _Attributes = new SubjectAttributes();

        }

        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Subjects.Subject;
        }
        #endregion

        public Firm CreateNewFirm()
        {
            // Sets only the cache field, so IDFirm is not changed here and is filled from the firm
            // in SaveAttrs after the firm is saved. The new firm gets no PrefillValues call.
            _Firm = new Firm(_BusinessCore);
            return _Firm;
        }

        public Address CreateNewContactAddress()
        {
            // Assigned through the setter so IDContactAddress follows the new address, which is
            // then prefilled. The delivery and invoice variants below follow the same steps.
            ContactAddress = new Address(_BusinessCore);
            ContactAddress.PrefillValues();
            return ContactAddress;
        }

        public Address CreateNewDeliveryAddress()
        {
            DeliveryAddress = new Address(_BusinessCore);
            DeliveryAddress.PrefillValues();
            return DeliveryAddress;
        }

        public Address CreateNewInvoiceAddress()
        {
            InvoiceAddress = new Address(_BusinessCore);
            InvoiceAddress.PrefillValues();
            return InvoiceAddress;
        }
    }
}
