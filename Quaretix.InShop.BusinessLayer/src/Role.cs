using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore.Users.Accounts;

namespace Quaretix.InShop.BusinessLayer
{
  /// <summary>
  /// Used to manage different account permissions to individual modules. A system of permission to modules is similar to UNIX file system in a sense that each user can have different access permissions to different subcomponents of application.
  /// </summary>
  public class Role : ISObjectBase {
    protected override BaseAttributes Attributes {  get { return _Attributes; } }
    /// <summary>
    /// Primary key.
    /// </summary>
    public int IDRole { get { CheckAttributes(); return _Attributes.IDRole; } }

    #region kons
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="Data">Current ObjectData.</param>
    /// <param name="Property">Cycle property.</param>
    public Role(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) :
        base(inBusinessCore, Data, Property)
    { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="inIDRole">Enumeration of predefined roles.</param>
    public Role(BusinessCore inBusinessCore, EnumRole inIDRole) :
        base(inBusinessCore, (int)inIDRole)
    { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="inExternalID">Primary key. Can be primary key or text ID.</param>
    /// <param name="NestID">Foreign key.</param>
    /// <param name="InvokeErrorOnMissing">If is set to true and object can not be found in database there will be EObjectNotFound exception.</param>
    public Role(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) :
      base((int)ISObjectTypeEnum.ROLE, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
    {
    }

    /// <summary>
    /// Prepare for update.
    /// </summary>
    public override void PrepareForUpdate()
    {
      // An ISObject key of 0 forces a reread before the base prepares the update.
      if (IDISObject == 0)
        _SaveState = EnumSaveState.UNREAD;
      base.PrepareForUpdate();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="inIDRole">Primary key.</param>
    public Role(BusinessCore inBusinessCore, int inIDRole) :
      base(inBusinessCore, inIDRole)
    { }
    #endregion

    /// <summary>
    /// Primary key of rights holder.
    /// </summary>
    public int IDRightsHolder {
      get {
        // An unset rights holder key forces the state to UNREAD so CheckAttributes reloads it from
        // the database.
        if (_Attributes.IDRightsHolder == Int32.MinValue)
          _SaveState = EnumSaveState.UNREAD;
        CheckAttributes();
        return _Attributes.IDRightsHolder;
      }
    }

    #region Overrides for new properties.
    /// <summary>
    /// A changed rights holder marks the whole role CHANGED.
    /// </summary>
    protected override EnumSaveState GetPropertiesState() {
      EnumSaveState state = base.GetPropertiesState();
      state = (EnumSaveState)(WriteSinglePropertyToSaveInfos(_RightsHolder, "RightsHolder") == EnumSaveState.UNCHANGED ? (int)state :
          (int)EnumSaveState.UPDATED);
      return state;
    }
    #endregion

    /// <summary>
    /// Rights holder.
    /// </summary>
    public RightsHolder RightsHolder {
      get {
        return _RightsHolder = (RightsHolder)GetPropertyValue("RightsHolder", _RightsHolder, IDRightsHolder);
      }
    }

    /// <summary>
    /// Collection of disconts for role.
    /// </summary>
    [ExchangeAttrs(true, "Role", "RightsHolder")]
    public DiscountForRightsHolderCollection Discounts {
      get {
        // Loads the rights holder through IDRightsHolder when it is not cached.
        return RightsHolder.DiscountsForRightHolder;
      }
    }

    private RightsHolder _RightsHolder;
    /// <summary>
    /// Unlike AccountGroup, the role is saved before its rights holder.
    /// </summary>
    protected override void SaveAttrs(bool CheckVersion) {
      base.SaveAttrs(CheckVersion);
      if (_RightsHolder != null)
        _RightsHolder.Save(CheckVersion);
    }

    #region Private fields

    private AccountCollection _related_Accounts = null;

    private AccountCollection related_Accounts
    {
      get { return _related_Accounts; }
      set { _related_Accounts = value; }
    }



    private Quaretix.InShop.MicroCore.Users.Accounts.RoleAttributes _Attributes =
    new Quaretix.InShop.MicroCore.Users.Accounts.RoleAttributes();
    #endregion

  }
}
