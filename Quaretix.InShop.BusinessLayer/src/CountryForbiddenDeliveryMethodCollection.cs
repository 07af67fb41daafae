using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Collection management for CountryForbiddenDeliveryMethod objects
	/// </summary>
	public  class  CountryForbiddenDeliveryMethodCollection: BasicCollection
	{
		/// <summary>
		/// Protected, so only the country and delivery subclasses below create owned collections.
		/// </summary>
		protected CountryForbiddenDeliveryMethodCollection(BusinessCore inpBussinessCore, String Name, BaseBusinessObject Owner): base(inpBussinessCore, Name, Owner){}

		internal CountryForbiddenDeliveryMethodCollection(BasicCollection inParentCollection) : base(inParentCollection) { }
		/// <summary>
		/// Gets the module
		/// </summary>
		internal override BaseModule Get_Module()
		{
			// Uses the payment-method module of orders.
			return _BusinessCore.MicroCore.Orders.PaymentMethod;
		}
		/// <summary>
		/// gets the item at the specified index
		/// </summary>
		/// <param name="index">Zero-based index of the item</param>
		/// <returns></returns>
        public CountryForbiddenDeliveryMethod this[Int32 index]
		{
			get
			{
				return (CountryForbiddenDeliveryMethod)this.GetObject(index);
			}
		}

        /// <summary>
        /// Vrati index objektu v kolekci podle IDCountry
        /// </summary>
        /// <param name="idcountry">ID zeme</param>
        /// <returns></returns>
        public int FindByCountryID(int idcountry)
        {
            // Returns the first match only; -1 means no entry for that country.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDCountry == idcountry)
                    return i;
            }
            return -1;
        }

	}

    /// <summary>
    /// Kolekce zakazanych dopravnich zpusobu ve vazbe na zemi
    /// </summary>
    public class CountryForbiddenDeliveryMethodCollectionForCountry : CountryForbiddenDeliveryMethodCollection
    {
        internal CountryForbiddenDeliveryMethodCollectionForCountry(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }
        internal CountryForbiddenDeliveryMethodCollectionForCountry(BasicCollection inParentCollection) : base(inParentCollection) { }
	}

    /// <summary>
    /// Kolekce zakazanych dopravnich zpusobu ve vazbe na dopravni zpusob
    /// </summary>
    public class CountryForbiddenDeliveryMethodCollectionForDelivery : CountryForbiddenDeliveryMethodCollection
    {
        internal CountryForbiddenDeliveryMethodCollectionForDelivery(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }
        internal CountryForbiddenDeliveryMethodCollectionForDelivery(BasicCollection inParentCollection) : base(inParentCollection) { }
	}
}
