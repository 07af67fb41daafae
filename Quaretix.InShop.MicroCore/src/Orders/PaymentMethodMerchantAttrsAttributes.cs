/*
 * Holds one Name/Value pair linked to a payment method by IDPaymentMethod. IDRow is the key behind
 * the primary-key overrides, and both IDs start at Int32.MinValue.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;



namespace Quaretix.InShop.MicroCore.Orders
{
	public class PaymentMethodMerchantAttrsAttributes : BaseAttributes
	{
		public override void SetPrimaryKey(int Value)
		{
			IDRow = Value;
		}

		public override int GetPrimaryKey()
		{
			return IDRow;
		}

		public int IDRow = System.Int32.MinValue;
		public string Name = string.Empty;
		public string Value = string.Empty;
		public int IDPaymentMethod = System.Int32.MinValue;


		public PaymentMethodMerchantAttrsAttributes()
			: base()
		{
		}
	}
}
