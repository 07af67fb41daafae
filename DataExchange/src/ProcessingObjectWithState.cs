/*
 * Keeps a processing object's state, published result and running signal behind one lock, so other
 * threads can read them while a run is in progress. StartProcessing sets RUNNING, resets the
 * published result to NA and sets the signal. FinishProcessing resets the signal, sets FINISHED
 * and copies the working _Result into the published one.
 */
using System.Threading;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Uchovává a nabízí possibilitu synchronizovaného čtení stavu zpracování a výsledku zpracování.
    /// </summary>
    public abstract class ProcessingObjectWithState : ProcessingObject
    {
        protected ProcessingState _State;
        protected EntityProcessingResult _SyncResult;
        /// <summary>
        /// Signalled only between StartProcessing and FinishProcessing, so a waiting thread is
        /// released once processing starts.
        /// </summary>
        protected ManualResetEvent _RunningSignal;
        protected object _LockObject;

        /// <summary>
        /// Waiting for cancellation handling is passed to the base only while RUNNING; in any other
        /// state the answer is false.
        /// </summary>
        protected override bool CancelHandlingRequestWaiting()
        {
            if (State == ProcessingState.RUNNING)
                return base.CancelHandlingRequestWaiting();
            else
                return false;
        }
        protected override void HandleCancelRequest()
        {
            _State = ProcessingState.CANCELLING;
            base.HandleCancelRequest();
        }
        public override EntityProcessingResult Result
        {
            get
            {
                // Returns the published copy, which reads NA during a run and the final _Result
                // only after FinishProcessing.
                lock (_LockObject) return _SyncResult;
            }
        }
        public ProcessingState State
        {
            get
            {
                lock (_LockObject) return _State;
            }
        }
        public ManualResetEvent RunningSignal
        {
            get
            {
                lock (_LockObject) return _RunningSignal;
            }
        }

        /// <summary>
        /// A new object is NOT_STARTED, with the running signal unsignalled.
        /// </summary>
        public ProcessingObjectWithState()
        {
            _LockObject = new object();
            _State = ProcessingState.NOT_STARTED;
            _RunningSignal = new ManualResetEvent(false);
        }

        protected override bool StartProcessing()
        {
            lock (_LockObject)
            {
                _State = ProcessingState.RUNNING;
                _SyncResult = EntityProcessingResult.NA;
                _RunningSignal.Set();
            }
            return base.StartProcessing();
        }
        protected override void FinishProcessing()
        {
            lock (_LockObject)
            {
                _RunningSignal.Reset();
                _State = ProcessingState.FINISHED;
                _SyncResult = _Result;
            }
            base.FinishProcessing();
        }
    }
}
