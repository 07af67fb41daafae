/*
 * Stores one product's feed data, namely a catalogue number, a not-in-store flag, a stock amount,
 * a delivery time and three numeric fields, as a business object keyed by the product id.
 * FeedProductAttributtes is the plain field store. FeedProduct wraps one instance of it: getters
 * read its fields and setters assign whatever SetAttrribute returns for the old and new value.
 * Unset numbers start at their type's MinValue and the catalogue number at an empty string.
 * FeedProductCollection only forwards its constructor arguments to BasicCollection.
 */
#region Using

using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

using Quaretix.InShop.BusinessLayer;

#endregion

namespace Quaretix.InShop.BusinessLayer
{
    #region Attributes

    /// <summary>
    /// attributes for table Feed
    /// </summary>
    [Serializable()]
    public class FeedProductAttributtes : BaseAttributes
    {
        /// <summary>
        /// The product id is the primary key of a feed row, so there is at most one feed record per
        /// product.
        /// </summary>
        public override int GetPrimaryKey()
        {
            // The key and the IDProduct field are the same storage, so reading the primary key
            // returns exactly what the IDProduct property shows.
            return IDProduct;
        }

        public override void SetPrimaryKey(int Value)
        {
            // Setting the primary key overwrites IDProduct directly, with no separate key field to
            // keep in step.
            IDProduct = Value;
        }

        //********************************************
        // IDProduct Int (4)
        //******************************************/// <summary>
        /// IDProduct
        /// </summary>
        public System.Int32 IDProduct = System.Int32.MinValue;

        //********************************************
        // CatalogueNumber NVarChar (64)
        //******************************************/// <summary>
        /// CatalogueNumber
        /// </summary>
        public System.String CatalogueNumber = System.String.Empty;

        //********************************************
        // NotInStore Bit (1)
        //******************************************/// <summary>
        /// NotInStore
        /// </summary>
        public System.Boolean NotInStore = false;

        //********************************************
        // DeliveryTime Int (4)
        //******************************************/// <summary>
        /// DeliveryTime
        /// </summary>
        public System.Int32 DeliveryTime = System.Int32.MinValue;

        //********************************************
        // AmountInStore Float (8)
        //******************************************/// <summary>
        /// AmountInStore
        /// </summary>
        public System.Double AmountInStore = System.Double.MinValue;

        //********************************************
        // Number1 Float (8)
        //******************************************/// <summary>
        /// Number1
        /// </summary>
        public System.Double Number1 = System.Double.MinValue;

        //********************************************
        // Number2 Float (8)
        //******************************************/// <summary>
        /// Number2
        /// </summary>
        public System.Double Number2 = System.Double.MinValue;

        //********************************************
        // Number3 Float (8)
        //******************************************/// <summary>
        /// Number3
        /// </summary>
        public System.Double Number3 = System.Double.MinValue;
    }

    #endregion // Attributes

    #region Object
    /// <summary>
    /// Business object for a product's feed row. Each getter calls CheckAttributes first, so the
    /// attributes are in place before the field is read.
    /// </summary>
    public class FeedProduct : BaseBusinessObject
    {
        #region Ctors
        /// <summary>
        /// The key passed here is a product id, because the attributes report IDProduct as their
        /// primary key; for example, 42 addresses the feed row of product 42.
        /// </summary>
        public FeedProduct(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// Passes the ObjectData and property name straight to the base and adds no setup of its
        /// own.
        /// </summary>
        public FeedProduct(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }
        #endregion // Ctors

        #region Properties
        protected override BaseAttributes Attributes
        {
            get
            {
                // Returns the same instance the typed properties use, so base-class logic and the
                // properties see one set of values.
                return _Attributes;
            }
        }


        /// <summary>
        /// Creates the attributes only when they are null. The field initializer normally has them
        /// already created.
        /// </summary>
        protected override void CreateAttributes()
        {
            // The null check means a call after construction keeps the loaded or assigned values
            // instead of replacing them with fresh defaults.
            if (null == _Attributes)
                _Attributes = new FeedProductAttributtes();
        }

        // Implementation

        public System.String CatalogueNumber
        {
            get
            {
                CheckAttributes("CatalogueNumber");
                return _Attributes.CatalogueNumber;
            }
            set
            {
                // The stored value is SetAttrribute's return, not value itself, so the field ends
                // up holding whatever that method gives back for the old and new strings.
                _Attributes.CatalogueNumber = SetAttrribute(_Attributes.CatalogueNumber, value);
            }
        }

        public System.Double Number1
        {
            get
            {
                CheckAttributes("Number1");
                // A Number field that was never set or loaded reads as Double.MinValue, not 0, so
                // a caller comparing with 0 will see a large negative value.
                return _Attributes.Number1;
            }
            set
            {
                _Attributes.Number1 = SetAttrribute(_Attributes.Number1, value);
            }
        }

        public System.Double Number2
        {
            get
            {
                CheckAttributes("Number2");
                return _Attributes.Number2;
            }
            set
            {
                _Attributes.Number2 = SetAttrribute(_Attributes.Number2, value);
            }
        }

        public System.Double Number3
        {
            get
            {
                CheckAttributes("Number3");
                return _Attributes.Number3;
            }
            set
            {
                _Attributes.Number3 = SetAttrribute(_Attributes.Number3, value);
            }
        }

        public System.Double AmountInStore
        {
            get
            {
                // Held as a Double, so fractional stock amounts such as 2.5 are kept; unset reads
                // as Double.MinValue.
                CheckAttributes("AmountInStore");
                return _Attributes.AmountInStore;
            }
            set
            {
                _Attributes.AmountInStore = SetAttrribute(_Attributes.AmountInStore, value);
            }
        }

        public System.Int32 DeliveryTime
        {
            get
            {
                CheckAttributes("DeliveryTime");
                // An unset delivery time reads as Int32.MinValue.
                return _Attributes.DeliveryTime;
            }
            set
            {
                _Attributes.DeliveryTime = SetAttrribute(_Attributes.DeliveryTime, value);
            }
        }

        public System.Int32 IDProduct
        {
            get
            {
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
            set
            {
                // Writing IDProduct also changes the primary key, since both use the same
                // attribute field.
                _Attributes.IDProduct = SetAttrribute(_Attributes.IDProduct, value);
            }
        }

        public System.Boolean NotInStore
        {
            get
            {
                CheckAttributes("NotInStore");
                // Defaults to false, so an object whose value was never set or loaded reads as not
                // flagged.
                return _Attributes.NotInStore;
            }
            set
            {
                _Attributes.NotInStore = SetAttrribute(_Attributes.NotInStore, value);
            }
        }

        #endregion // Proprties

        #region Locals
        /// <summary>
        /// C# runs field initializers before the base constructor, so this instance already exists
        /// when the base constructor runs; CreateAttributes then finds it non-null and leaves it
        /// alone.
        /// </summary>
        private FeedProductAttributtes _Attributes = new FeedProductAttributtes();

        #endregion

    }
    #endregion // BusinessObject

    #region Collection
    /// <summary>
    /// Collection of FeedProduct objects. It adds nothing to BasicCollection beyond its
    /// constructors.
    /// </summary>
    public class FeedProductCollection : BasicCollection
    {
        /// <summary>
        /// Passes the core and the collection name to the base.
        /// </summary>
        public FeedProductCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName) { }

        /// <summary>
        /// Same as the two-argument form but also hands an owning Level to the base.
        /// </summary>
        public FeedProductCollection(BusinessCore inpBussinessCore, string inpName, Level Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        /// <summary>
        /// Builds the collection from an existing parent collection through the base constructor.
        /// </summary>
        public FeedProductCollection(BasicCollection inParentCollection)
            : base(inParentCollection) { }
    }
    #endregion // Collection
}
