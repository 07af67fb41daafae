using System.ServiceProcess;

namespace Quaretix.InShop.Modules.Scheduler.Service
{
    static class Program
    {
        /// <summary>
        /// Started by the service control manager (Windows) or by mono-service (Linux).
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new SchedulerService() });
        }
    }
}
