/*
 * Buffers lines in memory and writes them, in added order, to the CacheFileLog only on Flush.
 */
using System.Collections.Generic;

namespace Quaretix.InShop.Misc.Cache
{
  internal class CacheTracer
  {
    private CacheFileLog fileLog;

    private List<string> lines = new List<string>();

    internal CacheTracer(CacheFileLog log)
    {
      fileLog = log;
    }

    internal void Add(string Line)
    {
      lines.Add(Line);
    }

    internal void Flush()
    {
      foreach (string l in lines)
      {
        fileLog.Write(l);
      }
      // Clearing afterwards stops a later Flush from writing the same lines again.
      lines.Clear();
    }
  }
}
