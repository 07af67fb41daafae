/*
 * Contract for building formatted order numbers and reporting the counter kind and reset date.
 */
namespace Quaretix.InShop.Modules
{
    using System;

    public interface IOrderNumberConstructor
    {
        OrderNumberType GetOrderNumberType();
        string GetOrderNumber(int orderNumber, int customerNumber);
        DateTime GetNumericArrayResetDate();
    }
}
