/*
 * Serializable record of one property value chosen for an ordered product. It holds the chosen
 * date, number, flag and text values, the charge with and without VAT, and the keys of the ordered
 * product, the property and the chosen text value.
 */
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.MicroCore.Orders.OrderProducts
{
	[System.Serializable]
	public class DecidedProductPropertyAttributes: ISObjectBaseAttributes
	{
		#region Members

		public int IDDecidedProductProperty = int.MinValue;

		public System.DateTime ChosenDateValue = DBEngine.DATETIME_NULL_VALUE;

		public double ChosenFloatValue = -2147483648.0;

		/// <summary>
		/// A bool has no spare value, so an unset flag and a chosen false look the same.
		/// </summary>
		public bool ChosenBoolValue = false;

		public double Charge = -2147483648.0;
		public double ChargeWithVat = -2147483648.0;

		public int IDOrderedProductBase = int.MinValue;

		public int IDProperty = int.MinValue;

		public short Type = 0;

		//String property values (differ from Merch and Customer view)
		public string ChosenStringValueForMerch = string.Empty;
		public string ChosenStringValueForCust = string.Empty;
		public string PropertyNameForMerch = string.Empty;
		public string PropertyNameForCust = string.Empty;

		public int IDChosenTextValue = int.MinValue;

		#endregion

		public override int GetPrimaryKey()
		{
			return IDDecidedProductProperty;
		}

		public override void SetPrimaryKey(int Value)
		{
			IDDecidedProductProperty = Value;
		}
	}
}
