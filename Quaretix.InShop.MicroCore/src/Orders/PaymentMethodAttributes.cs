/*
 * Carries one payment method's column values, keyed by IDPaymentMethod through the primary-key
 * overrides. Usage starts enabled and AccountType starts at 0.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.DatabaseLayer;



namespace Quaretix.InShop.MicroCore.Orders
{
	public class PaymentMethodAttributes : ISObjectBaseAttributes
	{
        public override int GetPrimaryKey()
        {
            return IDPaymentMethod;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDPaymentMethod = Value;
        }

		public int IDPaymentMethod = System.Int32.MinValue;
		
		public bool UsageEnabled = true;

		/// <summary>
		/// Prices and limits default to Int32.MinValue converted to double, -2147483648.0, not to
		/// zero, so a check for an unset value must compare against that number.
		/// </summary>
		public double PaymentPrice = System.Int32.MinValue;
		public double PaymentPriceWithVat = System.Int32.MinValue;
		public double PaymentDiscount = System.Int32.MinValue;

		public int IDLanguageDependant = System.Int32.MinValue;
		public int IDCurrency = System.Int32.MinValue;
		public int IDVATRate = System.Int32.MinValue;

		public short AccountType = 0;
		public int IDParentPayment = System.Int32.MinValue;

		public double MinPrice = System.Int32.MinValue;
		public double MaxPrice = System.Int32.MinValue;

		public PaymentMethodAttributes() : base()
		{
		}

	}
}
