/*
 * Level collection tied to a product. Both constructors add an "InLevelsInherited" filter with
 * ISEQUAL 0 to DynamicSql. In XML feed mode this collection is never cached.
 */
namespace Quaretix.InShop.BusinessLayer {
  public class ProductLevelCollection : LevelCollection {
    #region Constructors
    public ProductLevelCollection(BusinessCore inpBussinessCore, string inpName)
      : base(inpBussinessCore, inpName) {

      DynSql.WhereFilterValue wv = this.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("InLevelsInherited"));
      wv.Value = 0; wv.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
    }

    public ProductLevelCollection(BusinessCore inpBussinessCore, string inpName, Product Owner)
      : base(inpBussinessCore, inpName, Owner) {
      DynSql.WhereFilterValue wv = this.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("InLevelsInherited"));
      wv.Value = 0; wv.CompareOperator = DynSql.EnumCompareOperator.ISEQUAL;
    }
    #endregion Constructors

    /// <summary>
    /// Returns false in XML feed mode regardless of the parent; otherwise the base class decides.
    /// </summary>
    public override bool CanBeCached() {
        if (_BusinessCore.XmlFeedMode) return false;// u produktu tocheme objekty aktu√°lnƒõ s join mali aktu√°lnƒõ
        else return base.CanBeCached();
    }
  }
}
