using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Scheduler {
    /// <summary>
    /// rozhraní pro úlohu umožòující komunikaci s Dispatcherem
    /// </summary>
    public interface ITaskModule {

        /// <summary>
        /// Called with shared infrastructure before any of the other members.
        /// </summary>
        void Init(TaskInfrastructure infrastructure);

        List<TaskInfo> getTasks(string LangCode);

        bool TaskIsPrepared(string taskIdent);

        /// <summary>
        /// Vrací textový popis informace o spuštì
        /// </summary>
        string getTaskDescription(TaskBase task);

        /// <summary>
        /// Displays a finished run's result from the context string the job stored.
        /// </summary>
        void ShowTaskRunResult(ScheduledTask task, int IDRunTask, string ResultContext);

        /// <summary>
        /// Two overloads map an action name to text, one from a task object and one from a bare
        /// identifier.
        /// </summary>
        string translateTaskAction(TaskBase task, string action);
        string translateTaskAction(string taskIdent, string action);

    }
}
