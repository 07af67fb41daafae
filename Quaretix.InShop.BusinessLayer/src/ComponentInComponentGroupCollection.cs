/*
 * Typed list wrapper over BasicCollection that hands out its items as ComponentInComponentGroup,
 * with the module used for loading fixed by Get_Module.
 */
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Typed collection of ComponentInComponentGroup. Get_Module returns the Currency module as the
    /// data source.
    /// </summary>
    public class ComponentInComponentGroupCollection : BasicCollection
    {
        /// <summary>
        /// Unowned collection identified only by its name.
        /// </summary>
        public ComponentInComponentGroupCollection(BusinessCore inpBussinessCore, string inpName) : 
                base(inpBussinessCore, inpName)
        {
        }
        
        /// <summary>
        /// Collection tied to an owning object, the form used by
        /// ComponentInComponentGroupForGroupCollection.
        /// </summary>
        public ComponentInComponentGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : 
                base(inpBussinessCore, inpName, Owner)
        {
        }
        
        /// <summary>
        /// Collection built from an ObjectAttributesList supplied by the caller.
        /// </summary>
        public ComponentInComponentGroupCollection(BusinessCore inpBussinessCore, Quaretix.InShop.MicroCore.ObjectAttributesList objAttrsList) : 
                base(inpBussinessCore, objAttrsList)
        {
        }
        
        /// <summary>
        /// BasicCollection calls this to pick the module it works through.
        /// </summary>
        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }
        
        public ComponentInComponentGroup this[int index]
        {
            get
            {
                // The item is cast from GetObject, so an item of another type raises
                // InvalidCastException.
                return ((ComponentInComponentGroup)(this.GetObject(index)));
            }
        }
    }
}
