using System;
using System.Web;
using Quaretix.InShop.Misc.FileLog;
using System.IO;

namespace Quaretix.InShop.Misc.Cache
{
  /// <summary>
  /// CacheFileLog class
  /// </summary>
  internal class CacheFileLog
  {
    private FileLog.FileLog fileLog = null;

    /// <summary>
    /// Default constructor
    /// </summary>
    public CacheFileLog()
    {
      // HttpRuntime.AppDomainAppId is empty outside a hosted ASP.NET application, so no log file
      // is opened there and every Write call does nothing.
      if (!String.IsNullOrEmpty(HttpRuntime.AppDomainAppId))
      {
        string filePath = Path.Combine(HttpRuntime.AppDomainAppPath, "cachemanager.txt");

        // The size cap is 20,000,000 bytes (20 * 1000 * 1000), read from MAX_LOG_SIZE at
        // construction; changing the field later does not affect this log.
        fileLog = new FileLog.FileLog(filePath, 5000, LoggingPriority.NORMAL, MAX_LOG_SIZE);
      }
    }

    /// <summary>
    /// Write
    /// </summary>
    /// <param name="Text"></param>
    public void Write(string Text)
    {
      // The null check keeps logging optional, so callers need no hosting check of their own.
      if (fileLog != null)
        fileLog.Write(Text);
    }

    /// <summary>
    /// Write
    /// </summary>
    /// <param name="E"></param>
    /// <param name="Priority"></param>
    public void Write(Exception E, FileLog.LoggingPriority Priority)
    {
      if (fileLog != null)
        fileLog.Write(E, Priority);
    }

    /// <summary>
    /// Write
    /// </summary>
    /// <param name="Text"></param>
    /// <param name="Priority"></param>
    public void Write(string Text, FileLog.LoggingPriority Priority)
    {
      if (fileLog != null)
        fileLog.Write(Text, Priority);
    }

    /// <summary>
    /// Max log file size
    /// </summary>
    public static int MAX_LOG_SIZE = 20 * 1000 * 1000;
  }
}
