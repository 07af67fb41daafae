/*
 * Narrows a delivery method collection by order price, weight and account type. Each property
 * setter changes the collection's view filter in place: it updates the value of a matching
 * constraint that is already there, or it adds a new one. Price and weight each control a pair of
 * constraints on the same value: the MaxPrice or MaxWeight constraint uses less-or-equal, and the
 * MinPrice or MinWeight constraint uses higher-or-equal. Setting price or weight to int.MinValue
 * removes that pair instead.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using Quaretix.InShop.BusinessLayer.BusinessConfig;
    using Quaretix.InShop.BusinessLayer.DynSql;
    using Quaretix.InShop.MicroCore;

    public class DeliveryMethodCollectionForCountry : DeliveryMethodCollection
    {
        #region filters count

        /// <summary>
        /// int.MinValue is the "no filter" sentinel that the Price setter tests for; a double holds
        /// it exactly, so the equality test works.
        /// </summary>
        private double _Price = int.MinValue;

        private double _Weight = int.MinValue;

        /// <summary>
        /// Zero here means no account type has been set through the property yet; no filter is
        /// added until the setter runs.
        /// </summary>
        private EnumAccountType _AccountType = 0;

        #endregion

        #region filter properties
        public double Price
        {
            get { return _Price; }
            set
            {
                WhereFilterValue filter;
                // The sentinel only removes the two price constraints; the stored _Price is not
                // changed on this path.
                if (value == int.MinValue)
                {
                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MaxPrice", EnumCompareOperator.LESSEQUAL)) != null)
                        ViewFilter.FilterRoot.RemoveFilterValue(filter);
                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MinPrice", EnumCompareOperator.HIGHEREQUAL)) != null)
                        ViewFilter.FilterRoot.RemoveFilterValue(filter);
                }
                else
                {
                    // Reusing an existing constraint keeps repeated assignments from adding more
                    // MaxPrice conditions; a price of 120 sets both constraints' values to 120.
                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MaxPrice", EnumCompareOperator.LESSEQUAL)) != null)
                        filter.Value = value;
                    else
                    {
                        // The constraint definition is taken from the business configuration by
                        // name, and the comparison operator is set before the value.
                        filter = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MaxPrice"));
                        filter.CompareOperator = EnumCompareOperator.LESSEQUAL;
                        filter.Value = value;
                    }

                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MinPrice", EnumCompareOperator.HIGHEREQUAL)) != null)
                        filter.Value = value;
                    else
                    {
                        filter = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MinPrice"));
                        filter.CompareOperator = EnumCompareOperator.HIGHEREQUAL;
                        filter.Value = value;
                    }

                    _Price = value;
                }
            }
        }
        public EnumAccountType AccountType
        {
            get { return _AccountType; }
            set
            {
                WhereFilterValue filter;
                // The account type uses a bitwise-and comparison, and the value is cast to short
                // before it is stored. This setter never removes the constraint, so any assigned
                // value, zero included, keeps a filter in place.
                if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("AccountType", EnumCompareOperator.BITWISEANDEQUAL)) != null)
                    filter.Value = (short)value;
                else
                {
                    filter = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AccountType"));
                    filter.CompareOperator = EnumCompareOperator.BITWISEANDEQUAL;
                    filter.Value = (short)value;
                }
                _AccountType = value;
            }
        }
        public double Weight
        {
            get { return _Weight; }
            set
            {
                WhereFilterValue filter;
                // Works the same way as Price, using the MaxWeight and MinWeight constraints and
                // the same int.MinValue sentinel.
                if (value == int.MinValue)
                {
                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MaxWeight", EnumCompareOperator.LESSEQUAL)) != null)
                        ViewFilter.FilterRoot.RemoveFilterValue(filter);
                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MinWeight", EnumCompareOperator.HIGHEREQUAL)) != null)
                        ViewFilter.FilterRoot.RemoveFilterValue(filter);
                }
                else
                {
                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MaxWeight", EnumCompareOperator.LESSEQUAL)) != null)
                        filter.Value = value;
                    else
                    {
                        filter = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MaxWeight"));
                        filter.CompareOperator = EnumCompareOperator.LESSEQUAL;
                        filter.Value = value;
                    }

                    if ((filter = ViewFilter.FilterRoot.IsAppliedConstr("MinWeight", EnumCompareOperator.HIGHEREQUAL)) != null)
                        filter.Value = value;
                    else
                    {
                        filter = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MinWeight"));
                        filter.CompareOperator = EnumCompareOperator.HIGHEREQUAL;
                        filter.Value = value;
                    }

                    _Weight = value;
                }
            }
        }

        #endregion

        public DeliveryMethodCollectionForCountry(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
        public DeliveryMethodCollectionForCountry(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
    }
}
