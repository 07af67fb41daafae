/*
 * Keeps the executors of all actions in a dictionary keyed by action ID and tracks at most one
 * active executor. An action calls Create, then Initialize, then Activate before RunExecutor, and
 * calls Deactivate or Remove afterwards. Activate swaps the active executor, deactivating the
 * previous one first. Every run receives the same InterchangeData, so one executor's output can
 * feed the next. Cancellation goes through a lock-guarded flag that the next RunExecutor call
 * consumes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    public class ExecutorsManager
    {
        protected Control                               _ParentControl;
        protected Dictionary<int, Executor_Base>        _Executors;
        /// <summary>
        /// Key of the active executor, or null when no executor is active.
        /// </summary>
        protected int?                                  _CurrentIndex;

        protected ExecutorInitParams                    _InitParams;

        protected ExchangeFileNames                     _FileNames;
        protected DataExchangeSettings                  _Settings;
        protected ExchangeParams                        _Params;

        protected InterchangeData                       _InterchangeData;

        /// <summary>
        /// Set once any initialized executor asks for error messages to be suppressed. Nothing here
        /// resets it.
        /// </summary>
        public bool SuppressErrorMessage;

        public ExchangeParams Params { get { return _Params; } }


        // pridano kvuli ukonceni synchronizace
        protected object    CancelSyncObj   = new object();
        /// <summary>
        /// This flag is read and written only through the Cancelling property, whose lock guards it
        /// against concurrent access.
        /// </summary>
        protected bool      _Cancelling     = false;

        //-------------------------------------------------------------
        public ExecutorsManager(Control ParentControl, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params)
        {
            _FileNames      = FileNames;
            _Settings       = Settings;
            _Params         = Params;
            _ParentControl  = ParentControl;

            _InitParams     = new ExecutorInitParams();
            _Executors      = new Dictionary<int,Executor_Base>();
            _InterchangeData = new InterchangeData();
        }

        //-------------------------------------------------------------
        public ExecutorInitParams InitParams
        {
            get { return _InitParams; }
        }

        protected bool Cancelling
        {
            get { lock (CancelSyncObj) { return _Cancelling; } }
            set { lock (CancelSyncObj) { _Cancelling = value; } }
        }

        #region Public functions -------------------------------------------------------------
        //-------------------------------------------------------------
        public InterchangeData InterchangeData
        {
            get { return _InterchangeData; }
        }

        //-------------------------------------------------------------
        public void Create(int Index, ExecutorTypes Type)
        {
            Executor_Base NewExecutor;

            switch (Type)
            {
                case ExecutorTypes.DESIGNER_EXPORT:                 NewExecutor = new Executor_DesignerExport(_FileNames, _Settings, _Params);              break;
                case ExecutorTypes.EXCHANGE_CLIENT_CONTROL:         NewExecutor = new Executor_ClientControl(_FileNames, _Settings, _Params);               break;

                default:                                            NewExecutor = null;                                                                     break;
            }

            NewExecutor.Create(_ParentControl);

            // Dictionary.Add throws when an executor already exists under the same index, so each
            // action ID can be created only once until it is removed.
            _Executors.Add(Index, NewExecutor);
        }

        //-------------------------------------------------------------
        public bool Initialize(int Index)
        {
            // An index that was never passed to Create makes the dictionary lookup throw
            // KeyNotFoundException.
            bool Result = _Executors[Index].Initialize(_ParentControl, _InitParams);
            if (_Executors[Index].SuppressErrorMessage)
                SuppressErrorMessage = true;

            return Result;
        }

        //-------------------------------------------------------------
        public void Activate(int Index)
        {
            // jeste nemame aktivni executora, muzeme rovnou nasazovat
            if (_CurrentIndex == null)
            {
                _Executors[Index].Activate(_ParentControl);
                _CurrentIndex = Index;

                return;
            }

            // takovy aktivni executor uz mame, nasazujeme noveho
            if (Index != _CurrentIndex.Value)
            {
                // The previous executor is deactivated before the new one is activated. Activating
                // the index that is already active does nothing.
                _Executors[_CurrentIndex.Value].Deactivate(_ParentControl);
                _Executors[Index].Activate(_ParentControl);
                _CurrentIndex = Index;
            }
        }

        //-------------------------------------------------------------
        public EntityProcessingResult RunExecutor(int Index, ExecutorRunParams Params)
        {
            // A pending cancel is consumed here. The flag is reset and this run returns CANCELED
            // without starting the executor, so a cancel requested between runs stops the next
            // run.
            if (Cancelling) { Cancelling = false; return EntityProcessingResult.CANCELED; }

            return _Executors[Index].RunExecutor(_ParentControl, Params, _InterchangeData);
        }

        //-------------------------------------------------------------
        public void CancelExecutor()
        {
            // The flag is set even when no executor is active, so the next RunExecutor call is
            // still cancelled.
            Cancelling = true;

            if (_CurrentIndex == null)
                return;

            _Executors[_CurrentIndex.Value].Cancel();
        }

        //-------------------------------------------------------------
        public void Deactivate()
        {
            if (_CurrentIndex != null)
            {
                _Executors[_CurrentIndex.Value].Deactivate(_ParentControl);
                _CurrentIndex = null;
            }
        }

        //-------------------------------------------------------------
        public void Remove(int Index)
        {
            // Removing the active executor deactivates it first. Dictionary.Remove ignores an
            // unknown index.
            if (_CurrentIndex != null)
            {
                if (Index == _CurrentIndex.Value)
                    Deactivate();
            }

            _Executors.Remove(Index);
        }

        //-------------------------------------------------------------
        public void Dispose()
        {
            // Disposes every executor, active or not, without deactivating it first.
            if (_Executors != null)
            {
                foreach (Executor_Base Executor in _Executors.Values)
                    Executor.Dispose();
            }
        }
        #endregion Public functions
    }
}
