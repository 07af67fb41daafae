using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Discounts assigned to a rights holder (account, account group or role).
    /// </summary>
    public class DiscountForRightsHolderCollection : BasicCollection
    {
        public DiscountForRightsHolderCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public DiscountForRightsHolderCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public DiscountForRightsHolder this[int index]
        {
            get { return (DiscountForRightsHolder)GetObject(index); }
        }

        /// <summary>
        /// First link to a discount of the type for the level (compared by IDLevel); null when
        /// there is none. A null level matches discounts of any level.
        /// </summary>
        public DiscountForRightsHolder FindDiscountForRHForLevel(Level level, EnumDiscountType DiscType)
        {
            for (int i = 0; i < Count; i++)
            {
                Discount discount = this[i].Discount;
                if (discount != null && discount.DiscountType == (short)DiscType
                    && (level == null || discount.IDLevel == level.IDLevel))
                    return this[i];
            }
            return null;
        }

        public Discount FindDiscountForLevel(Level level, EnumDiscountType DiscType)
        {
            DiscountForRightsHolder dfrh = FindDiscountForRHForLevel(level, DiscType);
            return dfrh == null ? null : dfrh.Discount;
        }

        public DiscountForRightsHolder FindSpecialRHDiscountForLevel(Level level)
        {
            return FindDiscountForRHForLevel(level, EnumDiscountType.SPECIAL);
        }

        public Discount FindSpecialDiscountForLevel(Level level)
        {
            return FindDiscountForLevel(level, EnumDiscountType.SPECIAL);
        }

        /// <summary>
        /// Link to the personal discount of the rights holder (type PERSONAL, any level).
        /// </summary>
        public DiscountForRightsHolder FindPersonalDiscountForRightsHolder()
        {
            return FindDiscountForRHForLevel(null, EnumDiscountType.PERSONAL);
        }

        public Discount FindPersonalDiscount()
        {
            return FindDiscountForLevel(null, EnumDiscountType.PERSONAL);
        }
    }
}
