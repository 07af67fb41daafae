/*
 * Business object for a product's component inside a product component group. It adds only
 * constructors and otherwise behaves like DefaultComponentForCompGroup. The two internal
 * constructors take the assembly product from inComponentGroup.ProductAssembly instead of as a
 * separate argument, and otherwise hand their arguments to the base unchanged.
 */
using System.Reflection;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue;

namespace Quaretix.InShop.BusinessLayer {
    /// <summary>
    /// Propagate all attributes and connected object from callection ComponentOfProduct
    /// Own atributes is Default Flag
    /// </summary>
    public class ComponentForProductCompGroup : DefaultComponentForCompGroup {
        #region constructors
        public ComponentForProductCompGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public ComponentForProductCompGroup(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property) {
        }
        /// <summary>
        /// inComponentGroup must not be null here, because ProductAssembly is read from it before
        /// the base constructor's null check runs; a null group gives a NullReferenceException
        /// instead of ENullObject.
        /// </summary>
        internal ComponentForProductCompGroup(BusinessCore inBusinessCore, ComponentOfProduct Component,
            ComponentGroupForProduct inComponentGroup, bool CreateNewIfNotExists)
            : base(inBusinessCore, Component, inComponentGroup, inComponentGroup.ProductAssembly, CreateNewIfNotExists) {
            _ComponentOfProduct = Component;
        }
        public ComponentForProductCompGroup(BusinessCore inBusinessCore,
            PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects) {
        }
        public ComponentForProductCompGroup(BusinessCore inBusinessCore,
            PropertyInfo[] propertyInfos, object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects) {
        }
        internal ComponentForProductCompGroup(BusinessCore inBusinessCore, Product inProduct, ComponentGroupForProduct inComponentGroup,
                                              bool CreateNewIfNotExists)
            : base(inBusinessCore, inProduct, inComponentGroup, inComponentGroup.ProductAssembly, CreateNewIfNotExists) {
        }
        #endregion
    }
}
