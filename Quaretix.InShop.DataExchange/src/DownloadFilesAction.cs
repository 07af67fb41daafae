/*
 * Runs the download part of an exchange as three progress sub-steps: it asks the remote side to
 * pack files, downloads the packed files together with fileinfos.xml, and unpacks them locally.
 * DataTransporter and DataPacking report progress through event handlers that forward to Next and
 * Progress. The shared _Cancel field carries a cancel request from any handler back to
 * ProcessAction, which checks it after each step.
 */
using System;
using System.IO;
using Quaretix.InShop.DataTransfer;
using System.Collections;

namespace Quaretix.InShop.DataExchange
{
  public class DownloadFilesAction : BaseExchangeAction
  {
    /// <summary>
    /// Matches the three RunFinishSubAction calls in ProcessAction.
    /// </summary>
    const int MAX_STEPS = 3;

    UserData _UserData;
    DataTransporter _Transfer;
    ExchangeConfig _ExchCfg;

    protected override void Load()
    {
      _Count = MAX_STEPS;
      base.Load();
    }


    public DownloadFilesAction(UserData userData, ExchangeConfig ExchCfg)
    {
      _ExchCfg = ExchCfg;

      _UserData = userData;
      _Transfer = new DataTransporter(userData);

      _Transfer.OnInitDownloadFiles += new DataTransporter.InitDownloadFiles(_Transfer_OnInitDownloadFiles);
      _Transfer.OnDownloadingFiles += new DataTransporter.DownloadingFiles(_Transfer_OnDownloadingFiles);
    }

    protected override EnumFinishState ProcessAction()
    {
      // When the configuration has no child nodes, nothing is requested or downloaded and the
      // action reports SUCCESS at once.
      if (_ExchCfg.Configuration.ChildNodes.Count > 0)
      {
        Next(EnumAction.REMOTEPACKING.ToString(), 1, out _Cancel, EnumFinishState.UNDEFINED);
        _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.PACKINGADDINGFILES, (Hashtable)null);
        RunFinishSubAction(EnumFinishState.SUCCESS);
        if (_Cancel) return EnumFinishState.CANCELLED;

        // Zips land in LocalInDir\files and are unpacked into LocalInDir\files\files; the
        // CreateDirectory call makes both levels.
        _UserData.LocalFilesZipInDir = Path.Combine(_UserData.LocalInDir, "files");
        _UserData.LocalFilesInDir = Path.Combine(_UserData.LocalFilesZipInDir, "files");
        Directory.CreateDirectory(_UserData.LocalFilesInDir);

        _Transfer.DownloadFiles(_UserData.RemoteOutDir +@"\files\zip", _UserData.LocalFilesZipInDir);
        _Transfer.DownloadFile(_UserData.RemoteOutDir+@"\files\fileinfos.xml", Path.Combine(_UserData.LocalFilesInDir, "fileinfos.xml"));
        
        RunFinishSubAction(EnumFinishState.SUCCESS);
        if (_Cancel) return EnumFinishState.CANCELLED;

        UnPackingData(_UserData.LocalFilesZipInDir, _UserData.LocalFilesInDir);
        RunFinishSubAction(EnumFinishState.SUCCESS);
        if (_Cancel) return EnumFinishState.CANCELLED;
      }
        return EnumFinishState.SUCCESS;
    }

    private bool unPackingInit = false;

    public void UnPackingData(string Source, string Destination)
    {
      DataPacking pck = new DataPacking();
      pck.AllowLongPathNames = _UserData.AllowLongPathNames;
      // Reset on each call, so that the first callback of this unpack opens a new UNPACKING stage
      // sized by the total count.
      unPackingInit = false;
      pck.Comprime = true;
      pck.Directory = Destination;
      pck.OnOperation += new DataPacking.RunOperation(dataPacking_OnOperation);
      pck.UnPack(Source);
    }
    public void dataPacking_OnOperation(long position, long count, string filename, out bool cancel)
    {
      if ((!unPackingInit))
      {
        // On the first callback the cancel value comes from Next and is kept in _Cancel.
        Next(EnumAction.UNPACKING.ToString(), count, out _Cancel, EnumFinishState.SUCCESS);
        cancel = _Cancel;
        unPackingInit = true;
      }
      else
      {
        Progress(position, filename, out _Cancel);
        cancel = _Cancel;
      }
    }



    /// <summary>
    /// Download progress: Progress reports the position and file name, and its cancel flag is both
    /// kept in _Cancel and handed back to the transporter.
    /// </summary>
    public void _Transfer_OnDownloadingFiles(long Position, out bool Cancel, string Name)
    {
      Progress(Position, Name, out _Cancel);
      Cancel = _Cancel;
    }

    /// <summary>
    /// Opens the DOWNLOAD stage with Count as its total; the later OnDownloadingFiles callbacks
    /// advance it.
    /// </summary>
    public void _Transfer_OnInitDownloadFiles(long Count)
    {
      Next(EnumAction.DOWNLOAD.ToString(), Count, out _Cancel, EnumFinishState.SUCCESS);
    }

  }
}
