/*
 * Defines an ordering condition record linked to a filter through FiltrID. Scalar properties go
 * through CheckAttributes on read and SetAttrribute on write. The Filter property keeps a cached
 * Filter object and the FiltrID column in step through GetPropertyValue and SetProperty, so the
 * object and its id change together.
 */
using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;



namespace Quaretix.InShop.LayoutModule
{
#region OrderConditionAttible
    public class OrderConditionAttributes : BaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return this.OrderConditionID;
        }
        public override void SetPrimaryKey(int Value)
        {
            this.OrderConditionID = Value;
        }

        public int OrderConditionID = Int32.MinValue;
        /// <summary>
        /// Nullable, so it has three states, and null is the value until it is set.
        /// </summary>
        public bool? OrderType = null;
        public int Priority = Int32.MinValue;
        public int FiltrID = Int32.MinValue;
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string Constraint = string.Empty;
    }
#endregion
#region OrderCondition
    ///<summary>Objekt reprezentující jednotlivé podmínky pro řazení nabízených objektů v rámci filtrace.</summary>
    public class OrderCondition : BaseBusinessObject
    {
        private Filter _Filter;

        private OrderConditionAttributes _Attributes = new OrderConditionAttributes();

        public OrderCondition(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// Chains to the parameterless base, so no BusinessCore is given. Constraint and Priority
        /// are still written through their property setters and so through SetAttrribute.
        /// </summary>
        public OrderCondition(string constraint, int priority)
        {
            this.Constraint = constraint;
            this.Priority = priority;
        }

        ///<summary>Kontruktor na objekt "OrderCondition"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        ///<param name="Data">Zdroje dat</param>
        ///<param name="Property"> </param>
        public OrderCondition(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        ///<summary>Kontruktor na objekt "OrderCondition"</summary>
        ///<param name="inBusinessCore">Instnce business modulu</param>
        public OrderCondition(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }


        protected override BaseAttributes Attributes { get { return _Attributes; } }

        public int OrderConditionID
        {
            get { CheckAttributes("OrderConditionID"); return _Attributes.OrderConditionID; }
        }

        public bool? OrderType
        {
            get { CheckAttributes("OrderType"); return _Attributes.OrderType; }
            set { _Attributes.OrderType = SetAttrribute(_Attributes.OrderType, value); }
        }

        public int Priority
        {
            get { CheckAttributes("Priority"); return _Attributes.Priority; }
            set { _Attributes.Priority = SetAttrribute(_Attributes.Priority, value); }
        }

        public int FiltrID
        {
            get { CheckAttributes("FiltrID"); return _Attributes.FiltrID; }
            set { _Attributes.FiltrID = SetAttrribute(_Attributes.FiltrID, value); }
        }

        public string Constraint
        {
            get { CheckAttributes("Constraint"); return _Attributes.Constraint; }
            set { _Attributes.Constraint = SetAttrribute(_Attributes.Constraint, value); }
        }

        public Filter Filter
        {
            // The getter stores what GetPropertyValue returns back into _Filter, passing the
            // current FiltrID as the key, so later reads start from that cached object.
            get { return _Filter = (Filter)GetPropertyValue("Filter", _Filter, FiltrID); }
            // The id passed along is the new filter's FiltrID, or Int32.MinValue when the filter
            // is set to null, the same value FiltrID starts at. _Attributes.FiltrID is passed by
            // ref, so SetProperty can update the column together with the object.
            set { _Filter = (Filter)SetProperty(_Filter, value, ref _Attributes.FiltrID, (value != null ? value.FiltrID : Int32.MinValue)); }
        }
    }
#endregion
}
