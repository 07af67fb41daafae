using System.Data; using System.Xml; using System.Text;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Modules.Discussions
{
	#region ForumCollection
	/// <summary>
	/// Summary description for ForumCollection.
	/// </summary>
	public class ForumCollection: BasicCollection
	{

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="inpName"></param>
		public ForumCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
		{
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="inpName"></param>
		/// <param name="Owner"></param>
		public ForumCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
		{
		}

		/// <summary>
		/// Property
		/// </summary>
		public Forum this[int index]
		{
			// The cast throws InvalidCastException if an element is not a Forum.
			get { return (Forum) this.GetObject(index); }
		}
	}
	/// <summary>
	/// 
	/// </summary>
	public class ForumCollectionForProfile : ForumCollection
	{
		 
		/// <summary>
		/// 
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="inpName"></param>
		/// <param name="Owner"></param>
		public ForumCollectionForProfile(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
		{
		}
	}
	#endregion
}
