/*
 * Component-in-group collection for a group owner; it adds nothing to its base, and the
 * constructor only forwards core, name and owner.
 */
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
namespace Quaretix.InShop.BusinessLayer
{
	public class ComponentInComponentGroupForGroupCollection: ComponentInComponentGroupCollection
	{
		public ComponentInComponentGroupForGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
		{
		}
	}
}
