using System.Security.Principal;

namespace Quaretix.InShop.Modules.StatLog
{
	/// <summary>
	/// Plain data holder for one statistics log entry. Numeric fields default to 0 and Remark to an
	/// empty string, so an entry that sets nothing still carries a non-null Remark.
	/// </summary>
	public class LogActionInfo
	{
		/// <summary>
		/// Identifier of the item or resource the action was performed on. Can be -1.
		/// </summary>
		public int IDItem;

		/// <summary>
		/// Identifier of the level of action (e.g. warning,debug, ...). Can be -1;
		/// </summary>
		public int IDLevel;

		/// <summary>
		/// Optional count that can be added in association with the action being performed
		/// (e.g. size of uploaded file)
		/// </summary>
		public double AddedCount = 0;

		/// <summary>
		/// Result of the action (true - success, false - fail)
		/// </summary>
		public bool ActionResult;

		/// <summary>
		/// Additional string data (e.g. referal url)
		/// </summary>
		public string Remark = "";

		/// <summary>
		/// Additional information (e.g. size of uploaded file)
		/// </summary>
		public int Par1;

		/// <summary>
		/// Additional information (e.g. size of uploaded file)
		/// </summary>
		public int Par2;

		/// <summary>
		/// Additional information (e.g. size of uploaded file)
		/// </summary>
		public int Par3;
	}
}
