/*
 * Declares the PayPay payment for the designer's payments codebook: seven grid settings, with no
 * extra tab and no save step of its own. AfterComponentsCreated shapes the numeric editors and
 * sets the initial state of the Internet and SMS fields from their switches. OnSettingNewValue
 * keeps those states in step when a switch changes and replaces a non-positive expiration with 30.
 * Both rely on the grid item indices following the order of PaymentElements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Codebooks.Payments;
using Quaretix.Utils;
using System.Drawing;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Codebooks.Payments.BuiltInPayments
{
	
	//PayPay

	public class PayPay : IPaymentInterface
	{
		DesignerInfrastructure infrastructure;

		public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
		{
			get
			{
				return infrastructure;
			}
			set
			{
				infrastructure = value;
			}
		}

		List<PaymentElement> paymentElements;

		public System.Drawing.Image PaymetLogo
		{
			get { return Quaretix.Utils.ResourceHelper.GetImage(this.GetType(), "Quaretix.InShop.Designer.Codebooks.Payments.Logotypes.PAYPAY.png"); }
		}

		public string PaymentID
		{
			get { return "PAYPAY"; }
		}

		public string PaymentFriendlyName
		{
			get { return "PayPay"; }
		}

		/// <summary>
		/// Built once on first read, so Infrastructure must be set before. Index order matters: 1
		/// PayOverInternet governs 2 Key and 3 SpecificSymbol, 4 PayOverSMS governs 5
		/// SMSShopIdentity, and 6 is Expiration.
		/// </summary>
		public List<PaymentElement> PaymentElements
		{
			get
			{
				if (paymentElements == null)
				{
					paymentElements = new List<PaymentElement>();
					paymentElements.Add(new PaymentElement("ShopIdentity", infrastructure.LanguageManager.GetString(1040), string.Empty, typeof(string), false));
					paymentElements.Add(new PaymentElement("PayOverInternet", infrastructure.LanguageManager.GetString(1041), false, typeof(bool), false));
					paymentElements.Add(new PaymentElement("Key", infrastructure.LanguageManager.GetString(1042), string.Empty, typeof(string), false));
					paymentElements.Add(new PaymentElement("SpecificSymbol", infrastructure.LanguageManager.GetString(1043), int.MinValue, typeof(int), false));
					paymentElements.Add(new PaymentElement("PayOverSMS", infrastructure.LanguageManager.GetString(1044), false, typeof(bool), false));
					paymentElements.Add(new PaymentElement("SMSShopIdentity", infrastructure.LanguageManager.GetString(1045), string.Empty, typeof(string), false));
					paymentElements.Add(new PaymentElement("Expiration", infrastructure.LanguageManager.GetString(996), int.MinValue, typeof(int), false));
				}
				return paymentElements;
			}

		}

		public bool OnButtonClick(int elementIndex)
		{
			return false;
		}

		/// <summary>
		/// Limits the Key text box (item 2) to 8 characters, and makes SpecificSymbol (item 3, up
		/// to 10 characters) and Expiration (item 6, up to 3) left-aligned whole-number editors. It
		/// then sets the state of items 2 and 3 from the PayOverInternet value and of item 5 from
		/// PayOverSMS; both values must hold bools here or the casts throw.
		/// </summary>
		public void AfterComponentsCreated(object sender)
		{
			((System.Windows.Forms.TextBox)((AVPropertyGrid)sender).Items[2].Component).MaxLength = 8;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[3].Component).TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[3].Component).IgnoreDecimalSeparator = true;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[3].Component).NumberFormat = ((CurrencyEdit)((AVPropertyGrid)sender).Items[3].Component).TruncateNumberFormat = string.Empty;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[3].Component).MaxLength = 10;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[6].Component).TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[6].Component).IgnoreDecimalSeparator = true;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[6].Component).NumberFormat = ((CurrencyEdit)((AVPropertyGrid)sender).Items[6].Component).TruncateNumberFormat = string.Empty;
			((CurrencyEdit)((AVPropertyGrid)sender).Items[6].Component).MaxLength = 3;

			((AVPropertyGrid)sender).SetComponentState(2, (bool)((AVPropertyGrid)sender).Items[1].Value);
			((AVPropertyGrid)sender).SetComponentState(3, (bool)((AVPropertyGrid)sender).Items[1].Value);
			((AVPropertyGrid)sender).SetComponentState(5, (bool)((AVPropertyGrid)sender).Items[4].Value);

		}

		public void OnValueNeeded(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
		{
		}

		public void OnSettingNewValue(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
		{
			// Name matches are case-insensitive; a new PayOverInternet value sets the state of
			// items 2 and 3, and a new PayOverSMS value that of item 5, as AfterComponentsCreated
			// does on load.
			if (element.ValueName.ToLower().CompareTo("payoverinternet") == 0)
			{
				codebook.PropertyGrid.SetComponentState(2, (bool)value);
				codebook.PropertyGrid.SetComponentState(3, (bool)value);
			}
			else
				if (element.ValueName.ToLower().CompareTo("payoversms") == 0)
				{
					codebook.PropertyGrid.SetComponentState(5, (bool)value);
				}
			// Checked separately from the switch branch above. A boxed double of 0 or below, such
			// as -1, becomes 30.0 and is written to grid item 6 so the editor shows it.
			if (element.ValueName.ToLower().CompareTo("expiration") == 0)
				if ((double)value <= 0)
				{
					value = Convert.ToDouble(30);
					codebook.PropertyGrid.Items[6].Value = value;
				}

		}

		public void ShowPaymentForm(PaymentsCodebookEdit codebook)
		{
		}

		public bool ShowFormButton
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// PayPay adds no tab and keeps no state outside the grid, so SaveData below has nothing to
		/// do.
		/// </summary>
		public void AddOnTabControl(System.Windows.Forms.TabControl tabControl)
		{
		}

		public event EventHandler DataChanged;

		#region IPaymentInterface Members


		public void SaveData()
		{
		}

		#endregion

	}
}
