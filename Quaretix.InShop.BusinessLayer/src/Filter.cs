using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Products;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
  /// <summary>
  /// This public class provides means for storage, management and conversion of 
  /// filter, order and select statments for collections and other dynamic shop queries
  /// </summary>
  public class Filter {
    bool _ForCurrentLang;
    OrderingSet _Ordering;
    FilterRoot _FilterRoot;
    FilterRoot _ParamFilterRoot;
    SelectedFields _SelectedFields;

    int _RandomCount = 0;

    #region Constructors

    internal Filter(OrderingSet Ordering, FilterRoot inFilterRoot, SelectedFields inSelectedFields) {
      _Ordering = Ordering;
      _FilterRoot = inFilterRoot;
      _SelectedFields = inSelectedFields;
    }

    internal Filter(OrderingSet Ordering, FilterRoot inFilterRoot, FilterRoot inParamFilterRoot, SelectedFields inSelectedFields) {
      _Ordering = Ordering;
      _FilterRoot = inFilterRoot;
      _ParamFilterRoot = inParamFilterRoot;
      _SelectedFields = inSelectedFields;
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Clears all filter conditions
    /// </summary>
    public void ClearConditions() {
      // Resets both filter trees, ordering, selected fields and the language flag; RandomCount is
      // kept.
      FilterRoot.ChildItems.Clear();
      FilterRoot.Parametres = null;
      FilterRoot.EnumOperator = 0;
      ParamFilterRoot.ChildItems.Clear();
      ParamFilterRoot.EnumOperator = 0;
      Ordering.Clear();
      SelectedFields.Clear();
      ForCurrentLang = false;
    }

    /// <summary>
    /// Copies the filter parameteres from DynamicSql object
    /// from -> DynamicSql
    /// to   -> Filter
    /// </summary>
    /// <param name="DynamicSql">Source DynamicSql_base object</param>
    public void Copy(DynSql.DynSql DynamicSql) {
      // Copies are taken so that later changes to the DynSql do not change this filter.
      _Ordering = DynamicSql.Ordering.Copy();
      _FilterRoot = DynamicSql.FilterRoot.Copy();
      _ParamFilterRoot = DynamicSql.ParamsFilterRoot.Copy();
      _SelectedFields = DynamicSql.SelectedFields.Copy();
      _ForCurrentLang = DynamicSql.ForCurrentLang;
    }
    #endregion

    #region Properties
    /// <summary>
    /// If true objects will be constructed with texts from active language
    /// </summary>
    public bool ForCurrentLang {
      get { return _ForCurrentLang; }
      set { _ForCurrentLang = value; }
    }

    /// <summary>
    /// This property provides access to the Ordering
    /// object, which contains all informations about ordering of records in resulting set
    /// </summary>
    public OrderingSet Ordering {
      get { return _Ordering; }
    }

    /// <summary>
    /// This property provides access to the FilterRoot
    /// object, which contains all informations about filtering of records in resulting set
    /// </summary>
    public FilterRoot FilterRoot {
      get { return _FilterRoot; }
    }

    /// <summary>
    /// This property provides access to the ParamFilerRoot
    /// object, which contains all informations about filtering of records in resulting set
    /// that tell whether we want to load properties for objects
    /// </summary>
    public FilterRoot ParamFilterRoot {
      get { return _ParamFilterRoot; }
    }

    /// <summary>
    /// If value is nonzero random elements is obtained. This property tells
    /// how much elements will be randomized
    /// </summary>
    public int RandomCount {
      // Zero means no random selection; a value of 5 asks for five random elements.
      get { return _RandomCount; }
      set { _RandomCount = value; }
    }

    /// <summary>
    /// This property provides access to the SelectedFields
    /// object, which contains all informations about fields, which will be present
    /// in resulting data table
    /// </summary>
    public SelectedFields SelectedFields {
      get { return _SelectedFields; }
    }
    #endregion
  }
}
