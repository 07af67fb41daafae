using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;

namespace InShop.Tests.BusinessLayer
{
	/// <summary>
	/// A business core built the way the programs build it (database engine, log, cache, config
	/// table with ConfigPath and the business configuration read from it), with no database
	/// behind it: only objects that are created new or restored from cached attributes are used.
	/// </summary>
	internal static class CoreFixture
	{
		public static BusinessCore NewCore()
		{
			string dir = Path.Combine(Path.GetTempPath(), "bl_tests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Hashtable configTable = new Hashtable();
			configTable["ConfigPath"] = dir;
			return new BusinessCore(new DBEngine(), new LogObject(), new CacheManager(), configTable, new BusinessLayerConfig(dir));
		}

		/// <summary>
		/// VAT rate of a country, created by its key values as the import creates objects.
		/// </summary>
		public static CountryVATRate VatRate(BusinessCore core, int idVatRate, double rate)
		{
			Type t = typeof(CountryVATRate);
			return new CountryVATRate(core,
				new PropertyInfo[] { t.GetProperty("IDVATRate"), t.GetProperty("Rate") },
				new object[] { idVatRate, rate });
		}
	}
}
