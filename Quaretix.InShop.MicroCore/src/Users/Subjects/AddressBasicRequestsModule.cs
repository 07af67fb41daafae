/*
 * Declares private helpers for create, update and delete address requests. Some supply a function
 * class ID, some supply accept info, and some build a log entry. They share no fields and need no
 * call order.
 */
using System.Data.SqlTypes;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Users.Subjects;



namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	public class AddressBasicRequestsModule : BaseModule
	{

		/// <summary>
		/// Every helper here returns 0 and leaves its ref outputs as given.
		/// </summary>
		public AddressBasicRequestsModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		#region CreateAddressLogEntry
		private int CreateAddressLogEntry(int inpAddressID,
										string inpRefusalReason,
										int inpSessionID,
										ref LoggedRequest outLoggedRequest)
		{
			int Result = 0;
			// Always 0; outLoggedRequest is left as given.
			return Result;
		}
		#endregion
	
		#region CreateAddressSupplyFCID
		/// <summary>
		/// The function class ID stays at the caller's value, as in the update and delete suppliers
		/// below, so a caller must set it before relying on it.
		/// </summary>
		private int CreateAddressSupplyFCID(ref int outFunctionClassID)
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region UpdateAddressSupplyAI
		private int UpdateAddressSupplyAI(ref string outAcceptInfo)
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region UpdateAddressSupplyFCID
		private int UpdateAddressSupplyFCID(ref int outFunctionClassID)
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region UpdateAddressLogEntry
		/// <summary>
		/// Unlike the create and delete log-entry helpers, this one takes no address ID or session
		/// ID.
		/// </summary>
		private int UpdateAddressLogEntry(string inpAcceptInfo,
												string inpRefusalReason,
												ref LoggedRequest outLoggedRequest)
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region DeleteAddressLogEntry
		/// <summary>
		/// Accept info comes first and the refusal reason after the address ID; both are strings,
		/// so swapping them would still compile.
		/// </summary>
		private int DeleteAddressLogEntry(string inpAcceptInfo,
												int inpAddressID,
												string inpRefusalReason,
												ref LoggedRequest outLoggedRequest)
		{
			int Result = 0;

			return Result;
		}
		#endregion
		
		#region DeleteAddressSupplyFC
		private int DeleteAddressSupplyFC(ref int outFunctionClassID)
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region DeleteAddressSupplyAI
		private int DeleteAddressSupplyAI(ref string outAcceptInfo)
		{
			int Result = 0;

			return Result;
		}
		#endregion
	
	}
}
