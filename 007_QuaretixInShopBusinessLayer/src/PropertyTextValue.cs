using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using BridgeInner = Quaretix.InShop.MicroCore.Catalogue.Products.PropertyTextValue;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Hodnota Textové vlastnosti typu string (může být i prázdná
    /// </summary>
    public class PropertyTextValueCollection : BasicCollection
    {
        #region constructor

        protected PropertyTextValueCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        public PropertyTextValueCollection(BusinessCore inpBussinessCore, string Name)
            : base(inpBussinessCore, Name)
        {
        }

        internal PropertyTextValueCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        #endregion

        #region DataCore

        public PropertyTextValue this[int index]
        {
            get
            {
                return (PropertyTextValue)GetObject(index);

            }

        }

       

       

        /// <summary>
        /// Returns the first value that matches case-insensitively, or null; with duplicates the
        /// earlier entry wins.
        /// </summary>
        public PropertyTextValue FindByTextValue(string Value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Compare(Value, this[i].Value, true) == 0) return this[i];
            }
            return null;
        }

        /// <summary>
        /// The unique ID is compared case-insensitively, so IDs that differ only in case count as
        /// the same.
        /// </summary>
        public PropertyTextValue FindByUniqueID(string UniqueID)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Compare(UniqueID, this[i].UniqueID, true) == 0) return this[i];
            }
            return null;
        }

        #endregion


    }

    public class PropertyTextValueForPropertyCollection : PropertyTextValueCollection
    {
        public PropertyTextValueForPropertyCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
            : base(inpBussinessCore, Name, Owner)
        {
        }

        internal PropertyTextValueForPropertyCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
    }
}
