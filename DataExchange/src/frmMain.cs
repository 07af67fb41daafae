/*
 * Runs one data exchange in a window. The constructor reads the settings ini, loads the language
 * texts and parses the parameters from the command line or from the ini, and may set
 * ExitImmediately instead. MainForm_Shown then closes the form, shows the manual parameter box, or
 * calls RunDataExchange. RunDataExchange builds the executors manager and the controller,
 * subscribes to the controller's events and starts it asynchronously. The event handlers update
 * the action list and progress bar, and ExchangeFinished leads to PerformCleanupOnExchangeEnd,
 * which sets the exit code, restores the buttons, reports the result and may close the form.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Quaretix.InShop.Designer.Modules.Exchange;

namespace Quaretix.InShop.DataExchange
{
	public partial class frmMain : Form
	{

		/// <summary>
		/// Created only on the first RunDataExchange call; its Result drives the exit code, the
		/// progress bar colour and the final messages in cleanup.
		/// </summary>
		ExchangeController Exchanger;
		ExchangeParams cmdlineParams;
		/// <summary>
		/// Its Params.SuppressErrorMessages decides whether the handlers and cleanup show any
		/// message box.
		/// </summary>
		ExecutorsManager _ExecutorsManager;
		ExchangeFileNames _ExchangeFileNames;
		DataExchangeSettings _Settings;
		ExchangeParams _CmdLineParams;
		/// <summary>
		/// Action last reported as started; Exchanger_ActionFinished only relabels the list item
		/// whose ID matches it, then clears it, so one action is finished at most once.
		/// </summary>
		protected EntityEvent_EventArgs<ExchangeAction_Base> _CurrentAction;
		/// <summary>
		/// Set by Exchanger_Exception, so cleanup does not show a second failure or cancel message
		/// for the same run.
		/// </summary>
		protected bool _ErrorMessageDisplayed = false;


		private Designer.Languages.LanguageManager _LanguageManager;

		public string[] args;
		/// <summary>
		/// Set by the constructor when the run must not go ahead: settings path shown by
		/// command-line request, import dialog cancelled, or any exception. MainForm_Shown then
		/// closes the form.
		/// </summary>
		public bool ExitImmediately = false;
		/// <summary>
		/// Set to true just before the controller starts and set to false by the first cleanup, so
		/// the cleanup body runs once per run.
		/// </summary>
		protected bool _CleanupNecessary = false;
		protected object _CleanupLockObject = new object();

		/// <summary>
		/// All work sits in one try block, so a failing step still yields a form; every catch sets
		/// ExitImmediately and shows a message.
		/// </summary>
		public frmMain(string[] args)
		{
			try
			{
				this.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);

				this._ExchangeFileNames = new ExchangeFileNames(Application.StartupPath);
				this._Settings = new DataExchangeSettings(this._ExchangeFileNames.DataExchangeSettings_Ini);

				this._LanguageManager = new Quaretix.InShop.Designer.Languages.LanguageManager();
				// The languages folder sits next to the executable's folder, for example exe in
				// ...\bin gives ...\languages.
				this._LanguageManager.LanguageDirectory = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "..\\languages");
				this._LanguageManager.LoadLanguages();
				this._LanguageManager.SelectLanguage("cs-CZ");

				InitializeComponent();

				this.cbAutoClose.Checked = this._Settings.AutoCloseWindow;

				// With the override on, the parameters come from the ini string instead of args;
				// in manual mode the same text is prefilled for editing and parsed again by
				// btnRun_Click.
				if (this._Settings.OverrideCommandlineArguments)
				{
					this._CmdLineParams = new ExchangeParams(this._Settings.OverridenCommandlineArguments); 
					if (this._Settings.ManualRun) this.tbManualParams.Text = this._Settings.OverridenCommandlineArguments;
				}
				else
				{
					this._CmdLineParams = new ExchangeParams(args);
					// Each argument is quoted and joined with spaces, e.g. {a, b c} gives "a" "b
					// c"; with no arguments the box holds just two quote marks.
					if (this._Settings.ManualRun) this.tbManualParams.Text = "\"" + String.Join("\" \"", args) + "\"";
				}

				// Either flag shows the path, but only the command-line flag stops the program;
				// the ini flag only informs.
				if (this._Settings.ShowSettingsPath || this._CmdLineParams.ShowSettingsPath)
				{
					MessageBox.Show("Cesta k souboru s nastavením: \n\r" + this._ExchangeFileNames.DataExchangeSettings_Ini, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Information);
					if (this._CmdLineParams.ShowSettingsPath) this.ExitImmediately = true;
				}

				// The inShop3 selection dialog appears only for automatic runs that have not
				// already been stopped.
				if (!this.ExitImmediately && !this._Settings.ManualRun && this._CmdLineParams.ImportFromInShop3)
				{
					// The bottom panel with list, progress bar and buttons is removed for the
					// import run, and DoEvents processes pending window messages before the modal
					// dialog opens.
					this.Controls.Remove(this.pnlButtonsActions);
					Application.DoEvents();

					// The dialog is prefilled from the settings and, on OK, its choices are
					// written back; IgnoreDesignerVersionCheck is only passed in.
					frmSelectInShop3Dir dlg = new frmSelectInShop3Dir();
					dlg.DesignerPath = this._Settings.SelectedDesignerPath;
					dlg.ShopKey = this._Settings.SelectedShopKey;
					dlg.ImportCatalogue = this._Settings.ImportCatalogue;
					dlg.ImportCustomers = this._Settings.ImportCustomers;
					dlg.ImportOrders = this._Settings.ImportOrders;
					dlg.ImportMode = this._Settings.ImportMode;
					dlg.IgnoreDesignerVersionCheck = this._Settings.IgnoreDesignerVersionCheck;

					DialogResult DLGResult = dlg.ShowDialog();

					if (DLGResult == DialogResult.OK)
					{
						this._Settings.SelectedDesignerPath = dlg.DesignerPath;
						this._Settings.SelectedShopKey = dlg.ShopKey;
						this._Settings.ImportCatalogue = dlg.ImportCatalogue;
						this._Settings.ImportCustomers = dlg.ImportCustomers;
						this._Settings.ImportOrders = dlg.ImportOrders;
						this._Settings.ImportMode = dlg.ImportMode;

						dlg.Dispose();
					}
					else
					{
						dlg.Dispose();
						// Cancelling the dialog ends the whole program through MainForm_Shown.
						this.ExitImmediately = true;
					}
				}
			}
			catch (CommandlineArgumentValueException ex)
			{
				// The localized template receives the parameter name and the rejected value.
				this.ExitImmediately = true;
				string msg = this.getText("errInvalidParameterValue", "Chybná hodnota parametru {0}: \"{1}\"");
				this.ShowErrorMessageBox(String.Format(msg, ex.ParamName, ex.ParamValue));
			}
			catch (UserMessageException ex)
			{
				this.ExitImmediately = true;
				this.ShowErrorMessageBox(ex.Message);
			}
			catch (Exception ex)
			{
				this.ExitImmediately = true;
				string msg = this.getText("errApplicationException", "V aplikaci nastala výjimka:");
				// Unexpected exceptions show the message followed by the stack trace.
				this.ShowErrorMessageBox(msg + " " + ex.Message + ex.StackTrace);
			}
		}


		/// <summary>
		/// Looks up "DataExchange." plus the key in the "Exchanges" section and returns the default
		/// when the language manager is missing or the text is null or empty, so it also works in
		/// the constructor's catch blocks.
		/// </summary>
		string getText(string key, string def)
		{
			if (this._LanguageManager == null) return def;
			string Result = this._LanguageManager.GetString("Exchanges", "DataExchange." + key);
			if (String.IsNullOrEmpty(Result)) return def;
			return Result;
		}

		private void ShowErrorMessageBox(string Message)
		{
			string caption = this.getText("captionError", "Chyba");
			MessageBox.Show(Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void ShowInfoMessageBox(string Message)
		{
			MessageBox.Show(Message, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ShowWarningMessageBox(string Message)
		{
			string caption = this.getText("captionWarning", "Upozornění");
			MessageBox.Show(Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Buttons switch to the running state first; the controller is built only when none
		/// exists, so any later call only changes the buttons.
		/// </summary>
		public void RunDataExchange(ExchangeParams Params)
		{
			this.btnRun.Enabled = false;
			this.btnClose.Enabled = false;
			this.btnCancel.Enabled = true;
			Application.DoEvents();

			if (this.Exchanger == null)
			{

				// The pause box blocks before anything is created, giving time to act before the
				// exchange begins.
				if (this._Settings.PauseOnStart)
				{
					string msg = this.getText("msgProgramStoppedBySetting", "Na základě nastavení DataExchangeSettings.ini byl program pozastaven. Pro pokračování stiskněte OK.");
					string caption = this.getText("captionProgramStoppedBySetting", "Pauza před začátkem.");
					MessageBox.Show(msg, caption);
				}

				this._ExecutorsManager = new ExecutorsManager(this.pnlExchangeClient, this._ExchangeFileNames, this._Settings, Params);

				this.Exchanger = new ExchangeController(Params, this._Settings, this._ExchangeFileNames, this._ExecutorsManager, this.pnlExchangeClient);

				// All handlers are attached before RunAsynchronously, so no early event is raised
				// without a listener.
				this.Exchanger.Exception += new EventHandler<Exception_EventArgs>(this.Exchanger_Exception);
				this.Exchanger.ActionListCreated += new EventHandler<ExchangeManager.ActionListCreated_EventArgs>(Exchanger_ActionListCreated);
				this.Exchanger.ExchangeStarted += new EventHandler(Exchanger_ExchangeStarted);
				this.Exchanger.ExchangeFinished += new EventHandler(this.Exchanger_ExchangeFinished);
				this.Exchanger.ActionStarted += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(Exchanger_ActionStarted);
				this.Exchanger.ActionFinished += new EventHandler<EntityEvent_EventArgs<ExchangeAction_Base>>(this.Exchanger_ActionFinished);
				this.Exchanger.Progress += new EventHandler<ProcessingProgress_EventArgs>(Exchanger_Progress);

				// Set before the start, so a finish event arriving at any point finds cleanup
				// still pending.
				this._CleanupNecessary = true;

				this.Exchanger.RunAsynchronously();
			}
		}

		/// <summary>
		/// Shows the error unless suppressed, with the stack trace only for unknown exceptions,
		/// then marks the message as shown even when suppressed and closes the current list item as
		/// finished.
		/// </summary>
		private void Exchanger_Exception(object sender, Exception_EventArgs e)
		{
			if (!this._ExecutorsManager.Params.SuppressErrorMessages)
			{
				if (e.UnknownException)
				{
					string msg = this.getText("errApplicationException", "V aplikaci došlo k výjimce:\n\r"); 
					MessageBox.Show(msg + " " + e.Exception.Message + e.Exception.StackTrace, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
					MessageBox.Show(e.Exception.Message, "DataExchange", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			this._ErrorMessageDisplayed = true;

			this.Exchanger_ActionFinished(this, this._CurrentAction);
		}

		private void Exchanger_Progress(object sender, ProcessingProgress_EventArgs e)
		{
			// The value is assigned directly; a ProgressBar throws ArgumentOutOfRangeException for
			// values outside its Minimum..Maximum, 0..100 here.
			this.pbTotalProgress.Value = e.Progress;
		}

		private void Exchanger_ActionStarted(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
		{
			// The action ID is used as the list index, so IDs must match the order the items were
			// added in Exchanger_ActionListCreated; the prefix "-> " is three characters long.
			this.lbActions.Items[e.Entity.ID] = "-> " + (string)lbActions.Items[e.Entity.ID];
			this._CurrentAction = e;
		}

		private void Exchanger_ActionFinished(object sender, EntityEvent_EventArgs<ExchangeAction_Base> e)
		{
			if (this._CurrentAction != null)
			{
				if (e.Entity.ID == this._CurrentAction.Entity.ID)
				{
					switch (e.Entity.Result)
					{
						case EntityProcessingResult.SUCCESS:
							// Substring(3) strips the "-> " prefix again, e.g. "-> Export" becomes
							// "Export   OK".
							this.lbActions.Items[e.Entity.ID] = ((string)this.lbActions.Items[e.Entity.ID]).Substring(3, ((string)lbActions.Items[e.Entity.ID]).Length - 3) + "   OK";
							break;
						case EntityProcessingResult.CANCELED:
							this.lbActions.Items[e.Entity.ID] = ((string)this.lbActions.Items[e.Entity.ID]).Substring(3, ((string)lbActions.Items[e.Entity.ID]).Length - 3) + "   ZRUŠENO";
							break;
						// ERROR, WARNING and any other result are all labelled as an error.
						default:
							this.lbActions.Items[e.Entity.ID] = ((string)this.lbActions.Items[e.Entity.ID]).Substring(3, ((string)lbActions.Items[e.Entity.ID]).Length - 3) + "   CHYBA!";
							break;
					}

				}
				// Cleared even when the IDs differ, so a stale start is not matched later.
				this._CurrentAction = null;
			}
		}

		/// <summary>
		/// Rebuilds the list in action-list order, which makes each item's index equal its position
		/// for the ID lookups above.
		/// </summary>
		private void Exchanger_ActionListCreated(object sender, ExchangeManager.ActionListCreated_EventArgs Args)
		{
			this.lbActions.Items.Clear();
			if (Args.ActionList != null)
			{
				foreach (ExchangeAction_Base ExchAction in Args.ActionList)
				{
					this.lbActions.Items.Add(ExchAction.Description);
				}
			}
		}

		private void Exchanger_ExchangeStarted(object sender, EventArgs e)
		{
			// The parameter box stays locked until cleanup enables it again.
			this.tbManualParams.Enabled = false;
			Application.DoEvents();
		}

		private void Exchanger_ExchangeFinished(object sender, EventArgs e)
		{
			// A message box is allowed only when the run's parameters do not suppress errors.
			this.PerformCleanupOnExchangeEnd(!this._ExecutorsManager.Params.SuppressErrorMessages);
		}

		/// <summary>
		/// Spustí cleanup, když je dokončena datová výměna.
		/// Používá _CleanupNecessary a _CleanupLockObject (zámek kvůli více vláknům), aby se cleanup neprovedl vícekrát.
		/// </summary>
		public void PerformCleanupOnExchangeEnd(bool ErrorMessageBoxAllowed)
		{
			bool lockTaken = false;
			try
			{
				// The lock serialises callers from different threads; lockTaken makes sure the
				// finally block only releases a lock actually held.
				System.Threading.Monitor.Enter(this._CleanupLockObject, ref lockTaken);

				// An exit code already set is kept. NA, ERROR and PROCESSING_DID_NOT_START map to
				// ERROR, NO_ENTITIES_TO_RUN to NOWORK; other results leave it unset.
				if (!DataExchangeInfo.ExitCode.HasValue)
				{
					switch (this.Exchanger.Result)
					{
						case EntityProcessingResult.CANCELED:
							DataExchangeInfo.ExitCode = ExitCodeEnum.CANCELLED;
							break;
						case EntityProcessingResult.ERROR:
							DataExchangeInfo.ExitCode = ExitCodeEnum.ERROR;
							break;
						case EntityProcessingResult.NA:
							DataExchangeInfo.ExitCode = ExitCodeEnum.ERROR;
							break;
						case EntityProcessingResult.NO_ENTITIES_TO_RUN:
							DataExchangeInfo.ExitCode = ExitCodeEnum.NOWORK;
							break;
						case EntityProcessingResult.PROCESSING_DID_NOT_START:
							DataExchangeInfo.ExitCode = ExitCodeEnum.ERROR;
							break;
						case EntityProcessingResult.SUCCESS:
							DataExchangeInfo.ExitCode = ExitCodeEnum.SUCCESS;
							break;
						case EntityProcessingResult.WARNING:
							DataExchangeInfo.ExitCode = ExitCodeEnum.WARNING;
							break;
					}
				}

				// Only the first call does the UI and reporting work; later calls can at most set
				// the exit code.
				if (this._CleanupNecessary)
				{
					this._CleanupNecessary = false;

					this.tbManualParams.Enabled = true;
					this.btnCancel.Enabled = false;
					this.btnClose.Enabled = true;

					// SUCCESS turns the bar green, ERROR red, NA leaves it unchanged, and every
					// other result turns it orange.
					switch (this.Exchanger.Result)
					{
						case EntityProcessingResult.SUCCESS:
							this.pbTotalProgress.ForeColor = System.Drawing.Color.Green;
							break;
						case EntityProcessingResult.ERROR:
							this.pbTotalProgress.ForeColor = System.Drawing.Color.Red;
							break;
						case EntityProcessingResult.NA:
							break;
						default:
							this.pbTotalProgress.ForeColor = System.Drawing.Color.Orange;
							break;
					}
					Application.DoEvents();

					this._ExecutorsManager.Dispose();

					switch (this.Exchanger.Result)
					{
						case EntityProcessingResult.SUCCESS:
							// An ordinary successful exchange shows nothing; only an inShop3
							// import reports success.
							if (this.Exchanger.Params.ImportFromInShop3)
							{
								if (!this._ExecutorsManager.SuppressErrorMessage)
								{
									this.ShowInfoMessageBox("Import dat z prodejny inShop3 byl úspěšně dokončen.");
								}
							}
							break;
						// WARNING and ERROR share one path: with a protocol file the user is asked
						// whether to open it, without one a plain error is shown only if
						// ErrorMessageBoxAllowed.
						case EntityProcessingResult.WARNING:
						case EntityProcessingResult.ERROR:
							if (!this._ExecutorsManager.Params.SuppressErrorMessages && !this._ErrorMessageDisplayed)
							{
								if (!String.IsNullOrEmpty(this.Exchanger.ProtocolFileName))
								{
									string msg;
									if (this.Exchanger.Params.ImportFromInShop3)
									{
										if (this.Exchanger.Result == EntityProcessingResult.ERROR)
											msg = "Import z inShop3 se nezdařil. Chcete zobrazit protokol ?";
										else
											msg = "Import z inShop3 byl dokončen s chybami. Chcete zobrazit protokol ?";
									}
									else
									{
										if (this.Exchanger.Result == EntityProcessingResult.ERROR)
											msg = this.getText("msgExchangeFailed", "Datová výměna se nezdařila. Chcete zobrazit protokol ?");
										else
											msg = this.getText("msgExchangedFinishedWithErrors", "Datová výměna byla dokončena s chybami. Chcete zobrazit protokol ?");
									}

									// Yes opens the protocol modally with this form as owner and
									// disposes it afterwards.
									if (MessageBox.Show(this, msg, "DataExchange", MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
									{
										ProtocolForm LogForm = new ProtocolForm(this._LanguageManager);
										LogForm.ProtocolFile = this.Exchanger.ProtocolFileName;
										LogForm.ShowDialog(this);
										LogForm.Dispose();
										LogForm = null;
									}
								}
								else
								{
									string msg;
									if (ErrorMessageBoxAllowed)
									{
										if (this.Exchanger.Params.ImportFromInShop3)
											msg = "Import dat z prodejny inShop3 byl neúspěšný.";
										else
											msg = this.getText("msgExchangeFailedNoProtocol", "Datová výměna byla neúspěšná.");
										this.ShowErrorMessageBox(msg);
									}
								}
							}
							break;
						case EntityProcessingResult.NA:
							break;
						// A cancel is reported as a warning unless messages are suppressed or an
						// error was already shown.
						case EntityProcessingResult.CANCELED:
							if (!this._ExecutorsManager.SuppressErrorMessage && !this._ErrorMessageDisplayed)
							{
								if (this.Exchanger.Params.ImportFromInShop3)
									this.ShowWarningMessageBox("Import dat z prodejny inShop3 byl přerušen.");
								else
									this.ShowWarningMessageBox(this.getText("msgExchangeCancelled", "Datová výměna byla přerušena."));
							}
							break;
					}

					// Closes the form without user action when auto close is set or messages are
					// suppressed.
					if (this._Settings.AutoCloseWindow || this._ExecutorsManager.Params.SuppressErrorMessages) this.btnClose_Click(this, EventArgs.Empty);

				}
			}
			finally
			{
				if (lockTaken) System.Threading.Monitor.Exit(this._CleanupLockObject);
			}
		}

		private void clientControl_ActionCompleted(ResultData target)
		{
		}

		private void btnRun_Click(object sender, EventArgs e)
		{
			ExchangeParams Params;
			try
			{
				// A bad parameter value shows the error and returns without starting the exchange.
				Params = new ExchangeParams(this.tbManualParams.Text);
			}
			catch (CommandlineArgumentValueException ex)
			{
				string msg = this.getText("errInvalidParameterValue", "Chybná hodnota parametru {0}: \"{1}\"");
				this.ShowErrorMessageBox(String.Format(msg, ex.ParamName, ex.ParamValue));
				return;
			}
			this.RunDataExchange(Params);
		}

		private void MainForm_Shown(object sender, EventArgs e)
		{
			// The constructor can only record ExitImmediately, so the close happens here once the
			// form is shown.
			if (this.ExitImmediately)
			{
				this.Close();
				return;
			}

			// Manual mode only reveals the parameter box and Run button; otherwise the exchange
			// starts at once with the startup parameters.
			if (this._Settings.ManualRun)
			{
				this.tbManualParams.Visible = true;
				this.btnRun.Visible = true;
			}
			else
			{
				this.RunDataExchange(this._CmdLineParams);
			}
		}

		private void RunNextStep()
		{
		}

		/// <summary>
		/// Only true enables the Close button; false leaves it as it is.
		/// </summary>
		private void SetFinishEnabled(bool value)
		{
			if (value)
			{
				this.CloseWindowBySetting();
			}
		}

		#region Pomocné a utilitní metody

		/// <summary>
		/// Povolí tlačítko pro zavření okna
		/// </summary>
		private void CloseWindowBySetting()
		{
			this.btnClose.Enabled = true;
		}

		#endregion

		#region EventHandling
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (this.Exchanger != null)
				this.Exchanger.Cancel();
		}

		#endregion

		#region Funkce pro manažerskou verzi

		/// <summary>
		/// Writes an empty EXPORT document declared as Windows-1250 to upload_cfg.xml in the temp
		/// Manager folder, first moving any existing file to .bak after deleting an older .bak; any
		/// exception returns null.
		/// </summary>
		private string CreateJoinedXML()
		{
			bool Ok = true;
			XmlDocument XMLJoined = new XmlDocument();
			XMLJoined.LoadXml("<?xml version=\"1.0\" encoding=\"Windows-1250\"?><EXPORT>\r\n</EXPORT>");

			string JoinedXMLFileName = null;
			if (Ok)
			{
				try
				{
					JoinedXMLFileName = GetManagerTempFileName("upload_cfg.xml");
					System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(JoinedXMLFileName));
					if (System.IO.File.Exists(JoinedXMLFileName))
					{
						string bakFileName = JoinedXMLFileName + ".bak";
						if (System.IO.File.Exists(bakFileName)) System.IO.File.Delete(bakFileName);
						System.IO.File.Move(JoinedXMLFileName, bakFileName);
					}
					XMLJoined.Save(JoinedXMLFileName);
				}
				catch (Exception)
				{
					Ok = false;
				}
			}


			if (Ok)
				return JoinedXMLFileName;
			else
				return null;
		}

		/// <summary>
		/// Copies each top-level child of the source whose element name is not yet under the
		/// result's root, so the first node with a name wins. Example: result has A, source has A,
		/// B, B, so only the first B is added. Returns false when loading fails or either root is
		/// missing.
		/// </summary>
		private bool JoinXML(XmlDocument ResultXML, string SourceXMLFileName)
		{
			bool Result = false;
			XmlDocument SourceXML = new XmlDocument();
			try
			{
				SourceXML.Load(SourceXMLFileName);
				if ((SourceXML.DocumentElement != null) && (ResultXML.DocumentElement != null))
				{
					foreach (XmlNode XN in SourceXML.DocumentElement.ChildNodes)
					{
						if (ResultXML.DocumentElement.SelectSingleNode(XN.Name) == null)
						{
							XmlNode NewNode = ResultXML.ImportNode(XN, true);
							ResultXML.DocumentElement.AppendChild(NewNode);
						}
					}

					Result = true;
				}
			}
			catch (Exception)
			{
				Result = false;
			}
			return Result;
		}

		private string GetManagerTempFileName(string FileName)
		{
			return System.IO.Path.Combine(this.GetManagerTempDir(), FileName);
		}

		private string GetManagerTempDir()
		{
			// The folder is "Manager" under the user's temp path; CreateJoinedXML creates it when
			// needed.
			return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Manager");
		}

		private string GetFilePathInExchangeClient(string FileName)
		{
			// Joins the file name under the "ExchangeClient" folder of the root returned by
			// InshopInstaller.GetRoot.
			return System.IO.Path.Combine(System.IO.Path.Combine(InshopInstaller.GetRoot(), "ExchangeClient"), FileName);
		}

		private void RunServerDataExchange()
		{
		}

		#endregion

		private void cbAutoClose_CheckedChanged(object sender, EventArgs e)
		{
			// Copies the checkbox state back into the in-memory settings.
			_Settings.AutoCloseWindow = cbAutoClose.Checked;
		}

		private void lbActions_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Closing during a run cancels the exchange and keeps the form open; the window closes
		/// only on a later close request.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.Exchanger != null)
			{
				if (this.Exchanger.Running)
				{
					this.Exchanger.Cancel();
					e.Cancel = true;
				}
			}

		}

		private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The close reason is stored next to the exit code in DataExchangeInfo.
			DataExchangeInfo.CloseReason = e.CloseReason;

			// The pause box appears after the window has closed, before the program continues.
			if (this._Settings.PauseOnEnd)
			{
				string msg = this.getText("msgProgramStoppedBySetting", "Na základě nastavení DataExchangeSettings.ini byl program pozastaven. Pro pokračování stiskněte OK.");
				string caption = this.getText("captionProgramStoppedBeforeEnd", "Pauza před ukončením.");
				MessageBox.Show(msg, caption);
			}
		}
	}
}
