/*
 * Hosts the designer's main window and drives its startup and login sequence. CreateInfrastructure
 * reads Config\config.xml, builds the logging, cache, database, language and business objects, and
 * publishes them through the static Designer.Infrastructure and Designer.ModuleManager, which the
 * other methods read. DoLogin picks a warehouse. TryLogin then builds the connection string,
 * checks the SQL server, runs CheckVersion to install or upgrade the database, and logs in.
 * CreateUI then builds menus, tree items, toolbars and the status bar through the module manager.
 * Modules call back into the core through the nested CoreMethodInvoker, and both closing and
 * logging out tear the modules down through DisposeAllModules.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Warehouses;

namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Most state lives in the static Designer class rather than in fields here, so the methods
	/// assume CreateInfrastructure has already filled Designer.Infrastructure and
	/// Designer.ModuleManager.
	/// </summary>
	public class frmMain : Form
	{
    /// <summary>
    /// Section in SQLConfig that holds the window position and the close confirmation flag.
    /// </summary>
    private const string CONFIG_SECTION_NAME = "frmMain";
    /// <summary>
    /// Key template filled with the machine name and the Windows user name. For example, machine
    /// PC1 and user user1 give frmMainLeft.PC1.user1, so each user on each computer keeps a
    /// separate position.
    /// </summary>
    private const string LEFT_COMPUTER_USER_KEY = "frmMainLeft.{0}.{1}";
    private const string TOP_COMPUTER_USER_KEY = "frmMainTop.{0}.{1}";
    /// <summary>
    /// Per-machine, per-user key that decides whether closing asks for confirmation; when the value
    /// is absent, frmMain_FormClosing asks.
    /// </summary>
    private const string ASK_BEFORE_CLOSED_KEY = "AskBeforeClosed.{0}.{1}";

    private System.Windows.Forms.ToolStripContainer toolStripContainer;
    private System.Windows.Forms.ToolStrip toolStripLeft;
    private System.Windows.Forms.MenuStrip menuStrip;
    private System.Windows.Forms.ToolStrip toolStripRight;
    private System.Windows.Forms.ToolStrip toolStripBottom;
    private System.Windows.Forms.Panel clientPanel;
    private GUI.Components.AVDataGrid avDataGrid1;
    /// <summary>
    /// Fills the content area; ModuleManager_OnClientAreaNeeded hands it out for the DockPanelLeft
    /// layout, and its paint handler draws the logo.
    /// </summary>
    private frmMain.ModuleClientPanel moduleClientPanel;
    private System.Windows.Forms.HelpProvider helpProvider1;

    /// <summary>
    /// When true, CheckVersion treats an up-to-date database as UNSUCCESSDATA, so the data upgrade
    /// runs anyway.
    /// </summary>
    private bool _ForceUpdate;

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// When true, CheckVersion also runs SpecialUpgradeData on an up-to-date database; a failure
    /// there is shown but login still continues.
    /// </summary>
    private bool _SpecialUpgradeData = false;
    /// <summary>
    /// Passed to the installer as CanContinueOnExistingObject before the version check.
    /// </summary>
    private bool _canSkipExistingObject = false;
    /// <summary>
    /// Decides whether CreateMenuItems appends the Debug menu.
    /// </summary>
    private bool _debugMode = false;
    private bool NetTrafficEnabled = true;
    /// <summary>
    /// Warehouse chosen by the latest DoLogin. AskForLogin reads it for the dialog captions and
    /// remembered credentials, and does nothing while it is null.
    /// </summary>
    private FullWarehouseInfo warehouseInfo = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-built layout: the tool strip container fills the form, with the menu strip on top,
    /// tool strips on the left, right and bottom, and clientPanel holding moduleClientPanel in the
    /// content area. Layout is suspended while the tree is built and resumed at the end, inner
    /// panels first. KeyPreview is switched on here, which frmMain_KeyDown relies on.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
      this.toolStripBottom = new System.Windows.Forms.ToolStrip();
      this.clientPanel = new System.Windows.Forms.Panel();
      this.moduleClientPanel = new frmMain.ModuleClientPanel();
      this.toolStripLeft = new System.Windows.Forms.ToolStrip();
      this.toolStripRight = new System.Windows.Forms.ToolStrip();
      this.menuStrip = new System.Windows.Forms.MenuStrip();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.avDataGrid1 = new GUI.Components.AVDataGrid();
      this.toolStripContainer.BottomToolStripPanel.SuspendLayout();
      this.toolStripContainer.ContentPanel.SuspendLayout();
      this.toolStripContainer.LeftToolStripPanel.SuspendLayout();
      this.toolStripContainer.RightToolStripPanel.SuspendLayout();
      this.toolStripContainer.TopToolStripPanel.SuspendLayout();
      this.toolStripContainer.SuspendLayout();
      this.clientPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.avDataGrid1)).BeginInit();
      this.SuspendLayout();
      // 
      // toolStripContainer
      // 
      // 
      // toolStripContainer.BottomToolStripPanel
      // 
      this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.toolStripBottom);
      this.toolStripContainer.BottomToolStripPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ToolStripPanelPaint);
      // 
      // toolStripContainer.ContentPanel
      // 
      this.toolStripContainer.ContentPanel.Controls.Add(this.clientPanel);
      this.toolStripContainer.ContentPanel.Padding = new System.Windows.Forms.Padding(3);
      this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(932, 645);
      this.toolStripContainer.ContentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripContainer_ContentPanel_Paint);
      this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      // 
      // toolStripContainer.LeftToolStripPanel
      // 
      this.toolStripContainer.LeftToolStripPanel.Controls.Add(this.toolStripLeft);
      this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
      this.toolStripContainer.Name = "toolStripContainer";
      // 
      // toolStripContainer.RightToolStripPanel
      // 
      this.toolStripContainer.RightToolStripPanel.Controls.Add(this.toolStripRight);
      this.toolStripContainer.Size = new System.Drawing.Size(984, 694);
      this.toolStripContainer.TabIndex = 0;
      this.toolStripContainer.Text = "toolStripContainer1";
      // 
      // toolStripContainer.TopToolStripPanel
      // 
      this.toolStripContainer.TopToolStripPanel.Controls.Add(this.menuStrip);
      this.toolStripContainer.TopToolStripPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ToolStripPanelPaint);
      // 
      // toolStripBottom
      // 
      this.toolStripBottom.AllowMerge = false;
      this.toolStripBottom.Dock = System.Windows.Forms.DockStyle.None;
      this.toolStripBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripBottom.Location = new System.Drawing.Point(0, 0);
      this.toolStripBottom.Name = "toolStripBottom";
      this.toolStripBottom.Size = new System.Drawing.Size(984, 25);
      this.toolStripBottom.Stretch = true;
      this.toolStripBottom.TabIndex = 1;
      this.toolStripBottom.Text = "toolStrip1";
      // 
      // clientPanel
      // 
      this.clientPanel.Controls.Add(this.moduleClientPanel);
      this.clientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.clientPanel.Location = new System.Drawing.Point(3, 3);
      this.clientPanel.Name = "clientPanel";
      this.clientPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
      this.clientPanel.Size = new System.Drawing.Size(926, 639);
      this.clientPanel.TabIndex = 0;
      this.clientPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.clientPanel_Paint);
      // 
      // moduleClientPanel
      // 
      this.moduleClientPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.moduleClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.moduleClientPanel.Location = new System.Drawing.Point(0, 3);
      this.moduleClientPanel.Name = "moduleClientPanel";
      this.moduleClientPanel.Size = new System.Drawing.Size(926, 633);
      this.moduleClientPanel.TabIndex = 0;
      this.moduleClientPanel.OnPanelActivated += new System.EventHandler(this.moduleClientPanel_OnPanelActivated);
      this.moduleClientPanel.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.moduleClientPanel_HelpRequested);
      this.moduleClientPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.moduleClientPanel_Paint);
      // 
      // toolStripLeft
      // 
      this.toolStripLeft.AllowMerge = false;
      this.toolStripLeft.Dock = System.Windows.Forms.DockStyle.None;
      this.toolStripLeft.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripLeft.Location = new System.Drawing.Point(0, 0);
      this.toolStripLeft.Name = "toolStripLeft";
      this.toolStripLeft.Size = new System.Drawing.Size(26, 645);
      this.toolStripLeft.Stretch = true;
      this.toolStripLeft.TabIndex = 0;
      this.toolStripLeft.Text = "toolStrip1";
      // 
      // toolStripRight
      // 
      this.toolStripRight.AllowMerge = false;
      this.toolStripRight.Dock = System.Windows.Forms.DockStyle.None;
      this.toolStripRight.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripRight.Location = new System.Drawing.Point(0, 0);
      this.toolStripRight.Name = "toolStripRight";
      this.toolStripRight.Size = new System.Drawing.Size(26, 645);
      this.toolStripRight.Stretch = true;
      this.toolStripRight.TabIndex = 1;
      this.toolStripRight.Text = "toolStrip2";
      // 
      // menuStrip
      // 
      this.menuStrip.Dock = System.Windows.Forms.DockStyle.None;
      this.menuStrip.Location = new System.Drawing.Point(0, 0);
      this.menuStrip.Name = "menuStrip";
      this.menuStrip.Size = new System.Drawing.Size(984, 24);
      this.menuStrip.TabIndex = 0;
      this.menuStrip.Text = "menuStrip";
      this.menuStrip.Paint += new System.Windows.Forms.PaintEventHandler(this.menuStrip_Paint);
      // 
      // helpProvider1
      // 
      this.helpProvider1.HelpNamespace = "C:\\Projekty\\inshop4_2_4\\bin\\Debug\\Manager\\help\\cs-CZ\\i4help.chm";
      // 
      // avDataGrid1
      // 
      this.avDataGrid1.AllowUserToAddRows = false;
      this.avDataGrid1.AllowUserToDeleteRows = false;
      this.avDataGrid1.AllowUserToOrderColumns = true;
      this.avDataGrid1.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(227, 225, 219);
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
      this.avDataGrid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.avDataGrid1.BackgroundColor = System.Drawing.SystemColors.Window;
      this.avDataGrid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.avDataGrid1.Collection = null;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.avDataGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.avDataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.avDataGrid1.DefaultCellStyle = dataGridViewCellStyle3;
      this.avDataGrid1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
      this.avDataGrid1.EmptyText = "nejsou záznamy";
      this.avDataGrid1.EnableSorting = true;
      this.avDataGrid1.Location = new System.Drawing.Point(165, 162);
      this.avDataGrid1.Name = "avDataGrid1";
      this.avDataGrid1.PageSize = 5000;
      this.avDataGrid1.ReadOnly = true;
      this.avDataGrid1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.avDataGrid1.RowHeadersVisible = false;
      this.avDataGrid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.avDataGrid1.ShowEditingIcon = false;
      this.avDataGrid1.Size = new System.Drawing.Size(240, 150);
      this.avDataGrid1.SortDirection = GUI.Components.SortDirection.Ascending;
      this.avDataGrid1.SortedColumn = -1;
      this.avDataGrid1.TabIndex = 1;
      this.avDataGrid1.Text = "avDataGrid1";
      this.avDataGrid1.VirtualMode = true;
      // 
      // frmMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(984, 694);
      this.Controls.Add(this.toolStripContainer);
      this.DoubleBuffered = true;
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MainMenuStrip = this.menuStrip;
      this.MinimumSize = new System.Drawing.Size(600, 400);
      this.Name = "frmMain";
      this.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Text = "frmMain";
      this.Activated += new System.EventHandler(this.frmMain_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
      this.Load += new System.EventHandler(this.frmMain_Load);
      this.Shown += new System.EventHandler(this.frmMain_Shown);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
      this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
      this.toolStripContainer.BottomToolStripPanel.PerformLayout();
      this.toolStripContainer.ContentPanel.ResumeLayout(false);
      this.toolStripContainer.LeftToolStripPanel.ResumeLayout(false);
      this.toolStripContainer.LeftToolStripPanel.PerformLayout();
      this.toolStripContainer.RightToolStripPanel.ResumeLayout(false);
      this.toolStripContainer.RightToolStripPanel.PerformLayout();
      this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
      this.toolStripContainer.TopToolStripPanel.PerformLayout();
      this.toolStripContainer.ResumeLayout(false);
      this.toolStripContainer.PerformLayout();
      this.clientPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.avDataGrid1)).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Only builds the controls; the application objects come later from CreateInfrastructure,
    /// login and CreateUI, none of which this constructor calls.
    /// </summary>
    public frmMain()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Read only by CreateMenuItems, so it must be set before CreateUI runs to have any effect.
    /// </summary>
    public bool DebugMode
    {
      get { return _debugMode; }
      set { _debugMode = value; }
    }

    /// <summary>
    /// Registers this form as Designer.frmMain, which CoreMethodInvoker uses for layout suspension,
    /// GetMainForm, Close and Logout, so module calls into the core depend on this having run. It
    /// also reads Designer.Infrastructure.Session, so it only works after a successful login.
    /// </summary>
    public void InitializeComponents()
    {
      Designer.frmMain = this;

      
      // The edge tool strips start hidden here; CreateInfrastructure has already handed them to
      // the module manager.
      toolStripBottom.Visible = false;
      toolStripLeft.Visible = false;
      toolStripRight.Visible = false;

      // Removes the 3-pixel top and bottom padding that InitializeComponent gave clientPanel.
      clientPanel.Padding = new Padding(0, 0, 0, 0);

      // Restores the saved window placement for the logged-in account; DisposeAllModules saves it
      // under the same account ID.
      Designer.Infrastructure.FormPlacementManager.LoadFormPlacement(this, Designer.Infrastructure.Session.UserAccount.IDAccount);
    }

    /// <summary>
    /// Shared by the top and bottom tool strip panels so both show the same theme gradient.
    /// </summary>
    private void ToolStripPanelPaint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      DoPaintBackgroundGradient(sender, e);
    }

    /// <summary>
    /// Paints the theme's menu gradient. The brush spans the sender's whole ClientRectangle while
    /// only the clip rectangle is filled, so a partial repaint continues the same gradient instead
    /// of restarting it inside the clip. The sender is cast to ScrollableControl; every handler
    /// that calls this passes a panel, tool strip panel or menu strip.
    /// </summary>
    private void DoPaintBackgroundGradient(object sender, PaintEventArgs e)
    {
      // Skips calls with no event data or an empty clip area, where there is nothing to fill.
      if ((e != null) && (e.ClipRectangle.Height > 0) && (e.ClipRectangle.Width > 0))
      {
        ColorElementData ced = ThemeColorManager.GetColorElementData(ColorElement.MenuGradient);
        e.Graphics.FillRectangle(new LinearGradientBrush(((ScrollableControl)sender).ClientRectangle, ced.FirstColor, ced.SecondColor, ced.GradientAngle), e.ClipRectangle);
      }
    }

    /// <summary>
    /// Builds the application infrastructure.
    /// This step means reading configuration file and initializing all subsystems.
    /// </summary>
    public void CreateInfrastructure()
    {
      Designer.SetSplashStatusMessage("Vytvářím infrastrukturu...");

      Modules.DesignerPaths dpaths = new Modules.DesignerPaths();

      // ApplicationRoot is the parent of the startup folder, so an executable in X\bin gets root
      // X. The config file, modules, languages and business configuration are resolved against it.
      dpaths.ApplicationRoot = System.IO.Path.GetDirectoryName(Application.StartupPath);
      if (dpaths.ApplicationRoot.IndexOf(@"\") == -1)
        dpaths.ApplicationRoot += @"\";

      // Reading CommonAppDataPath makes WinForms create a company-, product- and version-specific
      // folder. That folder is deleted with its contents and only its parent is kept as Appdata; a
      // failed deletion is ignored.
      string cAppCommonData = Application.CommonAppDataPath;

      if (System.IO.Directory.Exists(cAppCommonData))
      {
        try
        {
          System.IO.Directory.Delete(cAppCommonData, true);
        }
        catch (Exception)
        {
        }
      }


      
      dpaths.Appdata = System.IO.Path.GetDirectoryName(cAppCommonData);

      // LocalUserAppDataPath is also versioned. LocalUser keeps its parent, while the Log folder
      // below is placed inside the versioned folder itself.
      string cAppLocalAppData = Application.LocalUserAppDataPath;

      dpaths.LocalUser = System.IO.Path.GetDirectoryName(cAppLocalAppData);

      // The configuration file is required: when it is missing, EConfigFileNoExists is thrown
      // before any subsystem is created.
      string configFileName = System.IO.Path.Combine(dpaths.ApplicationRoot, @"Config\config.xml");
      Misc.Configuration.ConfigManager cfm = null;

      if (System.IO.File.Exists(configFileName))
      {
        cfm = new Misc.Configuration.ConfigManager();
        cfm.LoadConfig(configFileName);

        // Each Shop.Directories value is combined with a different base: Bin, Modules and
        // Languages with the application root, Log with the per-user versioned data folder, and
        // Temp and Cache with the system temp folder. Following Path.Combine, an absolute value
        // replaces its base.
        dpaths.Bin = System.IO.Path.Combine(dpaths.ApplicationRoot, cfm.ReadValue("Shop.Directories", "Bin"));
        dpaths.Modules = System.IO.Path.Combine(dpaths.ApplicationRoot, cfm.ReadValue("Shop.Directories", "Modules"));
        dpaths.Languages = System.IO.Path.Combine(dpaths.ApplicationRoot, cfm.ReadValue("Shop.Directories", "Languages"));
        dpaths.Log = System.IO.Path.Combine(Application.LocalUserAppDataPath, cfm.ReadValue("Shop.Directories", "Log"));
        dpaths.Temp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), cfm.ReadValue("Shop.Directories", "Temp"));
        dpaths.Cache = System.IO.Path.Combine(System.IO.Path.GetTempPath(), cfm.ReadValue("Shop.Directories", "Cache"));
      }
      else
        throw new Exceptions.EConfigFileNoExists(configFileName);

      // Creates the working folders that are missing; Bin, Modules and Languages are not created
      // here.
      if (!System.IO.Directory.Exists(dpaths.Appdata))
        System.IO.Directory.CreateDirectory(dpaths.Appdata);

      if (!System.IO.Directory.Exists(dpaths.Log))
        System.IO.Directory.CreateDirectory(dpaths.Log);

      if (!System.IO.Directory.Exists(dpaths.LocalUser))
        System.IO.Directory.CreateDirectory(dpaths.LocalUser);

      if (!System.IO.Directory.Exists(dpaths.Temp))
        System.IO.Directory.CreateDirectory(dpaths.Temp);

      if (!System.IO.Directory.Exists(dpaths.Cache))
        System.IO.Directory.CreateDirectory(dpaths.Cache);


      // Ensures a Default connection section exists. When Default is absent but section 0 exists,
      // every value of section 0 is copied into Default. The last WriteValue argument is false for
      // the keys cs, description and shopname (trimmed and compared case-insensitively) and true
      // for every other key.
      if (!cfm.SectionExists("Shop.DatabaseLayer.ConnectionString.Default"))
      {
        if (cfm.SectionExists("Shop.DatabaseLayer.ConnectionString.0"))
        {

          Hashtable hvalues = cfm.ReadValues("Shop.DatabaseLayer.ConnectionString.0");

          foreach (string valuename in hvalues.Keys)
          {
            bool skip = true;

            switch (valuename.ToLower().Trim())
            {
              case "cs":
                skip = false;
                break;
              case "description":
                skip = false;
                break;
              case "shopname":
                skip = false;
                break;
            }

            cfm.WriteValue("Shop.DatabaseLayer.ConnectionString.Default", valuename, hvalues[valuename].ToString(), skip);
          }
        }
      }

      // The database engine starts with an empty connection string; UpdateDBEngineConnectionString
      // fills it for the chosen warehouse before each login attempt.
      Misc.Logging.LogObject logOb = new Misc.Logging.LogObject(true, dpaths.Log);

      Misc.Cache.CacheManager cacheMan = new Misc.Cache.CacheManager(dpaths.Cache, null);

      DatabaseLayer.DBEngine dbe = new DatabaseLayer.DBEngine(string.Empty, logOb, null);

      Languages.LanguageManager langMan = new Languages.LanguageManager();
      langMan.LanguageDirectory = dpaths.Languages;

      // A value containing a double backslash or a colon, such as \\server\share\b.xml or
      // D:\cfg\b.xml, is used as it is. Anything else, such as Config\b.xml, is resolved against
      // the application root.
      Hashtable hbusin = new Hashtable();
      string businesscfg = cfm.ReadValue("Shop.Directories.BusinessCore", "Config");

      if (businesscfg.IndexOf(@"\\") >= 0 || businesscfg.IndexOf(@":") >= 0)
        hbusin.Add("ConfigPath", businesscfg);
      else
        hbusin.Add("ConfigPath", System.IO.Path.Combine(dpaths.ApplicationRoot, businesscfg));

      BusinessLayer.BusinessCore businessCore = new BusinessLayer.BusinessCore(dbe, logOb, cacheMan, hbusin);

      if (cfm != null)
        createCryptoProvider(businessCore, cfm);

      // Global settings are optional: the file named by Shop.Files/GlobalApplicationSettings is
      // looked up in Appdata and loaded only if it exists; otherwise the manager stays unloaded.
      Misc.Configuration.ConfigManager GlobalAppSettings = new Misc.Configuration.ConfigManager(true);

      string globalIspath = System.IO.Path.Combine(dpaths.Appdata,
        cfm.ReadValue("Shop.Files", "GlobalApplicationSettings"));

      if (System.IO.File.Exists(globalIspath))
        GlobalAppSettings.LoadConfig(globalIspath);

      GUI.Components.FormPlacementManager fplace = new GUI.Components.FormPlacementManager();
      fplace.DBEngine = dbe;

      // MODULE MANAGER //

      Designer.ModuleManager = new Modules.ModuleManager();
      // Module manager events are hooked before any module is loaded, so loading progress, core
      // actions and client area requests from modules reach this form.
      Designer.ModuleManager.ModulesDirectory = dpaths.Modules;

      Designer.ModuleManager.OnModuleLoading += new Modules.ModuleManager.ModuleLoad(ModuleManager_OnModuleLoading);
      Designer.ModuleManager.OnCoreActionArrived += new Modules.ModuleManager.CoreActionArrived(ModuleManager_OnCoreActionArrived);

      Designer.ModuleManager.CoreModuleName = Designer.ModuleName;
      Designer.ModuleManager.CoreModuleUniqueID = Designer.ModuleUniqueID;

      Designer.ModuleManager.OnClientAreaNeeded += new Modules.ModuleManager.ClientAreaNeeded(ModuleManager_OnClientAreaNeeded);

      // The module manager works directly on the form's menu, edge tool strips and container
      // rather than on fields of this form.
      Designer.ModuleManager.LeftToolStrip = toolStripLeft;
      Designer.ModuleManager.BottomToolStrip = toolStripBottom;
      Designer.ModuleManager.RightToolStrip = toolStripRight;
      Designer.ModuleManager.MenuStrip = menuStrip;
      Designer.ModuleManager.ToolStripContainer = toolStripContainer;

      DatabaseLayer.SQLConfig sqlconfig = new DatabaseLayer.SQLConfig(dbe);

      fplace.SQLConfig = sqlconfig;

      // Monitoring flags are on only for the exact value 1. Priorities that are missing or not
      // numeric leave the log object's values unchanged, because TryParse fails.
      logOb.WMIEventsEnabled = cfm.ReadValue("Shop.Monitoring", "EnableWMIEvents") == "1";

      int iMinPriority;
      if (Int32.TryParse(cfm.ReadValue("Shop.Monitoring", "MinimalMessagePriority"), out iMinPriority))
        logOb.MinimalMessagePriority = iMinPriority;

      if (Int32.TryParse(cfm.ReadValue("Shop.Monitoring", "MinimalSQLMessagePriority"), out iMinPriority))
        logOb.MinimalSQLMessagePriority = iMinPriority;

      if (Int32.TryParse(cfm.ReadValue("Shop.Monitoring", "MinimalWMIMessagePriority"), out iMinPriority))
        logOb.MinimalWMIMessagePriority = iMinPriority;

      logOb.EnableCodeLogging = cfm.ReadValue("Shop.Monitoring", "DeepFunctionLogging") == "1";

      // The cache settings use int.Parse, so a missing or non-numeric value throws and aborts the
      // whole infrastructure build.
      cacheMan.MaxCacheCapacity = int.Parse(cfm.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
      cacheMan.MaxCacheDiskCapacity = int.Parse(cfm.ReadValue("Shop.Cache", "DiskCacheCapacity"));
      cacheMan.RemoveFactorMemory = int.Parse(cfm.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor"));
      cacheMan.RemoveFactorDisk = int.Parse(cfm.ReadValue("Shop.Cache", "DiskCacheRemoveFactor"));
      cacheMan.PriorityWeight = int.Parse(cfm.ReadValue("Shop.Cache", "CachePriorityWeight"));
      cacheMan.UsageWeight = int.Parse(cfm.ReadValue("Shop.Cache", "CacheUsageWeight"));

      cacheMan.ShadowCopyEnabled = cfm.ReadValue("Shop.Monitoring", "EnableShadowCopy") == "1";

      // Everything built above is bundled into Designer.Infrastructure. The scheduler controller
      // is initialized after that, because it receives the finished infrastructure.
      Designer.Infrastructure = new Modules.DesignerInfrastructure(dbe, logOb, cacheMan, cfm, businessCore, langMan, dpaths,
        GlobalAppSettings, fplace, sqlconfig, new Modules.GlobalUtils(), Designer.ModuleManager);

      Designer.Infrastructure.TaskServiceController = new Modules.Scheduler.TaskServiceController();
      Designer.Infrastructure.TaskServiceController.Init(Designer.Infrastructure);

      // Language and currency changes on the infrastructure are forwarded to the modules by the
      // two broadcast handlers in this class.
      Designer.Infrastructure.OnActiveLanguageChanged += new EventHandler(Infrastructure_OnActiveLanguageChanged);
      Designer.Infrastructure.OnDefaultCurrencyChanged += new EventHandler(Infrastructure_OnDefaultCurrencyChanged);

      Designer.ModuleManager.DesignerInfrastructure = Designer.Infrastructure;

      // set inter-module method invoker
      Designer.Infrastructure.InterModuleMethodInvoker = Designer.ModuleManager.InterModuleMethodInvoker;

      Designer.Infrastructure.HelpProvider = this.helpProvider1;
    }

    /// <summary>
    /// Creates the optional crypto provider named in Shop.CryptoProvider and assigns it to
    /// BusinessCore.CryptoProvider. Type may hold "TypeName, AssemblyName": for example, Type
    /// "My.Crypto, MyAsm" with an empty Assembly key loads My.Crypto from MyAsm, while a non-empty
    /// Assembly key takes precedence over the part after the comma. With no assembly name nothing
    /// is created. Every path returns null, so the provider is reachable only through BusinessCore.
    /// </summary>
    private BusinessLayer.IInShopCryptoProvider createCryptoProvider(BusinessLayer.BusinessCore BusinessCore, Misc.Configuration.ConfigManager ConfigManager)
    {
      try
      {
        string ctype = ConfigManager.ReadValue("Shop.CryptoProvider", "Type");
        // Default type name used when the key is empty; it carries no assembly, so nothing is
        // loaded unless Assembly is also set.
        if (string.IsNullOrEmpty(ctype))
          ctype = "IInShopCryptoProvider";

        string cassembly = ConfigManager.ReadValue("Shop.CryptoProvider", "Assembly");

        if(ctype.Contains(","))
        {
          string[] res = ctype.Split(new char[] {','});
          if (res.Length > 1)
          {
            ctype = res[0].Trim();
            if (string.IsNullOrEmpty(cassembly))
              cassembly = res[1].Trim();
          }
        }

        if (!string.IsNullOrEmpty(cassembly))
        {
          System.Runtime.Remoting.ObjectHandle obh;

          // With an assembly name and a type name, Activator.CreateInstance returns an
          // ObjectHandle, which has to be unwrapped to get the object itself.
          obh = Activator.CreateInstance(cassembly, ctype);

          if (obh != null)
          {
            // An object that does not implement IInShopCryptoProvider unwraps to null; it is not
            // initialized, and null is still assigned to BusinessCore.CryptoProvider.
            BusinessLayer.IInShopCryptoProvider cryprov = obh.Unwrap() as BusinessLayer.IInShopCryptoProvider;
            if(cryprov != null)
              cryprov.Initialize(BusinessCore, this) ;

            BusinessCore.CryptoProvider = cryprov;
          }
        }

        return null;
      }
      catch (Exception exc)
      {
        // A failure while loading or initializing the provider is written to the business log as
        // an error with priority 1, and startup continues.
        BusinessCore.WriteMessage("Exception initializing CryptoProvider: " + exc.Message, 1, Misc.Logging.LogRequestType.Error);
      }

      return null;
    }

    /// <summary>
    /// Broadcasts DefaultCurrencyChanged to the modules, using the same target name as the language
    /// handler; no argument is sent.
    /// </summary>
    private void Infrastructure_OnDefaultCurrencyChanged(object sender, EventArgs e)
    {
      Designer.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "DefaultCurrencyChanged");
    }

    /// <summary>
    /// Chooses the active profile, then DefaultLanguage and ActiveLanguage from that profile's
    /// languages. The inputs are the DefaultLanguageID config value, compared with each language's
    /// ExternalID, and the optional core.Settings/ActiveLanguage SQL value, compared with
    /// IDLanguage.
    /// </summary>
    public void SetActiveLanguage()
    {
      // Parametredy : <DefaultLanguageID>  a <ACTIVELANGUAGE>

      string defLang = Designer.Infrastructure.ConfigManager.ReadValue("Shop.Application", "DefaultLanguageID");
      // Int32.MinValue marks a missing SQL value; only positive IDs are searched for below.
      int iActiveIDLanguage = Int32.MinValue;

      if (Designer.Infrastructure.SQLConfig.ValueExists("core.Settings", "ActiveLanguage"))
        iActiveIDLanguage = Designer.Infrastructure.SQLConfig.ReadInteger("core.Settings", "ActiveLanguage");

      LayoutModule.LayoutModule iLayout = new LayoutModule.LayoutModule(Designer.Infrastructure.DbEngine, Designer.Infrastructure.LogObject,
          Designer.Infrastructure.CacheManager, Designer.Infrastructure.BusinessCore);

      // Every profile flagged IsDefault is assigned in turn, so the last one wins. When none is
      // flagged, ActiveProfile keeps its previous value, and the cast on the next step needs it to
      // be a LayoutModule.Profile.
      LayoutModule.ProfileCollection pc = iLayout.GetProfiles();

      for (int i = 0; i < pc.Count; i++)
      {
        if ((pc[i] as LayoutModule.Profile).IsDefault)
          Designer.Infrastructure.BusinessCore.ActiveProfile = (pc[i] as LayoutModule.Profile);
      }


      //ziskat/nastavit default jazyk
      bool languageFound = false;
      LayoutModule.ProfileLanguageCollection profLangs = (Designer.Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile).ProfileLanguages;

      // First choice for the default language: the profile language whose ID equals the stored
      // active language ID.
      if (iActiveIDLanguage > 0)
      {
        for (int i = 0; i < profLangs.Count; i++)
          if (profLangs[i].IDLanguage == iActiveIDLanguage)
          {
            Designer.Infrastructure.DefaultLanguage = profLangs[i].Language;
            languageFound = true;

            break;
          }
      }

      // Second choice: the profile language whose ExternalID equals DefaultLanguageID, ignoring
      // case.
      if (!languageFound)
      {
        for (int i = 0; i < profLangs.Count; i++)
          if (string.Compare((profLangs[i].Language as BusinessLayer.ISObjectBase).ISObject.ExternalID, defLang, true) == 0)
          {
            Designer.Infrastructure.DefaultLanguage = profLangs[i].Language;
            languageFound = true;

            break;
          }
      }

      // This branch runs only when nothing matched and the profile has no languages. In every
      // other case the else loop runs, so a profile language flagged IsDefault replaces any match
      // found above. For example, if active ID 2 matches language B but language A is flagged
      // IsDefault, DefaultLanguage ends up as A.
      if (!languageFound && profLangs.Count == 0)
      {//profil nema nastaven zadny jazyk, pouzijeme default

        Designer.Infrastructure.DefaultLanguage = Designer.Infrastructure.BusinessCore.GetDefaultLanguage();
        languageFound = true;

      }
      else
      {

        for (int i = 0; i < profLangs.Count; i++)
          if (profLangs[i].IsDefault)
          {
            Designer.Infrastructure.DefaultLanguage = profLangs[i].Language;
            languageFound = true;

            break;
          }
      }

      // Reached only when the profile has languages, none matched, and none is flagged IsDefault;
      // the first profile language is used.
      if (!languageFound)
        Designer.Infrastructure.DefaultLanguage = profLangs[0].Language;


      //ziskat/nastavit activni jazyk
      languageFound = false;

      // The active language is the profile language with the stored active ID, if present;
      // otherwise it falls back to the default language chosen above. Unlike the default language,
      // this match is not overridden by IsDefault flags.
      if (iActiveIDLanguage > 0)
      {
        for (int i = 0; i < profLangs.Count; i++)
          if (profLangs[i].IDLanguage == iActiveIDLanguage)
          {
            Designer.Infrastructure.ActiveLanguage = profLangs[i].Language;
            languageFound = true;

            break;
          }
      }

      if (!languageFound)
        Designer.Infrastructure.ActiveLanguage = Designer.Infrastructure.DefaultLanguage;
    }

    /// <summary>
    /// Broadcasts ActiveLanguageChanged to the modules, passing the new active language as the
    /// argument.
    /// </summary>
    private void Infrastructure_OnActiveLanguageChanged(object sender, EventArgs e)
    {
      Designer.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "ActiveLanguageChanged",
        Designer.Infrastructure.ActiveLanguage);
    }

    /// <summary>
    /// The module manager adds the module menus first. In debug mode a Debug menu is then appended
    /// at the end of the menu strip, with Profile stop starting disabled.
    /// </summary>
    public void CreateMenuItems()
    {
      Designer.ModuleManager.CreateMenuItems();

      if (_debugMode)
      {

        ToolStripMenuItem debug_menuitem = new ToolStripMenuItem("Debug");
        debug_menuitem.Name = "DebugMenuItem";

        menuStrip.Items.Add(debug_menuitem);

        ToolStripMenuItem profilestart = new ToolStripMenuItem("Profile start", null, profileStartMenuClick);
        profilestart.Name = "ProfileStart";

        debug_menuitem.DropDownItems.Add(profilestart);

        ToolStripMenuItem profilestop = new ToolStripMenuItem("Profile stop", null, profileStopMenuClick);
        profilestop.Name = "ProfileStop";
        profilestop.Enabled = false;

        debug_menuitem.DropDownItems.Add(profilestop);
      }
    }

    private void profileStartMenuClick(object sender, EventArgs args)
    {
    }

    private void profileStopMenuClick(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Finds a Debug submenu item by Name: first the top-level item named DebugMenuItem, then the
    /// drop-down item with the given name. Returns null when either is missing. The foreach casts
    /// expect every item in both collections to be a ToolStripMenuItem.
    /// </summary>
    private ToolStripMenuItem getDebugMenuItem(string name)
    {
      ToolStripMenuItem mi = null;

      ToolStripMenuItem testMI;

      foreach (ToolStripMenuItem item in menuStrip.Items)
      {
        testMI = (ToolStripMenuItem)item;

        if (testMI.Name == "DebugMenuItem")
        {
          mi = testMI;
          break;
        }
      }

      if (mi != null)
      {
        foreach (ToolStripMenuItem item in mi.DropDownItems)
        {
          testMI = (ToolStripMenuItem)item;
          if (testMI.Name == name)
            return testMI;
        }
      }

      return null;
    }

    /// <summary>
    /// Asks the ContentPanel module to build its tree from the tree items the module manager has
    /// collected.
    /// </summary>
    public void CreateTreeItemsInContentPanel()
    {
      Designer.ModuleManager.InvokeModuleMethod("ContentPanel", "CreateTreeItems", Designer.ModuleManager.TreeItems);
    }

    /// <summary>
    /// Toolbar settings are loaded only after the toolbars exist, so the saved settings have
    /// toolbars to apply to.
    /// </summary>
    public void CreateToolBars()
    {
      Designer.ModuleManager.CreateToolBars();
      Designer.ModuleManager.LoadToolBarSettings();
    }

    /// <summary>
    /// Answers a module's request for a host control according to its layout type. DockPanelLeft
    /// gets moduleClientPanel; ModalForm and WindowsForm get this form; the three StatusPanel types
    /// get the matching tool strip panels; any other type gets clientPanel.
    /// </summary>
    private void ModuleManager_OnClientAreaNeeded(object sender, Modules.DesignerModuleLayoutType mi, ref ScrollableControl clientArea)
    {
      switch (mi)
      {
        case Modules.DesignerModuleLayoutType.DockPanelLeft:
          clientArea = moduleClientPanel;
          break;
        case Modules.DesignerModuleLayoutType.ModalForm:
          clientArea = this;
          break;
        case Modules.DesignerModuleLayoutType.StatusPanelLeft:
          clientArea = toolStripContainer.LeftToolStripPanel;
          break;
        case Modules.DesignerModuleLayoutType.StatusPanelRight:
          clientArea = toolStripContainer.RightToolStripPanel;
          break;
        case Modules.DesignerModuleLayoutType.StatusPanelTop:
          clientArea = toolStripContainer.TopToolStripPanel;
          break;
        case Modules.DesignerModuleLayoutType.WindowsForm:
          clientArea = this;
          break;
        default:
          clientArea = clientPanel;
          break;
      }

    }

    /// <summary>
    /// Modules request core actions by method name. Each request is run by a new CoreMethodInvoker,
    /// and the result is returned through the ref parameter.
    /// </summary>
    private void ModuleManager_OnCoreActionArrived(object sender, string methodName, ref object result, params object[] parameters)
    {
      CoreMethodInvoker invoker = new CoreMethodInvoker();
      result = invoker.InvokeMethod(methodName, parameters);
    }

    /// <summary>
    /// Builds the connection string from section Shop.DatabaseLayer.ConnectionString.{index}: the
    /// CS template has %SQLSERVER%, %DATABASENAME%, %UID% and %PWD% replaced with values from the
    /// same section. For example, CS "Data Source=%SQLSERVER%;Initial Catalog=%DATABASENAME%" with
    /// SQLSERVER HOST\INST and DATABASENAME shop gives "Data Source=HOST\INST;Initial
    /// Catalog=shop".
    /// </summary>
    private void UpdateDBEngineConnectionString(int connectionStringID)
    {
      string sectionName = string.Format(@"Shop.DatabaseLayer.ConnectionString.{0}", connectionStringID);

      string connString = Designer.Infrastructure.ConfigManager.ReadValue(sectionName, "CS");

      connString = connString.Replace(string.Format("%{0}%", "SQLSERVER"), Designer.Infrastructure.ConfigManager.ReadValue(sectionName, "SQLSERVER"));
      connString = connString.Replace(string.Format("%{0}%", "DATABASENAME"), Designer.Infrastructure.ConfigManager.ReadValue(sectionName, "DATABASENAME"));
      connString = connString.Replace(string.Format("%{0}%", "UID"), Designer.Infrastructure.ConfigManager.ReadValue(sectionName, "UID"));
      connString = connString.Replace(string.Format("%{0}%", "PWD"), Designer.Infrastructure.ConfigManager.ReadValue(sectionName, "PWD"));

      // Parsing through SqlConnectionStringBuilder normalizes the string and sets the application
      // name the server sees; a template that does not parse throws here.
      System.Data.SqlClient.SqlConnectionStringBuilder csBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connString);
      csBuilder.ApplicationName = "QuaretixInShopManager";
      connString = csBuilder.ConnectionString;

      Designer.Infrastructure.DbEngine.ConnectionString = connString;
      // WarehouseIndex changes together with the connection string. CheckDatabaseServer, the
      // status bar and the change-warehouse menu read it to find the same config section.
      Designer.Infrastructure.WarehouseIndex = connectionStringID;
    }

    /// <summary>
    /// Shows a splash message with the user's display name (the full name when the account has a
    /// contact address, otherwise the user name), then loads the per-account SQL configuration.
    /// AccountID is set before LoadConfig so that this account's values are loaded.
    /// </summary>
    public void LoadConfigFromDatabaseForAccount(int accountID)
    {
      string userID;
      if (Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject != null &&
          Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress != null)
      {
        userID = string.Format("{0} {1}", Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress.FirstName,
          Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress.Surname).Trim();
      }
      else
      {
        userID = Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Username;
      }

      Designer.SetSplashStatusMessage(string.Format(Designer.Infrastructure.LanguageManager.GetString(31), userID));

      Designer.Infrastructure.SQLConfig.AccountID = accountID;
      Designer.Infrastructure.SQLConfig.LoadConfig();
    }

    /// <summary>
    /// Core actions run for modules through ModuleManager_OnCoreActionArrived. Every member works
    /// through the static Designer class, so it needs Designer.frmMain and Designer.ModuleManager
    /// to be set.
    /// </summary>
    public class CoreMethodInvoker : Modules.Actions.ModuleMethodInvoker
    {
      #region Client Tasks

      public void EditGridLayout(GUI.Components.AVDataGrid grid)
      {
        GlobalCoreUtils.EditGridLayout(grid);
      }

      #endregion

      /// <summary>
      /// Suspends layout of the form registered in Designer.frmMain so a module can batch changes;
      /// pair each call with ResumeLayout.
      /// </summary>
      public void SuspendLayout()
      {
        Designer.frmMain.SuspendLayout();
      }

      public void ResumeLayout()
      {
        Designer.frmMain.ResumeLayout();
      }

      public Form GetMainForm()
      {
        return Designer.frmMain;
      }

      public void ActivateModule(Guid moduleID)
      {
        Designer.ModuleManager.ShowModule(moduleID);
      }

      /// <summary>
      /// With a null tree item nothing is shown; use the one-argument overload to show a module
      /// without a selection.
      /// </summary>
      public void ActivateModule(Guid moduleID, Modules.Menu.TreeItemInfo selectedTreeItemInfo)
      {
        if (selectedTreeItemInfo != null)
        {
          Designer.ModuleManager.ShowModule(moduleID, selectedTreeItemInfo);
        }
      }

      public void AddDockPanel(string panelCaption, string description, Image panelImage, string panelID,
        Guid ownerModuleID, Modules.DesignerModuleLayoutType layoutType, System.Windows.Forms.UserControl userControl)
      {
        Designer.ModuleManager.AddDockPanel(panelCaption, description, panelImage, panelID,
          ownerModuleID, layoutType, userControl);
      }

      public void RemoveDockPanel(string panelID)
      {
        Designer.ModuleManager.RemoveDockPanel(panelID);
      }

      /// <summary>
      /// Returns null when the module manager knows no module with this ID.
      /// </summary>
      public Modules.IDesignerModule GetModuleInstance(Guid moduleUniqueID)
      {
        Modules.ModuleInfo mi = Designer.ModuleManager.GetModuleInfo(moduleUniqueID);
        if (mi != null)
          return mi.ModuleInstance;
        else
          return null;
      }

      // const for designer core
      private const long DOCKPANELMENU_MENUITEM_ID = 2147483646;
      /// <summary>
      /// The two values above are parent IDs: a clicked item whose parent is one of them toggles a
      /// dock panel or a toolbar instead of being dispatched by its own ID.
      /// </summary>
      private const long TOOLBARMENU_MENUITEM_ID = 2147483647;

      /// <summary>
      /// Item IDs dispatched by OnMenuItemClick. CreateCoreMenuItems registers items 1109, 1110 and
      /// 30100 with these same numbers, so a change on one side has to be made on the other.
      /// </summary>
      private const long MENUITEM_LOGOUT_ID = 1100;
      private const long MENUITEM_APP_RESTART_ID = 1109;
      private const long MENUITEM_APP_EXIT_ID = 1110;

      private const long MENUITEM_CHANGE_WAREHOURSE_ID = 30100;

      /// <summary>
      /// Handles clicks on core menu items. Toggle items carry their DockPanelInfo or ToolBarInfo
      /// in Tag; the check mark is flipped first, and its new state decides whether the panel or
      /// toolbar is shown or hidden. Other items are matched by MenuItemID. Any exception is logged
      /// instead of reaching the menu.
      /// </summary>
      public void OnMenuItemClick(Modules.Menu.MenuItemInfo menuItemInfo)
      {
        try
        {
          Modules.DockPanelInfo dockPanelInfo;

          if (menuItemInfo.ParentMenuItemID == DOCKPANELMENU_MENUITEM_ID)
          {
            dockPanelInfo = (Modules.DockPanelInfo)menuItemInfo.Tag;

            ((ToolStripMenuItem)menuItemInfo.ToolStripItem).Checked = !((ToolStripMenuItem)menuItemInfo.ToolStripItem).Checked;

            if (((ToolStripMenuItem)menuItemInfo.ToolStripItem).Checked)
              Designer.ModuleManager.ShowDockPanel(dockPanelInfo.PanelID);
            else
              Designer.ModuleManager.HideDockPanel(dockPanelInfo.PanelID);

            return;
          }

          Modules.Menu.ToolBarInfo toolBarInfo;

          if (menuItemInfo.ParentMenuItemID == TOOLBARMENU_MENUITEM_ID)
          {
            toolBarInfo = (Modules.Menu.ToolBarInfo)menuItemInfo.Tag;
            ((ToolStripMenuItem)menuItemInfo.ToolStripItem).Checked = !((ToolStripMenuItem)menuItemInfo.ToolStripItem).Checked;

            if (((ToolStripMenuItem)menuItemInfo.ToolStripItem).Checked)
              Designer.ModuleManager.ShowToolBar(toolBarInfo.ToolBarID);
            else
              Designer.ModuleManager.HideToolBar(toolBarInfo.ToolBarID);

            return;
          }

          switch (menuItemInfo.MenuItemID)
          {
            case MENUITEM_LOGOUT_ID:
              // Logout is private to frmMain; this nested class can call it through
              // Designer.frmMain.
              Designer.frmMain.Logout();
              break;
            case MENUITEM_APP_RESTART_ID:
              // Restart asks for confirmation first. The UI thread exits only when
              // OSSecurity.Restart reports success; otherwise the application keeps running.
              DialogResult userResponse = MessageBox.Show(Designer.Infrastructure.LanguageManager.GetString(3858), Designer.Infrastructure.LanguageManager.GetString(0),
                  MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

              if (userResponse == DialogResult.Yes)
              {
                if (OSSecurity.Restart())
                {
                  
                  Application.ExitThread();
                }
              }
              
              break;
            case MENUITEM_APP_EXIT_ID:

              // Closing raises frmMain_FormClosing, which still applies its confirmation
              // questions.
              Designer.frmMain.Close();
              
              break;
            case MENUITEM_CHANGE_WAREHOURSE_ID:

              // The FormShown handler enables the dialog checkbox on the warehouse selection form.
              Warehouses.WarehouseHelper warehouseHelper = new Warehouses.WarehouseHelper(Designer.Infrastructure);

              warehouseHelper.FormShown += new Warehouses.WarehouseHelper.OnFormShown(wh_FormShown);

              FullWarehouseInfo currFInfo = null;
              
              // The current warehouse is looked up only when the index lies inside the list;
              // otherwise it stays null.
              if (Designer.Infrastructure.WarehouseIndex < warehouseHelper.Warehouses.Count)
              {
                currFInfo = warehouseHelper.Warehouses[Designer.Infrastructure.WarehouseIndex];
              }

              FullWarehouseInfo selectedFInfo;
              
              int selectedWhIndex;

              // A restart is offered when a warehouse was chosen and either there is no current
              // warehouse, the choice differs from it, or its database name does not appear in the
              // live connection string. For example, choosing the already connected warehouse
              // shows nothing. The restart passes the chosen index as /warehouse:N.
              if (warehouseHelper.SelectWarehouse(out selectedFInfo, out selectedWhIndex, false))
                if (currFInfo == null || !currFInfo.Equals(selectedFInfo) || !Designer.Infrastructure.DbEngine.ConnectionString.Contains(currFInfo.DatabaseName))
                  if (GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(1998), Designer.Infrastructure.LanguageManager.GetString(1999),
                      MessageBoxButtons.OKCancel, MessageBoxIcon.Question, Designer.Infrastructure.LanguageManager) == DialogResult.OK)
                  {
                    Designer.Infrastructure.ModuleManager.RestartApplication(string.Format("/warehouse:{0}", selectedWhIndex));
                  }
              
              break;
          }
        }
        catch (Exception exc)
        {
          Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
        }
      }

      private void wh_FormShown(Warehouses.WarehouseSelection frm)
      {
        frm.ShowDialogCheckBoxEnabled = true;
      }
    }

    #region Login related

    public bool ForceUpdate
    {
      get
      {
        return _ForceUpdate;
      }
      set
      {
        _ForceUpdate = value;
      }
    }

    public bool CanSkipExistingObject
    {
      get
      {
        return _canSkipExistingObject;
      }
      set
      {
        _canSkipExistingObject = value;
      }
    }

    /// <summary>
    /// Startup overload: the warehouse selection, if shown, runs with starting set to true.
    /// </summary>
    public bool DoLogin(string uid, string pwd, int warehouseIndex)
    {
      return DoLogin(uid, pwd, warehouseIndex, true);
    }

    /// <summary>
    /// Selects a warehouse, then loops until a login succeeds, the user cancels, or the login
    /// restarts with a new warehouse. warehouseIndex -1 shows the warehouse selection with the
    /// given starting flag, -2 shows it with starting false, a valid index uses that warehouse
    /// directly, and any other value falls back to -1 through the startup overload. Returns true
    /// only after a successful login that also set the user's nest.
    /// </summary>
    public bool DoLogin(string uid, string pwd, int warehouseIndex, bool starting)
    {
      Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(1975));
      
      Cursor.Current = Cursors.Default;

      Warehouses.WarehouseHelper wh = new Warehouses.WarehouseHelper(Designer.Infrastructure);
      warehouseInfo = null;
      
      if (warehouseIndex == -1)
      {
        if (wh.SelectWarehouse(out warehouseInfo, out warehouseIndex, starting))
        {
        }
        else
          return false;
      }
      else if (warehouseIndex == -2)
      {
        if (wh.SelectWarehouse(out warehouseInfo, out warehouseIndex, false))
        {
        }
        else
          return false;
      }
      else
      {
        // Valid indexes run from 0 to Count - 1; for example, index 3 with three warehouses falls
        // back to the selection dialog.
        if (warehouseIndex >= 0 && warehouseIndex <= wh.Warehouses.Count - 1)
        {
          warehouseInfo = wh.Warehouses[warehouseIndex];
        }
        else
          return DoLogin(uid, pwd, -1);
      }

      bool retVal = false;
      bool loginCycle = false;

      // Credentials remembered for the warehouse replace the passed ones, but only when both the
      // login and the password are non-empty.
      if (warehouseInfo.UserLogin != string.Empty && warehouseInfo.UserPassword != string.Empty)
      {
        uid = warehouseInfo.UserLogin;
        pwd = warehouseInfo.UserPassword;
      }

      // If there are still no credentials, the configured automatic login is used when
      // Shop.BusinessLayer.Login/AutomaticLogin is exactly 1.
      if (uid == string.Empty && pwd == string.Empty)
        if (Designer.Infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "AutomaticLogin") == "1")
        {
          uid = Designer.Infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "UID");
          pwd = Designer.Infrastructure.ConfigManager.ReadValue("Shop.BusinessLayer.Login", "PWD");
        }

     

      frmLogin login = new frmLogin();

      try
      {
        login.WarehouseName = warehouseInfo.WarehouseName;
        login.ServerName = warehouseInfo.ServerName;

        while (!loginCycle)
        {
          // pollLogin: 0 means the dialog was cancelled and the loop ends with false; 1 means the
          // credentials came from the dialog; 2 means the known credentials are tried without
          // asking.
          int pollLogin = 0;

          // uid and pwd are cleared at the end of every pass, so only the first pass can use
          // passed, remembered or automatic credentials. For example, remembered credentials that
          // TryLogin rejects with 0 lead to the dialog on the second pass.
          if (uid == string.Empty && pwd == string.Empty)
          {
            if (login.ShowDialog() == DialogResult.OK)
            {
              // Remembered credentials are stored, trimmed, in the warehouse's connection section,
              // and the whole config file is saved at once.
              if (login.RememberLogin)
              {
                warehouseInfo.UserLogin = login.Username;
                warehouseInfo.UserPassword = login.Password;

                string hkey = string.Format(@"Shop.DatabaseLayer.ConnectionString.{0}", warehouseIndex);

                Designer.Infrastructure.ConfigManager.WriteValue(hkey, "BusinessLayerUID", warehouseInfo.UserLogin.Trim(), true);
                Designer.Infrastructure.ConfigManager.WriteValue(hkey, "BusinessLayerPWD", warehouseInfo.UserPassword.Trim(), true);

                string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.ApplicationRoot, @"Config\config.xml");

                Designer.Infrastructure.ConfigManager.SaveConfig(configPath);
              }

              pollLogin = 1;
            }
          }
          else
            pollLogin = 2;

          if (pollLogin != 0)
          {
            short pollCode;

            if (pollLogin == 1)
              pollCode = TryLogin(login.Username, login.Password, warehouseIndex);
            else
              pollCode = TryLogin(uid, pwd, warehouseIndex);

            // TryLogin results: 1 means success; 0 asks again through the dialog on the next pass;
            // 2 restarts DoLogin with the warehouse selection (starting false) and returns its
            // result; any other value ends with false.
            if (pollCode == 1)
            {
              login.SaveLastUsername();

              // On success the last user name is kept for the next dialog and the session's nest
              // is set to the one named Server.
              Designer.Infrastructure.BusinessCore.UserSession.UserNest = Designer.Infrastructure.BusinessCore.GetNest("Server");
              retVal = true;
              loginCycle = true;
            }
            else
            {
              if (pollCode == 0)
              {
                loginCycle = false;
              }
              else
              {
                if (pollCode == 2)
                {
                  retVal = DoLogin(uid, pwd, -1, false);
                  loginCycle = true;
                }
                else
                {
                  loginCycle = true;
                  retVal = false;
                }
              }
            }
          }
          else
            loginCycle = true;

          //cekame na prihlaseni, hesla se vymazou
          pwd = uid = string.Empty;
        }
      }
      finally
      {
        // The dialog is disposed even when TryLogin or the recursive DoLogin throws.
        login.Dispose();
      }

      return retVal;
    }

    /// <summary>
    /// Compares the database with the executing assembly's major, minor and build numbers, and
    /// installs or upgrades the database when needed. Returns 0 to let the login continue and 1 to
    /// stop it; TryLogin turns 1 into 2.
    /// </summary>
    private short CheckVersion(string uid, string pwd, int warehouseIndex)
    {
      Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(1650));

      Version globVers = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;



      DataExchange.InshopInstaller inshopInstaller = new Quaretix.InShop.DataExchange.InshopInstaller(System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.ApplicationRoot, @"Config\config.xml"), warehouseIndex.ToString(), uid, pwd);
      inshopInstaller.CanContinueOnExistingObject = _canSkipExistingObject;

      DataExchange.EnumVersionStatus enumVersionStatus = inshopInstaller.CheckVersion(globVers.Major, globVers.Minor, globVers.Build);

      // ForceUpdate turns an up-to-date result into UNSUCCESSDATA so the data upgrade runs anyway.
      if (enumVersionStatus == DataExchange.EnumVersionStatus.OK && _ForceUpdate)
        enumVersionStatus = DataExchange.EnumVersionStatus.UNSUCCESSDATA;

      switch (enumVersionStatus)
      {
        // A clean database gets a full install, with progress shown on the splash screen. Success
        // returns 0. EInstallDataError offers to save the install protocol from the per-user data
        // folder and then returns 1; any other error is shown and returns 1.
        case DataExchange.EnumVersionStatus.CLEAN:
          inshopInstaller.OnProgressInstall += new DataExchange.InshopInstaller.ProgressInstall(installer_OnProgressInstall);
          try
          {
            inshopInstaller.RunInstall(uid, pwd, globVers.Major, globVers.Minor, globVers.Build);

          }
          catch (DataExchange.EInstallDataError)
          {

            if (System.Windows.Forms.MessageBox.Show(Designer.Infrastructure.LanguageManager.GetString(3521), Designer.Infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
              System.Windows.Forms.SaveFileDialog sfileDialog = new System.Windows.Forms.SaveFileDialog();
              sfileDialog.Filter = "Protokoly|*.xml";

              if (sfileDialog.ShowDialog() == DialogResult.OK)
              {
                //kopirovani protokolu
                string errorpath = System.IO.Path.Combine(Application.LocalUserAppDataPath, "protocol.xml");

                if (System.IO.File.Exists(errorpath))
                {
                  try
                  {
                    System.IO.File.Copy(errorpath, sfileDialog.FileName);
                  }
                  catch (UnauthorizedAccessException accerr)
                  {
                    // When copying the protocol is refused, an administrator only sees the error;
                    // other users may restart the application elevated, in which case this thread
                    // exits.
                    if (OSSecurity.IsAdmin())
                    {
                      System.Windows.Forms.MessageBox.Show(accerr.Message, Designer.Infrastructure.LanguageManager.GetString(3522), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                      DialogResult resRestart = System.Windows.Forms.MessageBox.Show(Designer.Infrastructure.LanguageManager.GetString(3523) + "\n" + accerr.Source + "\n" + accerr.Message, Designer.Infrastructure.LanguageManager.GetString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                      if (resRestart == DialogResult.Yes)
                      {
                        if (OSSecurity.RestartElevated())
                        {
                          Application.ExitThread();
                        }
                      }
                    }
                  }
                }
              }
            }

            return 1;
          }
          catch (Exception exc)
          {
            System.Windows.Forms.MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()),
                  Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Error);

            return 1;
          }

          return 0;
        // An older database is upgraded only after the user agrees; declining or a failed upgrade
        // returns 1.
        case DataExchange.EnumVersionStatus.OLDDB:

          if (GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(2134),
            Designer.Infrastructure.LanguageManager.GetString(2135), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
            Designer.Infrastructure.LanguageManager) == DialogResult.Yes)
          {
            inshopInstaller.OnProgressInstall += new DataExchange.InshopInstaller.ProgressInstall(installer_OnProgressInstall);
            try
            {
              inshopInstaller.Upgrade(uid, pwd, globVers.Major, globVers.Minor, globVers.Build);
            }
            catch (Exception exc)
            {
              System.Windows.Forms.MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()),
                      Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Error);

              return 1;
            }
          }
          else
            return 1;

          return 0;
        case DataExchange.EnumVersionStatus.UNSUCCESSDATA:

          inshopInstaller.OnProgressInstall += new DataExchange.InshopInstaller.ProgressInstall(installer_OnProgressInstall);
          try
          {
            inshopInstaller.UpgradeData(uid, pwd);
          }
          catch (Exception exc)
          {
            System.Windows.Forms.MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()),
                    Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Error);

            return 1;
          }

          return 0;
        // When the application is older than the database, the message is shown and 1 returned, so
        // the login cannot continue.
        case DataExchange.EnumVersionStatus.OLDAPP:

          Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(1654));
          GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(1654),
            Designer.Infrastructure.LanguageManager.GetString(1655), MessageBoxButtons.OK, MessageBoxIcon.Error,
            Designer.Infrastructure.LanguageManager);

          return 1;
        // An up-to-date database always runs SpecialUpgradeDb. The optional SpecialUpgradeData
        // step reports errors but still returns 0, so login continues.
        case DataExchange.EnumVersionStatus.OK:

          inshopInstaller.SpecialUpgradeDb();
          
          if (SpecialUpgradeData)
          {
            inshopInstaller.OnProgressInstall += new DataExchange.InshopInstaller.ProgressInstall(installer_OnProgressInstall);
            try
            {
              inshopInstaller.SpecialUpgradeData(uid, pwd);
            }
            catch (Exception exc)
            {
              System.Windows.Forms.MessageBox.Show(string.Format(Designer.Infrastructure.LanguageManager.GetString(1652), exc.ToString()),
                      Designer.Infrastructure.LanguageManager.GetString(1653), MessageBoxButtons.OK, MessageBoxIcon.Error);

              return 0;
            }
          }
         
          return 0;
        default:

          return 0;
      }
    }


    /// <summary>
    /// Shows progress as an integer percentage: for example, Value 3 of Max 8 gives 300 / 8 = 37,
    /// shown as (37%). A Max of zero or less is skipped, which also avoids dividing by zero.
    /// </summary>
    private void installer_OnProgressInstall(int Value, int Max, string Description)
    {

      if (Max > 0)
        Designer.SetSplashStatusMessage(Description + "  (" + Convert.ToInt32(100 * Value / Max).ToString() + "%)");
    }


    /// <summary>
    /// Runs one login attempt against the given warehouse: builds its connection string, checks the
    /// server, checks the database version, then logs in. Returns 1 on success; 2 when the caller
    /// should go back to the warehouse selection (server unreachable, manager limit exceeded, or
    /// the version step stopped); and 0 when the user may retry, such as after a disabled account,
    /// an unknown account or an unexpected login error.
    /// </summary>
    private short TryLogin(string uid, string pwd, int warehouseIndex)
    {
      //create connection string
      UpdateDBEngineConnectionString(warehouseIndex);

      try
      {
        // kontrola databaze
        CheckDatabaseServer();
      }
      catch (Quaretix.InShop.Misc.Exceptions.EdbExists)
      {
        // EdbExists comes from CheckDatabaseServer after every connection attempt failed; the
        // message includes the configured server name.
        string isqlserver = Designer.Infrastructure.ConfigManager.ReadValue
          (string.Format(@"Shop.DatabaseLayer.ConnectionString.{0}", Designer.Infrastructure.WarehouseIndex),
            "SQLSERVER");

        System.Windows.Forms.MessageBox.Show(string.Format(GetLocalizedString(2138), isqlserver), GetLocalizedString(0),
          MessageBoxButtons.OK, MessageBoxIcon.Error);

        return 2;//vraci zpet do "no service"
      }
      catch (Quaretix.InShop.Misc.Exceptions.ENetVersionNotsupported nExc)
      {
        // ENetVersionNotsupported comes from CheckDatabaseServer when the manager count limit is
        // exceeded; its own message is shown.
        string isqlserver = Designer.Infrastructure.ConfigManager.ReadValue
          (string.Format(@"Shop.DatabaseLayer.ConnectionString.{0}", Designer.Infrastructure.WarehouseIndex),
            "SQLSERVER");

        System.Windows.Forms.MessageBox.Show(nExc.Message, GetLocalizedString(0),
          MessageBoxButtons.OK, MessageBoxIcon.Error);

        return 2;//vraci zpet do "no service"
      }


      if (CheckVersion(uid, pwd, warehouseIndex) != 0)
      {
        return 2;
      }
      else
      {
        //prihlasovani databaze
        short retVal = 0;

        Designer.SetSplashStatusMessage(Designer.Infrastructure.LanguageManager.GetString(23));

        Cursor.Current = Cursors.WaitCursor;
        try
        {
          try
          {
            // A successful login stores the session in the infrastructure; InitializeComponents
            // and DisposeAllModules later read its account ID.
            Designer.Infrastructure.Session = Designer.Infrastructure.BusinessCore.Login(uid, pwd);
            retVal = 1;

          }
          catch (Quaretix.InShop.Misc.Exceptions.EInvalidPassword)
          {
            GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25),
                Designer.Infrastructure.LanguageManager.GetString(24),
                MessageBoxButtons.OK, MessageBoxIcon.Error, Designer.Infrastructure.LanguageManager);

            // After a wrong password the user gets another dialog. AskForLogin calls TryLogin
            // again, so the server and version checks repeat for each try.
            if (AskForLogin(warehouseIndex, uid, false))
              retVal = 1;
            else
              retVal = 2;

          }
          catch (Quaretix.InShop.Misc.Exceptions.EDisabledAccount)
          {
            GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25),
                        String.Format(Designer.Infrastructure.LanguageManager.GetString(26), uid),
                        MessageBoxButtons.OK, MessageBoxIcon.Error, Designer.Infrastructure.LanguageManager);
          }
          catch (Quaretix.InShop.Misc.Exceptions.EAccountNotFound)
          {
            GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25),
                String.Format(Designer.Infrastructure.LanguageManager.GetString(27), uid),
                MessageBoxButtons.OK, MessageBoxIcon.Error, Designer.Infrastructure.LanguageManager);
          }
          catch (Quaretix.InShop.Misc.Exceptions.EUserAlreadyLogin)
          {
            // An account that is already logged in counts as a success.
            retVal = 1;
          }
          catch (Exception exc)
          {
            string str = string.Format(Designer.Infrastructure.LanguageManager.GetString(28), exc.ToString());

            GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(25),
                    str,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, Designer.Infrastructure.LanguageManager);
          }
        }
        finally
        {
          // The wait cursor is reset even when a login handler throws.
          Cursor.Current = Cursors.Default;
        }

        return retVal;
      }
    }

    /// <summary>
    /// Prompts the user to provide alternate user-name and password.
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="warehouseIndex"></param>
    private bool AskForLogin(int warehouseIndex, string userName, bool starting)
    {
      bool cancel = false;

      frmLogin login = new frmLogin();

      if (warehouseInfo != null)
      {
        try
        {
          login.WarehouseName = warehouseInfo.WarehouseName;
          login.ServerName = warehouseInfo.ServerName;
          while (!cancel)
          {
            if (login.ShowDialog() == DialogResult.OK)
            {
              if (login.RememberLogin)
              {

                warehouseInfo.UserLogin = login.Username;
                warehouseInfo.UserPassword = login.Password;

                string hkey = string.Format(@"Shop.DatabaseLayer.ConnectionString.{0}", warehouseIndex);

                Designer.Infrastructure.ConfigManager.WriteValue(hkey, "BusinessLayerUID", warehouseInfo.UserLogin.Trim(), true);
                Designer.Infrastructure.ConfigManager.WriteValue(hkey, "BusinessLayerPWD", warehouseInfo.UserPassword.Trim(), true);

                string configPath = System.IO.Path.Combine(Designer.Infrastructure.DesignerPaths.ApplicationRoot, @"Config\config.xml");

                Designer.Infrastructure.ConfigManager.SaveConfig(configPath);

              }



              // TryLogin 0 or 2 shows the dialog again; 1 returns true after saving the last user
              // name and setting the user nest; -1 or any other value ends the loop.
              switch (TryLogin(login.Username, login.Password, warehouseIndex))
              {
                case -1:
                  cancel = true;
                  break;
                case 0:
                  cancel = false;
                  break;
                case 1:
                  login.SaveLastUsername();

                  Designer.Infrastructure.BusinessCore.UserSession.UserNest = Designer.Infrastructure.BusinessCore.GetNest("Server");

                  return true;
                case 2:
                  cancel = false;
                  break;
                default:
                  cancel = true;
                  break;
              }
            }
            else
            {
              cancel = true;
            }
          }
        }
        catch (Exception exc)
        {
          Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
        }
        finally
        {
          login.Dispose();
        }
      }

      return false;
    }

    #endregion

    /// <summary>
    /// Loads the modules from the directory set in CreateInfrastructure; progress is reported
    /// through ModuleManager_OnModuleLoading.
    /// </summary>
    public void LoadModules()
    {
      Designer.ModuleManager.LoadModules();
    }

    /// <summary>
    /// Splash text from language string 30, formatted with the module number, the total count and
    /// the file name without its folder.
    /// </summary>
    private void ModuleManager_OnModuleLoading(object sender, Modules.ModuleLoadEventArgs e)
    {
      Designer.SetSplashStatusMessage(string.Format(Designer.Infrastructure.LanguageManager.GetString(30),
        e.ModuleNo, e.TotalCount, System.IO.Path.GetFileName(e.ModuleFileName)));
    }

    /// <summary>
    /// Sends the StatusBar module the user's display name, the shop name of the current warehouse
    /// section and a warehouse label. The label is SQLSERVER\DATABASENAME followed by the server
    /// edition and product version in parentheses; for example, HOST and shop give HOST\shop
    /// (Edition - Version).
    /// </summary>
    private void UpdateUserNameAndShopNameInStatusBar()
    {
      if (Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject != null &&
          Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress != null)
      {
        Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelUserName",
            string.Format("{0} {1}", Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress.FirstName,
            Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress.Surname).Trim());
      }
      else
      {
        Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelUserName",
            Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Username);
      }

      Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelShopName",
        Designer.Infrastructure.ConfigManager.ReadValue(string.Format(@"Shop.DatabaseLayer.ConnectionString.{0}",
        Designer.Infrastructure.WarehouseIndex), "ShopName"));

      //vezmu verze SQL serveru
      string sqlSrvVersion = Convert.ToString(Designer.Infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.Text,
        "SELECT CONVERT(varchar(50), SERVERPROPERTY('Edition')) + ' - ' + CONVERT(varchar(50), SERVERPROPERTY('ProductVersion'))"));

      string warhouseShowName =
        Designer.Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.ConnectionString." + Designer.Infrastructure.WarehouseIndex.ToString(),
        "SQLSERVER") + "\\" + Designer.Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.ConnectionString." + Designer.Infrastructure.WarehouseIndex.ToString(),
        "DATABASENAME") + " (" + sqlSrvVersion + ")";

      Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelWarehouse", warhouseShowName);
    }

    /// <summary>
    /// Makes sure the warehouse's SQL server answers before login. The server name is split at the
    /// backslash into machine and instance. The machine is pinged unless it is (local), and the
    /// Windows service is checked when the ping fails or an instance is named. The connection is
    /// then tried up to 10 times, one second apart, and a successful try also checks the manager
    /// count limit.
    /// </summary>
    public void CheckDatabaseServer()
    {
      Designer.SetSplashStatusMessage(GetLocalizedString(2));

      string sqlserver = Designer.Infrastructure.ConfigManager.ReadValue
        (string.Format(@"Shop.DatabaseLayer.ConnectionString.{0}", Designer.Infrastructure.WarehouseIndex),
          "SQLSERVER");

      bool ping_res = false;
      string server_only = null;
      int timeout = -1;

      if (sqlserver.IndexOf(@"\") > -1)
        server_only = sqlserver.Split('\\')[0];
      else
        server_only = sqlserver;

      // For HOST\INST the ping goes to HOST; the service check below runs regardless, because an
      // instance is named.
      if (string.Compare(server_only, "(local)", true) != 0)
        ping_res = Quaretix.Utils.Ping.DoPing(server_only, ref timeout);
      else
        ping_res = true;

      if (!ping_res || sqlserver.IndexOf(@"\") > -1)
      {
        // Exceptions raised in this block, including those thrown below for a missing, stopped or
        // failing service, end in the empty catch, so the connection attempts that follow still
        // run.
        try
        {
          Quaretix.Utils.SQLServerServiceManager svcManager = new Quaretix.Utils.SQLServerServiceManager();

          if (sqlserver.IndexOf(@"\") > -1)
          {
            svcManager.MachineName = sqlserver.Split('\\')[0];
            svcManager.InstanceName = sqlserver.Split('\\')[1];
          }
          else
            svcManager.MachineName = sqlserver;

          Quaretix.Utils.ServiceStatus serviceStatus;
          serviceStatus = svcManager.GetServiceStatus();

          if (serviceStatus == Quaretix.Utils.ServiceStatus.StatusNotFound)
          {
            throw new Exception(string.Format(GetLocalizedString(3), sqlserver));
          }
          else if (serviceStatus == Quaretix.Utils.ServiceStatus.Stopped)
          {
            // A stopped service is started only when Shop.DatabaseLayer.Config/Autostart is 1,
            // followed by a five-second pause before connecting.
            if (Designer.Infrastructure.ConfigManager.ReadValue("Shop.DatabaseLayer.Config", "Autostart") == "1")
            {
              Designer.SetSplashStatusMessage(string.Format(GetLocalizedString(6), sqlserver));

              if (!svcManager.StartService())
              {
                throw new Exception(string.Format(GetLocalizedString(7), sqlserver));
              }
              else
                System.Threading.Thread.Sleep(5000);
            }
            else
            {
              throw new Exception(string.Format(GetLocalizedString(4), sqlserver));
            }
          }
          else if (serviceStatus != Quaretix.Utils.ServiceStatus.Running)
          {
            throw new Exception(string.Format(GetLocalizedString(5), sqlserver));
          }
        }
        catch
        { }
      }

      Designer.SetSplashStatusMessage(string.Format(GetLocalizedString(8), sqlserver));

      string connError = string.Empty;
      // Ten attempts with 1000 ms pauses give about ten seconds of retries; for example, a server
      // that accepts on the third try costs two seconds of waiting.
      int failcount = 10;
      bool checkconnection = false;

      while (!checkconnection && failcount > 0)
      {
        checkconnection = Designer.Infrastructure.DbEngine.CheckConnectionString(Designer.Infrastructure.DbEngine.ConnectionString, out connError);
        if (!checkconnection)
        {
          System.Threading.Thread.Sleep(1000);
          failcount--;
        }

        //Prihlasenim je kontrolovano i omezeni pro maxautorizovany pocet manageru
        if (checkconnection)
        {
          // The manager count check runs right after a successful connection; a false result
          // throws ENetVersionNotsupported with language string 2136, which TryLogin answers with
          // 2.
          if (!CheckRestrictionCurrentManagerCount())
          {
            throw new Misc.Exceptions.ENetVersionNotsupported(GetLocalizedString(2136));
          }
        }

      }

      // After ten failed tries EdbExists is thrown, which TryLogin answers with 2.
      if (!checkconnection)
      {
        throw new Misc.Exceptions.EdbExists();
      }
    }

    /// <summary>
    /// Returns false when a non-demo installation has more connected stations than its
    /// currentmanager_count restriction allows. For example, an enabled value of 3 gives false with
    /// 4 stations connected and true with 3. The key is compared in lower case. An exception is
    /// logged and leaves the result true.
    /// </summary>
    private bool CheckRestrictionCurrentManagerCount()
    {
      bool retVal = true;

      try
      {
        Codebooks.MSRestrictions.Instance.Infrastructure = Designer.Infrastructure;

        Global.RestrictionsInfo rinfo = Quaretix.InShop.Global.RestrictionChecker.CheckRestrictions(Designer.Infrastructure.DbEngine);

        if (!Codebooks.MSRestrictions.Instance.IsDemo)
          if (rinfo.AllRestrictions != null && rinfo.AllRestrictions.Count > 0)
          {
            foreach (Global.RestrictionChecker.RestrictionValidityInfo rvi in rinfo.AllRestrictions)
            {
              if (rvi.Key.ToLower() == "currentmanager_count")
              {
                DataExchange.CheckConnection cc = new DataExchange.CheckConnection(Designer.Infrastructure.DbEngine);

                int val = cc.GetConnectStationCount();

                if ((int)rvi.EnabledValue < val)
                {
                  retVal = false;
                }
              }
            }
          }

      }
      catch (Exception exc)
      {
        Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
      }

      return retVal;
    }

    public void LoadLanguages()
    {
      Designer.SetSplashStatusMessage("Zjišťuji dostupné jazykové mutace...");
      Designer.Infrastructure.LanguageManager.LoadLanguages();
    }

    /// <summary>
    /// Selects the language whose code is in Shop.Application/Language; if selection fails, it
    /// throws with a fixed Czech message that stops startup.
    /// </summary>
    public bool LoadLanguage()
    {
      Designer.SetSplashStatusMessage("Načítám jazykovou mutaci...");

      string langID = Designer.Infrastructure.ConfigManager.ReadValue("Shop.Application", "Language");

      if (Designer.Infrastructure.LanguageManager.SelectLanguage(langID))
        return true;
      else
        throw new Exception(string.Format("Nelze načíst jazykovou mutaci označenou kódem '{0}'. Aplikace dále nemůže pokračovat.", langID));
    }

    public string GetLocalizedString(int stringID)
    {
      return Designer.Infrastructure.LanguageManager.GetString(stringID);
    }

    /// <summary>
    /// Builds the visible interface after login and module loading: theme and title, form
    /// registration and placement, permanent modules, core and module menus, the content tree,
    /// toolbars and the status bar. Logout calls it again after a new login, once DisposeAllModules
    /// has removed the previous menus, toolbars and tree items.
    /// </summary>
    public void CreateUI()
    {
      GUI.Components.ThemeColorManager.ThemeForm(this);

      this.Text = Designer.Infrastructure.LanguageManager.GetString(0);

      Designer.SetSplashStatusMessage(GetLocalizedString(1));

      InitializeComponents();


      Designer.ModuleManager.CreatePermanentModules();

      CreateCoreMenuItems();

      CreateMenuItems();

      CreateTreeItemsInContentPanel();

      CreateToolBars();

      UpdateUserNameAndShopNameInStatusBar();
    }

    public bool SpecialUpgradeData
    {
      get
      {
        return _SpecialUpgradeData;
      }
      set
      {
        _SpecialUpgradeData = value;
      }
    }

    /// <summary>
    /// Fades out splash screen
    /// </summary>
    private void frmMain_Shown(object sender, EventArgs e)
    {
      Designer.FadeOutSplash();
    }

    /// <summary>
    /// Confirms and performs shutdown. The confirmation dialog appears unless the per-machine,
    /// per-user flag in SQLConfig is false. When other forms are open, their titles are listed and
    /// only Yes continues. On the way out the window position is saved and the modules are torn
    /// down. Any exception is logged, and because Cancel is not set, the form still closes.
    /// </summary>
    private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      try
      {
        bool closeApp = true;

        bool askBeforeClose = true;

        string askValueName = string.Format(ASK_BEFORE_CLOSED_KEY, System.Environment.MachineName, System.Environment.UserName);

        if (Designer.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, askValueName))
          askBeforeClose = Designer.Infrastructure.SQLConfig.ReadBoolean(CONFIG_SECTION_NAME, askValueName);

        if (askBeforeClose)
        {
          GUI.Dialogs.HTMLDialog exitDialog = new Quaretix.InShop.Designer.GUI.Dialogs.HTMLDialog(30, DialogResult.No);
          exitDialog.OnIconDraw += new GUI.Dialogs.HTMLDialog.IconDraw(exitDialog_OnIconDraw);

          closeApp = exitDialog.Show(Designer.Infrastructure.LanguageManager.GetString(63), Designer.Infrastructure.LanguageManager.GetString(64),
                  MessageBoxButtons.YesNo) == DialogResult.Yes;

          exitDialog.Dispose();
        }

        if (closeApp)
        {
          // OpenForms includes this form, so the list appears only when at least one other form is
          // open; titles are joined with <br> for the HTML dialog.
          if (Application.OpenForms.Count > 1)
          {
            System.Text.StringBuilder ofsb = new System.Text.StringBuilder();

            foreach (Form ofrm in Application.OpenForms)
            {
              ofsb.Append(ofrm.Text);
              ofsb.Append("<br>");
            }

            DialogResult dr = GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(0),
              string.Format(Designer.Infrastructure.LanguageManager.GetString(3723), ofsb.ToString()),
                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (dr != DialogResult.Yes)
            {
              e.Cancel = true;
              return;
            }
          }

          // The position is saved before DisposeAllModules, which ends by logging out of the
          // business layer.
          SaveLastPosition();

          e.Cancel = false;

          DisposeAllModules();
        }
        else
        {
          e.Cancel = true;
          return;
        }
      }
      catch (Exception exc)
      {
        Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
      }
    }

    private void exitDialog_OnIconDraw(object sender, Quaretix.InShop.Designer.GUI.Dialogs.OnIconDrawArguments e)
    {
      e.Icon = Properties.Resources.shutdown32;
    }

    /// <summary>
    /// Stores Left and Top as separate values under the per-machine, per-user keys; frmMain_Load
    /// reads them back as Int64 and casts them to int.
    /// </summary>
    private void SaveLastPosition()
    {
      try
      {
        Designer.Infrastructure.SQLConfig.WriteValue(frmMain.CONFIG_SECTION_NAME,
            string.Format(LEFT_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName), this.Left);

        Designer.Infrastructure.SQLConfig.WriteValue(frmMain.CONFIG_SECTION_NAME,
          string.Format(TOP_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName), this.Top);
      }
      catch (Exception exc)
      {
        Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
      }
    }

    /// <summary>
    /// Tears down the module UI in a fixed order. It posts the closing message to the status bar
    /// while it still exists, saves the form placement for the session's account and the module
    /// settings, removes menu items, dock panels, toolbars and tree items, disposes the module
    /// instances, and finally logs out of the business layer, ignoring any logout error.
    /// </summary>
    private void DisposeAllModules()
    {
      Designer.ModuleManager.InvokeModuleMethod("StatusBar", "UpdateStatusLabelInfo",
        Designer.Infrastructure.LanguageManager.GetString(32));

      Designer.Infrastructure.FormPlacementManager.SaveFormPlacement(this,
        Designer.Infrastructure.Session.UserAccount.IDAccount);

      Designer.ModuleManager.SaveSettings();

      Designer.ModuleManager.RemoveMenuItems();
      Designer.ModuleManager.RemoveDockPanels();
      Designer.ModuleManager.RemoveToolBars();
      Designer.ModuleManager.RemoveTreeItems();
      Designer.ModuleManager.DisposeModuleInstances();

      try
      {
        Designer.Infrastructure.BusinessCore.LogOut();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Registers the core menu with the module manager: top-level item 100 with children 1109
    /// (restart, Alt+F3) and 1110 (exit, Alt+F4), and top-level item 30000 with child 30100 (change
    /// warehouse). In each MenuItemInfo, the first number is the ID that OnMenuItemClick switches
    /// on, and the second is the parent ID, -1 for the top-level items. Captions come from language
    /// strings.
    /// </summary>
    private void CreateCoreMenuItems()
    {
      Designer.ModuleManager.AddMenuItem(new Modules.Menu.MenuItemInfo(Designer.ModuleUniqueID,
          100, -1, 1, new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(60)), Modules.Menu.MenuItemVisibility.Permanent));

      string userID;
      if (Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject != null &&
          Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress != null)
      {
        userID = string.Format("{0} {1}", Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress.FirstName,
          Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Subject.ContactAddress.Surname).Trim();
      }
      else
      {
        userID = Designer.Infrastructure.BusinessCore.UserSession.UserAccount.Username;
      }

      ToolStripMenuItem switchUser = new ToolStripMenuItem(
                Designer.Infrastructure.LanguageManager.GetString(75));
      switchUser.Image = Quaretix.InShop.Designer.Properties.Resources.refresh_01;
      switchUser.ShortcutKeys = Keys.Alt | Keys.F3;

      Designer.ModuleManager.AddMenuItem(new Modules.Menu.MenuItemInfo(Designer.ModuleUniqueID,
              1109, 100, 109, switchUser, Modules.Menu.MenuItemVisibility.Permanent));

      ToolStripMenuItem quitItem = new ToolStripMenuItem(
              Designer.Infrastructure.LanguageManager.GetString(62));
      quitItem.Image = Quaretix.InShop.Designer.Properties.Resources.exit;
      quitItem.ShortcutKeys = Keys.Alt | Keys.F4;

      Designer.ModuleManager.AddMenuItem(new Modules.Menu.MenuItemInfo(Designer.ModuleUniqueID,
        1110, 100, 110, quitItem, Modules.Menu.MenuItemVisibility.Permanent));



      Designer.ModuleManager.AddMenuItem(new Modules.Menu.MenuItemInfo(Designer.ModuleUniqueID,
               30000, -1, 5000, new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(1822)), Modules.Menu.MenuItemVisibility.Permanent));
      
      ToolStripMenuItem islink = new ToolStripMenuItem(Designer.Infrastructure.LanguageManager.GetString(1997));
      islink.Image = Quaretix.InShop.Designer.Properties.Resources.shop;

      Designer.ModuleManager.AddMenuItem(new Modules.Menu.MenuItemInfo(Designer.ModuleUniqueID,
               30100, 30000, 0, islink, Modules.Menu.MenuItemVisibility.Permanent));


    }

    /// <summary>
    /// Ends the session and logs in again without restarting: the modules are disposed, the form is
    /// hidden, and DoLogin shows the warehouse selection. On success, the new account's
    /// configuration, modules and UI are reloaded and the form is shown again. On failure the form
    /// is closed, which runs frmMain_FormClosing.
    /// </summary>
    private void Logout()
    {
      
        DisposeAllModules();

        this.Hide();

        if (DoLogin(string.Empty, string.Empty, -1))
        {
          Cursor.Current = Cursors.WaitCursor;

          try
          {
            LoadConfigFromDatabaseForAccount(Designer.Infrastructure.BusinessCore.UserSession.IDAccount);

            LoadModules();

            CreateUI();

            this.Show();
          }
          finally
          {
            Cursor.Current = Cursors.Default;
          }
        }
        else
          this.Close();
    }

    /// <summary>
    /// Activating the central panel clears the dock panels' focus flags and then hides the dock
    /// panels that are not focused.
    /// </summary>
    private void moduleClientPanel_OnPanelActivated(object sender, EventArgs e)
    {
      Designer.ModuleManager.ClearFocusedFlagOnDockPanels();
      Designer.ModuleManager.HideUnFocusedDockPanels();
    }

    /// <summary>
    /// Fills the panel with a vertical white-to-ButtonFace gradient, outlines it in the theme's
    /// form gradient color, and draws the logo centered. For example, a panel 926 wide and an image
    /// 200 wide give x = (926 - 200) / 2 = 363. The rectangle is one pixel smaller than the panel
    /// so the right and bottom border lines stay visible.
    /// </summary>
    private void moduleClientPanel_Paint(object sender, PaintEventArgs e)
    {
      ColorElementData ced = ThemeColorManager.GetColorElementData(ColorElement.FormGradientBackground);

      Rectangle rect = new Rectangle(0, 0, moduleClientPanel.Width - 1, moduleClientPanel.Height - 1);

      e.Graphics.FillRectangle(new LinearGradientBrush(rect, Color.White, SystemColors.ButtonFace, (float)90, false), rect);
      e.Graphics.DrawRectangle(new Pen((ced.FirstColor)), rect);

      System.Drawing.Image im;
      im = Properties.Resources.inshop4_logo_BW;

      try
      {
        e.Graphics.DrawImage(im, (moduleClientPanel.Width - im.Width) / 2, (moduleClientPanel.Height - im.Height) / 2);
      }
      finally
      {
        // The image taken from resources is disposed after every paint.
        im.Dispose();
      }
    }

    private void clientPanel_Paint(object sender, PaintEventArgs e)
    {
      DoPaintBackgroundGradient(sender, e);
    }

    private void menuStrip_Paint(object sender, PaintEventArgs e)
    {
      DoPaintBackgroundGradient(sender, e);
    }

    private void toolStripContainer_ContentPanel_Paint(object sender, PaintEventArgs e)
    {
      DoPaintBackgroundGradient(sender, e);
    }

    /// <summary>
    /// Picks the default currency in priority order. First, a currency already flagged IsRoot.
    /// Next, the one whose code matches Shop.Application/DefaultCurrency from the global settings,
    /// ignoring case, which is then flagged root and saved. Otherwise, a new currency is created
    /// when none exist, or else the first currency is flagged root. Creating a currency uses
    /// DefaultLanguage, so SetActiveLanguage has to run first.
    /// </summary>
    public void SetDefaultCurrency()
    {
      // Zkus nastavit měnu podle parametru

      BusinessLayer.CurrencyCollection curs = Designer.Infrastructure.BusinessCore.GetCurrencies();
      bool found = false;

      // Some currency flags as root?

      for (int i = 0; i < curs.Count; i++)
        if (curs[i].IsRoot)
        {
          Designer.Infrastructure.DefaultCurrency = curs[i];
          found = true;

          break;
        }

      if (found)
        return;

      string defaultCurrCode = Designer.Infrastructure.GlobalAppSettings.ReadValue("Shop.Application", "DefaultCurrency").ToLower();

      for (int i = 0; i < curs.Count; i++)
        if (curs[i].Code.ToLower().CompareTo(defaultCurrCode) == 0)
        {
          // PrepareForUpdate comes before the change and Save(false) persists it; the
          // first-currency fallback below follows the same sequence.
          curs[i].PrepareForUpdate();
          curs[i].IsRoot = true;

          curs[i].Save(false);

          Designer.Infrastructure.DefaultCurrency = curs[i];
          found = true;

          break;
        }

      if (found)
        return;

      if (curs.Count == 0)
      {
        // Vytvoř měnu

        BusinessLayer.Currency c = Designer.Infrastructure.BusinessCore.CreateCurrency();

        // The new currency's code, text ID and symbol come from language strings 327 to 329, and
        // its name is added for DefaultLanguage.
        c.Code = Designer.Infrastructure.LanguageManager.GetString(327);
        c.ISObject.TextID = Designer.Infrastructure.LanguageManager.GetString(328);

        c.Symbol = Designer.Infrastructure.LanguageManager.GetString(329);

        c.IsRoot = true;

        //moneynames

        BusinessLayer.LanguageAttrs la = (BusinessLayer.LanguageAttrs)c.LanguageDependant.AddNewLanguageAttrs(Designer.Infrastructure.DefaultLanguage);
        la.Name = Designer.Infrastructure.LanguageManager.GetString(328);

        c.Save();

        Designer.Infrastructure.DefaultCurrency = c;
      }
      else
      {
        curs[0].PrepareForUpdate();
        curs[0].IsRoot = true;

        curs[0].Save(false);

        Designer.Infrastructure.DefaultCurrency = curs[0];
      }
    }

    private void moduleClientPanel_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
    {
    }

    /// <summary>
    /// Double-buffered panel that raises OnPanelActivated when its window procedure receives
    /// message 33, before the base class handles the message; the event arguments are null.
    /// </summary>
    public class ModuleClientPanel : DoubleBufferedPanel
    {
      public event EventHandler OnPanelActivated;
      protected override void WndProc(ref Message m)
      {
        if (m.Msg == 33)
        {
          if (this.OnPanelActivated != null)
            this.OnPanelActivated(this, null);
        }

        base.WndProc(ref m);
      }
    }

    private void frmMain_Activated(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Restores the Left and Top values saved by SaveLastPosition for this machine and user. Each
    /// value is checked separately and the Top check runs last, so StartPosition ends as Manual
    /// only when a Top value exists; without one the form is centered even if Left was restored.
    /// Errors are logged and the form opens with whatever position has been set.
    /// </summary>
    private void frmMain_Load(object sender, EventArgs e)
    {
      try
      {
        if (Designer.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, string.Format(LEFT_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName)))
        {
          this.StartPosition = FormStartPosition.Manual;
          long o = Designer.Infrastructure.SQLConfig.ReadInt64(frmMain.CONFIG_SECTION_NAME,
          string.Format(LEFT_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName));

          this.Left = (int)o;
        }
        else
          this.StartPosition = FormStartPosition.CenterScreen;

        if (Designer.Infrastructure.SQLConfig.ValueExists(CONFIG_SECTION_NAME, string.Format(TOP_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName)))
        {
          this.StartPosition = FormStartPosition.Manual;

          long o = Designer.Infrastructure.SQLConfig.ReadInt64(frmMain.CONFIG_SECTION_NAME,
          string.Format(TOP_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName));

          this.Top = (int)o;
        }
        else
          this.StartPosition = FormStartPosition.CenterScreen;
      }
      catch (Exception exc)
      {
        Codebooks.ProtocolSender.Instance.LogException(exc, Designer.Infrastructure);
      }
    }

    /// <summary>
    /// Only an ABORT finish state shows the dialog; the Czech text wraps the description from the
    /// event arguments.
    /// </summary>
    private void mainExchanger_OnFinishAction(DataExchange.MainExchanger.FinishActionArgs args)
    {
      if (args.FinishState == DataExchange.EnumFinishState.ABORT)
      {
        System.Text.StringBuilder sbuilder = new StringBuilder();

        sbuilder.AppendLine("Z následujících důvodů bude před jakoukoliv datovou výměnou vyžadováno stažení dat.");
        sbuilder.AppendLine(args.Description);
        sbuilder.AppendLine("");
        sbuilder.AppendLine("Důrazně doporučujeme stáhnout data okamžitě. Vyhnete se tak případným ztrátám lokálních úprav.");
        sbuilder.AppendLine("");
        sbuilder.AppendLine("Chcete data stáhnout ihned?.");

        if (GUI.Dialogs.StandardHTMLDialog.Show(Designer.Infrastructure.LanguageManager.GetString(0),
            sbuilder.ToString(), MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
        }

      }
    }

    /// <summary>
    /// KeyPreview is on, so this handler sees keys before child controls. Ctrl+F6 without Shift
    /// toggles the docked panels and marks the key as handled.
    /// </summary>
    private void frmMain_KeyDown(object sender, KeyEventArgs e)
    {
      

      if (e.Control && e.KeyCode == Keys.F6 && !e.Shift)
      {
        Designer.Infrastructure.ModuleManager.ToggleDockedPanels();

        e.Handled = true;
      }
    }
  }
}
