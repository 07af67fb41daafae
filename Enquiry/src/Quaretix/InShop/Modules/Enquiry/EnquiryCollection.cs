using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using DynSql = Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.Modules.Enquiry
{
    /// <summary>
    /// Kolekce
    /// </summary>
    public class EnquiryCollection : BasicCollection
    {
        protected EnquiryCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public EnquiryCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public EnquiryCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public new Enquiry this[int index]
        {
            get
            {
                return (Enquiry)GetObject(index);
            }
        }

        private bool _Valid = false;
        public bool ValidEnquiry
        {
            get
            {
                return _Valid;
            }
            // Turning the flag on adds the IsValid constraint with value 1 to both the view filter
            // and the dynamic SQL filter. An existing constraint is reused so it is not added
            // twice. Both filters compare it with ISEQUAL.
            set
            {
                if(value) 
                {
                    DynSql.WhereFilterValue valid;
                    if ((valid = ViewFilter.FilterRoot.IsAppliedConstr("IsValid", DynSql.EnumCompareOperator.ISEQUAL)) == null)
                        valid = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IsValid"));
                    valid.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                    valid.Value = 1;


                    if ((valid = DynamicSql.FilterRoot.IsAppliedConstr("IsValid", DynSql.EnumCompareOperator.ISEQUAL)) == null)
                        valid = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IsValid"));
                    valid.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
                    valid.Value = 1;
                }
                else
                {
                    // Turning the flag off removes the IsValid constraints found with the ISEQUAL
                    // operator from both filters.
                    DynSql.WhereFilterValue valid;
                    if ((valid = ViewFilter.FilterRoot.IsAppliedConstr("IsValid", DynSql.EnumCompareOperator.ISEQUAL)) != null)
                        ViewFilter.FilterRoot.RemoveFilterValue(valid);

                   
                    if ((valid = DynamicSql.FilterRoot.IsAppliedConstr("IsValid", DynSql.EnumCompareOperator.ISEQUAL)) != null)
                        DynamicSql.FilterRoot.RemoveFilterValue(valid);
                }
                _Valid = value;
            }
        }
    }
}
