/*
 * Runs a data connector export as an exchange action and waits for it to finish. The constructor
 * subscribes to the connector's begin, completed and failed events, and ProcessAction starts the
 * export, then polls until a handler sets Completed. The handlers report progress and finish
 * sub-actions through the base class and map the connector's final state to EnumFinishState. On
 * success they also store a time per ESLastExports key in the database.
 */
using System;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc;
using System.Windows.Forms;
using System.Web;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Xsl;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    public class ExportFromInshopToES : BaseExchangeAction
    {
        UserData _Data;
        ExchangeConfig _ExchCfg;
        BusinessCore _Core;
        private DataConnector _DataConnector = null;

        bool Completed = false;
        EnumFinishState state = EnumFinishState.UNDEFINED;

       

        public ExportFromInshopToES(UserData data, ExchangeConfig exchCfg, BusinessCore Core)            
        {
            _Core = Core;
            _Data = data;
            
            _ExchCfg = exchCfg;
            _DataConnector = data.DataConnector;
            _DataConnector.ExecuteBegin += new EventHandler<global::Quaretix.InShop.DataConnectors.ExecutedBeginEventArgs>(DataConnector_ExecuteBegin);
            _DataConnector.ExecuteCompleted += new EventHandler<ExecutedCompletedEventArgs>(DataConnector_ExecuteCompleted);
            _DataConnector.ExecuteFailed += new EventHandler<ExecutedFailEventArgs>(DataConnector_ExecuteFailed);
                
        }

        protected override void Load()
        {
            // _Count is assigned before base.Load is called, so the base class already sees 2.
            _Count = 2;
            base.Load();
        }

        protected override EnumFinishState ProcessAction()
        {
            // Polls once a second. The result is state, which the completed or failed handler
            // writes before setting Completed; if neither sets it, this loop keeps waiting.
            _DataConnector.ExecuteExport();

            while (!Completed)
            {
                System.Threading.Thread.Sleep(1000);
            }

            return state;
        }

        private void DataConnector_ExecuteBegin(object sender, ExecutedBeginEventArgs e)
        {            
            // Only the transform and provider-update phases advance progress. Next writes the
            // cancel request into _Cancel, and Cancel is handed back on every begin event, ignored
            // phases included.
            switch (e.ActionIdentifier)
            {
                case global::Quaretix.InShop.DataConnectors.ActionsIdentifier.TransformData:
                    Next("DC_" + e.ActionIdentifier, 1, out _Cancel, EnumFinishState.UNDEFINED);
                    break;
                case global::Quaretix.InShop.DataConnectors.ActionsIdentifier.DataProviderUpdateData:
                    Next("DC_" + e.ActionIdentifier, 1, out _Cancel, EnumFinishState.SUCCESS);
                    break;
                default:
                    break;
            }

            e.CancelRequired = Cancel;            
        }

        private void DataConnector_ExecuteCompleted(object sender, ExecutedCompletedEventArgs e)
        {           
            // Every completion event runs a finish sub-action; only Export and
            // DataProviderUpdateData can report it as WITHERRORS.
            switch (e.ActionIdentifier)
            {
                case global::Quaretix.InShop.DataConnectors.ActionsIdentifier.Export:
                case global::Quaretix.InShop.DataConnectors.ActionsIdentifier.DataProviderUpdateData:
                    // Errors, failures and storno are reported as WITHERRORS for the finish sub-action;
                    // the final state below separates them.
                    if (e.State == Quaretix.InShop.DataConnectors.States.WithErrors || e.State == Quaretix.InShop.DataConnectors.States.Failed || e.State == Quaretix.InShop.DataConnectors.States.Cancelled)
                        RunFinishSubAction(EnumFinishState.WITHERRORS);
                    else
                        RunFinishSubAction(EnumFinishState.SUCCESS);
                    break;
                default:
                    //V pripade, pokud se nepodari preskakovat na dalsi fazi protoze se preskoci export, pak nema smysl resit faze export, protoze je uz delegovan v akci export 
                    RunFinishSubAction(EnumFinishState.SUCCESS);
                    break;
            }

            // Only an event with IsExecuteCompleted ends the wait; earlier ones just run finish
            // sub-actions.
            if (e.IsExecuteCompleted)
            {
                if (e.State == Quaretix.InShop.DataConnectors.States.Success){
                    
                    // Each key is saved as ES_EXPORT_ plus the upper-cased key, so orders becomes
                    // ES_EXPORT_ORDERS, with its time looked up under the upper-cased key.
                    foreach (string key in _Data.ESLastExports.Keys) {
                        
                        WriteExportForObject(String.Format("ES_EXPORT_{0}", key.ToUpper()), _Data.ESLastExports[key.ToUpper()]);
                    }
                }

                // Failed and WithErrors map to WITHERRORS, Cancelled to ABORT, anything else to
                // UNDEFINED.
                switch (e.State) {
                    case Quaretix.InShop.DataConnectors.States.Success: state = EnumFinishState.SUCCESS;
                        break;
                    case Quaretix.InShop.DataConnectors.States.Failed:
                    case Quaretix.InShop.DataConnectors.States.WithErrors: state = EnumFinishState.WITHERRORS;
                        break;
                    case Quaretix.InShop.DataConnectors.States.Cancelled: state = EnumFinishState.ABORT;
                        break;
                    default: state = EnumFinishState.UNDEFINED;
                        break;
                }
                // Set after the state, so the polling thread never returns before the result.
                Completed = true;

                // Logged after Completed is set, so ProcessAction may already be returning.
                DataConnectorLogerClient.LogRecord(_DataConnector, _Data.ConfigTable.WWWAddress, "Export", e);
                
            }
        }



        /// <summary>
        /// Runs the finish sub-action with ABORT and releases the waiting ProcessAction.
        /// </summary>
        private void DataConnector_ExecuteFailed(object sender, ExecutedFailEventArgs e)
        {
            // A storno exception counts as a user abort; any other exception aborts as well.
            state = e.Exception is global::Quaretix.InShop.DataConnectors.Exceptions.ExecutedStornoException ? EnumFinishState.ABORT : EnumFinishState.ABORT;
            RunFinishSubAction(state);
            Completed = true;
        }

        /// <summary>
        /// Stores one key/value pair through the SVR_Insert_Garbage procedure. The time is sent as
        /// text with second precision and no time zone, and the reader returned is not read.
        /// </summary>
        private void WriteExportForObject(string key, DateTime value) 
        {
            _Core.DBEngineMod.ExecuteReader(CommandType.StoredProcedure, "[SVR_Insert_Garbage]",
                new SqlParameter("@strKey",key),
                new SqlParameter("@strValue", value.ToString(@"yyyy-MM-ddTHH:mm:ss"))
            );
        }


    }
}
