
/*
 * Kinds of relation between products, such as grouped, recommended or alternative.
 */
namespace Quaretix.InShop.Designer.Modules
{
	public enum ProductsRelationsType { BandedProducts, GroupedProducts, RecommendedProducts, SpeciallyRecommendedProducts, AlternativeProducts}
}
