using System;

namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Database constants shared by the attribute classes.
	/// </summary>
	public class DBConst
	{
		/// <summary>
		/// Key of a record not yet stored (invalid or unassigned). Int32.MinValue is the value
		/// BaseModule sends to the database as NULL.
		/// </summary>
		public const int cnstInvalOrUnass = Int32.MinValue;
	}
}
