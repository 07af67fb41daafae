/*
 * Runs data-exchange actions on background workers and turns their events into progress reports
 * and XML protocol entries. ProcessBackgroundWorker.RunBackgroundWorker starts a
 * MyBackgroundWorker, whose DoWork hooks the action's events to that inner worker's handlers.
 * Those handlers pair the event args with the action in an ActionStructure and raise
 * ProgressChanged synchronously. worker_ProgressChanged then writes ProtocolWriterSec entries,
 * forwards the bare args through the outer worker's own ReportProgress, and passes cancellation
 * inward. When an action completes, worker_RunWorkerCompleted records its outcome and restarts the
 * same inner worker on the next action in ExActions, unless the outcome was CANCELLED or ABORT.
 * PageDownloadAction is an action that logs in, packs a remote folder, downloads it and unpacks
 * it.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

using System.Windows.Forms;

using System.Runtime.InteropServices;

using Quaretix.InShop;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Outer worker that drives a chain of actions and holds the chain's overall outcome. Its own
    /// action_* handlers write to ProtocolWriter, while the path started by RunBackgroundWorker
    /// writes to ProtocolWriterSec.
    /// </summary>
    public class ProcessBackgroundWorker: BackgroundWorker
    {
        /// <summary>
        /// Set to true just before each inner RunWorkerAsync call, and set to false only when a
        /// completion leaves nothing more to start.
        /// </summary>
        private bool _ExThreadRun = false;

        /// <summary>
        /// Actions that run after the first one. worker_RunWorkerCompleted takes them from index 0
        /// and removes each as it starts, so list order is run order.
        /// </summary>
        private List<BaseExchangeAction> _ExActions = new List<BaseExchangeAction>();

        private bool _WriteProtocolToDbEnabled;

        /// <summary>
        /// The inner worker most recently created by RunBackgroundWorker; queued actions reuse this
        /// same instance.
        /// </summary>
        private BackgroundWorker _ExtWorker;
        /// <summary>
        /// Each writer must be set before the path that uses it runs; a null writer fails on its
        /// first write.
        /// </summary>
        private ProtocolWriter _ProtocolWriter;
        private ProtocolWriter _ProtocolWriterSec;

        private Exception _Error = null;

        public bool ExThreadRun
        {
            get { return _ExThreadRun; }
            set { _ExThreadRun = value; }
        }

        public List<BaseExchangeAction> ExActions
        {
            get { return _ExActions; }
            set { _ExActions = value; }
        }

        public bool WriteProtocolToDbEnabled
        {
            get { return _WriteProtocolToDbEnabled; }
            set { _WriteProtocolToDbEnabled = value; }
        }

        public BackgroundWorker ExtWorker
        {
            get { return _ExtWorker; }
        }

        public ProtocolWriter ProtocolWriter
        {
            get { return _ProtocolWriter; }
            set { _ProtocolWriter = value; }
        }

        public ProtocolWriter ProtocolWriterSec
        {
            get { return _ProtocolWriterSec; }
            set { _ProtocolWriterSec = value; }
        }

        /// <summary>
        /// Reports InitActionArgs carrying the action's Guid, its Count as MaxValue and, for five
        /// table-based action types, its Table. It then opens a protocol element named after the
        /// runtime type, for example "PageDownloadAction".
        /// </summary>
        public void action_OnInitAction(BaseExchangeAction sender)
        {
            MainExchanger.InitActionArgs e = null;

            e = new MainExchanger.InitActionArgs();
            e.GuidAction = sender.Guid;
            e.MaxValue = sender.Count;

            // UserData is set only when sender is one of the five listed types; for any other type
            // it is left unassigned.
            if (sender is LocalExportAction)
                e.UserData = (sender as LocalExportAction).Table;
            if (sender is RemoteExportAction)
                e.UserData = (sender as RemoteExportAction).Table;
            if (sender is RemoteImportAction)
                e.UserData = (sender as RemoteImportAction).Table;
            if (sender is LocalImportAction)
                e.UserData = (sender as LocalImportAction).Table;

            if (sender is XslTransformAction)
              e.UserData = (sender as XslTransformAction).Table;

            ProtocolWriter.AddActionElement(sender.GetType().Name);

            // The signal is reset before reporting, so a signal left over from an earlier init
            // cannot satisfy the wait below.
            e.InitFinishedSignal.Reset();

            ReportProgress(0, e);

            // Copies GuidAction back from the args into the action after reporting.
            sender.Guid = e.GuidAction;

            // Waits at most 2000 ms. On timeout the action still goes on, and a warning is added
            // to its Notes, which action_OnFinishAction later writes through WriteNotes.
            if (!e.InitFinishedSignal.WaitOne(2000, false))
            {
                sender.Notes.Add("WARNING!: Akce typu " + sender.GetType().Name + " neobdrzela signal dokonceni inicializace");
            }
        }

        public void action_OnFinishAction(BaseExchangeAction sender)
        {
            // The FinishActionArgs carry the action's FinishState and Guid.
            MainExchanger.FinishActionArgs e = new MainExchanger.FinishActionArgs(sender.FinishState, sender.Guid);

            // Description is filled only when the action has an Error; otherwise it keeps its
            // default.
            if (sender.Error != null)
                e.Description = sender.Error.Message;

            ReportProgress(0, e);

            ProtocolWriter.WriteResult( sender.FinishState.ToString());

            // ABORT writes the exception, CANCELLED writes an error entry and WITHERRORS writes
            // both. SKIPPED and any other state add nothing beyond the result and the notes.
            switch (sender.FinishState)
            {
                case EnumFinishState.ABORT:
                    {
                        ProtocolWriter.WriteException( sender.Error);
                        break;
                    }

                case EnumFinishState.CANCELLED:
                    {
                        ProtocolWriter.WriteError( EnumFinishState.CANCELLED.ToString(), string.Empty);
                        break;
                    }

                case EnumFinishState.SKIPPED:
                    {
                        break;
                    }

                case EnumFinishState.WITHERRORS:
                    {
                        ProtocolWriter.WriteError( EnumFinishState.WITHERRORS.ToString(), string.Empty);
                        ProtocolWriter.WriteException( sender.Error);
                        break;
                    }

            }

            ProtocolWriter.WriteNotes(sender.Notes);

            // For download and upload finish actions, WriteErrorTable first ends a sub-action
            // element and then writes the rows of the error table.
            if (sender is FinishDownloadAction)
                WriteErrorTable((sender as FinishDownloadAction).UserData.ErrorTable);

            if (sender is FinishUploadAction)
                WriteErrorTable((sender as FinishUploadAction).UserData.ErrorTable);

            // Each invalid entry becomes an ITEM with four value nodes, the error type name and
            // the exception. Because GetType is called on item.Error, every entry needs a non-null
            // Error.
            if (sender is UploadDBFilesAction)
            {
                ProtocolWriter.Writer.WriteStartElement("INVALIDITEMS");

                for (int i = 0; i < (sender as UploadDBFilesAction).InValidData.Count; i++)
                {
                    UploadDBFilesAction.ErrorData item = (sender as UploadDBFilesAction).InValidData[i];

                    ProtocolWriter.Writer.WriteStartElement("ITEM");
                    ProtocolWriter.WriteSingleNode("ExternalID", item.ExternalID);
                    ProtocolWriter.WriteSingleNode("IDISObjectType", item.IDISObjectType);
                    ProtocolWriter.WriteSingleNode("Path", item.Path);
                    ProtocolWriter.WriteSingleNode("Property", item.Property);
                    ProtocolWriter.WriteSingleNode("ErrorName", item.Error.GetType().Name);
                    ProtocolWriter.WriteException( item.Error );
                    ProtocolWriter.Writer.WriteEndElement();
                }
            }

            // Closes the element opened in action_OnInitAction, then flushes the buffered output.
            ProtocolWriter.EndActionElement();
            ProtocolWriter.Flush();
        }

        /// <summary>
        /// Reports the start of a sub-step with the parent Guid, the sub-step name, its count and
        /// the previous sub-step's state. It then sets the action's CurrentGuid and opens a
        /// sub-action element.
        /// </summary>
        public void action_OnNext(BaseExchangeAction sender, string ActionName, out bool Cancel, long Count, EnumFinishState previousstate)
        {
            MainExchanger.NextActionArgs e = new MainExchanger.NextActionArgs();

            e.Action = ActionName;
            e.MaxActionValue = Count;
            e.ParentGuid = sender.Guid;
            e.PreviousState = previousstate;

            // The sub-step Guid comes from the table row at the action's Cursor, so Cursor must be
            // a valid index into that table.
            if (sender is LocalExportAction) 
                e.Guid = (sender as LocalExportAction).Table[sender.Cursor].guid;

            if (sender is RemoteImportAction) 
                e.Guid = (sender as RemoteImportAction).Table[sender.Cursor].Guid;

            if (sender is RemoteExportAction)
                e.Guid = (sender as RemoteExportAction).Table[sender.Cursor].guid;

            if (sender is LocalImportAction)
                e.Guid = (sender as LocalImportAction).Table[sender.Cursor].Guid;

            if (sender is XslTransformAction)
                e.Guid = (sender as XslTransformAction).Table[sender.Cursor].guid;

            // Types not listed above, or rows whose Guid is empty, get a fresh Guid, so every
            // sub-step carries a non-empty id.
            if (e.Guid == Guid.Empty)
                e.Guid = Guid.NewGuid();

            ReportProgress(0, e);

            // CurrentGuid tags the Processing, Preloading and FinishSubAction reports that follow
            // for this sub-step.
            sender.CurrentGuid = e.Guid;

            Cancel = CancellationPending;

            // A negative count skips the protocol element; for example, Count -1 is still
            // reported, but no sub-action element is written.
            if (e.MaxActionValue >= 0)
            {
                ProtocolWriter.AddSubActionElement(e.Action, (int)e.MaxActionValue);
                ProtocolWriter.Flush();
            }
        }

        /// <summary>
        /// Reports the end of the current sub-step with percent 100, then writes its state, notes
        /// and per-row counters and closes the sub-action element.
        /// </summary>
        public void action_FinishSubAction( BaseExchangeAction sender, EnumFinishState State )
        {
            MainExchanger.FinishSubActionArgs e = new MainExchanger.FinishSubActionArgs();

            e.ParentGuid = sender.Guid;
            e.State = State;
            e.Guid = sender.CurrentGuid;

            ReportProgress( 100, e );

            // Unlike action_OnFinishAction, WITHERRORS writes only an error entry here and no
            // exception.
            switch (State)
            {
                case EnumFinishState.ABORT:
                    {
                        ProtocolWriter.WriteException( sender.Error);
                        break;
                    }

                case EnumFinishState.CANCELLED:
                    {
                        ProtocolWriter.WriteError( EnumFinishState.CANCELLED.ToString(), string.Empty);
                        break;
                    }

                case EnumFinishState.SKIPPED:
                    {
                        break;
                    }

                case EnumFinishState.WITHERRORS:
                    {
                        ProtocolWriter.WriteError( EnumFinishState.WITHERRORS.ToString(), string.Empty);

                        break;
                    }

            }

            ProtocolWriter.WriteNotes( sender.Notes);

            // Import actions write four counters from the current table row, and export actions
            // write that row's position as EXPORTED. Any other action type writes no counters.
            if (sender is LocalImportAction) 
            {

                var item = (sender as LocalImportAction).Table[sender.Cursor];
                ProtocolWriter.WriteSingleNode("COUNTFORINSERT", item.CountForInsert);
                ProtocolWriter.WriteSingleNode("COUNTFORUPDATE", item.CountForUpdate);
                ProtocolWriter.WriteSingleNode("SuccessUpdate", item.SuccessUpdate);
                ProtocolWriter.WriteSingleNode("SuccessInserted", item.SuccessInserted);
                
            }
            else if (sender is RemoteImportAction)
            {
                var item = (sender as RemoteImportAction).Table[sender.Cursor];
                ProtocolWriter.WriteSingleNode("COUNTFORINSERT", item.CountForInsert);
                ProtocolWriter.WriteSingleNode("COUNTFORUPDATE", item.CountForUpdate);
                ProtocolWriter.WriteSingleNode("SuccessUpdate", item.SuccessUpdate);
                ProtocolWriter.WriteSingleNode("SuccessInserted", item.SuccessInserted);
            }
            else
            {
                if (sender is LocalExportAction)
                {
                    var item = sender as LocalExportAction;
                    var tableLine = item.Table[sender.Cursor];
                    ProtocolWriter.WriteSingleNode("EXPORTED", tableLine.position);
                }
                else if (sender is RemoteExportAction)
                {
                    var item = (sender as RemoteExportAction).Table[sender.Cursor];
                    ProtocolWriter.WriteSingleNode("EXPORTED", item.position);
                }
            }

            // The result is written last, just before the sub-action element is closed.
            ProtocolWriter.WriteResult(State.ToString());
            ProtocolWriter.EndSubActionElement();
            ProtocolWriter.Flush();
        }

        /// <summary>
        /// Ends a sub-action element and then, for a table with rows, writes one ITEM per row with
        /// one node per column, each node named after its column.
        /// </summary>
        private void WriteErrorTable( System.Data.DataTable errorTable )
        {
            _ProtocolWriter.EndSubActionElement();

            // A null or empty table writes nothing after the EndSubActionElement call.
            if ((errorTable != null) && (errorTable.Rows.Count > 0 ))
            {
                _ProtocolWriter.Writer.WriteStartElement("INVALIDITEMS");

                for (int i = 0; i < errorTable.Rows.Count; i++ )
                {
                    _ProtocolWriter.Writer.WriteStartElement("ITEM");

                    for (int j = 0; j < errorTable.Columns.Count; j++)
                    {
                        // Missing DataTable cells hold DBNull.Value rather than null, so they pass
                        // this check and are written as empty text.
                        if (errorTable.Rows[i][j] != null)
                            _ProtocolWriter.WriteSingleNode(errorTable.Columns[j].ColumnName,errorTable.Rows[i][j].ToString());
                    }
                    _ProtocolWriter.Writer.WriteEndElement();
                }

                _ProtocolWriter.Writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reports the position and description under CurrentGuid, then returns this worker's
        /// CancellationPending through Cancel.
        /// </summary>
        public void action_OnProcessing( BaseExchangeAction sender, long Position, string Description, out bool Cancel )
        {
            Cancel = false;

            MainExchanger.ProgressActionArgs e = new MainExchanger.ProgressActionArgs();

            e.Description = Description;
            e.Position = Position;
            e.Guid = sender.CurrentGuid;

            ReportProgress( 0, e);

            Cancel = CancellationPending;
        }

        /// <summary>
        /// Same as action_OnProcessing, but the args also carry maxCount.
        /// </summary>
        public void action_OnPreloading(BaseExchangeAction sender, long Position, long maxCount, string Description, out bool Cancel)
        {
            Cancel = false;

            MainExchanger.ProgressPreloadingActionArgs e = new MainExchanger.ProgressPreloadingActionArgs();

            e.Description = Description;
            e.Position = Position;
            e.MaxCount = maxCount;
            e.Guid = sender.CurrentGuid;

            ReportProgress(0, e);

            Cancel = CancellationPending;
        }

        /// <summary>
        /// Ignores the worker passed in and creates a new one, stored in ExtWorker. Its DoWork,
        /// ProgressChanged and RunWorkerCompleted events are wired to this instance. The action is
        /// wrapped in an ActionStructure and started; the new worker is returned.
        /// </summary>
        internal MyBackgroundWorker RunBackgroundWorker( MyBackgroundWorker worker, BaseExchangeAction action )
        {
            worker = new MyBackgroundWorker();
            _ExtWorker = worker;

            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            ActionStructure act = new ActionStructure();
            act._Action = action;

            ExThreadRun = true;
            worker.RunWorkerAsync(act);
            return worker;
        }

        /// <summary>
        /// Runs on the thread that raised the action's event, because
        /// MyBackgroundWorker.ReportProgress calls OnProgressChanged directly.
        /// </summary>
        public void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState must be an ActionStructure; every MyBackgroundWorker handler sends one,
            // pairing the action with its args.
            BaseExchangeAction action = (e.UserState as ActionStructure)._Action;
            ProtocolWriter protocol = _ProtocolWriterSec;
            EventArgs Arguments = (e.UserState as ActionStructure).EventArgs;

            // Opens a sub-action element even for a negative count, then returns early. As a
            // result, Next events are never forwarded and never checked for cancellation here.
            if (Arguments is MainExchanger.NextActionArgs)
            {
                protocol.AddSubActionElement((Arguments as MainExchanger.NextActionArgs).Action, (int)(Arguments as MainExchanger.NextActionArgs).MaxActionValue);
                protocol.Flush();
                return;
            }
            else if (Arguments is MainExchanger.FinishSubActionArgs)
            {
                // Here WITHERRORS writes the exception only when the action's Error is non-null.
                EnumFinishState State = (Arguments as MainExchanger.FinishSubActionArgs).State;
                switch (State)
                {
                    case EnumFinishState.ABORT:
                        {
                            protocol.WriteException(action.Error);
                            break;
                        }

                    case EnumFinishState.CANCELLED:
                        {
                            protocol.WriteError(EnumFinishState.CANCELLED.ToString(), string.Empty);
                            break;
                        }

                    case EnumFinishState.SKIPPED:
                        {
                            break;
                        }

                    case EnumFinishState.WITHERRORS:
                        {
                            protocol.WriteError(EnumFinishState.WITHERRORS.ToString(), string.Empty);
                            if (action.Error != null) protocol.WriteException(action.Error);

                            break;
                        }

                }

                protocol.WriteNotes(action.Notes);
                protocol.WriteResult(State.ToString());
                protocol.EndSubActionElement();
                protocol.Flush();
            }
            else if (Arguments is MainExchanger.FinishActionArgs)
            {
                // Mirrors action_OnFinishAction, but without the error tables of the download and
                // upload finish actions.
                protocol.WriteResult(action.FinishState.ToString());

                switch (action.FinishState)
                {
                    case EnumFinishState.ABORT:
                        {
                            protocol.WriteException(action.Error);
                            break;
                        }

                    case EnumFinishState.CANCELLED:
                        {
                            protocol.WriteError(EnumFinishState.CANCELLED.ToString(), string.Empty);
                            break;
                        }

                    case EnumFinishState.SKIPPED:
                        {
                            break;
                        }

                    case EnumFinishState.WITHERRORS:
                        {
                            protocol.WriteError(EnumFinishState.WITHERRORS.ToString(), string.Empty);
                            if (action.Error != null) protocol.WriteException(action.Error);

                            break;
                        }

                }

                protocol.WriteNotes(action.Notes);

                if (action is UploadDBFilesAction)
                {
                    protocol.Writer.WriteStartElement("INVALIDITEMS");

                    for (int i = 0; i < (action as UploadDBFilesAction).InValidData.Count; i++)
                    {
                        UploadDBFilesAction.ErrorData item = (action as UploadDBFilesAction).InValidData[i];

                        protocol.Writer.WriteStartElement("ITEM");
                        protocol.WriteSingleNode("ExternalID", item.ExternalID);
                        protocol.WriteSingleNode("IDISObjectType", item.IDISObjectType);
                        protocol.WriteSingleNode("Path", item.Path);
                        protocol.WriteSingleNode("Property", item.Property);
                        protocol.WriteSingleNode("ErrorName", item.Error.GetType().Name);
                        protocol.WriteException(item.Error);
                        protocol.Writer.WriteEndElement();
                    }
                }

                protocol.EndActionElement();
                protocol.Flush();
            }
            else if (Arguments is MainExchanger.InitActionArgs)
            {
                // Only the action element is opened; this path neither sets nor waits on
                // InitFinishedSignal.
                protocol.AddActionElement(action.GetType().Name);
            }

            // Forwards the bare args through the base BackgroundWorker.ReportProgress. That call
            // throws InvalidOperationException unless WorkerReportsProgress is true on this
            // instance. Progress and Preloading args reach this point with nothing written to the
            // protocol.
            ReportProgress(0, Arguments);

            // Passes outer cancellation inward. For example, when an action calls OnProcessing,
            // the inner handler reports and this line calls CancelAsync. The handler then reads
            // its own CancellationPending as true and returns Cancel = true in that same call.
            if (CancellationPending) 
                (sender as BackgroundWorker).CancelAsync(); 
        }

        /// <summary>
        /// Runs on the inner worker's background thread. It hooks the action's six events to the
        /// inner worker's handlers (not to this class's action_* methods), stores the action for
        /// RunWorkerCompleted, and blocks in RunAction until the action ends.
        /// </summary>
        public void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var actionStructure = (e.Argument as ActionStructure);
            actionStructure._Action.OnInitAction += new Quaretix.InShop.DataExchange.BaseExchangeAction.InitAction((sender as MyBackgroundWorker).action_OnInitAction);
            actionStructure._Action.OnFinishAction += new Quaretix.InShop.DataExchange.BaseExchangeAction.FinishAction((sender as MyBackgroundWorker).action_OnFinishAction);
            actionStructure._Action.OnNext += new Quaretix.InShop.DataExchange.BaseExchangeAction.NextSubAction((sender as MyBackgroundWorker).action_OnNext);
            actionStructure._Action.OnProcessing += new Quaretix.InShop.DataExchange.BaseExchangeAction.Processing((sender as MyBackgroundWorker).action_OnProcessing);
            actionStructure._Action.OnPreloading += new Quaretix.InShop.DataExchange.BaseExchangeAction.Preloading((sender as MyBackgroundWorker).action_OnPreloading);
            actionStructure._Action.OnFinishSubAction += new Quaretix.InShop.DataExchange.BaseExchangeAction.FinishSubAction((sender as MyBackgroundWorker).action_FinishSubAction);

            (sender as MyBackgroundWorker).Action = actionStructure._Action;
            actionStructure._Action.RunAction();
        }

        /// <summary>
        /// Cleared by a CANCELLED or ABORT completion and never set back to true in this class, so
        /// once it is cleared no further queued action starts.
        /// </summary>
        bool _Continue = true;
        public bool Continue
        {
            get { return _Continue; }
            set { _Continue = value; }
        }

        public Exception Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// Stays UNDEFINED until a completion with CANCELLED, ABORT or WITHERRORS. Later SUCCESS or
        /// SKIPPED completions leave an earlier value in place.
        /// </summary>
        EnumFinishState _FinishState = EnumFinishState.UNDEFINED;
        public EnumFinishState FinishState
        {
            get { return _FinishState; }
            set { _FinishState = value; }
        }

        public void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Reads the outcome from the action that DoWork stored on the inner worker; states not
            // listed change nothing.
            switch ((sender as MyBackgroundWorker).Action.FinishState)
            {
                case EnumFinishState.CANCELLED:
                    {
                        _Continue = false;
                        _FinishState = EnumFinishState.CANCELLED;
                        break;
                    }

                case EnumFinishState.ABORT:
                    {
                        _FinishState = EnumFinishState.ABORT;
                        // Only ABORT copies the action's Error into this worker's Error.
                        _Error = (sender as MyBackgroundWorker).Action.Error;
                        _Continue = false;

                        break;
                    }

                case EnumFinishState.WITHERRORS:
                    {
                        _FinishState = EnumFinishState.WITHERRORS;
                        break;
                    }
            }

            // Example: A finishes WITHERRORS with ExActions [B, C], so B starts and C remains. If
            // B then ends ABORT, C never runs, ExThreadRun becomes false and Error holds B's
            // error.
            if (Continue && (ExActions.Count > 0)) 
            {
                BaseExchangeAction action = ExActions[0];
                ExActions.Remove(action);

                ActionStructure act = new ActionStructure();
                act._Action = action;

                ExThreadRun = true;
                (sender as BackgroundWorker).RunWorkerAsync(act);
            }
            else 
                ExThreadRun = false;
        }
    }

    /// <summary>
    /// Downloads a remote folder as archives and unpacks it locally, reporting each stage as a
    /// sub-step.
    /// </summary>
    class PageDownloadAction : BaseExchangeAction
    {
        /// <summary>
        /// Load copies this into _Count, which action_OnInitAction reports as MaxValue.
        /// </summary>
        const int MAX_STEPS = 1;

        DataTransfer.UserData _UserData;
        DataTransfer.DataTransporter _Transfer;
        ExchangeConfig _ExchCfg;

        protected override void Load()
        {
            _Count = MAX_STEPS;
            base.Load();
        }

        /// <summary>
        /// Subscribes to the transporter's download events, so the file transfer inside
        /// DownloadFiles reports as a DOWNLOAD sub-step of this action.
        /// </summary>
        public PageDownloadAction ( DataTransfer.UserData userData, DataTransfer.DataTransporter Transfer )
        {
            _UserData = userData;
            _Transfer = Transfer;

            _Transfer.OnInitDownloadFiles += new DataTransfer.DataTransporter.InitDownloadFiles(_Transfer_OnInitDownloadFiles);
            _Transfer.OnDownloadingFiles  += new DataTransfer.DataTransporter.DownloadingFiles(_Transfer_OnDownloadingFiles);
        }

        /// <summary>
        /// Records whether the UNPACKING sub-step has already been opened for the current
        /// UnPackingData call.
        /// </summary>
        bool unPackingInit = false;

        /// <summary>
        /// Each Next must be matched by one RunFinishSubAction: the login, remote packing, download
        /// and unpacking sub-steps are each closed before the next one opens.
        /// </summary>
        protected override EnumFinishState ProcessAction() 
        {
            Next( EnumAction.LOGIN.ToString(), 1, out _Cancel, EnumFinishState.UNDEFINED );
            _Transfer.SendWWWRequest( DataTransfer.DataTransporter.EnumWWWAction.SIMPLELOGIN, null );
            RunFinishSubAction(EnumFinishState.SUCCESS);

            Next( EnumAction.REMOTEPACKING.ToString(), 1, out _Cancel, EnumFinishState.UNDEFINED );
            // The folder to pack is passed through _UserData.ActionParams; the request's own
            // argument is null.
            _UserData.ActionParams["packfolder"] = "layout\\pages";
            _Transfer.SendWWWRequest( DataTransfer.DataTransporter.EnumWWWAction.PACKFOLDER, null );

            RunFinishSubAction(EnumFinishState.SUCCESS);
            // _Cancel is first checked only here, so login and packing both run before a
            // cancellation takes effect.
            if (_Cancel) return EnumFinishState.CANCELLED;

            // For example, a LocalInDir of "data" downloads into "data\zip" and unpacks into
            // "data".
            _UserData.LocalFilesZipInDir = System.IO.Path.Combine( _UserData.LocalInDir, "zip" );
            _UserData.LocalFilesInDir = _UserData.LocalInDir;

            System.IO.Directory.CreateDirectory(_UserData.LocalFilesZipInDir);
            // The DOWNLOAD sub-step is opened from _Transfer_OnInitDownloadFiles during this call
            // and closed by the RunFinishSubAction below it.
            _Transfer.DownloadFiles(_UserData.RemoteZipOutDir, _UserData.LocalFilesZipInDir);

            RunFinishSubAction(EnumFinishState.SUCCESS);
            if (_Cancel) return EnumFinishState.CANCELLED;

            // The zip folder, including the downloaded archives, is deleted recursively after
            // unpacking.
            UnPackingData(_UserData.LocalFilesZipInDir, _UserData.LocalFilesInDir);
            System.IO.Directory.Delete(_UserData.LocalFilesZipInDir, true);

            RunFinishSubAction(EnumFinishState.SUCCESS);
            return EnumFinishState.SUCCESS;
        }

        /// <summary>
        /// Unpacks the archives in Source into Destination. The init flag is reset first, so each
        /// call opens a fresh UNPACKING sub-step on the first packer callback.
        /// </summary>
        public void UnPackingData ( string Source, string Destination )
        {
            DataTransfer.DataPacking dataPacking = new DataTransfer.DataPacking();
            
            dataPacking.AllowLongPathNames = _UserData.AllowLongPathNames;
            unPackingInit = false;
            dataPacking.Comprime = true;
            dataPacking.Directory = Destination;
            dataPacking.OnOperation += new DataTransfer.DataPacking.RunOperation(dataPacking_OnOperation);
            dataPacking.UnPack(Source);
        }

        /// <summary>
        /// The first callback only opens UNPACKING with its count and takes cancel from Next, so
        /// its position is not reported. Later callbacks report position and file name as progress.
        /// </summary>
        public void dataPacking_OnOperation(long position, long count, string filename, out bool cancel)
        {
            if (unPackingInit == false)
            {
                Next(EnumAction.UNPACKING.ToString(), count, out cancel, EnumFinishState.SUCCESS);
                unPackingInit = true;
            }
            else
            {
                Progress(position, filename, out _Cancel);
                cancel = _Cancel;
            }
        }

        /// <summary>
        /// Reports each downloaded file as progress and hands the cancel result back to the
        /// transporter.
        /// </summary>
        public void _Transfer_OnDownloadingFiles(long Position, out bool Cancel, string Name)
        {
            Progress(Position, Name, out _Cancel);
            Cancel = _Cancel;
        }

        /// <summary>
        /// Opens the DOWNLOAD sub-step with the file count announced by the transporter.
        /// </summary>
        public void _Transfer_OnInitDownloadFiles(long Count)
        {
            Next(EnumAction.DOWNLOAD.ToString(), Count, out _Cancel, EnumFinishState.SUCCESS);
        }
    }

    /// <summary>
    /// Inner worker that runs one action at a time. Its handlers wrap each event in an
    /// ActionStructure so that ProgressChanged subscribers know which action sent it.
    /// </summary>
    class MyBackgroundWorker : BackgroundWorker
    {
        protected object SyncRoot = new object();
        public EnumAction ActiveAction;

        BaseExchangeAction _Action;

        public BaseExchangeAction Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        /// <summary>
        /// Hides the base ReportProgress and calls OnProgressChanged directly. ProgressChanged
        /// handlers therefore run synchronously on the calling thread, with no
        /// WorkerReportsProgress check.
        /// </summary>
        public void ReportProgress( int percentProgress, object userState )
        {
          ProgressChangedEventArgs e = new ProgressChangedEventArgs( percentProgress, userState );
          OnProgressChanged(e);
        }

        /// <summary>
        /// Only LocalExportAction and RemoteImportAction supply a Table as UserData, and nothing
        /// waits on InitFinishedSignal.
        /// </summary>
        public void action_OnInitAction(BaseExchangeAction sender)
        {
            MainExchanger.InitActionArgs e = new MainExchanger.InitActionArgs();
            ActionStructure act = new ActionStructure();
            act._Action = sender;
            act.EventArgs = e;

            e.GuidAction = sender.Guid;
            e.MaxValue = sender.Count;

            if (sender is LocalExportAction)
                e.UserData = (sender as LocalExportAction).Table;
            if (sender is RemoteImportAction)
                e.UserData = (sender as RemoteImportAction).Table;

            ReportProgress(0, act);
        }

        public void action_OnFinishAction(BaseExchangeAction sender)
        {
            MainExchanger.FinishActionArgs e = new MainExchanger.FinishActionArgs(sender.FinishState, sender.Guid);
            ActionStructure act = new ActionStructure();
            act._Action = sender;
            act.EventArgs = e;
            ReportProgress(0, act);
        }

        /// <summary>
        /// Cancel is read after reporting. Because worker_ProgressChanged returns early for Next
        /// args, only a cancellation that was already pending shows up here.
        /// </summary>
        public void action_OnNext(BaseExchangeAction sender, string ActionName, out bool Cancel, long Count, EnumFinishState PreviousState)
        {
            MainExchanger.NextActionArgs e = new MainExchanger.NextActionArgs();
            ActionStructure act = new ActionStructure();
            act._Action = sender;
            act.EventArgs = e;

            e.Action = ActionName;
            e.MaxActionValue = Count;
            e.ParentGuid = sender.Guid;
            e.PreviousState = PreviousState;

            if (sender is LocalExportAction)
                e.Guid = (sender as LocalExportAction).Table[sender.Cursor].guid;

            if (sender is RemoteImportAction)
                e.Guid = (sender as RemoteImportAction).Table[sender.Cursor].Guid;

            if (e.Guid == Guid.Empty)
                e.Guid = Guid.NewGuid();

            ReportProgress(0, act);

            sender.CurrentGuid = e.Guid;

            Cancel = CancellationPending;
        }

        public void action_FinishSubAction(BaseExchangeAction sender, EnumFinishState State)
        {
            ActionStructure act = new ActionStructure();
            act._Action = sender;

            MainExchanger.FinishSubActionArgs e = new MainExchanger.FinishSubActionArgs();
            act.EventArgs = e;

            e.ParentGuid = sender.Guid;
            e.State = State;
            e.Guid = sender.CurrentGuid;

            ReportProgress(100, act);
        }

        /// <summary>
        /// Position is cast to int and used as the percent value, which this ReportProgress does
        /// not range-check; worker_ProgressChanged forwards with 0 anyway.
        /// </summary>
        public void action_OnProcessing(BaseExchangeAction sender, long Position, string Description, out bool Cancel)
        {
            Cancel = false;
            ActionStructure act = new ActionStructure();
            act._Action = sender;

            MainExchanger.ProgressActionArgs e = new MainExchanger.ProgressActionArgs();
            act.EventArgs = e;
            e.Description = Description;
            e.Position = Position;
            e.Guid = sender.CurrentGuid;

            ReportProgress((int)e.Position, act);

            Cancel = CancellationPending;
        }

        /// <summary>
        /// maxCount is not copied into the args on this path.
        /// </summary>
        public void action_OnPreloading(BaseExchangeAction sender, long Position, long maxCount, string Description, out bool Cancel)
        {
            Cancel = false;
            ActionStructure act = new ActionStructure();
            act._Action = sender;

            MainExchanger.ProgressPreloadingActionArgs e = new MainExchanger.ProgressPreloadingActionArgs();
            act.EventArgs = e;
            e.Description = Description;
            e.Position = Position;
            e.Guid = sender.CurrentGuid;

            ReportProgress((int)e.Position, act);

            Cancel = CancellationPending;
        }
    }

    /// <summary>
    /// Carries an action together with the args of one of its events through ProgressChanged
    /// UserState.
    /// </summary>
    public class ActionStructure
    {
        public BaseExchangeAction _Action;
        public EventArgs EventArgs;
    }
}
