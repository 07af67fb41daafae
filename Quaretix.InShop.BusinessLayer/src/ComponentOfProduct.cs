/*
 * Links a component product to an assembly product and stores the pricing settings for that link
 * in one ComponentOfProductAttributes instance. The Attributes override hands that same instance
 * to BaseBusinessObject. Most getters call CheckAttributes with their property name before reading
 * a field, and each setter stores whatever SetAttrribute returns for the old and new value.
 * Product and ProductAssembly cache the related Product objects and keep the matching ID fields in
 * step through SetProperty, with int.MinValue meaning no product. The internal constructor either
 * loads the row by both product IDs or builds a new INSERTED link, and SupportDiscount decides
 * whether a given discount scope applies to this component.
 */
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Modules.PriceModule;

namespace Quaretix.InShop.BusinessLayer
{
    public class ComponentOfProduct : BaseBusinessObject
    {
        /// <summary>
        /// This is the only store of the component's data, and Attributes returns this exact
        /// instance, so the base class and these properties work on shared fields.
        /// </summary>
        private ComponentOfProductAttributes _Attributes = new ComponentOfProductAttributes();


        /// <summary>
        /// Unlike the other getters this one reads the key without calling CheckAttributes first.
        /// </summary>
        public int IDComponentOfProduct
        {
            get
            {
                return _Attributes.IDComponentOfProduct;
            }
        }

        [ExchangeAttrs(true)]
        public double Price
        {
            get
            {
                // Each getter follows this order: CheckAttributes with the property's name first,
                // then the field read, so the base class can act before a value is returned.
                CheckAttributes("Price");

                return _Attributes.Price;

            }
            set
            {
                // Whatever SetAttrribute returns for the current and the new value is what gets
                // stored; the setter never writes the field directly.
                _Attributes.Price = SetAttrribute(_Attributes.Price, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool IncludeInWeightCalculation
        {
            get
            {
                CheckAttributes("IncludeInWeightCalculation");

                return _Attributes.IncludeInWeightCalculation;

            }
            set
            {
                _Attributes.IncludeInWeightCalculation = SetAttrribute(_Attributes.IncludeInWeightCalculation, value);
            }
        }

        [ExchangeAttrs(true)]
        public short ComponentDiscountApplyWay
        {
            get
            {
                CheckAttributes("ComponentDiscountApplyWay");

                return _Attributes.ComponentDiscountApplyWay;

            }
            set
            {
                _Attributes.ComponentDiscountApplyWay = SetAttrribute(_Attributes.ComponentDiscountApplyWay, value);
            }
        }

        [ExchangeAttrs(true)]
        public short PriceRounding
        {
            get
            {
                CheckAttributes("PriceRounding");

                return _Attributes.PriceRounding;

            }
            set
            {
                _Attributes.PriceRounding = SetAttrribute(_Attributes.PriceRounding, value);
            }

        }

        [ExchangeAttrs(true)]
        public bool GroupPart
        {
            get
            {
                CheckAttributes("GroupPart");

                return _Attributes.GroupPart;

            }
            set
            {
                _Attributes.GroupPart = SetAttrribute(_Attributes.GroupPart, value);
            }
        }

        [ExchangeAttrs(true)]
        public double Amount
        {
            get
            {
                CheckAttributes("Amount");

                return _Attributes.Amount;

            }
            set
            {
                _Attributes.Amount = SetAttrribute(_Attributes.Amount, value);
            }

        }

        [ExchangeAttrs(true)]
        public double PriceWithVAT
        {
            get
            {
                CheckAttributes("PriceWithVat");

                return _Attributes.PriceWithVAT;

            }
            set
            {
                _Attributes.PriceWithVAT = SetAttrribute(_Attributes.PriceWithVAT, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool UseGivenPrice
        {
            get
            {
                CheckAttributes("UseGivenPrice");

                return _Attributes.UseGivenPrice;

            }
            set
            {
                _Attributes.UseGivenPrice = SetAttrribute(_Attributes.UseGivenPrice, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool UseAssemblyPriceList
        {
            get
            {
                CheckAttributes("UseAssemblyPriceList");

                return _Attributes.UseAssemblyPriceList;

            }
            set
            {
                _Attributes.UseAssemblyPriceList = SetAttrribute(_Attributes.UseAssemblyPriceList, value);
            }
        }

        [ExchangeAttrs(true)]
        public bool ShowInComponentList
        {
            get
            {
                CheckAttributes("ShowInComponentList");

                return _Attributes.ShowInComponentList;

            }
            set
            {
                _Attributes.ShowInComponentList = SetAttrribute(_Attributes.ShowInComponentList, value);
            }
        }


        public int IDProductAssembly
        {
            get
            {
                CheckAttributes("IDProductAssembly");

                return _Attributes.IDProductAssembly;

            }
            // The setter is protected, so only this class and its subclasses can assign the
            // assembly key. The ProductAssembly setter normally changes it through a ref instead.
            protected set
            {
                _Attributes.IDProductAssembly = SetAttrribute(_Attributes.IDProductAssembly, value);
            }
        }

        /// <summary>
        /// There is no setter. The ID changes only through the Product setter, which passes
        /// _Attributes.IDProduct by ref.
        /// </summary>
        public int IDProduct
        {
            get
            {
                CheckAttributes("IDProduct");

                return _Attributes.IDProduct;
            }
        }

        #region Properties - cached BaseBusinessObjects
        private Product _Product;
        [ExchangeAttrs(true)]
        public Product Product
        {
            // Passes the cached object and the current IDProduct to GetPropertyValue and writes
            // the result back into the cache, so later reads reuse it.
            get { return _Product = (Product)GetPropertyValue("Product", _Product, this.IDProduct); }
            // A null product passes int.MinValue as the new key. That is the same "no ID" marker
            // the internal constructor tests before it looks anything up.
            set { _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, (value != null ? value.IDProduct : int.MinValue)); }
        }


        private Product _ProductAssembly;
        public Product ProductAssembly
        {
            // Same caching pattern as Product, but keyed by IDProductAssembly.
            get { return _ProductAssembly = (Product)GetPropertyValue("ProductAssembly", _ProductAssembly, this.IDProductAssembly); }
            // The assembly key is taken from the new object's IDProduct, because an assembly is
            // itself a Product.
            set { _ProductAssembly = (Product)SetProperty(_ProductAssembly, value, ref _Attributes.IDProductAssembly, (value != null ? value.IDProduct : int.MinValue)); }
        }
        #endregion

        /// <summary>
        /// Default is 0 and the other members follow implicitly as 1 and 2.
        /// </summary>
        public enum EnumComponentRounding
        {
            Default = 0,
            UnitRounding,    //zaokrhouleje jednotkovou cenu
            AmountRounding    //zaokrhouleje cenu za vybrané množství komponenety
        }

        /// <summary>
        /// Requests for ALL or ONLYCOMPONENT always return true. A COMPONENTPRODUCT or GROUPPRODUCT
        /// request is true only when the stored short is ALL (3) or that same scope. For example, a
        /// stored value of 2 gives false for COMPONENTPRODUCT and true for GROUPPRODUCT. Any value
        /// outside the enum falls to default and returns false.
        /// </summary>
        public bool SupportDiscount(EnumComponentDiscountApplyWay discountApllyWay)
        {
            switch (discountApllyWay)
            {
                case EnumComponentDiscountApplyWay.ALL:
                    return true;
                case EnumComponentDiscountApplyWay.COMPONENTPRODUCT:
                    return ((ComponentDiscountApplyWay == (short)EnumComponentDiscountApplyWay.ALL) || (ComponentDiscountApplyWay == (short)EnumComponentDiscountApplyWay.COMPONENTPRODUCT));
                case EnumComponentDiscountApplyWay.GROUPPRODUCT:
                    return ((ComponentDiscountApplyWay == (short)EnumComponentDiscountApplyWay.ALL) || (ComponentDiscountApplyWay == (short)EnumComponentDiscountApplyWay.GROUPPRODUCT));
                case EnumComponentDiscountApplyWay.ONLYCOMPONENT:
                    return true;
                default:
                    return false;
            }
        }

        private ComponentOfProductInDiscountCollection _ComponentOfProductInDiscounts;
        public ComponentOfProductInDiscountCollection ComponentOfProductInDiscounts
        {
            get
            {
                // The collection is created on first access with this object as owner and then
                // reused, so every caller shares one instance.
                if (_ComponentOfProductInDiscounts == null)
                    _ComponentOfProductInDiscounts = new ComponentOfProductInDiscountCollection(_BusinessCore, "ComponentOfProductInDiscounts", this);

                return _ComponentOfProductInDiscounts;
            }
        }

        public ComponentOfProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public ComponentOfProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public ComponentOfProduct(BusinessCore inBusinessCore, ObjectAttributes attributes)
            : base(inBusinessCore, attributes)
        { }

        public ComponentOfProduct(BusinessCore inBusinessCore,
            System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        public ComponentOfProduct(BusinessCore inBusinessCore,
            System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Throws ENullObject if either product is null. When both products have real IDs, it looks
        /// up the existing link by both foreign keys. If no row exists, it creates a new link only
        /// when CreateNewIfNotExists is set; otherwise the EdbItmNotExists is caught and the
        /// constructor returns without loading or creating anything. When either ID is int.MinValue
        /// no lookup is possible, so it must either create a new link or throw EObjectNotInserted.
        /// </summary>
        internal ComponentOfProduct(BusinessCore inBusinessCore, Product inProduct, Product inProductAssembly, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            if (inProduct == null || inProductAssembly == null) throw new ENullObject();

            if (inProduct.IDProduct != int.MinValue && inProductAssembly.IDProduct != int.MinValue)
            {
                // The names and values are matched by position: assembly first, product second.
                // Reordering only one of these arrays would pair a key with the wrong column.
                string[] fNames = new string[] { "intIDProductAssembly", "intIDProduct" };
                object[] fValues = new object[] { inProductAssembly.IDProduct, inProduct.IDProduct };
                try
                {
                    LoadByForeignKeys(fNames, fValues);
                }
                catch (EdbItmNotExists)
                {
                    if (CreateNewIfNotExists) CreateNew(inProduct, inProductAssembly);
                }

            }
            else
            {
                if (CreateNewIfNotExists)
                    CreateNew(inProduct, inProductAssembly);
                else
                    throw new EObjectNotInserted();
            }
        }

        /// <summary>
        /// Fills the caches and ID fields directly, bypassing SetProperty and SetAttrribute. An
        /// unsaved product therefore leaves int.MinValue in its ID field.
        /// </summary>
        private void CreateNew(Product inProduct, Product inProductAssembly)
        {
            _ProductAssembly = inProductAssembly;
            _Product = inProduct;

            _Attributes.IDProductAssembly = inProductAssembly.IDProduct;
            _Attributes.IDProduct = _Product.IDProduct;

            // Marks the object with EnumSaveState.INSERTED through the base class's _SaveState
            // field.
            _SaveState = EnumSaveState.INSERTED;
        }

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }
    }
}
