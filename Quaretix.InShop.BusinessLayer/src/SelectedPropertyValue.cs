/*
 * Models one chosen value for a product property refinement on a selected product part, and prices
 * it. SelectedPropertyValue keeps the refinement and text-value IDs in its attributes object and
 * lazily resolves the matching objects through GetPropertyValue. Its Price property picks a base
 * amount by property type and wraps it in a CalcPrice with the product's default currency and
 * active VAT rate. SelectedPropertyValueCollection holds these values for an owner and finds one
 * by refinement ID.
 */
using System;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Modules.PriceModule;

namespace Quaretix.InShop.BusinessLayer
{
    public class SelectedPropertyValueAttributes : BaseAttributes
    {
        public override Int32 GetPrimaryKey()
        {
            return IDProductPropertyRefinement;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDProductPropertyRefinement = Value;
        }
        /// <summary>
        /// Int32.MinValue marks an ID as unset; the text-value ID keeps that value unless a text
        /// value is passed to the constructor.
        /// </summary>
        public Int32 IDProductPropertyRefinement = System.Int32.MinValue;
        public Object SelectedValue = null;
        public Int32 IDProductPropertyTextValue = Int32.MinValue;
    }
        
    public class SelectedPropertyValue : BaseBusinessObject
    {
        SelectedPropertyValueAttributes _Attributes = new SelectedPropertyValueAttributes();
        ProductPropertyRefinement _ProductPropertyRefinement = null; 
        ProductPropertyTextValueRefinement _ProductPropertyTextValue = null;
        SelectedProductPart _SelectedProduct = null;
        public Int32 IDProductPropertyRefinement
        {
            get { return _Attributes.IDProductPropertyRefinement; }
        }
        public Object SelectedValue
        {
            get { return _Attributes.SelectedValue; }
        }
        public Int32 IDProductPropertyTextValue
        {
            get { return _Attributes.IDProductPropertyTextValue; }
        }
        public SelectedProductPart SelectedProduct
        {
            get { return _SelectedProduct; }
        }

        public ProductPropertyRefinement ProductPropertyRefinement
        {
            // Hands the cached field and the stored ID to GetPropertyValue and writes the result
            // back into the field, so later reads reuse what it returned.
            get {  return _ProductPropertyRefinement = ((ProductPropertyRefinement)GetPropertyValue("ProductPropertyRefinement", _ProductPropertyRefinement, IDProductPropertyRefinement));
            }
        }

        public ProductPropertyTextValueRefinement ProductPropertyTextValue
        {
            get
            {
                // Uses the same caching as ProductPropertyRefinement; when no text value was
                // given, the stored ID is Int32.MinValue.
                return _ProductPropertyTextValue = ((ProductPropertyTextValueRefinement)GetPropertyValue("ProductPropertyTextValue", _ProductPropertyTextValue, IDProductPropertyTextValue));
            }
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
        /// <summary>
        /// Constructs a default instance of the <see cref="SelectedPropertyValue"/> class.
        /// </summary>
        public SelectedPropertyValue(BusinessCore inBusinessCore, SelectedProductPart inSelProduct,
            ProductPropertyRefinement inProductPropertyRefinement, ProductPropertyTextValueRefinement inProductTextValue, Object inSelectedValue)
            : base(inBusinessCore)
        {
            // inProductPropertyRefinement is dereferenced at once, so it must not be null. The
            // text value is optional, and its IDRow is copied only when one is given.
            _ProductPropertyRefinement = inProductPropertyRefinement;
            _Attributes.IDProductPropertyRefinement = _ProductPropertyRefinement.IDProductPropertyRefinement;
            if (inProductTextValue != null)
            {
                _ProductPropertyTextValue = inProductTextValue;
                _Attributes.IDProductPropertyTextValue = _ProductPropertyTextValue.IDRow;
            }

            _Attributes.SelectedValue = inSelectedValue;
            _SelectedProduct = inSelProduct;
        }

        /// <summary>
        /// Creates price according to the selected property value
        /// </summary>
        public CalcPrice Price
        {
            get
            {
                Double _dInitPrice;
                // Price reads the _ProductPropertyRefinement and _ProductPropertyTextValue fields
                // directly rather than the lazy properties, so both must be set from the
                // constructor. For VALUELIST, a null text value throws NullReferenceException.
                switch (_ProductPropertyRefinement.Property.Type)
                {
                    case (int)EnumPropertyType.NUMERIC:
                        _dInitPrice = _ProductPropertyRefinement.InitialCharge;
                        break;
                    case (int)EnumPropertyType.NUMERICINTERVAL:
                        // NUMERICINTERVAL is the only type with a computed amount; NUMERIC and any
                        // unlisted type use InitialCharge as is.
                        _dInitPrice = GetExtraPayForNumericInterval();
                        break;
                    case (int)EnumPropertyType.VALUELIST:
                        _dInitPrice = _ProductPropertyTextValue.ExtraCharge;

                        break;
                    default:
                        _dInitPrice = _ProductPropertyRefinement.InitialCharge;
                        break;
                }

                // The currency and VAT rate come from the selected part's product. The VAT rate is
                // fetched again for CalculatePricesForVat after Value is set.
                CalcPrice _price = new CalcPrice(_BusinessCore, this.SelectedProduct.Product.GetDefaultCurrency(), this.SelectedProduct.Product.GetActiveVatRateForProduct());
                _price.Value = _dInitPrice;
                _price.CalculatePricesForVat(this.SelectedProduct.Product.GetActiveVatRateForProduct());

                return _price;
            }
        }

        private Double GetExtraPayForNumericInterval()
        {
            Double _dPrice = 0;
            Int32 _intervalCount = 0;
            Double _intervalValue = Convert.ToDouble(_Attributes.SelectedValue);
            if (_ProductPropertyRefinement.InitialCharge < 0)
            {
                // Example: InitialCharge -5, NumberFrom 10, IntervalStep 4,
                // IntervalStepExtraCharge 2 and value 19 give 19 - 10 = 9, and 9 / 4 = 2.25 rounds
                // up to 3 steps. The price is -5 + 3 * 2 = 1. If NumberFrom is unset, the result
                // is just InitialCharge.
                _dPrice = _ProductPropertyRefinement.InitialCharge;
                if (_ProductPropertyRefinement.NumberFrom != Int32.MinValue)
                {
                    // A value below NumberFrom throws EPropertyValueOverRange with "FromNumber" as
                    // the message.
                    if (_intervalValue < _ProductPropertyRefinement.NumberFrom)
                        throw new EPropertyValueOverRange("FromNumber");
                    _intervalValue = _intervalValue - _ProductPropertyRefinement.NumberFrom;
                    if (_ProductPropertyRefinement.IntervalStep > 0 && _ProductPropertyRefinement.IntervalStepExtraCharge != Int32.MinValue)
                    {
                        _intervalCount = (Int32)Math.Ceiling(_intervalValue / _ProductPropertyRefinement.IntervalStep);
                        _dPrice = _dPrice + _intervalCount * _ProductPropertyRefinement.IntervalStepExtraCharge;
                    }
                }
            }
            else
            {
                if (_ProductPropertyRefinement.IntervalStep > 0 && _ProductPropertyRefinement.IntervalStepExtraCharge != Int32.MinValue)
                {
                    // Example: value 9, IntervalStep 4 and IntervalStepExtraCharge 2 give 3
                    // started steps and a price of 6. With no positive step, or with an unset
                    // extra charge, the result is 0.
                    _intervalCount = (Int32)Math.Ceiling(_intervalValue / _ProductPropertyRefinement.IntervalStep);
                    _dPrice = _intervalCount * _ProductPropertyRefinement.IntervalStepExtraCharge;
                }
            }
            return _dPrice;
        }

        /// <summary>
        /// Uses the same scheme as the numeric version, measured in ticks: DateFrom plays the role
        /// of NumberFrom, and the selected date is shifted back by DateFrom's ticks before steps
        /// are counted. Convert.ToDateTime turns a null SelectedValue into DateTime.MinValue.
        /// </summary>
        private Double GetExtraPayForDateTimeInterval()
        {
            Double _dPrice = 0;
            int _intervalCount = 0;
            DateTime _intervalValue = Convert.ToDateTime(_Attributes.SelectedValue);
            if (_ProductPropertyRefinement.InitialCharge < 0)
            {
                _dPrice = _ProductPropertyRefinement.InitialCharge;
                // When DateFrom equals DBEngine.DATETIME_NULL_VALUE, the date checks are skipped
                // and only InitialCharge is returned.
                if (_ProductPropertyRefinement.DateFrom != DBEngine.DATETIME_NULL_VALUE)
                {
                    if (_intervalValue < _ProductPropertyRefinement.DateFrom)
                        throw new EPropertyValueOverRange("DateFrom");
                    _intervalValue = _intervalValue.AddTicks(-_ProductPropertyRefinement.DateFrom.Ticks);
                    if (_ProductPropertyRefinement.IntervalStep > 0 && _ProductPropertyRefinement.IntervalStepExtraCharge != Int32.MinValue)
                    {
                        _intervalCount = (Int32)Math.Ceiling(_intervalValue.Ticks / _ProductPropertyRefinement.IntervalStep);
                        _dPrice = _dPrice + _intervalCount * _ProductPropertyRefinement.IntervalStepExtraCharge;
                    }
                }
            }
            else
            {
                if (_ProductPropertyRefinement.IntervalStep > 0 && _ProductPropertyRefinement.IntervalStepExtraCharge != Int32.MinValue)
                {
                    _intervalCount = (Int32)Math.Ceiling(_intervalValue.Ticks / _ProductPropertyRefinement.IntervalStep);
                    _dPrice = _intervalCount * _ProductPropertyRefinement.IntervalStepExtraCharge;
                }
            }
            return _dPrice;
        }

    }

    public class SelectedPropertyValueCollection : BasicCollection
    {
		/// <summary>
		/// Constructs a default instance of the <see cref="SelectedPropertyValueCollection"/> class.
		/// </summary>
        public SelectedPropertyValueCollection(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {}

        /// <summary>
        /// Linear scan that returns the first value whose refinement ID matches, or null if none
        /// does.
        /// </summary>
        public SelectedPropertyValue FindSelectedValue(Int32 IDpropertyRef)
        {
            for (Int32 i = 0; i < Count; i++)
            {
                if (this[i].IDProductPropertyRefinement == IDpropertyRef)
                    return this[i];
            }

            return null;
        }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }

        new public SelectedPropertyValue this[int index]
        {
            get { return ((SelectedPropertyValue)(base.GetObject(index))); }
        }
    }
}
