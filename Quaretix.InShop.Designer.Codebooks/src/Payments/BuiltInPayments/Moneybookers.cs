/*
 * Describes one payment method to the shop designer: a fixed ID, display name and logo, plus a
 * list of eight settings built on first read, with labels looked up through the language manager.
 * Once a property grid has created editors for those settings, AfterComponentsCreated hooks
 * validation onto the email and language boxes and sets input limits. Invalid input shows as a
 * light salmon background, and caught exceptions are logged through ProtocolSender. Infrastructure
 * must be assigned before PaymentElements is first read, since every label lookup goes through it.
 */
namespace Quaretix.InShop.Designer.Codebooks.Payments.BuiltInPayments
{
    using Quaretix.InShop.Designer.Codebooks.Properties;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Designer.Modules;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    public class Moneybookers : IPaymentInterface
    {
        private const string EmailPattern = "^[a-zA-Z][\\w\\.-]*@[a-zA-Z0-9][\\w\\.-]*\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$";
        private EventHandler dataChanged;
        private DesignerInfrastructure infrastructure;
        private List<PaymentElement> paymentElements;

        public event EventHandler DataChanged
        {
            // A lock-free loop that combines the handler with the current delegate and swaps it in
            // only if the field is unchanged. If another thread got there first, CompareExchange
            // returns a different delegate and the loop retries, so no subscription is lost.
            add
            {
                EventHandler handler;
                EventHandler current = this.dataChanged;
                do
                {
                    handler = current;
                    EventHandler combined = (EventHandler) Delegate.Combine((Delegate) handler, (Delegate) value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.dataChanged, combined, handler);
                }
                while (current != handler);
            }
            // Uses the same compare-and-retry pattern as add, but removes the handler instead of
            // combining it.
            remove
            {
                EventHandler handler;
                EventHandler current = this.dataChanged;
                do
                {
                    handler = current;
                    EventHandler combined = (EventHandler) Delegate.Remove((Delegate) handler, (Delegate) value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.dataChanged, combined, handler);
                }
                while (current != handler);
            }
        }

        public void AddOnTabControl(TabControl tabControl)
        {
            try
            {
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, this.infrastructure, "Moneybookers");
            }
        }

        public void AfterComponentsCreated(object sender)
        {
            try
            {
                // Grid indexes 0, 3 and 4 match the positions of pay_to_email, language and
                // recipient_description in PaymentElements. Reordering that list shifts which
                // editors get these settings.
                if (sender is AVPropertyGrid)
                {
                    AVPropertyGrid grid = sender as AVPropertyGrid;
                    ((TextBox) grid.Items[0].Component).TextChanged += new EventHandler(this.Email_TextChanged);
                    ((TextBox) grid.Items[3].Component).MaxLength = 2;
                    ((TextBox) grid.Items[3].Component).TextChanged += new EventHandler(this.Language_TextChanged);
                    ((TextBox) grid.Items[3].Component).CharacterCasing = CharacterCasing.Upper;
                    ((TextBox) grid.Items[4].Component).MaxLength = 30;
                }
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, this.infrastructure);
            }
        }

        /// <summary>
        /// Recolours the box on every keystroke, so the colour always reflects the current text
        /// rather than a final check.
        /// </summary>
        private void Email_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TextBox box = sender as TextBox;
                if (this.ValidEmail(box.Text))
                {
                    box.BackColor = Color.White;
                }
                else
                {
                    box.BackColor = Color.LightSalmon;
                }
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, this.infrastructure);
            }
        }

        private void Language_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Holds the sixteen two-letter codes accepted for the language setting. The list
                // is rebuilt on each text change.
                string[] collection = new string[] { "EN", "DE", "ES", "FR", "IT", "PL", "GR", "RO", "RU", "TR", "CN", "CZ", "NL", "DA", "SV", "FI" };
                List<string> list = new List<string>(collection);
                TextBox box = sender as TextBox;
                // Only complete two-character entries are checked, so a half-typed "D" stays
                // white. A two-character code that is not listed, such as "XX", opens a dialog and
                // turns the box salmon every time it is entered.
                if ((box.Text.Length == 2) && !list.Contains(box.Text.ToUpper()))
                {
                    StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(GettextConstants.ApplicationTitle), this.infrastructure.LanguageManager.GetString(0xe93), MessageBoxButtons.OK);
                    box.BackColor = Color.LightSalmon;
                }
                else
                {
                    box.BackColor = Color.White;
                }
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, this.infrastructure);
            }
        }

        /// <summary>
        /// Returns false, so no button action is handled here. This matches ShowFormButton also
        /// returning false.
        /// </summary>
        public bool OnButtonClick(int elementIndex)
        {
            return false;
        }

        public void OnSettingNewValue(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {
        }

        public void OnValueNeeded(PaymentElement element, PaymentsCodebookEdit codebook, ref object value)
        {
        }

        public void SaveData()
        {
        }

        public void ShowPaymentForm(PaymentsCodebookEdit codebook)
        {
        }

        /// <summary>
        /// Trims the text before matching, so leading or trailing spaces do not fail the check. A
        /// null string makes Trim throw; the exception is logged and the method returns false.
        /// </summary>
        private bool ValidEmail(string email)
        {
            try
            {
                if (Regex.IsMatch(email.Trim(), EmailPattern))
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                ProtocolSender.Instance.LogException(exception, this.infrastructure);
            }
            return false;
        }

        public bool ShowFormButton
        {
            get
            {
                return false;
            }
        }

        public DesignerInfrastructure Infrastructure
        {
            get
            {
                return this.infrastructure;
            }
            set
            {
                this.infrastructure = value;
            }
        }

        public Image PaymetLogo
        {
            get
            {
                return Resources.MONEYBOOKERS;
            }
        }

        public string PaymentFriendlyName
        {
            get
            {
                return "Moneybookers";
            }
        }

        public string PaymentID
        {
            get
            {
                return "MONEYBOOKERS";
            }
        }

        /// <summary>
        /// Builds the list once and caches it, so later reads return the same instance. Labels are
        /// therefore fixed to the language active at the first read.
        /// </summary>
        public List<PaymentElement> PaymentElements
        {
            get
            {
                if (this.paymentElements == null)
                {
                    this.paymentElements = new List<PaymentElement>();
                    // Each element gets a key name, a translated label with a trailing colon, a
                    // default value and a value type. Only SetOrderAsPaid is a bool, defaulting to
                    // false; the others are strings defaulting to empty.
                    this.paymentElements.Add(new PaymentElement("pay_to_email", this.infrastructure.LanguageManager.GetString(0xe5f) + ":", string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("secret_word", this.infrastructure.LanguageManager.GetString(0xe8d) + ":", string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("SetOrderAsPaid", this.infrastructure.LanguageManager.GetString(0xe8e) + ":", false, typeof(bool), false));
                    this.paymentElements.Add(new PaymentElement("language", this.infrastructure.LanguageManager.GetString(0xe47) + ":", string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("recipient_description", this.infrastructure.LanguageManager.GetString(0xe90) + ":", string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("return_url_text", this.infrastructure.LanguageManager.GetString(0xe8f) + ":", string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("confirmation_note", this.infrastructure.LanguageManager.GetString(0xe91) + ":", string.Empty, typeof(string), false));
                    this.paymentElements.Add(new PaymentElement("logo_url", this.infrastructure.LanguageManager.GetString(0xe92) + ":", string.Empty, typeof(string), false));
                }
                return this.paymentElements;
            }
        }
    }
}
