using System;

using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Dispatches an exchange run to the connector-specific task chosen by ESName, ignoring case,
	/// and copies that task's message, exception and phase back.
	/// </summary>
	public class ESExchangeTask : ITask
	{
		private Exception _lastError;
		private string _lastMessage;
		private string _lastPhase;

		private TaskInfrastructure _infrastructure;


		#region ITask Members

		public string Message
		{
			get { return _lastMessage; }
		}
		/// <summary>
		/// Faze úkolu ve které ke chybě došlo
		/// </summary>
		public string LastPhase
		{
			get { return _lastPhase; }
			set { _lastPhase = value; }
		}
		/// <summary>
		/// Posledni vyvolana vyjimka
		/// </summary>
		public Exception LastException
		{
			get { return _lastError; }
		}

		/// <summary>
		/// Vraceni popisu vysledku ukolu, ktery se zaznamena do Scheduler.ScheduledTaskToken.ResultContext polozky
		/// </summary>
		public string ResultContext { get; set; }

		/// <summary>
		/// Funkce inicializuje task a připraví jej ke spuštění
		/// </summary>
		/// <returns>
		/// True - všechno proběhlo v pořádku
		/// False - došlo k chybě, task nemůže být spuštěn
		/// </returns>
		public bool Init(TaskInfrastructure infrastructure)
		{
			_infrastructure = infrastructure;
			return true;
		}

		/// <summary>
		/// Funkce volána pro spuštění nastaveného úkolu
		/// </summary>
		/// <returns></returns>
		public TaskRunResultEnum Run(string taskName, TaskBase task)
		{
			// Delegates with no run ID or scheduled task.
			return Run(taskName, task, 0, null);
		}
		/// <summary>
		/// Funkce volána pro spuštění nastaveného úkolu
		/// </summary>
		/// <returns></returns>
		public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
		{
			// An ESName other than MONEY or MONEYS5 returns Failed with an "Unsupported ES"
			// message and no exception.
			ESTaskData data = new ESTaskData(task);

			TaskRunResultEnum result = TaskRunResultEnum.SUCCESS;
			switch(data.ESName.ToUpper())
			{
				case "MONEY":
					MoneyExchangeTask money = new MoneyExchangeTask();
					money.Init(_infrastructure);
					// Progress from the inner task is re-raised with this object as the sender.
					money.OnProgress += new EventHandler<System.ComponentModel.ProgressChangedEventArgs>(task_OnProgress);
					result = money.Run(taskName, task);
					_lastMessage = money.Message;
					_lastError = money.LastException;
					_lastPhase = money.LastPhase;
					break;
				case "MONEYS5":
					MoneyS5ExchangeTask moneyS5 = new MoneyS5ExchangeTask();
					moneyS5.Init(_infrastructure);
					moneyS5.OnProgress += new EventHandler<System.ComponentModel.ProgressChangedEventArgs>(task_OnProgress);
					result = moneyS5.Run(taskName, task);
					_lastMessage = moneyS5.Message;
					_lastError = moneyS5.LastException;
					_lastPhase = moneyS5.LastPhase;
					break;
				default:
					_lastMessage = "Unsupported ES " + data.ESName;
					result = TaskRunResultEnum.FAILED;
					break;
			}
			return result;
		}

		public event EventHandler<System.ComponentModel.ProgressChangedEventArgs> OnProgress;

		/// <summary>
		/// Does nothing; the inner task is created per run and is not kept, so it cannot be stopped
		/// from here.
		/// </summary>
		public void Stop()
		{ }
        #endregion

        void task_OnProgress(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
			if (OnProgress != null)
				OnProgress(this, e);
        }
    }


}
