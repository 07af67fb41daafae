using System;
using System.IO;
using System.Management;
using Microsoft.Win32;

namespace Quaretix.Utils
{
	/// <summary>
	/// Udaje o pocitaci pro kontrolu minimalnich pozadavku instalace (verze IE, pamet, procesor, misto na disku).
	/// </summary>
	public static class SystemInfo
	{
		/// <summary>
		/// Verze Internet Exploreru (napr. 6.0.2800.1106); prazdny retezec, kdyz neni nainstalovan
		/// </summary>
		public static string IEVersion
		{
			get
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
				{
					if (key == null)
						return string.Empty;

					object version = key.GetValue("svcVersion") ?? key.GetValue("Version");
					return version == null ? string.Empty : version.ToString();
				}
			}
		}

		/// <summary>
		/// Fyzicka pamet v kB
		/// </summary>
		public static ulong PhysicalMemory
		{
			get { return Convert.ToUInt64(ReadWmiValue("Win32_ComputerSystem", "TotalPhysicalMemory", 0UL)) / 1024; }
		}

		/// <summary>
		/// Nazev procesoru
		/// </summary>
		public static string CPU
		{
			get { return Convert.ToString(ReadWmiValue("Win32_Processor", "Name", string.Empty)); }
		}

		/// <summary>
		/// Takt procesoru v MHz
		/// </summary>
		public static uint CPUSpeed
		{
			get { return Convert.ToUInt32(ReadWmiValue("Win32_Processor", "MaxClockSpeed", 0U)); }
		}

		/// <summary>
		/// Volne misto na disku v bajtech
		/// </summary>
		/// <param name="drive">Pismeno disku</param>
		public static long FreeSpace(char drive)
		{
			return new DriveInfo(drive.ToString()).AvailableFreeSpace;
		}

		private static object ReadWmiValue(string wmiClass, string property, object defaultValue)
		{
			using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
			{
				foreach (ManagementObject mo in searcher.Get())
				{
					object value = mo[property];
					if (value != null)
						return value;
				}
			}

			return defaultValue;
		}
	}
}
