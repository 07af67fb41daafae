namespace Quaretix.InShop.BusinessLayer {
  using System.Collections;
  using Quaretix.InShop.MicroCore.Catalogue;
  using Quaretix.InShop.MicroCore;
  using Quaretix.InShop.BusinessLayer.BusinessConfig;
  using Quaretix.InShop.Misc;
  using Quaretix.InShop.Modules;

  public class AccountInAccountGroupCollection : BasicCollection {
    public AccountInAccountGroupCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) {
    }

    public AccountInAccountGroupCollection(BasicCollection inParentCollection) : base(inParentCollection) { }

    override internal BaseModule Get_Module() {
      return _BusinessCore.MicroCore.Catalogue.Prices.PriceList;
    }

    new public AccountInAccountGroup this[int index] {
      get {
        return (AccountInAccountGroup)GetObject(index);
      }
    }

    /// <summary>
    /// Compares by IDAccountGroup, so it works with different instances of the same group; a null
    /// grp throws.
    /// </summary>
    public bool ContainsGroup(AccountGroup grp) {
      bool val = false;

      for (int i = 0; i < Count; i++)
        if (this[i].AccountGroup.IDAccountGroup == grp.IDAccountGroup)
        {
          val = true;
          break;
        }

      return val;
    }

    #region other mehotds
    /// <summary>
    /// Nahradi soucasnou kolekci kolekci s danymi polozkami (ArrayList je tvoren z nejakeho vypisu)
    /// </summary>
    /// <param name="grpIDList">ArrayList s IDAccountGroup</param>
    public void UpdateItems(Account acc, ArrayList grpIDList) {
      // smazat soucasne poleky a ulozit
      ClearItems();
      SaveCollection();

      // pridat nove aby se to chovalo jako clear a pridani
      foreach (string ID in grpIDList)
        acc.AddAccountGroup(_BusinessCore.GetAccountGroup(int.Parse(ID)));
    }
    #endregion
  }

}
