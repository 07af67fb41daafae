/*
 * Builds a BasicCollection of levels whose query is shaped by config constraints. Constructors can
 * add LEVELORDERING sorting. Callers can add product-count subqueries and switch extra WHERE
 * conditions on or off through the Hidden and DisableLevelWithoutLangAttrs properties.
 * GetLevelLangs and QueryCollectionLang expose language-attribute subcollections keyed on IDLevel.
 * CanBeCached narrows caching in XML feed mode. Every filter change goes through
 * ViewFilter.FilterRoot or DynamicSql, so this collection and its subclasses share that state.
 */
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {
  public class LevelCollection : BasicCollection {
    #region Attributes 
    /// <summary>
    /// LangID for Get JOIN strings (IDLanguage in Level, IDLanguage in LevelLang)
    /// IDQueryLanguage become LevelLang.AliasLanguageID
    /// </summary>
    public int IDQueryLanguage {
      get { return _IDQueryLanguage; }
      set { _IDQueryLanguage = value; }
    }
    /// <summary>
    /// Nez√°visl√† SubQueryPageCollection s LevelLangAttrsCollection, 
    /// dopln√≠ pou≈æ√≠vateli ve filtri LEVELLANG=%"+IDLevel,
    /// by neoper√īvalo s v√Ĺstupn√≠ kolekc√≠, kter√° je tak√© LevelLangAttrsCollection do PrimaryIdex by se uloz√≠ 
    /// tato kolekce, kter√° se d√° v podstatÔŅĹ vyu≈æ√≠t jen na filtraci
    /// </summary>
    public SubQueryPageCollection QueryCollectionLang {
      get {
        // Built on first access and then reused for the life of this collection. It joins
        // LevelLangAttrsCollection rows to this collection through the IDLevel column.
        if (queryCollectionLang == null) queryCollectionLang = new SubQueryPageCollection(this, typeof(LevelLangAttrsCollection), "IDLevel");
        return queryCollectionLang;
      }
    }
    private SubQueryPageCollection queryCollectionLang = null;
    /// <summary>
    /// LanguageID for Alias language attrs (not for filtering). For Unittest only
    /// </summary>
    private int _IDQueryLanguage = int.MinValue;
    /// <summary>
    /// Both flags record the last value given to their properties. The setters compare against them
    /// so that repeating the same value neither adds nor removes a filter.
    /// </summary>
    private bool _Hidden = false;
    private bool _DisableLevelWithoutLangAttrs = false;

    /// <summary>
    /// LevelAttrs SubQueryPageCollection
    /// </summary>
    private int LevelLangID = int.MinValue;
    private SubQueryPageCollection _LevelLangAttrs = null;
    #endregion Attributes
    #region Constructors

    public LevelCollection(BasicCollection ParentCollection)
      : base(ParentCollection) { }

    public LevelCollection(BusinessCore inpBussinessCore, string inpName)
      : base(inpBussinessCore, inpName) { }

    public LevelCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) { }

    public LevelCollection(BusinessCore inpBussinessCore, string inpName, Level Owner)
      : base(inpBussinessCore, inpName, Owner) {

      // Only this Level-owned constructor adds sorting. ViewFilter and DynamicSql each get their
      // own Ordering instance built from the same LEVELORDERING constraint.
      Quaretix.InShop.BusinessLayer.DynSql.Ordering ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering((Quaretix.InShop.BusinessLayer.BusinessConfig.ConstraintDef)_BusinessCore.Config.Constraints["LEVELORDERING"]);
      this.ViewFilter.Ordering.Add(ordering);
      ordering = new Quaretix.InShop.BusinessLayer.DynSql.Ordering((Quaretix.InShop.BusinessLayer.BusinessConfig.ConstraintDef)_BusinessCore.Config.Constraints["LEVELORDERING"]);
      this.DynamicSql.Ordering.Add(ordering);
    }
    #endregion Constructors


    public string AddProductCountInLevel() {
      // The returned text is the same constraint name that was used to add the subquery, so the
      // caller can refer to the new subquery by it.
      this.AddNewSubQuery(_BusinessCore.Config.GetConstraint("ProductCountInLevel"));
      return "ProductCountInLevel";
    }

    public string AddAllProductCountInLevel() {
      this.AddNewSubQuery(_BusinessCore.Config.GetConstraint("ProductsAllICountInLevel"));
      return "ProductsAllICountInLevel";
    }

    /// <summary>
    /// Filtrace aktivace Hide zboi
    /// </summary>
    public bool Hidden {
      get { return _Hidden; }
      set {
        // Does nothing when the value is unchanged, so setting true twice never stacks two
        // filters.
        if (_Hidden != value) {
          WhereFilterValue wfv = null;
          if (value) {
            // Reuses a "hidden" ISEQUAL filter that is already applied; only when none is found
            // does it add one from the "Hidden" constraint.
            wfv = ViewFilter.FilterRoot.IsAppliedConstr("hidden", EnumCompareOperator.ISEQUAL);
            if (wfv == null) wfv = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
            wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
            // The value is the string "1", compared with ISEQUAL.
            wfv.Value = "1";
          } else {
            // Turning the flag off removes the matching filter if one is present; if none is
            // found, only the flag changes.
            wfv = ViewFilter.FilterRoot.IsAppliedConstr("hidden", EnumCompareOperator.ISEQUAL);
            if (wfv != null) ViewFilter.FilterRoot.RemoveFilterValue(wfv);
          }
          _Hidden = value;
        }
      }
    }

    /// <summary>
    /// Filtrace nentac√≠ch leve s IDLaanguage
    /// </summary>
    public bool DisableLevelWithoutLangAttrs {
      get { return _DisableLevelWithoutLangAttrs; }
      set {
        if (_DisableLevelWithoutLangAttrs != value) {
          WhereFilterValue wfv;
          if (value) {
            // Same pattern as Hidden, except the condition is ISNOTNULL on the "Hidden" constraint
            // and no compare value is set.
            wfv = ViewFilter.FilterRoot.IsAppliedConstr("Hidden", EnumCompareOperator.ISNOTNULL);
            if (wfv == null) wfv = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
            wfv.CompareOperator = EnumCompareOperator.ISNOTNULL;
          } else {
            wfv = ViewFilter.FilterRoot.IsAppliedConstr("Hidden", EnumCompareOperator.ISNOTNULL);
            if (wfv != null) ViewFilter.FilterRoot.RemoveFilterValue(wfv);
          }
          _DisableLevelWithoutLangAttrs = value;
        }
      }
    }

    #region Custom implementation
    /// <summary>
    /// LEVELLANG nedefinuje nikde pr√°vo p≈ô√≠stupu zvla≈°tnƒõ, cel√Ĺ bal√≠k m√° LEVEL
    /// </summary>
    public SubQueryPageCollection GetLevelLangs(int IDLevel) {
      // Returns the stored collection only when one exists and LevelLangID equals the argument.
      // Otherwise it builds a new one, which replaces the stored reference.
      if (_LevelLangAttrs != null && LevelLangID == IDLevel) return _LevelLangAttrs;
      else {
        _LevelLangAttrs = new SubQueryPageCollection(this, typeof(LevelLangAttrsCollection), "IDLevel");
        // The argument is written as an ISEQUAL value on the "IDLanguage" constraint of the new
        // subcollection's DynamicSql.
        Quaretix.InShop.BusinessLayer.DynSql.WhereFilterValue wfv = _LevelLangAttrs.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDLanguage"));
        wfv.Value = IDLevel;
        wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
        return _LevelLangAttrs;
      }
    }
    #endregion

    public override bool CanBeCached() {
      // In XML feed mode, caching is allowed only when the parent object is a Level. In every
      // other mode the base class decides.
      if (_BusinessCore.XmlFeedMode) return _ParentObject != null && _ParentObject is Level;// nacach√≠ jen child levely ÔŅĹÔŅĹze je u≈æivateli dostupn√©
      else return base.CanBeCached();
    }
  }
}
