/*
 * Defines one node of a select-condition tree as a persisted business object.
 * SelectConditionNodeAttributes holds the row values: the node key, the operator and the parent
 * key. SelectConditionNode exposes them as properties that go through the base object's
 * CheckAttributes and SetAttrribute calls. A node points to its parent only by
 * IDSelectConditionNodeParent, and the parent object is resolved lazily from that key. The
 * EnumBindOperator constructor builds a node with no business core and only its operator set.
 */
using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// The base class reads and writes the primary key through GetPrimaryKey and SetPrimaryKey, and
    /// both map it to IDSelectConditionNode.
    /// </summary>
    public class SelectConditionNodeAttributes: BaseAttributes
    {

        #region Conversion Methods
        public override Int32 GetPrimaryKey()
        {
            return IDSelectConditionNode;
        }

        public override void SetPrimaryKey(Int32 Value)
        {
            IDSelectConditionNode = Value;
        }

 
        #endregion 
        /// <summary>
        /// Starts at Int32.MinValue until a key is assigned through SetPrimaryKey or the property.
        /// </summary>
        public Int32 IDSelectConditionNode = Int32.MinValue;


        /// <summary>
        /// Holds an EnumBindOperator value narrowed to Int16, as written by the operator-based
        /// constructor.
        /// </summary>
        public Int16 Operator = 0;

        /// <summary>
        /// Int32.MinValue here means no parent; the SelectConditionNodeParent setter writes it when
        /// it is given null.
        /// </summary>
        public Int32 IDSelectConditionNodeParent = Int32.MinValue;

    }

    public class SelectConditionNode : BaseBusinessObject
    {
        #region Public Constructors
        public SelectConditionNode(BusinessCore inBusinessCore, Int32 PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        #endregion

        #region Public Constructors
        /// <summary>
        /// Replaces the attributes with a fresh instance before it assigns the operator, and the
        /// assignment goes through the Operator setter, so the change is tracked by SetAttrribute.
        /// </summary>
        public SelectConditionNode(EnumBindOperator BindOperator)
        {
            _Attributes = new SelectConditionNodeAttributes();
            Operator = (Int16)BindOperator;
        }

        public SelectConditionNode(BusinessCore inBusinessCore, ObjectData Data, String Property) : base(inBusinessCore, Data, Property) { }
        public SelectConditionNode(BusinessCore inBusinessCore) : base(inBusinessCore) { }
        #endregion


        #region Conversion methods
        /// <summary>
        /// Returns the same typed _Attributes instance that the properties read and write, so
        /// base-class loading and saving work on that data.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get
            {
                return _Attributes;
            }
        }
        #endregion

        #region Properties
        // additional
        private SelectConditionNodeAttributes _Attributes = new SelectConditionNodeAttributes();

        public Int32 IDSelectConditionNode
        {
            get
            {
                CheckAttributes("IDSelectConditionNode");
                return _Attributes.IDSelectConditionNode;
            }
            set
            {
                _Attributes.IDSelectConditionNode = (Int32)SetAttrribute(_Attributes.IDSelectConditionNode, value);
            }
        }

        public Int16 Operator
        {
            get
            {
                CheckAttributes("Operator");
                return _Attributes.Operator;
            }
            set
            {
                _Attributes.Operator = (Int16)SetAttrribute(_Attributes.Operator, value);
            }
        }
        //------------------ REFERENCE --------------------------------------

        public Int32 IDSelectConditionNodeParent
        {
            get
            {
                CheckAttributes("IDSelectConditionNodeParent");
                return _Attributes.IDSelectConditionNodeParent;
            }
            set
            {
                _Attributes.IDSelectConditionNodeParent = (Int32)SetAttrribute(_Attributes.IDSelectConditionNodeParent, value);
            }
        }

        // additional reference
        private SelectConditionNode _SelectConditionNodeParent;
        public SelectConditionNode SelectConditionNodeParent
        {
            get
            {
                // Resolves the parent from IDSelectConditionNodeParent through GetPropertyValue,
                // passing in the cached object, and stores whatever comes back in
                // _SelectConditionNodeParent.
                return _SelectConditionNodeParent = (SelectConditionNode)GetPropertyValue("SelectConditionNode", _SelectConditionNodeParent, IDSelectConditionNodeParent);
            }
            set
            {
                // Updates the parent object and its key together: null writes Int32.MinValue into
                // IDSelectConditionNodeParent, and any other node writes its
                // IDSelectConditionNode.
                _SelectConditionNodeParent = (SelectConditionNode)SetProperty(_SelectConditionNodeParent, value, ref _Attributes.IDSelectConditionNodeParent, (value != null) ? value.IDSelectConditionNode : Int32.MinValue);
            }
        }

        //---------------------------- COLLECTIONS -----------------------------

        // additional related collection
        private SelectConditionNodeCollection _SelectConditionNodes;
        public SelectConditionNodeCollection SelectConditionNodes
        {
            get
            {
                return _SelectConditionNodes;
            }
        }

        private Filter _Filter;

        // additional related collection
        private SelectConditionCollection _SelectConditions;
        public SelectConditionCollection SelectConditions
        {
            get
            {
                return _SelectConditions;
            }
        }

        #endregion

    }

}
