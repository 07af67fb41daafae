/*
 * Represents a link row that ties one profile to one forum. ForumInProfileAtributes stores the raw
 * ids, and ForumInProfile exposes them, reading IDProfile and IDForum only after CheckAttributes.
 * The Profile and Forum properties turn those ids into linked objects and write ids back when a
 * new object is assigned. ForumInProfileCollection searches its items by profile id.
 */
using System;
using System.Reflection;

using Quaretix.InShop.MicroCore;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;



namespace Quaretix.InShop.Modules.Discussions
{
  #region Quaretix.InShop.Modules.Discussions.ForumInProfileAtributes
  /// <summary>
  /// Holds the raw column values of one row; every id starts at int.MinValue, the same value the
  /// Profile and Forum setters store when given null.
  /// </summary>
  class ForumInProfileAtributes : BaseAttributes
  {
    public int IDRow                     = int.MinValue;
    public int IDProfile                 = int.MinValue;
    public int IDForum                   = int.MinValue;
    
    public ForumInProfileAtributes(){}
    
    /// <summary>
    /// IDRow is the primary key, so GetPrimaryKey and SetPrimaryKey both read and write it.
    /// </summary>
    public override int GetPrimaryKey() { return IDRow; }
    public override void SetPrimaryKey(int Value) { IDRow = Value; }
  }
  #endregion



  #region Quaretix.InShop.BusinessLayer.ForumInProfileCollection
  /// <summary>
	/// Class-Collection ForumInProfile
	/// </summary>
  public class ForumInProfileCollection : BasicCollection
	{
		public ForumInProfileCollection(BusinessCore inpBussinessCore, string inpName):base(inpBussinessCore, inpName){}
    public ForumInProfileCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }

    public ForumInProfile this[int index] { get { return (ForumInProfile)GetObject(index); } }

    /// <summary>
    /// Walks the items in order and returns true at the first one whose IDProfile matches; an empty
    /// collection returns false.
    /// </summary>
    public bool ForumIsDefinedForProfile(int IDProfile) {
      for (int i = 0; i < Count; i++)
      {
        if (this[i].IDProfile == IDProfile)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the index of the first matching item, or -1 if none matches; with profile ids 5, 7,
    /// 7 a call with 7 returns 1.
    /// </summary>
    public int FindForProfile(int IDProfile) {
      for (int i = 0; i < Count; i++)
      {
        if (this[i].IDProfile == IDProfile)
          return i;
      }
      return -1;
    }
  }
  #endregion



  #region Quaretix.InShop.BusinessLayer.ForumInProfile
  /// <summary>
  /// Class-Object  ForumInProfile
  /// </summary>
  public class ForumInProfile : BaseBusinessObject
  {
    #region Internal members
    private ForumInProfileAtributes _Attributes = new ForumInProfileAtributes();
    private Profile _Profile = null;
    private Forum _Forum = null;
    #endregion



    private ForumInProfileCollection _ForumInProfileCollection = null;


    /// <summary>
    /// loading of ForumInProfile, standard routine
    /// </summary>
    public ForumInProfile(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
    /// <summary>
    /// loading of ForumInProfile, usefull with borrowed dataset
    /// </summary>
    public ForumInProfile(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

    /// <summary>
    /// loading of ForumInProfile by key properties
    /// </summary>
    public ForumInProfile(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

    internal ForumInProfile(BusinessCore inBusinessCore) : base(inBusinessCore) { }

    /// <summary>
    /// Gets for Object its Attributes (own code)
    /// </summary>
    protected override BaseAttributes Attributes { get { return _Attributes; } }


    /// <summary>
    /// Gets value of Attributes.IDRow
    /// </summary>
    public int IDRow { get { return _Attributes.IDRow; } }
    /// <summary>
    /// Gets value of Attributes.IDProfile
    /// </summary>
    public int IDProfile { get { CheckAttributes("IDProfile"); return _Attributes.IDProfile; } }
    /// <summary>
    /// Gets value of Attributes.IDForum
    /// </summary>
    public int IDForum { get { CheckAttributes("IDForum"); return _Attributes.IDForum; } }

    //------------------- TABLE LINK - BEGIN
    public Profile Profile
    {
      // The result is assigned back to _Profile, so later reads pass the held object to
      // GetPropertyValue together with the current IDProfile.
      get { return _Profile = (Profile)GetPropertyValue("Profile", _Profile, IDProfile); }
      
      set 
      { 
        // Passing _Attributes.IDProfile by ref lets SetProperty update the stored id together with
        // the object; a null value gives int.MinValue as the new id.
        _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, (value != null ? value.PrimaryKey : int.MinValue));

      }
    }
    public Forum Forum
    {
      // Works like Profile, keyed by IDForum and caching the object in _Forum.
      get { return _Forum = (Forum)GetPropertyValue("Forum", _Forum, IDForum); }
      
      set 
      { 
        // Same pattern as the Profile setter, writing the forum's PrimaryKey into
        // _Attributes.IDForum.
        _Forum = (Forum)SetProperty(_Forum, value, ref _Attributes.IDForum, (value != null ? value.PrimaryKey : int.MinValue));

      }
    }
    //------------------- TABLE LINK - END

    
    public ForumInProfileCollection ForumInProfileCollection { get { return _ForumInProfileCollection; } }

    protected override void SaveAttrs(bool CheckVersion) {
      base.SaveAttrs(CheckVersion);
    }
  }
  #endregion


}
