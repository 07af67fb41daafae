using System;
using System.Diagnostics;

namespace Quaretix.InShop.Misc.Monitoring
{
	/// <summary>
	/// Performance counter providing class - creating of the counter category and counter instances
	/// </summary>
	public partial class PerformanceCounterProvider
	{
		/// <summary>
		/// Create the counters category (if it doesn't exist yet) and the counter instances of this shop.
		/// Does nothing when performance counters are disabled. When the category or the counters can't
		/// be created (e.g. missing rights), performance counters are disabled.
		/// </summary>
		private void EnablePerformanceCounters()
		{
			if (enabled==false)	return;
			try
			{
				if (PerformanceCounterCategory.Exists(COUNTERS_CATEGORY_NAME)==false)
				{
					CounterCreationDataCollection counterDatas	= new CounterCreationDataCollection();
					// percentage values are set directly (SetCounterValue)
					AddPerformanceCounter(counterDatas, PC_DISK_CACHE_PERC_UTILIZATION_NAME, PC_DISK_CACHE_PERC_UTILIZATION_HELP, PerformanceCounterType.NumberOfItems32);
					AddPerformanceCounter(counterDatas, PC_MEMORY_CACHE_PERC_UTILIZATION_NAME, PC_MEMORY_CACHE_PERC_UTILIZATION_HELP, PerformanceCounterType.NumberOfItems32);
					// incremented by 1 for every query
					AddPerformanceCounter(counterDatas, PC_DBENGINE_QUERIES_PER_SEC_NAME, PC_DBENGINE_QUERIES_PER_SEC_HELP, PerformanceCounterType.RateOfCountsPerSecond32);
					// incremented by query duration in milliseconds, the base counter by 1 (must follow directly)
					AddPerformanceCounter(counterDatas, PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME, PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP, PerformanceCounterType.AverageCount64);
					AddPerformanceCounter(counterDatas, PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME_BASE, PC_DBENGINE_AVERAGE_QUERY_DURATION_HELP_BASE, PerformanceCounterType.AverageBase);

					PerformanceCounterCategory.Create(COUNTERS_CATEGORY_NAME, COUNTERS_CATEGORY_HELP, PerformanceCounterCategoryType.MultiInstance, counterDatas);
				}

				CreatePerformanceCounterInstance(PC_DISK_CACHE_PERC_UTILIZATION_NAME);
				CreatePerformanceCounterInstance(PC_MEMORY_CACHE_PERC_UTILIZATION_NAME);
				CreatePerformanceCounterInstance(PC_DBENGINE_QUERIES_PER_SEC_NAME);
				CreatePerformanceCounterInstance(PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME);
				CreatePerformanceCounterInstance(PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME_BASE);
			}
			catch
			{	// counters can't be used (no rights to create the category...), work without them
				DisablePerformanceCounters();
			}
		}
	}
}
