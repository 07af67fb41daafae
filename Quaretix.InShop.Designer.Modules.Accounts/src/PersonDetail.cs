/*
 * Fills a read-only account detail view from an Account object. The constructor replaces every
 * caption with a language-manager string. ShowAccountInfo then copies the name, addresses, contact
 * numbers, defaults, groups, discount and note into the designer's text boxes. Sections without
 * data are hidden rather than emptied, so the top-docked panels below them move up into the freed
 * space. Contact values pass through SetEditText, which shows a grayed message for blank entries
 * and disables the matching label. Optional fields go to a child view created on first use, and
 * each email link label starts a mailto: URI built from the text box beside it.
 */
using System;
using System.Text;

using System.Windows.Forms;
using System.Data;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using System.Drawing;

using InstanceInfo = Quaretix.InShop.Designer.Modules.InstanceInfo;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop.Designer.Modules {
  public partial class PersonDetail : UserControl {
    /// <summary>
    /// Holds the account from the latest ShowAccountInfo call. That method reads it both through
    /// this field and through its parameter, which refer to the same object.
    /// </summary>
    private Account account;
    /// <summary>
    /// Stays null until the first ShowOptionalFields call, then is reused. Repeated ShowAccountInfo
    /// calls therefore add at most one view to pnlOptionFields.
    /// </summary>
    private Frames.OptionalFieldsView optionalFieldsView = null;

    public PersonDetail() {
      InitializeComponent();

      // Both content panels fill their table cells: column 0 and column 2, with the fixed 10-pixel
      // column between them.
      this.pnlLeftContent.Dock = DockStyle.Fill;
      this.pnlRightContent.Dock = DockStyle.Fill;
      ThemeColorManager.ThemeForm(this);

      // Every designer caption is overwritten here at construction, so the texts typed in the
      // designer never reach the screen.
      this.gpContactAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.ContactAddress_Label);
      this.gpDeliveryAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DeliveryAddress_Label);
      this.gpInvoiceAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Invoice_Address);
      this.gpProperties.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Properties_Label);
      this.gpNote.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Note_Label);

      // The four contact captions (cell phone, email, fax, phone) use the same language items in
      // all three address blocks.
      this.lblContactAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Cell_Phone);
      this.lblContactAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Email);
      this.lblContactAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Fax);
      this.lblContactAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Phone);

      this.lblDeliveryAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Cell_Phone);
      this.lblDeliveryAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Email);
      this.lblDeliveryAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Fax);
      this.lblDeliveryAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Phone);

      this.lblInvoiceAddressCellphone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Cell_Phone);
      this.lblInvoiceAddressEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Email);
      this.lblInvoiceAddressFax.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Fax);
      this.lblInvoiceAddressPhone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.I_Phone);


      this.lblDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultLanguage_Label);
      this.lblDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultCurrency_Label);
      this.lblDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultPriceList_Label);
      this.lblDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultPaymentMethod_Label);
      this.lblDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.DefaultDeliveryMethod_Label);
      this.gpAccountGroups.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.AccountGroups_Label);
      this.lblDiscount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Discount_Label);
    }

    /// <summary>
    /// Dereferences account, Note, AccountInAccountGroups and RightsHolder without null checks, so
    /// each must be non-null. Each section is either rewritten or hidden on every call, which lets
    /// the control show one account after another.
    /// </summary>
    public void ShowAccountInfo(Account account) {
      this.account = account;

      // Prefers the contact address formatted as NAME. It falls back to the username when there is
      // no subject or the subject has no contact address.
      if (account.Subject != null && account.Subject.ContactAddress != null)
        this.tbFullName.Text = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.NAME);
      else
        this.tbFullName.Text = account.Username;
      this.tbUsername.Text = account.Username;

      // The properties block depends only on whether a subject exists, even though the values
      // shown in it are read from the account itself.
      this.pnlProperties.Visible = account.Subject != null;

      // A note made only of whitespace counts as empty. For example, "   " hides both the caption
      // and the box instead of showing blank space.
      if (account.Note.Trim() != String.Empty) {
        this.tbNote.Text = account.Note;
        this.gpNote.Visible = true;
        this.tbNote.Visible = true;
      } else {
        this.gpNote.Visible = false;
        this.tbNote.Visible = false;
      }

      // Each address panel appears only when its address object exists. Its four contact values go
      // through SetEditText, so blank ones read as not entered.
      if (account.Subject != null && account.Subject.ContactAddress != null) {
        this.tbContactAddress.Text = account.Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
        this.pnlContactAddress.Visible = true;
        SetEditText(account.Subject.ContactAddress.Email, this.lblContactAddressEmail, this.tbContactAddressEmail);
        SetEditText(account.Subject.ContactAddress.Phone, this.lblContactAddressPhone, this.tbContactAddressPhone);
        SetEditText(account.Subject.ContactAddress.CellPhone, this.lblContactAddressCellphone, this.tbContactAddressCellphone);
        SetEditText(account.Subject.ContactAddress.Fax, this.lblContactAddressFax, this.tbContactAddressFax);
      } else {
        this.pnlContactAddress.Visible = false;
      }

      if (account.Subject != null && account.Subject.DeliveryAddress != null) {
        this.tbDeliveryAddress.Text = account.Subject.DeliveryAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
        this.pnlDeliveryAddress.Visible = true;
        SetEditText(account.Subject.DeliveryAddress.Email, this.lblDeliveryAddressEmail, this.tbDeliveryAddressEmail);
        SetEditText(account.Subject.DeliveryAddress.Phone, this.lblDeliveryAddressPhone, this.tbDeliveryAddressPhone);
        SetEditText(account.Subject.DeliveryAddress.CellPhone, this.lblDeliveryAddressCellphone, this.tbDeliveryAddressCellphone);
        SetEditText(account.Subject.DeliveryAddress.Fax, this.lblDeliveryAddressFax, this.tbDeliveryAddressFax);
      } else {
        this.pnlDeliveryAddress.Visible = false;
      }

      if (account.Subject != null && account.Subject.InvoiceAddress != null) {
        this.tbInvoiceAddress.Text = account.Subject.InvoiceAddress.GetFormatAddress(Address.FormatAddressType.ADDRESS);
        this.pnlInvoiceAddress.Visible = true;
        SetEditText(account.Subject.InvoiceAddress.Email, this.lblInvoiceAddressEmail, this.tbInvoiceAddressEmail);
        SetEditText(account.Subject.InvoiceAddress.Phone, this.lblInvoiceAddressPhone, this.tbInvoiceAddressPhone);
        SetEditText(account.Subject.InvoiceAddress.CellPhone, this.lblInvoiceAddressCellphone, this.tbInvoiceAddressCellphone);
        SetEditText(account.Subject.InvoiceAddress.Fax, this.lblInvoiceAddressFax, this.tbInvoiceAddressFax);
      } else {
        this.pnlInvoiceAddress.Visible = false;
      }

      // A missing language shows the generic missing-resource text. Otherwise the format is "Name
      // (ExternalID)", for example "English (EN)".
      if (this.account.Language == null)
        this.tbDefaultLanguage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
      else
        this.tbDefaultLanguage.Text = String.Format("{0} ({1})", this.account.Language.Name, this.account.Language.ISObject.ExternalID);

      // Currency is rendered as "TextID (Code)". With no currency set, the missing-resource text
      // appears instead.
      if (this.account.Currency == null)
        this.tbDefaultCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
      else
        this.tbDefaultCurrency.Text = String.Format("{0} ({1})", this.account.Currency.ISObject.TextID, this.account.Currency.Code);

      // Shows the price list's TextID, with the supplier name in parentheses only when a supplier
      // is set. For example: "Retail (Supplier A)", or just "Retail".
      if (this.account.PreSelectPriceList == null)
        this.tbDefaultPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
      else
        this.tbDefaultPriceList.Text = this.account.PreSelectPriceList.ISObject.TextID + (this.account.PreSelectPriceList.Supplier != null ? " (" + this.account.PreSelectPriceList.Supplier.Name + ")" : string.Empty);

      this.tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);

      if (this.account.DeliveryMethod == null)
        this.tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
      else
        this.tbDefaultDeliveryMethod.Text = this.account.DeliveryMethod.Name;

      // With zero memberships, the group caption and box are both hidden, so the note section
      // moves up.
      if (this.account.AccountInAccountGroups.Count == 0) {
        this.gpAccountGroups.Visible = false;
        this.tbAccountGroups.Visible = false;
      } else {
        this.gpAccountGroups.Visible = true;
        this.tbAccountGroups.Visible = true;

        StringBuilder accountGroupText = new StringBuilder();
        // A separator goes after every entry except the last. For groups A, B and C this loop
        // produces "A, B, C".
        for (int i = 0; i <= this.account.AccountInAccountGroups.Count - 1; i++) {
          accountGroupText.Append(this.account.AccountInAccountGroups[i].AccountGroup.ISObject.TextID);
          if (i != this.account.AccountInAccountGroups.Count - 1)
            accountGroupText.Append(", ");
        }
        this.tbAccountGroups.Text = accountGroupText.ToString();
      }

      if (this.account.PaymentMethod == null)
        this.tbDefaultPaymentMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
      else
        this.tbDefaultPaymentMethod.Text = this.account.PaymentMethod.Name;

      if (this.account.DeliveryMethod == null)
        this.tbDefaultDeliveryMethod.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.Generic_MissingResource);
      else
        this.tbDefaultDeliveryMethod.Text = this.account.DeliveryMethod.Name;

      // A null PersonalDiscount shows as "0%". Otherwise the value gets a percent sign, so 5
      // becomes "5%".
      this.tbDiscount.Text = String.Format("{0}%", this.account.RightsHolder.PersonalDiscount != null ? this.account.RightsHolder.PersonalDiscount.Value : 0);

      // Runs last, after the fixed fields, and hands the same account to the optional-fields view.
      ShowOptionalFields(account);
    }

    private void ShowOptionalFields(Quaretix.InShop.BusinessLayer.Account account) {
      // Creates the view on first use and fills it into the panel. Later calls only refresh the
      // existing instance.
      if (this.optionalFieldsView == null) {
        this.optionalFieldsView = new Frames.OptionalFieldsView(InstanceInfo.Infrastructure);
        this.optionalFieldsView.Dock = DockStyle.Fill;
        pnlOptionFields.Controls.Add(this.optionalFieldsView);
      }

      this.optionalFieldsView.ShowOptionalFields(account);
    }


    /// <summary>
    /// Whitespace-only or empty text shows the localized not-entered message in gray and disables
    /// the label. A disabled email LinkLabel cannot be clicked, so that message is never passed to
    /// ExecuteSendMail.
    /// </summary>
    private void SetEditText(String text, Label lbl, TextBox tb) {
      if (text.Trim() == String.Empty) {
        tb.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LangItems.NotEntered_Message);
        tb.ForeColor = SystemColors.GrayText;
        lbl.Enabled = false;
      } else {
        tb.Text = text;
        // Restores normal color and enables the label. Without this, a field grayed out for one
        // account would stay gray when the next account has a value.
        tb.ForeColor = SystemColors.WindowText;
        lbl.Enabled = true;
      }
    }

    private void ExecuteSendMail(string mail) {
      const string MailToFormat = "mailto:{0}";
      string s = string.Format(MailToFormat, mail);
      System.Diagnostics.Process.Start(s);
    }

    /// <summary>
    /// Reads the displayed text box rather than the account, so the mail goes to exactly what the
    /// user sees, trimmed of surrounding spaces.
    /// </summary>
    private void lblContactAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      ExecuteSendMail(tbContactAddressEmail.Text.Trim());
    }

    private void lblDeliveryAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      ExecuteSendMail(tbDeliveryAddressEmail.Text.Trim());
    }

    private void lblInvoiceAddressEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
      ExecuteSendMail(tbInvoiceAddressEmail.Text.Trim());
    }
  }
}
