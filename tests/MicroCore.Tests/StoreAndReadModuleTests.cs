/*
 * Installs a shop database once with DesignerInstall.Run, opens a business core over it and logs
 * in the administrator. The InstalledShop fixture is shared by every test class in the
 * DesignerInstall collection, so all of them work on the same database and session. Each test
 * stores, reads or deletes through the core's MicroCore, then checks the table directly with
 * Count. Tests do not clean up, so rows one test adds stay visible to the later ones.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Orders.OrderProducts;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using InShop.Tests.WebShop;
using Xunit;

namespace InShop.Tests.MicroCore
{
	/// <summary>
	/// The administrator's business core over the shop database as the Designer's first login installs it
	/// (DesignerInstall) on the SQL Server stand-in, made once for the test classes of the DesignerInstall collection.
	/// </summary>
	public class InstalledShop
	{
		const string DatabaseName = "InShopMicroCoreStoreTests";
		static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// The build output root is two folders above the test assembly's folder, taken from its
		/// CodeBase URI as a local path.
		/// </summary>
		static readonly string OutDir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(
			new Uri(typeof(InstalledShop).Assembly.CodeBase).LocalPath), "..", ".."));

		public readonly DBEngine Database;
		public readonly BusinessCore Core;

		public InstalledShop()
		{
			string work = Path.Combine(Path.GetTempPath(), DatabaseName);
			// The install must finish before the DBEngine and BusinessCore below connect to the
			// database it creates.
			DesignerInstall.Run(OutDir, Server, DatabaseName, Path.Combine(work, "install"));
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			// A fresh GUID folder per fixture keeps this core's cache apart from any left by
			// earlier runs.
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache", Guid.NewGuid().ToString("N")), null);
			Database = new DBEngine("Data Source=" + Server + ";Initial Catalog=" + DatabaseName
				+ ";User ID=inshop;Password=InShop-Test-1", log, null);
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(OutDir, "bin", "config"));
			Core = new BusinessCore(Database, log, cache, businessConfig);
			Core.Login("admin", "demo");
			// The nest and language are set only after Login, on the session it gives the core.
			Core.UserSession.UserNest = Core.GetNest("Server");
			Core.ActiveLanguage = Core.GetDefaultLanguage();
		}

		public int Count(string sql, int id)
		{
			return Convert.ToInt32(Database.ExecuteScalar(CommandType.Text, sql, new SqlParameter("@id", id)));
		}
	}

	/// <summary>
	/// The test classes that need the administrator's business core share one installed shop, and run one at a time.
	/// </summary>
	[CollectionDefinition("DesignerInstall")]
	public class DesignerInstallCollection : ICollectionFixture<InstalledShop>
	{
	}

	/// <summary>
	/// MicroCore's stores and reads by stored procedure, through the business core's MicroCore.
	/// </summary>
	[Collection("DesignerInstall")]
	public class StoreAndReadModuleTests
	{
		private readonly InstalledShop _Shop;

		public StoreAndReadModuleTests(InstalledShop shop)
		{
			_Shop = shop;
		}

		[Fact]
		public void AStoredLanguageDependantRecordGivesBackItsNewID()
		{
			// Starting from Int32.MinValue means that if the store never writes the id, the count
			// below looks for MinValue and finds 0, so the test fails.
			int id = Int32.MinValue;
			Assert.Equal((int)RESULT_STATE.FINISHED, _Shop.Core.MicroCore.LangDependant.StoreLanguageDependantData(new LangDependantData(), ref id));

			Assert.Equal(1, _Shop.Count("SELECT COUNT(*) FROM LanguageDependant WHERE intIDLanguageDependant = @id", id));
		}

		[Fact]
		public void ADeletedLanguageDependantRecordIsGone()
		{
			int id = Int32.MinValue;
			_Shop.Core.MicroCore.LangDependant.StoreLanguageDependantData(new LangDependantData(), ref id);

			Assert.Equal((int)RESULT_STATE.FINISHED, _Shop.Core.MicroCore.LangDependant.DeleteLanguageDependantData(id));

			Assert.Equal(0, _Shop.Count("SELECT COUNT(*) FROM LanguageDependant WHERE intIDLanguageDependant = @id", id));
		}

		[Fact]
		public void ATextAddedToALanguageDependantRecordIsReadBackByItsLanguage()
		{
			int id = Int32.MinValue, language = _Shop.Core.GetDefaultLanguageID();
			_Shop.Core.MicroCore.LangDependant.StoreLanguageDependantData(new LangDependantData(), ref id);
			LanguageAttrsAttributes text = new LanguageAttrsAttributes();
			text.Name = "Chair";

			Assert.Equal((int)RESULT_STATE.FINISHED, _Shop.Core.MicroCore.LangDependant.AddLangAttrsToLangDependant(id, text, language));

			BaseData read = null;
			// The read row is expected to hold the stored name at index 1 of its Data.
			Assert.Equal(RESULT_STATE.FINISHED, _Shop.Core.MicroCore.LangDependant.ReadLangAttributes(language, id, ref read, "sp_read_LanguageAttrs_ByForeignKeys"));
			Assert.Equal("Chair", read.Data[1]);
		}

		[Fact]
		public void ADecidedPropertyIsStoredWithItsOrderedProductAndProperty()
		{
			DecidedProductPropertyAttributes decided = new DecidedProductPropertyAttributes();
			decided.ChosenFloatValue = 2;
			decided.Charge = 10;

			// 71 and 72 are passed as the ordered product base ID and the property ID, the two
			// columns the count below filters on.
			Assert.Equal((int)RESULT_STATE.FINISHED, _Shop.Core.MicroCore.Orders.OrderProducts.DecidedProductProperty.StoreDecidedProductPropertyDat(decided, 71, 72));

			Assert.Equal(1, _Shop.Count("SELECT COUNT(*) FROM DecidedProductProperty WHERE intIDOrderedProductBase = @id AND intIDProperty = 72", 71));
		}

		[Fact]
		public void ACountrysLanguageDependantIDIsRead()
		{
			Country country = _Shop.Core.CreateCountry();
			country.TextCode = "SK";
			country.Save();

			int id = 0;
			// This read reports success as 0, whereas the other calls here are checked against
			// RESULT_STATE.FINISHED.
			Assert.Equal(0, _Shop.Core.MicroCore.Users.Subjects.Country.ReadCountryLangDependantID(country.IDCountry, ref id));
			Assert.Equal(country.IDLanguageDependant, id);
		}
	}
}
