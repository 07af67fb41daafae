using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule.Properties;
using Quaretix.InShop.DataExchange.DataConnectors.Money;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
  /// <summary>
  /// Pruvodce importem a exportem dat mezi obchodem a Money S3.
  /// </summary>
  public class ExchangeWizard : DefaultWizard
  {
    private WizardMode _wizardMode;
    private MoneyConnectorManager _connectorManager;
    private bool _dataChanged = false; //priznak zda se zmenila data

    public ExchangeWizard()
    {
      pbHeadLineIco.Image = Resources.MoneyExchage;
      pbHeadLineIco.SizeMode = PictureBoxSizeMode.StretchImage;
      Name = "ExchangeWizard";
      Load += new EventHandler(ExchangeWizard_Load);
    }

    /// <summary>
    /// Konstruktor pro pouziti formu v designeru
    /// </summary>
    /// <param name="wizardMode">Smer vymeny</param>
    /// <param name="connectorManager">Manager konektoru s nastavenim</param>
    public ExchangeWizard(WizardMode wizardMode, MoneyConnectorManager connectorManager)
      : this()
    {
      WizardMode = wizardMode;
      ConnectorManager = connectorManager;
      LinkClickEnabled = false;
    }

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

    public MoneyConnectorManager ConnectorManager
    {
      get { return _connectorManager; }
      private set { _connectorManager = value; }
    }

    /// <summary>
    /// Stranky v poradi zobrazeni; ViewRunning je vzdy posledni a importuje jen v pruvodci importem.
    /// </summary>
    private void ExchangeWizard_Load(object sender, EventArgs e)
    {
      btnNext.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1668);
      btnBack.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1667);
      btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3628);
      DataWereChanged = false;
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
        default:
          break;
      }
      StartWizard();
    }
  }
}
