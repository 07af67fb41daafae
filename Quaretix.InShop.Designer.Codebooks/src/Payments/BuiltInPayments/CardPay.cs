/*
 * Describes the CardPay payment method to the shop designer: an ID, a display name, an embedded
 * logo and six settings shown in a property grid. PaymentElements builds the settings once, taking
 * their captions from the infrastructure's language manager, so Infrastructure must be assigned
 * before that property is first read. After the grid creates its editors, AfterComponentsCreated
 * reshapes the editor at index 5 into a left-aligned field of up to three characters.
 * OnSettingNewValue then replaces any non-positive Expiration value with 30. The remaining
 * interface hooks do nothing here.
 */
namespace Quaretix.InShop.Designer.Codebooks.Payments.BuiltInPayments
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.Modules;
    using Quaretix.Utils;

    public class CardPay : IPaymentInterface
    {
        #region IPaymentInterface Members

        /// <summary>
        /// Set from outside through Infrastructure, and read only when PaymentElements builds its
        /// list.
        /// </summary>
        DesignerInfrastructure infrastructure;
        public DesignerInfrastructure Infrastructure
        {
            get { return this.infrastructure; }
            set { this.infrastructure = value; }
        }

        #endregion

        public Image PaymetLogo
        {
            get { return ResourceHelper.GetImage(this.GetType(), "Quaretix.InShop.Designer.Codebooks.Payments.Logotypes.CARDPAY.png"); }
        }

        public string PaymentID
        {
            get { return "CARDPAY"; }
        }

        public string PaymentFriendlyName
        {
            get{return "CardPay, Tatra banka";}
        }

        List<PaymentElement> paymentElements;
        public List<PaymentElement> PaymentElements
        {
            get 
            {
                // The list is created on the first read and cached, so later reads return the same
                // instance and the captions keep the language that was active at that first read.
                if (this.paymentElements == null)
                {
                    this.paymentElements = new List<PaymentElement>();
                    this.paymentElements.Add(new PaymentElement("ShopIdentity", this.infrastructure.LanguageManager.GetString(1005), string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("Key", this.infrastructure.LanguageManager.GetString(1007), string.Empty, typeof(string), false));                    
                    this.paymentElements.Add(new PaymentElement("Test", this.infrastructure.LanguageManager.GetString(1008), false, typeof(bool), false));
                    this.paymentElements.Add(new PaymentElement("ReplySMS", this.infrastructure.LanguageManager.GetString(1009), string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("ReplyEmail", this.infrastructure.LanguageManager.GetString(1010), string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("Expiration", this.infrastructure.LanguageManager.GetString(996), Int32.MinValue, typeof(Int32), false));
                }
                return this.paymentElements;
            }
        }

        #region IPaymentInterface Members
                
        public bool OnButtonClick(int elementIndex)
        {
            // not used
            return false;
        }

        #endregion


        /// <summary>
        /// Index 5 matches Expiration's position as the sixth element added above. Setting an empty
        /// number format and ignoring the decimal separator, together with three as the maximum
        /// length, limits the field to at most three characters with no decimal separator.
        /// </summary>
        public void AfterComponentsCreated(object sender)
        {            
            ((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).TextAlign = HorizontalAlignment.Left;
            ((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).IgnoreDecimalSeparator = true;
            ((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).NumberFormat = ((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).TruncateNumberFormat = string.Empty;
            ((CurrencyEdit)((AVPropertyGrid)sender).Items[5].Component).MaxLength = 3;
        }


        #region IPaymentInterface Members


        public void OnValueNeeded(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {            
        }

        public void OnSettingNewValue(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {            
            // The name is compared case-insensitively, and value is unboxed as a double. For
            // example, 0 or -5 becomes 30.0, while 45 passes through unchanged.
            if (element.ValueName.ToLower().CompareTo("expiration") == 0)
                if ((double)value <= 0)
                {
                    value = Convert.ToDouble(30);
                    // The replacement is also written back to grid item 5 so the editor shows 30
                    // instead of the rejected input.
                    codebook.PropertyGrid.Items[5].Value = value;
                }
        }

        public void ShowPaymentForm(PaymentsCodebookEdit codebook)
        {
            
        }

        public bool ShowFormButton
        {
            get { return false; }
        }

        public void AddOnTabControl(TabControl tabControl)
        {

        }

        public event EventHandler DataChanged;

        public void SaveData()
        {

        }

        #endregion
    }

}
