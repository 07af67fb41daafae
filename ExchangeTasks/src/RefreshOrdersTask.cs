/*
 * Runs a data exchange as a scheduled task through an ExchangeForm and its exchange control, then
 * keeps a timestamped copy of the exchange protocol in a per-user folder. Run builds a
 * PreExchange, and StartExchange configures the form through PrepareExchangeForm and starts the
 * action asynchronously. Run then polls _ExchangeRunning until ExchangeCompleted, the control's
 * completion callback, maps the finish state to a TransferStatus, disposes the form and clears the
 * flag. Progress and action-list events from the control are re-raised through OnProgress and
 * OnActionsCreated. status, _ExchangeRunning and _ProtocolPath are shared between the polling loop
 * and these callbacks.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Codebooks;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.ComponentModel;


namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	public class RefreshOrdersTask : IExchangeTask
	{
		
		private const string WWW_ADDRESS = "WWWAddress";

		private TaskInfrastructure infrastructure;
		/// <summary>
		/// If nothing updates the status, getTaskResult reports NotTransferredYet as CANCELLED.
		/// </summary>
		private TransferStatus status = TransferStatus.NotTransferredYet;
		/// <summary>
		/// Holds the mapped finish state inside ExchangeCompleted until the form is disposed, and
		/// is then copied into status.
		/// </summary>
		private TransferStatus lastTransferStatus = TransferStatus.Warning;
		private ExchangeForm exchangeForm = null;
		/// <summary>
		/// Set by ExchangeInit before the action starts, and cleared by ExchangeCompleted or by
		/// either catch block in StartExchange; Run's loop waits on it.
		/// </summary>
		private bool _ExchangeRunning;
		private bool _Visible = false;

		EnumFinishState exchangeFormfinishState;
		string brokenRestrictions = string.Empty;
		private DataTable _errorTable = null;
		private System.Exception _lastError = null;
		private string _lastMessage = string.Empty;
		private string _lastPhase = "initialization";
		/// <summary>
		/// Assigned only in ExchangeCompleted; while it is null, File.Exists returns false and Run
		/// copies nothing.
		/// </summary>
		private string _ProtocolPath;
		/// <summary>
		/// Action list from OnActionsCreated, used to map each progress event to its parent action.
		/// </summary>
		private ActionInfoList _ExchangerActions = null;

		#region IExchangeTask Members
		public TransferStatus Status
		{
			get { return status; }
		}
		public bool ExchangeRunning
		{
			set { _ExchangeRunning = value; }
			get { return _ExchangeRunning; }
		}
		public bool Visible
		{
			set { _Visible = value; }
			get { return _Visible; }
		}
		#endregion
		#region ITask Members

		public string Message
		{
			get { return _lastMessage; }
		}
		public string LastPhase
		{
			get { return _lastPhase; }
			set { _lastPhase = value; }
		}
		public string ResultContext { get; set; }
		public Exception LastException
		{
			get { return _lastError; }
		}

		public bool Init(TaskInfrastructure infrastructure)
		{
			this.infrastructure = infrastructure;
			// Succeeds only when the infrastructure and its BusinessCore are both present, but the
			// reference is stored even when it fails.
			return (infrastructure != null && infrastructure.BusinessCore != null);
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			return Run(taskName, task, 0, null);
		}

		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{

			PreExchange preExchange = new PreExchange();
			preExchange.SyncAgend = 18;
			
			StartExchange(preExchange);
			
			// Sleeps 100 ms per pass and pumps Windows messages with DoEvents so the form can keep
			// working on this thread; if StartExchange failed, the flag is already false and the
			// loop is skipped.
			while (ExchangeRunning)
			{
				Thread.Sleep(100);
				Application.DoEvents();
			}
			// The protocol is copied whatever the final status is.
			if (File.Exists(_ProtocolPath))
			{
				string destinationFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "InShop4\\Datové výměny");
				if (!Directory.Exists(destinationFolder))
					Directory.CreateDirectory(destinationFolder);

				string timeStamp = getTimeStamp();
				string timeStampSuffix = string.Empty;
				int i = 0;
				string fn = System.IO.Path.GetFileNameWithoutExtension(_ProtocolPath) + "-" + timeStamp + timeStampSuffix + ".xml";
				string targetfn = Path.Combine(destinationFolder, fn);

				// With base name ExchangeProtocol and stamp T, this tries ExchangeProtocol-T.xml,
				// then ExchangeProtocol-T-1.xml, -2 and so on until a name is free; the stamp has
				// one-second resolution, so two runs in the same second would otherwise collide.
				while (File.Exists(targetfn))
				{
					i++;
					timeStampSuffix = "-" + i.ToString();
					fn = System.IO.Path.GetFileNameWithoutExtension(_ProtocolPath) + "-" + timeStamp + timeStampSuffix + ".xml";
					targetfn = Path.Combine(destinationFolder, fn);
				}

				File.Copy(_ProtocolPath, targetfn);
				// Only the file name is reported, not the full path.
				ResultContext = fn;
			}
			return getTaskResult(Status);
		}

		public event EventHandler<ProgressChangedEventArgs>	OnProgress;
		public event EventHandler<ActionsCreatedEventArgs>	OnActionsCreated;

		public void Stop()
		{
			// Does nothing when no form exists, which is before the start or after disposal;
			// otherwise Run keeps waiting until the running flag is cleared.
			if (exchangeForm != null)
				exchangeForm.ExchangeClientControl.StopExchange();
		}
		#endregion

		private string getTimeStamp()
		{
			// Day-first, hyphen-separated and free of characters that file names cannot contain.
			return DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss");
		}

		private void StartExchange(PreExchange preExchange)
		{
			if (!CheckCommunicationSettings())
				status = TransferStatus.Error;
			else
			{

				// Active is later replaced by ExchangeError, by ExchangeCompleted or by Error in
				// the catch blocks below.
				status = TransferStatus.Active;
				try
				{
					bool runAsAutoSync = true;
					
					_lastPhase = "PrepareExchangeForm";
					PrepareExchangeForm(runAsAutoSync, preExchange);
					try
					{
						// The flag is raised before RunActionAsync, so Run's loop cannot miss an
						// exchange that finishes quickly.
						ExchangeInit();

						if (runAsAutoSync)
						{
							// An unattended run is minimized and has its error messages
							// suppressed, so no dialog can block it.
							exchangeForm.WindowState = FormWindowState.Minimized;
							exchangeForm.ExchangeClientControl.SuppressErrorMessage = true;
						}
						else
						{
							exchangeForm.WindowState = FormWindowState.Normal;
							exchangeForm.ExchangeClientControl.Dock = DockStyle.Fill;
							exchangeForm.Refresh();
						}

						exchangeForm.ExchangeClientControl.ConfigManager = infrastructure.ConfigManager;

						if (Visible)
							exchangeForm.Show();
						// Returns once the action has started; the outcome arrives through
						// ExchangeCompleted.
						exchangeForm.ExchangeClientControl.RunActionAsync();
					}
					catch (ERemoteExchangeRunning erer)
					{
						// A failed start tears the form down and clears the flag so Run does not
						// wait, and the Error status becomes FAILED.
						DisposeExchangeForm();
						_ExchangeRunning = false;
						_lastError = erer;
						status = TransferStatus.Error;
					}
				}
				catch (ELocalExchangeRunning eler)
				{
					// Raised outside the inner try, so by PrepareExchangeForm or earlier, and
					// handled the same way.
					DisposeExchangeForm();
					_ExchangeRunning = false;
					_lastError = eler;
					status = TransferStatus.Error;
				}
			}
		}

		#region Set ExchangeDir from DataValues

		public bool CheckCommunicationSettings()
		{
			bool commSettingsOK = true;
			return commSettingsOK;
		}

		private static TaskRunResultEnum getTaskResult(TransferStatus status)
		{
			// Aborted, which comes from SKIPPED, becomes FAILED; NotTransferredYet and Stopped
			// become CANCELLED; Warning and any unlisted status, such as Active or Waiting, fall
			// to FINISHEDWITHERROR.
			switch (status)
			{
				case TransferStatus.OK:
					return TaskRunResultEnum.SUCCESS;
				case TransferStatus.Error:
					return TaskRunResultEnum.FAILED;
				case TransferStatus.Cancelled:
					return TaskRunResultEnum.CANCELLED;
				case TransferStatus.Warning:
					return TaskRunResultEnum.FINISHEDWITHERROR;
				case TransferStatus.NotTransferredYet:
					return TaskRunResultEnum.CANCELLED;
				case TransferStatus.Aborted:
					return TaskRunResultEnum.FAILED;
				case TransferStatus.Stopped:
					return TaskRunResultEnum.CANCELLED;
				default:
					return TaskRunResultEnum.FINISHEDWITHERROR;
			}
		}

		private void PrepareExchangeForm(bool AutoSync, PreExchange preExchange)
		{
			DesignerInfrastructure infra = infrastructure.createDesignerInfrastructure();
			// Published globally and released again in DisposeExchangeForm.
			InstanceInfo.Infrastructure = infra;

			exchangeForm = new ExchangeForm(infra);
			exchangeForm.Infrastructure = infra;
			// Handlers are attached before the action runs, so no event is missed.
			exchangeForm.ExchangeClientControl.OnCompletedAction +=new ExchangeClientControl.CompletedAction(ExchangeCompleted);
			exchangeForm.ExchangeClientControl.OnSyncImportError +=new ExchangeClientControl.SyncImportError(ExchangeError);
			exchangeForm.ExchangeClientControl.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(ExchangeClientControl_OnProgressChanged);
			exchangeForm.ExchangeClientControl.OnActionsCreated += new EventHandler<ActionsCreatedEventArgs>(ExchangeClientControl_OnActionsCreated);

			// The working protocol lives at LocalUser\<WarehouseId>\ExchangeProtocol.xml, and Run
			// later copies it out.
			string destinationFolder = Path.Combine(infrastructure.DesignerPaths.LocalUser, infrastructure.WarehouseId.ToString());
			if (!System.IO.Directory.Exists(destinationFolder))
				System.IO.Directory.CreateDirectory(destinationFolder);
			exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(destinationFolder, "ExchangeProtocol.xml");

			if (AutoSync)
				preExchange = ReadSettingForAutoSync(preExchange);
			else
			{
				// The ExchangeClient folder sits beside the executable's directory.
				preExchange.ExchangeDir = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "..\\ExchangeClient");
				preExchange.PrepareExchange(infrastructure.WarehouseId.ToString());
			}

			// Newsletter, mailing preview and file transfer are switched off; templates, method,
			// mode and type come from the prepared PreExchange.
			exchangeForm.ExchangeClientControl.SendNewsLetter = false;
			exchangeForm.ExchangeClientControl.ShowMailingPreview = false;
			
			exchangeForm.ExchangeClientControl.ImportXmlSchema = preExchange.ImportTemplate;
			exchangeForm.ExchangeClientControl.ExportXmlSchema = preExchange.ExportTemplate;
			exchangeForm.ExchangeClientControl.ExchangeMethod = preExchange.ExchangeMethod;
			exchangeForm.ExchangeClientControl.ExchangeMode = preExchange.ExchangeMode;
			exchangeForm.ExchangeClientControl.ExchangeType = preExchange.ExchangeType;
			exchangeForm.ExchangeClientControl.ExchangeTypeNum = preExchange.ExchangeTypeNum;
			exchangeForm.ExchangeClientControl.WithFiles = false;
		}

		private void ExchangeClientControl_OnProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// With no subscribers nothing is raised, and _lastPhase is not updated either.
			if (OnProgress != null)
			{
				if (_ExchangerActions != null)
				{
					Quaretix.InShop.DataExchange.MainExchanger.ActionInfo findExchanjag = ActionsHelper.findActionInfo(_ExchangerActions, e);

					if (findExchanjag != null)
					{
						ActionInfo parentaction = ActionsHelper.getActionInfo(_ExchangerActions, findExchanjag);
						if (parentaction != null)
							_lastPhase = parentaction.Name;

						// The parent action replaces the original UserState, and an event whose
						// action cannot be found is forwarded unchanged.
						ProgressChangedEventArgs args = new ProgressChangedEventArgs(e.ProgressPercentage, parentaction);

						OnProgress(this, args);
						return;
					}
				}
				OnProgress(this, e);
			}
		}
		private void ExchangeClientControl_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
		{
			// Stored before forwarding, so progress mapping works even without OnActionsCreated
			// subscribers.
			_ExchangerActions = e.Actions;
			if (OnActionsCreated != null)
			{
				OnActionsCreated(this, e);
			}
		}
		private void ExchangeError(DataTable ErrorTable)
		{
			_errorTable = ErrorTable;
			// If ExchangeCompleted runs afterwards, its mapping overwrites this status.
			status = TransferStatus.Error;
		}

		private void DisposeExchangeForm()
		{
			if (exchangeForm != null)
			{
				// The finish state is captured before the form can be released.
				exchangeFormfinishState = exchangeForm.finishState;

				// The form is torn down only when the control's action is not running or the
				// finish state is UNDEFINED; otherwise the form stays.
				if (!exchangeForm.ExchangeClientControl.ActionRunning || exchangeForm.finishState == EnumFinishState.UNDEFINED)
				{
					try
					{

						exchangeForm.ExchangeClientControl.DeInitCore();

						exchangeForm.Close();
					}
					catch(Exception)
					{
						
					}
					finally
					{
						// Runs even when DeInitCore or Close throws, since those errors are
						// swallowed.
						exchangeForm.Infrastructure = null;
						exchangeForm.Dispose();
						exchangeForm = null;
					}
				}
			}
			// The designer infrastructure is disposed and cleared whether or not the form was torn
			// down.
			if(InstanceInfo.Infrastructure != null)
				InstanceInfo.Infrastructure.Dispose();
		
			InstanceInfo.Infrastructure = null;
		}

		private PreExchange ReadSettingForAutoSync(PreExchange preExchange)
		{
			preExchange.SyncAgend = 18;

			preExchange.ExchangeDir = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "..\\ExchangeClient");
				
			preExchange.PrepareExchangeForAutoSync(infrastructure.WarehouseId.ToString());

			return preExchange;
		}

		private void ExchangeCompleted(ResultData Args)
		{
			// Error and phase are recorded even when the form is already gone.
			_lastError = Args.Error;
			_lastPhase = Args.Phase;

			if (exchangeForm != null)
			{
				exchangeForm.finishState = Args.Result;
				exchangeFormfinishState = exchangeForm.finishState;
				_ProtocolPath = exchangeForm.ExchangeClientControl.ProtocolPath;
				// UNDEFINED (left for the user) maps to Waiting. Any finish state not listed maps
				// to Error.
				switch (Args.Result)
				{
					case EnumFinishState.UNDEFINED:
						try
						{
							lastTransferStatus = TransferStatus.Waiting;
							_ExchangeRunning = false;
						}
						catch (System.Exception exc)
						{
							ProtocolSender.Instance.LogException(exc);
						}
						break;
					default:
						lastTransferStatus = TransferStatus.Error;
						break;
					// SUCCESS becomes OK and later SUCCESS; SKIPPED becomes Aborted, which
					// getTaskResult reports as FAILED.
					case EnumFinishState.SUCCESS:
						lastTransferStatus = TransferStatus.OK;
						break;
					case EnumFinishState.SKIPPED:
						lastTransferStatus = TransferStatus.Aborted;
						break;
					case EnumFinishState.CANCELLED:
						lastTransferStatus = TransferStatus.Cancelled;
						break;
				}

				// Status is assigned before the flag is cleared, so Run reads the final status as
				// soon as its loop ends.
				DisposeExchangeForm();

				status = lastTransferStatus;
				ExchangeRunning = false;
			}
		}

		#endregion

		internal void ExchangeInit()
		{
			_ExchangeRunning = true;
		}
		internal void CheckExchange()
		{
			// Refuses a second exchange while one is running, using localized text.
			if (_ExchangeRunning)
				throw new ELocalExchangeRunning(Texts.OtherStrings[1]);
		}
	}

	/// <summary>
	/// Copies the exchanger's action data; Phase is not filled by the constructor.
	/// </summary>
	public class ActionInfo
	{
		public Guid GUID;
		public Guid ParentGUID;
		public string Name;
		public string Label;
		public string Phase;

		public ActionInfo(Quaretix.InShop.DataExchange.MainExchanger.ActionInfo action)
		{
			GUID = action.GUID;
			ParentGUID =action.ParentGUID;
			Name = action.Name;
			Label = action.Label;
		}
	}
}
