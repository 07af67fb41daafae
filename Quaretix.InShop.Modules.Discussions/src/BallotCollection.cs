using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules.Discussions
{
	#region BallotCollection
	/// <summary>
	/// Summary description for BallotCollection.
	/// </summary>
	public class BallotCollection: BasicCollection
	{
		/// <summary>
		/// This constructor does not call a base constructor that takes a business core, and its
		/// loop body is empty, so Count has no effect on the collection.
		/// </summary>
		public BallotCollection(int Count)
		{
			for (int i = 0; i < Count; i++)
			{
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="inpName"></param>
		public BallotCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
		{
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="inpBussinessCore"></param>
		/// <param name="inpName"></param>
		/// <param name="Owner"></param>
		public BallotCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
		{
		}

		/// <summary>
		/// Property
		/// </summary>
		public Ballot this[int index]
		{
			// The cast throws InvalidCastException if the underlying collection holds an object
			// that is not a Ballot.
			get { return (Ballot) this.GetObject(index); }
		}
	}
	#endregion
}
