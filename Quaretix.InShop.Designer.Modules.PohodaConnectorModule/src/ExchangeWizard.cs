/*
 * Builds the Pohoda exchange wizard's page sequence from the chosen direction. The second
 * constructor stores the direction and connector manager before the form loads. On Load, button
 * captions and the title come from the language manager, the change flag is reset, and pages are
 * added in order: export settings before import settings, then the running page. The wizard starts
 * only after that.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Pruvodce importem a exportem ES Pohoda
	/// </summary>
	public partial class ExchangeWizard : DefaultWizard
	{
		private WizardMode _wizardMode;
		private PohodaConnectorManager _connectorManager;
		private bool _dataChanged = false; //priznak zda se zmenila data

		public ExchangeWizard()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Konstruktor pro pouziti formu v designeru
		/// </summary>
		/// <param name="wizardMode">Smer vymeny</param>
		/// <param name="connectorManager">Nastaveni propojeni</param>
		public ExchangeWizard(WizardMode wizardMode, PohodaConnectorManager connectorManager)
			: this()
		{
			WizardMode = wizardMode;
			ConnectorManager = connectorManager;
			LinkClickEnabled = false;
		}

		#region Properties

		/// <summary>
		/// Priznak zda se zmenila data v poli
		/// </summary>
		public bool DataWereChanged
		{
			get { return _dataChanged; }
			set { _dataChanged = value; }
		}

		public WizardMode WizardMode
		{
			get { return _wizardMode; }
			private set { _wizardMode = value; }
		}

		public PohodaConnectorManager ConnectorManager
		{
			get { return _connectorManager; }
			private set { _connectorManager = value; }
		}
		#endregion

		private void ExchangeWizard_Load(object sender, EventArgs e)
		{
			btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1668);
			btnBack.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1667);
			btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3628);

			// Reset on each load so the flag reflects only changes made during this run of the
			// wizard.
			DataWereChanged = false;

			switch (WizardMode)
			{
				case WizardMode.Both:
					Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4389);
					AddWizardPage(new SettingForExport());
					AddWizardPage(new SettingForImport());
					// The running page gets true only in Import mode; Both and Export pass false.
					AddWizardPage(new ViewRunning(false));
					break;
				case WizardMode.Import:
					Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4390);
					AddWizardPage(new SettingForImport());
					AddWizardPage(new ViewRunning(true));
					break;
				case WizardMode.Export:
					Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4391);
					AddWizardPage(new SettingForExport());
					AddWizardPage(new ViewRunning(false));
					break;
				// Any other mode adds no pages, yet StartWizard below is still called.
				default:
					break;
			}
			// Must follow every AddWizardPage call, since the pages are added in the order they
			// are shown.
			StartWizard();
		}
	}
}
