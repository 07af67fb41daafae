/*
 * A named collection of ProductInDiscount objects used for exchange. Items are fetched by index
 * through the discount module of the price catalogue.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.BusinessLayer
{
	public class ProductInDiscountCollectionForExchange : BasicCollection
	{
		public ProductInDiscountCollectionForExchange(BusinessCore inpBussinessCore, string inpName ) : base (inpBussinessCore, inpName)
		{
		}
	
		public ProductInDiscountCollectionForExchange(BasicCollection inParentCollection) : base (inParentCollection)
		{
		}

		/// <summary>
		/// All items in this collection are resolved through this module.
		/// </summary>
		internal override BaseModule Get_Module() { return _BusinessCore.MicroCore.Catalogue.Prices.Discount; }

		#region Properties


		/// <summary>
		/// The cast fails if GetObject returns anything other than a ProductInDiscount.
		/// </summary>
		public ProductInDiscount this[int index]
		{ get { return (ProductInDiscount) GetObject(index); } }

		#endregion

	}
}
