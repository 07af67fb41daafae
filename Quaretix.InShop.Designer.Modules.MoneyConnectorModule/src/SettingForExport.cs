/*
 * Wizard page that picks what goes to the accounting export (customers, orders, and whether only
 * changes are sent) and stores the choice in the connector settings. The page reads those settings
 * through the hosting wizard, which must be an ExchangeWizard, so Wizard has to be set before
 * Shown or Validate runs. Shown loads the boxes from the settings each time the page appears.
 * Validate rejects an empty choice and otherwise writes and saves the settings, and the next page
 * depends on the wizard mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
  /// <summary>
  /// Stranka pruvodce: co se exportuje do ucetnictvi (zakaznici, objednavky), vse nebo jen
  /// zmeny. Volba se uklada do nastaveni konektoru.
  /// </summary>
  public class SettingForExport : UserControl, IWizardPage
  {
    private DefaultWizard _wizard;
    private CheckBox chbAccounts;
    private CheckBox chbOrders;
    private CheckBox chbOnlyChanges;

    public SettingForExport()
    {
      chbAccounts = NewCheckBox("chbAccounts", 45);
      chbOrders = NewCheckBox("chbOrders", 70);
      chbOnlyChanges = NewCheckBox("chbOnlyChanges", 110);
      chbOnlyChanges.Text = "Pouze změny";
      Size = new Size(563, 250);
    }

    /// <summary>
    /// Places a box at left 20 and the given top and adds it to the page; the two agenda boxes get
    /// their texts later, in Shown.
    /// </summary>
    private CheckBox NewCheckBox(string name, int top)
    {
      CheckBox chb = new CheckBox();
      chb.Name = name;
      chb.Location = new Point(20, top);
      chb.Size = new Size(400, 20);
      Controls.Add(chb);
      return chb;
    }

    private DataConnectorSettings Settings
    {
      get { return ((ExchangeWizard)_wizard).ConnectorManager.Settings; }
    }

    public static string Key
    {
      get { return "SettingForExport"; }
    }

    public string PageKey { get { return Key; } }
    public string MainNextPageKey
    {
      // V pruvodci importem i exportem nasleduje po exportu nastaveni importu.
      get { return ((ExchangeWizard)_wizard).WizardMode == WizardMode.Both ? SettingForImport.Key : ViewRunning.Key; }
    }
    public string NextPageKey { get { return MainNextPageKey; } }
    public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }
    public string PageCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4052); } }
    public string NavigatorCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3945); } }
    public bool CanClose { get { return true; } }
    public string HelpKeyword { get { return String.Empty; } }

    /// <summary>
    /// Bez zvolene agendy neni co exportovat.
    /// </summary>
    public ValidationResult Validate()
    {
      ValidationResult result = new ValidationResult();
      // With neither box checked, an error is set and nothing is saved.
      if (!chbAccounts.Checked && !chbOrders.Checked)
        result.setError("Není zvolena žádná akce");
      else
      {
        Settings.ExportAccounts = chbAccounts.Checked;
        // The single "only changes" box drives both the customer and the order change flags.
        Settings.ExportAccountsChanges = chbOnlyChanges.Checked;
        Settings.ExportOrders = chbOrders.Checked;
        Settings.ExportOrdersChanges = chbOnlyChanges.Checked;
        Settings.Save();
      }
      return result;
    }

    public ValidationResult ValidAndSave()
    {
      return Validate();
    }

    public void Shown()
    {
      chbAccounts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3777);
      chbOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3775);
      chbAccounts.Checked = Settings.ExportAccounts;
      chbOrders.Checked = Settings.ExportOrders;
      // Only ExportOrdersChanges feeds the box, so if the two stored change flags differ, the next
      // successful Validate sets the customer flag to the orders value.
      chbOnlyChanges.Checked = Settings.ExportOrdersChanges;
    }

    public void WizardClosing(object sender, FormClosingEventArgs e)
    {
    }
  }
}
