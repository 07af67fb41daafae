/*
 * Typed BasicCollection of Role items, with Get_Module returning the module that BasicCollection
 * loads through.
 */
using Quaretix.InShop.MicroCore.Users.Accounts;
namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Typed collection of Role. It is loaded through the AccountGroup module.
    /// </summary>
    public class RoleCollection: BasicCollection
    {
        /// <summary>
        /// Unowned collection identified by name.
        /// </summary>
        public RoleCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Collection tied to an owning object.
        /// </summary>
        public RoleCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Built from a parent collection.
        /// </summary>
        public RoleCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }


        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Users.Accounts.AccountGroup;
        }


        public Role this[int index]
        {
            // Casts the item GetObject returns. An item of another type raises
            // InvalidCastException.
            get { return (Role)this.GetObject(index); }
        }

    }
}
