using System;
using System.ServiceProcess;

namespace Quaretix.Utils
{
	/// <summary>
	/// Stav sluzby SQL serveru
	/// </summary>
	public enum ServiceStatus
	{
		Running,
		Stopped,
		/// <summary>
		/// Sluzba se spousti, zastavuje nebo je pozastavena
		/// </summary>
		Pending,
		/// <summary>
		/// Sluzba na pocitaci neni (nebo pocitac nelze kontaktovat)
		/// </summary>
		StatusNotFound
	}

	/// <summary>
	/// Zjisti stav a spusti sluzbu instance SQL serveru (MSSQLSERVER, pojmenovana instance MSSQL$instance) na pocitaci.
	/// </summary>
	public class SQLServerServiceManager
	{
		private string machineName = string.Empty;
		private string instanceName = string.Empty;

		/// <summary>
		/// Pocitac; prazdny nebo (local) = tento pocitac
		/// </summary>
		public string MachineName
		{
			get { return machineName; }
			set { machineName = value; }
		}

		/// <summary>
		/// Pojmenovana instance; prazdna nebo MSSQLSERVER = vychozi instance
		/// </summary>
		public string InstanceName
		{
			get { return instanceName; }
			set { instanceName = value; }
		}

		private ServiceController CreateController()
		{
			string service = (string.IsNullOrEmpty(instanceName) || string.Compare(instanceName, "MSSQLSERVER", true) == 0)
				? "MSSQLSERVER" : "MSSQL$" + instanceName;

			string machine = (string.IsNullOrEmpty(machineName) || string.Compare(machineName, "(local)", true) == 0)
				? "." : machineName;

			return new ServiceController(service, machine);
		}

		public ServiceStatus GetServiceStatus()
		{
			try
			{
				using (ServiceController controller = CreateController())
				{
					switch (controller.Status)
					{
						case ServiceControllerStatus.Running:
							return ServiceStatus.Running;
						case ServiceControllerStatus.Stopped:
							return ServiceStatus.Stopped;
						default:
							return ServiceStatus.Pending;
					}
				}
			}
			catch (Exception)
			{
				return ServiceStatus.StatusNotFound;
			}
		}

		/// <summary>
		/// Spusti sluzbu a pocka (nejdele 30 s), az bezi.
		/// </summary>
		/// <returns>true, kdyz sluzba bezi</returns>
		public bool StartService()
		{
			try
			{
				using (ServiceController controller = CreateController())
				{
					if (controller.Status != ServiceControllerStatus.Running)
					{
						if (controller.Status == ServiceControllerStatus.Stopped)
							controller.Start();

						controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
					}

					return controller.Status == ServiceControllerStatus.Running;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
