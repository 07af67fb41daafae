using System;
using Quaretix.InShop.BusinessLayer.DynSql;

using Quaretix.InShop.MicroCore;

using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Users;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Colection of PackingInterval objects
    /// prvky mají øazení urèené MinIntervalValue !!! Je to nutné pro prohlížení nebo kontrolu intervalù
    /// </summary>
    public class PackingIntervalCollection : BasicCollection
    {
        public PackingIntervalCollection(BusinessCore inpBussinessCore, String inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public PackingIntervalCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        { }

        internal override BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Orders.PaymentMethod;
        }

        
        /// <summary>
        /// Return property on the given index
        /// </summary>
        public PackingInterval this[int index]
        {
            get
            {
                return (PackingInterval)GetObject(index);
            }
        }

        /// <summary>
        /// Returns Interval for given amount
        /// </summary>
        /// <param name="Amount">Amount of product</param>
        /// <param name="Floor">
        /// When Amount is on the edge of intervals, true takes the interval starting with Amount,
        /// false takes the interval ending with Amount.
        /// </param>
        /// <returns>Return Packing interval. If there is not any relevant interval, null is returned.
        /// </returns>
        public PackingInterval FindPackingInterval(double Amount, bool Floor)
        {
            // Returns the first interval that matches, in the collection's order (by
            // MinIntervalValue). With Floor true the intervals are [Minimum, Maximum); with false
            // they are (Minimum, Maximum]. Example: intervals 0-10 and 10-20 with Amount 10 give
            // 10-20 for true and 0-10 for false.
            for (int i = 0; i < Count; i++)
            {
                if (Floor == true)
                {
                    if (this[i].Minimum <= Amount && this[i].Maximum > Amount)
                        return this[i];
                }
                else
                {
                    if (this[i].Minimum < Amount && this[i].Maximum >= Amount)
                        return this[i];
                }
            }
            // Also null for an empty collection or for an amount outside all intervals.
            return null;
        }

        protected override void AddBasicConditions()
        {
            
            // Both the database query and the view are sorted by MinIntervalValue;
            // FindPackingInterval and interval checks depend on this order.
            DynamicSql.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(this._BusinessCore.Config.GetConstraint("MinIntervalValue")));
            ViewFilter.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(this._BusinessCore.Config.GetConstraint("MinIntervalValue")));
        }

    }
}
