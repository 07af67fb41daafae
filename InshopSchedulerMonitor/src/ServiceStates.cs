/*
 * Six service states as integer values zero through five.
 */
namespace Quaretix.InShop.Modules.Scheduler.Service
{
    internal enum ServiceStates
    {
        /// <summary>
        /// Zero, so an unassigned field of this enum reads NotSet.
        /// </summary>
        NotSet = 0,
        NotInstalled = 1,
        NotRun = 2,
        Waiting = 3,
        Executing = 4,
        Stopping = 5,
    }
}
