/*
 * Base lifecycle for a unit of work: Run calls StartProcessing, Perform, EvaluateResults and
 * FinishProcessing in that order, or reports PROCESSING_DID_NOT_START when starting is refused.
 * Started, Progress and Finished events are raised along the way. Progress is reset to 0 at the
 * start and set to 100 at the end only on a successful outcome. Cancellation uses two flags under
 * one lock: a request sets Cancelling, and handling clears it and marks the request as handled, so
 * Perform loops can check for a pending request.
 */
using System;
using System.Collections.Generic;
using System.Threading;


namespace Quaretix.InShop.DataExchange
{
    public abstract class ProcessingObject
    {
        protected EntityProcessingResult _Result = EntityProcessingResult.NA;
        protected bool _Running = false;

        #region Perform
        /// <summary>
        /// Does the actual work; its return value becomes Result before EvaluateResults runs.
        /// </summary>
        protected abstract EntityProcessingResult Perform();

        /// <summary>
        /// Provede operaci (poté, co jsou splněny všechny předpoklady ke správnému provedení)
        /// a ukončí se.
        /// </summary>
        public virtual EntityProcessingResult Run()
        {
            if (StartProcessing())
            {
                _Result = Perform();
                EvaluateResults();
                FinishProcessing();
            }
            else
            {
                _Result = EntityProcessingResult.PROCESSING_DID_NOT_START;
            }
            
            return _Result;
        }
        #endregion

        #region Progress events/providing
        private EventHandler onStarted;
        /// <summary>
        /// Nastane v okamžiku, kdy proces zkonstatuje, že vykonání je možné a ještě předtím,
        /// než je započato provádění operace (ne jako odpověď na žádost.)
        /// </summary>
        public event EventHandler Started
        {
            // Subscription uses a compare-and-swap loop that retries until no other thread changed
            // the handler list between the read and the swap, so no lock is needed.
            add { EventHandler h; do { h = onStarted; } while (Interlocked.CompareExchange<EventHandler>( ref onStarted, (EventHandler) Delegate.Combine( h, value ), h ) != h); }
            remove { EventHandler h; do { h = onStarted; } while (Interlocked.CompareExchange<EventHandler>( ref onStarted, (EventHandler) Delegate.Remove( h, value ), h ) != h); }
        }

        private EventHandler onFinished;
        /// <summary>
        /// Nastane těsně poté, co proces zpracoval odpověď na žádost o ukončení procesu
        /// (a kromě kódu specifického pro dědice) ještě předtím, než přestane existovat
        /// jakákoliv pravděpodobnost na další spuštění operace nebo pokračování v ní.
        /// </summary>
        public event EventHandler Finished
        {
            add { EventHandler h; do { h = onFinished; } while (Interlocked.CompareExchange<EventHandler>(ref onFinished, (EventHandler)Delegate.Combine(h, value), h) != h); }
            remove { EventHandler h; do { h = onFinished; } while (Interlocked.CompareExchange<EventHandler>(ref onFinished, (EventHandler)Delegate.Remove(h, value), h) != h); }
        }

        private EventHandler<ProcessingProgress_EventArgs> onProgress;
        public event EventHandler<ProcessingProgress_EventArgs> Progress
        {
            add { EventHandler<ProcessingProgress_EventArgs> h; do { h = onProgress; } while (Interlocked.CompareExchange<EventHandler<ProcessingProgress_EventArgs>>( ref onProgress, (EventHandler<ProcessingProgress_EventArgs>) Delegate.Combine( h, value ), h ) != h); }
            remove { EventHandler<ProcessingProgress_EventArgs> h; do { h = onProgress; } while (Interlocked.CompareExchange<EventHandler<ProcessingProgress_EventArgs>>( ref onProgress, (EventHandler<ProcessingProgress_EventArgs>) Delegate.Remove( h, value ), h ) != h); }
        }
        #endregion

        #region Cancelling - requesting/providing
        protected object CancelSyncObj = new object();
        protected bool _Cancelling = false;
        protected bool _CancellingHandled = false;
        public bool Cancelling
        {
            get
            {
                lock (CancelSyncObj)
                {
                    return _Cancelling;
                }
            }
        }

        /// <summary>
        /// True only when no cancel request is pending, so repeated Cancel calls do not reset the
        /// handled flag again.
        /// </summary>
        protected virtual bool CancellingIsNeccessary()
        {
            lock (CancelSyncObj)
            {
                if (!_Cancelling)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clearing the handled flag makes CancelHandlingRequestWaiting report the new request.
        /// </summary>
        protected virtual void SetCancelRequest()
        {
            lock (CancelSyncObj)
            {
                _Cancelling = true;
                _CancellingHandled = false;
            }
        }

        /// <summary>
        /// Zkouší zastavit dané prováděnou operaci.
        /// Nevolejte pro provedení zastavení celého spuštěného procesu.
        /// </summary>
        public virtual void Cancel()
        {
            if (CancellingIsNeccessary())
            {
                SetCancelRequest();
            }
        }

        /// <summary>
        /// True only while a request is set and not yet handled.
        /// </summary>
        protected virtual bool CancelHandlingRequestWaiting() 
        {
            if (Cancelling)
            {
                if (!_CancellingHandled) return true;
            }
            return false;
        }

        /// <summary>
        /// Ends a cancel cycle: the request flag is cleared and the handled flag set, so both
        /// checks above return false afterwards.
        /// </summary>
        protected virtual void HandleCancelRequest()
        {
            lock (CancelSyncObj)
            {
                _Cancelling = false;
                _CancellingHandled = true;
            }
        }
        #endregion



        public virtual EntityProcessingResult Result { get { return _Result; } }

        protected int _Progress;
        public virtual int ProgressValue { get { return _Progress; } }

        protected ProcessingDataType _DataType;



        /// <summary>
        /// Resets state and raises Started, then Progress with 0. An override that returns false
        /// makes Run skip Perform and report PROCESSING_DID_NOT_START.
        /// </summary>
        protected virtual bool StartProcessing()
        {
            _Result = EntityProcessingResult.NA;
            _Running = true;
            _Progress = 0;

            FireStarted();
            FireProgress();

            return true; // osetreni specificke pro dedice
        }

        /// <summary>
        /// Throws unless overridden, so each concrete class that reaches Run must supply its own
        /// evaluation.
        /// </summary>
        protected virtual void EvaluateResults()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        
        protected virtual void FinishProcessing()
        {
            // specifika dedice v jejich rozsirenych metodach
            _Running = false;
            // Progress jumps to 100 only for SUCCESS, WARNING or NO_ENTITIES_TO_RUN; errors and
            // cancels keep the last value. This happens before Finished fires, so its handlers see
            // the final progress.
            if (Result == EntityProcessingResult.SUCCESS || Result == EntityProcessingResult.WARNING || Result == EntityProcessingResult.NO_ENTITIES_TO_RUN) UpdateProgress(100);

            FireFinished();
        }

        /// <summary>
        /// Raises Progress only when the value changes, so repeated reports of the same percentage
        /// are dropped.
        /// </summary>
        protected virtual void UpdateProgress(int NewProgress)
        {
            if (NewProgress != this._Progress)
            {
                this._Progress = NewProgress;
                FireProgress();
            }
        }

        #region Event Firing
        protected virtual void FireStarted()
        {
            if (this.onStarted != null) this.onStarted(this, EventArgs.Empty);
        }

        protected virtual void FireProgress()
        {
            // Each call builds new event args carrying the current progress.
            if (this.onProgress != null) this.onProgress(this, new ProcessingProgress_EventArgs(this._Progress));
        }

        protected virtual void FireFinished()
        {
            if (this.onFinished != null) this.onFinished(this, EventArgs.Empty);
        }
        #endregion
    }
}
