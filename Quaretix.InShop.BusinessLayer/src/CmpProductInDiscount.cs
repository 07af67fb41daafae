/*
 * Links one product to one discount as a business object whose attributes hold a row key and the
 * two foreign keys. The related Product and Discount objects are cached in fields beside their
 * keys, and the property setters keep each key and its cache in step. The constructor that takes a
 * product and a discount either loads the existing link by its foreign keys or, when allowed,
 * prepares a new unsaved link through CreateNew.
 */
using System;
using System.Reflection;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
	[Serializable()]
	public class ProductInDiscountAttributes: Quaretix.InShop.MicroCore.BaseAttributes
	{
		/// <summary>
		/// int.MinValue marks a key that is not set; the linking constructor uses the same marker
		/// on the product and discount primary keys to recognise unsaved objects.
		/// </summary>
		public int IDRow = int.MinValue;
		public int IDDiscount = int.MinValue;
		public int IDProduct = int.MinValue;
		
		public override int  GetPrimaryKey()
		{
			return this.IDRow;
		}

		public override void SetPrimaryKey(int Value)
		{
			this.IDRow = Value;
		}
	}

	/// <summary>
    /// Produkt zarazeny do slevy.
    /// </summary>
    public class ProductInDiscount : BaseBusinessObject
    {
        public int IDDiscount
		{
			get
			{
				this.CheckAttributes("IDDiscount");
				return this._Attributes.IDDiscount;
            }
		}
		public int IDProduct
		{
			get
			{
				this.CheckAttributes("IDProduct");
				return this._Attributes.IDProduct;
			}
		}

        public Product Product
        {
            get
            {
                // The cached instance and the key are passed to GetPropertyValue, and its result
                // is stored back into _Product so later reads reuse it.
                return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct);
            }
            internal set
            {
                // The attribute key is passed by reference so it is updated together with the
                // cached object; assigning null sets the key to int.MinValue.
                _Product = (Product)SetProperty(_Product, value, ref this._Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue);
            }
        }

		public Discount Discount
		{
			get
			{
				return _Discount = (Discount)GetPropertyValue("Discount", _Discount, IDDiscount);
			}
			internal set
			{
				_Discount = (Discount)SetProperty(_Discount, value, ref this._Attributes.IDDiscount, value != null ? value.IDDiscount : int.MinValue);
            }
		}
		
		private ProductInDiscountAttributes _Attributes = new ProductInDiscountAttributes();
        private Product _Product = null;

	    private Discount _Discount = null;
        
        public ProductInDiscount(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { 
        }

        //konstruktor pro private metodu PrepareNewInstance()
        public ProductInDiscount(BusinessCore inBusinessCore, MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        /// <summary>
        /// Konstruktor instance nad kolekci.
        /// </summary>
        public ProductInDiscount(BusinessCore inBusinessCore, MicroCore.ObjectAttributes objAttrs)
            : base(inBusinessCore, objAttrs)
        {
        }
        
        //konstruktor pro funkci LoadByUndestroyableKey
        public ProductInDiscount(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { 
        }
        
        //konstruktor pro funkci LoadByUndestroyableKey
        public ProductInDiscount(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { 
        }
        
        public ProductInDiscount(BusinessCore inBusinessCore, Product inProduct, Discount inDiscount, bool CreateNewIfNotExists)
            :base(inBusinessCore)
        {
            if (inProduct == null || inDiscount == null) throw new Quaretix.InShop.Misc.Exceptions.ENullObject();
            // A pair can be looked up in storage only when both objects already have primary keys;
            // otherwise there is no row to load.
            if (inProduct.PrimaryKey != int.MinValue && inDiscount.PrimaryKey != int.MinValue)
            {
                // Column names and key values are matched by position, so both arrays must keep
                // the discount-then-product order.
                string[] strKeys = { "intIDDiscount", "intIDProduct" };
                object[] obKeys = { inDiscount.PrimaryKey, inProduct.PrimaryKey };
                try
                {
                    LoadByForeignKeys(strKeys, obKeys);
                }
                catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
                {
                    // A missing row is rethrown without CreateNewIfNotExists.
                    if (CreateNewIfNotExists)
                        CreateNew(inProduct, inDiscount);
                    else throw;
                }
            }
            else
            {
                // When the product or the discount is unsaved, the link is either built new or
                // refused with EObjectNotInserted.
                if (CreateNewIfNotExists)
                    CreateNew(inProduct, inDiscount);
                else throw new Quaretix.InShop.Misc.Exceptions.EObjectNotInserted();
            }
        }

        /// <summary>
        /// Fills the caches and foreign keys from the given objects and marks the state INSERTED,
        /// without touching storage. A key copied from an unsaved object stays int.MinValue.
        /// </summary>
        private void CreateNew(Product inProduct, Discount inDiscount)
        {
            _Discount = inDiscount;
            _Product = inProduct;
            _Attributes.IDDiscount = inDiscount.PrimaryKey;
            _Attributes.IDProduct = inProduct.PrimaryKey;
            _SaveState = EnumSaveState.INSERTED;
        }

		protected override MicroCore.BaseAttributes Attributes
		{
			get { return this._Attributes; }
		}
	}
}
