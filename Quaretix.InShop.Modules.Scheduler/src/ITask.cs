/*
 * Defines the contract a runnable scheduled task exposes: one-time Init with shared
 * infrastructure, two Run overloads returning a result code, Stop, progress events, and readable
 * state from its last run.
 */
using System;
using Quaretix.InShop.Designer.Modules.Scheduler;



namespace Quaretix.InShop.Modules.Scheduler {
    public interface ITask {
        string Message { get; }
        Exception LastException { get; }
        string LastPhase { get; set; }
        string ResultContext { get; set; }
        bool Init(TaskInfrastructure infrastructure);
        TaskRunResultEnum Run(string taskName, TaskBase task);
        TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask);
        void Stop();
        event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgress;

    }
}
