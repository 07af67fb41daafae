using Quaretix.InShop.BusinessLayer.DynSql;

using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Ceny produktu podle mnostvi
    /// </summary>
    public class ProductAmountPriceList : BaseBusinessObject
    {
        /// <summary>
        /// Attribute values live in this holder; properties read them through CheckAttributes and
        /// write them through SetAttrribute, so changes go through the base class's tracking.
        /// </summary>
        private ProductAmountPriceListAttributes _Attributes = new ProductAmountPriceListAttributes();
        /// <summary>
        /// Cached product object, loaded lazily by the Product getter from IDProduct.
        /// </summary>
        private Product _Product = null;
        /// <summary>
        /// Cached price list object, loaded lazily by the PriceList getter from IDPriceList.
        /// </summary>
        PriceList _PriceList;

        // KONSTRUKTORY /////////////////////////////////////

        /// <summary>
        /// Vytvoří objekt, načítá se jerv pokud se požaduje nějaká převázaná vlastnost
        /// </summary>
		public ProductAmountPriceList(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Vytvoří kinkretni objekt s posunutým ukazatelem
        /// </summary>
        public ProductAmountPriceList(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        /// <summary>
        /// Vytvoří nový objekt podle klíčových objektů (do databáze se uloží v metodě save())
        /// </summary>
        /// <param name="inBusinessCore">Hlavní objekt aplikace</param>
        /// <param name="propertyInfos">Vlastnosti klíčových objektů</param>
        /// <param name="KeyObjects">Klíčové objekty</param>
        public ProductAmountPriceList(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Id. řádku v základním cenovém intervalu
        /// </summary>
        public int IDRow
        {
            get
            {
				// This is the only getter here that skips CheckAttributes, so it returns whatever
				// the holder contains, even before attributes are loaded.
				return _Attributes.IDRow;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
				// Makes sure the attributes are loaded before the value is read.
				this.CheckAttributes("Description");
				return _Attributes.Description;
            }
            set
            {
				// SetAttrribute receives both the old and the new value, so the base class can
				// tell whether the attribute really changed.
				_Attributes.Description = SetAttrribute(_Attributes.Description, value);
            }
        }

        /// <summary>
        /// Minimalni mnozstvi
        /// </summary>
        public double MinimumAmount
        {
            get
            {
                // Prices in this row apply from this amount of product upward.
                CheckAttributes("MinimumAmount");
                return _Attributes.MinimumAmount;
            }
            set
            {
                _Attributes.MinimumAmount = SetAttrribute(_Attributes.MinimumAmount, value);
            }
        }

        /// <summary>
        /// Returns ID of Product
        /// </summary>
        public int IDProduct
        {
            get
            {
				this.CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
        }

        /// <summary>
        /// Returns ID of PriceList
        /// </summary>
        public int IDPriceList
        {
            get
            {
                this.CheckAttributes("IDPriceList");
                return _Attributes.IDPriceList;
            }
        }

        /// <summary>
        /// Vraci objekt produktu
        /// </summary>
        public Product Product
        {
            get
            {
                // Lazy load: GetPropertyValue receives the current cache and the foreign key and
                // returns the object to keep, so later reads can reuse it.
                _Product = (Product)GetPropertyValue("Product", _Product, IDProduct);
                return _Product;
            }
            set
            {
                // Passing null stores int.MinValue as the foreign key, which is the value this
                // code uses for "no reference".
                _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue);
            }
        }

        public PriceList PriceList
        {
            get
            {
                // Same lazy load as Product, keyed by IDPriceList.
                _PriceList = (PriceList)GetPropertyValue("PriceList", _PriceList, IDPriceList);
                return _PriceList;
            }
            set
            {
                // Setting null clears IDPriceList to int.MinValue.
                _PriceList = (PriceList)SetProperty(_PriceList, value, ref _Attributes.IDPriceList, value != null ? value.IDPriceList : int.MinValue);
            }
        }
    }
}
