/*
 * Represents one link row between a discount and a product component. The attributes class holds
 * the three integer columns, and Int32.MinValue means a column is unset. The business object
 * exposes those columns to its base persistence class through the Attributes override. Objects
 * come from the base constructors (by primary key, from data or from attributes) or from the
 * internal constructor, which finds or creates the link for a component and discount pair. The
 * Discount and ComponentOfProduct properties resolve related objects from the stored key columns
 * and keep them cached in private fields.
 */
using System;
using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.BusinessLayer
{
    #region Attributes
    /// <summary>
    /// attributes for table Discount
    /// </summary>
    [Serializable()]
    public class ComponentOfProductInDiscountAttributes : BaseAttributes
    {
        /// <summary>
        /// The row id IDRow is the primary key, so the base class reads and writes it only through
        /// this override and GetPrimaryKey below.
        /// </summary>
        public override void SetPrimaryKey(Int32 Value)
        {
            IDRow = Value;
        }

        public override int GetPrimaryKey()
        {
            return IDRow;
        }


        //******************************************
        // IDRow Int (4)
        //******************************************
        public System.Int32 IDRow = System.Int32.MinValue;

        //******************************************
        // IDDiscount Int (4)
        //******************************************
        public System.Int32 IDDiscount = System.Int32.MinValue;

        //******************************************
        // IDComponentOfProduct Int (4)
        //******************************************
        public System.Int32 IDComponentOfProduct = System.Int32.MinValue;
    }
    #endregion

    /// <summary>
    /// All column values live in _Attributes, which the base class reaches through the Attributes
    /// override.
    /// </summary>
    public class ComponentOfProductInDiscount : BaseBusinessObject
    {
        #region Ctors
        public ComponentOfProductInDiscount(BusinessCore inBusinessCore, Int32 PrimaryKey)
            : base(inBusinessCore,PrimaryKey)
        {
        }

        public ComponentOfProductInDiscount(BusinessCore inBusinessCore, ObjectData Data, String Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        public ComponentOfProductInDiscount(BusinessCore inBusinessCore, ObjectAttributes attributes)
            : base(inBusinessCore, attributes)
        {
        }

        public ComponentOfProductInDiscount(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        {
        }


        /// <summary>
        /// Finds the link for this pair, or creates one. It throws when either argument is null.
        /// When both keys are set, the lookup is by foreign keys, and a missing row leads to a new
        /// row only if CreateNewIfNotExists is set, otherwise the not-found error is rethrown. When
        /// either key is unset, no lookup is possible, so the constructor creates a row or throws
        /// EObjectNotInserted.
        /// </summary>
        internal ComponentOfProductInDiscount(BusinessCore inBusinessCore, ComponentOfProduct inComponentOfProduct, Discount inDiscount, Boolean CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // Both arguments are checked before either PrimaryKey is read, so a null pair fails
            // with ENullObject and not a null reference.
            if ((inComponentOfProduct == null) || (inDiscount == null))
                throw new Misc.Exceptions.ENullObject();

            // A lookup by foreign keys needs both parent keys; Int32.MinValue on either parent
            // means that parent has no row yet.
            if ((inComponentOfProduct.PrimaryKey != Int32.MinValue) && (inDiscount.PrimaryKey != Int32.MinValue))
            {
                // The names and values are matched by position, so the discount key comes first in
                // both arrays; reordering one array without the other would pair keys with the
                // wrong columns.
                String[] propName = { "intIDDiscount", "intIDComponentOfProduct" };
                Object[] keyValue = { inDiscount.PrimaryKey, inComponentOfProduct.PrimaryKey };
                try
                {
                    LoadByForeignKeys(propName, keyValue);
                }
                catch (Misc.Exceptions.EdbItmNotExists)
                {
                    // Only the not-found exception is caught here; any other failure from
                    // LoadByForeignKeys passes to the caller.
                    if (CreateNewIfNotExists)
                        CreateNew(inComponentOfProduct, inDiscount);
                    else throw;
                }
            } 
            else
                if (CreateNewIfNotExists)
                    CreateNew(inComponentOfProduct, inDiscount);
                else
                    throw new Misc.Exceptions.EObjectNotInserted();
        }

        /// <summary>
        /// Caches both parent objects so the property getters can return them without a load.
        /// Copies their current primary keys, which are Int32.MinValue for parents without a row.
        /// Marks the link INSERTED; it writes nothing itself.
        /// </summary>
        private void CreateNew(ComponentOfProduct inComponentOfProduct, Discount inDiscount)
        {
            _Discount = inDiscount;
            _ComponentOfProduct = inComponentOfProduct;
            _Attributes.IDDiscount = inDiscount.PrimaryKey;
            _Attributes.IDComponentOfProduct = inComponentOfProduct.PrimaryKey;
            _SaveState = EnumSaveState.INSERTED;
        }
        #endregion

        #region Properties
        /// <summary>
        /// C# runs field initializers before the base constructor, so Attributes never returns
        /// null, even while a base constructor is running.
        /// </summary>
        private ComponentOfProductInDiscountAttributes _Attributes = new ComponentOfProductInDiscountAttributes();

        protected override BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }
        /// <summary>
        /// Unlike the two key properties below, IDRow is returned without a CheckAttributes call.
        /// </summary>
        public System.Int32 IDRow
        {
            get
            {
                return _Attributes.IDRow;
            }
        }
        public System.Int32 IDDiscount
        {
            get
            {
                CheckAttributes("IDDiscount");
                return _Attributes.IDDiscount;
            }
        }
        public System.Int32 IDComponentOfProduct
        {
            get
            {
                CheckAttributes("IDComponentOfProduct");
                return _Attributes.IDComponentOfProduct;
            }
        }
        private Discount _Discount = null;
        public Discount Discount
        {
            get
            {
                // The base helper receives the cached object and the key column, and its result is
                // stored back in _Discount so later reads can reuse it.
                return _Discount = (Discount)GetPropertyValue("Discount", _Discount, IDDiscount);
            }
            set
            {
                // SetProperty writes the new key into the attribute column through the ref
                // argument, and it returns the object to cache; a null value stores Int32.MinValue
                // as the key.
                _Discount =  (Discount)SetProperty(_Discount, value, ref _Attributes.IDDiscount, (value!=null?value.IDDiscount:Int32.MinValue));
            }
        }

        private ComponentOfProduct _ComponentOfProduct = null;
        public ComponentOfProduct ComponentOfProduct
        {
            get
            {
                return _ComponentOfProduct = (ComponentOfProduct)GetPropertyValue("ComponentOfProduct", _ComponentOfProduct, IDComponentOfProduct);
            }
            set
            {
                _ComponentOfProduct = (ComponentOfProduct)SetProperty(_ComponentOfProduct, value, ref _Attributes.IDComponentOfProduct, (value != null ? value.IDComponentOfProduct : Int32.MinValue));
            }
        }
       
        #endregion
    }
}
