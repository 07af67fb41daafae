/*
 * Keeps one process-wide list of task modules, built lazily on the first Instance access, and
 * answers which module handles a task name and which tasks all modules offer. The module list is
 * static while Infrastructure belongs to the instance, and getTaskInfos copies it onto each module
 * before querying.
 */
namespace Quaretix.InShop.Modules.Scheduler {
    public class TaskModulesManager {
        private static TaskModulesManager _instance = null;

        public static TaskModulesManager Instance {
            get {
                if (_instance == null) {
                    _instance = new TaskModulesManager();
                    initModules();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Clears both statics so the next Instance call builds a new manager, rebuilds the module
        /// list and starts with no Infrastructure.
        /// </summary>
        public static void Dispose() {
            _instance = null;
            _Modules = null;
        }

        private TaskModulesManager() {
        }

        private TaskInfrastructure _Infrastructure;

        public TaskInfrastructure Infrastructure {
            get { return _Infrastructure; }
            set { _Infrastructure = value; }
        }

        private static System.Collections.Generic.List<TaskModule> _Modules;
        public System.Collections.Generic.List<TaskModule> Modules {
            get { return _Modules; }
        }

        private static void initModules() {
            _Modules = new System.Collections.Generic.List<TaskModule>();
            TaskModule tm = new TaskModule("ExchangeTasks", new string[] { "Test", "RefreshOrders", "ESExchange", "MoneyS5Exchange", "MoneyExchange", "PohodaExchange", "ClearExchangeData", "ESReport", "GenerateAvailabilityFeed" });
            // Assembly.LoadFrom resolves this relative path against the process's current
            // directory, not the location of this assembly.
            tm.AssemblyInstance = System.Reflection.Assembly.LoadFrom("..\\Modules\\ExchangeTasks.dll");           
            _Modules.Add(tm);
        }

        /// <summary>
        /// Returns the first module in list order that supports the name, or null for a null, empty
        /// or unsupported name.
        /// </summary>
        public TaskModule findModuleForTask(string taskName) {
            if (string.IsNullOrEmpty(taskName))
                return null;

            foreach (TaskModule tm in Modules)
                if (tm.isSupportedTask(taskName))
                    return tm;

            return null;
        }

        public System.Collections.Generic.List<TaskInfo> getTaskInfos(string LangCode) {
            System.Collections.Generic.List<TaskInfo> result = new System.Collections.Generic.List<TaskInfo>();
            foreach (TaskModule tm in Modules) {
                tm.Infrastructure = this.Infrastructure;
                System.Collections.Generic.List<TaskInfo> tis = tm.getTaskInfos(LangCode);
                result.AddRange(tis);

            }
            return result;
        }
    }
}
