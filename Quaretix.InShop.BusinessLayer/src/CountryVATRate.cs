/*
 * Business object that links a Country to a VATRate with a numeric rate. Both links are stored as
 * foreign-key ids in a CountryVatRateAttributes record, and the related objects are cached in
 * private fields. The getters resolve the linked objects lazily through GetPropertyValue, passing
 * the cached instance and the stored id. The setters go through SetProperty, which also gets the
 * id field by reference. The foreign-key constructor either loads the existing row for a country
 * and VAT-rate pair or, when asked to, prepares a new one marked INSERTED.
 */
using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Users.Subjects;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>Class representing the VAT rate of a country</summary>
    public class CountryVATRate : BaseBusinessObject
    {
        #region Public
        #region Access Methods
        [ExchangeAttrs(true)]
        public double Rate
        {
            get
            {
                CheckAttributes("Rate");
                return _Attributes.Rate;
            }
            // SetAttrribute receives the old and the new rate, and its result is what gets stored.
            set { _Attributes.Rate = SetAttrribute(_Attributes.Rate, value); }
        }

        public int IDRow
        {
            get
            {
                // Read straight from the attribute record, without the CheckAttributes call that
                // the other getters make.
                return _Attributes.IDRow;
            }
        }

        public int IDVATRate
        {
            get
            {
                CheckAttributes("IDVatRate");
                return _Attributes.IDVatRate;
            }
        }
        public int IDCountry
        {
            get
            {
                CheckAttributes("IDCountry");
                return _Attributes.IDCountry;
            }
        }




        public VATRate VATRate
        {
            get
            {

                // The result is written back to _VATRate, so the next read passes the cached
                // object in again.
                return _VATRate = (VATRate)this.GetPropertyValue("VATRate", _VATRate, IDVATRate);
            }
            // A null value stores int.MinValue as the id, the same marker the foreign-key
            // constructor treats as not yet saved.
            set { _VATRate = (VATRate)SetProperty(_VATRate, value, ref _Attributes.IDVatRate, value != null ? value.IDVATRate : int.MinValue); }
        }
        [ExchangeAttrs(true)]
        public Country Country
        {
            get
            {

                return _Country = (Country)this.GetPropertyValue("Country", _Country, IDCountry);
            }
            set { _Country = (Country)SetProperty(_Country, value, ref _Attributes.IDCountry, value != null ? value.IDCountry : int.MinValue); }
        }
        #endregion
        #endregion
        #region Private



        private Quaretix.InShop.MicroCore.Users.Subjects.CountryVatRateAttributes _Attributes = new CountryVatRateAttributes();

        private VATRate _VATRate = null;
        private Country _Country = null;



        #region Constructors
        /// <summary>
        /// Country is assigned through its setter, so its id lands in the attributes; the VATRate
        /// setter then takes its id from the freshly created VATRate.
        /// </summary>
        internal CountryVATRate(BusinessCore inBusinessCore, Country inCountry)
            : base(inBusinessCore)
        {
            Country = inCountry;
            VATRate = new VATRate(inBusinessCore);
            Rate = 0;
        }

        public CountryVATRate(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public CountryVATRate(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public CountryVATRate(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        public CountryVATRate(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        internal CountryVATRate(BusinessCore inBusinessCore, Country inCountry, VATRate inVatRate, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            if (inCountry == null || inVatRate == null)
                throw new ENullObject();

            // Both ids must be real (not int.MinValue) before the store is searched. For example,
            // a country saved with id 5 paired with an unsaved VAT rate skips the lookup and goes
            // straight to CreateNew or EObjectNotInserted.
            if (inCountry.IDCountry != int.MinValue && inVatRate.IDVATRate != int.MinValue)
            {
                // Names and values are matched by position: the VAT rate id comes first, then the
                // country id.
                string[] PropertyNames = new string[] { "intIDVatRate", "intIDCountry" };
                object[] ForeignKeys = new object[] { inVatRate.IDVATRate, inCountry.IDCountry };
                try
                {
                    LoadByForeignKeys(PropertyNames, ForeignKeys);
                }
                catch (EdbItmNotExists)
                {
                    // A missing row becomes a new object only when CreateNewIfNotExists is set;
                    // otherwise the EdbItmNotExists is rethrown unchanged.
                    if (CreateNewIfNotExists) CreateNew(inCountry, inVatRate);
                    else throw;

                }

            }
            else if (CreateNewIfNotExists) CreateNew(inCountry, inVatRate);
            else
                throw new EObjectNotInserted();
        }

        /// <summary>
        /// Fills the cached fields directly rather than through the property setters, copies both
        /// ids into the attributes and sets the save state to INSERTED.
        /// </summary>
        private void CreateNew(Country inCountry, VATRate inVatRate)
        {
            this._Country = inCountry;
            this._VATRate = inVatRate;

            _Attributes.IDCountry = this._Country.IDCountry;
            _Attributes.IDVatRate = inVatRate.IDVATRate;

            _SaveState = EnumSaveState.INSERTED;
        }



        #endregion

        #region Overridden methods for handling attributes
        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
        {
            get { return this._Attributes; }
        }			//Vraci soucasne attributy tridy
        protected override BaseModule Get_Module()
        {
            // The module comes from the Users.Subjects part of the MicroCore.
            return _BusinessCore.MicroCore.Users.Subjects.CountryVATRate;
        }		//Vraci modul
        /// <summary>
        /// Adds nothing to the base behaviour and only forwards CheckVersion.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }
        #endregion

        #endregion
    }
}
