/*
 * A DefaultWizard form that builds its page sequence from a WizardMode and keeps the
 * MoneyS5ConnectorManager that the pages work against. The parameterized constructor stores both
 * values before the form loads. The Load handler then localizes the navigation buttons, clears the
 * change flag, adds the pages for the mode and starts the wizard.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.Properties;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule
{
  public partial class ExchangeWizard : DefaultWizard
  {
    private WizardMode _wizardMode;
    private MoneyS5ConnectorManager _connectorManager;
    private bool _dataChanged = false; //priznak zda se zmenila data

    public ExchangeWizard()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Konstruktor pro pouziti formu v designeru
    /// </summary>
    /// <param name="wizardMode">Typ konnectoru</param>
    /// <param name="connectorManager">Nastaveni Mode, Settingins,MainSchema,Area</param>
    public ExchangeWizard(WizardMode wizardMode, MoneyS5ConnectorManager connectorManager)
      : this()
    {
      // Chaining to this() runs InitializeComponent first, which hooks up the Load handler that
      // later reads these values.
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

    public MoneyS5ConnectorManager ConnectorManager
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

      // Reset on every load, so a change flag set by the pages always refers to this run.
      DataWereChanged = false;

      // Both adds the export settings page before the import settings page and uses a single
      // ViewRunning page; the bool passed to ViewRunning is true only in Import mode.
      switch (WizardMode)
      {
        case WizardMode.Both:
          Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4389);
          AddWizardPage(new SettingForExport());
          AddWizardPage(new SettingForImport());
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
        // An unknown mode adds no pages, yet StartWizard below is still called.
        default:
          break;
      }
      // Called after all AddWizardPage calls, so the wizard starts with the complete page list.
      StartWizard();
    }
  }

}
