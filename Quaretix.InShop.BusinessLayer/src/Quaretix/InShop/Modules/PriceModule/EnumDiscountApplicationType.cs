/*
 * Members start at 1, so default(EnumDiscountApplicationType), which is 0, is none of them.
 */
namespace Quaretix.InShop.Modules.PriceModule
{
    public enum EnumDiscountApplicationType
    {
        MAX = 1,
        PRIORITY = 2,
        SUM = 3,
    }
}
