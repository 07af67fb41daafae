/*
 * Hosts a ViewRunning control that runs a Money S5 data exchange and relays its events to outside
 * subscribers, re-raised with the form as sender. The constructor builds the control, gives it a
 * MoneyS5ConnectorManager, fills the form with it and subscribes to its events. StartExchange
 * checks the connector configuration and the task parameters, maps task flags onto connector
 * settings through SetupSetting, then starts the control. When the control reports completion, the
 * form stores the phase, log folder and error for reading through properties. The static
 * InstanceInfo.Infrastructure is set in the constructor and cleared on completion, on a failed
 * configuration check and in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using static Quaretix.InShop.DataExchange.ExchangeClientControl;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	internal class MoneyS5ExchangeForm : Form
	{
		/// <summary>
		/// Typed by interface, but Dispose and StartExchange cast it to ViewRunning, so it must
		/// hold a ViewRunning instance.
		/// </summary>
		private IESExecutorControl<MoneyS5ConnectorManager> control;
		private DesignerInfrastructure designerInfrastructure;
		// Poslední Fáze exportu
		private string _lastPhase;
		// Poslední Chyba exportu
		private System.Exception _lastError;
        /// <summary>
        /// Copied from the control's LogFolder when the exchange completes; null before that.
        /// </summary>
        private string _logFolder;

		private System.ComponentModel.IContainer components = null;

		#region Constructor

		#region Events

		public event CompletedAction ExchangeCompleted;
		public event EventHandler<ProgressChangedEventArgs> OnProgressChanged;
		public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;
		public event EventHandler<MaxActionValueSetEventArgs> OnMaxActionValueSet;

		#endregion Events

		public MoneyS5ExchangeForm(DesignerInfrastructure infrastructure)
		{
			designerInfrastructure = infrastructure;
			InitializeComponent();

			// Static shared state. It must be set before the control is created and is cleared
			// again when the exchange ends or the form is disposed.
			InstanceInfo.Infrastructure = designerInfrastructure;

			control = new ViewRunning();
			control.Infrastructure = designerInfrastructure;
			control.ConnectorManager = new MoneyS5ConnectorManager(designerInfrastructure);
			((Control)control).Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right;
			((Control)control).Left = 0;
			((Control)control).Top = 0;

			Controls.Add(control as Control);

			// These subscriptions feed the relay handlers below and the completion handler that
			// records results.
			control.ExchangeCompleted += control_ExchangeCompleted;
			control.OnProgressChanged += control_ProgressChanged;
			control.OnActionsCreated += control_OnActionsCreated;
			control.OnMaxActionValueSet += control_OnMaxActionValueSet;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(385, 349);
			this.Name = "MoneyS5ExchangeForm";
			this.Text = "MoneyS5ExchangeForm";
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (control != null)
				{
					((ViewRunning) control).Dispose();
				}
			}
			base.Dispose(disposing);

			this.control = null;
			// Runs after base.Dispose for both disposing values, so the shared infrastructure is
			// released even on the finalizer path.
			InstanceInfo.Infrastructure = null;
		}

		#endregion Constructor

		#region Methods

		#region EventHandlers

		void control_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
		{
			if (OnMaxActionValueSet != null)
				OnMaxActionValueSet(this, e);
		}

		void control_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
		{
			if (OnActionsCreated != null)
			{
				OnActionsCreated(this, e);
			}
		}

		private void control_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (OnProgressChanged != null)
			{
				OnProgressChanged(this, e);
			}
		}

		/// <summary>
		/// Looks up "MoneyS5Task." + key in the "ScheduledTasks" section, then the bare key, then
		/// falls back to def. For key "NoActionSelected" it tries "MoneyS5Task.NoActionSelected",
		/// then "NoActionSelected". A null key searches "MoneyS5Task." and then "".
		/// </summary>
		private string getText(string key, string def)
		{
			if (designerInfrastructure != null && designerInfrastructure.LanguageManager != null)
			{
				String result = designerInfrastructure.LanguageManager.GetString("ScheduledTasks", "MoneyS5Task." + key);
				if (String.IsNullOrEmpty(result))
					result = designerInfrastructure.LanguageManager.GetString("ScheduledTasks", key ?? "");

				if (String.IsNullOrEmpty(result))
					return def;
				else
					return result;
			}
			return def;
		}

		#endregion EventHandlers

		#region -StartExchange
		/// <summary>
		/// Spustí dávku v exportním režimu daného konektoru
		/// </summary>
		public void StartExchange(ESTaskData ESTaskSetting, DataConnectors.ExchangeInvokeInfo invokeInfo)
		{
			// Each step updates _lastPhase first, so if a later line throws, LastPhase names the
			// step that failed.
			_lastPhase = "checking MoneyS5 configuration";
			ValidResult result = control.ConnectorManager.GenerateConfig();

			if (!result.IsValid)
			{
				// Clears the shared infrastructure before throwing; the result object travels with
				// the exception.
				InstanceInfo.Infrastructure = null;
				throw new InvalidConfigurationException(getText("TaskParametersMissing", "Nejsou nastaveny potřebné parametry pro spojení s Money S5!"), result);
			}

			// Nastavení Konektoru
			_lastPhase = "checking task parameters";
			// At least one direction, import or export, must be chosen.
			if (!ESTaskSetting.Import && !ESTaskSetting.Export)
			{
				throw new InvalidConfigurationException(getText("NoActionSelected", "Není zvolena žádná akce"));
			}

			// Str2 must be non-empty for the task to run.
			if (String.IsNullOrEmpty(ESTaskSetting.Str2))
			{
				throw new InvalidConfigurationException(getText("NoAgendaSelected", "Není zvolena žádná agenda"));
			}

			_lastPhase = "setup ConnectorManager settings";
			SetupSetting(control.ConnectorManager.Settings as MoneyS5ConnectorManagerSettings, ESTaskSetting);

			control.InvokeInfo = invokeInfo;
			control.Import = ESTaskSetting.Import;
			control.Export = ESTaskSetting.Export;
			_lastPhase = "starting exchange";
			((ViewRunning)control).StartExchange(true);
		}
		#endregion -StartExchange

		/// <summary>
		/// Nastaví konektor podle parametrů úlohy
		/// </summary>
		private void SetupSetting(MoneyS5ConnectorManagerSettings Settings, ESTaskData ESTaskSetting)
		{
			// For each enabled entity, OnlyChange selects exactly one of its Changes and All
			// flags; a disabled entity gets both false. Example: Orders and Export true,
			// OnlyChange false gives ExportOrders true, ExportOrdersChanges false, ExportOrdersAll
			// true.
			bool incremetalExport = ESTaskSetting.OnlyChange;

			Settings.ExportOrders = ESTaskSetting.Orders && ESTaskSetting.Export;
			Settings.ExportOrdersChanges = Settings.ExportOrders && incremetalExport;
			Settings.ExportOrdersAll = Settings.ExportOrders && !incremetalExport;

			Settings.ImportOrders = ESTaskSetting.Orders && ESTaskSetting.Import;
			Settings.ImportOrdersChanges = Settings.ImportOrders && incremetalExport;
			Settings.ImportOrdersAll = Settings.ImportOrders && !incremetalExport;

			Settings.ImportAccounts = ESTaskSetting.Customers && ESTaskSetting.Import;
			Settings.ImportAccountsChanges = Settings.ImportAccounts && incremetalExport;
			Settings.ImportAccountsAll = Settings.ImportAccounts && !incremetalExport;

			Settings.ExportAccounts = ESTaskSetting.Customers && ESTaskSetting.Export;
			Settings.ExportAccountsChanges = Settings.ExportAccounts && incremetalExport;
			Settings.ExportAccountsAll = Settings.ExportAccounts && !incremetalExport;

			Settings.ImportProducts = ESTaskSetting.Catalog && ESTaskSetting.Import;
			Settings.ImportProductsChanges = Settings.ImportProducts && incremetalExport;
			Settings.ImportProductsAll = Settings.ImportProducts && !incremetalExport;
			// Depends only on WithFiles, not on Import or Catalog.
			Settings.ImportImages = ESTaskSetting.WithFiles;
			Settings.ImportStore = ESTaskSetting.Store && ESTaskSetting.Import;
			// A store import turns product import on even when Catalog is false, using the same
			// changes-or-all choice.
			if (Settings.ImportStore)
			{
				Settings.ImportProducts = true;
				Settings.ImportProductsChanges = incremetalExport;
				Settings.ImportProductsAll = !incremetalExport;
			}

			// Set unconditionally, whatever the task flags are.
			Settings.SynchronizeBeforeExport = true;
			Settings.AfterImportSendToServer = true;
		}

		/// <summary>
		/// Doběhnutí exportu
		/// </summary>
		void control_ExchangeCompleted(ResultData Args)
		{
			// Results are stored before ExchangeCompleted fires, so subscribers can read
			// LastPhase, LogFolder and LastError from the handler.
			_lastPhase = Args.Phase;
			LogFolder = control.LogFolder;
			_lastError = Args.Error;

			if (ExchangeCompleted != null) ExchangeCompleted(Args);

			InstanceInfo.Infrastructure = null;
		}

		/// <summary>
		/// Passes the stop request straight to the hosted control.
		/// </summary>
		internal void StopExchange()
		{
			control.StopExchange();
		}

		#endregion Methods

		#region Properties

		public DesignerInfrastructure DesignerInfrastructure
		{
			get { return designerInfrastructure; }
			set { designerInfrastructure = value; }
		}

		///<summary>
		/// Poslední Fáze exportu
		///</summary>
		public string LastPhase
		{
			get { return _lastPhase; }
		}

		public string LogFolder { get => _logFolder; set => _logFolder = value; }

		///<summary>
		/// Poslední Chyba exportu
		///</summary>
		public System.Exception LastError
		{
			get { return _lastError; }
		}
		#endregion Properties

	}
}
