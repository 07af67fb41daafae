/*
 * Holds one set of rights a rights holder has to an IS object: seven flags, the holder and object
 * IDs, and private references to the related holder and object. The flags can be read and written
 * through properties, whereas both IDs are read-only.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {
  public class RightsToISObject {
    /// <summary>
    /// The flags are shorts, not bools, and each setter stores any value as given, without a range
    /// check.
    /// </summary>
    private short _EXECUTE;
    private short _ACCESS;
    private short _READ;
    private short _CHANGE;
    private short _CHANGERIGHTS;
    private short _WRITE;
    private short _DELETE;
    private int _IDRightsHolder;
    private int _IDISObject;

    private RightsHolder _related_RightsHolder = null;
    private ISObjectBase _related_ISObject = null;

    #region Properties
    public short EXECUTE {
      get {
        return _EXECUTE;
      }
      set {
        _EXECUTE = value;
      }
    }
    public short ACCESS {
      get {
        return _ACCESS;
      }
      set {
        _ACCESS = value;
      }
    }
    public short READ {
      get {
        return _READ;
      }
      set {
        _READ = value;
      }
    }
    public short CHANGE {
      get {
        return _CHANGE;
      }
      set {
        _CHANGE = value;
      }
    }
    public short CHANGERIGHTS {
      get {
        return _CHANGERIGHTS;
      }
      set {
        _CHANGERIGHTS = value;
      }
    }
    public short WRITE {
      get {
        return _WRITE;
      }
      set {
        _WRITE = value;
      }
    }
    public short DELETE {
      get {
        return _DELETE;
      }
      set {
        _DELETE = value;
      }
    }

    public int IDRightsHolder {
      get { return _IDRightsHolder; }
    }

    public int IDISObject {
      get { return _IDISObject; }
    }

    private RightsHolder related_RightsHolder {
      get { return _related_RightsHolder; }
      set { _related_RightsHolder = value; }
    }
    private ISObjectBase related_ISObject {
      get { return _related_ISObject; }
      set { _related_ISObject = value; }
    }




    #endregion

    #region .ctor
    /// <summary>
    /// Leaves all seven flags and both IDs at 0 and both related references null; nothing here
    /// loads them.
    /// </summary>
    public RightsToISObject() {
    }
    #endregion
  }
}
