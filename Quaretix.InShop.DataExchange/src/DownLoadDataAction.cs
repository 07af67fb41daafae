/*
 * Runs the download half of the exchange as a sequence of sub-actions: a remote packing request,
 * the download of the packed files and their local unpacking. The constructor subscribes to the
 * transporter's download events, and each unpack subscribes to DataPacking's operation callback.
 * These callbacks turn counts and positions into Next and Progress calls on the base action and
 * store the cancel answer in _Cancel, which ProcessAction checks after every step. Load sets the
 * step total to three before the base load runs.
 */
using System;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    public class DownLoadDataAction: BaseExchangeAction
    {
        private const int MAX_STEPS = 3;

        private UserData _UserData;
        private DataTransporter _Transfer;
        private ExchangeConfig _ExchCfg;

        public DownLoadDataAction(UserData userData, DataTransporter transfer, ExchangeConfig ExchCfg)
        {
            _ExchCfg = ExchCfg;
            _UserData = userData; 
            _Transfer = transfer;
            _Transfer.OnDownloadingFiles += new DataTransporter.DownloadingFiles(_Transfer_OnDownloadingFiles);
            _Transfer.OnInitDownloadFiles += new DataTransporter.InitDownloadFiles(_Transfer_OnInitDownloadFiles);
        }

        protected override void Load()
        {
            _Count = MAX_STEPS;
            base.Load();
        }

        protected override EnumFinishState ProcessAction()
        {
            // With an empty configuration, nothing is requested, downloaded or unpacked, and the
            // action still reports SUCCESS.
            if (_ExchCfg.Configuration.ChildNodes.Count > 0)
            {
                Next(EnumAction.REMOTEPACKING.ToString(), 1, out _Cancel, EnumFinishState.UNDEFINED);
                if (Cancel)
                    return EnumFinishState.CANCELLED;

                //spakování
                _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.PACKINGDATA, null);          
                RunFinishSubAction(EnumFinishState.SUCCESS);
                if (Cancel)
                    return EnumFinishState.CANCELLED;


                _Transfer.DownloadFiles(_UserData.RemoteZipOutDir, _UserData.LocalZipInDir);
                //stahování            
                RunFinishSubAction(EnumFinishState.SUCCESS);
                if (Cancel)
                    return EnumFinishState.CANCELLED;

                //rozpakování               
                UnPackingData(_UserData.LocalZipInDir, _UserData.LocalInDir);
                //rozpakování                          
                RunFinishSubAction(EnumFinishState.SUCCESS);
                if (Cancel)
                    return EnumFinishState.CANCELLED;
            }               

            return EnumFinishState.SUCCESS;
        }

        public void UnPackingData(string Source, string Destination)
        {
            DataPacking dataPacking = new DataPacking();
            dataPacking.AllowLongPathNames = _UserData.AllowLongPathNames;
            // Reset before each unpack so that the first operation callback of this run opens the
            // UNPACKING sub-action again.
            unPackingInit = false;
            dataPacking.Comprime = true;
            dataPacking.Directory = Destination;
            dataPacking.OnOperation+=new DataPacking.RunOperation(dataPacking_OnOperation);

            dataPacking.UnPack(Source);
        }

        bool unPackingInit = false;

        public void _Transfer_OnDownloadingFiles(long Position, out bool Cancel, string Name)
        {
            Progress(Position, Name, out _Cancel);
            Cancel = _Cancel;
        }

        public void _Transfer_OnInitDownloadFiles(long Count)
        {
            Next(EnumAction.DOWNLOAD.ToString(), Count, out _Cancel, EnumFinishState.SUCCESS);
        }

        public void dataPacking_OnOperation(long position, long count, string filename, out bool cancel)
        {
            // The first callback only opens the sub-action with the total count; its position is
            // not reported as progress. Example: with count 5, the first call runs Next with 5,
            // and later calls report their positions through Progress.
            if (!unPackingInit)
            {                
                Next(EnumAction.UNPACKING.ToString(), count, out cancel, EnumFinishState.SUCCESS);
                unPackingInit = true;
            }
            else
            {
                Progress(position, filename, out cancel);
            }
            // The value written by Next or Progress is kept in _Cancel.
            _Cancel = cancel;
        }


    }
}
