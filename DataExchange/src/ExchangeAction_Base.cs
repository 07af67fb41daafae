/*
 * Abstract base for one exchange action: a processing entity that owns a list of exchange steps
 * and one executor, which is registered under the action's own ID in the shared ExecutorsManager.
 * The constructor fills the shared fields and then calls the virtual CreateSteps and
 * CreateDescription, so each subclass shapes the step list and the description text.
 * StartProcessing creates and initializes the executor. Perform activates the executor and runs
 * the steps while forwarding their progress. EvaluateResults copies the steps' aggregated status,
 * and a cancel request is passed on to the steps.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
    public abstract class ExchangeAction_Base : ProcessingEntity
    {
        public class Action_EventArgs : EventArgs
        {
            public ExchangeAction_Base Action;

            public Action_EventArgs(ExchangeAction_Base Action)
            {
                this.Action = Action;
            }
        }


        
        /// <summary>
        /// Each subclass constructor sets this. It is read only when StartProcessing creates the
        /// executor, which is after construction has finished.
        /// </summary>
        protected ExecutorTypes _ExecutorType;

        protected ExchangeFileNames _FileNames;
        protected DataExchangeSettings _Settings;
        protected ExchangeParams _Params;

        protected ExecutorsManager  _ExecutorsManager;

        protected string _Description;
        protected ProcessingEntitiesList<ExchangeStep_Base> _Steps;

        /// <summary>
        /// StartProcessing sets this flag. Run reads it to tell a failed executor initialization
        /// apart from other reasons that processing did not start.
        /// </summary>
        protected bool _ExecutorInitializationSucceded;

        protected OsfBatch _OSF;


        //-------------------------------------------------------------
        protected virtual string _ActionExchangeTypeDescription
        {
            // This is the default first word of the description. Subclasses override it with the
            // direction word and the upload or download mode.
            get { return "Zpracování";  }
        }

        //-------------------------------------------------------------
        protected virtual string _SourceDestinationDescription
        {
            // This is empty by default, so CreateDescription adds no source or destination part.
            get { return ""; }
        }


        //-------------------------------------------------------------
        public string Description
        {
            get { return _Description;  }
        }


        
        //-------------------------------------------------------------
        public ExchangeAction_Base(int ID, ProcessingDataType DataType, ExchangeFileNames FileNames, DataExchangeSettings Settings, ExchangeParams Params, ExecutorsManager ExecutorsManager, OsfBatch OSF) :
            base(ID, DataType)
        {
            // These fields must be assigned before CreateSteps runs. Overrides of CreateSteps read
            // them while the subclass constructor body has not yet run.
            _OSF = OSF;
            _FileNames = FileNames;
            _Settings = Settings;
            _Params = Params;
            
            _ExecutorsManager = ExecutorsManager;

            // Steps are built before the description because some CreateSteps overrides clear data
            // type flags. CreateDataTypeString must see the flags after they are cleared.
            _Steps = CreateSteps();
            _Description = CreateDescription();
        }

        

        //-------------------------------------------------------------
        protected override void HandleCancelRequest()
        {
            // The steps are cancelled before the base class handles the request.
            _Steps.Cancel();
            base.HandleCancelRequest();
        }

        //-------------------------------------------------------------
        public List<string> ProtocolFileNames
        {
            get
            {
                // Collects the protocol file names of all steps in first-seen order and drops
                // duplicates. With no steps, the list is empty.
                List<string> List = new List<string>();

                if (_Steps == null  ||  _Steps.Entities.Count == 0)
                    return List;

                foreach (ExchangeStep_Base Item in _Steps.Entities)
                {
                    foreach (string s in Item.ProtocolFileNames)
                    {
                        if (!List.Contains(s))
                            List.Add(s);
                    }

                }

                return List;

            }
        }

        //-------------------------------------------------------------
        protected override bool StartProcessing()
        {
            // The executor is created under this action's ID before the base start and initialized
            // after it. Only the initialization result is returned; the base start's result is not
            // used.
            _ExecutorsManager.Create(ID, _ExecutorType);

            base.StartProcessing();

            _ExecutorInitializationSucceded = _ExecutorsManager.Initialize(ID);

            return _ExecutorInitializationSucceded;
        }

        //-------------------------------------------------------------
        protected override void EvaluateResults()
        {
            // The results come from the step list, which aggregates the statuses of its steps.
            _ExchangeStatusResults = _Steps.ExchangeStatusResults;
        }

        //-------------------------------------------------------------
        public override EntityProcessingResult Run()
        {
            // If the base run reports PROCESSING_DID_NOT_START and executor initialization did not
            // succeed, the result becomes CANCELED and FinishProcessing is called here. A failed
            // executor start therefore ends as a cancel.
            _Result = base.Run();
            if (_Result == EntityProcessingResult.PROCESSING_DID_NOT_START)
            {
                if (!_ExecutorInitializationSucceded)
                {
                    _Result = EntityProcessingResult.CANCELED;
                    FinishProcessing();
                }
            }
            
            return Result;
        }

        //-------------------------------------------------------------
        protected override EntityProcessingResult Perform()
        {
            // This handles a cancel requested before the steps start. Calling
            // base.HandleCancelRequest skips this class's override, so _Steps.Cancel is not called
            // and the executor is never activated.
            if (Cancelling)
            {
                base.HandleCancelRequest();
                
                return EntityProcessingResult.CANCELED;
            }
                
     
            // Makes this action's executor the active one, deactivating any other active executor
            // first.
            _ExecutorsManager.Activate(ID);

            // The handler is detached right after the run. Removing with a new delegate works
            // because delegates compare equal by target and method, so repeated runs do not stack
            // handlers.
            _Steps.Progress += new EventHandler<ProcessingProgress_EventArgs>(Handle_Progress);
            EntityProcessingResult Result = _Steps.Run();
            _Steps.Progress -= new EventHandler<ProcessingProgress_EventArgs>(Handle_Progress);

            //Pokud jsme skončili v cancel stavu, ponecham aktivni exchange control, at to probehne cisteji a nemusime ho kill
            if (Result == EntityProcessingResult.SUCCESS)
                _ExecutorsManager.Deactivate();
        
            return Result;
        }

        //-------------------------------------------------------------
        protected string CreateDescription()
        {
            // Joins the type word, the data type text and the source or destination with single
            // spaces and ends with a period. For example, the base defaults with only Catalogue
            // set give "Zpracování položek katalogu.".
            string Str = "";

            if (!String.IsNullOrEmpty(_ActionExchangeTypeDescription))
            {
                Str += _ActionExchangeTypeDescription;
            }

            if (!String.IsNullOrEmpty(Str)) Str += " ";
            Str += CreateDataTypeString();


            if (!String.IsNullOrEmpty(_SourceDestinationDescription))
            {
                if (!String.IsNullOrEmpty(Str)) Str += " ";
                Str += _SourceDestinationDescription;
            }

            Str += ".";

            return Str;
        }

        //-------------------------------------------------------------
        protected string CreateDataTypeString()
        {
            // Builds a Czech list of the selected data kinds. All three kinds give "položek
            // katalogu, zákazníků a objednávek", Catalogue with Orders gives "položek katalogu a
            // objednávek", and Customers alone gives "zákazníků". NotKnown, or no flag set, gives
            // "dat".
            string Str = "";

            if (_DataType.NotKnown)
                return Str + "dat";

            if (_DataType.Catalogue)
                Str += "položek katalogu";

            if (_DataType.Customers)
            {
                if (_DataType.Catalogue)
                {
                    if (_DataType.Orders)
                        Str += ", zákazníků";
                    else
                        Str += " a zákazníků";
                }
                else Str += "zákazníků";
            }

            if (_DataType.Orders)
            {
                if (_DataType.Catalogue || _DataType.Customers)
                    Str += " a objednávek";
                else Str += "objednávek";
            }

            if (String.IsNullOrEmpty(Str))
                Str = "dat";
            
            return Str;
        }

        //-------------------------------------------------------------
        protected virtual ProcessingEntitiesList<ExchangeStep_Base> CreateSteps()
        {
            // The default is an empty step list, which subclasses call and then add their steps
            // to. It runs inside the base constructor.
            return new ProcessingEntitiesList<ExchangeStep_Base>();
        }


        //-------------------------------------------------------------
        private void Handle_Progress(object sender, ProcessingProgress_EventArgs e)
        {
            // Forwards step progress as this action's progress.
            UpdateProgress(e.Progress);
        }
        
        
    }
}
