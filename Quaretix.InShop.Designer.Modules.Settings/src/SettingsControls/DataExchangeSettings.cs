/*
 * Shows and edits the data-exchange settings. It reads synchronization options from the module's
 * SQL configuration section into the controls, and writes them back together with a per-user,
 * per-machine choice to start Manager.exe when the user logs on to Windows. LoadSettings fills the
 * controls with enableEvents off and _Initialization on, so the change handlers it triggers raise
 * no DataChangedEvent and do not mark the page dirty. After that, each user edit raises
 * DataChangedEvent for the host. SaveSettings writes every value, updates the current user's Run
 * entry through SetAsStartup and notifies a module through InterModuleMethodInvoker. Ctrl+S in any
 * editor saves at once.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Microsoft.Win32;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
  /// <summary>
  /// Ovládací prvek pro úpravu nastavení datové výměny
  /// </summary>
  [TabID(900110)]
  public partial class DataExchangeSettings : UserControl, ISettingsInterface
  {
    #region Public events

    /// <summary>
    /// Handlers receive only the sender. For DataChangedEvent that is the control that raised it;
    /// for SaveTextEvent it is the control that had focus when Ctrl+S was pressed.
    /// </summary>
    public delegate void DataChangedEventHandler(object sender);
    public delegate void SaveTextEventHandler(object sender);

    public event DataChangedEventHandler DataChangedEvent;

    /// <summary>
    /// Raised only by DataExSettings_KeyDown, and only after SaveSettings returned without
    /// throwing.
    /// </summary>
    public event SaveTextEventHandler SaveTextEvent;

    #endregion

    #region Public properties

    public string SyncType
    {
      get { return String.Empty; }  // aktualizace nastavení se vyskytne jen při úplné synchronizaci
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Backs DataChanged. Only chbSynchEnabled_CheckedChanged sets it, and only outside
    /// LoadSettings; SaveSettings clears it once all writes succeed.
    /// </summary>
    private bool _DataChanged = false;
    /// <summary>
    /// True only while LoadSettings runs, so the handlers it triggers are not counted as user
    /// edits.
    /// </summary>
    private bool _Initialization = false;
    /// <summary>
    /// Gates DataChangedEvent and is false during the constructor and LoadSettings.
    /// cbAutoStartManager_CheckedChanged also uses it the other way round: it writes the registry
    /// only while this is false.
    /// </summary>
    private bool enableEvents = false;
    #endregion

    #region Constructor

    /// <summary>
    /// Default constructor
    /// </summary>
    public DataExchangeSettings()
    {
      enableEvents = false;
      InitializeComponent();
      // Each caption set in InitializeComponent is replaced by the LanguageManager string with
      // that id, so this must follow InitializeComponent. Combo-box and list items keep their
      // designer texts.
      chbSynchEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2873); //"Automaticky spouštět synchronizaci dat";
      lblSynchAgends.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2874); //"Synchronizovat agendy";
      chbSyncFiles.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2875); //"Aktualizovat včetně souborů";
      chbSynCatCountStore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2876); //"Aktualizovat stav skladu v katalogu podle objednávek";
      lblImport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2877); //"Při importu již existujících zákazníků a objednávek";
      lblTimer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2878); // "Interval spuštění aktualizace (v minutách)";
      chbSyncMultiSiteEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2879); // "Povolena správa dat z více míst";
      lblImportFromServer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2880); // " Při importu změněných položek ze serveru";
      lblExport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2881); // "Při exportu na server";
      cbAutoStartManager.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3577); // automaticky spoustet manazer pri startu operacniho systemu
      enableEvents = true;
    }

    #endregion

    #region ISettingsInterface Members

    public string Description
    {
      get { return InstanceInfo.Infrastructure.LanguageManager.GetString(1532); }
    }

    public bool DataChanged
    {
      get { return _DataChanged; }
    }

    public Image Image
    {
      get { return Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.nastaveni_datove_vymeny_nadpis; }
    }

    /// <summary>
    /// Writes each control's value under the same value names that LoadSettings reads. A failing
    /// write or registry call throws out of this method before _DataChanged is cleared. When the
    /// method completes it returns true.
    /// </summary>
    public bool SaveSettings()
    {
      String section = InstanceInfo.GetSQLConfigModuleSectionName();
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "AutomaticSynchEnabled", chbSynchEnabled.Checked);
      // Packs the agenda list into bits whose order differs from the item order: catalog 0x01,
      // customers 0x02, orders 0x10, settings 0x08, web 0x04. The bits are distinct, so += acts as
      // OR. Example: checking orders forces customers and settings on, giving 0x10 + 0x02 + 0x08 =
      // 0x1A.
      int flags = 0;
      if (cblSynchAgends.GetItemChecked(0))
        flags += 0x01;
      if (cblSynchAgends.GetItemChecked(1))
        flags += 0x02;
      if (cblSynchAgends.GetItemChecked(2))
        flags += 0x10;
      if (cblSynchAgends.GetItemChecked(3))
        flags += 0x08;
      if (cblSynchAgends.GetItemChecked(4))
        flags += 0x04;
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchAgends", flags);
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchCountOnStoreEnabled", chbSynCatCountStore.Checked);
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchFilesEnabled", chbSyncFiles.Checked);
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchMultiSiteEnabled", chbSyncMultiSiteEnabled.Checked);
      // Stored as the spinner's decimal; LoadSettings reads it back with Convert.ToDecimal.
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchInterval", nudSyncInterval.Value);
      // Combo choices are stored by position, so reordering or inserting designer items changes
      // the meaning of saved values.
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchCheckCustomers", cbSyncCheckCusts.SelectedIndex);
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchMultiSiteExport", cbSyncCheckExport.SelectedIndex);
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, "SynchMultiSiteImport", cbSyncCheckImport.SelectedIndex);
      // This value name embeds the Windows user and machine, unlike the other values. User u1 on
      // machine m1 gives AutoStartManager_u1_m1, so each user on each computer keeps a separate
      // choice.
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, String.Format(AUTO_START_MANAGER_USER_PC, System.Environment.UserName, System.Environment.MachineName), cbAutoStartManager.Checked);

      // The Run entry is rewritten on every save, whether or not the box changed.
      SetAsStartup(cbAutoStartManager.Checked);

      // oznámit změnu
      InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(
          new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "OnSettingsChanged");

      // Cleared last, after the notification, so DataChanged stays true if any earlier step threw.
      _DataChanged = false;
      return true;
    }

    /// <summary>
    /// Adds or removes a value named after Application.ProductName under the current user's Run
    /// key; Windows starts the programs listed there at that user's logon. Registry errors
    /// propagate to the caller.
    /// </summary>
    private void SetAsStartup(Boolean runOnStartup)
    {
      RegistryKey rk = Registry.CurrentUser.OpenSubKey
          ("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);

      String assemblyName = Application.ProductName; // for registry key to identify program

      if (runOnStartup)
      {
        // The path comes from the running executable's location, not the current working
        // directory. The entry points to Manager.exe next to the started application.
        String executablePath = System.IO.Path.Combine(Application.StartupPath, "Manager.exe");
        // Removes any subkey of that name under Run, and false means no error when it is absent.
        // SetValue then creates or overwrites the value, so repeated calls leave a single entry.
        rk.DeleteSubKey(assemblyName, false);
        rk.SetValue(assemblyName, executablePath);
      }
      else
      {
        // The false argument makes removing an absent value a no-op instead of an error.
        rk.DeleteValue(assemblyName, false);
      }
    }

    private const String AUTO_START_MANAGER_USER_PC = "AutoStartManager_{0}_{1}";

    /// <summary>
    /// Fills every control from the configuration, using a default for each missing value. The
    /// controls' change handlers still run and apply their side effects, such as the agenda rules
    /// and the registry update. Only DataChangedEvent and the dirty flag are suppressed.
    /// </summary>
    public bool LoadSettings()
    {
      enableEvents = false;
      _Initialization = true;
      String section = InstanceInfo.GetSQLConfigModuleSectionName();
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "AutomaticSynchEnabled"))
        chbSynchEnabled.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(section, "AutomaticSynchEnabled");
      else
        chbSynchEnabled.Checked = false;
      // A missing value defaults to 0x07, which is catalog, customers and web. Traced from an
      // empty list: catalog checks and pulls in settings, orders stays clear, customers checks,
      // and web checks and forces chbSyncFiles on and disabled. Settings (0x08 clear) is then
      // forced back on because catalog is checked, so every item except orders ends up checked.
      int flags = InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchAgends") ? InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, "SynchAgends") : 0x07;
      // (flags | bit) == flags is true only when the bit is already set. Every item is set to
      // match its bit, so boxes checked earlier in this control are cleared. Orders and web come
      // before customers and settings, which they would otherwise keep checked.
      cblSynchAgends.SetItemChecked(0, (flags | 0x01) == flags);
      cblSynchAgends.SetItemChecked(2, (flags | 0x10) == flags);
      cblSynchAgends.SetItemChecked(1, (flags | 0x02) == flags);
      cblSynchAgends.SetItemChecked(4, (flags | 0x04) == flags);
      cblSynchAgends.SetItemChecked(3, (flags | 0x08) == flags);
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchCountOnStoreEnabled"))
        chbSynCatCountStore.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(section, "SynchCountOnStoreEnabled");
      else
        chbSynCatCountStore.Checked = false;
      // Read after the agenda list, so the stored value (default true) replaces what the web rule
      // in cblSynchAgends_ItemCheck put into Checked. The Enabled state that rule set is left as
      // it is.
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchFilesEnabled"))
        chbSyncFiles.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(section, "SynchFilesEnabled");
      else
        chbSyncFiles.Checked = true;
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchMultiSiteEnabled"))
        chbSyncMultiSiteEnabled.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(section, "SynchMultiSiteEnabled");
      else
        chbSyncMultiSiteEnabled.Checked = false;
      // The spinner keeps its default range of 0 to 100 because the designer sets no limits. The
      // Value setter throws outside that range.
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchInterval"))
        nudSyncInterval.Value = Convert.ToDecimal(InstanceInfo.Infrastructure.SQLConfig.ReadValue(section, "SynchInterval"));
      else
        nudSyncInterval.Value = 30;
      // Stored indices must be -1 or a valid item index: up to 2 for customers and import, up to 1
      // for export. SelectedIndex throws for anything else.
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchCheckCustomers"))
        cbSyncCheckCusts.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, "SynchCheckCustomers");
      else
        cbSyncCheckCusts.SelectedIndex = 0;
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchMultiSiteExport"))
        cbSyncCheckExport.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, "SynchMultiSiteExport");
      else
        cbSyncCheckExport.SelectedIndex = 0;
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, "SynchMultiSiteImport"))
        cbSyncCheckImport.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(section, "SynchMultiSiteImport");
      else
        cbSyncCheckImport.SelectedIndex = 0;

      String section2 = String.Format(AUTO_START_MANAGER_USER_PC, System.Environment.UserName, System.Environment.MachineName);
      // If this changes the box's state, cbAutoStartManager_CheckedChanged runs with enableEvents
      // false and makes the Run entry match the stored choice.
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, section2))
      {
        cbAutoStartManager.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(section, section2);
      }
      else
        cbAutoStartManager.Checked = false;

      // Called directly because assigning Checked its current value raises no CheckedChanged, so
      // the panel states would otherwise stay stale. With _Initialization set, this call does not
      // mark the page dirty.
      chbSynchEnabled_CheckedChanged(chbSynchEnabled, EventArgs.Empty);

      _Initialization = false;
      enableEvents = true;

      return true;
    }

    #endregion

    #region Event Handlers

    private void panel1_Paint(object sender, PaintEventArgs e)
    {

    }

    /// <summary>
    /// Like the other change handlers below, it only forwards to DataChangedEvent when enableEvents
    /// is on and there is a subscriber. It never sets _DataChanged.
    /// </summary>
    private void nudSyncInterval_ValueChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    private void chbSynchEnabled_CheckedChanged(object sender, EventArgs e)
    {
      if (!_Initialization)
        _DataChanged = true;

      paSync.Enabled = chbSynchEnabled.Checked;
      // A disabled paSync already shows paSyncMultiSite as disabled, so the child's own flag is
      // refreshed only while paSync is enabled.
      if (paSync.Enabled)
        paSyncMultiSite.Enabled = chbSyncMultiSiteEnabled.Checked;

      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    private void cbSyncCheckCusts_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    private void cbSyncCheckImport_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    private void cbSyncCheckExport_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    private void chbSyncMultiSiteEnabled_CheckedChanged(object sender, EventArgs e)
    {
      // Kept in step on every change, loading included, so the multi-site combos are usable only
      // while this box is checked.
      paSyncMultiSite.Enabled = chbSyncMultiSiteEnabled.Checked;
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    /// <summary>
    /// ItemCheck fires before the state changes, so GetItemChecked(e.Index) still returns the old
    /// state and assigning e.NewValue overrides the click. SetItemChecked on another item raises a
    /// nested ItemCheck that applies that item's own rules. DataChangedEvent is raised first,
    /// including for nested and reverted changes.
    /// </summary>
    private void cblSynchAgends_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }

      // Catalog, customers, orders and web each require settings, and orders also requires
      // customers. Example: checking orders also checks settings and customers. Unchecking
      // customers afterwards is reverted while orders stays checked.
      switch (e.Index)
      {
        case 0: // Synchronizovat agendu katalogu
          if (e.NewValue == CheckState.Checked)
            cblSynchAgends.SetItemChecked(3, true); // synchronizovat nastavení (konfigurace)
          break;
        case 1: // synchronizovat agendu zákazníků
          if (e.NewValue == CheckState.Checked)
            cblSynchAgends.SetItemChecked(3, true); // synchronizovat nastavení (konfigurace)
          if ((e.NewValue == CheckState.Unchecked) &&
              (cblSynchAgends.GetItemChecked(2)))
          {
            e.NewValue = CheckState.Checked;
          }
          break;
        case 2: // synchronizovat agendu objednávek
          if (e.NewValue == CheckState.Checked)
          {
            cblSynchAgends.SetItemChecked(3, true); // synchronizovat nastavení (konfigurace)
            cblSynchAgends.SetItemChecked(1, true); // synchronizovat agendu zákazníků
          }
          break;
        case 3: // synchronizovat nastavení (konfigurace)
          // Settings cannot be cleared while any other item is checked. The first check that
          // applies reverts the change, and the remaining checks then pass through.
          if ((e.NewValue == CheckState.Unchecked) &&
              (cblSynchAgends.GetItemChecked(0)))
          {
            e.NewValue = CheckState.Checked; // synchronizovat agendu katalogu
          }
          if ((e.NewValue == CheckState.Unchecked) &&
              (cblSynchAgends.GetItemChecked(1)))
          {
            e.NewValue = CheckState.Checked; // synchronizovat agendu zákazníků
          }
          if ((e.NewValue == CheckState.Unchecked) &&
              (cblSynchAgends.GetItemChecked(2)))
          {
            e.NewValue = CheckState.Checked; // synchronizovat agendu objednávek
          }
          if ((e.NewValue == CheckState.Unchecked) &&
              (cblSynchAgends.GetItemChecked(4)))
          {
            e.NewValue = CheckState.Checked; // synchronizovat web
          }
          break;
        case 4: // synchronizovat web
          if (e.NewValue == CheckState.Checked)
            cblSynchAgends.SetItemChecked(3, true); // synchronizovat nastavení (konfigurace) 
          // Any change to web, on or off, checks chbSyncFiles. The box is locked while web becomes
          // checked and unlocked when web is cleared.
          chbSyncFiles.Checked = true;
          chbSyncFiles.Enabled = !(e.NewValue == CheckState.Checked);
          break;
      }
    }

    private void chbSyncFiles_CheckedChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    private void chbSynCatCountStore_CheckedChanged(object sender, EventArgs e)
    {
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    private void lblSynchAgends_Click(object sender, EventArgs e)
    {
      // Clicking the caption label raises DataChangedEvent the same way an edit does.
      if (enableEvents)
      {
        if (this.DataChangedEvent != null)
          this.DataChangedEvent(sender);
      }
    }

    #endregion

    /// <summary>
    /// Attached to KeyDown of every editor on the page. An exception from the save is logged
    /// through ProtocolSender, and SaveTextEvent is then not raised.
    /// </summary>
    private void DataExSettings_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if ((e.Control) && (e.KeyCode == Keys.S))
        {
          SaveSettings();
          if (this.SaveTextEvent != null)
            SaveTextEvent(sender);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void cbAutoStartManager_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (enableEvents)
        {
          if (this.DataChangedEvent != null)
            this.DataChangedEvent(sender);
        }
        // With enableEvents on, a user click only reports the change, and the Run entry is updated
        // later by SaveSettings. While enableEvents is off, during LoadSettings, the entry is made
        // to match at once.
        if (enableEvents == false)
        {
          SetAsStartup(cbAutoStartManager.Checked);
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }

    }
  }
}
