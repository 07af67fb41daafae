/*
 * Element kinds. The integers are the type prefixes stored in the mask.
 */
namespace Quaretix.InShop.Modules
{
    public enum OrderNumberElementType
    {
        UserText = 1,
        DateTime = 2,
        CustomerNumber = 3,
        OrderNumber = 4
    }
}
