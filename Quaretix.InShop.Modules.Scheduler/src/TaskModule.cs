/*
 * Wraps one task assembly together with its list of supported task identifiers. AssemblyInstance
 * must be set before getModuleObject or getTaskExecutor is called. getModuleObject finds the
 * public type implementing ITaskModule by reflection and caches one instance. That instance
 * answers task listings, descriptions and action translations. getTaskExecutor creates a new ITask
 * for a task name on each call. With no module object, getTaskInfos builds plain entries from the
 * supported identifiers, and the other lookups return empty strings.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.Designer.Modules.Scheduler;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

using System.Reflection;

namespace Quaretix.InShop.Modules.Scheduler
{
	/// <summary>
	/// A wrapper for the code executing the task
	/// </summary>
	public class TaskModule
	{
		
		public TaskModule(string ModuleName, string[] tasks)
		{
			_ModuleName = ModuleName;
			_SupportedTasks = tasks;
		}
		
		private string _ModuleName;
		public string ModuleName
		{
			get { return _ModuleName; }
		}

		private TaskInfrastructure _infrastructure;
		public TaskInfrastructure Infrastructure
		{
			get { return _infrastructure; }
			set { _infrastructure = value; }
		}

		private string[] _SupportedTasks;
		public string[] SupportedTasks
		{
			get { return _SupportedTasks; }
		}
		
		/// <summary>
		/// The assembly instance will be initialized during module load
		/// </summary>
		private Assembly _assembly = null;
		public Assembly AssemblyInstance
		{
			get { return _assembly; }
			set { _assembly = value; }
		}
	
		/// <summary>
		/// this is a list of all supported tasks to provide available information for UI
		/// </summary>
		/// <param name="LangCode">language for localized texts</param>
		/// <returns></returns>
		public List<TaskInfo> getTaskInfos(string LangCode)
		{
		    ITaskModule modObj = getModuleObject();
            if (modObj != null)
            {
                return modObj.getTasks(LangCode);
            }
            else
            {
                // Fallback entries carry only the identifier, with no label, description or edit
                // control.
                if (_SupportedTasks != null)
                {
                    List<TaskInfo> tasks = new List<TaskInfo>();
                    foreach (string taskIdent in _SupportedTasks)
                    {
                        tasks.Add(new TaskInfo(taskIdent));
                    }
                    return tasks;
                }
                // Null when the module object is unavailable and no supported list was given.
                return null;
            }
		}
		
		public TaskInfo getTaskInfo(string taskIdent, string LangCode)
		{
			List<TaskInfo> tasks = getTaskInfos(LangCode);
			foreach(TaskInfo task in tasks)
			{
				// Comparison is case-insensitive through ToLower on both sides, and the first
				// match is returned.
				if(task.TaskIdent.ToLower() == taskIdent.ToLower())
					return task;
			}
			return null;
		}
		
		
		/// <summary>
		/// for a given task name the method checks if it is supported by this instance
		/// if yes, it returns true
		/// if not, it returns false
		/// </summary>
		/// <param name="taskName"></param>
		/// <returns></returns>
		public bool isSupportedTask(string taskName)
		{
			foreach(string supportedTask in SupportedTasks)
			{
				// Same case-insensitive comparison, e.g. "Export" matches a supported entry
				// "export".
				if(supportedTask.ToLower() == taskName.ToLower())
					return true;
			}
			return false;
		}
		
		
		#region old model	
		
		
		public string getTaskDescription(TaskBase task)
		{
		    ITaskModule modObj = getModuleObject();
		    if(modObj != null)
		    {
		    	return modObj.getTaskDescription(task);
		    }
			return string.Empty;
		}

        public string translateTaskAction(TaskBase task, string action)
        {
            ITaskModule modObj = getModuleObject();
            if (modObj != null)
            {
                return modObj.translateTaskAction(task, action);
            }
            return string.Empty;
        }

        public string translateTaskAction(string taskIdent, string action)
        {
            ITaskModule modObj = getModuleObject();
            if (modObj != null)
            {
                return modObj.translateTaskAction(taskIdent, action);
            }
            return string.Empty;
        }
		
		#endregion	
		
		private ITaskModule _moduleObject = null;
		
		public ITaskModule getModuleObject()
		{
			if(_moduleObject == null)
			{
				try
				{
					// Takes the first exported type whose interfaces include ITaskModule by full
					// name; any later implementing types are ignored.
					Type[] exportedTypes = AssemblyInstance.GetExportedTypes();
					Type implementingClass = null;
					foreach (Type exportedType in exportedTypes)
					{
						if(exportedType.GetInterface("Quaretix.InShop.Modules.Scheduler.ITaskModule") != null)
						{
							implementingClass = exportedType;
							break;
						}
					}
					if(implementingClass != null)
					{
		                // CreateInstance uses the parameterless constructor; the result is cached,
		                // so later calls skip the search.
		                object instance = AssemblyInstance.CreateInstance(implementingClass.FullName);
		                _moduleObject = instance as ITaskModule;
					}
				}
				catch(Exception)
				{
				}
			}
            if (_moduleObject != null) _moduleObject.Init(this.Infrastructure); //for safety 
            return _moduleObject;
		}
		
		public ITask getTaskExecutor(string taskName)
		{
			// GetTypes also returns non-public types, unlike the exported-type search in
			// getModuleObject.
			Type[] exportedTypes = AssemblyInstance.GetTypes();
			Type implementingClass = null;
			foreach (Type exportedType in exportedTypes)
			{
				if(exportedType.GetInterface("Quaretix.InShop.Modules.Scheduler.ITask") != null)
				{
					// A class matches when its name equals the task name plus "task", ignoring
					// case; e.g. "Export" selects a class named ExportTask.
					if(exportedType.Name.ToLower() == taskName.ToLower() + "task")
					{
						implementingClass = exportedType;
						break;
					}
				}
			}
			if(implementingClass != null)
			{
	            // A new executor is created on every call; nothing is cached here.
	            object instance = AssemblyInstance.CreateInstance(implementingClass.FullName);
	            return instance as ITask;
			}
			return null;
		}
		

		
	}
}
