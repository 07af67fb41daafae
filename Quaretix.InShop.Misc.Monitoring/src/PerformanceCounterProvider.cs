using System;
using System.Diagnostics;
using System.Collections;

namespace Quaretix.InShop.Misc.Monitoring
{
	/// <summary>
	/// Performance counter providing class for Quaretix InShop 4.0 
	/// (using .NET 4.0 framework)
	/// </summary>
	public partial class PerformanceCounterProvider:IDisposable
	{
/********/
#region INNER CONSTANTS

		/// <summary>
		/// Category name for Quaretix InShop performance counters
		/// </summary>
		private const string COUNTERS_CATEGORY_NAME						= "Quaretix InShop 4 Peformance Counters";
		/// <summary>
		/// Category help description for Quaretix InShop
		/// </summary>
		private const string COUNTERS_CATEGORY_HELP						= "Quaretix InShop 4 Peformance Counters category.";
		/// <summary>
		/// Counter for disk caching utilization
		/// </summary>
		public const string PC_DISK_CACHE_PERC_UTILIZATION_NAME			= "DiskCachePercentageUtilization";
		/// <summary>
		/// Help description for disk cache counter
		/// </summary>
		public const string PC_DISK_CACHE_PERC_UTILIZATION_HELP			= "Procentuální využití diskové cache";
		/// <summary>
		/// Counter for memory caching utilization
		/// </summary>
		public const string PC_MEMORY_CACHE_PERC_UTILIZATION_NAME		= "MemoryCachePercentageUtilization";
		/// <summary>
		/// Help description for memory cache counter
		/// </summary>
		public const string PC_MEMORY_CACHE_PERC_UTILIZATION_HELP		= "Procentuální využití paměťové cache";
		/// <summary>
		/// Counter for database engine SQL queries amount per second
		/// </summary>
		public const string PC_DBENGINE_QUERIES_PER_SEC_NAME			= "DBEngineSQLQueriesPerSecond";
		/// <summary>
		/// Help description for database engine counter
		/// </summary>
		public const string PC_DBENGINE_QUERIES_PER_SEC_HELP			= "Počet SQL dotazů z DBEngine za sekundu";
		/// <summary>
		/// Counter for database engine average SQL query duration
		/// </summary>
		public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME		= "DBEngineAverageSQLQueryDuration";
		/// <summary>
		/// Help description for database engine average counter
		/// </summary>
		public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP		= "Průměrná délka SQL dotazu v milisekundách";
		/// <summary>
		/// Base counter for database engine average SQL query duration
		/// </summary>
		public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME_BASE= "DBEngineAverageSQLQueryDurationBaseCounter";
		/// <summary>
		/// Help description for database engine base counter
		/// </summary>
		public const string PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP_BASE	= "Základní counter pro výpočet délky sql dotazu";

#endregion

/********/
#region INNER VARIABLES

		/// <summary>
		/// Counter instances keyed by counter name
		/// </summary>
		private Hashtable counters;
		/// <summary>
		/// Store normalized shop name (needed for performance counter)
		/// </summary>
		private string shopName;
		/// <summary>
		/// Indicates, if performance counters should be initialized (true) or not (false)
		/// </summary>
		private bool enabled								= false;

#endregion

/********/
#region ZOBJECT

		/// <summary>
		/// Constructor with shop name for initializing perf counters
		/// </summary>
		/// <param name="shopName">Shop name</param>
		public PerformanceCounterProvider(string shopName, bool enablePerformanceCounters)
		{
			enabled							= enablePerformanceCounters;
			this.shopName					= this.NormalizeShopName(shopName);
			// The table is created before the enabling call. DisablePerformanceCounters and the
			// public methods index it without a null check.
			counters						= new Hashtable();
			EnablePerformanceCounters();
		}
		/// <summary>
		/// Normalize shopName for performance counter instance name 
		/// (must not contain special characters, must be lower case...)
		/// </summary>
		/// <param name="shopName">Actual shopname</param>
		/// <returns>Perf counter compatible shopname</returns>
		private string NormalizeShopName(string shopName)
		{
			// A null shopName throws here. An empty or all-blank name gives an empty instance
			// name.
			string shopNameNormalized = shopName.Trim();
			string normalized = "";
			// The two strings are matched by position, so a character added to one must be added
			// at the same place in the other. For example, "Můj Obchod" becomes "Muj_Obchod".
			string sourceChars = " žťčýůňžříšúěďáóŽŤČÝŮŇŽŘÍŠÚĚĎÁÓ<>;:!?[]()|#$%^&*-+=/\\'\".,~";
			string destChars =   "_ztcyunzrisuedaoZTCYUNZRISUEDAO___________________________";

			char ch;
			int index;
			foreach (char value in shopNameNormalized)
			{
				ch = value;
				index = sourceChars.IndexOf(ch);
				// Characters not listed pass through unchanged, and letters keep their case.
				normalized += ( index == -1 ) ? ch : destChars[index];
			}
			return normalized;
		}
		private void DisablePerformanceCounters()
		{
			// The flag is cleared first, so from here on the public methods return false or 0
			// instead of touching disposed counters.
			enabled			= false;
			foreach (PerformanceCounter counter in counters.Values)
			{
				counter.Dispose();
			}
			// Clearing after disposal leaves the table empty, so a second call, such as a later
			// Dispose, does nothing.
			counters.Clear();
		}
		/// <summary>
		/// Add a Performance counter to the counters collection
		/// </summary>
		/// <param name="counterDatas">Counters collection</param>
		/// <param name="counterName">New counter name</param>
		/// <param name="counterHelp">New counter help description</param>
		private void AddPerformanceCounter(CounterCreationDataCollection counterDatas, string counterName, string counterHelp, PerformanceCounterType counterType)
		{
			CounterCreationData counterData		= new CounterCreationData();
			counterData.CounterName				= counterName;
			counterData.CounterHelp				= counterHelp;
			counterData.CounterType				= counterType;
			// For an average counter, the base counter must be added directly after it in the
			// collection. The average is the sum over the base: 5 queries taking 500 ms in total
			// give 100.
			counterDatas.Add(counterData);
		}
		/// <summary>
		/// Create performance counter instance 
		/// (must be called before manipulation with performance counters, if performance counters enabled)
		/// </summary>
		/// <param name="counterName">Counter name</param>
		private void CreatePerformanceCounterInstance(string counterName)
		{
			// Hashtable.Add throws on a name already present, so each counter may be created only
			// once until the table is cleared. The instance is named after the shop, giving one
			// instance per shop, and it is opened writable.
			counters.Add(counterName, new PerformanceCounter(COUNTERS_CATEGORY_NAME, counterName, shopName, false));
		}

#endregion

/********/
#region PUBLIC PROPERTIES

		/// <summary>
		/// Actual shop name (for shop performance monitoring). 
		/// It's normalized and compatible with .NET performance counting
		/// </summary>
		public string ShopName
		{
			get
			{
				return shopName; 
			}
		}
		public bool Enabled
		{
			get { return enabled;}
			set 
			{
				// Only a real change triggers work, so setting the current value again neither
				// re-creates nor disposes counters.
				if (enabled != value)
				{
					enabled		= value;
					if (enabled)
					{
						EnablePerformanceCounters();
					} else
					{
						DisablePerformanceCounters();
					}
				}
			}
		}
#endregion

/********/
#region PUBLIC METHODS 

		/// <summary>
		/// Set value for counter identified by counterName
		/// </summary>
		/// <param name="counterName">Name of the counter</param>
		/// <param name="value">New value for counter</param>
		/// <returns>TRUE if performance counters are enabled, counter exists and sets new value successfully. FALSE otherwise</returns>
		public bool SetCounterValue(string counterName, long value)
		{
			// check if perf counters are enabled
			if (enabled==false)	return false;
			// try to retrieve performance counter from hashtable
			PerformanceCounter counter	= (PerformanceCounter)counters[counterName];
			// if doesn't exist, return false
			if (counter==null)	return false;
			// A null counterName makes the lookup above throw outside this try. In GetCounterValue
			// the lookup sits inside the try and returns 0 instead.
			try
			{
				// set performance counter value
				counter.RawValue		= value;
				return true;
			}
			catch
			{	// in case of any errors return value false
				return false;
			}
		}
		/// <summary>
		/// Get value for counter identified by counterName
		/// </summary>
		/// <param name="counterName">Name of the counter</param>
		/// <returns>Counter current value, or 0 (zero) on any error</returns>
		public long GetCounterValue(string counterName)
		{
			// check if perf counters are enabled
			if (enabled==false)	return 0;
			
			try
			{	// try to retrieve performance counter from hashtable
				// The result 0 cannot be told apart from a real zero, a missing counter or a
				// failed read.
				PerformanceCounter counter	= (PerformanceCounter)counters[counterName];
			// if doesn't exist, return 0
				return counter==null ? 0 : counter.RawValue;
			}
			catch
			{	// in case of any errors return 0
				return 0;
			}
		}
		/// <summary>
		/// Increment counter by 1
		/// </summary>
		/// <param name="counterName">Name of the counter</param>
		/// <returns>TRUE if performance counters are enabled, counter exists and successfully increments. FALSE otherwise</returns>
		public bool IncrementCounter(string counterName)
		{
			// check if perf counters are enabled
			if (enabled==false)	return false;
			// try to retrieve performance counter from hashtable
			PerformanceCounter counter	= (PerformanceCounter)counters[counterName];
			// if doesn't exist, return false
			if (counter==null)	return false;
			try
			{
				// increment counter by 1
				counter.Increment();
				return true;
			}
			catch
			{	// in case of any errors return value false
				return false;
			}
		}
		/// <summary>
		/// Increment counter by value
		/// </summary>
		/// <param name="counterName">Name of the counter</param>
		/// <param name="value">Value to increment counter by</param>
		/// <returns>TRUE if performance counters are enabled, counter exists and successfully increments. FALSE otherwise</returns>
		public bool IncrementCounter(string counterName, long value)
		{
			// check if perf counters are enabled
			if (enabled==false)	return false;
			// try to retrieve performance counter from hashtable
			PerformanceCounter counter	= (PerformanceCounter)counters[counterName];
			// if doesn't exist, return false
			if (counter==null)	return false;
			try
			{
				// increment counter by value
				counter.IncrementBy(value);
				return true;
			}
			catch
			{	// in case of any errors return value false
				return false;
			}
		}
		/// <summary>
		/// Reset value of counter to 0 (zero)
		/// </summary>
		/// <param name="counterName">Name of the counter</param>
		/// <returns>TRUE if performance counters are enabled, counter exists and sets new value (0) successfully. FALSE otherwise</returns>
		public bool ResetCounter(string counterName)
		{
			// check if perf counters are enabled
			if (enabled==false)	return false;
			// try to retrieve performance counter from hashtable
			PerformanceCounter counter	= (PerformanceCounter)counters[counterName];
			// if doesn't exist, return false
			if (counter==null)	return false;
			try
			{
				// set performance counter value
				counter.RawValue		= 0;
				return true;
			}
			catch
			{	// in case of any errors return value false
				return false;
			}
		}
		/// <summary>
		/// Delete category with counters instances (global performance counters)
		/// </summary>
		public bool DeletePerformanceCountersCategory()
		{
			// A missing category counts as success. This check is outside the try, so its
			// exceptions reach the caller.
			if (PerformanceCounterCategory.Exists(COUNTERS_CATEGORY_NAME)==false) 
				return true;
			try
			{
				// This removes the whole category with every shop's instances on the machine, not
				// only this shop's.
				PerformanceCounterCategory.Delete(COUNTERS_CATEGORY_NAME);
				return true;
			}
			catch
			{
				return false;
			}
		}

#endregion

/********/
#region IDisposable Members

		public void Dispose()
		{
			// Only this object's counter handles are released. The category and its instances stay
			// registered.
			DisablePerformanceCounters();
		}

#endregion
	}
}
