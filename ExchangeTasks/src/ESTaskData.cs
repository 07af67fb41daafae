/*
 * Typed view over the generic fields of a scheduler task describing an exchange with an economic
 * system. Every property reads and writes the base Str1, Str2, Num1 or Num2 fields directly.
 * Import and Export are single bits of Num1, the agenda flags are names in a semicolon-separated
 * list in Str2, and Mode and its derived checks come from Num2. The database integer null value
 * counts as "nothing set" everywhere.
 */
using System;

using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Modules.Scheduler;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
	/// <summary>
	/// Parametry vymeny s ekonomickym systemem ulozene v obecnych polich ulohy (TaskBase):
	/// Str1 jmeno ES, Str2 agendy (Catalog, Store, Orders, Customers oddelene strednikem),
	/// Num1 bity smeru (0 import, 1 export), Num2 rezim (DataConnectors.Mode).
	/// Kopie ulohy: zmeny se do ulohy zapisuji CopyTo.
	/// </summary>
	public class ESTaskData : TaskBase
	{
		private const int BIT_IMPORT = 0;
		private const int BIT_EXPORT = 1;

		public ESTaskData(TaskBase task) : base(task)
		{
		}

		/// <summary>
		/// Example: value 3 (binary 11) has bits 0 and 1 set, so both Import and Export read true;
		/// value 2 gives only Export. A null value reads false for every bit.
		/// </summary>
		public static bool getBitOption(int value, int bit)
		{
			if (value == DBEngine.INT_NULL_VALUE)
				return false;
			return (value & (1 << bit)) != 0;
		}

		/// <summary>
		/// Null is first turned into 0, so setting Export on an unset field gives 2. Clearing a bit
		/// keeps the other bits: value 3 with bit 0 cleared gives 2.
		/// </summary>
		public static int setBitOption(bool option, int bit, int value)
		{
			if (value == DBEngine.INT_NULL_VALUE)
				value = 0;
			if (option)
				return value | (1 << bit);
			return value & ~(1 << bit);
		}

		public string ESName
		{
			get { return Str1 ?? string.Empty; }
			set { Str1 = value; }
		}

		public bool Import
		{
			get { return getBitOption(Num1, BIT_IMPORT); }
			set { Num1 = setBitOption(value, BIT_IMPORT, Num1); }
		}

		public bool Export
		{
			get { return getBitOption(Num1, BIT_EXPORT); }
			set { Num1 = setBitOption(value, BIT_EXPORT, Num1); }
		}

		private bool hasAgend(string agend)
		{
			// Entries are trimmed and compared ignoring case, so the list "catalog ; Orders"
			// contains Catalog.
			foreach (string item in (Str2 ?? string.Empty).Split(';'))
				if (string.Equals(item.Trim(), agend, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		private void setAgend(string agend, bool value)
		{
			// Rebuilds the whole list. Blank entries and every copy of the agenda are dropped, and
			// the other entries keep their order in trimmed form. When value is true, the agenda
			// is appended once at the end. Example: "Store;catalog;;Orders" with Catalog set to
			// true gives "Store;Orders;Catalog".
			string result = string.Empty;
			foreach (string item in (Str2 ?? string.Empty).Split(';'))
				if (item.Trim().Length > 0 && !string.Equals(item.Trim(), agend, StringComparison.OrdinalIgnoreCase))
					result += (result.Length > 0 ? ";" : string.Empty) + item.Trim();
			if (value)
				result += (result.Length > 0 ? ";" : string.Empty) + agend;
			Str2 = result;
		}

		public bool Catalog
		{
			get { return hasAgend("Catalog"); }
			set { setAgend("Catalog", value); }
		}

		public bool Store
		{
			get { return hasAgend("Store"); }
			set { setAgend("Store", value); }
		}

		public bool Orders
		{
			get { return hasAgend("Orders"); }
			set { setAgend("Orders", value); }
		}

		public bool Customers
		{
			get { return hasAgend("Customers"); }
			set { setAgend("Customers", value); }
		}

		public Quaretix.InShop.DataConnectors.Mode Mode
		{
			// A null Num2 reads as Mode.None; any other number is cast to the enum as it is.
			get { return Num2 == DBEngine.INT_NULL_VALUE ? Quaretix.InShop.DataConnectors.Mode.None : (Quaretix.InShop.DataConnectors.Mode)Num2; }
			set { Num2 = (int)value; }
		}

		/// <summary>
		/// Cely rozsah dat (ne jen zmeny)
		/// </summary>
		public bool ModeIsAll
		{
			get
			{
				// Only these four modes cover the full data range, with or without files and
				// mirroring.
				switch (Mode)
				{
					case Quaretix.InShop.DataConnectors.Mode.All:
					case Quaretix.InShop.DataConnectors.Mode.AllWithFiles:
					case Quaretix.InShop.DataConnectors.Mode.AllMirror:
					case Quaretix.InShop.DataConnectors.Mode.AllWithFilesMirror:
						return true;
				}
				return false;
			}
		}

		public bool OnlyChange
		{
			// True for every mode that is neither None nor listed in ModeIsAll, so a mode added to
			// the enum counts as change-only unless it is added there.
			get { return Mode != Quaretix.InShop.DataConnectors.Mode.None && !ModeIsAll; }
		}

		public bool WithFiles
		{
			get
			{
				// The with-files variants of both the full and the change-only modes, mirrored or
				// not.
				switch (Mode)
				{
					case Quaretix.InShop.DataConnectors.Mode.AllWithFiles:
					case Quaretix.InShop.DataConnectors.Mode.OnlyChangeWithFiles:
					case Quaretix.InShop.DataConnectors.Mode.AllWithFilesMirror:
					case Quaretix.InShop.DataConnectors.Mode.OnlyChangeWithFilesMirror:
						return true;
				}
				return false;
			}
		}
	}
}
