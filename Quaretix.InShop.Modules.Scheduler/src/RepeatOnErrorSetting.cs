namespace Quaretix.InShop.Modules.Scheduler {
    /// <summary>
    /// Retry policy after a failed run: period, its unit and a cap on further attempts.
    /// </summary>
    public class RepeatOnErrorSetting {
        /// <summary>
        /// Perioda pro pokus o dalsí spuštìní napø. 10
        /// </summary>
        public int RepeatPeriod;
        /// <summary>
        /// Jednotka periody. Napø pro pokus každých 10 minut
        /// </summary>
        public PeriodUnit RepeatPeriodUnit;
        /// <summary>
        /// Maximální poèet následujících pokusù
        /// </summary>
        public int MaxAttemptsCount;
    }
}
