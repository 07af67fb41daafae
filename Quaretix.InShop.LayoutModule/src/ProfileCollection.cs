using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Represents complete collection of Profiles for current BusinessCore instance–language independent.
    /// </summary>
    public class ProfileCollection : BasicCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: MyProfilesActiveOnly.</param>
        public ProfileCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }
    }
}
