/*
 * Defines the attribute record and business object for one shipping price row, keyed by a weight
 * interval and a country. The object's getters read fields through CheckAttributes, its setters go
 * through SetAttrribute, and the WeightInterval and Country properties resolve their objects
 * through GetPropertyValue from the stored foreign keys. Constructors load a row by primary key,
 * by the pair of foreign-key columns, or from supplied data. The constructor that also takes a
 * create flag can instead build an unsaved row through CreateNew. The Attributes override gives
 * the base class the one attributes instance that all the properties read and write.
 */
using System;
using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// int.MinValue marks an unset value, including in the double price fields.
    /// </summary>
    public class WeightIntervalPriceToCountryAttributes : BaseAttributes
    {
        /// <summary>
        /// Maps the base class's primary key onto IDRow, so base-class code that reads or sets the
        /// key works on this column.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return this.IDRow;
        }

        public override void SetPrimaryKey(int Value)
        {
            this.IDRow = Value;
        }

        public int IDRow = int.MinValue;
        /// <summary>
        /// The double fields start at int.MinValue converted to double, so an unset check on Price
        /// or PriceWithVAT must compare against that converted number.
        /// </summary>
        public double Price = int.MinValue;
        public double PriceWithVAT = int.MinValue;
        public int IDWeightInterval = int.MinValue;
        public int IDCountry = int.MinValue;
    }

    /// <summary>
    /// Shipping price for one weight interval and one country, with and without VAT.
    /// </summary>
    public class WeightIntervalPriceToCountry : BaseBusinessObject
    {
        /// <summary>
        /// Unlike the other getters, this one does not call CheckAttributes, so it returns whatever
        /// key is currently stored.
        /// </summary>
        public int IDRow
        {
            get
            {
                return _Attributes.IDRow;
            }
        }

        [ExchangeAttrs(true)]
        public Double Price
        {
            get
            {
                CheckAttributes("Price");
                return _Attributes.Price;
            }
            set
            {
                _Attributes.Price = SetAttrribute(_Attributes.Price, value);
            }
        }

        [ExchangeAttrs(true)]
        public Double PriceWithVAT
        {
            get
            {
                CheckAttributes("PriceWithVAT");
                return _Attributes.PriceWithVAT;
            }
            set
            {
                _Attributes.PriceWithVAT = SetAttrribute(_Attributes.PriceWithVAT, value);
            }
        }

        public int IDWeightInterval
        {
            get
            {
                CheckAttributes("IDWeightInterval");
                return _Attributes.IDWeightInterval;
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

        public WeightInterval WeightInterval
        {
            get 
            {
                // The result is written back into _WeightInterval, so the next read passes the
                // already resolved object to GetPropertyValue.
                return _WeightInterval = (WeightInterval)GetPropertyValue("WeightInterval", _WeightInterval, this.IDWeightInterval);
            }
            internal set 
            {
                // SetProperty receives the IDWeightInterval field by reference along with the new
                // key; assigning null stores int.MinValue, the unset marker.
                _WeightInterval = (WeightInterval)SetProperty(_WeightInterval, value, ref this._Attributes.IDWeightInterval,
                    value != null ? value.IDWeightInterval : int.MinValue);
            }
        }

        [ExchangeAttrs(true)]
        public Country Country
        {
            get
            {
                return _Country = (Country)GetPropertyValue("Country", _Country, this.IDCountry);
            }
            internal set
            {
                // Same pattern as WeightInterval: the country's key goes into IDCountry, and null
                // stores int.MinValue.
                _Country = (Country) SetProperty(_Country, value, ref this._Attributes.IDCountry,
                    value != null ? value.IDCountry : int.MinValue);
            }
        }

        /// <summary>
        /// Created as a field initializer, which C# runs before the base constructor, so the
        /// instance already exists while any base constructor runs.
        /// </summary>
        private WeightIntervalPriceToCountryAttributes _Attributes = new WeightIntervalPriceToCountryAttributes();

        private WeightInterval _WeightInterval = null;
        private Country _Country = null;

        public WeightIntervalPriceToCountry(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// This lookup uses the column name intIDWeightInterval, as does the other constructor.
        /// </summary>
        public WeightIntervalPriceToCountry(BusinessCore inBusinessCore, int IDPostageInterval, int IDCountry)
            : base(inBusinessCore)
        {
            // These are database column names, not property names; each value must sit at the same
            // index as its column.
            String[] _PropertyNames = new String[] {"intIDWeightInterval", "intIDCountry"};
            object[] _PropertyValues = new object[] {IDPostageInterval, IDCountry};
            LoadByForeignKeys(_PropertyNames, _PropertyValues);
        }

        public WeightIntervalPriceToCountry(BusinessCore inBusinessCore, ObjectData Data, String Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal WeightIntervalPriceToCountry(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

         public WeightIntervalPriceToCountry(BusinessCore inBusinessCore, 
            PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
            
        }

        /// <summary>
        /// Loads the row for the pair when both are saved. If none exists, or either is unsaved, a
        /// new unsaved row is created when allowed; otherwise it throws, EdbItmNotExists or
        /// EObjectNotInserted.
        /// </summary>
        internal WeightIntervalPriceToCountry(BusinessCore inBusinessCore, 
            WeightInterval inWeightInterval, Country inCountry, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // Both keys are required; a null for either throws ENullObject before any lookup.
            if (inWeightInterval == null || inCountry == null)
                throw new Quaretix.InShop.Misc.Exceptions.ENullObject();

            // A primary key of int.MinValue means that object is unsaved, so no stored row can
            // reference it and the lookup is skipped.
            if (inWeightInterval.PrimaryKey != int.MinValue && inCountry.PrimaryKey != int.MinValue)
            {
                string[] propertyNames = new string[] { "intIDWeightInterval", "intIDCountry" };
                object[] propertyValues = new object[] { inWeightInterval.PrimaryKey, inCountry.PrimaryKey };
                try
                {
                    LoadByForeignKeys(propertyNames, propertyValues);
                }
                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists ex)
                {
                    // For example, a saved interval and a saved country with no matching row give
                    // a new INSERTED row when the flag is true; otherwise the not-found exception
                    // is rethrown, and its stack trace then restarts here.
                    if (CreateNewIfNotExists)
                        CreateNew(inWeightInterval, inCountry);
                    else
                        throw ex;
                }
            }
            else
            {
                // At least one input is unsaved here, so the flag alone decides between building a
                // new row and throwing.
                if (CreateNewIfNotExists)
                    CreateNew(inWeightInterval, inCountry);
                else
                    throw new Quaretix.InShop.Misc.Exceptions.EObjectNotInserted();
            }
        }

        public WeightIntervalPriceToCountry(BusinessCore inBusinessCore, 
            PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
            
        }

        /// <summary>
        /// Marks the row INSERTED so the next save inserts it; the cached related objects avoid a
        /// reload.
        /// </summary>
        private void CreateNew(WeightInterval inWeightInterval, Country inCountry)
        {
            _Country = inCountry;
            _WeightInterval = inWeightInterval;

            // The keys are copied as they are, so an unsaved input leaves int.MinValue in the
            // matching foreign-key field.
            _Attributes.IDCountry = inCountry.PrimaryKey;
            _Attributes.IDWeightInterval = inWeightInterval.PrimaryKey;

            _SaveState = EnumSaveState.INSERTED;
        }

        /// <summary>
        /// Returns the attributes instance that this class's properties read and write.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }

    }
}
