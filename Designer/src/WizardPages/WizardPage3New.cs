/*
 * Collects the settings for installing a new SQL Server instance and hands them to the wizard as
 * internal parameters. The page is driven from outside: the wizard sets the Wizard and
 * Infrastructure properties, then calls UpdateGUI, PageShow and GetNextPageIndex. The instance
 * name is filtered in two stages. KeyPress drops a few characters as they are typed, and Leave
 * rejects reserved words and keeps only A–Z and 0–9. The admin password is checked only when Next
 * is pressed, and no parameters are stored unless it passes.
 */
#region

using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.WizardPages;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using Quaretix.Utils;
using Microsoft.SqlServer.Management.Smo;

#endregion

namespace Quaretix.InShop.Designer.WizardPages
{
    public partial class WizardPage3 : UserControl, IWizardPage
    {
        private DesignerInfrastructure infrastructure;
        private const String DEFAULT_INSTANCE_NAME = "INSHOPSERVER";

        // For SQL Server password policy http://msdn2.microsoft.com/en-us/library/ms161959.aspx
        private const String STRONG_SA_PASSWORD = "<SaPassword1>";

        /// <summary>
        /// Only blocks these characters when typed; text that arrives another way is still cleaned
        /// by tbInstanceName_Leave, which keeps letters and digits only.
        /// </summary>
        private const String FORBIDDENCHARS = "\\,:;'&@";

        // For SQL Client authentication http://msdn2.microsoft.com/en-us/library/ms143705.aspx
        // Reserved Keywords https://msdn.microsoft.com/en-us/library/ms189822.aspx
        private const String FORBIDDENWORDS =
            " ADD EXCEPT PERCENT ALL EXEC PLAN ALTER EXECUTE PRECISION AND EXISTS PRIMARY ANY EXIT PRINT AS FETCH PROC ASC FILE PROCEDUREAUTHORIZATION FILLFACTOR PUBLIC BACKUP FOR RAISERROR BEGIN FOREIGN READ BETWEEN FREETEXT READTEXT BREAK FREETEXTTABLE RECONFIGURE BROWSE FROM REFERENCES BULK FULL REPLICATION BY FUNCTIONRESTORE CASCADE GOTO RESTRICT CASE GRANT RETURN CHECK GROUP REVOKE CHECKPOINT HAVING RIGHT CLOSE HOLDLOCK ROLLBACK CLUSTERED IDENTITY ROWCOUNT COALESCE IDENTITY_INSERT ROWGUIDCOL COLLATEIDENTITYCOL RULE COLUMN IF SAVE COMMIT IN SCHEMA COMPUTE INDEX SELECT CONSTRAINT INNER SESSION_USER CONTAINS INSERT SET CONTAINSTABLE INTERSECT SETUSER CONTINUE INTO SHUTDOWN CONVERT ISSOME CREATE JOIN STATISTICS CROSS KEY SYSTEM_USER CURRENT KILL TABLE CURRENT_DATE LEFT TEXTSIZE CURRENT_TIME LIKE THEN CURRENT_TIMESTAMP LINENO TO CURRENT_USER LOAD TOP CURSOR NATIONALTRAN DATABASE NOCHECK TRANSACTION DBCC NONCLUSTERED TRIGGER DEALLOCATE NOT TRUNCATE DECLARE NULL TSEQUAL DEFAULT NULLIF UNION DELETE OF UNIQUE DENY OFF UPDATE DESC OFFSETS UPDATETEXT DISKON USE DISTINCT OPEN USER DISTRIBUTED OPENDATASOURCE VALUES DOUBLE OPENQUERY VARYING DROP OPENROWSET VIEW DUMMY OPENXML WAITFOR DUMP OPTION WHEN ELSE OR WHERE END ORDER WHILE ERRLVL OUTERWITH ESCAPE OVER WRITETEXT MSSQLSERVER ";

        /// <summary>
        /// Must be set before the page is shown; every page method dereferences it.
        /// </summary>
        private Wizard wizard;

        public WizardPage3()
        {
            this.InitializeComponent();
        }

        public Wizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return this.infrastructure; }
            set { this.infrastructure = value; }
        }

        public void PageShow(bool firstShow)
        {
            if (firstShow)
            {
                // Only on the first show, so a store name the user edited survives going back and
                // forth between pages.
                this.tbStoreName.Text = this.wizard.GetDefaultStoreName();
            }
            this.wizard.UpdateWizardButtons(true, true, this.lblInstanceName.Text != String.Empty || this.leAdminPassword.LabelText != String.Empty);
        }

        public void UpdateGUI()
        {
            this.lblInstanceName.Text = this.infrastructure.LanguageManager.GetString(1684);
            this.leAdminPassword.LabelText = this.infrastructure.LanguageManager.GetString(1685);
            this.lblInfo.Text = this.infrastructure.LanguageManager.GetString(1686);
            // Resets the instance name to INSHOPSERVER and clears the password whenever the texts
            // are reloaded, discarding earlier input.
            this.tbInstanceName.Text = DEFAULT_INSTANCE_NAME;
            this.leAdminPassword.Text = String.Empty;

            this.tbStoreName.LabelText = this.infrastructure.LanguageManager.GetString(2288); // Nazev datoveho skladu
            this.chbEnableStore.Text = this.infrastructure.LanguageManager.GetString(2621); // Zpristupnit data ze skladu ostatnim uzivatelum pocitace
        }

        public int GetNextPageIndex(bool nextBottonPressed)
        {
            // Going back always leads to page 2, with no validation or parameter storage.
            if (!nextBottonPressed) return 2; // nextIndex

            // If the store name already exists for this instance, the wizard stays on this page
            // (index 4) before the password is even checked.
            if (wizard.IsExistWareHouse(this.tbStoreName.Text, tbInstanceName.Text, string.Empty, true, out Wizard.EnumDuplicateWareHouseReason reason)) return 4;

            if (!this.IsStrongPassword(this.leAdminPassword.Text))
            {
                StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(1706),
                                        this.infrastructure.LanguageManager.GetString(1707),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error, this.infrastructure.LanguageManager);
                leAdminPassword.Focus();

                return 4; // stay on page
            }

            // Store
            this.wizard.AddToInternalParameters("WA", true);
            this.wizard.AddToInternalParameters("InstanceName", this.tbInstanceName.Text);
            // Stored as machine\instance; WizardPage5 reads this key and splits it on the
            // backslash to find the service to start and the connection data source.
            this.wizard.AddToInternalParameters("ServerName", Environment.MachineName + "\\" + this.tbInstanceName.Text);
            this.wizard.AddToInternalParameters("EnableStore", this.chbEnableStore.Checked);
            // WA is stored as true, so WizardPage5 connects with integrated security; UID and PWD
            // are stored too but are read only when WA is false.
            this.wizard.AddToInternalParameters("UID", "sa");
            this.wizard.AddToInternalParameters("PWD", this.leAdminPassword.Text);
            this.wizard.AddToInternalParameters("StoreName", this.tbStoreName.Text);

            return 7; // nextIndex
        }

        private void cbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ((SQLServerInstanceInfo) e.ListItem).FullName;
        }

        /// <summary>
        /// Checks if given password is a strong password according to Microsoft Password Policy
        /// SQL Server Books Online at http://www.microsoft.com/sql/techinfo/productdoc/2000/books.asp.
        /// http://msdn2.microsoft.com/en-us/library/ms161959.aspx
        /// </summary>
        /// <param name="pwd">a string value that need to be checked for strong password</param>
        /// <returns>true on success, false on failure</returns>
        private bool IsStrongPassword(String pwd)
        {
            // Case-insensitive rejection of common admin words, the machine name and the current
            // user name, plus anything shorter than 8 characters.
            if (String.Compare("password", pwd, true) == 0 ||
                String.Compare("admin", pwd, true) == 0 ||
                String.Compare("administrator", pwd, true) == 0 ||
                String.Compare("sa", pwd, true) == 0 ||
                String.Compare("sysadmin", pwd, true) == 0 ||
                String.Compare(Environment.MachineName, pwd, true) == 0 ||
                String.Compare(Environment.UserName, pwd, true) == 0 ||
                pwd.Length < 8)
                return false;

            bool hasUppercase = false;
            bool hasLowercase = false;
            bool hasDigits = false;
            bool hasSpecialChar = false;

            String charsUppercase = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            String charsLowercase = "abcdefghijklmnopqrstuvwxyz";
            String charsDigits = "0123456789";
            String charsSpecial = "#%^.,!@$&*()-+";

            // Only ASCII letters and the listed symbols count, so accented letters or other
            // symbols add to no category.
            foreach (char c in pwd)
            {
                if (charsUppercase.IndexOf((c)) > -1)
                    hasUppercase = true;
                if (charsLowercase.IndexOf((c)) > -1)
                    hasLowercase = true;
                if (charsDigits.IndexOf((c)) > -1)
                    hasDigits = true;
                if (charsSpecial.IndexOf((c)) > -1)
                    hasSpecialChar = true;
            }

            short reached = 0;
            if (hasUppercase) reached++;
            if (hasLowercase) reached++;
            if (hasDigits) reached++;
            if (hasSpecialChar) reached++;
            // At least 3 of the 4 categories are required. For example, "Shop1234x" has upper
            // case, lower case and digits, so it reaches 3 and passes. "shop1234" reaches only 2
            // and fails.
            return (reached >= 3);
        }

        private void leAdminPassword_TextChanged(object sender, EventArgs e)
        {
            // Wired to the TextChanged of both the instance-name box and the password field.
            wizard.UpdateWizardButtons(true, true,
                                       this.lblInstanceName.Text != String.Empty ||
                                       this.leAdminPassword.LabelText != String.Empty);
        }

        private void tbInstanceName_KeyPress(object sender, KeyPressEventArgs e)
        {
            String badChars = FORBIDDENCHARS;
            if (badChars.Contains(e.KeyChar.ToString()))
            {
                // Marking the key handled keeps the character out of the text box.
                e.Handled = true;
            }
        }

        private void tbInstanceName_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void tbInstanceName_Leave(object sender, EventArgs e)
        {
            // Padding with spaces makes this a whole-word match against the space-separated list.
            // "ADD" is rejected, but "ADDX" is not, because " ADDX " does not occur.
            if (FORBIDDENWORDS.Contains(" " + tbInstanceName.Text.ToUpper() + " "))
            {
                StandardHTMLDialog.Show(this.infrastructure.LanguageManager.GetString(0),
                                        this.infrastructure.LanguageManager.GetString(3507),
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Clearing the name here makes the empty-name step below substitute
                // DEFAULT_INSTANCE_NAME.
                tbInstanceName.Text = string.Empty;
            }

            //pouze povolene znaky
            String item = tbInstanceName.Text.Trim();
            if (item == string.Empty) item = DEFAULT_INSTANCE_NAME;

            String str = string.Empty;
            foreach (var c in item)
            {
                // The text box forces upper case, so lower-case input has already been converted
                // and survives. For example, "my-srv 1" shows as "MY-SRV 1" and becomes "MYSRV1".
                if ("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".IndexOf(c) >= 0) str += c;
            }

            tbInstanceName.Text = str;
        }
    }
}
