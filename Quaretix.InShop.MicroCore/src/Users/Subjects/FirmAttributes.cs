using System;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	/// <summary>
	/// The attributes class for the Firm entity: inherits from ISObjectBaseAttributes
	/// <see cref="Quaretix.InShop.MicroCore.Bases.ISObjectBaseAttributes"/>
	/// </summary>
	public class FirmAttributes: ISObjectBaseAttributes
	{
		/// <summary>
		/// IDFirm is the key the generic ISObject code uses to load and save firms.
		/// </summary>
		public override int GetPrimaryKey() {
			return IDFirm;
		}

		public override void SetPrimaryKey(int Value) {
			IDFirm = Value;
		}
		/// <summary>
		/// The ID identifying the count in the Firm table.
		/// </summary>
		public int IDFirm = Int32.MinValue;
		
		/// <summary>
		/// The name of the company.
		/// </summary>
		public string CompanyName = String.Empty;
		
		/// <summary>
		/// Identification number of a company by the current law.
		/// </summary>
		public string CompanyID = String.Empty;

		/// <summary>
		/// Tax identification number of the company.
		/// </summary>
		public string TaxID = String.Empty;

		/// <summary>
		/// ID identifying the firm's address in the Address table.
		/// </summary>
		public int IDFirmAddress = Int32.MinValue;
		
		/// <summary>
		/// Indicates whether a firm is a tax payer.
		/// </summary>
		public bool TaxPayer = true;
	}
}
