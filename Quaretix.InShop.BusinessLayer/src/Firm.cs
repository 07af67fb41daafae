/*
 * Represents a company record with a name, company and tax identifiers, a tax-payer flag and a
 * linked address, held in a FirmAttributes record that CreateAttributes assigns when it is still
 * null. Scalar setters pass values through SetAttrribute, and the address goes through
 * SetProperty, which keeps IDFirmAddress in step with the attached Address. Saving handles the
 * dependent address first. SaveAttrs marks the firm as changed when its address has unsaved
 * changes, saves the address, copies the address id into the firm and only then calls the base
 * save.
 */
using System;
using Quaretix.InShop.MicroCore.Users.Subjects;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class Firm : ISObjectBase
    {
        /// <summary>
        /// Left null at declaration; CreateAttributes assigns it.
        /// </summary>
        private Quaretix.InShop.MicroCore.Users.Subjects.FirmAttributes _Attributes;
        public int IDFirm { get { return _Attributes.IDFirm; } }

        [ExchangeAttrs(true)]
        public String CompanyName
        {
            get
            {
                CheckAttributes("CompanyName");
                return _Attributes.CompanyName;
            }
            set { _Attributes.CompanyName = SetAttrribute(_Attributes.CompanyName, value); }
        }

        [ExchangeAttrs(true)]
        public String CompanyID
        {
            get
            {
                CheckAttributes("CompanyID");
                return _Attributes.CompanyID;
            }
            set { _Attributes.CompanyID = SetAttrribute(_Attributes.CompanyID, value); }
        }

        [ExchangeAttrs(true)]
        public String TaxID
        {
            get
            {
                CheckAttributes("TaxID");
                return _Attributes.TaxID;
            }
            set { _Attributes.TaxID = SetAttrribute(_Attributes.TaxID, value); }
        }
        public int IDFirmAddress { get { CheckAttributes("IDFirmAddress"); return _Attributes.IDFirmAddress; } }

        [ExchangeAttrs(true)]
        public Boolean TaxPayer
        {
            get
            {
                CheckAttributes("TaxPayer");
                return _Attributes.TaxPayer;
            }
            set { _Attributes.TaxPayer = SetAttrribute(_Attributes.TaxPayer, value); }
        }

        private Address _FirmAddress;

        [ExchangeAttrs(true)]
        public Address FirmAddress
        {
            get
            {	
				// The resolved address is cached in _FirmAddress, which SaveAttrs and
				// MarkAsChangedByDependantISObjectBases read directly instead of resolving it
				// again.
				return (_FirmAddress = (Address)GetPropertyValue("FirmAddress", _FirmAddress,IDFirmAddress));
            }
            set
            {
				// Assigning null sets IDFirmAddress to Int32.MinValue.
				_FirmAddress = (Address)SetProperty(_FirmAddress, value, ref _Attributes.IDFirmAddress, value != null ?value.IDAddress:Int32.MinValue);
            }
        }


        /// <summary>
        /// Constructor pro naètení existující instance uložené v databázi
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">první sloupec tabulky</param>
        public Firm(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// Constructor pro novou instanci, zatím v databázi neexistující
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public Firm(BusinessCore inBusinessCore)
            : base((int)ISObjectTypeEnum.FIRM, inBusinessCore)
        {

        }


        /// <summary>
        /// virtuální constructor pro naètení existující instance uložené v databázi
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="inExternalID">Externí string identifikátor pro naètení z XML</param>
        /// <param name="InvokeErrorOnMissing">TRUE - pokud není polozka nalezena, vyvolej chybu, FALSE - pokud není polozka nalezena, pouze skonci</param>
        public Firm(BusinessCore inBusinessCore, String inExternalID, int NestID, Boolean InvokeErrorOnMissing)
            : base((int)ISObjectTypeEnum.FIRM, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {

        }

        /// <summary>
        /// Constructor Pro použití pøi exchange
        /// </summary>
        /// <param name="inBusinessCore">globální business objekt</param>
        /// <param name="Data">pole dat</param>
        /// <param name="Property">sloupec tabulky jehož unikátní hodnota je v poli Data</param>
        public Firm(BusinessCore inBusinessCore, ObjectData Data, String Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            // The test goes through the Attributes property, which returns _Attributes, so an
            // existing record is kept.
            if ((Object)Attributes == null)
                _Attributes = new FirmAttributes();
        }

        protected override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Subjects.Firm;
        }
        public override void PrepareForUpdate()
        {
            base.PrepareForUpdate();
            // Reads FirmAddress through the property, so an address that has not been resolved yet
            // is resolved before it is prepared.
            if (FirmAddress != null)
                FirmAddress.PrepareForUpdate();
        }
        public override void MarkAsChangedByDependantISObjectBases()
        {
            // Only an address already held in _FirmAddress is inspected. If it is still unsaved
            // after its own check, the firm is marked through MarkAsSend as well.
            bool isChanged = false;

            if (_FirmAddress != null)
            {
                _FirmAddress.MarkAsChangedByDependantISObjectBases();
                if (_FirmAddress.ObjectNotSaved)
                    isChanged = true;
            }
            if (isChanged) MarkAsSend();
        }

        protected override void SaveAttrs(Boolean CheckVersion)
        {
            // Firms not yet saved skip this check; for existing ones a changed address marks the
            // firm too.
            if (!ObjectNotSaved) MarkAsChangedByDependantISObjectBases();


            // The address is saved before the base save so that IDFirmAddress holds its id as it
            // stands after that save. Example: if saving gives the address id 42, the firm is then
            // written with IDFirmAddress 42.
            if (_FirmAddress != null)
            {
                _FirmAddress.Save(CheckVersion);
                _Attributes.IDFirmAddress = SetAttrribute(_Attributes.IDFirmAddress, FirmAddress.IDAddress);
            }
            base.SaveAttrs(CheckVersion);
        }
        // LoadFromXMLAttrir nastaven na false, aby exchange nebyl pro firmu volán.
        internal override bool CanSaveInLoadFromXml(BaseBusinessObject parent)
        {
            // A Subject parent returns false, so a firm nested in a subject is not saved on its
            // own during XML loading; any other parent, or none, allows the save.
            if (parent != null && parent is Subject)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces any cached address with a new Address filled by PrefillValues; IDFirmAddress is
        /// only updated when the firm is saved.
        /// </summary>
        public Address CreateNewFirmAddress()
        {
            this._FirmAddress = new Address(this._BusinessCore);
            this._FirmAddress.PrefillValues();
            return this._FirmAddress;
        }
    }
}
