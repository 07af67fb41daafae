/*
 * Plain attribute record for an amount-based price-list row that links a product and a price list
 * with a minimum amount and a description; the row ID is the primary key read and written through
 * GetPrimaryKey and SetPrimaryKey.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
namespace Quaretix.InShop.BusinessLayer
{
	public class ProductAmountPriceListAttributes : Quaretix.InShop.MicroCore.BaseAttributes
	{
        public int IDRow = System.Int32.MinValue;
		public String Description = String.Empty;
		public System.Double MinimumAmount = System.Int32.MinValue;
		public int IDProduct = System.Int32.MinValue;
		public int IDPriceList = System.Int32.MinValue;
		
		public ProductAmountPriceListAttributes() : base()
		{
		}
        public override int GetPrimaryKey()
        {
            return IDRow;
        }
        public override void SetPrimaryKey(int Value)
        {
            IDRow = Value;
        }
	}
}
