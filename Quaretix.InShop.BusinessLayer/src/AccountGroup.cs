using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Users.Accounts;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Account group determines which account has access to booth B2B and B2C catalogue of products.
  /// </summary>
  public class AccountGroup : ISObjectBase {
    /// <summary>
    /// Stored in the short Type property, so casts are needed between them.
    /// </summary>
    public enum EnumAccountGroupType : int {
      STANDARD = 1, PRICEACCOUNT = 2
    }

    /// <summary>
    /// Primary key.
    /// </summary>
    public int IDAccountGroup {
      // Read without CheckAttributes, so it returns the loaded value without loading attributes
      // first.
      get { return _Attributes.IDAccountGroup; }
    }
    /// <summary>
    /// Type of account.
    /// </summary>
    [ExchangeAttrs(true)]
    public short Type {
      get { CheckAttributes("Type"); return _Attributes.Type; }
      set { _Attributes.Type = SetAttrribute<short>(_Attributes.Type, value); }
    }

    /// <summary>
    /// Name of module.
    /// </summary>
    public string Name {
      // The name is the TextID of the underlying ISObject, not a column of the group's own
      // attributes.
      get {
        return ISObject.TextID;
      }
      set {
        ISObject.TextID = value;
      }
    }
    /// <summary>
    /// Primary key of rights holder.
    /// </summary>
    public int IDRightsHolder {
      get { CheckAttributes("IDRightsHolder"); return _Attributes.IDRightsHolder; }
    }

    /// <summary>
    /// Primary key of price list.
    /// </summary>
    public int IDPriceList {
      get { CheckAttributes("IDPriceList"); return _Attributes.IDPriceList; }
      set { _Attributes.IDPriceList = SetAttrribute<int>(_Attributes.IDPriceList, value); }
    }

    #region Object Properties
    /// <summary>
    /// Rights holder.
    /// </summary>
    public RightsHolder RightsHolder {
      get {
        return _RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, IDRightsHolder);
      }
    }

    /// <summary>
    /// Price list.
    /// </summary>
    [ExchangeAttrs(true)]
    public PriceList PriceList {
      get {
        return _PriceList = (PriceList)GetPropertyValue("PriceList", _PriceList, IDPriceList);
      }
      set {
        // Setting null clears the key to Int32.MinValue, the value used for no price list.
        _PriceList = (PriceList)SetProperty(_PriceList, value,
            ref _Attributes.IDPriceList, value != null ? value.IDPriceList : Int32.MinValue);
      }
    }

    /// <summary>
    /// Collection of accounts.
    /// </summary>
    public AccountInAccountGroupCollection AccountInAccountGroups {
      get {
        // Created on first access and kept, so unsaved changes stay in the same collection.
        if (_AccountInAccountGroups == null)
          _AccountInAccountGroups = new AccountInAccountGroupCollectionForAccountGroup(_BusinessCore, "AccountInAccountGroups", this);
        return _AccountInAccountGroups;
      }
    }

    #endregion

    private RightsHolder _RightsHolder;
    private PriceList _PriceList;
    private AccountInAccountGroupCollection _AccountInAccountGroups;
    private DiscountForAccountGroupCollection _DiscountForAccountGroups;
    private AccountCollection _Accounts;

    private DiscountForAccountGroupCollection related_DiscountForAccountGroups {
      get { return _DiscountForAccountGroups; }
      set { _DiscountForAccountGroups = value; }
    }

    #region Constructors
    /// <summary>
    /// Construtor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="Data">Current ObjectData</param>
    /// <param name="Property">Current cycle property.</param>
    public AccountGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) :
      base(inBusinessCore, Data, Property) { }
    /// <summary>
    /// Construtor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="PrimaryKey">Primary key.</param>
    public AccountGroup(BusinessCore inBusinessCore, int PrimaryKey) :
      base(inBusinessCore, PrimaryKey) { }

    /// <summary>
    /// Construtor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    public AccountGroup(BusinessCore inBusinessCore) :
        base((int)ISObjectTypeEnum.ACCOUNTGROUP, inBusinessCore) {
      // A new group gets its own rights holder of type ACCOUNTGROUP, which holds its discounts.
      _RightsHolder = new RightsHolder(_BusinessCore, EnumRightHolderType.GROUP);
    }

    /// <summary>
    /// Construtor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="inExternalID">Primary key. Can be primary key or text ID.</param>
    /// <param name="NestID">Foreign key.</param>
    /// <param name="InvokeErrorOnMissing">If is set to true and object can not be found in database there will be EObjectNotFound exception.</param>
    public AccountGroup(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) :
      base((int)ISObjectTypeEnum.ACCOUNTGROUP, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) {
      // Only a group that was not found and will be inserted gets a new rights holder.
      if (_SaveState == EnumSaveState.INSERTED)
        _RightsHolder = new RightsHolder(_BusinessCore, EnumRightHolderType.GROUP);
    }
    #endregion

    /// <summary>
    /// Collection of account discounts.
    /// </summary>
    [ExchangeAttrs(true, "AccountGroup", "RightsHolder")]
    public DiscountForRightsHolderCollection Discounts {
      get {
        return RightsHolder.DiscountsForRightHolder;
      }
    }

    /// <summary>
    /// Returns busines nodule.
    /// </summary>
    protected override Quaretix.InShop.MicroCore.BaseModule Get_Module() {
      return _BusinessCore.MicroCore.Users.Accounts.AccountGroup;
    }

    protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes {
      get { return _Attributes; }
    }

    /// <summary>
    /// Left empty; attributes are created by the field initializer.
    /// </summary>
    protected override void CreateAttributes() {
    }

    private Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupAttributes _Attributes =
    new Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupAttributes();

    /// <summary>
    /// The rights holder is saved before the group so the group can store its key.
    /// </summary>
    protected override void SaveAttrs(bool CheckVersion) {
      if (_RightsHolder != null) {
        _RightsHolder.Save(CheckVersion);
        if (_SaveState == EnumSaveState.INSERTED)
          _Attributes.IDRightsHolder = _RightsHolder.IDRightsHolder;
      }
      base.SaveAttrs(CheckVersion);
    }

    #region Overrides for new properties.
    protected override EnumSaveState GetPropertiesState() {
      EnumSaveState state = base.GetPropertiesState();
      state = (EnumSaveState)(WriteSinglePropertyToSaveInfos(_RightsHolder, "RightsHolder") == EnumSaveState.UNCHANGED ? (int)state :
          (int)EnumSaveState.UPDATED);
      return state;
    }
    #endregion

    /// <summary>
    /// Discount of account group.
    /// </summary>
    public double AccountGroupDiscount {
      get {
        // Int32.MinValue is returned as the no-discount marker, converted to double.
        if (RightsHolder.PersonalDiscount == null)
          return Int32.MinValue;
        else
          return RightsHolder.PersonalDiscount.Value;
      }
      set {
        Discount disc = RightsHolder.PersonalDiscount;
        // The first assignment of a value creates the personal discount; later ones change its value.
        // No value (Int32.MinValue) gives no discount: none is created, an existing one becomes 0 %.
        if (disc == null) {
          if (value == Int32.MinValue)
            return;
          disc = RightsHolder.AddPersonalDiscount();
          disc.Value = value;
        }
        else {
          disc.Value = value == Int32.MinValue ? 0 : value;
        }
      }
    }

  }
}
