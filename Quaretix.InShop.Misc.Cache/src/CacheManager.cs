using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Quaretix.InShop.Misc.FileLog;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Monitoring;

namespace Quaretix.InShop.Misc.Cache
{
  /// <summary>
  /// Memory and disk cache of shop objects.
  /// An item is identified by its object type (e.g. "$$__QUARETIX.INSHOP.BUSINESSLAYER.PRODUCT_&amp;_"),
  /// its key and five numbers (account, language, site, nest, index); all of them must match on Get.
  /// Items expire at their expiration time. When a capacity (number of items) is exceeded, expired
  /// items go first, then the items with the lowest score
  /// (UsageWeight * usage count - PriorityWeight * priority; priority 1 is kept longer than 3),
  /// until RemoveFactor percent of the capacity is free.
  /// </summary>
  public class CacheManager : IDisposable
  {
    #region Private class

    private class CacheItem
    {
      public string ObjectType;
      public string Key;
      /// <summary>Object kept in memory, MemoryCacheStreamEnvelope of a stream item, or null when only on disk</summary>
      public object Value;
      /// <summary>Data file on disk, or null</summary>
      public string FileName;
      /// <summary>Item written through IDiscCacheItem.SaveToCache, read back by its stream constructors</summary>
      public bool IsStream;
      public Type ItemType;
      public int Priority;
      public DateTime Expiration;
      public int Usage;
      public DateTime LastUsed;
    }

    #endregion

    #region Members

    private const string DATA_FILE_EXTENSION = ".cache";
    private const string INDEX_FILE_EXTENSION = ".index";
    private const int LOG_ERROR_PRIORITY = 1;

    private readonly object syncRoot = new object();
    private Dictionary<string, CacheItem> items = new Dictionary<string, CacheItem>(StringComparer.Ordinal);
    private int memoryCount = 0;
    private int diskCount = 0;

    private string cacheDirectory;
    private string instanceDirectory;
    private PerformanceCounterProvider counters;
    private CacheFileLog fileLog = new CacheFileLog();
    private LogObject logObject;
    private DateTime cacheCreatedOn = DateTime.Now;

    private bool enabled = true;
    private int maxCacheCapacity = 1000;
    private int maxCacheDiskCapacity = 10000;
    private int removeFactorMemory = 10;
    private int removeFactorDisk = 10;
    private int priorityWeight = 1;
    private int usageWeight = 1;
    private bool shadowCopyEnabled = false;
    private bool randomCollectionCaching = false;
    private bool collectionSaveUsedQuery = false;
    private bool removeUnsavedCollection = false;

    #endregion

    #region Constructors

    /// <summary>
    /// Cache without a directory: every item is kept in memory until CacheDirectory is set.
    /// </summary>
    public CacheManager()
    {
    }

    /// <param name="cacheDirectory">Directory for the disk items</param>
    public CacheManager(string cacheDirectory)
      : this(cacheDirectory, null)
    {
    }

    /// <param name="cacheDirectory">Directory for the disk items</param>
    /// <param name="counters">Performance counters of memory and disk cache utilization, may be null</param>
    public CacheManager(string cacheDirectory, PerformanceCounterProvider counters)
    {
      this.CacheDirectory = cacheDirectory;
      this.counters = counters;
    }

    #endregion

    #region Properties

    /// <summary>
    /// A disabled cache stores nothing and finds nothing.
    /// </summary>
    public bool Enabled
    {
      get { return enabled; }
      set { enabled = value; }
    }

    /// <summary>
    /// Directory for the disk items. Each instance keeps its files in its own subdirectory, so
    /// programs sharing the directory do not touch each other's files.
    /// </summary>
    public string CacheDirectory
    {
      get { return cacheDirectory; }
      set
      {
        lock (syncRoot)
        {
          cacheDirectory = value;
          instanceDirectory = String.IsNullOrEmpty(value) ? null : Path.Combine(value, "cache_" + Guid.NewGuid().ToString("N"));
        }
      }
    }

    /// <summary>
    /// Time the cache was created or last cleared; anything cached elsewhere before it is stale.
    /// </summary>
    public DateTime CacheCretedOn
    {
      get { return cacheCreatedOn; }
    }

    /// <summary>Maximal count of items held in memory</summary>
    public int MaxCacheCapacity
    {
      get { return maxCacheCapacity; }
      set { maxCacheCapacity = value; }
    }

    /// <summary>Maximal count of items held on disk</summary>
    public int MaxCacheDiskCapacity
    {
      get { return maxCacheDiskCapacity; }
      set { maxCacheDiskCapacity = value; }
    }

    /// <summary>Percentage of the memory capacity freed when it is exceeded</summary>
    public int RemoveFactorMemory
    {
      get { return removeFactorMemory; }
      set { removeFactorMemory = value; }
    }

    /// <summary>Percentage of the disk capacity freed when it is exceeded</summary>
    public int RemoveFactorDisk
    {
      get { return removeFactorDisk; }
      set { removeFactorDisk = value; }
    }

    /// <summary>Weight of the item priority in the removal score</summary>
    public int PriorityWeight
    {
      get { return priorityWeight; }
      set { priorityWeight = value; }
    }

    /// <summary>Weight of the item usage count in the removal score</summary>
    public int UsageWeight
    {
      get { return usageWeight; }
      set { usageWeight = value; }
    }

    /// <summary>
    /// Items written to disk keep a copy in memory too (as long as the memory capacity allows),
    /// so reading them does not touch the disk.
    /// </summary>
    public bool ShadowCopyEnabled
    {
      get { return shadowCopyEnabled; }
      set { shadowCopyEnabled = value; }
    }

    /// <summary>Collections in random order may be cached (read by the business layer)</summary>
    public bool RandomCollectionCaching
    {
      get { return randomCollectionCaching; }
      set { randomCollectionCaching = value; }
    }

    /// <summary>Cached collections keep their SQL query text (read by the business layer)</summary>
    public bool CollectionSaveUsedQuery
    {
      get { return collectionSaveUsedQuery; }
      set { collectionSaveUsedQuery = value; }
    }

    /// <summary>A collection that failed to be cached is removed from the cache (read by the business layer)</summary>
    public bool RemoveUnsavedCollection
    {
      get { return removeUnsavedCollection; }
      set { removeUnsavedCollection = value; }
    }

    /// <summary>Log for cache errors, may be null</summary>
    public LogObject LogObject
    {
      get { return logObject; }
      set { logObject = value; }
    }

    #endregion

    #region Add

    /// <summary>
    /// Adds an item to the memory cache.
    /// </summary>
    /// <param name="objectType">Type of the object (key prefix)</param>
    /// <param name="key">Key of the object</param>
    /// <param name="obj">Object to cache</param>
    /// <param name="idAccount">Account the item belongs to (0 = shared)</param>
    /// <param name="idLanguage">Language the item belongs to (0 = any)</param>
    /// <param name="idSite">Site (0 = any)</param>
    /// <param name="idNest">Nest (0 = any)</param>
    /// <param name="index">Index (0 = none)</param>
    /// <param name="priority">Priority, a lower number is kept longer</param>
    /// <param name="expiration">Absolute expiration</param>
    /// <returns>True if the item was stored</returns>
    public bool Add(string objectType, string key, object obj, int idAccount, int idLanguage, int idSite, int idNest, int index,
      int priority, DateTime expiration)
    {
      return Add(objectType, key, obj, idAccount, idLanguage, idSite, idNest, index, priority, expiration, CacheType.Memory, true);
    }

    /// <param name="lifeTimeHours">Hours the item is valid</param>
    public bool Add(string objectType, string key, object obj, int idAccount, int idLanguage, int idSite, int idNest, int index,
      int priority, int lifeTimeHours)
    {
      return Add(objectType, key, obj, idAccount, idLanguage, idSite, idNest, index, priority, DateTime.Now.AddHours(lifeTimeHours), CacheType.Memory, true);
    }

    public bool Add(string objectType, string key, object obj, int idAccount, int idLanguage, int idSite, int idNest, int index,
      int priority, int lifeTimeHours, CacheType cacheType)
    {
      return Add(objectType, key, obj, idAccount, idLanguage, idSite, idNest, index, priority, DateTime.Now.AddHours(lifeTimeHours), cacheType, true);
    }

    public bool Add(string objectType, string key, object obj, int idAccount, int idLanguage, int idSite, int idNest, int index,
      int priority, DateTime expiration, CacheType cacheType)
    {
      return Add(objectType, key, obj, idAccount, idLanguage, idSite, idNest, index, priority, expiration, cacheType, true);
    }

    /// <param name="saveToFiles">False keeps a DiskStream item in memory (as its stream envelope) instead of a file</param>
    public bool Add(string objectType, string key, object obj, int idAccount, int idLanguage, int idSite, int idNest, int index,
      int priority, int lifeTimeHours, CacheType cacheType, bool saveToFiles)
    {
      return Add(objectType, key, obj, idAccount, idLanguage, idSite, idNest, index, priority, DateTime.Now.AddHours(lifeTimeHours), cacheType, saveToFiles);
    }

    /// <summary>
    /// Adds an item. Memory: kept as it is. Disk: serialized into a file (in memory while no
    /// CacheDirectory is set). DiskStream: an IDiscCacheItem written by SaveToCache into a data
    /// and an index stream, read back by its (Stream) or (Stream, Stream, int, int) constructor;
    /// one that allows saving to memory is kept as it is.
    /// </summary>
    public bool Add(string objectType, string key, object obj, int idAccount, int idLanguage, int idSite, int idNest, int index,
      int priority, DateTime expiration, CacheType cacheType, bool saveToFiles)
    {
      if (!enabled || obj == null)
        return false;

      CacheItem item = new CacheItem();
      item.ObjectType = objectType;
      item.Key = GetKey(objectType, key, idAccount, idLanguage, idSite, idNest, index);
      item.ItemType = obj.GetType();
      item.Priority = priority;
      item.Expiration = expiration;
      item.LastUsed = DateTime.Now;

      lock (syncRoot)
      {
        try
        {
          IDiscCacheItem discItem = obj as IDiscCacheItem;
          bool isStream = cacheType == CacheType.DiskStream && discItem != null;
          bool toDisk = cacheType != CacheType.Memory && instanceDirectory != null;

          if (isStream && !discItem.SaveToMemoryAllowed())
          {
            MemoryStream data = new MemoryStream();
            MemoryStream indexData = new MemoryStream();
            discItem.SaveToCache(data, indexData);
            MemoryCacheStreamEnvelope envelope = new MemoryCacheStreamEnvelope();
            envelope.Data = data.ToArray();
            envelope.Index = indexData.ToArray();

            item.IsStream = true;
            if (toDisk && saveToFiles)
            {
              item.FileName = NewFileName();
              File.WriteAllBytes(item.FileName, envelope.Data);
              File.WriteAllBytes(item.FileName + INDEX_FILE_EXTENSION, envelope.Index);
              if (shadowCopyEnabled) item.Value = envelope;
            }
            else
              item.Value = envelope;
          }
          else if (toDisk && !isStream)
          {
            item.FileName = NewFileName();
            using (FileStream stream = new FileStream(item.FileName, FileMode.CreateNew))
            {
              new BinaryFormatter().Serialize(stream, obj);
            }
            if (shadowCopyEnabled) item.Value = obj;
          }
          else
            item.Value = obj;
        }
        catch (Exception ex)
        {
          WriteError("CacheManager.Add " + item.Key, ex);
          if (item.FileName != null) DeleteFiles(item.FileName, 0);
          return false;
        }

        CacheItem old;
        if (items.TryGetValue(item.Key, out old))
          RemoveItem(old, 0);

        items.Add(item.Key, item);
        if (item.Value != null) memoryCount++;
        if (item.FileName != null) diskCount++;

        CheckCapacity();
        UpdateCounters();
      }
      return true;
    }

    #endregion

    #region Get

    public object Get(string objectType, string key)
    {
      return Get(objectType, key, 0, 0, 0, 0, 0, null, 0, 0);
    }

    public object Get(string objectType, string key, int idAccount)
    {
      return Get(objectType, key, idAccount, 0, 0, 0, 0, null, 0, 0);
    }

    /// <summary>
    /// Returns the cached object, or null when it is missing, expired or cannot be read back.
    /// </summary>
    public object Get(string objectType, string key, int idAccount, int idLanguage, int idSite, int idNest, int index)
    {
      return Get(objectType, key, idAccount, idLanguage, idSite, idNest, index, null, 0, 0);
    }

    /// <param name="itemType">Expected type of the item; an item of another type is a miss</param>
    public object Get(string objectType, string key, int idAccount, int idLanguage, int idSite, int idNest, int index, Type itemType)
    {
      return Get(objectType, key, idAccount, idLanguage, idSite, idNest, index, itemType, 0, 0);
    }

    /// <summary>
    /// Reads only the part of a DiskStream item from firstIndex on (itemsCount items), through its
    /// (Stream data, Stream index, int fromIndex, int itemsCount) constructor. itemsCount 0 reads all.
    /// </summary>
    public object Get(string objectType, string key, int idAccount, int idLanguage, int idSite, int idNest, int index, Type itemType,
      int firstIndex, int itemsCount)
    {
      if (!enabled)
        return null;

      string fullKey = GetKey(objectType, key, idAccount, idLanguage, idSite, idNest, index);
      lock (syncRoot)
      {
        CacheItem item;
        if (!items.TryGetValue(fullKey, out item))
          return null;

        if (item.Expiration <= DateTime.Now)
        {
          RemoveItem(item, 0);
          UpdateCounters();
          return null;
        }

        if (itemType != null && !itemType.IsAssignableFrom(item.ItemType))
          return null;

        item.Usage++;
        item.LastUsed = DateTime.Now;

        try
        {
          if (item.IsStream)
          {
            MemoryCacheStreamEnvelope envelope = item.Value as MemoryCacheStreamEnvelope;
            if (envelope == null)
            {
              envelope = new MemoryCacheStreamEnvelope();
              envelope.Data = File.ReadAllBytes(item.FileName);
              envelope.Index = File.ReadAllBytes(item.FileName + INDEX_FILE_EXTENSION);
            }

            using (MemoryStream data = new MemoryStream(envelope.Data, false))
            using (MemoryStream indexData = new MemoryStream(envelope.Index, false))
            {
              if (itemsCount > 0)
                return Activator.CreateInstance(item.ItemType, data, indexData, firstIndex, itemsCount);
              return Activator.CreateInstance(item.ItemType, data);
            }
          }

          if (item.Value != null)
            return item.Value;

          using (FileStream stream = new FileStream(item.FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
          {
            return new BinaryFormatter().Deserialize(stream);
          }
        }
        catch (Exception ex)
        {
          WriteError("CacheManager.Get " + fullKey, ex);
          RemoveItem(item, 0);
          UpdateCounters();
          return null;
        }
      }
    }

    #endregion

    #region Remove

    /// <summary>
    /// Removes an item. Returns false only when its file could not be deleted; the item is not
    /// found any more in any case.
    /// </summary>
    public bool Remove(string objectType, string key, int idAccount, int idLanguage, int idSite, int idNest, int index)
    {
      return Remove(objectType, key, idAccount, idLanguage, idSite, idNest, index, 0);
    }

    /// <param name="timeout">Milliseconds to keep trying to delete a locked file</param>
    public bool Remove(string objectType, string key, int idAccount, int idLanguage, int idSite, int idNest, int index, int timeout)
    {
      string fullKey = GetKey(objectType, key, idAccount, idLanguage, idSite, idNest, index);
      lock (syncRoot)
      {
        CacheItem item;
        if (!items.TryGetValue(fullKey, out item))
          return true;

        bool result = RemoveItem(item, timeout);
        UpdateCounters();
        return result;
      }
    }

    /// <summary>
    /// Removes all items of the object type (compared without regard to case).
    /// </summary>
    public void RemoveAllByObjectType(string objectType)
    {
      RemoveAllByObjectTypes(new string[] { objectType });
    }

    /// <summary>
    /// Removes all cached business objects of the type, stored under "$$__FULL.TYPE.NAME_&amp;_".
    /// </summary>
    public void RemoveAllByObjectType(Type type)
    {
      RemoveAllByObjectTypes(new Type[] { type });
    }

    public void RemoveAllByObjectTypes(Type[] types)
    {
      string[] objectTypes = new string[types.Length];
      for (int i = 0; i < types.Length; i++)
        objectTypes[i] = String.Format("$$__{0}_&_", types[i].ToString().ToUpper());
      RemoveAllByObjectTypes(objectTypes);
    }

    public void RemoveAllByObjectTypes(string[] objectTypes)
    {
      HashSet<string> typeSet = new HashSet<string>(objectTypes, StringComparer.OrdinalIgnoreCase);
      lock (syncRoot)
      {
        List<CacheItem> toRemove = new List<CacheItem>();
        foreach (CacheItem item in items.Values)
        {
          if (typeSet.Contains(item.ObjectType))
            toRemove.Add(item);
        }
        foreach (CacheItem item in toRemove)
          RemoveItem(item, 0);
        UpdateCounters();
      }
    }

    /// <summary>
    /// Removes all items and their files; CacheCretedOn becomes the current time.
    /// </summary>
    public void ClearCache()
    {
      lock (syncRoot)
      {
        items.Clear();
        memoryCount = 0;
        diskCount = 0;
        if (instanceDirectory != null && Directory.Exists(instanceDirectory))
        {
          try
          {
            Directory.Delete(instanceDirectory, true);
          }
          catch (Exception ex)
          {
            WriteError("CacheManager.ClearCache " + instanceDirectory, ex);
          }
        }
        cacheCreatedOn = DateTime.Now;
        UpdateCounters();
      }
    }

    public void Dispose()
    {
      ClearCache();
    }

    #endregion

    #region Private methods

    private static string GetKey(string objectType, string key, int idAccount, int idLanguage, int idSite, int idNest, int index)
    {
      return String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}", objectType, key, idAccount, idLanguage, idSite, idNest, index);
    }

    private string NewFileName()
    {
      Directory.CreateDirectory(instanceDirectory);
      return Path.Combine(instanceDirectory, Guid.NewGuid().ToString("N") + DATA_FILE_EXTENSION);
    }

    /// <summary>
    /// Drops the item from the cache and deletes its files; false if a file could not be deleted.
    /// </summary>
    private bool RemoveItem(CacheItem item, int timeout)
    {
      items.Remove(item.Key);
      if (item.Value != null) memoryCount--;
      if (item.FileName == null)
        return true;

      diskCount--;
      return DeleteFiles(item.FileName, timeout);
    }

    private bool DeleteFiles(string fileName, int timeout)
    {
      DateTime until = DateTime.Now.AddMilliseconds(timeout);
      while (true)
      {
        try
        {
          File.Delete(fileName);
          File.Delete(fileName + INDEX_FILE_EXTENSION);
          return true;
        }
        catch (IOException ex)
        {
          if (DateTime.Now >= until)
          {
            WriteError("CacheManager.Remove " + fileName, ex);
            return false;
          }
          Thread.Sleep(50);
        }
      }
    }

    private long Score(CacheItem item)
    {
      return (long)usageWeight * item.Usage - (long)priorityWeight * item.Priority;
    }

    /// <summary>
    /// Frees the memory or disk part of the cache when its capacity is exceeded.
    /// </summary>
    private void CheckCapacity()
    {
      if ((maxCacheCapacity <= 0 || memoryCount <= maxCacheCapacity) && (maxCacheDiskCapacity <= 0 || diskCount <= maxCacheDiskCapacity))
        return;

      CacheTracer tracer = new CacheTracer(fileLog);
      DateTime now = DateTime.Now;
      List<CacheItem> expired = new List<CacheItem>();
      foreach (CacheItem item in items.Values)
      {
        if (item.Expiration <= now)
          expired.Add(item);
      }
      foreach (CacheItem item in expired)
        RemoveItem(item, 0);
      tracer.Add(String.Format("{0}: {1} expired items removed", now, expired.Count));

      // down to the capacity less RemoveFactor percent of it
      int memoryTarget = maxCacheCapacity - maxCacheCapacity * removeFactorMemory / 100;
      int diskTarget = maxCacheDiskCapacity - maxCacheDiskCapacity * removeFactorDisk / 100;
      if (maxCacheCapacity > 0 && memoryCount > memoryTarget)
        FreeCapacity(false, memoryCount - memoryTarget, tracer);
      if (maxCacheDiskCapacity > 0 && diskCount > diskTarget)
        FreeCapacity(true, diskCount - diskTarget, tracer);

      tracer.Flush();
    }

    /// <summary>
    /// Removes count items of the lowest score (the least used first when equal) from memory or
    /// from disk. An item leaving memory stays in the cache while it still has its file.
    /// </summary>
    private void FreeCapacity(bool disk, int count, CacheTracer tracer)
    {
      List<CacheItem> candidates = new List<CacheItem>();
      foreach (CacheItem item in items.Values)
      {
        if (disk ? item.FileName != null : item.Value != null)
          candidates.Add(item);
      }
      candidates.Sort(delegate(CacheItem a, CacheItem b)
      {
        int result = Score(a).CompareTo(Score(b));
        return result != 0 ? result : a.LastUsed.CompareTo(b.LastUsed);
      });

      for (int i = 0; i < count && i < candidates.Count; i++)
      {
        CacheItem item = candidates[i];
        if (!disk && item.FileName != null)
        {
          item.Value = null;
          memoryCount--;
        }
        else
          RemoveItem(item, 0);
      }
      tracer.Add(String.Format("{0} {1} items removed", disk ? "Disk:" : "Memory:", Math.Min(count, candidates.Count)));
    }

    private void UpdateCounters()
    {
      if (counters == null)
        return;

      if (maxCacheCapacity > 0)
        counters.SetCounterValue(PerformanceCounterProvider.PC_MEMORY_CACHE_PERC_UTILIZATION_NAME, (long)memoryCount * 100 / maxCacheCapacity);
      if (maxCacheDiskCapacity > 0)
        counters.SetCounterValue(PerformanceCounterProvider.PC_DISK_CACHE_PERC_UTILIZATION_NAME, (long)diskCount * 100 / maxCacheDiskCapacity);
    }

    private void WriteError(string message, Exception ex)
    {
      fileLog.Write(ex, LoggingPriority.ERROR);
      if (logObject != null)
        logObject.WriteMessage(new MessageLogRequest(LOG_ERROR_PRIORITY, message, ex.ToString()));
    }

    #endregion
  }
}
