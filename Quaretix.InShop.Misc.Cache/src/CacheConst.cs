using System;

namespace Quaretix.InShop.Misc.Cache
{
  /// <summary>
  /// What type of cache to create
  /// </summary>
  public enum CacheType
  {
    /// <summary>
    /// In-memory cache
    /// </summary>
    Memory,
    /// <summary>
    /// Disk cache
    /// </summary>
    Disk,
    /// <summary>
    /// Disk cache working with a stream
    /// </summary>
    DiskStream
  }

  /// <summary>
  /// Serialization formatter type
  /// </summary>
  public enum FormatterType
  {
    /// <summary>
    /// BinaryFormatter
    /// </summary>
    BinaryFormatter,
    /// <summary>
    /// DataSetFormatter
    /// </summary>
    DataSetFormatter
  }

  /// <summary>
  /// Defines interface for supporting multi-level cache - items stored locally before saving onto disk
  /// </summary>
  public interface IDiscCacheItem
  {
    /// <summary>
    /// Saving data into cache
    /// </summary>
    /// <param name="stream">Stream to save data</param>
    /// <param name="indexStream">Stream to save indexes</param>
    void SaveToCache(System.IO.Stream stream, System.IO.Stream indexStream);
    /// <summary>
    /// Save item to memory
    /// </summary>
    /// <param name="dateInserted">Time of inserting</param>
    /// <returns>Item to be inserted to memory</returns>
    object CreateEmptyCopy(DateTime dateInserted);
    /// <summary>
    /// Determines whether saving item to memory is allowed
    /// </summary>
    /// <returns>True if allowed</returns>
    bool SaveToMemoryAllowed();
  }

}
