/*
 * FirmDetail shows one Account read-only. The constructor replaces the placeholder captions with
 * localized strings. ShowFirmInfo then fills the header, the three address panels, the default
 * settings, the note, the account groups and the discount, and passes the account on to a child
 * view for optional fields. The control is meant to be refilled by calling ShowFirmInfo again, so
 * each branch sets every value it controls, including visibility, colour and enabled state. The
 * email link labels open a mailto URI built from the text shown in the matching text box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Frames;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class FirmDetail : UserControl
    {
        /// <summary>
        /// Holds the account from the last ShowFirmInfo call. The later lines of that method read
        /// through this.account, which is the same object as the parameter.
        /// </summary>
        private Account account;
        
        /// <summary>
        /// Stays null until the first ShowOptionalFields call. After that, the one instance is
        /// reused for every account shown.
        /// </summary>
        OptionalFieldsView optionalFieldsView;

        public FirmDetail()
        {
            InitializeComponent();
            // InitializeComponent docks the left panel Top and leaves the right panel unanchored.
            // Setting both to Fill afterwards makes each one fill its table cell. The override
            // only holds because it runs after InitializeComponent.
            pnlLeftContent.Dock = DockStyle.Fill;
            pnlRightContent.Dock = DockStyle.Fill;
            GUI.Components.ThemeColorManager.ThemeForm(this);

            // The designer texts are placeholders. The invoice, delivery and contact headers and
            // the properties header all start with the same text, so these assignments are what
            // tell the panels apart.
            gpContactAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.ContactAddress_Label);
            gpDeliveryAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DeliveryAddress_Label);
            gpInvoiceAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Invoice_Address);
            gpProperties.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Properties_Label);
            gpNote.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Note_Label);
            lblContactAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Cell_Phone);
            lblContactAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Email);
            lblContactAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Fax);
            lblContactAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Phone);
            lblDeliveryAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Cell_Phone);
            lblDeliveryAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Email);
            lblDeliveryAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Fax);
            lblDeliveryAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Phone);
            lblInvoiceAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Cell_Phone);
            lblInvoiceAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Email);
            lblInvoiceAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Fax);
            lblInvoiceAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Phone);
            lblDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultLanguage_Label);
            lblDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultCurrency_Label);
            lblDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultPriceList_Label);
            lblDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultPaymentMethod_Label);
            lblDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultDeliveryMethod_Label);
            lblDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Discount_Label);
            gpAccountGroups.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.AccountGroups_Label);
        }

        public void ShowFirmInfo(Account account)
        {
            this.account = account;
            // Cleared when there is no subject or firm, so a previously shown account's name is
            // not left behind.
            if(account.Subject != null && account.Subject.Firm != null)
                tbFirmName.Text = account.Subject.Firm.CompanyName;
            else
                tbFirmName.Text = string.Empty;

            StringBuilder firmText = new StringBuilder();
            // hasFirm guards the Trim calls. Without a firm, dIc stays empty, so the next
            // condition stops before account.Subject.Firm is ever read.
            bool hasFirm = account.Subject != null && account.Subject.Firm != null;
            string iCo = hasFirm ? account.Subject.Firm.CompanyID.Trim() : string.Empty;
            string dIc = hasFirm ? account.Subject.Firm.TaxID.Trim() : string.Empty;
            // The taxpayer suffix from resource 132 is appended only when dIc has a value.
            if (dIc != string.Empty && account.Subject.Firm.TaxPayer)
                dIc += "  (" + InstanceInfo.Infrastructure.LanguageManager.GetString(132) + ")";
            // With iCo "123" and dIc "456", both are formatted through resources 118 and 119 and
            // joined by "   |   ". If only one has a value, only that one is written. If neither
            // has a value, firmText stays empty.
            if (iCo != string.Empty && dIc != string.Empty)
                firmText.Append(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(118), iCo) + "   |   " +
                                string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(119), dIc));
            else
            {
                if (iCo != string.Empty)
                    firmText.Append(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(118), iCo));
                else if (dIc != string.Empty)
                    firmText.Append(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(119), dIc));
            }

            // The line break is added only when firm text exists. For an account without a firm,
            // the username becomes the sole line.
            if(firmText.Length > 0)
                firmText.Append("\r\n");
            firmText.Append(account.Username);

            tbTaxID.Text = firmText.ToString();


            // The properties panel is shown only when the account has a subject.
            pnlProperties.Visible = account.Subject != null;
            // The note header and the note text are shown or hidden together. A blank or
            // whitespace-only note hides both. The earlier text is left in tbNote, but it is not
            // visible.
            if (account.Note.Trim() != String.Empty)
            {
                tbNote.Text = account.Note;
                gpNote.Visible = true;
                tbNote.Visible = true;

            }
            else
            {
                gpNote.Visible = false;
                tbNote.Visible = false;

            }

            // Each address panel is shown only when that address exists. A hidden panel keeps its
            // old values, and they are overwritten the next time the address is present.
            if(account.Subject != null && account.Subject.ContactAddress != null)
            {
                tbContactAddress.Text = account.Subject.ContactAddress.GetFormatAddress(BusinessLayer.Address.FormatAddressType.ADDRESS);
                pnlContactAddress.Visible = true;
                SetEditText(account.Subject.ContactAddress.Email, lblContactAddressEmail, tbContactAddressEmail);
                SetEditText(account.Subject.ContactAddress.Phone, lblContactAddressPhone, tbContactAddressPhone);
                SetEditText(account.Subject.ContactAddress.CellPhone, lblContactAddressCellphone, tbContactAddressCellphone);
                SetEditText(account.Subject.ContactAddress.Fax, lblContactAddressFax, tbContactAddressFax);
            }
            else
                pnlContactAddress.Visible = false;

            if (account.Subject != null && account.Subject.DeliveryAddress != null)
            {
                tbDeliveryAddress.Text = account.Subject.DeliveryAddress.GetFormatAddress(BusinessLayer.Address.FormatAddressType.ADDRESS);
                pnlDeliveryAddress.Visible = true;
                SetEditText(account.Subject.DeliveryAddress.Email, lblDeliveryAddressEmail, tbDeliveryAddressEmail);
                SetEditText(account.Subject.DeliveryAddress.Phone, lblDeliveryAddressPhone, tbDeliveryAddressPhone);
                SetEditText(account.Subject.DeliveryAddress.CellPhone, lblDeliveryAddressCellphone, tbDeliveryAddressCellphone);
                SetEditText(account.Subject.DeliveryAddress.Fax, lblDeliveryAddressFax, tbDeliveryAddressFax);
            }
            else
                pnlDeliveryAddress.Visible = false;

            if (account.Subject != null && account.Subject.InvoiceAddress != null)
            {
                tbInvoiceAddress.Text = account.Subject.InvoiceAddress.GetFormatAddress(BusinessLayer.Address.FormatAddressType.ADDRESS);
                pnlInvoiceAddress.Visible = true;
                SetEditText(account.Subject.InvoiceAddress.Email, lblInvoiceAddressEmail, tbInvoiceAddressEmail);
                SetEditText(account.Subject.InvoiceAddress.Phone, lblInvoiceAddressPhone, tbInvoiceAddressPhone);
                SetEditText(account.Subject.InvoiceAddress.CellPhone, lblInvoiceAddressCellphone, tbInvoiceAddressCellphone);
                SetEditText(account.Subject.InvoiceAddress.Fax, lblInvoiceAddressFax, tbInvoiceAddressFax);
            }
            else
                pnlInvoiceAddress.Visible = false;



            // Each default follows the same pattern: a missing reference shows the generic
            // missing-resource string, otherwise the value is formatted. For example, language
            // name "Czech" with ExternalID "cs" gives "Czech (cs)".
            if (this.account.Language == null)
                tbDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
            else
                tbDefaultLanguage.Text = String.Format("{0} ({1})", this.account.Language.Name,
                    this.account.Language.ISObject.ExternalID);
            if (this.account.Currency == null)
                tbDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
            else
                tbDefaultCurrency.Text = String.Format("{0} ({1})", this.account.Currency.ISObject.TextID,
                    this.account.Currency.Code);
            // A price list with TextID "Retail" and supplier "S1" shows "Retail (S1)". Without a
            // supplier it shows "Retail".
            if (this.account.PreSelectPriceList == null)
                tbDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
            else
                tbDefaultPriceList.Text = this.account.PreSelectPriceList.ISObject.TextID +
                                             (this.account.PreSelectPriceList.Supplier != null
                                                  ? " (" + this.account.PreSelectPriceList.Supplier.Name + ')'
                                                  : string.Empty);
            if (this.account.PaymentMethod == null)
                tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
            else
                tbDefaultPaymentMethod.Text = this.account.PaymentMethod.Name;
            if (this.account.DeliveryMethod == null)
                tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
            else
                tbDefaultDeliveryMethod.Text = this.account.DeliveryMethod.Name;

            // With no group memberships, the group header and its text box are both hidden rather
            // than shown empty.
            if (this.account.AccountInAccountGroups.Count == 0)
            {
                gpAccountGroups.Visible = false;
                tbAccountGroups.Visible = false;
            }
            else
            {
                gpAccountGroups.Visible = true;
                tbAccountGroups.Visible = true;

                StringBuilder sb = new StringBuilder();
                // The separator is skipped after the last item, so groups A, B and C give "A, B,
                // C".
                for (int i = 0; i < this.account.AccountInAccountGroups.Count; i++)
                {
                    sb.Append(this.account.AccountInAccountGroups[i].AccountGroup.ISObject.TextID);
                    if (i != this.account.AccountInAccountGroups.Count - 1)
                        sb.Append(", ");
                }

                tbAccountGroups.Text = sb.ToString();
            }

            // A PersonalDiscount of 5 shows "5%". A null discount shows "0%".
            this.tbDiscount.Text = this.account.RightsHolder.PersonalDiscount != null
                                       ? this.account.RightsHolder.PersonalDiscount.Value +
                                         "%"
                                       : "0%";

            // Runs last, after the left panel's address panels have been shown or hidden.
            ShowOptionalFields(account);
        }

        /// <summary>
        /// Creates the view on first use, docks it to fill pnlOptionFields and adds it there. Later
        /// calls only refill the existing view, so repeated calls never stack duplicate views in
        /// the panel.
        /// </summary>
        private void ShowOptionalFields(Account account)
        {
            if(optionalFieldsView == null)
            {
                optionalFieldsView =  new OptionalFieldsView(InstanceInfo.Infrastructure);
                optionalFieldsView.Dock = DockStyle.Fill;
                pnlOptionFields.Controls.Add(optionalFieldsView);
            }
            optionalFieldsView.ShowOptionalFields(account);
        }

        /// <summary>
        /// Blank or whitespace-only text shows the localized not-entered message in grey and
        /// disables the label. Both branches set the colour and the Enabled flag, so a refill
        /// resets whatever the previous account left. For the email link labels, the disabled state
        /// also stops LinkClicked from firing on the placeholder.
        /// </summary>
        private void SetEditText(string text, Label lbl, TextBox tb)
        {
            if(text.Trim() == string.Empty)
            {
                tb.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.NotEntered_Message);
                tb.ForeColor = SystemColors.GrayText;
                lbl.Enabled = false;
            }
            else
            {
                tb.Text = text;
                tb.ForeColor = SystemColors.WindowText;
                lbl.Enabled = true;
            }
        }




        private void ExecuteSendMail(string mail)
        {
            string uriString = String.Format("mailto:{0}", mail);
            Process.Start(uriString);
        }

        /// <summary>
        /// Each email handler reads the trimmed text from its own text box rather than from the
        /// account. This is the value SetEditText last wrote there.
        /// </summary>
        private void lblContactAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecuteSendMail(tbContactAddressEmail.Text.Trim());
        }

        private void lblDeliveryAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecuteSendMail(tbDeliveryAddressEmail.Text.Trim());
        }

        private void lblInvoiceAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecuteSendMail(tbInvoiceAddressEmail.Text.Trim());
        }
    }
}
