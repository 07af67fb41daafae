/*
 * Holds one currency's attribute values as a serializable record. GetPrimaryKey and SetPrimaryKey
 * map the base class's generic key onto IDCurrency, and fields that have not been loaded keep
 * sentinel defaults.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.MicroCore.Users;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices {
	[Serializable]
	public class CurrencyAttributes : ISObjectBaseAttributes {

		/// <summary>
		/// Int32.MinValue marks an unset ID here and in IDLanguageDependant and IDDualCurrency.
		/// </summary>
		public int			IDCurrency									= Int32.MinValue;
		public string		Code												= String.Empty;
		public string    Symbol											= String.Empty;
		public bool			IsRoot											= false;
		/// <summary>
		/// A double field given Int32.MinValue starts at -2147483648.0 as its unset value, and so
		/// do the dual rate and the two dual rounding fields.
		/// </summary>
		public double		RootCurrencyExchangeRate		= Int32.MinValue;
		public int			IDLanguageDependant					= Int32.MinValue;
		/// <summary>
		/// These defaults match CurrencyModule.DEFAULT_CURRENCYFORMAT, DEFAULT_PRODUCTROUNDING and
		/// DEFAULT_ORDERROUNDING; change both together.
		/// </summary>
		public string		CurrencyFormat							= "STANDARD";
		public double		RoundProductPrice						= 0.5;
		public double		RoundOrderPrice							= 0.5;
		public int			IDDualCurrency							= Int32.MinValue;
		public double		DualCurrencyRate						= Int32.MinValue;
		public double		DualRoundProductPrice				= Int32.MinValue;
		public double		DualRoundOrderPrice					= Int32.MinValue;
		public string		DualCurrencyFormat					= String.Empty;
		public short		DualCurrencyRoundType				= 0;
		public string		DualPriceFormat							= String.Empty;

		// Constructor

		public CurrencyAttributes() { }

		// Public methods
 
		public override int GetPrimaryKey() {
			return IDCurrency;
		}

		public override void SetPrimaryKey(int Value) {
			this.IDCurrency = Value;
		}
	}
}
