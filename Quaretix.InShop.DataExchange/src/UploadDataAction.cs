/*
 * Runs the upload half of the exchange. The output directory is packed into a zip, then the shop
 * login, the upload of the zip directory, the import initialisation and the remote unpacking are
 * requested through the transporter, each as its own sub-action. The packing and upload callbacks
 * open their sub-action with the reported count on first use and report progress afterwards. The
 * cancel answer they hand back is always the _Cancel field. Load sizes the step total, one lower
 * when AlreadyLogin is set.
 */
using System;
using Quaretix.InShop.DataTransfer;
using System.IO;
using System.IO.Win32;
using System.Xml.XPath;

namespace Quaretix.InShop.DataExchange
{
    public class UploadDataAction : BaseExchangeAction
    {
        private const int  STEPS_COUNT  = 6; 

        private DataTransporter _Transporter;
        private UserData _UserData;
        private bool isInitializePacking;       

        private bool _AlreadyLogin;

        public void _Transporter_OnInitUploadFiles(long Count)
        {
            RunNext(EnumAction.UPLOADDATA.ToString(), Count, out _Cancel, EnumFinishState.SUCCESS);
        }

        public void _Transporter_OnUploadingFiles(long Position, out bool Cancel, string Name)
        {
            // Progress writes the out parameter first, but the value handed back to the
            // transporter is then replaced by _Cancel.
            Progress(Position, Name, out Cancel);
            Cancel = _Cancel;
        }

        private void PackingData(string Directory)
        {
            // Reset before each pack so that the first callback of this run opens the DATAPACKING
            // sub-action.
            isInitializePacking = false;
            
            DataPacking dataPacking = new DataPacking();
            dataPacking.AllowLongPathNames = _UserData.AllowLongPathNames;
            dataPacking.Comprime = true;
            dataPacking.Directory = Directory;
            dataPacking.MaxSize = _UserData.ConfigTable.ZipMaxSize;          
            // The archive is written to ZipOutputDir, the same directory that SendFiles later
            // uploads from.
            dataPacking.ZipFile = Path.Combine(_UserData.ZipOutputDir, "output.zip");
            dataPacking.OnOperation+=new DataPacking.RunOperation(RunOperation);

            dataPacking.Pack();
            
        }

        public void RunOperation(long position, long count, string filename, out bool cancel)
        {
            if (!isInitializePacking)
            {
                RunNext(EnumAction.DATAPACKING.ToString(), count, out cancel, EnumFinishState.SUCCESS);
                isInitializePacking = true;
            }
            else
            {
                cancel = false;
                Progress(position, filename, out cancel);
            }
            // Whatever the branch above produced, DataPacking receives _Cancel.
            cancel = _Cancel;
        }

        public bool AlreadyLogin
        {
            get { return _AlreadyLogin; }
            set { _AlreadyLogin = value; }
        }

        public UploadDataAction(DataTransporter dataTransporter, UserData userData)
        {
            _UserData = userData;
            _Transporter = dataTransporter;
        }

        protected override EnumFinishState ProcessAction()
        {
            PackingData(_UserData.OutputDir);
            RunFinishSubAction(EnumFinishState.SUCCESS);

            // Cancellation is checked only right after each Next call, so the packing and upload
            // steps finish their sub-actions without a check.
            Next(EnumAction.LOGIN.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
            if (Cancel) return EnumFinishState.CANCELLED;
            _Transporter.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);
            RunFinishSubAction(EnumFinishState.SUCCESS);

            // The handlers are subscribed just before SendFiles, so the first upload callback
            // opens the UPLOADDATA sub-action with the count it reports.
            _Transporter.OnInitUploadFiles += new DataTransporter.InitUploadFiles(_Transporter_OnInitUploadFiles);
            _Transporter.OnUploadingFiles += new DataTransporter.UploadingFiles(_Transporter_OnUploadingFiles);

            _Transporter.SendFiles(_UserData.ZipOutputDir, _UserData.RemoteZipInDir);
            RunFinishSubAction(EnumFinishState.SUCCESS);

            Next(EnumAction.INIIMPORT.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
            if (Cancel) return EnumFinishState.CANCELLED;

            _Transporter.SendWWWRequest(DataTransporter.EnumWWWAction.INITIMPORT, null);
            RunFinishSubAction(EnumFinishState.SUCCESS);

            Next(EnumAction.REMOTEUNPACKING.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
            if(Cancel)return EnumFinishState.CANCELLED;

            _Transporter.SendWWWRequest(DataTransporter.EnumWWWAction.UNPACKINGDATA, null);

            // The single unit announced for REMOTEUNPACKING is reported as done before the
            // sub-action is finished.
            Progress(1, "", out _Cancel);
            RunFinishSubAction(EnumFinishState.SUCCESS);

            return EnumFinishState.SUCCESS;
        }

        protected override void Load()
        {
            if (AlreadyLogin)
                _Count = STEPS_COUNT - 1;
            else
                _Count = STEPS_COUNT;

            base.Load();
        }
    }
}
