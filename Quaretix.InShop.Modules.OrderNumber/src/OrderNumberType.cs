/*
 * Counter kinds, stored as integers in the order-number element config.
 */
namespace Quaretix.InShop.Modules
{
    public enum OrderNumberType
    {
        GlobalOrderNumber = 0,
        OrderNumber = 1,
        CustomerOrderNumber = 2,
    }
}
