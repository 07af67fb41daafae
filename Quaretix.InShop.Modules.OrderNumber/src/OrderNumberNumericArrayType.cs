/*
 * Counter reset periods, saved as integers in the order-number element config.
 */
namespace Quaretix.InShop.Modules
{
    public enum OrderNumberNumericArrayType
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Yearly = 4,
        OwnDate = 5
    }
}
