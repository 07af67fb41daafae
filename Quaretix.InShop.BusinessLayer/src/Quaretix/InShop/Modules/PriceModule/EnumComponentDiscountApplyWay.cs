/*
 * Scopes tested by ComponentOfProduct.SupportDiscount; ALL (3) satisfies either product scope.
 */
namespace Quaretix.InShop.Modules.PriceModule
{
    public enum EnumComponentDiscountApplyWay
    {
        ONLYCOMPONENT = 0,
        COMPONENTPRODUCT = 1,
        GROUPPRODUCT = 2,
        ALL = 3,
    }
}
