/*
 * Final step of a local export. It copies the whole OutputDir tree into DestDir and keeps the
 * previous copy of each overwritten file as a .bak file. It declares no progress steps and reports
 * SUCCESS unless copying throws.
 */
using System.IO;
using Quaretix.InShop.DataTransfer;
using System.IO.Win32;

namespace Quaretix.InShop.DataExchange
{
  public class FinishLocalExportAction : BaseExchangeAction
  {
    private UserData _UserData;

    protected override void Load()
    { 
      _Count = 0;
      base.Load();
    }

    public UserData UserData
    {
      get { return _UserData; }
    }

    public FinishLocalExportAction(UserData lUserData)
    {
      _UserData = lUserData;
    }

    public static void copyDirectory(string Src, string Dst, bool AllowLongPathNames)
    {
      string[] Files;
      string WorkingSrc;
      string WorkingDst;
      string BackupDst;
      // A trailing separator is needed because child paths are built by plain concatenation: "out"
      // and "a.xml" give "out\a.xml".
      if (!(Dst[Dst.Length - 1] == Path.DirectorySeparatorChar))
      {
          Dst = Dst + Path.DirectorySeparatorChar;
      }
      DirectoryFunctions.CreateDirectory(Dst,AllowLongPathNames);
      Files = DirectoryFunctions.GetFileSystemEntries(Src,AllowLongPathNames);
      foreach(string entry in Files)
      {
        WorkingSrc=entry;
        // Pokud je prvek adresář, provést rekurzivní volání
        if (DirectoryFunctions.Exists(WorkingSrc,AllowLongPathNames))
        {
          copyDirectory(WorkingSrc, Dst + Path.GetFileName(WorkingSrc), AllowLongPathNames);
        }
        else
        {
          WorkingDst = Dst + Path.GetFileName(WorkingSrc);
          BackupDst = WorkingDst + ".bak";
          // An existing target is first renamed to name.bak, replacing any older .bak, so only one
          // previous version is kept per file.
          if(File.Exists(WorkingDst)) { if (File.Exists(BackupDst)) File.Delete(BackupDst); File.Move(WorkingDst, BackupDst); }
          FileFunctions.Copy(WorkingSrc, Dst + Path.GetFileName(WorkingSrc), true, AllowLongPathNames);
        }
      }
    }

    protected override EnumFinishState ProcessAction()
    {
      copyDirectory(_UserData.OutputDir, _UserData.DestDir, _UserData.AllowLongPathNames);
      return EnumFinishState.SUCCESS;
    }

  }
}
