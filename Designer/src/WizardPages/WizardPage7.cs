/*
 * Creates a new store database by running the installdb.sql script through a CommandExecutor, then
 * records the store as a warehouse. PageShow drives everything on the UI thread.
 * PrepareCommandExecutor builds the executor and its connection from the wizard's parameters,
 * PageShow picks an unused database name and fills the script placeholders, and CreateDatabase
 * runs the script and then calls SaveWarehouseToConfig. The executor's ReplaceTable is the shared
 * state: the chosen name is written under "<DBNAME>" and read back when saving. Progress events
 * from the executor move the progress bar while the script runs.
 */
namespace Quaretix.InShop.Designer.WizardPages
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.SqlClient;
	using Quaretix.InShop.Designer.Codebooks;
	using Codebooks = Quaretix.InShop.Designer.Codebooks;
	using System.Text;
	using Quaretix.InShop.Designer.GUI.Dialogs;
	using Quaretix.InShop.Designer.Modules;
	using Quaretix.InShop.Designer.Warehouses;
	using System.IO;
	using System.Globalization;

	public class WizardPage7 : System.Windows.Forms.UserControl, IWizardPage
	{
		private Quaretix.InShop.Designer.Modules.DesignerInfrastructure infrastructure = null;
		private Wizard wizard;
		CommandExecutor commandExecutor;
		private System.Windows.Forms.ProgressBar pbProgress;
		private Label lblInstalling;
		private System.ComponentModel.IContainer components = null;

		public WizardPage7()
		{
			InitializeComponent();
		}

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

		public Wizard Wizard
		{
			get 
			{
				return this.wizard;
			}
			set 
			{
				this.wizard = value;
			}
		}

		public void PageShow(bool firstShow)
		{
			wizard.UpdateWizardButtons(false, false, false);
			lblInstalling.Text = infrastructure.LanguageManager.GetString(1702);
			Application.DoEvents();
			// This must run before anything reads commandExecutor, because the executor is created
			// afresh here on every show.
			PrepareCommandExecutor();
			try 
			{
				string outFile = Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, @"UpgradeDB\installdb.sql.rep");
				string dbName = (string)commandExecutor.ReplaceTable["<DBNAME>"];
				bool enableStore = true;
				// EnableStore is optional; when it is absent, the store section of the script is
				// kept.
				if (wizard.InternalParameters.ContainsKey("EnableStore")) 
				{
					enableStore = (bool)wizard.InternalParameters["EnableStore"];
				}

				if (wizard.InternalParameters.ContainsKey("StoreName"))
				{
					string storeName = wizard.InternalParameters["StoreName"].ToString();
					// Only a name other than the default (compared case-insensitively) replaces
					// the executor's default database name; for example "Sklad č.1" gives
					// "Sklad_c_1_inshop".
					if (storeName.ToLower() != wizard.GetDefaultStoreName().ToLower())
					{

						dbName = CreateDBName(wizard.InternalParameters["StoreName"].ToString()) + "_inshop";
					}
				}

				bool isDbOK = VerifyDB(dbName);
				// A name is usable only when VerifyDB finds no such database and ExistDBFiles
				// reports no files for it on the server.
				if(true == isDbOK)
				{
					isDbOK = !wizard.ExistDBFiles(wizard.GetInternalParameter("ServerName").ToString(), dbName, (bool)wizard.GetInternalParameter("WA"), wizard.GetInternalParameter("UID").ToString(), wizard.GetInternalParameter("PWD").ToString());
				}

				if(!isDbOK)
				{
					string dbBaseName = dbName;
					int counter = 0;
					// Numbered suffixes are tried in turn: if "Shop_inshop" is taken and
					// "Shop_inshop1" is free, the second is used. After 1000 failed tries, the
					// exception is caught by the general handler below, which returns to the
					// ReturnIndex page.
					while(!isDbOK)
					{
						counter++;
						if(counter > 1000)
						{
							throw new Exception("Maximal attempts of creating db name overloaded!");
						}
						dbName = dbBaseName + counter.ToString();

						isDbOK = VerifyDB(dbName);
						if(true == isDbOK)
						{
							isDbOK = !wizard.ExistDBFiles(wizard.GetInternalParameter("ServerName").ToString(), dbName, (bool)wizard.GetInternalParameter("WA"), wizard.GetInternalParameter("UID").ToString(), wizard.GetInternalParameter("PWD").ToString());
						}
					}
				}

				// SaveWarehouseToConfig reads the name back from this entry, so the saved
				// warehouse uses the same name that was substituted into the script.
				commandExecutor.ReplaceTable["<DBNAME>"] = dbName;

				if (enableStore) 
				{
					commandExecutor.ReplaceTable.Add("<STARTENABLESTORE>", string.Empty);
					commandExecutor.ReplaceTable.Add("<ENDENABLESTORE>", string.Empty);
				}
				else
				{
					commandExecutor.ReplaceTable.Add("<STARTENABLESTORE>", "/*");
					commandExecutor.ReplaceTable.Add("<ENDENABLESTORE>", "*/");
				}


				CreateDatabase();
				// CreateDatabase sets Cancel when a command fails; this check keeps that result
				// instead of overwriting it with OK.
				if (wizard.DialogResult != DialogResult.Cancel)
				{
					wizard.UpdateWizardButtons(true, false, false);
					wizard.DialogResult = DialogResult.OK;
				}
			} 
			catch (SqlException exSql)
			{
                // CreateDatabase handles its own SqlExceptions, so the ones caught here come from
                // the name checks or earlier steps. For an administrator, every path ends the
                // application thread: error 53 first offers an elevated restart, and error 87 gets
                // its own message.
                if (OSSecurity.IsAdmin())
                {
                    if (exSql.Number == 53)
                    {
                        DialogResult result = MessageBox.Show(infrastructure.LanguageManager.GetString(3506), exSql.Number + " - " + infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (result == DialogResult.Yes)
                        {
                            if (OSSecurity.RestartElevated() == true)
                            {
                                Application.ExitThread();
                                return;
                            }
                        }
                    }
                    if (exSql.Number == 87)
                    {
                        MessageBox.Show(infrastructure.LanguageManager.GetString(3508) + "\n" + exSql.Message, exSql.Number + " - " + infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        Application.ExitThread();
                        return;
                    }
                    MessageBox.Show(exSql.Message, exSql.Number + " - " + infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Application.ExitThread();
                }
                else
                {
                    // A non-administrator is offered an elevated restart, and the thread ends only
                    // if that restart succeeds.
                    DialogResult result = MessageBox.Show(infrastructure.LanguageManager.GetString(3502) + "\n" + exSql.Number + "\n" + exSql.Message, infrastructure.LanguageManager.GetString(2282), MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        if (OSSecurity.RestartElevated() == true)
                        {
                            Application.ExitThread();
                        }
                    }
                }                
			}
			catch (Exception ex) 
			{
				StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1697),
					string.Format(infrastructure.LanguageManager.GetString(1698), ex.Message), 
					MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
				// Any other failure, including the exhausted name search, returns to the page
				// index stored under "ReturnIndex".
				wizard.ShowPage((int)wizard.GetInternalParameter("ReturnIndex"));
			}
		}

		public void UpdateGUI()
		{
			lblInstalling.Text = infrastructure.LanguageManager.GetString(1702);
		}

		public int GetNextPageIndex(bool nextBottonPressed)
		{
			return -1;
		}

		/// <summary>
		/// Builds a database-safe name. FormD decomposition splits accented letters into a base
		/// letter plus a combining mark, and the marks are dropped. Every remaining character that
		/// is not a letter, digit or underscore becomes an underscore. Empty input gives an empty
		/// string.
		/// </summary>
		public string CreateDBName(string Name) 
		{
			Name = Name.Normalize(NormalizationForm.FormD);
			StringBuilder stringBuilder = new StringBuilder();

			for (int i = 0; i < Name.Length; i++) 
			{
				if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(Name[i]) != UnicodeCategory.NonSpacingMark)
					stringBuilder.Append(Name[i]);
			}

			stringBuilder = stringBuilder.Replace(" ", "_");
			stringBuilder = stringBuilder.Replace("-", "_");
			stringBuilder = stringBuilder.Replace(".", "_");
			stringBuilder = stringBuilder.Replace("/", "_");
			stringBuilder = stringBuilder.Replace(":", "_");
			// This pass also covers the explicit replacements above and catches any other symbol,
			// so "A&B" becomes "A_B".
			for (int i = 0; i < stringBuilder.Length; i++)
			{
				if (!char.IsLetterOrDigit(stringBuilder[i]) && stringBuilder[i] != '_')
					stringBuilder[i] = '_';
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns true when the database does not exist, meaning the name is free; the password
		/// comes before the user ID in the argument list.
		/// </summary>
		public bool VerifyDB(string dbname)
		{
            return !wizard.DatabaseExists(dbname, wizard.GetInternalParameter("ServerName").ToString(),
				(bool)wizard.GetInternalParameter("WA"), wizard.GetInternalParameter("PWD").ToString(), 
				wizard.GetInternalParameter("UID").ToString(), true);
		}

		#region Wizard Commands

		void PrepareCommandExecutor()
		{
			commandExecutor = new CommandExecutor();
			// SQL logins go through SqlConnectionStringBuilder, which quotes the server, user and
			// password values; Windows authentication uses a plain Trusted_Connection string.
			// Neither form names a database, so the script starts on the login's default database.
			if (!(bool)wizard.GetInternalParameter("WA"))
			{
				SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder();
				connectionBuilder.DataSource = Convert.ToString(wizard.GetInternalParameter("ServerName"));
				connectionBuilder.UserID = Convert.ToString(wizard.GetInternalParameter("UID"));
				connectionBuilder.Password = Convert.ToString(wizard.GetInternalParameter("PWD"));
				commandExecutor.ConnectionString = connectionBuilder.ConnectionString;
			}
			else
			{
				commandExecutor.ConnectionString = string.Format("Data Source={0};Trusted_Connection=yes", wizard.GetInternalParameter("ServerName"));
			}

			commandExecutor.LoadCommandsFromFile( Path.Combine(infrastructure.DesignerPaths.ApplicationRoot, @"UpgradeDB\installdb.sql") );
			commandExecutor.Progress += new CommandExecutor.OnProgress(commandExecutor_Progress);
		}

		/// <summary>
		/// The store is recorded only after the whole script ran. SqlException 262 gets its own
		/// message; any other error shows the failed command and sets Cancel. The elevated
		/// restart is offered only when the user is not already an administrator.
		/// </summary>
		void CreateDatabase()
		{
			try 
			{
				commandExecutor.ExecuteCommands();
				SaveWarehouseToConfig();
				wizard.UpdateWizardButtons(true, false, false);
				wizard.DialogResult = DialogResult.OK;
			}
			catch (SqlException ex) 
			{
				if (ex.Number == 262) //access denied - maybe lack of elevated rights
				{
					// Error 262 shows the message and then asks a second yes/no question;
					// DialogResult is left unchanged on this path.
					StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(67),
						ex.Number + " - " + infrastructure.LanguageManager.GetString(67),
						MessageBoxButtons.OK);
					DialogResult result = StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(67), 
						infrastructure.LanguageManager.GetString(3503),
						MessageBoxButtons.YesNo);
					if ((result == DialogResult.Yes) && (!OSSecurity.IsAdmin()))
					{
						if (OSSecurity.RestartElevated() == true)
						{
							Application.ExitThread();
						}
					}
				}
				else
				{
					StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1704),
						string.Format(infrastructure.LanguageManager.GetString(1705), commandExecutor.ActualCommand + "<BR><BR>" + ex.ToString()), 
						MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
					// The buttons are updated and Cancel is set, so the check in PageShow keeps
					// the result as a failure.
					wizard.UpdateWizardButtons(true, false, false);
					wizard.DialogResult = DialogResult.Cancel;
				}
			}
			catch (Exception ex) 
			{
				StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(1704),
					string.Format(infrastructure.LanguageManager.GetString(1705), commandExecutor.ActualCommand + "<BR><BR>" + ex.ToString()), 
					MessageBoxButtons.OK, MessageBoxIcon.Hand, infrastructure.LanguageManager);
				wizard.UpdateWizardButtons(true, false, false);
				wizard.DialogResult = DialogResult.Cancel;
			}
		}

		void SaveWarehouseToConfig()
		{
			lblInstalling.Text = infrastructure.LanguageManager.GetString(1703);
			Application.DoEvents();
			string serverName = wizard.GetInternalParameter("ServerName").ToString();
			// The database name comes from ReplaceTable rather than the wizard, so it is the final
			// free name chosen in PageShow; the user and password also come from the executor's
			// table.
			string dbName = (string)commandExecutor.ReplaceTable["<DBNAME>"];
			string uid = commandExecutor.ReplaceTable["<UID>"].ToString();
			string pwd = commandExecutor.ReplaceTable["<PWD>"].ToString();
			bool wa = (bool)wizard.GetInternalParameter("WA");
			string storeName = (string)this.wizard.GetInternalParameter("StoreName");

            try
            {
                // If this throws UnauthorizedAccessException, the message is shown but the
                // exception is not rethrown, so CreateDatabase still goes on to set DialogResult
                // to OK.
                wizard.SaveWarehouse(serverName, dbName, storeName, wa, uid, pwd);
            }
            catch (UnauthorizedAccessException)
            {
				StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(67),
					        infrastructure.LanguageManager.GetString(67),
						    MessageBoxButtons.OK);
            }
		}

		void commandExecutor_Progress(object sender, int index, int max)
		{
			// Maximum is set before Value because ProgressBar rejects a Value above its current
			// Maximum; DoEvents lets the bar repaint while the script blocks the UI thread.
			pbProgress.Maximum = max;
			pbProgress.Value = index;
			Application.DoEvents();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lblInstalling = new System.Windows.Forms.Label();
            this.SuspendLayout();
			// 
			// pbProgress
			// 
			this.pbProgress.Dock = System.Windows.Forms.DockStyle.Top;
			this.pbProgress.Location = new System.Drawing.Point(50, 140);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(253, 16);
			this.pbProgress.TabIndex = 4;
			// 
			// lblInstalling
			// 
			this.lblInstalling.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblInstalling.Location = new System.Drawing.Point(50, 120);
			this.lblInstalling.Name = "lblInstalling";
			this.lblInstalling.Size = new System.Drawing.Size(253, 20);
			this.lblInstalling.TabIndex = 5;
			this.lblInstalling.Text = "Instaluje se sqlserver...";
			this.lblInstalling.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WizardPage7
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pbProgress);
			this.Controls.Add(this.lblInstalling);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "WizardPage7";
			this.Padding = new System.Windows.Forms.Padding(50, 120, 50, 50);
			this.Size = new System.Drawing.Size(353, 325);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
