/*
 * Holds the state of one started logging action: its GUID, the request it belongs to, and a
 * private high-resolution timer that starts in the constructor. LogObject.StartAction creates one
 * and stores it in its table by GUID. LogObject.FinishAction later calls ResetStopWatch to get the
 * elapsed seconds and then DisposeStopWatch, so ResetStopWatch must always run first.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Quaretix.InShop.Misc.Logging
{
    /// <summary>
    /// trieda na identifikaciu logovacej akcie
    /// </summary>
    internal class ActionIdentifier
    {
        /// <summary>
        /// trieda StopWatchu
        /// </summary>
        private class StopWatch
        {
            /// <summary>
            /// Return values of both counter calls are ignored. The high-resolution counter is read
            /// through System.Diagnostics.Stopwatch (the same counter on Windows, and available on Mono).
            /// </summary>
            private static short QueryPerformanceCounter(ref long i64)
            {
                i64 = System.Diagnostics.Stopwatch.GetTimestamp();
                return 1;
            }

            private static short QueryPerformanceFrequency(ref long i64)
            {
                i64 = System.Diagnostics.Stopwatch.Frequency;
                return 1;
            }

            private long m_Start;
            private long m_Finish;
            private long m_Frequency;

            public StopWatch()
            {
                Reset();
            }

            // Nastaví frekvenciu a zaèiatoèný èas
            public void Start()
            {
                QueryPerformanceFrequency(ref m_Frequency);
                QueryPerformanceCounter(ref m_Start);
            }

            // Nastaví koncový èas
            public void Stop()
            {
                QueryPerformanceCounter(ref m_Finish);
            }

            // Vynuluje èas
            public void Reset()
            {
                m_Start = 0;
                m_Finish = 0;
                // A nonzero frequency keeps Duration from dividing by zero after Reset; with both
                // readings at zero it returns 0.
                m_Frequency = Int32.MaxValue;
            }

            // Vráti rozdiel koncového a zaèiatoèného èasu v sekundách
            public double Duration
            {
                // Elapsed ticks divided by ticks per second. For example, start 2,000, finish
                // 5,000 and frequency 1,000 give 3.0 seconds. The result is meaningful only after
                // Start and Stop.
                get { return (m_Finish - m_Start) * 1.0 / m_Frequency; }
            }

            public void WarmUp()
            {
                Start();
                Stop();
            }
        }

        private  StopWatch stopWatch;
        private Guid id;
        private IActionLogRequest logRequest;


        /// <summary>
        /// Stops the timer and returns the seconds since construction, since the constructor called
        /// Start. It then zeroes the readings, and it throws a NullReferenceException once
        /// DisposeStopWatch has cleared the field.
        /// </summary>
        public double ResetStopWatch()
        {
            stopWatch.Stop();
            double d = stopWatch.Duration;
            stopWatch.Reset();
            return d;
        }

        public void DisposeStopWatch()
        {
            // Clears the timer after its duration has been read; FinishAction removes the
            // identifier from its table right afterwards.
            stopWatch = null;
        }

        public ActionIdentifier(Guid id, IActionLogRequest logRequest)
        {
            this.id = id;
            this.logRequest = logRequest;

            stopWatch = new StopWatch();
            stopWatch.Start();
        }

        public Guid ID
        {
            set
            {
                this.id = value;
            }
            get
            {
                return this.id;
            }
        }

        public IActionLogRequest LogRequest
        {
            set
            {
                this.logRequest = value;
            }
            get
            {
                return this.logRequest;
            }
        }



    }
}
