/*
 * Holds one discount record as a serializable attribute object keyed by IDDiscount, with its
 * value, validity dates, amount and price bounds, and level ID.
 */
using System;
using Quaretix.InShop.DatabaseLayer;


using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
	[Serializable]
	public class DiscountAttributes: ISObjectBaseAttributes
	{
		/// <summary>
		/// The numeric fields, including the double ones, start at Int32.MinValue (-2147483648.0
		/// for doubles) and the dates start at DBEngine.DATETIME_NULL_VALUE, so zero remains an
		/// ordinary value distinct from the starting one.
		/// </summary>
		public int IDDiscount = Int32.MinValue;
		public short DiscountType = 0;
		public double Value = Int32.MinValue;
		public double ValueWithVat = Int32.MinValue;
		public Boolean IsAbsolute = false;
		public DateTime ValidSince = DBEngine.DATETIME_NULL_VALUE;
		public DateTime ValidThru = DBEngine.DATETIME_NULL_VALUE;
		public double MinimumAmount = Int32.MinValue;
		public double MinimumPrice = Int32.MinValue;
		public double MaximumAmount = Int32.MinValue;
		public double MaximumPrice = Int32.MinValue;
		public short AmountDiscountApplicationRule = 0;
		public int IDLevel = Int32.MinValue;

		/// <summary>
		/// Both overrides route the base class key through IDDiscount, so SetPrimaryKey(42) makes
		/// GetPrimaryKey return 42.
		/// </summary>
		public override int GetPrimaryKey() {
			return IDDiscount;
		}

		public override void SetPrimaryKey(int Value) {
			IDDiscount = Value;
		}
	}
}
