/*
 * Groups several business-layer types. ComponentInComponentGroup is a link row between a Product
 * and a ComponentGroup; it is loaded by both foreign keys or created as new when the caller allows
 * it. AccountGroupCollection finds a price account group by its discount. WeightIntervalCollection
 * loads its intervals ordered by minimum and finds the interval that contains an amount. TreeItem
 * and Tree present a BasicCollection as a tree: each node keeps the shared collection, its own
 * object, the collection indexes of its children and child nodes built on demand.
 */
using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
using Quaretix.InShop.MicroCore.Orders;
using BridgeBase = Quaretix.InShop.MicroCore.Catalogue.Products.Components.ComponentInComponentAttributes;

namespace Quaretix.InShop.BusinessLayer
{
    public class ComponentInComponentGroup : BaseBusinessObject
    {
        /// <summary>
        /// BridgeBase is an alias for ComponentInComponentAttributes.
        /// </summary>
        private BridgeBase _Attributes = new BridgeBase();

        #region Attributes

        /// <summary>
        /// IDRow
        /// </summary>
        public int IDRow
        {
            get { return _Attributes.IDRow; }
        }

        /// <summary>
        /// IDComponentGroup
        /// </summary>
        public int IDComponentGroup
        {
            get
            {
                CheckAttributes("IDComponentGroup");
                return _Attributes.IDComponentGroup;
            }
            internal set
            {
                _Attributes.IDComponentGroup = SetAttrribute(_Attributes.IDComponentGroup, value);
            }
        }

        /// <summary>
        /// IDProduct
        /// </summary>
        public int IDProduct
        {
            get
            {
                CheckAttributes("IDProduct");
                return _Attributes.IDProduct;
            }
            internal set
            {
                _Attributes.IDProduct = SetAttrribute(_Attributes.IDProduct, value);
            }
        }

        private Product _Product = null;

        /// <summary>
        /// Product M:1
        /// </summary>
        public Product Product
        {
            get
            {
                // The product is looked up by IDProduct on first read and cached in the field.
                return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct);
            }
            set
            {
                _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : int.MinValue);
            }
        }

        private ComponentGroup _ComponentGroup = null;

        /// <summary>
        /// ComponentGroup M:1
        /// </summary>
        public ComponentGroup ComponentGroup
        {
            get
            {
                return _ComponentGroup = (ComponentGroup)GetPropertyValue("ComponentGroup", _ComponentGroup, IDComponentGroup);
            }
            set
            {
                // Assigning null sets the group key to int.MinValue; otherwise the key follows the
                // assigned group's IDComponentGroup.
                _ComponentGroup = (ComponentGroup)SetProperty(_ComponentGroup, value, ref _Attributes.IDComponentGroup, value != null ? value.IDComponentGroup : int.MinValue);
            }
        }
        #endregion

        #region GENERATED CODE

        public ComponentInComponentGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public ComponentInComponentGroup(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property) { }

        public ComponentInComponentGroup(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects) { }


        public ComponentInComponentGroup(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects) { }
        #endregion

        protected override MicroCore.BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }

        internal ComponentInComponentGroup(BusinessCore inBusinessCore, Product inProduct, ComponentGroup inComponentGroup, bool CreateNewIfNotExists)
            : base(inBusinessCore)
        {
            // Both ends of the link are required; a missing one throws ENullObject before anything
            // is loaded.
            if (inProduct == null ||  inComponentGroup == null) throw new ENullObject();

            // int.MinValue marks a key that has not been saved yet. A stored link can only exist
            // when both objects already have keys, so only then is a lookup attempted.
            if (inProduct.IDProduct != int.MinValue  && inComponentGroup.IDComponentGroup != int.MinValue)
            {
                // The names and values are paired by position: the group key goes with
                // "intIDComponentGroup" and the product key with "intIDProduct".
                string[] lookingForAttrsNames = new string[] { "intIDComponentGroup", "intIDProduct" };
                object[] lookingForAttrsValues = new object[] { inComponentGroup.IDComponentGroup, inProduct.IDProduct };

                try
                {
                    LoadByForeignKeys(lookingForAttrsNames, lookingForAttrsValues);
                }
                catch (EdbItmNotExists)
                {

                    // When no row matches and creation is not allowed, no exception is raised and
                    // the object is left as the failed lookup left it.
                    if (CreateNewIfNotExists)
                        CreateNew(inProduct, inComponentGroup);
                }
            }
            else
            {
                // When either object is unsaved, no stored link can exist, so the constructor
                // either creates a new link or throws EObjectNotInserted.
                if (CreateNewIfNotExists)
                    CreateNew(inProduct, inComponentGroup);
                else
                    throw new EObjectNotInserted();
            }
        }


        /// <summary>
        /// Fills the caches and both keys directly, without going through the property setters, and
        /// marks the link INSERTED. An unsaved product or group leaves its key at int.MinValue
        /// here.
        /// </summary>
        private void CreateNew(Product inProduct, ComponentGroup inComponentGroup)
        {

            _ComponentGroup = inComponentGroup;
            _Product = inProduct;

            _Attributes.IDComponentGroup = inComponentGroup.IDComponentGroup;
            _Attributes.IDProduct = _Product.IDProduct;
            _SaveState = EnumSaveState.INSERTED;
        }
    }


    public class AccountGroupCollection : BasicCollection
    {

        #region Constructors
        
        public AccountGroupCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        { }

        public AccountGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        { }

        #endregion

        public AccountGroupCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        { }



        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            // Ties these collections to the Users.Accounts.AccountGroup module.
            return _BusinessCore.MicroCore.Users.Accounts.AccountGroup;
        }

        #region DataCore

        public AccountGroup this[int index]
        {
            get
            {
                return (AccountGroup)GetObject(index);

            }

        }





        public AccountGroup FindAccountGroupByDiscount(double Discount)
        {
            for (int i = 0; i < Count; i++)
            {
                // Only groups of type PRICEACCOUNT are compared. The first one whose discount
                // equals the argument exactly, as a double, is returned, and null is returned when
                // none matches; for example, 5.0 finds a group stored with 5.0 but not one stored
                // with 4.999.
                if (this[i].Type == (int)AccountGroup.EnumAccountGroupType.PRICEACCOUNT)
                {

                    if (this[i].AccountGroupDiscount == Discount)
                    {
                        return this[i];
                    }
                }

            }

            return null;

        }

        #endregion


    }

    public class AccountGroupCollectionForAccount : AccountGroupCollection
    {
        public AccountGroupCollectionForAccount(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        { }
    }






  
    public class WeightIntervalCollection : BasicCollection
    {
        #region Constructors
        public WeightIntervalCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        { }

        public WeightIntervalCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        { }

        #endregion

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        #region Alocation
        public WeightInterval this[int index]
        {
            get
            {
                return (WeightInterval)GetObject(index);

            }

        }
        #endregion

        #region Methods

        /// <summary>
        /// With Floor, an interval matches when Minimum &lt;= Amount &lt; Maximum; otherwise when
        /// Minimum &lt; Amount &lt;= Maximum. For intervals 0–10 and 10–20 and an amount of 10,
        /// Floor picks 10–20 and no Floor picks 0–10. The first match in collection order wins, and
        /// the method returns null when no interval matches.
        /// </summary>
        public WeightInterval FindWeightInterval(double Amount, bool Floor)
        {
            for (int i = 0; i < Count; i++)
            {
                if (Floor)
                {
                    if (this[i].Minimum <= Amount && this[i].Maximum > Amount) return this[i];
                }
                else
                {
                    if (this[i].Minimum < Amount && this[i].Maximum >= Amount) return this[i];
                }
            }
            return null;
        }

        protected override void AddBasicConditions()
        {
            // The same ordering by the configured MinIntervalValue column is added to both the SQL
            // and the view filter, so intervals are scanned from the lowest minimum.
            DynamicSql.Ordering.Add(new DynSql.Ordering(_BusinessCore.Config.GetConstraint("MinIntervalValue")));
            ViewFilter.Ordering.Add(new DynSql.Ordering(_BusinessCore.Config.GetConstraint("MinIntervalValue")));
        }

        #endregion


    }

    public class WantedProductForWeddingCollection : BasicCollection
    {
        public WantedProductForWeddingCollection() : base() { }
    }


    public class TreeItem
    {
        /// <summary>
        /// The collection is shared by every node of one tree; nodes refer to items by their index
        /// in it.
        /// </summary>
        protected BasicCollection _CollectionData;
        protected BaseBusinessObject _DataObject;
        /// <summary>
        /// Indexes in the collection of this node's children; _TreeNodes has the same length and
        /// fills its slots lazily.
        /// </summary>
        protected int[] _SubIndexes;
        protected TreeItem[] _TreeNodes;

        private TreeItem _ParentItem;

        public BasicCollection Collection
        {
            get { return _CollectionData; }
        }

        public BaseBusinessObject Dataobject
        {
            get { return _DataObject; }
        }

        public void Clear()
        {
            // Both arrays are left null, so Count, Nodes and GetSubItem cannot be used again until
            // Refresh rebuilds them.
            _SubIndexes = null;
            _TreeNodes = null;
        }

        public int Count
        {
            get { return _SubIndexes.Length; }
        }

        public TreeItem GetSubItem(int index)
        {
            // A child node is built on first request from the collection item at its stored index,
            // with this node as parent, and is cached in its slot afterwards.
            if (_TreeNodes[index] == null)
            {
                BaseBusinessObject obj = null;
                obj = (BaseBusinessObject)_CollectionData[_SubIndexes[index]];
                _TreeNodes[index] = new TreeItem(_CollectionData, obj, this);
            }
            return _TreeNodes[index];
        }

        public TreeItem[] Nodes
        {
            get { return _TreeNodes; }
        }

        protected int[] GetSubItemIndexes()
        {
            // The collection is asked for the index array that belongs to this node's object.
            return _CollectionData.GetIndexArray(_DataObject);
        }

        public void Refresh()
        {
            Clear();
            // The level count is read before GetView replaces the collection and is then copied
            // onto the new one, so the depth setting survives the refresh.
            int levels = _CollectionData.DynamicSql.LevelsCount;
            _CollectionData = _CollectionData.GetView();
            _CollectionData.DynamicSql.LevelsCount = levels;
            // The node's own object is the parent of its sub-items.
            _CollectionData.ParentObject = _DataObject;

            // After the reload, the child indexes are recomputed and the child cache is resized,
            // which drops every child node built before.
            _CollectionData.Refresh();
            _SubIndexes = GetSubItemIndexes();
            _TreeNodes = new TreeItem[_SubIndexes.Length];
        }

        private bool _IsRead = false;
        /// <summary>
        /// The child indexes are read as soon as the node is built, while the child nodes
        /// themselves are only built by GetSubItem.
        /// </summary>
        internal TreeItem(BasicCollection TreeCollection, BaseBusinessObject SubDataObject, TreeItem ParentItem)
        {
            _CollectionData = TreeCollection;
            _DataObject = SubDataObject;
            _SubIndexes = GetSubItemIndexes();
            _TreeNodes = new TreeItem[_SubIndexes.Length];
            _ParentItem = ParentItem;
        }

        public TreeItem ParentItem
        {
            get
            {
                return _ParentItem;

            }
        }

        protected TreeItem()
        {
        }
    }

    public class Tree : TreeItem
    {
        internal Tree(BasicCollection TreeCollection)
        {
            _CollectionData = TreeCollection;
            // The full type name of the parent object is compared, ignoring case, with the
            // configured SubItem name. If they match, the parent object itself is the root;
            // otherwise the item at GetTopItem's index becomes the root.
            if (_CollectionData.ParentObject.GetType().ToString().ToLower().CompareTo(TreeCollection.GetConfig().SubItem.ToLower()) == 0)
            {
                _DataObject = _CollectionData.ParentObject;
            }
            else
            {
                int topItem = _CollectionData.GetTopItem();
                _DataObject = _CollectionData[topItem] as BaseBusinessObject;
            }
            // The root's child indexes and child slots are set up the same way as in the TreeItem
            // constructor.
            _SubIndexes = GetSubItemIndexes();
            _TreeNodes = new TreeItem[_SubIndexes.Length];
        }
    }

    public class TreeCollection : BasicCollection
    {
        protected bool _TreeData;

        public TreeCollection() : base() { }
    }
}
