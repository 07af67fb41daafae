using System;
using System.Web.Caching;

namespace Quaretix.InShop.Misc.Cache
{
  /// <summary> 
  /// Keep index and content of binary file in memory
  /// </summary>
  public class MemoryCacheStreamEnvelope
  {
    #region Members

    /// <summary>
    /// Both arrays start null and are handed out and stored by reference, so callers share them.
    /// </summary>
    private byte[] data;
    private byte[] index;

    #endregion // Members

    #region Properties

    /// <summary>Data</summary>
    public byte[] Data
    {
      get { return data; }
      set { data = value; }
    }

    /// <summary>Index</summary>
    public byte[] Index
    {
      get { return index; }
      set { index = value; }
    }
    #endregion // Properties
  }
}
