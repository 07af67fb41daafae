using System;

using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// FirmData aggregates together attributes of the firm
	/// </summary>
	/// <remarks>
	/// Certain important sections of databse do not have an object in the class 
	/// attributes to: gordier the data has and defines default relations
	/// to the Firm object
	/// employed in data transfers related to the Firm object.
	/// </remarks>
	public class FirmData: GenISObjectData
	{
		/// <summary>
		/// Object FirmAttributes
		/// </summary>
		public FirmAttributes Firm ;
	}
}
