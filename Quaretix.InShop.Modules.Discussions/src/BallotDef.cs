using System;

using System.Web.UI;


using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Modules.Discussions
{
  /// <summary>
  /// essence definice hlasovani
  /// </summary>
  public class BallotDef : ISObjectBase
  {
    /// <summary>
    /// Type code passed to the base constructor when a new instance is created, so the base layer
    /// can tell a ballot definition apart from other objects.
    /// </summary>
    new public const int ISOT = 6001;
    private BallotDefCollection _BallotDefCollection = null;
    BallotDefAttributes _Attributes = new BallotDefAttributes();

    /// <summary>
    /// loading of BallotDef, standard routine
    /// </summary>
    public BallotDef(BusinessCore inBusinessCore, int PrimaryKey): base(inBusinessCore, PrimaryKey) {}
    /// <summary>
    /// loading of BallotDef, usefull with borrowed dataset
    /// </summary>
    public BallotDef(BusinessCore inBusinessCore, ObjectData Data, string Property): base(inBusinessCore, Data,Property){}
    /// <summary>
    /// loading of new instance
    /// </summary>
    public BallotDef(BusinessCore inBusinessCore): base(ISOT, inBusinessCore) {}

    /// <summary>
    /// creating of new BallotDef based on external id
    /// </summary>
    /// <param name="inBusinessCore">The BusinessCore of current user</param>
    /// <param name="inExternalID">The external ID</param>
    /// <param name="NestID">ID of Nest</param>
    /// <param name="InvokeErrorOnMissing">if true (default) {this() is called on BusinessException}</param>
    /// <returns>The new BallotDef object</returns>
    public BallotDef(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base(ISOT, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }

    /// <summary>
    /// Gets for Object its Attributes (own code)
    /// </summary>
    protected override BaseAttributes Attributes { get { return _Attributes; } }

    /// <summary>
    /// Gets value of Attributes.IDBallotDefinition
    /// </summary>
    public int IDBallotDefinition { get { return _Attributes.IDBallotDefinition; } }
    /// <summary>
    /// Gets and sets value of Attributes.BallotType
    /// </summary>
    public int BallotType
    {
      get
      {
        // Each getter calls CheckAttributes with its own property name before reading the field,
        // so the value is never read from an unloaded attribute set.
        CheckAttributes("BallotType");
        return _Attributes.BallotType;
      }

      // The setter hands the old and new values to SetAttrribute and stores what it returns, so
      // every change passes through the base class.
      set { _Attributes.BallotType = SetAttrribute(_Attributes.BallotType, value); }
    }
    /// <summary>
    /// Gets and sets value of Attributes.BallotTypeAuxiliary
    /// </summary>
    public int BallotTypeAuxiliary
    {
      get
      {
        CheckAttributes("BallotTypeAuxiliary");
        return _Attributes.BallotTypeAuxiliary;
      }

      // Follows the same pattern as BallotType, so a change here is also routed through
      // SetAttrribute.
      set { _Attributes.BallotTypeAuxiliary = SetAttrribute(_Attributes.BallotTypeAuxiliary, value); }
    }
    /// <summary>
    /// Gets and sets value of Attributes.BallotName
    /// </summary>
    public string BallotName
    {
      get
      {
        CheckAttributes("BallotName");
        return _Attributes.BallotName;
      }

      set { _Attributes.BallotName = SetAttrribute(_Attributes.BallotName, value); }
    }
    /// <summary>
    /// Gets and sets value of Attributes.BallotLevels
    /// </summary>
    public int BallotLevels
    {
      get
      {
        CheckAttributes("BallotLevels");
        return _Attributes.BallotLevels;
      }

      set { _Attributes.BallotLevels = SetAttrribute(_Attributes.BallotLevels, value); }
    }
    /// <summary>
    /// Gets and sets value of Attributes.VoiceExpires
    /// </summary>
    public int VoiceExpires
    {
      get
      {
        CheckAttributes("VoiceExpires");
        return _Attributes.VoiceExpires;
      }

      set { _Attributes.VoiceExpires = SetAttrribute(_Attributes.VoiceExpires, value); }
    }
    /// <summary>
    /// Gets and sets value of Attributes.AllowCheckSource
    /// </summary>
    public bool AllowCheckSource
    {
      get
      {
        CheckAttributes("AllowCheckSource");
        return _Attributes.AllowCheckSource;
      }
      set { _Attributes.AllowCheckSource = SetAttrribute(_Attributes.AllowCheckSource, value); }
    }

    /// <summary>
    /// Unlike VoiceExpires, this name states its unit, so the stored number is a count of minutes.
    /// </summary>
    public int BallotPeriodMinutes
    {
      get
      {
        CheckAttributes("BallotPeriodMinutes");
        return _Attributes.BallotPeriodMinutes;
      }
      set
      {
        _Attributes.BallotPeriodMinutes = SetAttrribute(_Attributes.BallotPeriodMinutes, value);
      }
    }

    /// <summary>
    /// Kept as a double, unlike the other numeric settings, which are ints.
    /// </summary>
    public double AverageMask
    {
      get
      {
        CheckAttributes("AverageMask");
        return _Attributes.AverageMask;
      }
      set
      {
        _Attributes.AverageMask = SetAttrribute(_Attributes.AverageMask,value);
      }
    }

    /// <summary>
    /// Nothing in this class assigns the field, so this returns null unless the base layer sets it.
    /// </summary>
    public BallotDefCollection BallotDefCollection { get { return _BallotDefCollection; } }

    /// <summary>
    /// Adds nothing to the base save; it exists only as a place to extend saving.
    /// </summary>
    protected override void SaveAttrs(bool CheckVersion)
    {
      base.SaveAttrs(CheckVersion);
    }
  }
}
