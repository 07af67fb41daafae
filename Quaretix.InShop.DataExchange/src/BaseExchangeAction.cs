/*
 * Base class for exchange steps. RunAction raises OnInitAction through Load, runs the overridable
 * ProcessAction and keeps its result in FinishState. UnLoad runs in a finally block, so
 * OnFinishAction fires after ProcessAction whether it returns or throws. An exception from
 * ProcessAction is stored in Error with FinishState ABORT. Subclasses report progress through
 * Progress, ProgressPreloading, Next and SetCount. Each of these raises an event and passes back
 * the handler's cancel flag.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
  /// <summary>
  /// Podklad pro dziedeni dalsich trid pracujicich s exchange
  /// </summary>
  public class BaseExchangeAction
	{
		public delegate void InitAction(BaseExchangeAction sender);
		public delegate void FinishAction(BaseExchangeAction sender);
    public delegate void FinishSubAction(BaseExchangeAction sender, EnumFinishState State);
    public delegate void CheckResult(BaseExchangeAction Action);
		/// <summary>
		/// The handler sets Cancel to ask the running action to stop; with several subscribers, the
		/// value from the last one called is the one returned.
		/// </summary>
		public delegate void Processing(BaseExchangeAction sender, long Position, string Description, out bool Cancel);
		public delegate void Preloading(BaseExchangeAction sender, long Position, long maxCount, string Description, out bool Cancel);
		public delegate void NextSubAction(BaseExchangeAction sender, string ActionName, out bool Cancel, long Count, EnumFinishState previousstate);

		public event InitAction OnInitAction;     //zavola se pri startu run metody
		public event FinishAction OnFinishAction; //zavola se pri ukonceni run metody
		public event FinishSubAction OnFinishSubAction; //zavola se pri ukonceni jedne Sub Metody
    public event CheckResult OnCheckResult;
		public event Processing OnProcessing;     //zavola se v prubehu zpracovani
		public event Preloading OnPreloading;     //zavola se v prubehu preloadingu
		public event NextSubAction OnNext;

		public ProtocolWriter Protocol;
		public readonly ProtocolNotes Notes = new ProtocolNotes();
		protected bool _IsRunning = false;
		protected bool _Cancel;
		protected int _Count;
		/// <summary>
		/// Starts at -1 so the first Next call moves it to 0.
		/// </summary>
		protected int _Cursor = -1;
		protected EnumFinishState _FinishState;
		protected Guid _CurrentGuid;
		private Exception _Error;
		private Guid _Guid;
		private bool _RunInExThread = false;
		private bool _WaitToFinishExThread = false;

		public Exception Error { get { return _Error; } set { _Error = value; } }
		public bool Cancel { get { return _Cancel; } set { this._Cancel = value; } }
		public int Count { get { return _Count; } }
		public Guid Guid { get { return _Guid; } set { _Guid = value; } }
		public Guid CurrentGuid { get { return _CurrentGuid; } set { _CurrentGuid = value; } }
		public int Cursor { get { return this._Cursor; } }
		public EnumFinishState FinishState { get { return this._FinishState; } }
        /// <summary>
        /// Je mozne spustit v jinem samostatnem vlakne
        /// </summary>
		public bool RunInExThread { get { return _RunInExThread; } set { _RunInExThread = value; } }
        /// <summary>
        /// Ceka se na dokonceni vlakna,protoze to maze tridu
        /// </summary>
        public bool WaitToFinishThread { get { return _WaitToFinishExThread; } set { _WaitToFinishExThread = value; } }

        public void RunAction()
		{
			_IsRunning = true;
			Load();
			try
			{
				// Subclasses supply the result; the base ProcessAction returns UNDEFINED.
				_FinishState = ProcessAction();
			}
			catch (Exception ex)
			{
				_FinishState = EnumFinishState.ABORT;
				// Records when the failure was caught, in the exception's Data, before it is kept
				// in Error.
				ex.Data.Add("Time", DateTime.Now.ToString());
				Error = ex;
			}
			finally
			{
				_IsRunning = false;
				UnLoad();
			}
		}
		public void RunFinishSubAction(EnumFinishState state)
		{
			if (OnFinishSubAction != null)
				OnFinishSubAction(this, state);
		}
        /// <summary>
        /// Vnitrni zpracovani
        /// </summary>
        protected virtual EnumFinishState ProcessAction()
        {
            return EnumFinishState.UNDEFINED;
        }
		protected virtual void Load()
		{
			if (OnInitAction != null)
				OnInitAction(this);
		}
		protected virtual void UnLoad()
		{
			if (OnFinishAction != null)
				OnFinishAction(this);
		}
		protected void Progress(long position, string description, out bool cancel)
		{
			// Set to false first, so cancel is false when no handler is attached.
			cancel = false;
			if (OnProcessing != null)
				OnProcessing(this, position, description, out cancel);
		}
		protected void ProgressPreloading(long position, long maxCount, string description, out bool cancel)
		{
			cancel = false;
			if (OnPreloading != null)
				OnPreloading(this, position, maxCount, description, out cancel);
		}
		public void RunCheckResult()
		{
			if (OnCheckResult != null)
				OnCheckResult(this);
		}
		/// <summary>
		/// Unlike Next, this raises OnNext without moving Cursor.
		/// </summary>
		protected void RunNext(string actionName, long count, out bool cancel, EnumFinishState state)
		{
			cancel = false;
			if (OnNext != null)
				OnNext(this, actionName, out cancel, count, state);
		}
        protected virtual void Next(string actionName, long count, out bool cancel, EnumFinishState previousState)
		{
			cancel = false;
			// Advances the step cursor before handlers see the step, so they can read Cursor as
			// the index of the step now starting.
			_Cursor++;
			if (OnNext != null)
				OnNext(this, actionName, out cancel, count, previousState);
		}
        /// <summary>
        /// Raises OnNext with a new count but, unlike Next, leaves Cursor as it is.
        /// </summary>
        protected virtual void SetCount(string actionName, long count, out bool cancel, EnumFinishState previousState)
		{
			cancel = false;
	
			if (OnNext != null)
				OnNext(this, actionName, out cancel, count, previousState);
		}

	}
}
