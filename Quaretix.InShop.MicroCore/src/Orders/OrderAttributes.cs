/*
 * Holds one order's stored values as public fields, with IDOrder serving as the primary key
 * through the GetPrimaryKey and SetPrimaryKey overrides of ISObjectBaseAttributes. Fields start at
 * placeholder values. Ids and the numeric price, discount and point fields start at
 * Int32.MinValue, and dates start at DBEngine.DATETIME_NULL_VALUE. Strings start empty, every flag
 * starts false, and both state fields start at 1.
 */
namespace Quaretix.InShop.MicroCore.Orders
{
	using System;

	using Quaretix.InShop.DatabaseLayer;
	using Quaretix.InShop.MicroCore.Catalogue;
	using Quaretix.InShop.MicroCore.Catalogue.Products;
	using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
	using Quaretix.InShop.MicroCore.Orders.OrderProducts;

	/// <summary>
	/// All state lives in public fields, and [Serializable] lets runtime serialization carry them.
	/// </summary>
	[Serializable]
	public class OrderAttributes : ISObjectBaseAttributes
	{
		#region Native code - public methods
		// *--------------------------------------------------------
		// | Método: GetPrimaryKey()
		// *--------------------------------------------------------
		public override int GetPrimaryKey ()

		{
			// A new instance reports Int32.MinValue here until SetPrimaryKey or a direct
			// assignment changes IDOrder.
			return IDOrder;
		}

		// *--------------------------------------------------------
		// | Método: SetPrimaryKey()
		// *--------------------------------------------------------
		public override void SetPrimaryKey (int Value)

		{
			// The key is written straight into IDOrder as given, with no range check.
			IDOrder = Value;
		}
		#endregion // Native code - public methods

		public int IDOrder = Int32.MinValue;
		public string DocumentNumber = String.Empty;
		public string SubjectInfo = String.Empty;
		/// <summary>
		/// The five date fields all share DBEngine's DATETIME_NULL_VALUE as their starting value.
		/// </summary>
		public DateTime CreatedOn = DBEngine.DATETIME_NULL_VALUE;
		public DateTime AcceptedOn = DBEngine.DATETIME_NULL_VALUE;
		public DateTime ExecutedOn = DBEngine.DATETIME_NULL_VALUE;
		public DateTime CancelPossibleTill = DBEngine.DATETIME_NULL_VALUE;
		public DateTime ExpiresOn = DBEngine.DATETIME_NULL_VALUE;
		/// <summary>
		/// OrderState is an Int16 starting at 1, while InnerOrderState is an int that also starts
		/// at 1.
		/// </summary>
		public Int16 OrderState = 1;
		public bool CancelRequested = false;
		public bool CancelDueToMergeRequested = false;
		public bool SequentialExecutionRequested = false;
		public bool ExecuteSequentially = false;
		public bool Accounted = false;
		/// <summary>
		/// Double fields start at Int32.MinValue converted to double, which is exactly
		/// -2147483648.0.
		/// </summary>
		public double ExchangeRateUsedForConversion = Int32.MinValue;
		public string Comment = String.Empty;
		public double CustomerPrice = Int32.MinValue;
		public double CustomerPriceWithVAT = Int32.MinValue;
		public double CustomerPriceAndPostagePacking = Int32.MinValue;
		public double CustomerPriceAndPostagePackingWithVAT = Int32.MinValue;
		public double CustomerPriceAndPayment = Int32.MinValue;
		public double CustomerPriceAndPaymentWithVAT = Int32.MinValue;
		public double MerchantPrice = Int32.MinValue;
		public double MerchantPriceWithVAT = Int32.MinValue;
		public double MerchantPriceAndPostagePacking = Int32.MinValue;
		public double MerchantPriceAndPostagePackingWithVAT = Int32.MinValue;
		public double MerchantPriceAndPayment = Int32.MinValue;
		public double MerchantPriceAndPaymentWithVAT = Int32.MinValue;
		public int IDCurrency = Int32.MinValue;
		public int IDRootCurrency = Int32.MinValue;
		public int IDOrderingAccount = Int32.MinValue;
		public int IDAccountPartner = Int32.MinValue;
		public int IDMergingOrder = Int32.MinValue;
		public int IDDeliveryAddress = Int32.MinValue;
		public int IDInvoiceAddress = Int32.MinValue;
		public int InnerOrderState = 1;
		public bool PreOrder = false;
		public String ExtraPay = String.Empty;
		public String LanguageCode = String.Empty;
		public String IPAddress = String.Empty;
		public int IDAuctionTransaction = Int32.MinValue;
		public int IDAuctionProvider = Int32.MinValue;
		public int IDVisit = Int32.MinValue;
		public String Domain = String.Empty;
		public String Report = String.Empty;
		public double UsedPoints = Int32.MinValue;
		public double GainedPoints = Int32.MinValue;
		public double VolumeDiscountValue = Int32.MinValue;
		public double OtherDiscountsValue = Int32.MinValue;
		public double VolumeDiscountValueWithVat = Int32.MinValue;
		public double OtherDiscountsValueWithVat = Int32.MinValue;
		public bool CreatedByAdmin = false;
	}
}
