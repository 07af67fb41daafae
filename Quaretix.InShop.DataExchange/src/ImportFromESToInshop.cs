/*
 * Runs an import through the user data's DataConnector as an exchange action, mapping connector
 * events to progress steps and a final state. ProcessAction starts ExecuteImport and polls every
 * second until a completed or failed handler sets Completed, then returns the state those handlers
 * stored. Begin events for data selection and transformation advance progress through Next, and
 * the resulting cancel flag is passed back to the connector. For connectors that do not implement
 * IContinuousDataAccessProvider, each completed or failed event also runs the finish sub-action.
 */
using System;
using System.Data.SqlClient;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Skeleton for import to Quaretix E/Shop
    /// </summary>
    public class ImportFromESToInshop : BaseExchangeAction
    {
        /// <summary>
        /// user data
        /// </summary>
        private Quaretix.InShop.DataTransfer.UserData _Data;
        /// <summary>
        /// exchange configuration node
        /// </summary>
        private ExchangeConfig _ExchCfg;
        /// <summary>
        /// business core
        /// </summary>
        private Quaretix.InShop.BusinessLayer.BusinessCore _Core;
        /// <summary>
        /// data reader
        /// </summary>
        private DataConnector _DataConnector = null;
        
        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="data">user data</param>
        /// <param name="exchCfg">exchange configuration</param>
        public ImportFromESToInshop(Quaretix.InShop.DataTransfer.UserData data, ExchangeConfig exchCfg, BusinessCore Core)
        {
            this._Core = Core;
            this._Data = data;
            this._ExchCfg = exchCfg;
            // data must not be null and must carry a connector, and the handlers are attached here
            // so that events raised during ProcessAction reach this action.
            this._DataConnector = data.DataConnector;
            _DataConnector.ExecuteBegin += DataConnector_ExecuteBegin;
            _DataConnector.ExecuteCompleted += DataConnector_ExecuteCompleted;
            _DataConnector.ExecuteFailed += DataConnector_ExecuteFailed;
        }

        /// <summary>
        /// after load setup
        /// </summary>
        protected override void Load()
        {
            // The count is set before base.Load runs.
            this._Count = 2;
            base.Load();
        }
        /// <summary>
        /// Written by the connector callbacks and read by the polling loop in ProcessAction.
        /// </summary>
        private bool Completed = false;
        private EnumFinishState state = EnumFinishState.UNDEFINED;
        /// <summary>
        /// execute action
        /// </summary>
        /// <returns>actual status</returns>
        protected override EnumFinishState ProcessAction()
        {
            // ExecuteImport can return before the import ends, so the loop waits; if neither the
            // completed nor the failed event with a final result arrives, it does not stop.
            _DataConnector.ExecuteImport();
            while (!Completed)
            {
                System.Threading.Thread.Sleep(1000);
            }

            return state;
        }
        private void DataConnector_ExecuteBegin(object sender, ExecutedBeginEventArgs e)
        {
            // Data selection reports an UNDEFINED step, while the transformation step reports
            // SUCCESS.
            if (e.ActionIdentifier == ActionsIdentifier.DataProviderSelectData)
            {
                Next("DC_" + e.ActionIdentifier.ToString(), 1, out _Cancel, EnumFinishState.UNDEFINED);
            }

            if (e.ActionIdentifier == ActionsIdentifier.TransformData)
            {
                Next("DC_" + e.ActionIdentifier.ToString(), 1, out _Cancel, EnumFinishState.SUCCESS);
            }

            // The current Cancel value is handed back so the connector can stop at this step.
            e.CancelRequired = Cancel;
        }

        private void DataConnector_ExecuteCompleted(object sender, ExecutedCompletedEventArgs e)
        {
            // For these connectors the finish sub-action runs on every completed event, including
            // ones that are not final.
            if (sender is DataConnector && !(sender is IContinuousDataAccessProvider))
                RunFinishSubAction(EnumFinishState.SUCCESS);

            // Only a final completion sets SUCCESS, ends the wait and logs the run.
            if (e.IsExecuteCompleted)
            {
                state = EnumFinishState.SUCCESS;
                Completed = true;
                DataConnectorLogerClient.LogRecord(_DataConnector, _Data.ConfigTable.WWWAddress, "Import", e);
            }                           
            
        }

        private void DataConnector_ExecuteFailed(object sender, ExecutedFailEventArgs e)
        {
            // A storno exception is reported as CANCELLED, and any other failure as WITHERRORS.
            state = e.Exception is ExecutedStornoException ? EnumFinishState.CANCELLED : EnumFinishState.WITHERRORS;
            
            // Set after state, so the loop in ProcessAction returns the recorded state.
            Completed = true;

            if (sender is DataConnector && !(sender is IContinuousDataAccessProvider))
                RunFinishSubAction(state);
        }

    }
}
