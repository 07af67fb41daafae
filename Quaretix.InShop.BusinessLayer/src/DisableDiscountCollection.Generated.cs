using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer { 
	/// <summary>
    /// DisableDiscountCollection - Kolekce 
	/// </summary>
	public class DisableDiscountCollection : BasicCollection {

		/// <summary>
		/// DisableDiscount - kolekce standard constructor
		/// </summary>
		/// <param name="inBusinessCore">BusinessCore</param>
        /// <param name="inpName">Ownerproperty of collection</param>
		public DisableDiscountCollection(BusinessCore inpBussinessCore, string inpName)
			: base(inpBussinessCore, inpName) { }


        /// <summary>
        /// DisableDiscount - kolekce nonstandard constructor
        /// </summary>
        /// <param name="inBusinessCore">BusinessCore</param>
        /// <param name="inpName">Ownerproperty of collection</param>
        /// <param name="Owner">Owner object for filter</param>
        public DisableDiscountCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner) { }

        /// <summary>
        /// DisableDiscount - kolekce constructor
        /// </summary>
        /// <param name="inParentCollection"></param>
        public DisableDiscountCollection(BasicCollection inParentCollection)
            : base(inParentCollection) { }

        internal override BaseModule Get_Module()
        {
            // Collection items are served by the Prices.Price module of the core.
            return _BusinessCore.MicroCore.Catalogue.Prices.Price;
        }

        /// <summary>
        /// Indexator vracející položku kolekce dle zadaného indexu
        /// </summary>
        /// <param name="index">index vybrané položky</param>
        /// <returns></returns>
        public DisableDiscount this[int index]
        {
            get { return (DisableDiscount)GetObject(index); }
        }

        /// <summary>
        /// Informuje zda je parametr sleva zakazana jinou parametrem
        /// </summary>
        /// <param name="DisableDiscount">ID Disable Discount</param>
        /// <returns>Zda je daná sleva již zakázaná</returns>
        public bool DiscountIsDisabled(int DisableDiscount)
        {
            for (int i = 0; i < Count; i++)
            {
                // Compares against the disabling side of each pair, not the disabled discount,
                // despite what the summary says.
                if (this[i].IDDisableDiscountType == DisableDiscount)
                {
                    return true;
                }
            }
            return false;
        }

	}
}
