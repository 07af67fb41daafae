/*
 * Represents one row that binds a country to a delivery method, as a business object whose
 * attributes record holds the row key and the two foreign-key ids. The Country and DeliveryMethod
 * properties resolve those ids into objects through the base class and write the id back when an
 * object is assigned. Instances are loaded by primary key, by the pair of foreign keys or from
 * exchange data. The internal object-based constructor can instead build an unsaved instance
 * marked INSERTED when the pair is not found or cannot be looked up.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{   
    public class CountryForbiddenDeliveryMethodAttributes : BaseAttributes
    {
        /// <summary>
        /// Int32.MinValue marks an id that is not set; the constructors and setters test for it
        /// rather than for zero.
        /// </summary>
        public int IDRow = Int32.MinValue;
        public int IDDeliveryMethod = Int32.MinValue;
        public int IDCountry = Int32.MinValue;

        /// <summary>
        /// The row id is the primary key the base class uses for loading and saving.
        /// </summary>
        public override int GetPrimaryKey() { return IDRow; }

        public override void SetPrimaryKey(int Value) { IDRow = Value; }
    }

    /// <summary>
    /// Tøída definující CountryForbiddenDeliveryMethod (povolena dopravní služba pro danou zemi)
    /// v businness layer
    /// </summary>
    public class CountryForbiddenDeliveryMethod : BaseBusinessObject
    {
        public int IDRow { get { return this._Attributes.IDRow; } }
        public int IDDeliveryMethod { get { CheckAttributes("IDDeliveryMethod"); return _Attributes.IDDeliveryMethod; } }
        public int IDCountry { get { CheckAttributes("IDCountry"); return _Attributes.IDCountry; } }

        /// <summary>
        /// Created at declaration so its id fields can be passed by ref to SetProperty in the
        /// setters before anything is loaded.
        /// </summary>
        private CountryForbiddenDeliveryMethodAttributes _Attributes = new CountryForbiddenDeliveryMethodAttributes();
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        DeliveryMethod _DeliveryMethod = null;
        public DeliveryMethod DeliveryMethod
        {
            get
            {
                // GetPropertyValue receives the cached object and the current foreign key, and its
                // result is stored back into the field on every read.
                return (this._DeliveryMethod = (DeliveryMethod)GetPropertyValue("DeliveryMethod", this._DeliveryMethod, IDDeliveryMethod));
            }
            internal set
            {
                // Assigning null stores Int32.MinValue as the key, which unlinks the delivery
                // method; SetProperty updates the id through the ref argument.
                this._DeliveryMethod = (DeliveryMethod)SetProperty(_DeliveryMethod, value,
                                                              ref this._Attributes.IDDeliveryMethod,
                                                              value != null ? value.IDDeliveryMethod : Int32.MinValue);
            }
        }

        Country _Country = null;
        public Country Country
        {
            get
            {
                return (this._Country = (Country)GetPropertyValue("Country", this._Country, IDCountry));
            }
            internal set
            {
                this._Country = (Country)SetProperty(_Country, value, ref this._Attributes.IDCountry,
                                                             value != null ? value.IDCountry : Int32.MinValue);
            }
        }

        /// <summary>
        /// Constructor pro naètení existující instance uložené v databázi
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">první sloupec tabulky</param>
        public CountryForbiddenDeliveryMethod(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public CountryForbiddenDeliveryMethod(BusinessCore inBusinessCore, int IDPaymentMethod, int IDDeliveryMethod)
            : base(inBusinessCore)
        {
            String[] mnFk = new String[] { "intIDCountry", "intIDDeliveryMethod" };
            Object[] mnFkVal = new Object[] { IDPaymentMethod, IDDeliveryMethod };
            
            LoadByForeignKeys(mnFk, mnFkVal);
        }


        /// <summary>
        /// Constructor Pro použití pøi exchange
        /// </summary>
        /// <param name="inBusinessCore">globální business objekt</param>
        /// <param name="Data">pole dat</param>
        /// <param name="Property">sloupec tabulky jehož unikátní hodnota je v poli Data</param>
        public CountryForbiddenDeliveryMethod(BusinessCore inBusinessCore, MicroCore.ObjectData Data, String Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal CountryForbiddenDeliveryMethod(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public CountryForbiddenDeliveryMethod(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public CountryForbiddenDeliveryMethod(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        /// <summary>
        /// Finds the existing pair or, when CreateNewIfNotExists is set, builds an unsaved one
        /// instead of failing. Example: a country with IDCountry 5 and a delivery method whose
        /// IDDeliveryMethod is still Int32.MinValue skips the lookup and goes straight to
        /// CreateNew, or throws EObjectNotInserted when creation is not allowed.
        /// </summary>
        internal CountryForbiddenDeliveryMethod(BusinessCore inBusinessCore, Country inCountry, DeliveryMethod inDeliveryMethod, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // Nulls are rejected before any id is read.
            if (inCountry == null || inDeliveryMethod == null)
                throw new Quaretix.InShop.Misc.Exceptions.ENullObject();

            // Both ids must be set to query by foreign keys, because an object without an id gives
            // nothing to search for.
            if (inCountry.IDCountry != Int32.MinValue && inDeliveryMethod.IDDeliveryMethod != Int32.MinValue)
            {
                String[] mnFk = new String[] { "intIDCountry", "intIDDeliveryMethod" };
                Object[] mnFkVal = new Object[] { inCountry.IDCountry, inDeliveryMethod.IDDeliveryMethod };

                try
                {
                    this.LoadByForeignKeys(mnFk, mnFkVal);
                }
                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists e)
                {
                    // Only the not-exists case is caught; any other load error propagates
                    // unchanged.
                    if (CreateNewIfNotExists)
                        this.CreateNew(inCountry, inDeliveryMethod);
                    else
                        throw e;
                }
            }
            else
            {
                if (CreateNewIfNotExists)
                    this.CreateNew(inCountry, inDeliveryMethod);
                else
                    throw new Misc.Exceptions.EObjectNotInserted();
            }
        }

        /// <summary>
        /// Keeps both objects in the cache fields and copies their ids into the attributes; the
        /// INSERTED state marks the instance as new for the save logic.
        /// </summary>
        private void CreateNew(Country inCountry, DeliveryMethod inDeliveryMethod)
        {
            this._DeliveryMethod = inDeliveryMethod;
            this._Country = inCountry;

            this._Attributes.IDDeliveryMethod = inDeliveryMethod.IDDeliveryMethod;
            this._Attributes.IDCountry = inCountry.IDCountry;
            this._SaveState = EnumSaveState.INSERTED;
        }
    }
}
