/*
 * Three-page wizard for moving data from an older connector: a start page choosing between
 * converting and declaring the old connector unused, a conversion page, and a closing page that
 * records which wizard to open next. Pages reach shared state by casting Wizard to
 * DataConvertorForm and using ConnectorConvertor and OpenWizard. Pages are added and the wizard is
 * started in Load, so nothing happens until the form is shown, and the caller reads OpenWizard
 * once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.WizardModule;

namespace Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.DataConvertorWizard
{
  /// <summary>
  /// Pruvodce prechodem ze stareho propojeni: volba (prevest data / stare propojeni nebylo
  /// pouzivano), konverze a zaver, ve kterem lze zvolit pruvodce, ktery se ma otevrit potom.
  /// </summary>
  public class DataConvertorForm : DefaultWizard
  {
    /// <summary>
    /// Supplied by the caller; the start page calls MarkAsConvert on it when the not-used choice is
    /// validated.
    /// </summary>
    private DataConnectorConvertor _connectorConvertor;
    /// <summary>
    /// Remains null unless the closing page is validated with its box ticked.
    /// </summary>
    private WizardMode? _openWizard = null;

    public DataConvertorForm(DataConnectorConvertor connectorConvertor)
    {
      _connectorConvertor = connectorConvertor;
      LinkClickEnabled = false;
      Load += new EventHandler(DataConvertorForm_Load);
    }

    /// <summary>
    /// Konvertor dat stareho propojeni
    /// </summary>
    public DataConnectorConvertor ConnectorConvertor
    {
      get { return _connectorConvertor; }
    }

    /// <summary>
    /// Pruvodce, ktery ma volajici otevrit po skonceni konverze (null = zadny)
    /// </summary>
    public WizardMode? OpenWizard
    {
      get { return _openWizard; }
      set { _openWizard = value; }
    }

    private void DataConvertorForm_Load(object sender, EventArgs e)
    {
      Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3981);
      // All three pages are added before StartWizard, so the keys the start page returns name
      // pages that are already present.
      AddWizardPage(new StartPageControl());
      AddWizardPage(new ConvertPageControl());
      AddWizardPage(new ConfirmPageControl());
      StartWizard();
    }
  }

  /// <summary>
  /// Prvni stranka: bylo-li stare propojeni pouzivano, data se prevedou; jinak se konverze jen
  /// oznaci jako provedena a pruvodce skoci na zaver.
  /// </summary>
  public class StartPageControl : UserControl, IWizardPage
  {
    /// <summary>
    /// Host wizard set through Wizard; Validate casts it to DataConvertorForm.
    /// </summary>
    private DefaultWizard _wizard;
    private RadioButton rbConvert;
    private RadioButton rbNotUsed;

    public StartPageControl()
    {
      rbConvert = new RadioButton();
      rbNotUsed = new RadioButton();
      rbConvert.Location = new Point(20, 20);
      rbConvert.Size = new Size(500, 20);
      rbConvert.Name = "rbConvert";
      rbConvert.Text = "Převést data ze starého propojení";
      // Convert is preselected, so going on without making a choice leads to the conversion page.
      rbConvert.Checked = true;
      rbNotUsed.Location = new Point(20, 50);
      rbNotUsed.Size = new Size(500, 20);
      rbNotUsed.Name = "rbNotUsed";
      rbNotUsed.Text = "Staré propojení nebylo používáno";
      Controls.Add(rbConvert);
      Controls.Add(rbNotUsed);
      Size = new Size(563, 250);
    }

    public static string Key
    {
      get { return "StartPageControl"; }
    }

    public string PageKey { get { return Key; } }
    public string MainNextPageKey { get { return ConvertPageControl.Key; } }
    /// <summary>
    /// Not-used skips the conversion page and jumps to the closing page. MainNextPageKey names the
    /// conversion page whichever option is set.
    /// </summary>
    public string NextPageKey { get { return rbNotUsed.Checked ? ConfirmPageControl.Key : ConvertPageControl.Key; } }
    public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }
    public string PageCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3980); } }
    public string NavigatorCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3980); } }
    public bool CanClose { get { return true; } }
    public string HelpKeyword { get { return String.Empty; } }

    public ValidationResult ValidAndSave()
    {
      return Validate();
    }

    /// <summary>
    /// Volba "nebylo pouzivano" oznaci konverzi jako provedenou uz pri odchodu ze stranky.
    /// </summary>
    public ValidationResult Validate()
    {
      // Runs on every validation with not-used chosen; the convert choice leaves the convertor to
      // the next page.
      if (rbNotUsed.Checked)
        ((DataConvertorForm)_wizard).ConnectorConvertor.MarkAsConvert();
      // Never reports an error, since both options are valid.
      return new ValidationResult();
    }

    public void Shown()
    {
    }

    public void WizardClosing(object sender, FormClosingEventArgs e)
    {
    }
  }

  /// <summary>
  /// Zaver: nabidne otevreni pruvodce importem.
  /// </summary>
  public class ConfirmPageControl : UserControl, IWizardPage
  {
    private DefaultWizard _wizard;
    private CheckBox chbOpenImport;

    public ConfirmPageControl()
    {
      chbOpenImport = new CheckBox();
      chbOpenImport.Location = new Point(20, 20);
      chbOpenImport.Size = new Size(500, 20);
      chbOpenImport.Name = "chbOpenImport";
      chbOpenImport.Text = "Otevřít průvodce importem";
      Controls.Add(chbOpenImport);
      Size = new Size(563, 250);
    }

    public static string Key
    {
      get { return "ConfirmPageControl"; }
    }

    public string PageKey { get { return Key; } }
    /// <summary>
    /// The closing page names itself as next on both keys.
    /// </summary>
    public string MainNextPageKey { get { return Key; } }
    public string NextPageKey { get { return Key; } }
    public DefaultWizard Wizard { get { return _wizard; } set { _wizard = value; } }
    public string PageCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3984); } }
    public string NavigatorCaption { get { return InstanceInfo.Infrastructure.LanguageManager.GetString(3984); } }
    public bool CanClose { get { return true; } }
    public string HelpKeyword { get { return String.Empty; } }

    public ValidationResult ValidAndSave()
    {
      return Validate();
    }

    /// <summary>
    /// Overwrites OpenWizard on every validation, so unticking the box after an earlier pass resets
    /// it to null. This requires the host to be a DataConvertorForm.
    /// </summary>
    public ValidationResult Validate()
    {
      ((DataConvertorForm)_wizard).OpenWizard = chbOpenImport.Checked ? (WizardMode?)WizardMode.Import : null;
      return new ValidationResult();
    }

    public void Shown()
    {
      _wizard.EnableMoveToNextStep();
    }

    public void WizardClosing(object sender, FormClosingEventArgs e)
    {
    }
  }
}
