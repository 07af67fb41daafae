using System;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// The attributes class for the Country entity: inherits from ISObjectBaseAttributes
	/// <see cref="Quaretix.InShop.MicroCore.Bases.ISObjectBaseAttributes"/>
	/// </summary>
	[Serializable]
	public class CountryAttributes: ISObjectBaseAttributes
	{
		/// <summary>
		/// The ID identifying the count in the Country table.
		/// </summary>
		public int IDCountry = Int32.MinValue;
		
		/// <summary>
		/// Identifies the country in the correspondence module
		/// between the different countries.
		/// </summary>
		public string TextCode = String.Empty;

		/// <summary>
		/// The ID identifying the IDLanguageDependant table record
		/// associated with the ISObject
		/// being dealt with.
		/// </summary>
		public int IDLanguageDependant = Int32.MinValue;

		/// <summary>
		/// Address format for the Country; possible values are:
		/// "<c>STANDARD</c>" and "<c>AMERICAN</c>".
		/// </summary>
		public string AddressFormat = Quaretix.InShop.MicroCore.Users.Subjects.CountryModule.DEFAULT_ADDRESSFORMAT;

		/// <summary>
		/// Flag indicating whether a pertinent country is disabled
		/// Meaning that users from a disabled country can not access system :-).
		/// </summary>
		public bool Disabled = false;

		/// <summary>
		/// IDCountry is the key the generic ISObject base uses.
		/// </summary>
		public override int GetPrimaryKey() {
			return IDCountry;
		}

		public override void SetPrimaryKey(int Value) {
			IDCountry = Value;
		}
	}
}
