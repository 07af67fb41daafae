using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Price of one product in one price list and one currency. A price with MinAmount above zero
    /// is a quantity-tier price: it applies from that amount on.
    /// </summary>
    public class Price : BaseBusinessObject
    {
        #region Access Methods

        public int IDPrice
        {
            get { return _Attributes.IDPrice; }
        }

        /// <summary>
        /// Price without VAT; int.MinValue means unset.
        /// </summary>
        [ExchangeAttrs(true)]
        public double Value
        {
            get
            {
                CheckAttributes("Value");
                return _Attributes.Value;
            }
            set { _Attributes.Value = SetAttrribute(_Attributes.Value, value); }
        }

        /// <summary>
        /// Price with VAT; int.MinValue means unset.
        /// </summary>
        [ExchangeAttrs(true)]
        public double ValueWithVat
        {
            get
            {
                CheckAttributes("ValueWithVat");
                return _Attributes.ValueWithVat;
            }
            set { _Attributes.ValueWithVat = SetAttrribute(_Attributes.ValueWithVat, value); }
        }

        [ExchangeAttrs(true)]
        public double MinAmount
        {
            get
            {
                CheckAttributes("MinAmount");
                return _Attributes.MinAmount;
            }
            set { _Attributes.MinAmount = SetAttrribute(_Attributes.MinAmount, value); }
        }

        public int IDCurrency
        {
            get
            {
                CheckAttributes("IDCurrency");
                return _Attributes.IDCurrency;
            }
        }

        public int IDProduct
        {
            get
            {
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
        }

        public int IDPriceList
        {
            get
            {
                CheckAttributes("IDPriceList");
                return _Attributes.IDPriceList;
            }
        }

        [ExchangeAttrs(true)]
        public Currency Currency
        {
            get { return _Currency = (Currency)GetPropertyValue("Currency", _Currency, IDCurrency); }
            set { _Currency = (Currency)SetProperty(_Currency, value, ref _Attributes.IDCurrency, value != null ? value.IDCurrency : int.MinValue); }
        }

        [ExchangeAttrs(true)]
        public PriceList PriceList
        {
            get { return _PriceList = (PriceList)GetPropertyValue("PriceList", _PriceList, IDPriceList); }
            set { _PriceList = (PriceList)SetProperty(_PriceList, value, ref _Attributes.IDPriceList, value != null ? value.IDPriceList : int.MinValue); }
        }

        public Product Product
        {
            get { return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct); }
            internal set { _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue); }
        }

        #endregion

        private PriceAttributes _Attributes = new PriceAttributes();

        private Currency _Currency = null;
        private PriceList _PriceList = null;
        private Product _Product = null;

        #region Constructors

        public Price(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public Price(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public Price(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        public Price(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Base price (no quantity tier) of the product in the price list and currency. When all
        /// three are saved it is loaded by their keys; a missing row is created only when
        /// CreateNewIfNotExists is true, otherwise EdbItmNotExists is thrown. With an unsaved
        /// side a new price is created, or EObjectNotInserted is thrown.
        /// </summary>
        internal Price(BusinessCore inBusinessCore, Product inProduct, Currency inCurrency, PriceList inPriceList, bool CreateNewIfNotExists)
            : this(inBusinessCore, inProduct, inCurrency, inPriceList, int.MinValue, CreateNewIfNotExists)
        { }

        /// <summary>
        /// Price of the product in the price list and currency for the quantity tier MinAmount
        /// (int.MinValue: the base price).
        /// </summary>
        internal Price(BusinessCore inBusinessCore, Product inProduct, Currency inCurrency, PriceList inPriceList, double inMinAmount, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            if (inProduct == null || inCurrency == null || inPriceList == null)
                throw new ENullObject();

            if (inProduct.IDProduct != int.MinValue && inCurrency.IDCurrency != int.MinValue && inPriceList.IDPriceList != int.MinValue)
            {
                string[] PropertyNames;
                object[] ForeignKeys;
                if (inMinAmount == int.MinValue)
                {
                    PropertyNames = new string[] { "intIDProduct", "intIDCurrency", "intIDPriceList" };
                    ForeignKeys = new object[] { inProduct.IDProduct, inCurrency.IDCurrency, inPriceList.IDPriceList };
                }
                else
                {
                    PropertyNames = new string[] { "intIDProduct", "intIDCurrency", "intIDPriceList", "numMinAmount" };
                    ForeignKeys = new object[] { inProduct.IDProduct, inCurrency.IDCurrency, inPriceList.IDPriceList, inMinAmount };
                }
                try
                {
                    LoadByForeignKeys(PropertyNames, ForeignKeys);
                }
                catch (EdbItmNotExists)
                {
                    if (CreateNewIfNotExists)
                        CreateNew(inProduct, inCurrency, inPriceList, inMinAmount);
                    else
                        throw;
                }
            }
            else if (CreateNewIfNotExists)
                CreateNew(inProduct, inCurrency, inPriceList, inMinAmount);
            else
                throw new EObjectNotInserted();
        }

        /// <summary>
        /// Sets the keys directly and marks the object INSERTED, so saving writes a new row; a base
        /// price is stored with MinAmount 0, as FindBasePrice looks for it.
        /// </summary>
        private void CreateNew(Product inProduct, Currency inCurrency, PriceList inPriceList, double inMinAmount)
        {
            _Product = inProduct;
            _Currency = inCurrency;
            _PriceList = inPriceList;

            _Attributes.IDProduct = inProduct.IDProduct;
            _Attributes.IDCurrency = inCurrency.IDCurrency;
            _Attributes.IDPriceList = inPriceList.IDPriceList;
            _Attributes.MinAmount = inMinAmount == int.MinValue ? 0 : inMinAmount;

            _SaveState = EnumSaveState.INSERTED;
        }

        #endregion

        #region Overridden methods for handling attributes

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Catalogue.Prices.Price;
        }

        #endregion
    }
}
