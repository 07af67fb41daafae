/*
 * Edits one customer account in a codebook form. The constructor lays out login, firm and note
 * fields on the left and an address editor on the right, and UpdateGUI fills their captions from
 * language texts. CreateNewItem builds a blank customer account. LoadData copies an account into
 * the controls, CheckData validates them, and StoreData writes them back to the account, its
 * subject, contact address and firm. LoadData sets isFirm, which CheckData and StoreData then
 * read, so it must run before either of them for the same account.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Editace zákazníka (osoby nebo firmy): přihlašovací jméno a heslo, údaje firmy, kontaktní
    /// adresa subjektu, poznámka a zablokování účtu. Nový zákazník je firmou, pokud ho codebook
    /// zakládá jako firmu (AccountsModuleControl.CreatingNewFirm).
    /// </summary>
    public class AccountEdit : CodebookEditControl
    {
        /// <summary>
        /// Text numbers passed to GetText; 111 and 115 are the same numbers as ContactAddress_Label
        /// and Note_Label in LangItems.
        /// </summary>
        private const int TEXT_USERNAME = 3673;
        private const int TEXT_PASSWORD = 1683;
        private const int TEXT_COMPANY_NAME = 1382;
        private const int TEXT_COMPANY_ID = 2573;
        private const int TEXT_TAX_ID = 2574;
        private const int TEXT_TAX_PAYER = 132;
        private const int TEXT_NOTE = 115;
        private const int TEXT_DISABLED = 3058;
        private const int TEXT_CONTACT_ADDRESS = 111;

        private AVLabeledEdit leUsername;
        private AVLabeledEdit lePassword;
        private AVLabeledEdit leCompanyName;
        private AVLabeledEdit leCompanyID;
        private AVLabeledEdit leTaxID;
        private CheckBox chbTaxPayer;
        private AVLabeledEdit leNote;
        private CheckBox chbDisabled;
        private Label lblContactAddress;
        private AddressEdit addressEdit;

        /// <summary>
        /// Set by LoadData from whether the loaded subject has a firm; it decides whether CheckData
        /// requires a company name and whether StoreData writes firm data.
        /// </summary>
        private bool isFirm;

        public AccountEdit()
        {
            leUsername = AddTextField("leUsername", 0, 240);
            lePassword = AddTextField("lePassword", 1, 240);
            // LoadData always blanks this box, so the stored password is never shown in it.
            lePassword.PasswordChar = '*';
            leCompanyName = AddTextField("leCompanyName", 2, 240);
            leCompanyID = AddTextField("leCompanyID", 3, 110);
            leTaxID = AddTextField("leTaxID", 3, 110);
            // Company ID and tax ID both get index 3, so tax ID is placed 20 pixels past company
            // ID's right edge; with company ID at Left 10 and Width 110, tax ID would start at
            // 140.
            leTaxID.Left = leCompanyID.Right + 20;
            chbTaxPayer = AddCheckBox("chbTaxPayer", 4, 240);
            leNote = AddTextField("leNote", 5, 240);
            chbDisabled = AddCheckBox("chbDisabled", 6, 240);

            addressEdit = new AddressEdit();
            addressEdit.Name = "addressEdit";
            addressEdit.Location = new Point(280, 18);
            // Edits in the address boxes are routed to the same OnFieldChanged handler as the
            // other fields.
            addressEdit.OnTextBoxTextChanged += new EventHandler(OnFieldChanged);
            this.Controls.Add(addressEdit);
            // The caption starts empty; UpdateGUI fills it with the contact address text.
            lblContactAddress = AddLabel(addressEdit, string.Empty);

            this.Size = new Size(600, 320);
        }

        public Account ActualAccount
        {
            // Null when there is no current item or it is not an Account, because of the as cast.
            get { return ActualItem as Account; }
        }

        public override void UpdateGUI()
        {
            leUsername.LabelText = GetText(TEXT_USERNAME);
            lePassword.LabelText = GetText(TEXT_PASSWORD);
            leCompanyName.LabelText = GetText(TEXT_COMPANY_NAME);
            leCompanyID.LabelText = GetText(TEXT_COMPANY_ID);
            leTaxID.LabelText = GetText(TEXT_TAX_ID);
            chbTaxPayer.Text = GetText(TEXT_TAX_PAYER);
            leNote.LabelText = GetText(TEXT_NOTE);
            chbDisabled.Text = GetText(TEXT_DISABLED);
            lblContactAddress.Text = GetText(TEXT_CONTACT_ADDRESS);
        }

        /// <summary>
        /// Nový zákazník v roli zákazníka se subjektem a kontaktní adresou (a firmou, zakládá-li se firma).
        /// </summary>
        public override BaseBusinessObject CreateNewItem()
        {
            // The new account gets the customer role, the current local time as its registration
            // date, and a subject with an empty contact address.
            Account account = Infrastructure.BusinessCore.CreateAccount();
            account.AccountRole = Infrastructure.BusinessCore.GetRole(EnumRole.CUSTOMER);
            account.RegistrationDate = DateTime.Now;
            Subject subject = account.CreateNewSubject();
            subject.CreateNewContactAddress();

            // A firm is created only when the owning codebook is an AccountsModuleControl that is
            // creating a firm; with no master form or another codebook, the new account is a
            // person.
            AccountsModuleControl codebook = masterEditForm != null ? masterEditForm.objCodebook as AccountsModuleControl : null;
            if (codebook != null && codebook.CreatingNewFirm)
                subject.CreateNewFirm();
            return account;
        }

        protected override void LoadData()
        {
            Account account = ActualAccount;
            Subject subject = account.Subject;
            // A missing subject counts as a person, so the firm fields stay hidden.
            isFirm = subject != null && subject.Firm != null;

            leUsername.Text = account.Username;
            lePassword.Text = string.Empty;
            leNote.Text = account.Note;
            chbDisabled.Checked = account.Disabled;

            // Firm controls are only hidden for persons and their text is not reset; StoreData
            // ignores them while isFirm is false.
            leCompanyName.Visible = leCompanyID.Visible = leTaxID.Visible = chbTaxPayer.Visible = isFirm;
            if (isFirm)
            {
                leCompanyName.Text = subject.Firm.CompanyName;
                leCompanyID.Text = subject.Firm.CompanyID;
                leTaxID.Text = subject.Firm.TaxID;
                chbTaxPayer.Checked = subject.Firm.TaxPayer;
            }

            // Without a subject or contact address every box is emptied, so values from the
            // previously loaded account do not remain.
            Address address = subject != null ? subject.ContactAddress : null;
            addressEdit.Firstname.Text = address != null ? address.FirstName : string.Empty;
            addressEdit.Surname.Text = address != null ? address.Surname : string.Empty;
            addressEdit.PreAcademicTitle.Text = address != null ? address.PreAcademic : string.Empty;
            addressEdit.PostAcademicTitle.Text = address != null ? address.PostAcademic : string.Empty;
            addressEdit.Street.Text = address != null ? address.Street : string.Empty;
            addressEdit.StreetNumber.Text = address != null ? address.StreetNo : string.Empty;
            addressEdit.StreetNumber2.Text = address != null ? address.StreetNo2 : string.Empty;
            addressEdit.City.Text = address != null ? address.City : string.Empty;
            addressEdit.ZipCode.Text = address != null ? address.ZipCode : string.Empty;
            addressEdit.State.Text = address != null ? address.State : string.Empty;
            addressEdit.Email.Text = address != null ? address.Email : string.Empty;
            addressEdit.Phone.Text = address != null ? address.Phone : string.Empty;
            addressEdit.Cellphone.Text = address != null ? address.CellPhone : string.Empty;
            addressEdit.Fax.Text = address != null ? address.Fax : string.Empty;
            if (address != null && address.Country != null)
                addressEdit.SetSelectedCountry(address.Country);
            else
                addressEdit.SetDefaultCountry();
        }

        /// <summary>
        /// Přihlašovací jméno je povinné, nový účet musí dostat heslo a firma název.
        /// </summary>
        protected override bool CheckData(bool showMessage)
        {
            // Checks stop at the first failure and return what RefuseEmpty returns; a username of
            // only spaces fails because it is trimmed first.
            if (leUsername.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leUsername, TEXT_USERNAME);
            // A password is required only for an account not yet stored, with a primary key of
            // zero or less; it is not trimmed, so a single space passes.
            if (ActualAccount.PrimaryKey <= 0 && lePassword.Text.Length == 0)
                return RefuseEmpty(showMessage, lePassword, TEXT_PASSWORD);
            // Company name is checked only when LoadData marked the subject as a firm.
            if (isFirm && leCompanyName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leCompanyName, TEXT_COMPANY_NAME);
            return true;
        }

        protected override void StoreData()
        {
            Account account = ActualAccount;
            // PrepareForUpdate is called only for stored accounts, and before any property is
            // changed.
            if (account.PrimaryKey > 0)
                account.PrepareForUpdate();

            // The username is trimmed here as in CheckData, while the password is stored exactly
            // as typed.
            account.Username = leUsername.Text.Trim();
            // An empty password box keeps the stored password.
            if (lePassword.Text.Length > 0)
                account.Password = lePassword.Text;
            account.Note = leNote.Text;
            account.Disabled = chbDisabled.Checked;

            Subject subject = account.Subject ?? account.CreateNewSubject();
            Address address = subject.ContactAddressObject;
            address.FirstName = addressEdit.Firstname.Text.Trim();
            address.Surname = addressEdit.Surname.Text.Trim();
            address.PreAcademic = addressEdit.PreAcademicTitle.Text.Trim();
            address.PostAcademic = addressEdit.PostAcademicTitle.Text.Trim();
            address.Street = addressEdit.Street.Text.Trim();
            address.StreetNo = addressEdit.StreetNumber.Text.Trim();
            address.StreetNo2 = addressEdit.StreetNumber2.Text.Trim();
            address.City = addressEdit.City.Text.Trim();
            address.ZipCode = addressEdit.ZipCode.Text.Trim();
            address.State = addressEdit.State.Text.Trim();
            address.Email = addressEdit.Email.Text.Trim();
            address.Phone = addressEdit.Phone.Text.Trim();
            address.CellPhone = addressEdit.Cellphone.Text.Trim();
            address.Fax = addressEdit.Fax.Text.Trim();
            // If no Country is selected, the address keeps the country it already had.
            if (addressEdit.Countries.SelectedItem is Country)
                address.Country = (Country)addressEdit.Countries.SelectedItem;

            if (isFirm)
            {
                Firm firm = subject.FirmObject;
                firm.CompanyName = leCompanyName.Text.Trim();
                firm.CompanyID = leCompanyID.Text.Trim();
                firm.TaxID = leTaxID.Text.Trim();
                firm.TaxPayer = chbTaxPayer.Checked;
                // The address gets the firm values only after they were trimmed and assigned to
                // the firm, so both hold the same strings.
                address.FirmName = firm.CompanyName;
                address.CompanyID = firm.CompanyID;
                address.TaxID = firm.TaxID;
            }
        }

        /// <summary>
        /// Zákazník se v titulku okna uvádí přihlašovacím jménem.
        /// </summary>
        public override string CurrentWindowText
        {
            // A new account that is not yet stored gives an empty title, even if a username has
            // been typed.
            get { return ActualAccount != null && ActualAccount.PrimaryKey > 0 ? ActualAccount.Username : string.Empty; }
        }
    }
}
