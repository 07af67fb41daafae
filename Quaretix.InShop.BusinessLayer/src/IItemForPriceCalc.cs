/*
 * Price-calculation item that also exposes discounts and selected components.
 */
namespace Quaretix.InShop.BusinessLayer
{
    public interface IItemForPriceCalc : ISubItemForPriceCalc
    {
        ProductDiscountCollection ProductDiscounts{get;}
        IComponentCollection GetSelectedComponents();
    }
}
