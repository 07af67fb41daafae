using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  /**
   * Modul pro praci s priplatky.
   */
  public class ExtraPay:IDesignerModule
  {

    #region IDesignerModule Members

    #region ModuleUniqueID property
    /// <summary>
    /// The tree item built in CreateTreeItems carries this ID as its module ID.
    /// </summary>
    public System.Guid ModuleUniqueID
    {
      get
      {
        //MUSÍ vracet stále stejný unikátní GUID
        return new System.Guid("{A1BD0C09-FC05-41b7-A0C1-0EC7B3316058}");
      }
    }
    #endregion

    #region ModuleName property
    public string ModuleName
    {
      // The name comes from the class name, so renaming the class changes it.
      get { return GetType().Name; }
    }
    #endregion

    #region InstanceType property
    public DesignerModuleInstanceType InstanceType
    {
      get { return DesignerModuleInstanceType.StandardMode; }
    }
    #endregion
    
    #region LayoutType property
    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.ClientArea; }
    }
    #endregion

    #region ClientInstance property
    public System.Windows.Forms.UserControl ClientInstance
    {
      // This is null before CreatingInstance has run and after DisposingInstance.
      get { if (InstanceInfo.Instance == null) return null; else return InstanceInfo.Instance; }
    }
    #endregion

    #region CanDispose property
    public bool CanDispose
    {
      get { return true; }
    }
    #endregion
    #region InitInfrastructure()
    /// <summary>
    /// CreateTreeItems and ModuleControl.ShowCodeBook read these static values, so this must run
    /// first.
    /// </summary>
    public void InitInfrastructure(
       DesignerInfrastructure infrastructure
     , IDesignerModule moduleInstance
     , InterModuleMethodInvoker invoker
     )
    {
      //instalace infrastructury do modulu
      InstanceInfo.Infrastructure = infrastructure;
      InstanceInfo.Invoker = invoker;
      InstanceInfo.ModuleInstance = moduleInstance;
    }
    #endregion

    #region CreateMenuItems()
    public void CreateMenuItems(MenuItems menuItems)
    {
    }
    #endregion

    #region CreateTreeItems()
    public void CreateTreeItems(TreeItems treeItems)
    {
      //nastaveni jedné polozky do stromu
      string description = InstanceInfo.Infrastructure.LanguageManager.GetString("ExtraPayModule.AgendTreeItem1.ToolTip");
      // Exactly one node is added, placed under the owner node given below.
      treeItems.Items.Add(
        new TreeItemInfo(
               InstanceInfo.ModuleInstance.ModuleUniqueID   //ID modulu
             , 600000900                                    //(TreeNodeID) jednoznacny identifikator polozky stromu
             , 10002                                        //(OwnerTreeNodeID) ID nodu kam se polozka ma zarazovat - pro zarazeni do korene aplikacniho stromu pouziji identifikator IDesignerModule.LayoutModuleID
             , 50000                                        //(ImageIndex) Ikona pro zobrazeni v aplikacni ploe
             , InstanceInfo.Infrastructure.LanguageManager.GetString(2532)      //Nazev ktery je zobrazen
             , description                                  //popis
             , global::ExtraPay.Properties.Resources.priplatky //ikona pro zobrazeni ve strome     
             )
        );
    }
    #endregion

    #region CreateToolBars()
    public void CreateToolBars(ToolBars toolBars)
    {
    }
    #endregion

    #region CreatingInstance(). Vytvoreni instance UserControl, ktera je vracena zavolanim ClientInstance()
    public bool CreatingInstance()
    {
      // The control is created only once. Later calls keep the existing instance.
      if (InstanceInfo.Instance == null) InstanceInfo.Instance = new ModuleControl();
      return true;
    }
    #endregion

    #region Show()
    /// <summary>
    /// This requires CreatingInstance to have run, otherwise Instance is null. clientArea is not
    /// used.
    /// </summary>
    public bool Show(System.Windows.Forms.ScrollableControl clientArea)
    {
      //vyplneni plochy modulu celou aktivni plochou aplikace
      InstanceInfo.Instance.Dock = System.Windows.Forms.DockStyle.Fill;
      return true;
    }
    #endregion

    #region DisposingInstance()
    public bool DisposingInstance()
    {
      //nastavi instanci UserControl na null
      if (InstanceInfo.Instance != null)
      {
        lock (InstanceInfo.Instance)
        {
          // Clearing the reference after disposal makes ClientInstance return null and lets
          // CreatingInstance build a new control.
          InstanceInfo.Instance.Dispose();
          InstanceInfo.Instance = null;
        }
      }
      return true;
    }       
    #endregion

    // touto metodou zajistujeme, ze tato trida je odstinena od modulu, a implementuje pouze rozhrani IDesignerModule
    #region InvokeMethod - jakakoukoliv metodu je mozne volat pomoci jmena a predem neznameho poctu paramertu v poli typu object[]
    /**
     * Metoda, pomoci ktere je zavolana libovolna metoda v modulu.
     * @param  methodName - nazev metody, ktera ma byt volana
     * @param  parameters - parametry metody
     * @return object - navratova hodnota metody
     */
    public object InvokeMethod(string methodName, params object[] parameters)
    {
      // vytvorim instanci tridy, na ktere zavolam metodu s pozadovanym jmenem, atributy a parametry
      MethodInvoker methodInvoker = new MethodInvoker();
      // A new invoker is created for each call, so no state is kept between calls.
      return methodInvoker.InvokeMethod(methodName, parameters);
    }
    #endregion

    #endregion

  }
}
