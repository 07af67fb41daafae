/*
 * Represents a weight range with default prices and per-country price overrides, and keeps its
 * scalar values in a WeightIntervalAttributes object that it exposes to the base class. Country
 * prices live in a child collection created on first access. AddPriceToCountry and
 * RemovePriceToCountry edit that collection, and saving and change detection include it only once
 * it exists. GetPriceForCountry and GetPriceWithVatForCountry share a one-country memo: asking for
 * another country refreshes both prices, from the matching override when there is one or else from
 * the defaults.
 */
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
    public class WeightInterval : BaseBusinessObject
    {

        #region internal variables
        /// <summary>
        /// Names the country whose prices are held in the two memo fields. int.MinValue means no
        /// country has been requested yet.
        /// </summary>
        private int _IDSelectedCountry = int.MinValue;
        WeightIntervalAttributes _Attributes = new WeightIntervalAttributes();
        PostageInterval _PostageInterval = null;
        WeightIntervalPriceToCountryCollection _WeightIntervalPriceToCountries = null;
        /// <summary>
        /// These memo fields are filled together by AssignPricesForCountry.
        /// </summary>
        private double _LumpPriceForCountry = int.MinValue;
        private double _LumpPriceForCountryWithVAT = int.MinValue;
        #endregion

        #region constructors
        public WeightInterval(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        public WeightInterval(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        internal WeightInterval(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public WeightInterval(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }

        public WeightInterval(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
			: base(inBusinessCore, propertyInfos, KeyObjects)
		{
		}
        #endregion

        public int IDWeightInterval
        {
            get
            {
                return _Attributes.IDWeightInterval;
            }
        }


        [ExchangeAttrs(true)]
        public double Minimum
        {
            get
            {
                CheckAttributes("Minimum");
                return _Attributes.Minimum;
            }
            set
            {
                _Attributes.Minimum = SetAttrribute(_Attributes.Minimum, value);
            }
        }

        [ExchangeAttrs(true)]
        public double Maximum
        {
            get
            {
                CheckAttributes("Maximum");
                return _Attributes.Maximum;
            }
            set
            {
                _Attributes.Maximum = SetAttrribute(_Attributes.Maximum, value);
            }
        }

        [ExchangeAttrs(true)]
        public double DefaultPriceWithVAT
        {
            get
            {
                CheckAttributes("DefaultPriceWithVat");
                return _Attributes.DefaultPriceWithVAT;
            }
            set
            {
                _Attributes.DefaultPriceWithVAT = SetAttrribute(_Attributes.DefaultPriceWithVAT, value);
            }
        }

        [ExchangeAttrs(true)]
        public double DefaultPrice
        {
            get
            {
                CheckAttributes("DefaultPrice");
                return _Attributes.DefaultPrice;
            }
            set
            {
                _Attributes.DefaultPrice = SetAttrribute(_Attributes.DefaultPrice, value);
            }
        }

        public int IDPostageInterval
        {
            get
            {
                CheckAttributes("IDPostageInterval");
                return _Attributes.IDPostageInterval;
            }
        }
        public PostageInterval PostageInterval
        {
            get
            {
                // Resolves the referenced interval through the base class by IDPostageInterval and
                // keeps the result in the field.
                return _PostageInterval=(PostageInterval)GetPropertyValue("PostageInterval", _PostageInterval, IDPostageInterval);
            }
            set
            {
				// Updates the field and the stored ID together. A null value sets the ID to
				// int.MinValue.
				_PostageInterval = (PostageInterval)SetProperty(_PostageInterval, value, ref _Attributes.IDPostageInterval, (value==null)?int.MinValue:value.IDPostageInterval);
            }
        }


		[ExchangeAttrs(true, "WeightInterval")]
		public WeightIntervalPriceToCountryCollection WeightIntervalPriceToCountries
		{
			get
			{
				// Created on first access with this object as its owner, and the same instance is
				// returned afterwards.
				if(_WeightIntervalPriceToCountries==null)
					_WeightIntervalPriceToCountries=new WeightIntervalPriceToCountryCollection(_BusinessCore,"WeightIntervalPriceToCountries",this);
				return _WeightIntervalPriceToCountries;
			}
		}

         /// <summary>
        /// prida novou zemi do intervalu hmotnosti, pokud v nem jeste neni
        /// </summary>
        /// <param name="inCountry">zeme</param>
        public WeightIntervalPriceToCountry AddPriceToCountry(Country inCountry)
        {
            // If any existing entry's country compares equal, that entry is returned, so repeated
            // calls for one country yield the same entry. Otherwise a new entry is created and
            // added.
            for (int i = 0; i < WeightIntervalPriceToCountries.Count; i++) 
            {
                if (inCountry.Compare(WeightIntervalPriceToCountries[i].Country))
                    return WeightIntervalPriceToCountries[i];
            }
            WeightIntervalPriceToCountry myWeightIntervalPriceToCountry = new WeightIntervalPriceToCountry(_BusinessCore, this,inCountry,true);
            this.WeightIntervalPriceToCountries.Add(myWeightIntervalPriceToCountry);
            
            return myWeightIntervalPriceToCountry;
        }


         /// <summary>
        /// odebere zemi z intervalu hmotnosti
        /// </summary>
        /// <param name="inCountry">zeme</param>
        public void RemovePriceToCountry(Country inCountry)
        {
            for (int i = 0; i < WeightIntervalPriceToCountries.Count; i++)
            {
                // Removes the first matching entry only. EdbItmNotExists is thrown when the
                // country has no entry.
                if (inCountry.Compare(WeightIntervalPriceToCountries[i].Country))
                {
                    WeightIntervalPriceToCountries.Remove(i);
                    return;
                }
            }
            throw (new Quaretix.InShop.Misc.Exceptions.EdbItmNotExists());
        }


		protected override void SaveAttrs(bool CheckVersion)
		{
			base.SaveAttrs (CheckVersion);
            // The base attributes are saved first. The country prices are saved only when their
            // collection was created.
            if (_WeightIntervalPriceToCountries != null) _WeightIntervalPriceToCountries.SaveCollection(CheckVersion);
		}

		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState tmpResult=base.GetPropertiesState() ;
            // Any change in the country prices marks the whole object UPDATED. Otherwise the base
            // state stands.
            tmpResult = ((this.WriteCollectionToSaveInfos(_WeightIntervalPriceToCountries, "WeightIntervalPriceToCountries") == EnumSaveState.UNCHANGED) ? tmpResult : EnumSaveState.UPDATED);
            return tmpResult;
		}

        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
		{
			get
			{
                return _Attributes;
			}
		}
        private void AssignPricesForCountry(int IDCountry)
        {
            bool priceFound = false;
            // The first override whose IDCountry matches wins. For example, with only country 1 at
            // 100/121, asking for country 2 stores DefaultPrice and DefaultPriceWithVAT.
            for (int i = 0; i < WeightIntervalPriceToCountries.Count; i++) 
            {
                if (WeightIntervalPriceToCountries[i].IDCountry == IDCountry) 
                {
                    _IDSelectedCountry = IDCountry;
                    _LumpPriceForCountry=WeightIntervalPriceToCountries[i].Price;
                    _LumpPriceForCountryWithVAT = WeightIntervalPriceToCountries[i].PriceWithVAT;
                    priceFound = true;
                    break;
                }
            }
            if (!priceFound)
            {
                _IDSelectedCountry = IDCountry;
                _LumpPriceForCountry = this.DefaultPrice;
                _LumpPriceForCountryWithVAT = DefaultPriceWithVAT;
            }        

            }
        public double GetPriceForCountry(int IDCountry)
        {
            // Only the most recently requested country is memoized. Alternating between two
            // countries rescans the overrides on each call.
            if (this._IDSelectedCountry == IDCountry)
            {
                return _LumpPriceForCountry;
            }
            else
            {
                AssignPricesForCountry(IDCountry);
                return _LumpPriceForCountry;
            }

        }

        public double GetPriceWithVatForCountry(int IDCountry)
        {
            // This shares the memo with GetPriceForCountry, so either call for a new country
            // refreshes both prices.
            if (this._IDSelectedCountry == IDCountry)
            {
                return _LumpPriceForCountryWithVAT;
            }
            else
            {
                AssignPricesForCountry(IDCountry);
                return _LumpPriceForCountryWithVAT;

            }

        }

        
	}
}
