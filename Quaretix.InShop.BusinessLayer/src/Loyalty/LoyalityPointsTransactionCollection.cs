/*
 * Filters loyalty points transactions by their status. Four flags choose which statuses are shown,
 * and all four start as true. Each constructor and each flag setter rebuilds a single OR group in
 * the view filter, with one Status-equals condition for each flag that is set, so the collection
 * matches transactions in any of the chosen states.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.MicroCore;
using System.Reflection;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
    public class LoyalityPointsTransactionCollection : BasicCollection
    {
        /// <summary>
        /// All four flags start as true, so a new collection shows every status until one of the
        /// flags is cleared.
        /// </summary>
        private bool _committed = true;
        private bool _cancelled = true;
        private bool _prepared = true;
        private bool _invalid = true;

        public LoyalityPointsTransactionCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
            // The base constructor runs first, so the view filter already exists when the status
            // group is built here.
            updateStateFilters();
        }

        public LoyalityPointsTransactionCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
        {
            updateStateFilters();
        }

        public LoyalityPointsTransactionCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
            updateStateFilters();
        }

        /// <summary>
        /// Each setter rebuilds the whole status group at once, so the flags can be changed in any
        /// order.
        /// </summary>
        public bool Committed
        {
            get { return _committed; }
            set
            {
                _committed = value;
                updateStateFilters();
            }
        }
        public bool Cancelled
        {
            get { return _cancelled; }
            set
            {
                _cancelled = value;
                updateStateFilters();
            }
        }
        public bool Prepared
        {
            get { return _prepared; }
            set
            {
                _prepared = value;
                updateStateFilters();
            }
        }
        public bool Invalid
        {
            get { return _invalid; }
            set
            {
                _invalid = value;
                updateStateFilters();
            }
        }

        private void updateStateFilters()
        {
            FilterBindOperator statusBindOp = null;
            // The first OR operator directly under the root is treated as the status group. Its
            // old conditions are cleared and the loop stops, so any later OR operators are left as
            // they are.
            foreach (IFilter filter in this.ViewFilter.FilterRoot.ChildItems)
            {
                if (filter is FilterBindOperator)
                {
                    FilterBindOperator op = filter as FilterBindOperator;
                    if (op.EnumOperator == EnumBindOperator.OR)
                    {
                        statusBindOp = op;
                        statusBindOp.ChildItems.Clear();
                        break;
                    }
                }
            }
            // On the first build no OR group exists yet, so one is added to the root; later
            // rebuilds reuse it.
            if (statusBindOp == null)
                statusBindOp = this.ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.OR);

            // One constraint definition is shared by all four conditions; each condition differs
            // only in the status value it compares.
            BusinessConfig.ConstraintDef def = _BusinessCore.Config.GetConstraint("Status");
            if (_committed)
            {
                WhereFilterValue valueWhere = statusBindOp.AddFilterValue(def);
                valueWhere.CompareOperator = EnumCompareOperator.ISEQUAL;
                valueWhere.Value = (int)EnumPointsTransactionState.COMMITTED;
            }
            if (_cancelled)
            {
                WhereFilterValue valueWhere = statusBindOp.AddFilterValue(def);
                valueWhere.CompareOperator = EnumCompareOperator.ISEQUAL;
                valueWhere.Value = (int)EnumPointsTransactionState.CANCELED;
            }
            if (_prepared)
            {
                WhereFilterValue valueWhere = statusBindOp.AddFilterValue(def);
                valueWhere.CompareOperator = EnumCompareOperator.ISEQUAL;
                valueWhere.Value = (int)EnumPointsTransactionState.PREPARED;
            }
            if (_invalid)
            {
                WhereFilterValue valueWhere = statusBindOp.AddFilterValue(def);
                valueWhere.CompareOperator = EnumCompareOperator.ISEQUAL;
                valueWhere.Value = (int)EnumPointsTransactionState.NOT_VALID;
            }
            // The check runs after the group has been rebuilt, so with all four flags false the
            // group is left empty when the exception is thrown.
            if ((!_committed) && (!_cancelled) && (!_invalid) && (!_prepared))
            {
                // Neni zadna ucinna moznost
                throw new Exception("Invalid state filter");
            }
        }

        /// <summary>
        /// Repeats the lookup until no Status-equals constraint is found, so duplicates are removed
        /// as well.
        /// </summary>
        private void removeStateFilters()
        {
            while (true)
            {
                WhereFilterValue stateFilter = this.ViewFilter.FilterRoot.IsAppliedConstr("Status", EnumCompareOperator.ISEQUAL);
                if (stateFilter != null)
                    this.ViewFilter.FilterRoot.RemoveFilterValue(stateFilter);
                else
                    break;
            }
        }
    }
}
