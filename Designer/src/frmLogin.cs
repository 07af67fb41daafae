/*
 * Collects a user name and password for one data store and hands them back through read-only
 * properties after the dialog closes with OK or Cancel. The constructor fills in the user name
 * last saved in the per-user application registry key. The caller calls SaveLastUsername after a
 * successful login so the next dialog starts from that name. WarehouseName and ServerName each
 * rebuild the header label when set, so they can be set in either order before showing. Each time
 * the form is shown, the password is cleared and focus goes to the first field that still needs
 * typing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Login dialog: user name and password for the chosen data store (warehouse); offers the last user name.
    /// </summary>
    public class frmLogin : Form
    {
        /// <summary>
        /// Registry value name read by the constructor and written by SaveLastUsername; both must
        /// use the same name.
        /// </summary>
        private const string LAST_USERNAME_VALUE = "LastUsername";

        private Label lblWarehouse;
        private Label lblUsername;
        private TextBox tbUsername;
        private Label lblPassword;
        private TextBox tbPassword;
        private CheckBox chbRememberLogin;
        private Button btnOK;
        private Button btnCancel;

        private string warehouseName = string.Empty;
        private string serverName = string.Empty;

        public frmLogin()
        {
            InitializeComponent();

            // GetValue gives null while nothing has been saved yet, and the user name box then
            // stays empty.
            object lastUsername = Application.UserAppDataRegistry.GetValue(LAST_USERNAME_VALUE);
            if (lastUsername != null)
                tbUsername.Text = lastUsername.ToString();
        }

        private void InitializeComponent()
        {
            this.lblWarehouse = new Label();
            this.lblUsername = new Label();
            this.tbUsername = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.chbRememberLogin = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblWarehouse
            // 
            this.lblWarehouse.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.lblWarehouse.Location = new Point(12, 12);
            this.lblWarehouse.Name = "lblWarehouse";
            this.lblWarehouse.Size = new Size(296, 30);
            // 
            // lblUsername
            // 
            this.lblUsername.Location = new Point(12, 52);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(110, 18);
            this.lblUsername.Text = "Uživatelské jméno";
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new Point(128, 49);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new Size(180, 21);
            this.tbUsername.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new Point(12, 79);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(110, 18);
            this.lblPassword.Text = "Heslo";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new Point(128, 76);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '●';
            this.tbPassword.Size = new Size(180, 21);
            this.tbPassword.TabIndex = 1;
            // 
            // chbRememberLogin
            // 
            this.chbRememberLogin.Location = new Point(128, 103);
            this.chbRememberLogin.Name = "chbRememberLogin";
            this.chbRememberLogin.Size = new Size(180, 18);
            this.chbRememberLogin.TabIndex = 2;
            this.chbRememberLogin.Text = "Zapamatovat přihlášení";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(152, 133);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(233, 133);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Storno";
            // 
            // frmLogin
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 168);
            this.Controls.Add(this.lblWarehouse);
            this.Controls.Add(this.lblUsername);
            this.Controls.Add(this.tbUsername);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.chbRememberLogin);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Přihlášení";
            this.Shown += new EventHandler(this.frmLogin_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Name of the data store the user logs into
        /// </summary>
        public string WarehouseName
        {
            get { return warehouseName; }
            set
            {
                warehouseName = value;
                updateWarehouseLabel();
            }
        }

        /// <summary>
        /// SQL server of the data store
        /// </summary>
        public string ServerName
        {
            get { return serverName; }
            set
            {
                serverName = value;
                updateWarehouseLabel();
            }
        }

        /// <summary>
        /// Store the login with the data store, so the next start logs in without this dialog
        /// </summary>
        public bool RememberLogin
        {
            get { return chbRememberLogin.Checked; }
        }

        public string Username
        {
            // Surrounding spaces are trimmed, so they never become part of the login or of the
            // saved name.
            get { return tbUsername.Text.Trim(); }
        }

        public string Password
        {
            // The password is returned exactly as typed, without trimming.
            get { return tbPassword.Text; }
        }

        /// <summary>
        /// Keeps the user name of a successful login for the next login
        /// </summary>
        public void SaveLastUsername()
        {
            // Writes the trimmed name as it stands, even an empty one.
            Application.UserAppDataRegistry.SetValue(LAST_USERNAME_VALUE, Username);
        }

        private void updateWarehouseLabel()
        {
            // Example: warehouse "Main" on server "SQL1" gives "Main (SQL1)"; if only the
            // warehouse is set, the label shows "Main ()".
            lblWarehouse.Text = string.Format("{0} ({1})", warehouseName, serverName);
        }

        private void frmLogin_Shown(object sender, EventArgs e)
        {
            // a new try starts with an empty password
            tbPassword.Text = string.Empty;

            // With a user name already present, focus goes straight to the password, so a
            // returning user only types that.
            if (tbUsername.Text == string.Empty)
                tbUsername.Focus();
            else
                tbPassword.Focus();
        }
    }
}
