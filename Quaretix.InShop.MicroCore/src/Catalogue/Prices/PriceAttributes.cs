/*
 * Serializable holder for one price with its currency, product and price list keys. Each field
 * starts at int.MinValue or, for the doubles, at the equal value -2147483648.0.
 */
namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
	[System.Serializable]
	public class PriceAttributes: BaseAttributes
	{
		#region Members

		public int IDPrice = int.MinValue;

		public double Value = -2147483648.0;
		public double ValueWithVat = -2147483648.0;

		public int IDCurrency = int.MinValue;

		public int IDProduct = int.MinValue;

		public int IDPriceList = int.MinValue;

		public double MinAmount = -2147483648.0;

		#endregion

		public override int GetPrimaryKey()
		{
			return IDPrice;
		}

		public override void SetPrimaryKey(int Value)
		{
			IDPrice = Value;
		}
	}
}
