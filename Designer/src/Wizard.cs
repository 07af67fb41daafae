/*
 * A setup wizard form that stacks a fixed sequence of page controls in one panel and shows one at
 * a time. It also gives those pages helpers for SQL Server queries and for the list of configured
 * warehouses. The constructor hands each page the infrastructure and this form. After that, each
 * page picks where Next and Back lead through GetNextPageIndex and sets the buttons through
 * UpdateWizardButtons. Pages share state only through this form: the InternalParameters table, the
 * Warehouses list filled by ReadWarehouses and extended by SaveWarehouse, and the
 * SqlServerInstances list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Principal;
using System.IO;
using System.ServiceProcess;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Warehouses;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.WizardPages;

namespace Quaretix.InShop.Designer
{
	public class Wizard : Form
	{
        /// <summary>
        /// Result of IsExistWareHouse. For any one stored warehouse the database match is tested
        /// before the name match, so DUPLICATEDB wins when both apply.
        /// </summary>
        public enum EnumDuplicateWareHouseReason { NONE, DUPLICATENAME, DUPLICATEDB };

        private DoubleBufferedPanel pnlTitlePage;
        private PictureBox pictureBox1;
        private DoubleBufferedPanel pnlBack;
        private DoubleBufferedPanel pnlClientPanel;
        private DoubleBufferedPanel pnlButtons;
        private Button btnNext;
        private Button btnCancel;
        private Button btnBack;
        private IContainer components = null;

        /// <summary>
        /// Only read in this class, by GetSupportedSQLServerInstanceOnLocalMachine. It is filled by
        /// other code through the SqlServerInstances property.
        /// </summary>
        private List<SQLServerInstanceInfo> sqlServerInstances = new List<SQLServerInstanceInfo>();
        /// <summary>
        /// The position in this list is the page index that ShowPage, GetNextPageIndex and
        /// firstShowArray all use.
        /// </summary>
        private List<UserControl> pages = new List<UserControl>();
        private int actualPage = 0;
        /// <summary>
        /// Key/value store that pages use to pass values to later pages. It lives as long as the
        /// wizard.
        /// </summary>
        private Hashtable internalParameters = new Hashtable();
        private DesignerInfrastructure infrastructure;
        private List<FullWarehouseInfo> warehouses = new List<FullWarehouseInfo>();
        /// <summary>
        /// One flag per page, true until that page has been shown once. ShowActualPage passes it to
        /// PageShow so a page can run one-time setup.
        /// </summary>
        private bool[] firstShowArray;

        public Wizard(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();

            DoubleBuffered = true;
            this.infrastructure = infrastructure;
            this.btnNext.Text = infrastructure.LanguageManager.GetString(1668);
            this.btnBack.Text = infrastructure.LanguageManager.GetString(1667);
            this.btnCancel.Text = infrastructure.LanguageManager.GetString(13);
            this.Text = infrastructure.LanguageManager.GetString(1672);

            // The order of adding fixes the indices: WizardPage0 is index 0 and is shown first,
            // and WizardPage00 is index 1, the fallback page of ShowPage and the Next and Back
            // handlers.
            pages.Add(new WizardPage0());
            pages.Add(new WizardPage00());
            pages.Add(new WizardPage1());
            pages.Add(new WizardPage2());
            pages.Add(new WizardPage3());
            pages.Add(new WizardPage4());
            pages.Add(new WizardPage5());
            pages.Add(new WizardPage6());
            pages.Add(new WizardPage7());
            pages.Add(new WizzardPage8());
            pages.Add(new WizardPage10());
            // Sized only after all pages are added, so it has exactly one flag per page index.
            firstShowArray = new bool[pages.Count];
            for (int i = 0; i <= pages.Count - 1; i++)
            {
                firstShowArray[i] = true;
            }
            // Every page must implement IWizardPage, or the cast throws here in the constructor.
            // Infrastructure and Wizard are set before UpdateGUI so the page can use them while
            // refreshing.
            foreach (UserControl userControl in pages)
            {
                ((IWizardPage)userControl).Infrastructure = infrastructure;
                ((IWizardPage)userControl).Wizard = this;
                ((IWizardPage)userControl).UpdateGUI();
                userControl.BackColor = Color.Transparent;
                userControl.Dock = DockStyle.Fill;
                // Starts hidden; ShowActualPage makes exactly one page visible at a time.
                userControl.Visible = false;
                pnlClientPanel.Controls.Add(userControl);
            }
            // actualPage is still 0 here, so the first page appears and its PageShow gets true.
            this.ShowActualPage();
            ThemeColorManager.ThemeForm(this);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Wizard));
            this.pnlTitlePage = new DoubleBufferedPanel();
            this.pnlBack = new DoubleBufferedPanel();
            this.pnlClientPanel = new DoubleBufferedPanel();
            this.pnlButtons = new DoubleBufferedPanel();
            this.btnCancel = new Button();
            this.btnBack = new Button();
            this.btnNext = new Button();
            this.pictureBox1 = new PictureBox();
            this.pnlTitlePage.SuspendLayout();
            this.pnlBack.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTitlePage
            // 
            this.pnlTitlePage.Controls.Add(this.pnlBack);
            this.pnlTitlePage.Controls.Add(this.pictureBox1);
            this.pnlTitlePage.Dock = DockStyle.Fill;
            this.pnlTitlePage.Location = new Point(0, 0);
            this.pnlTitlePage.Name = "pnlTitlePage";
            this.pnlTitlePage.Size = new Size(611, 383);
            this.pnlTitlePage.TabIndex = 0;
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = SystemColors.Control;
            this.pnlBack.Controls.Add(this.pnlClientPanel);
            this.pnlBack.Controls.Add(this.pnlButtons);
            this.pnlBack.Dock = DockStyle.Fill;
            this.pnlBack.Location = new Point(228, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Padding = new Padding(15, 15, 15, 0);
            this.pnlBack.Size = new Size(383, 383);
            this.pnlBack.TabIndex = 1;
            this.pnlBack.Paint += new PaintEventHandler(this.pnlBack_Paint);
            // 
            // pnlClientPanel
            // 
            this.pnlClientPanel.AutoScroll = true;
            this.pnlClientPanel.BackColor = Color.Transparent;
            this.pnlClientPanel.Dock = DockStyle.Fill;
            this.pnlClientPanel.Location = new Point(15, 15);
            this.pnlClientPanel.Name = "pnlClientPanel";
            this.pnlClientPanel.Size = new Size(353, 325);
            this.pnlClientPanel.TabIndex = 7;
            this.pnlClientPanel.Paint += new PaintEventHandler(this.pnlClientPanel_Paint);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = Color.Transparent;
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Location = new Point(15, 340);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(353, 43);
            this.pnlButtons.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.Location = new Point(122, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 21);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnBack
            // 
            this.btnBack.BackColor = SystemColors.Control;
            this.btnBack.Location = new Point(200, 12);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(75, 21);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "< Zpet";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = SystemColors.Control;
            this.btnNext.Location = new Point(278, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 21);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "Dalsi >";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.Left;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(228, 383);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // Wizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(611, 383);
            this.Controls.Add(this.pnlTitlePage);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Wizard";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.FormClosing += new FormClosingEventHandler(this.Wizard_FormClosing);
            this.pnlTitlePage.ResumeLayout(false);
            this.pnlTitlePage.PerformLayout();
            this.pnlBack.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Hides every page, shows the current one, then calls PageShow with its first-show flag
        /// and clears that flag. If PageShow throws, the flag stays true and the exception is only
        /// logged, so the wizard keeps running.
        /// </summary>
        private void ShowActualPage()
        {
            try
            {
                for (int i = 0; i < pages.Count; i++)
                {
                    pages[i].Visible = false;
                }
                pages[this.actualPage].Visible = true;
                ((IWizardPage)pages[this.actualPage]).PageShow(firstShowArray[actualPage]);
                firstShowArray[actualPage] = false;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Called by pages to enable or disable the three buttons. Disabling Cancel also stops the
        /// window from closing, through Wizard_FormClosing.
        /// </summary>
        public void UpdateWizardButtons(bool cancelBtnState, bool prevBtnState, bool nextBtnState)
        {
            this.btnCancel.Enabled = cancelBtnState;
            this.btnNext.Enabled = nextBtnState;
            this.btnBack.Enabled = prevBtnState;
        }

        /// <summary>
        /// Returns the first listed instance that is local (the IsLocal flag, or a server name
        /// equal to the machine name ignoring case) and whose version is empty or starts with "9"
        /// or "10". For example "10.50.1600" qualifies and "11.0.2100" does not. Returns null if
        /// none matches.
        /// </summary>
        public SQLServerInstanceInfo GetSupportedSQLServerInstanceOnLocalMachine()
        {
            foreach (SQLServerInstanceInfo info in SqlServerInstances)
            {
                bool isLocalServer = (info.ServerName.ToLower() == Environment.MachineName.ToLower());
                if (((info.IsLocal) || (isLocalServer))
                    && ((info.Version.StartsWith("9")) || (info.Version == string.Empty) || (info.Version.StartsWith("10")))
                   )
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Lists the database names on the server in name order, without the four system databases.
        /// WA chooses a trusted connection; otherwise User and Password form an SQL login. Note the
        /// parameter order is Password before User. Connection and query exceptions are not caught
        /// here and reach the caller.
        /// </summary>
        public string[] ReadDB(string server,bool WA,string Password, string User)
        {
            List<string> items = new List<string>();
            string[] BaseDB = {"master","model","msdb","tempdb"};
            string Q = "SELECT [name] FROM sys.databases order by [name]";
            string sqlWA;
            if (!WA) sqlWA = string.Format("Data Source={0};User ID={1};Password={2}", server, User, Password);
            else sqlWA = string.Format("Data Source={0};Trusted_Connection=yes", server);
            using (SqlConnection con = new SqlConnection(sqlWA))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand(Q, con))
                using (SqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        // The name is lowered before lookup, so a system database returned as
                        // "Master" is still skipped, while the name added keeps its original case.
                        if (Array.IndexOf(BaseDB, reader.GetString(0).ToLower()) < 0)
                        {
                            items.Add(reader.GetString(0));
                        }
                    }
                 con.Close();
            }
            return items.ToArray();
        }

        public List<FullWarehouseInfo> Warehouses
        {
            get
            {
                return warehouses;
            }
        }

        /// <summary>
        /// Walks the warehouse list and stops at the first conflict, comparing without case.
        /// Example: a stored warehouse "Shop" on SRV with database db1; a call with store "shop",
        /// db "db2", server "srv" finds no server/database match but a name match, and returns true
        /// with DUPLICATENAME. When ShowDialog is true a warning dialog is shown before returning.
        /// With no conflict, reason stays NONE and the result is false.
        /// </summary>
        public bool IsExistWareHouse(string store, string db, string server, bool ShowDialog, out EnumDuplicateWareHouseReason reason)
        {

            reason = EnumDuplicateWareHouseReason.NONE;
            foreach (FullWarehouseInfo warehouse in warehouses)
            {
                if ((warehouse.ServerName.ToLower() == server.ToLower()) && (warehouse.DatabaseName.ToLower() == db.ToLower()))
                {
                    if (ShowDialog) StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2298), infrastructure.LanguageManager.GetString(2297),
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    reason = EnumDuplicateWareHouseReason.DUPLICATEDB;
                    return true;
                }
                if (warehouse.WarehouseName.ToLower() == store.ToLower())
                {
                    if (ShowDialog) StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(2298), infrastructure.LanguageManager.GetString(2296),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    reason = EnumDuplicateWareHouseReason.DUPLICATENAME;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the connection string with %SQLSERVER%, %DATABASENAME%, %UID% and %PWD% tokens,
        /// not the real values. The server, database, login and password go into separate fields.
        /// The new entry is added to the in-memory list before the whole list is saved, so it stays
        /// in the list even when saving fails.
        /// </summary>
        public void SaveWarehouse(string server, string db, string storename, bool wa, string uid, string password)
        {
            FullWarehouseInfo fullWarehouseInfo = new FullWarehouseInfo();
            DialogResult dialogResult;



            if (wa)
            {
                fullWarehouseInfo.ConnectionString =
                        "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;Trusted_Connection=yes;Connection Timeout=60;MultipleActiveResultSets=True";
            }
            else
            {
                fullWarehouseInfo.ConnectionString =
                        "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%;User ID=%UID%;Password=%PWD%;Connection Timeout=60;MultipleActiveResultSets=True";
            }
            fullWarehouseInfo.WarehouseName = storename;
            fullWarehouseInfo.ServerName = server;
            fullWarehouseInfo.DatabaseName = db;
            fullWarehouseInfo.ServerLogin = uid;
            fullWarehouseInfo.ServerPassword = password;
            fullWarehouseInfo.IsNew = false;
            warehouses.Add(fullWarehouseInfo);

            try
            {
                FullWarehouseInfo.SaveWarehouses(warehouses, infrastructure);
            }
            catch (UnauthorizedAccessException ex)
            {


                // A non-admin user is asked whether to restart elevated. If they agree and the
                // restart starts, this UI thread exits; in every other case the method just
                // returns and the wizard stays open.
                if (!OSSecurity.IsAdmin())
                {
                    dialogResult = System.Windows.Forms.MessageBox.Show(infrastructure.LanguageManager.GetString(3502), infrastructure.LanguageManager.GetString(0),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        if (OSSecurity.RestartElevated())
                        {
                            Application.ExitThread();
                        }
                        else
                        {
                            return;


                        }

                    }
                    return;

                }
                else
                {
                    // Already admin, so elevation cannot help: the error is logged and the
                    // application exits.
                    ProtocolSender.Instance.LogException(ex);
                    Application.Exit();

                }

            }

        }

        public void ReadWarehouses()
        {
            FullWarehouseInfo.ReadWareHouses(warehouses, infrastructure);
        }

        /// <summary>
        /// Guesses where a new database's files would be by reading the file paths of the master
        /// database and putting dbname in place of "master". It returns true if either guessed path
        /// already exists. File.Exists looks at the file system of this process, which matches the
        /// server's only when SQL Server runs on the same machine. Any exception makes it return
        /// false, since the existence check is the last step that sets the result.
        /// </summary>
        public bool ExistDBFiles(string server, string dbname, bool wa, string uid, string passsword)
        {
            bool resFiles = false;
            try
            {

                System.Data.SqlClient.SqlConnectionStringBuilder sqlBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
                sqlBuilder.DataSource = server;
                sqlBuilder.InitialCatalog = "master";
                sqlBuilder.IntegratedSecurity = wa;
                string mdf = string.Empty;
                string ldf = string.Empty;

                if (!wa)
                {
                    sqlBuilder.UserID = uid;
                    sqlBuilder.Password = passsword;
                }
                using (SqlConnection conn = new SqlConnection(sqlBuilder.ToString()))
                {
                    conn.Open();
                    using (SqlCommand comm = new SqlCommand("SELECT SERVERPROPERTY ('MachineName')", conn))
                    {
                        string machineName;
                        comm.CommandText = "SELECT SERVERPROPERTY ('MachineName')";
                        machineName = (string)comm.ExecuteScalar();
                        comm.CommandText = "SELECT physical_name,[type] from sys.database_files order by file_id";
                        using (SqlDataReader dr = comm.ExecuteReader())
                        {
                            bool mdfr = false;
                            bool ldfr = false;
                            while (dr.Read())
                            {
                                // Only the first file of each type is used; the loop stops once
                                // both have been found.
                                if (mdfr && ldfr) break;
                                object val = dr.GetValue(1);

                                // Type 0 (the data file) is stored in ldf and type 1 (the log
                                // file) in mdf. Each path becomes a template, for example
                                // C:\Data\master.mdf becomes C:\Data\{0}.mdf.
                                if (Convert.ToInt32(val) == 0 && !mdfr)
                                {
                                    ldf = dr.GetString(0);
                                    string path = Path.GetDirectoryName(ldf);
                                    ldf = Path.GetFileName(ldf);
                                    // Replace is case-sensitive, so a file name without a
                                    // lowercase "master" is left as is and later gives the same
                                    // path for every dbname.
                                    ldf = ldf.Replace("master", "{0}");
                                    ldf = Path.Combine(path, ldf);
                                    mdfr = true;
                                }

                                if (Convert.ToInt32(val) == 1 && !ldfr)
                                {
                                    mdf = dr.GetString(0);
                                    string path = Path.GetDirectoryName(mdf);
                                    mdf = Path.GetFileName(mdf);
                                    mdf = mdf.Replace("master", "{0}");
                                    mdf = Path.Combine(path, mdf);
                                    ldfr = true;
                                }
                            }
                        }
                        // Fills the template, for example C:\Data\{0}.mdf with dbname "shop" gives
                        // C:\Data\shop.mdf. If a file type was never found its template is empty
                        // and File.Exists returns false for it.
                        ldf = string.Format(ldf, dbname);
                        mdf = string.Format(mdf, dbname);

                        resFiles = File.Exists(ldf);
                        if (!resFiles) resFiles = File.Exists(mdf);
                    }
                }
            }
            catch (Exception)
            {
                return resFiles;
            }

            return resFiles;
        }

        /// <summary>
        /// Same check with errors swallowed: a failed connection reads as "does not exist".
        /// </summary>
        public bool DatabaseExists(string dbName, string server, bool WA, string Password, string User)
        {
            return DatabaseExists(dbName, server, WA, Password, User, false);
        }
        /// <summary>
        /// Checks sys.databases for the name, passed as a parameter. An empty name returns false
        /// without connecting. Errors give false unless ThrowExceptionOnError is set, in which case
        /// they are rethrown.
        /// </summary>
        public bool DatabaseExists(string dbName, string server, bool WA, string Password, string User, bool ThrowExceptionOnError)
        {
            bool res = false;
            try
            {
                if (dbName != string.Empty)
                {
                    string query = "IF (EXISTS (SELECT * FROM sys.databases WHERE name = @name)) SELECT 1 ELSE SELECT 0";
                    string sqlWA;
                    if (!WA) sqlWA = string.Format("Data Source={0};User ID={1};Password={2}", server, User, Password);
                    else sqlWA = string.Format("Data Source={0};Trusted_Connection=yes", server);

                    using (SqlConnection sqlConnection = new SqlConnection(sqlWA))
                    {
                        sqlConnection.Open();
                        using (SqlCommand command = new SqlCommand(query, sqlConnection))
                        {
                            command.Parameters.AddWithValue("@name", (object)dbName ?? DBNull.Value);
                            // SELECT 1 or SELECT 0 gives an int, so the unboxing cast matches.
                            res = (int)command.ExecuteScalar() == 1;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (ThrowExceptionOnError) throw e;
            }
            return res;
        }

        /// <summary>
        /// Connects directly to the given database and reports whether it has an APP_VERSION table.
        /// An empty name, a missing database, failed login or any other error gives false.
        /// </summary>
        public bool DBIsInshopStore(string dbName, string server, bool WA, string Password, string User)
        {
            bool res = false;
            try
            {
                if (dbName != string.Empty)
                {
                    string query = string.Format("IF (EXISTS (SELECT * FROM sys.tables WHERE [name] = '{0}')) SELECT 1 ELSE SELECT 0", "APP_VERSION");
                    string sqlWA;
                    if (!WA) sqlWA = string.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
                    else sqlWA = string.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes", server, dbName);

                    using (SqlConnection sqlConnection = new SqlConnection(sqlWA))
                    {
                        sqlConnection.Open();
                        using (SqlCommand command = new SqlCommand(query, sqlConnection))
                        {
                            res = (int)command.ExecuteScalar() == 1;
                        }
                        sqlConnection.Close();
                    }
                }
            }
            catch
            { }

            return res;

        }

        /// <summary>
        /// Asks for confirmation; on Yes, setting DialogResult closes the form when it is shown
        /// modally, and the caller sees Cancel.
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1669), infrastructure.LanguageManager.GetString(1670), MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.Yes)
                this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Fills the whole panel with the theme's form gradient on every repaint, behind the pages
        /// and buttons, which are transparent.
        /// </summary>
        private void pnlBack_Paint(object sender, PaintEventArgs e)
        {
            ColorElementData colorElementData = ThemeColorManager.GetColorElementData(ColorElement.FormGradientBackground);
            using (LinearGradientBrush gradient = (new LinearGradientBrush(pnlBack.ClientRectangle, colorElementData.FirstColor, colorElementData.SecondColor, colorElementData.GradientAngle)))
            {
                e.Graphics.FillRectangle(gradient, pnlBack.ClientRectangle);
            }
        }

        /// <summary>
        /// Closing by any route is refused while Cancel is disabled.
        /// </summary>
        private void Wizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !btnCancel.Enabled;
        }

        public List<SQLServerInstanceInfo> SqlServerInstances
        {
            get
            {
                return sqlServerInstances;
            }
        }

        /// <summary>
        /// An index past the last page falls back to page 1. For example, with the eleven pages
        /// added in the constructor, index 11 shows page 1.
        /// </summary>
        public void ShowPage(int index)
        {
            if (index <= pages.Count - 1)
            {
                this.actualPage = index;
            }
            else
            {
                this.actualPage = 1;
            }
            this.ShowActualPage();
        }

        /// <summary>
        /// The current page chooses the target, with true meaning forward. A result of -1 sends the
        /// user to page 1.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            int num = ((IWizardPage)pages[actualPage]).GetNextPageIndex(true);
            this.ShowPage(num == -1 ? 1 : num);
        }

        /// <summary>
        /// Same as Next but passes false, so the page returns its backward target.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            int num = ((IWizardPage)this.pages[actualPage]).GetNextPageIndex(false);
            this.ShowPage(num == -1 ? 1 : num);
        }

        /// <summary>
        /// Localized text offered as the default warehouse name.
        /// </summary>
        public String GetDefaultStoreName()
        {
            return infrastructure.LanguageManager.GetString(2281);
        }

        #region Internal Parameters

        public Hashtable InternalParameters
        {
            get
            {
                return internalParameters;
            }
        }

        /// <summary>
        /// Adds the key or overwrites its value, so setting a key twice keeps the last value.
        /// </summary>
        public void AddToInternalParameters(string key, object value)
        {
            if (internalParameters.ContainsKey(key))
                internalParameters[key] = value;
            else
                internalParameters.Add(key, value);
        }

        /// <summary>
        /// A missing key gives null, because Hashtable's indexer returns null instead of throwing.
        /// </summary>
        public object GetInternalParameter(string key)
        {
            return internalParameters[key];
        }
        #endregion

        private void pnlClientPanel_Paint(object sender, PaintEventArgs e)
        {

        }

    }
}
