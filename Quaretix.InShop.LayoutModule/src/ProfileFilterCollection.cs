/*
 * Declares a collection type for profile filters that passes its business core, name and optional
 * owner straight to BasicCollection. Two subclasses each make one owner constructor public, one
 * for a Filter owner and one for a Profile owner.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.LayoutModule
{
	public class ProfileFilterCollection : BasicCollection
	{
		#region constructors
		public ProfileFilterCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore,inpName){}
		/// <summary>
		/// The owner constructors are protected, so outside code builds an owned collection only
		/// through the Filter- or Profile-specific subclass below.
		/// </summary>
		protected ProfileFilterCollection(BusinessCore inpBussinessCore, string inpName, Filter Owner) : base(inpBussinessCore,inpName,Owner) {}
		protected ProfileFilterCollection(BusinessCore inpBussinessCore, string inpName, Profile Owner) : base(inpBussinessCore,inpName,Owner) {}
		#endregion
	}

	public class ProfileFilterForFilterCollection : ProfileFilterCollection
	{
		#region constructors
		public ProfileFilterForFilterCollection(BusinessCore inpBussinessCore, string inpName, Filter Owner) : base(inpBussinessCore,inpName,Owner) {}
		#endregion
	}

	public class ProfileFilterForProfileCollection : ProfileFilterCollection
	{
		#region constructors
		public ProfileFilterForProfileCollection(BusinessCore inpBussinessCore, string inpName, Profile Owner) : base(inpBussinessCore,inpName,Owner) {}
		#endregion
	}
}
