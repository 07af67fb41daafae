/*
 * Records the discounts that were actually applied, each with its computed amount with and without
 * VAT, as in-memory business objects built from CalcDiscount results.
 * AppliedDiscountCollection.LoadDiscounts replaces the whole content from a list of calculations.
 * Each AppliedDiscount takes the discount and both amounts at construction.
 */
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
    public class AppliedDiscountAttributes : Quaretix.InShop.MicroCore.BaseAttributes
    {
        public int IDAppliedDiscount = int.MinValue;
        public int IDDiscount = int.MinValue;
        /// <summary>
        /// The amount fields start at int.MinValue converted to double, the same not-set marker
        /// that the key fields use.
        /// </summary>
        public double DiscountAmount = int.MinValue;
        public double DiscountAmountWithVat = int.MinValue;

        public override int GetPrimaryKey()
        {
            return this.IDAppliedDiscount;
        }

        public override void SetPrimaryKey(int Value)
        {
            this.IDAppliedDiscount = Value;
        }
    }

    /// <summary>
    /// Uplatnena sleva s vypoctenou castkou.
    /// </summary>
    public class AppliedDiscount : BaseBusinessObject
    {
        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
        {
            get { return this._Attributes; }
        }

        public Discount Discount
        {
            get { return _Discount; }
        }

        public double DiscountAmount
        {
            get { return _Attributes.DiscountAmount; }
        }

        public double DiscountAmountWithVat
        {
            get { return _Attributes.DiscountAmountWithVat; }
        }

        private AppliedDiscountAttributes _Attributes = new AppliedDiscountAttributes();
        private Discount _Discount = null;

        /// <summary>
        /// The two amounts are copied as values, so later changes to calcDiscount's amounts are not
        /// reflected here. The Discount object is shared by reference.
        /// </summary>
        internal AppliedDiscount(BusinessCore inBusinessCore, int PrimaryKey, CalcDiscount calcDiscount)
            : base(inBusinessCore)
        {
            _Attributes.IDAppliedDiscount = PrimaryKey;
            _Attributes.IDDiscount = calcDiscount.Discount.IDDiscount;
            _Discount = calcDiscount.Discount;
            _Attributes.DiscountAmount = calcDiscount.Value;
            _Attributes.DiscountAmountWithVat = calcDiscount.ValueWithVat;
        }
    }

    /// <summary>
    /// Kolekce uplatnenych slev
    /// </summary>
    public class AppliedDiscountCollection : BasicCollection
    {
        public AppliedDiscountCollection(BusinessCore inBusinessCore, string Name, BaseBusinessObject Owner)
            : base(inBusinessCore, Name, Owner)
        {
            ManuallyFilled = true;
        }

        public AppliedDiscountCollection(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectAttributesList objAttrs)
            : base(inBusinessCore, objAttrs)
        {
        }

        /// <summary>
        /// Clears the collection and rebuilds it in list order, using each list index as the
        /// primary key: three calculations give keys 0, 1 and 2. An empty list leaves the
        /// collection empty.
        /// </summary>
        public void LoadDiscounts(List<CalcDiscount> calcDiscounts)
        {
            ManuallyFilled = true;
            Clear();
            for (int i = 0; i < calcDiscounts.Count; i++)
            {
                AppliedDiscount applied = new AppliedDiscount(_BusinessCore, i, calcDiscounts[i]);
                List.Add(applied);
            }
        }
    }
}
