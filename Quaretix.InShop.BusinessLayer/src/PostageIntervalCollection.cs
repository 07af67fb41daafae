/*
 * Typed collection of PostageInterval items kept sorted by the configured MinIntervalValue
 * constraint. It offers a lookup of the interval that contains a given amount.
 */
using System;
using Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.BusinessLayer
{
    public class PostageIntervalCollection : BasicCollection
    {
        public PostageIntervalCollection(BusinessCore inpBussinessCore, String inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        public PostageInterval FindPostageInterval(Double Amount, Boolean Floor)
        {
            for (int i = 0; i < base.Count; i++)
            {
                // With Floor set, an interval is [Minimum, Maximum); otherwise it is (Minimum,
                // Maximum]. For intervals 0–100 and 100–200, an amount of 100 gives the second
                // when Floor is true and the first when it is false. The scan follows collection
                // order and returns null if no interval contains the amount.
                if (Floor)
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
            return null;
        }

        protected override void AddBasicConditions()
        {
            // The same MinIntervalValue ordering is applied to both DynamicSql and ViewFilter.
            DynamicSql.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("MinIntervalValue")));
            ViewFilter.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("MinIntervalValue")));
        }

        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Orders.PaymentMethod;
        }
        new public PostageInterval this[int index]
        {
            get { return ((PostageInterval)(base.GetObject(index))); }
        }
    }
}
