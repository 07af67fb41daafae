/*
 * Declares a typed collection of PropertyInPropertyGroup objects and a subclass for use under a
 * property group. Both are built either from a business core, a name and an owning object, or from
 * a parent collection, and pass these unchanged to BasicCollection. The subclass adds nothing but
 * its constructors, so it differs only as a distinct type.
 */
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
namespace Quaretix.InShop.BusinessLayer {
    #region class PropertyInPropertyGroupCollection

    /*                                    

      PropertyInPropertyGroupCollection   

    */
    public class PropertyInPropertyGroupCollection : BasicCollection {

        #region Constructors
        public PropertyInPropertyGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) {
        } // PropertyInPropertyGroupCollection

        public PropertyInPropertyGroupCollection(BasicCollection inParentCollection) : base(inParentCollection) { } // PropertyInPropertyGroupCollection

        #endregion

        /// <summary>
        /// Casts the item from GetObject, so every item is expected to be a
        /// PropertyInPropertyGroup.
        /// </summary>
        public PropertyInPropertyGroup this[int index] {
            get {
                return (PropertyInPropertyGroup)GetObject(index);
            }
        }
    } // PropertyInPropertyGroupCollection

    #endregion



    #region class PropertyInPropertyGroupCollectionForPropertyGroup

    /*                                    

      PropertyInPropertyGroupCollectionForPropertyGroup   

    */
    public class PropertyInPropertyGroupCollectionForPropertyGroup
        : PropertyInPropertyGroupCollection
    {

        #region Constructors
        public PropertyInPropertyGroupCollectionForPropertyGroup(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) {
        } // PropertyInPropertyGroupCollectionForPropertyGroup

        public PropertyInPropertyGroupCollectionForPropertyGroup(BasicCollection inParentCollection) : base(inParentCollection) { } // PropertyInPropertyGroupCollectionForPropertyGroup

        #endregion

    } // PropertyInPropertyGroupCollectionForPropertyGroup

    #endregion





}
