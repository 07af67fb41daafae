/*
 * Persistent filter business object that keeps its scalar columns and foreign-key IDs in a
 * FilterAttributes record. It resolves the related user texts, select condition node and filter
 * group from those IDs when their properties are read. Setting a related object writes that
 * object's ID, or int.MinValue for null, into the attributes. Saving saves the select condition
 * node first and copies its ID back before the base class saves the attributes. The order
 * conditions and profile filters are child collections created on first access with this filter as
 * their owner.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;
namespace Quaretix.InShop.LayoutModule
{
    public class Filter : ISObjectBase
    {
        /// <summary>
        /// Cached related objects; each is filled on the first read of its property from the
        /// matching ID in _Attributes and is replaced by its setter.
        /// </summary>
        private UserText _Name;
        private UserText _Description;
        private SelectConditionNode _SelectConditionNode;
        private FilterGroup _FilterGroup;
        /// <summary>
        /// The single attributes record returned by the Attributes override; every property getter
        /// and setter in this class reads or writes it.
        /// </summary>
        private FilterAttributes _Attributes = new FilterAttributes();
        public Filter(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public Filter(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base(5012, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
        public Filter(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        public Filter(BusinessCore inBusinessCore) : base(5012, inBusinessCore) { }

        /// <summary>
        /// Null until the first read of OrderConditions or ProfileFilters, which create them.
        /// </summary>
        private OrderConditionForFilterCollection _OrderConditions;
        private ProfileFilterForFilterCollection _ProfileFilters;
        
        
        protected override BaseAttributes Attributes { get { return _Attributes; } }
        protected override void SaveAttrs(bool CheckVersion)
        {
            // The node is saved first and its IDSelectConditionNode is read afterwards, so the ID
            // copied into the attributes is the one present after that save. base.SaveAttrs runs
            // last so it sees the updated ID, and a null node leaves the stored ID untouched.
            if (SelectConditionNode != null)
            {
                SelectConditionNode.Save(CheckVersion);
                _Attributes.IDSelectConditionNode = this.SetAttrribute(_Attributes.IDSelectConditionNode, this.SelectConditionNode.IDSelectConditionNode);
            }
            base.SaveAttrs(CheckVersion);
        }

        /// <summary>
        /// The base state is kept while the select condition node is unchanged or not loaded; any
        /// change of the node makes the whole filter report UPDATED.
        /// </summary>
        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState result = base.GetPropertiesState();
            result = WriteSinglePropertyToSaveInfos(_SelectConditionNode, "SelectConditionNode") == EnumSaveState.UNCHANGED ? result : EnumSaveState.UPDATED;
            return result;
        }

        #region PROPERTY ACCESS
        public int FiltrID { get
        {
            CheckAttributes("FiltrID");
            return _Attributes.FiltrID;
        } }
        public bool IsFullTimeFilter { get
        {
            CheckAttributes("IsFullTimeFilter");
            return _Attributes.IsFullTimeFilter;
        } set { _Attributes.IsFullTimeFilter = this.SetAttrribute(_Attributes.IsFullTimeFilter, value); } }
        public bool IsEnabled { get
        {
            CheckAttributes("IsEnabled");
            return _Attributes.IsEnabled;
        } set { _Attributes.IsEnabled = this.SetAttrribute(_Attributes.IsEnabled, value); } }
        public int IDName { get
        {
            CheckAttributes("IDName");
            return _Attributes.IDName;
        } }
        public int IDDescription { get
        {
            CheckAttributes("IDDescription");
            return _Attributes.IDDescription;
        } }

        public int IDSelectConditionNode { get
        {
            CheckAttributes("IDSelectConditonNode");
            return _Attributes.IDSelectConditionNode;
        } }
        public int IDFilterGroup { get
        {
            CheckAttributes("IDFilterGroup");
            return _Attributes.IDFilterGroup;
        } }
        /// <summary>
        /// Reads Name without a null check, so Name must resolve to a UserText before this is used.
        /// </summary>
        public string strName {
            get {
                return this.Name.UserTextIdentifier;
            }
        }
        /// <summary>
        /// The getter stores the resolved object back in _Name, so later reads pass it to
        /// GetPropertyValue. The setter records the new text's IDUserText in _Attributes.IDName, or
        /// int.MinValue when the value is null. Description, SelectConditionNode and FilterGroup
        /// below follow the same pattern.
        /// </summary>
        public UserText Name { get
        {
            return _Name = (UserText)GetPropertyValue("Name", _Name, IDName);
        } set { _Name = (UserText)SetProperty(_Name, value, ref _Attributes.IDName, value != null ? value.IDUserText : int.MinValue); } }
        public UserText Description { get
        {
            return _Description = (UserText)GetPropertyValue("Description", _Description, IDDescription);
        } set { _Description = (UserText)SetProperty(_Description, value, ref _Attributes.IDDescription, value != null ? value.IDUserText : int.MinValue); } }
        public SelectConditionNode SelectConditionNode { get
        {
            return _SelectConditionNode = (SelectConditionNode)GetPropertyValue("SelectConditionNode", _SelectConditionNode, IDSelectConditionNode);
        } set { _SelectConditionNode = (SelectConditionNode)SetProperty(_SelectConditionNode, value, ref _Attributes.IDSelectConditionNode, value != null ? value.IDSelectConditionNode : int.MinValue); } }
        public FilterGroup FilterGroup { get
        {
            return _FilterGroup = (FilterGroup)GetPropertyValue("FilterGroup", _FilterGroup, IDFilterGroup);
        } set { _FilterGroup = (FilterGroup)SetProperty(_FilterGroup, value, ref _Attributes.IDFilterGroup, value != null ? value.IDFilterGroup : int.MinValue); } }
        #endregion

        #region COLLECTION ACCESS
        /// <summary>
        /// Created once per filter, with this filter as owner and the collection type name as the
        /// name argument; later reads return the same instance.
        /// </summary>
        public OrderConditionForFilterCollection OrderConditions { get
        {
            if (_OrderConditions == null)
                _OrderConditions = new OrderConditionForFilterCollection(_BusinessCore, "OrderConditionForFilterCollection", this);
            return _OrderConditions;
        } }
        public ProfileFilterForFilterCollection ProfileFilters { get
        {
            if (_ProfileFilters == null)
                _ProfileFilters = new ProfileFilterForFilterCollection(_BusinessCore, "ProfileFilterForFilterCollection", this);
            return _ProfileFilters;
        } }
        #endregion
    }
}
