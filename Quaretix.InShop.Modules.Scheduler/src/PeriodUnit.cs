/*
 * Declares the three period units and the five states a scheduled task can report.
 */
namespace Quaretix.InShop.Modules.Scheduler {

    public enum PeriodUnit {
        Minute, Hour, Day
    }

    /// <summary>
    /// Stav naplánované úlohy
    /// </summary>
    public enum TaskStateEnum {
        WAITING, EXECUTING, FINISHED, FINISHEDWITHERROR, WAITINGWITHERROR
    }

}
