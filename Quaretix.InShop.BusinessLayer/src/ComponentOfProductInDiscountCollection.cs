/*
 * Typed collection of the components in a product breakdown used for discounts, bound through
 * Get_Module to the price module's Discount module.
 */
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
using Quaretix;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce komponent v rozpadu produktu pro slevy
    /// </summary>
	public class ComponentOfProductInDiscountCollection: BasicCollection
	{
		public ComponentOfProductInDiscountCollection(BusinessCore inpBussinessCore, string inpName)
			: base(inpBussinessCore, inpName)
		{
        }

		public ComponentOfProductInDiscountCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
			: base(inpBussinessCore, inpName, Owner)
		{
        }

		internal override MicroCore.BaseModule Get_Module()
		{
            return _BusinessCore.MicroCore.Catalogue.Prices.Discount;
		}
		
		/// <summary>
		/// Casts the base collection's object at the given index; an item of any other type would
		/// fail the cast.
		/// </summary>
		public ComponentOfProductInDiscount this[int index]
		{
			get { return (ComponentOfProductInDiscount) GetObject(index); }
		}
	}
}
