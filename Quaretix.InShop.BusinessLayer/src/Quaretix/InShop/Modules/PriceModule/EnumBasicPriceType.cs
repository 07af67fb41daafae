/*
 * Source of a basic price. PricesForComponent sets COMPONENTOFPRICE when it uses a component's
 * fixed price.
 */
namespace Quaretix.InShop.Modules.PriceModule
{
    public enum EnumBasicPriceType
    {
        ACCOUNT = 1,
        ACCOUNTGROUP = 2,
        PRODUCTASSEBLY = 3,
        PRODUCTEND = 4,
        PRODUCTRECOMMEND = 5,
        PRODUCTBUYING = 6,
        DEFAULT = 7,
        BUYINGPRICEWITHMINMARGIN = 8,
        COMPONENTOFPRICE = 9
    }
}
