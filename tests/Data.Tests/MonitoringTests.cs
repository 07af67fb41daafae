/*
 * Checks that a performance counter provider handed to DBEngine counts each query and its
 * duration, and that counters change only while the provider is enabled. The first test gives
 * every run its own shop name, so the counts start at zero. The second shows the shop name being
 * normalised, and shows that a disabled provider refuses writes and reads zero.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Monitoring;
using Xunit;

namespace InShop.Tests.Data
{
	/// <summary>
	/// The performance counter provider as the shop start hands it to DBEngine.
	/// </summary>
	public class MonitoringTests
	{
		[Fact]
		public void DBEngineCountsQueriesAndTheirDuration()
		{
			// A fresh Guid in the shop name keeps this run's counters apart from any earlier run,
			// so the two queries below are the only ones counted.
			using (PerformanceCounterProvider counters = new PerformanceCounterProvider("Test Obchod " + Guid.NewGuid().ToString("N"), true))
			{
				Assert.True(counters.Enabled);
				// no connection string: the engine opens no connection and this overload answers the null value
				DBEngine dbEngine = new DBEngine(string.Empty, null, counters);
				Assert.Equal(DBEngine.INT_NULL_VALUE, dbEngine.ExecuteScalar(CommandType.Text, "SELECT 1", new SqlParameter[0]));
				Assert.Equal(DBEngine.INT_NULL_VALUE, dbEngine.ExecuteScalar(CommandType.Text, "SELECT 2", new SqlParameter[0]));

				// Two ExecuteScalar calls give 2 on the per-second counter and 2 on the
				// average-duration base, which counts the samples behind the average.
				Assert.Equal(2, counters.GetCounterValue(PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_SEC_NAME));
				Assert.Equal(2, counters.GetCounterValue(PerformanceCounterProvider.PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME_BASE));
				Assert.True(counters.GetCounterValue(PerformanceCounterProvider.PC_DBENGINE_AVERAGE_QUERY_DURATION_NAME) >= 0);

				Assert.True(counters.SetCounterValue(PerformanceCounterProvider.PC_MEMORY_CACHE_PERC_UTILIZATION_NAME, 40));
				Assert.True(counters.SetCounterValue(PerformanceCounterProvider.PC_DISK_CACHE_PERC_UTILIZATION_NAME, 60));
				Assert.Equal(40, counters.GetCounterValue(PerformanceCounterProvider.PC_MEMORY_CACHE_PERC_UTILIZATION_NAME));
				// A name the provider does not know is refused with false, not an exception.
				Assert.False(counters.IncrementCounter("NoSuchCounter"));
			}
		}

		[Fact]
		public void CountersWorkOnlyWhileEnabled()
		{
			PerformanceCounterProvider counters = new PerformanceCounterProvider("Můj Obchod", false);
			// The name is normalised: "Můj Obchod" loses its diacritic and its space becomes an
			// underscore.
			Assert.Equal("Muj_Obchod", counters.ShopName);
			Assert.False(counters.IncrementCounter(PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_SEC_NAME));

			counters.Enabled = true;
			Assert.True(counters.ResetCounter(PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_SEC_NAME));
			Assert.True(counters.IncrementCounter(PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_SEC_NAME, 5));
			Assert.Equal(5, counters.GetCounterValue(PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_SEC_NAME));

			counters.Enabled = false;
			Assert.False(counters.IncrementCounter(PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_SEC_NAME));
			// After disabling, the read answers 0 even though 5 was stored while the provider was
			// enabled.
			Assert.Equal(0, counters.GetCounterValue(PerformanceCounterProvider.PC_DBENGINE_QUERIES_PER_SEC_NAME));
		}
	}
}
