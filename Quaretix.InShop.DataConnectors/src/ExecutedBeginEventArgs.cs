/*
 * Event argument types for an executed action. A base class carries the action identifier and the
 * exchange entities, with subclasses for the start, completion and failure of an action, plus a
 * separate DebugEventArgs that holds a message. The identifier is fixed at construction. The
 * completed and failed variants fill ExchangeEntites from their constructors, while the begin
 * variant leaves it null until something sets it. CancelRequired and IsFirst on the begin variant
 * have public setters, so code holding the object can change them after it is created.
 */
#region usings

using System;

#endregion

namespace Quaretix.InShop.DataConnectors
{
    public class ExecutedEventArgs : EventArgs
    {
        #region Fields

        private ActionsIdentifier _actionIdentifier;
        /// <summary>
        /// Publicly settable, unlike the identifier, so the entities can be attached after
        /// construction.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Quaretix.InShop.DataConnectors.DataExchangeLayer.ExchangeEntity> _exchangeEntites;

        #endregion

        #region Constructor

        public ExecutedEventArgs(ActionsIdentifier actionIdentifier)
        {
            ActionIdentifier = actionIdentifier;
        }

        #endregion

        #region Properties

        public ActionsIdentifier ActionIdentifier
        {
            get { return _actionIdentifier; }
            private set { _actionIdentifier = value; }
        }

        public System.Collections.Generic.IEnumerable<Quaretix.InShop.DataConnectors.DataExchangeLayer.ExchangeEntity> ExchangeEntites
        {
            get
            {
                return _exchangeEntites;
            }
            set
            {
                _exchangeEntites = value;
            }
        }

        #endregion
    }

    public class ExecutedBeginEventArgs : ExecutedEventArgs
    {
        #region Fields

        private bool _cancelRequired;
        private bool _isFirst = false;

        #endregion

        #region Constructor

        public ExecutedBeginEventArgs(ActionsIdentifier actionIdentifier)
            : base(actionIdentifier)
        {
        }

        #endregion

        #region Properties

        public bool CancelRequired
        {
            get { return _cancelRequired; }
            set { _cancelRequired = value; }
        }

        public bool IsFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

        #endregion
    }

    public class ExecutedCompletedEventArgs : ExecutedEventArgs
    {
        #region Fields

        private bool _isExecuteCompleted;
        private States _state;

        #endregion

        #region Constructor

        /// <summary>
        /// Shorthand that records the action as not completed, with state Undefine.
        /// </summary>
        public ExecutedCompletedEventArgs(ActionsIdentifier actionIdentifier,System.Collections.Generic.IEnumerable<Quaretix.InShop.DataConnectors.DataExchangeLayer.ExchangeEntity> exchangeEntites)
            : this(actionIdentifier, false, States.Undefine,exchangeEntites)
        {
        }

        public ExecutedCompletedEventArgs(ActionsIdentifier actionIdentifier, bool isExecuteCompleted, States state, System.Collections.Generic.IEnumerable<Quaretix.InShop.DataConnectors.DataExchangeLayer.ExchangeEntity> exchangeEntites)
            : base(actionIdentifier)
        {
            IsExecuteCompleted = isExecuteCompleted;
            State = state;
            ExchangeEntites = exchangeEntites;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Fixed at construction, whereas State has a public setter and can be changed later.
        /// </summary>
        public bool IsExecuteCompleted
        {
            get { return _isExecuteCompleted; }
            private set { _isExecuteCompleted = value; }
        }

        public States State
        {
            get { return _state; }
            set { _state = value; }
        }

        #endregion
    }

    public class ExecutedFailEventArgs : ExecutedEventArgs
    {
        #region Fields
        
        private Exception _exception;
        private string _message;

        #endregion

        #region Constructor

        /// <summary>
        /// Message and exception can only be set here; both are read-only afterwards.
        /// </summary>
        public ExecutedFailEventArgs(ActionsIdentifier actionIdentifier, string message, Exception exception,System.Collections.Generic.IEnumerable<Quaretix.InShop.DataConnectors.DataExchangeLayer.ExchangeEntity> exchangeEntites)
            : base(actionIdentifier)
        {      
            Message = message;
            Exception = exception;
            ExchangeEntites = exchangeEntites;
        }

        #endregion

        #region Properties
        
        public Exception Exception
        {
            get { return _exception; }
            private set { _exception = value; }
        }

        public string Message
        {
            get { return _message; }
            private set { _message = value; }
        }

        #endregion

    }

    public class DebugEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Public field with no constructor parameter, so the message is assigned after creation.
        /// </summary>
        public string Message;

        #endregion

        #region Constructor

        public DebugEventArgs()
        {
        }

        #endregion
    }
}
