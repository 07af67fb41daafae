/*
 * Builds the product editor's GUI and wires its change notifications. The constructor runs inside
 * an event lock: it fixes the tab order, creates the own-fields panel, the language toolbar and
 * the category tree, and pre-creates the property setting controls before the integrator appends
 * its tabs. Reordering parameters, editing a property control or changing the price table all end
 * in DataChanged, and the parameter reorders also rebind the matching grid. The lock is a nesting
 * counter, so every lockEvents needs a matching unlockEvents. A "wysiwig" flag is read from and
 * written to the SQL config, and CurrentWindowText builds the window caption.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Filters;

using System.Linq;
using System.ComponentModel;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.Modules.PropertiesSettings;
using Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings;
using Quaretix.InShop.Designer.SQLFS;

#endregion

namespace Quaretix.InShop.Designer.Modules
{
  /// <summary>
  /// Editace zakladnich parametru produktu
  /// </summary>
  public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor,
    IMasterEditControl, IChangesListener
  {

    // Zablokovani reakci na eventy behem nacitani dat a sestavovani GUI
    private void lockEvents()
    {
      // Counts nesting depth rather than setting a flag, so nested lock/unlock pairs work: after
      // two locks, events stay blocked until the second unlock.
      _eventsLock++;
    }

    // Odblokovani reakci na eventy
    private void unlockEvents() {
      // The guard keeps the counter from going below zero, so an unmatched extra unlock is ignored
      // and the next lockEvents still blocks events.
      if (_eventsLock > 0) _eventsLock--;
    }

    // Vraci true, pokud jsou eventy blokovany
    private bool eventsDisabled {
      get
      {
        // True while at least one lockEvents call has no matching unlockEvents yet.
        return _eventsLock > 0;
      } 
    }

    private System.ComponentModel.IContainer components = null;

    private int _eventsLock = 0;

    private int _directPriceFieldsLock = 0;


    #region member variables

    // Udalost volana pri zmene dat - interni pro IMasterEditControl interface
    public event EventHandler OnItemChanged
    {
      // Subscriptions go to the private itemChanged delegate field, which the class raises itself.
      add { itemChanged += value; }
      remove { itemChanged -= value; }
    }

    internal bool PictureRead = false;

    public Quaretix.InShop.Designer.SQLFS.SQLFileSystem SqlFileSystem
    {
      get { return sqlFileSystem; }
    }

    bool dataChanged = false;

    bool disableAssemblyEvents = false;
    bool disableCategoryCheckEvent = false;
    bool firstLoad = true;

    private bool[] guiStates = new bool[12];

    // indikace pritomnosti komponent v GUI
    private bool guiComponentsInitialized = false;

    // ceny tabulky
    private ProductExtraPay prodExtraPay = null;
    private bool onlyRefreshPrice = false;

    // cizi reference
    private Quaretix.InShop.Designer.UrlReferences.OtherUrlReferences urlControl = null;

    // produktove atributy
    System.Collections.Generic.List<int> ParameterIndexes = new List<int>();
// ReSharper disable FieldCanBeMadeReadOnly.Local
    System.Collections.Generic.List<int> SelParameterIndexes = new List<int>();
// ReSharper restore FieldCanBeMadeReadOnly.Local

    #endregion

    #region Pod/CS mod zaslane zdroje

    // Zrojova razina
    public Quaretix.InShop.BusinessLayer.Level SourceLevel
    {
      get { return sourceLevel; }
      set { sourceLevel = value; }
    }

    #endregion

    private bool GetWysiwigDesignMode()
    {
      // The key is checked first so that a missing value yields the default true, not whatever
      // ReadBoolean returns for an absent key.
      if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig"))
        return InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig");
      return true;
    }

    private void SetWysiwigDesignMode(bool value)
    {
      // ApplyChanges right after the write stores the value at once rather than leaving it
      // pending.
      InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig", value);
      InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
    }
    
    #region Propojeni na zavazne tridy - OtherUrlReferences, ModulesIntegrator, ImageSelector

    public ProductsCodebookEdit(Level sourceLevel)
    {

      // All setup runs under the lock, so any handler that consults eventsDisabled treats
      // construction as locked; the finally block releases the lock even if InitializeComponent or
      // a later step throws.
      lockEvents();
      try
      {
        InitializeComponent();
        this.sourceLevel = sourceLevel;

        // Clearing and re-adding sets the tab order here, whatever order the designer used; tabs
        // added by the integrator at the end of the constructor come after these twelve.
        tcMain.TabPages.Clear();
        tcMain.TabPages.Add(tpInfo);
        tcMain.TabPages.Add(tpCategories);
        tcMain.TabPages.Add(tpPrices);
        tcMain.TabPages.Add(tpDescription);
        tcMain.TabPages.Add(tpRelations);
        tcMain.TabPages.Add(tpPictures);
        tcMain.TabPages.Add(tpProperties);
        tcMain.TabPages.Add(tpDiscounts);
        tcMain.TabPages.Add(tabSEO);
        tcMain.TabPages.Add(tbOwnFields);
        tcMain.TabPages.Add(tpOtherRefers);
        tcMain.TabPages.Add(tpComponents);

        
        // The own-fields control is created in code and fills its tab; its data and
        // language-attribute changes go to this class's handlers.
        ownfields = new Quaretix.InShop.Designer.Codebooks.OwnFields();
        tbOwnFields.Controls.Add(ownfields);
        ownfields.Infrastructure = InstanceInfo.Infrastructure;
        ownfields.Dock = DockStyle.Fill;
        ownfields.OnDataChanged += new EventHandler(OwnFields_DataChanged);
        ownfields.OnLangAttrsChanged += new System.EventHandler(OwnFields_OnLangAttrsChanged);

        // All four move toolstrips share SortChanged, which tells them apart by the ListBox each
        // one moves.
        tsParamDown.SortChanged += new EventHandler(SortChanged);
        tsParamUp.SortChanged += new EventHandler(SortChanged);
        tsSelectableParamDown.SortChanged += new EventHandler(SortChanged);
        tsSelectableParamUp.SortChanged += new EventHandler(SortChanged);

        
        // The language toolbar is added to this control itself, docked at the top, above the tab
        // control.
        tbLangAttrs = new LangAttributesToolbar();
        this.Controls.Add(tbLangAttrs);
        tbLangAttrs.Dock = DockStyle.Top;
        tbLangAttrs.OnAddLanguageClicked += new EventHandler(tbLangAttrs_OnAddLanguageClicked);
        tbLangAttrs.OnDeleteLanguageClicked += new EventHandler(tbLangAttrs_OnDeleteLanguageClicked);
        tbLangAttrs.OnLanguageChanged += new EventHandler(tbLangAttrs_OnLanguageChanged);
        tbLangAttrs.OnCopyDefaultLangAttrs += new EventHandler(tbLangAttrs_OnCopyDefaultLangAttrs);

        categoryTreeView = new Quaretix.InShop.Designer.GUI.Components.AVCategoryTreeView();
        tpCategories.Controls.Add(categoryTreeView);
        categoryTreeView.Dock = DockStyle.Fill;
        // ImageList indexes follow the order in which images are added, so inserting or removing
        // one here shifts the image that every later index points to in the tree.
        imageList = new ImageList();
        imageList.ColorDepth = ColorDepth.Depth32Bit;
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.category_root);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.shadow_cube_red);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.shadow_cube_orange);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.folder);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.cube_bw);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.folder_bw);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.folder_red);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.folder_blue);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.kostka);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.square_bw);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.square_red);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.square_yellow);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.square_green);
        imageList.Images.Add(Quaretix.InShop.Designer.Modules.Properties.Resources.square_yellow1);
        categoryTreeView.ImageList = imageList;
        categoryTreeView.AcceptDragDropOperations = false; // Neni potreba z editace produktu
        categoryTreeView.AfterCheck += new TreeViewEventHandler(categoryTreeView_AfterCheck);


        // One settings control per property kind, all created hidden inside pnlPropertyClientArea;
        // the selectable list below uses pnlPropertyClientAreaPanel and a different order, with
        // the text value control fourth here but sixth there, so index positions in the two lists
        // do not match.
        propertySettings = new System.Collections.Generic.List<UserControl>();
        propertySettings.Add(InitPropertyControl(typeof(BooleanPropertySettings)));
        propertySettings.Add(InitPropertyControl(typeof(DatePropertySettings)));
        propertySettings.Add(InitPropertyControl(typeof(NumericPropertySettings)));
        propertySettings.Add(InitPropertyControl(typeof(TextValuePropertySettings)));
        propertySettings.Add(InitPropertyControl(typeof(NumericIntervalPropertySettings)));
        propertySettings.Add(InitPropertyControl(typeof(DateIntervalPropertySettings)));
        propertySettings.Add(InitPropertyControl(typeof(ValueListPropertySettings)));

        selectablePropertySettings = new System.Collections.Generic.List<UserControl>();
        selectablePropertySettings.Add(InitSelectablePropertyControl(typeof(BooleanSelectablePropertySettings)));
        selectablePropertySettings.Add(InitSelectablePropertyControl(typeof(DateSelectablePropertySettings)));
        selectablePropertySettings.Add(InitSelectablePropertyControl(typeof(NumericSelectablePropertySettings)));
        selectablePropertySettings.Add(InitSelectablePropertyControl(typeof(NumericIntervalSelectablePropertySettings)));
        selectablePropertySettings.Add(InitSelectablePropertyControl(typeof(DateIntervalSelectablePropertySettings)));
        selectablePropertySettings.Add(InitSelectablePropertyControl(typeof(TextValueSelectablePropertySettings)));
        selectablePropertySettings.Add(InitSelectablePropertyControl(typeof(ValueListSelectablePropertySettings)));

        assemblyIndexes = new List<int>();


      }
      finally
      {
        unlockEvents();
      }
      // Help setup and integrator creation run after unlockEvents, so anything they trigger is not
      // under the event lock.
      InstanceInfo.Infrastructure.HelpProvider.SetShowHelp(this, true);
      InstanceInfo.Infrastructure.HelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
      InstanceInfo.Infrastructure.HelpProvider.SetHelpKeyword(this, "katalog\\karta_vyrobku.html");
      integrator = new Quaretix.InShop.Designer.Codebooks.ModulesIntegrator(this, InstanceInfo.Infrastructure);
      integrator.AddEditorTabs(tcMain, typeof(Product), string.Empty);
    }

    private void SortChanged(object sender, EventArgs e)
    {
      // DataChanged is called for every sender, even one that is not an MKMoveToolStrip.
      DataChanged();

      MKMoveToolStrip s = sender as MKMoveToolStrip;

      // The else pairs with the nearest if, so the selectable grid is rebound only when the
      // sender's list is lbSelectableParameters; with a null sender nothing more happens.
      if (s != null)
        if (s.ListBox == lbParameters)
          RebindDGParameters();

        else if (s.ListBox == lbSelectableParameters)
        {
          RebindDGSelectableParameters();
        }
    }

    private void RebindDGParameters()
    {
      // The handler is detached so that clearing, rebinding and reselecting a row do not fire
      // dgParameters_SelectionChanged; finally reattaches it even if binding throws.
      dgParameters.SelectionChanged -= new EventHandler(dgParameters_SelectionChanged);
      try
      {
        
        // Setting null first makes the grid drop its old binding before the new list from
        // lbParameters is attached.
        dgParameters.DataSource = null;
        
        dgParameters.DataSource = getPropertiesBindingList(lbParameters.Items);
        // The grid row with the list box's selected index is reselected; the bound check skips it
        // when the grid is shorter, e.g. SelectedIndex 3 with only 3 rows.
        if (lbParameters.SelectedIndex != -1 && lbParameters.SelectedIndex < dgParameters.Rows.Count)
          dgParameters.Rows[lbParameters.SelectedIndex].Selected = true;
      }
      finally
      {
        dgParameters.SelectionChanged += new EventHandler(dgParameters_SelectionChanged);
      }
    }

    private void RebindDGSelectableParameters()
    {
      dgSelectableParameters.SelectionChanged -= new EventHandler(dgSelectableParameters_SelectionChanged);
      try
      {
        
        // Only this grid gets AutoGenerateColumns turned off here; dgParameters keeps whatever
        // setting it already has.
        dgSelectableParameters.AutoGenerateColumns = false;
        dgSelectableParameters.DataSource = null;
        dgSelectableParameters.DataSource = getPropertiesBindingList(lbSelectableParameters.Items);
        if (lbSelectableParameters.SelectedIndex != -1 && lbSelectableParameters.SelectedIndex < dgSelectableParameters.Rows.Count)
          dgSelectableParameters.Rows[lbSelectableParameters.SelectedIndex].Selected = true;
      }
      finally
      {
        dgSelectableParameters.SelectionChanged += new EventHandler(dgSelectableParameters_SelectionChanged);
      }
    }


    #endregion

    #region Uprava GUI pro vlastnosti produktu

    private UserControl InitPropertyControl(Type controlType)
    {
      // Activator needs a public parameterless constructor; if the created object is not a
      // UserControl, the cast throws InvalidCastException.
      UserControl control = (UserControl)Activator.CreateInstance(controlType);
      control.Parent = pnlPropertyClientArea;
      control.Dock = DockStyle.Fill;
      control.Visible = false;
      // A control without IProductPropertyInterface is still placed in the panel but never reports
      // changes.
      IProductPropertyInterface propertyInterface = control as IProductPropertyInterface;
      if (propertyInterface != null)
        propertyInterface.OnDataChanged += new EventHandler(propertyControl_OnDataChanged);
      return control;
    }

    private void propertyControl_OnDataChanged(object sender, EventArgs e)
    {
      // Returns early, without calling DataChanged, when the grid is missing, disposed or unbound.
      if (dgParameters == null || dgParameters.IsDisposed || dgParameters.DataSource == null) return;
      BindingSource bindingSource = dgParameters.DataSource as BindingSource;
      // ResetBindings(false) makes bound controls reread item values; false means the schema is
      // treated as unchanged.
      if (bindingSource != null)
        bindingSource.ResetBindings(false);
      dgParameters.Refresh();
      dgParameters.Invalidate();
      dgParameters.Parent.Refresh();
      DataChanged();
    }

    private UserControl InitSelectablePropertyControl(Type controlType)
    {
      UserControl control = (UserControl)Activator.CreateInstance(controlType);
      control.Parent = pnlPropertyClientAreaPanel;
      control.Dock = DockStyle.Fill;
      control.Visible = false;
      IProductSelectablePropertyInterface propertyInterface = control as IProductSelectablePropertyInterface;
      if (propertyInterface != null)
        propertyInterface.OnDataChanged += new EventHandler(selectablePropertyControl_OnDataChanged);
      return control;
    }

    private void selectablePropertyControl_OnDataChanged(object sender, EventArgs e)
    {
      // When the DataSource is not a BindingSource, the reset is skipped but the grid is still
      // repainted and DataChanged is still called.
      BindingSource bindingSource = dgSelectableParameters.DataSource as BindingSource;
      if (bindingSource != null)
        bindingSource.ResetBindings(false);
      dgSelectableParameters.Refresh();
      dgSelectableParameters.Invalidate();
      dgSelectableParameters.Parent.Refresh();
      DataChanged();
    }

    /// <summary>
    /// Price table changes go through the same DataChanged path as the other editors.
    /// </summary>
    private void prodExtraPay_OnDataChanged(object sender, EventArgs Args)
    {
      DataChanged();
    }

    #endregion


    #region IMasterEditControl Members


    public Quaretix.InShop.BusinessLayer.BaseBusinessObject OnActualItemChanging(Quaretix.InShop.BusinessLayer.BaseBusinessObject item)
    {
      // The item is returned unchanged, so switching the current item is never refused or replaced
      // here.
      return item;
    }

    /// <summary>
    /// Text aktualni obrazovky
    /// </summary>
    public string CurrentWindowText
    {
      get
      {
        // Add mode picks one language string and every other mode picks another.
        string s = ((editorMode == EditorModes.Add) ? infrastructure.LanguageManager.GetString(745) : infrastructure.LanguageManager.GetString(746));
        // A blank or whitespace-only name leaves the mode text alone; otherwise TaskBarTextFormat
        // receives the name as argument 0 and the mode text as argument 1.
        if (leProductName.Text.Trim() != string.Empty)
          s = string.Format(masterEditForm.TaskBarTextFormat, leProductName.Text, s);
        return s;
      }
    }
    #endregion

  }
}
