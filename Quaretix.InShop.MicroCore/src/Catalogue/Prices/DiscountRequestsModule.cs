/*
 * Groups private discount-request operations on a module tied to the shared core through
 * BaseModule. Each operation declares a zero result and returns it without reading its parameters,
 * so every call yields 0 and any ref argument keeps the value the caller passed in.
 */
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Catalogue.Prices;


namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
	/// <summary>
	/// Obsluha formularove definice (DF).
	/// </summary>
	public class DiscountRequestsModule : Quaretix.InShop.MicroCore.BaseModule
	{
		/// <summary>
		/// Hands the core module to BaseModule; nothing else is initialised here.
		/// </summary>
		public DiscountRequestsModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}


		#region IncludeComponentOfProductToDiscountReq
		private int IncludeComponentOfProductToDiscountReq()
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region ExcludeComponentOfProductFromDiscountReq
		private int ExcludeComponentOfProductFromDiscountReq()
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region IncludeAccountGroupToDiscountReq
		private int IncludeAccountGroupToDiscountReq()
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region ExcludeAccountGroupFromDiscountReq
		private int ExcludeAccountGroupFromDiscountReq()
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region IncludeAccountToDiscountRequest
		/// <summary>
		/// Neither inpAccountID nor inpDiscountID is read, so the result is 0 for any pair of IDs,
		/// including zero or negative ones.
		/// </summary>
		private int IncludeAccountToDiscountRequest(int inpAccountID, int inpDiscountID)
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region ExcludeAccountFromDiscountRequest
		private int ExcludeAccountFromDiscountRequest()
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region IncludeProductToDiscountRequest
		private int IncludeProductToDiscountRequest()
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region ExcludeProductFromDiscountRequest
		private int ExcludeProductFromDiscountRequest()
		{
			int Result = 0;

			return Result;
		}
		#endregion

		#region AssignDiscountToLevelRequest
		/// <summary>
		/// Prideli cenove uroven k cennemu zaznamu.
		/// </summary>
		/// <param name="inpDiscountID">Identifikacni číslo slevy.</param>
		/// <param name="inpLevelID">Identifikacni číslo přiřazované úrovně.</param>
		private int AssignDiscountToLevelRequest(int inpDiscountID, int inpLevelID, int inpSessionID, ref string outRefusalReason)
		{
			// outRefusalReason is taken by ref but never assigned, so the caller's string, empty
			// or not, comes back unchanged along with the result 0.
			int Result = 0;

			return Result;
		}
		#endregion
	}
}
