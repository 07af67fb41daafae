using System;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Typed collection of Address objects.
    /// </summary>
    public class AddressCollection : BasicCollection
    {
        /// <summary>
        /// Constructs a default instance of the <see cref="AddressCollection"/> class.
        /// </summary>
        public AddressCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName) { }
        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Subjects.Address;
        }
        /// <summary>
        /// Casts the base item, so an item of another type throws InvalidCastException.
        /// </summary>
        new public Address this[int index]
        {
            get { return ((Address)(base.GetObject(index))); }
        }
    }

    /// <summary>
    /// Has only a parameterless constructor, so no core or name is passed to the base.
    /// </summary>
    public class AccountPartnerCollection : BasicCollection
    {
        /// <summary>
        /// Constructs a default instance of the <see cref="AccountPartnerCollection"/> class.
        /// </summary>
        public AccountPartnerCollection()
        {
        }
    }

    /// <summary>
    /// Typed collection of Subject objects.
    /// </summary>
    public class SubjectCollection : BasicCollection
    {
        /// <summary>
        /// Constructs a default instance of the <see cref="SubjectCollection"/> class.
        /// </summary>
        public SubjectCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName) { }
        internal override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Subjects.Subject;
        }
        /// <summary>
        /// Casts the base item, so an item of another type throws InvalidCastException.
        /// </summary>
        new public Subject this[int index]
        {
            get { return ((Subject)(base.GetObject(index))); }
        }
    }
}
