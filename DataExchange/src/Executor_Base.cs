using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// An executor whose UI work (create, activate, initialize, and run when RunInvoked is true) is
    /// marshalled to the GUI thread through Control.Invoke on the parent control.
    /// </summary>
    public abstract class Executor_Base : ProcessingObject
    {
        #region Typy
        /// <summary>Predstavuje sadu parametru pro metody vyvolavane pres Control.Invoke.</summary>
        protected class ParentControl_EventArgs : EventArgs
        {
            public Control ParentControl;

            public ParentControl_EventArgs(Control ParentControl)
            {
                this.ParentControl = ParentControl;
            }
        }

        /// <summary>Predstavuje sadu parametru a navratovych hodnot pro metody vyvolavane pres Control.Invoke.</summary>
        protected class InitParams_EventArgs : EventArgs
        {
            public ExecutorInitParams InitParams;
            public bool SuppressErrorMessage;
            public InitParams_EventArgs(ExecutorInitParams InitParams)
            {
                this.InitParams = InitParams;
            }
        }
        #endregion

        /// <summary>Parametry ovlivnujici spousteni pres metody z Executor_Base.</summary>
        protected ExecutorRunParams _RunParams;
        /// <summary>Data pro interakci s jinymi spoustenimi.
        /// Je prirazeno bez kontroly v metode RunExecutor.</summary>
        protected InterchangeData _InterchangeData;
        /// <summary>Zde si dedici ulozi objekt (Control descendant), ktery se pri aktivaci/deaktivaci
        /// prida do / odebere z Controls kolekce ParentControl.</summary>
        protected Control _Control;
        protected bool _Activated = false;
        protected bool _Created = false;
        
        protected bool _InitializeResult = false;
        protected EntityProcessingResult _RunResult;
        
        /// <summary>Volba zda se nebudou zobrazovat chybove dialogy (true) nebo ano (false).
        /// Defaultni false.</summary>
        public bool SuppressErrorMessage = false;

        protected ExchangeFileNames _FileNames;
        protected DataExchangeSettings _Settings;
        protected ExchangeParams _Params;

        public Executor_Base(ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params)
            : base()
        {
            this._Settings = Settings;
            this._Params = Params;
            this._FileNames = FileNames;
        }



        #region Virtual methods to be implemented in true Executor's descendants
        /// <summary>
        /// Vytvori Executor, volano pres Control.Invoke z metody Create.
        /// </summary>
        protected virtual void Create_Invoked(object Sender, EventArgs Args)
        {
            _Created = true;
        }

        /// <summary>
        /// Uvolneni prostredku drzenych Executorem.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Prida Control Executoru do predaneho Parent-Controlu, volano pres Control.Invoke.
        /// </summary>
        protected virtual void Activate_Invoked(object Sender, ParentControl_EventArgs Args)
        {
            if (_Control != null)
            {
                Args.ParentControl.Controls.Add(_Control);
                _Control.Dock = DockStyle.Fill;
            }
            _Activated = true;
        }

        /// <summary>
        /// Odebere Control Executoru z predaneho Parent-Controlu, volano pres Control.Invoke.
        /// </summary>
        protected virtual void Deactivate_Invoked(object Sender, ParentControl_EventArgs Args)
        {
            if (_Control != null)
            {
                Args.ParentControl.Controls.Remove(_Control);
            }
            _Activated = false;
        }

        
        /// <summary>Prepsanim se da indikovat pripad, kdy se beh musi vyvolat pres Control.Invoke.
        /// Defaultni hodnota pro Executor_Base je false.</summary>
        protected virtual bool RunInvoked { get { return false; } }

        /// <summary>
        /// Spusteni akce v GUI threadu, vyvolane pres Control.Invoke
        /// z metody Executor_Base.RunExecutor.
        /// </summary>
        protected virtual void Run_Invoked(object Sender, EventArgs Args)
        {
            _RunResult = Run();
        }

        protected virtual void Run_NonInvoked(object Sender, EventArgs Args)
        {
            _RunResult = Run();
        }
        #endregion

        #region Vlastni metody Executor_Base
        
        public void Create(Control ParentControl)
        {
            // Control.Invoke blocks the caller until the GUI thread has run the handler, so
            // _Created is set when Create returns.
            if (!_Created)
                ParentControl.Invoke(new EventHandler(Create_Invoked));
        }

        /// <summary>
        /// Aktivuje Executor - prida jeho Control element do predaneho Parent-Controlu.
        /// </summary>
        /// <param name="ParentControl"></param>
        public void Activate(Control ParentControl)
        {
            // omezeni aktivace pouze na jiz vytvoreny Executor
            if (_Created && !_Activated)
                ParentControl.Invoke(new EventHandler<ParentControl_EventArgs>(Activate_Invoked), this, new ParentControl_EventArgs(ParentControl));
        }

        public bool Initialize(Control ParentControl, ExecutorInitParams Params)
        {
            // Stays false unless the executor is created and Initialize_Invoked sets it.
            _InitializeResult = false;
            if (_Created)
            {
                InitParams_EventArgs Args = new InitParams_EventArgs(Params);
                ParentControl.Invoke(new EventHandler<InitParams_EventArgs>(Initialize_Invoked), this, Args);
                // Only a true value is copied, so an earlier true setting is never reset here.
                if (Args.SuppressErrorMessage)
                    SuppressErrorMessage = Args.SuppressErrorMessage;
            }
            return _InitializeResult;
        }
        /// <summary>Inicializuje stav Executoru z predanych hodnot Init parametru.
        /// </summary>
        protected virtual void Initialize_Invoked(object Sender, InitParams_EventArgs Args)
        {
        }

        
        #region Run
        /// <summary>Spusti akci Executoru s predanymi parametry.
        /// Pokud RunInvoked je true, beh se preda do GUI threadu pres Control.Invoke.
        /// </summary>
        public EntityProcessingResult RunExecutor(Control ParentControl, ExecutorRunParams Params, InterchangeData InterchangeData)
        {
            if (_Created)
            {
                // Parameters are stored before the run so Perform in either thread can read them.
                _RunParams = Params;
                _InterchangeData = InterchangeData;
                if (RunInvoked)
                    ParentControl.Invoke(new EventHandler(Run_Invoked));
                else Run_NonInvoked(this, EventArgs.Empty);
                // Both paths run synchronously, so _RunResult already holds this run's result.
                return _RunResult;
            }
            // An executor that was never created reports ERROR without running.
            return EntityProcessingResult.ERROR;
        }
        #endregion

        /// <summary>
        /// Deaktivuje Executor - odebere jeho Control element z predaneho Parent-Controlu.
        /// </summary>
        public void Deactivate(Control ParentControl)
        {
            if (_Activated)
                ParentControl.Invoke(new EventHandler<ParentControl_EventArgs>(Deactivate_Invoked), this, new ParentControl_EventArgs(ParentControl));
        }
        #endregion

        #region Evaluation
        /// <summary>
        /// Overridden as empty so Run does not reach the throwing base version.
        /// </summary>
        protected override void EvaluateResults()
        {
        }
        #endregion
    }
}
