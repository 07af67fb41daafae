using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Globální statusbar indicko designeru.
    /// </summary>
  	public class StatusBar : IDesignerModule
	{
      #region IDesignerModulePartner Members
      /// <summary>
      /// Identifikator InArt modulu
      /// </summary>
      public Guid ModuleUniqueID
      {
          get
          {
              // Returns the same value on every call; keep it fixed, as it identifies the module.
              return new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}");
          }
      }

      /// <summary>
      /// Zda je mozno tuto instanci modulu zlikvidovat. Pokud ne, je zapotrebi pockat na
      /// event ModuleClosed.
      /// </summary>
      public bool CanDispose
      {
          get { return true; }
      }
    
    /// <summary>
    /// Jednoznacny nazev modulu
    /// </summary>
    public string ModuleName
    {
      get
      {
        return "StatusBar";
      }
    }

    /// <summary>
      /// Typ instance tohoto modulu
    /// </summary>
    public DesignerModuleInstanceType InstanceType
    {
      get
      {
        return DesignerModuleInstanceType.PermanentModeAutoLoad;
      }
    }
    
    /// <summary>
    /// Cil vlozeni daneho modulu v ramci UI
    /// </summary>
    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.StatusPanelBottom; }
      
    }

    /// <summary>
      /// Klientska instance modulu
    /// </summary>
    public UserControl ClientInstance
    {
        // Null until CreatingInstance runs and again after DisposingInstance.
        get
        {
          if (InstanceInfo.Instance == null)
            return null;
          else
            return InstanceInfo.Instance; }
    }
    
    public void CreateMenuItems(Quaretix.InShop.Designer.Modules.Menu.MenuItems menuItems)
    {
      // samostate menu moduly nevytvareji
    }

    public void CreateTreeItems(Quaretix.InShop.Designer.Modules.Menu.TreeItems treeItems)
    {
      // samostate menu moduly nevytvareji
    }

    public void CreateToolBars(Quaretix.InShop.Designer.Modules.Menu.ToolBars toolBars)
    {
      // samostate menu moduly nevytvareji
    }

    /// <summary>
    /// Inicializace infrastruktury pro Indicko Designerem a pripojenymi moduly. Podle verejneho rozhrani objektu DesignerInfrastructure.
    /// </summary>
    /// <param name="infrastructure"></param>
    /// <param name="moduleInstance"></param>
    /// <param name="invoker"></param>
    public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
    {
      InstanceInfo.Infrastructure = infrastructure;
      InstanceInfo.Invoker = invoker;
      InstanceInfo.ModuleInstance = moduleInstance;
    }

    /// <summary>
    /// vytvareni instanci controlu podporovanych modulem
    /// </summary>
    /// <returns></returns>
    public bool CreatingInstance()
    {
      // The constructor reads the infrastructure, so InitInfrastructure must run before this.
      InstanceInfo.Instance = new StatusBarControl();
      return true;
    }

    /// <summary>
    /// zobrazeni modulu
    /// </summary>
    /// <param name="clientArea"></param>
    /// <returns></returns>
    public bool Show(ScrollableControl clientArea)
    {
      // Only the StatusStrip is placed in the client area, not the user control; Controls.Add
      // takes it out of the control.
      clientArea.Controls.Add(InstanceInfo.Instance.StatusStrip);
      return true;
    }

    /// <summary>
    /// uvolneni modulu
    /// </summary>
    /// <returns></returns>
    public bool DisposingInstance()
    {
        if (InstanceInfo.Instance != null)
            lock (InstanceInfo.Instance)
            {
                // The strip is disposed first because, after Show, it is no longer a child of the
                // control and disposing the control would not reach it.
                InstanceInfo.Instance.StatusStrip.Dispose();
                InstanceInfo.Instance.Dispose();
                InstanceInfo.Instance = null;
            }
      return true;
    }

    /// <summary>
    /// Zavola metodu modulu podle nazvu
    /// </summary>
    /// <param name="methodName">Nazev metody</param>
    /// <param name="parameters">Parametry metody</param>
    /// <returns>Navratova hodnota metody</returns>
    public object InvokeMethod(string methodName, params object[] parameters)
    {
      // A new invoker per call is enough, as its methods keep no state and reach the control
      // through InstanceInfo.
      StatusBarMethodInvoker invoker = new StatusBarMethodInvoker();
      return invoker.InvokeMethod(methodName, parameters);
    }
    #endregion
    #region Invokace metod

    public class StatusBarMethodInvoker : Quaretix.InShop.Designer.Modules.Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// Zobrazi informaci o poctu zaznamu v prehledu
        /// </summary>
        /// <param name="value">Pocet zaznamu v prehledu</param>
        public void ShowRecordsCount(int value, int selectedCount)
        {             
            // With at most one selected row only the count is shown; with more, the selected count
            // from string 48 is appended.
            if (selectedCount <=1)
            {
                // Strings 44 to 47 cover zero or less, exactly one, two to four, and five or more;
                // the last two take the number, grouped with the current culture's separator.
                if (value <= 0)
                    UpdateStatusLabelInfo(InstanceInfo.Infrastructure.LanguageManager.GetString(44));
                else if (value == 1)
                    UpdateStatusLabelInfo(InstanceInfo.Infrastructure.LanguageManager.GetString(45));
                else if ((value > 1) && (value < 5))
                    UpdateStatusLabelInfo(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(46), value.ToString("#,##0.")));
                else
                    UpdateStatusLabelInfo(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(47), value.ToString("#,##0.")));

            }
            else
            {
                string txtCount;

                if (value <= 0)
                    txtCount = InstanceInfo.Infrastructure.LanguageManager.GetString(44);
                else if (value == 1)
                    txtCount = InstanceInfo.Infrastructure.LanguageManager.GetString(45);
                else if ((value > 1) && (value < 5))
                    txtCount = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(46), value.ToString("#,##0."));
                else
                    txtCount = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(47), value.ToString("#,##0."));

                // E.g. value 12 and selectedCount 3 joins string 47 filled with 12, a space, and
                // string 48 filled with 3.
                UpdateStatusLabelInfo(txtCount + " " + String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(48), selectedCount.ToString("#,##0.")));
            }
        }

        /// <summary>
        /// Aktualizuje text textu statusu
        /// </summary>
        /// <param name="itemValue">Textove promenna</param>
        public void UpdateStatusLabelInfo(string itemValue)
        {
            // Requires CreatingInstance to have run; InstanceInfo.Instance is used directly.
            InstanceInfo.Instance.StatusLabelInfo.Text = itemValue;
            //roztazeni statusbaru
            int lblwidth = (int)InstanceInfo.Instance.CreateGraphics().MeasureString(itemValue, InstanceInfo.Instance.StatusLabelInfo.Font).Width + 5;
            InstanceInfo.Instance.StatusLabelInfo.Width = lblwidth <= 200 ? 200 : (InstanceInfo.Instance.StatusLabelInfo.Width = lblwidth);
            InstanceInfo.Instance.StatusLabelInfo.Invalidate();
            InstanceInfo.Instance.Invalidate();
        }

        /// <summary>
        /// Aktualizuje text label UserName
        /// </summary>
        /// <param name="itemValue">Textova promena</param>
        public void UpdateStatusLabelUserName(string itemValue)
        {
            InstanceInfo.Instance.StatusLabelUserName.Text = itemValue;
            InstanceInfo.Instance.StatusLabelUserName.Invalidate();
            InstanceInfo.Instance.Invalidate();
        }

        /// <summary>
        /// Aktualizuje text textu statusu
        /// </summary>
        /// <param name="itemValue">Textove promenna</param>
        public void UpdateStatusLabelWarehouse(string itemValue)
        {
            InstanceInfo.Instance.StatusLabelWarehouse.Text = itemValue;
            InstanceInfo.Instance.StatusLabelWarehouse.Invalidate();
        }

        public void UpdateStatusLabelShopName(string itemValue)
        {
            InstanceInfo.Instance.StatusLabelShopName.Text = itemValue;
            InstanceInfo.Instance.StatusLabelShopName.Invalidate();
        }

        /// <summary>
        /// Aktivovat jine jazky
        /// </summary>
        /// <param name="language">Jazyk</param>
        public void ActiveLanguageChanged(Language language)
        {
            // Does nothing before CreatingInstance or after DisposingInstance.
            if (InstanceInfo.Instance != null)
            {
                // ShowLanguages rebuilds the items from the active profile, so languages added or
                // removed there appear.
                InstanceInfo.Instance.ShowLanguages();
                //nastavime aktivni vlajku
                InstanceInfo.Instance.UpdateSelectedLanguages();
            }
    }

        /// <summary>
        /// Aktivovat jine jazky
        /// </summary>
        public void RefreshLanguages()
        {
            if (InstanceInfo.Instance != null)
            {
                InstanceInfo.Instance.ShowLanguages();
                //nastavime aktivni vlajku
                InstanceInfo.Instance.UpdateSelectedLanguages();
            }
        }

        /// <summary>
        /// Zmena defaultní měny
        /// </summary>
        public void DefaultCurrencyChanged()
        {
            // Nothing happens when the control does not exist; otherwise the label is rebuilt from
            // the current default currency.
            if (InstanceInfo.Instance != null)
                InstanceInfo.Instance.ShowDefaultCurrency();
        }
        }
    #endregion
  }
}
