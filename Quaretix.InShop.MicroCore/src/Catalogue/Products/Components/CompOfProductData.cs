/*
 * Pairs a component's product base data with its ComponentOfProductAttributes, the input to
 * StoreComponentOfProductData.
 */
using Quaretix.InShop.MicroCore.Catalogue.Products;

namespace Quaretix.InShop.MicroCore.Catalogue.Products.Components
{
	public struct CompOfProductData
	{
	  public ProductBaseData ProductBaseData; 
	  public ComponentOfProductAttributes ComponentOfProduct;
	}
}
