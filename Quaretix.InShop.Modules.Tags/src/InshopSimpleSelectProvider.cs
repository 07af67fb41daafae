using System;
using System.ComponentModel;

using HttpUtility = System.Web.HttpUtility;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.Modules {
  /// <summary>
  /// Renders shop data as a Literal for zero or one row and as an HtmlSelect for more.
  /// </summary>
  public class InshopSimpleSelectProvider : Control {

      #region Overriden properties
      /// <summary>
      /// The client name is the bare ID, with no naming-container prefix, so IDs must be unique on
      /// the page.
      /// </summary>
      public override string UniqueID { get { return this.ID; } }
      #endregion

      #region Data holders
      private string _defaultText = String.Empty;

    // table holds controlled data
    private InshopSelectTable _Table = null;

    // indicator of filled items array  
    private bool DataLoaded = false;

    // html attributes that are further assigned to controls that 
    // are added by control
      private string _OnChange;
      private string _OnClick;
      private string _name;
      private ShopManager.ShopManager _SM;
      public ShopManager.ShopManager SM
      {
          get
          {
              if (_SM == null)
              {
                  if (HttpContext.Current.Handler is Page && HttpContext.Current.Handler is ShopManager.IInShopBasePage) _SM = ((Page)HttpContext.Current.Handler as ShopManager.IInShopBasePage).ShopManager;
                  else _SM = new ShopManager.ShopManager();
              }
              return _SM;
          }
      }
      #endregion

      #region Override methods
      /// <summary>
      /// Runs DoProcessTag again after OnInit already did, so data is fetched twice.
      /// </summary>
      protected override void CreateChildControls() {
          Controls.Clear();
          DoProcessTag();
      }
      #endregion

      #region Properties

      /// <summary>
      ///  Vnitřní jméno skriptu, který má být spuštěn pro akci onChange.
      /// </summary>
      [Bindable(true), Category("Data"), ParsingType(ParseType.TEXT)]
      public string OnChange
      {
          get { return _OnChange; }
          set { _OnChange = value; }
      }
      /// <summary>
      ///  Vnitřní jméno skriptu, který má být spuštěn pro akci onClick.
      /// </summary>
      [Bindable(true), Category("Data"), ParsingType(ParseType.TEXT)]
      public string OnClick
      {
          get { return _OnClick; }
          set { _OnClick = value; ; }
      }

    /// <summary>
    /// Property encapsulating widget (combo, checkbox, listbox) name
    /// </summary>
    [Bindable(true), Category("Appearance"), ParsingType(ParseType.TEXT)]
    public string Name{ 
      get {return _name;}
      set {_name = value;} 
    }

    /// <summary>
    /// Property encapsulating text to be displayed in control caption 
    /// </summary>
    [Bindable(true), Category("Data"), ParsingType(ParseType.TEXT)]
    public string DefaultText {
      get {return _defaultText;}
      set {_defaultText = value;} 
    }

      #endregion

      #region Control logic

      /// <summary>
    /// This method ensures that data that control represents is loaded
    /// </summary>
    private void EnsureItems(){
      if (! DataLoaded) {
        DoProcessTag();
        DataLoaded = true;
      }
    }

    /// <summary>
    /// Empty result gives an empty Literal; one row gives its name as plain text with no select;
    /// errors go to SM.SetLastError instead of being thrown.
    /// </summary>
    protected virtual void DoProcessTag() {
      try {
        InshopSelectTable resultTable = (InshopSelectTable)SM.ProcessTag(this.GetType().Name, this.parameters);

        // neni co vykreslit
        if (resultTable == null || resultTable.Count == 0){
          Literal lt = new Literal();
          Controls.Add(lt);
        } else if (resultTable.Count == 1) {
          Literal lt = new Literal();
          Controls.Add(lt);
          lt.Text = resultTable[0].Name.ToString();
        } else {
          // pridame element zobrazujici v HTML vystupu select
          HtmlSelect menu = new HtmlSelect();
          menu.DataSource = resultTable;
          menu.DataTextField = "name";
          menu.DataValueField = "value";
          // SelectedIndex is set before DataBind, and the menu takes Name as its ID.
          menu.SelectedIndex = resultTable.SelIndex;
          menu.DataBind();
          menu.ID = this.Name;
          menu.Attributes["onchange"] = this.OnChange;
          menu.Attributes["onclick"] = this.OnClick;
          Controls.Add(menu);
        }
      }
      catch (Exception ex) {
        SM.SetLastError(ex);
      }
    }
      #endregion

      #region Inicializace

      /// <summary>
      /// Load properties which are further 
      /// not directly accessible by html code 
      /// </summary>
      protected override void OnInit(EventArgs e) {
          base.OnInit(e);
          LoadProperties();
      }

      /// <summary>
      /// Заполняет дополнительные свойства.
      /// </summary>
      private void LoadProperties() {
          try {
              // load attributes declared in aspx page ( non-explicit specificating of attributes
              // in aspx file
              parameters = SM.GetTagParams(this);
              // load data
              EnsureItems();
          } catch { }
      }
      #endregion

      private InShopModuleParametersTable parameters = null;
  }
}
