/*
 * A business object linking one product to another with a numeric significance code, kept in a
 * CoupledProductAttributes record that the base class reaches through the Attributes override.
 * Subclasses differ only in the significance they pass to the constructors. The internal
 * constructor looks for an existing link by coupled product ID, product ID and significance, and
 * falls back to CreateNew, which fills the record in memory and marks it INSERTED. The Product and
 * BandedProduct properties keep the referenced Product objects and their IDs side by side. Only a
 * link still in the INSERTED state lets ChangeBandedProduct retarget it.
 */
using Quaretix.InShop.MicroCore;
using System.Reflection;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.BusinessLayer
{
    public class CoupledProduct : BaseBusinessObject
    {
        /// <summary>
        /// The numeric values are what is stored in Significance and used as a lookup key, so
        /// changing one changes which stored links a subclass finds.
        /// </summary>
        public enum EnumCoupledSignficance
        {
            BANDED = 1,
            RECOMMENDED = 3,
            SPECIALLYRECOMMENDED = 4,
            ALTERNATIVE = 5,
            GROUPED = 6,
            AUTOGROUPED = 7,
        }
        
        Product _Product;
        Product _CoupledProduct;
        /// <summary>
        /// Built once, on first read of SelectedBandedProduct, from the BandedProduct value at that
        /// moment, and reused afterwards.
        /// </summary>
        private SelectedProduct _SelectedBandedProduct = null;
        /// <summary>
        /// Holds the raw column values (IDs, Significance, Ordering), which the base class sees
        /// through the Attributes override.
        /// </summary>
        private CoupledProductAttributes _Attributes = new CoupledProductAttributes();


        public SelectedProduct SelectedBandedProduct
        {
            get
            {
                if (_SelectedBandedProduct == null)
                    _SelectedBandedProduct = new SelectedProduct(_BusinessCore, BandedProduct);
                return _SelectedBandedProduct;
            }
        }


        /// <summary>
        /// Each getter calls CheckAttributes with its property name before reading _Attributes;
        /// each setter stores whatever SetAttrribute returns for the old and new value.
        /// </summary>
        public short Significance
        {
            get
            {
                CheckAttributes("Significance");
                return _Attributes.Significance;
            }
            set { _Attributes.Significance = SetAttrribute(_Attributes.Significance, value); }
        }
        public int IDProduct 
        { 
            get 
            { 
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            } 
        }
        public int IDCoupledProduct 
        { 
            get 
            {
                CheckAttributes("IDCoupledProduct");
                return _Attributes.IDCoupledProduct;
            }
        }
        public short Ordering
        {
            get
            {
                CheckAttributes("Ordering");
                return _Attributes.Ordering;
            }
            set { _Attributes.Ordering = SetAttrribute(_Attributes.Ordering, value); }
        }
        
        public Product Product
        {
            get
            {
                // The result is written back to _Product, so the next call passes the object
                // obtained here along with IDProduct.
                return (_Product = (Product)GetPropertyValue("Product", _Product, IDProduct));
            }
            internal set
            {
                // IDProduct is passed by ref so it is set together with the object; a null product
                // maps to int.MinValue, the same value the constructor treats as an unsaved
                // product.
                _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue);
            }
        }
        
        public Product BandedProduct
        {
            get
            {
                return (_CoupledProduct = (Product)GetPropertyValue("BandedProduct", _CoupledProduct, IDCoupledProduct));
            }
            internal set
            {
                _CoupledProduct = (Product)SetProperty(_CoupledProduct, value, ref _Attributes.IDCoupledProduct, value != null ? value.IDProduct : int.MinValue);
            }
        }


        public bool ChangeBandedProduct(Product value)
        {
            // Retargeting is allowed only for a link not yet saved, such as one made by CreateNew;
            // in any other state nothing changes and false is returned.
            if (SaveState == EnumSaveState.INSERTED)
            {
                BandedProduct = value;
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        /// <param name="PrimaryKey">Primární klíč</param>
        public CoupledProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public CoupledProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Konstruktor zabudovaný do BO. Je používán při zakládání objektu automatickým mechanismem.
        /// Neměl by být vůbec používán ručně.
        /// </summary>
        /// <param name="inBusinessCore"></param>
        public CoupledProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }
        
        
        public CoupledProduct(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos,
            BaseBusinessObject[] KeyObjects, EnumCoupledSignficance CoupledSignificance)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
            // Written straight into _Attributes after the base constructor has run, without going
            // through the Significance setter.
            _Attributes.Significance = (short)CoupledSignificance;
        }
        
        
        internal CoupledProduct(BusinessCore inBusinessCore, Product inProduct, Product inCoupledProduct, bool CreateNewIfNotExists, short CoupledSignificance)
            : base(inBusinessCore)
        {
            // Both ends of the link are required even when CreateNewIfNotExists is false.
            if ((inProduct == null)||(inCoupledProduct == null)) throw new Misc.Exceptions.ENullObject();
            
            // Lookup needs both products to have real IDs; if either still holds int.MinValue, a
            // new link is created when allowed, otherwise EObjectNotInserted is thrown.
            if ((inProduct.IDProduct != int.MinValue)&&(inCoupledProduct.IDProduct != int.MinValue))
            {
                // Names and values pair by position: for product 10, coupled product 20 and
                // ALTERNATIVE, the search is intIDCoupledProduct=20, intIDProduct=10,
                // intSignificance=5.
                string[] Names = new string[] { "intIDCoupledProduct", "intIDProduct", "intSignificance" };
                object[] Objs = new object[] { inCoupledProduct.IDProduct, inProduct.IDProduct, CoupledSignificance};

                try
                {
                    LoadByForeignKeys(Names, Objs);
                }
                catch (Misc.Exceptions.EdbItmNotExists)
                {
                    // When the link is missing and creation is not allowed, the exception is
                    // swallowed and the object is left as the base constructor built it.
                    if (CreateNewIfNotExists) CreateNew(inProduct, inCoupledProduct, CoupledSignificance);
                }
            }
            else
                if (CreateNewIfNotExists) CreateNew(inProduct, inCoupledProduct, CoupledSignificance);
                else
                    throw new Misc.Exceptions.EObjectNotInserted();
        }
        
        /// <summary>
        /// Fields are set directly rather than through the property setters, and the INSERTED state
        /// is what later lets ChangeBandedProduct succeed.
        /// </summary>
        private void CreateNew(Product inProduct, Product inCoupledProduct, short CoupledSignificance)
        {
            _Attributes.Significance = CoupledSignificance;
            _CoupledProduct = inCoupledProduct;
            _Product = inProduct;
            
            _Attributes.IDCoupledProduct = inCoupledProduct.IDProduct;
            _Attributes.IDProduct = _Product.IDProduct;
            
            _SaveState = EnumSaveState.INSERTED;
        }
        
        
        
        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
    }
}
