/*
 * Drives InshopInstaller the way the Designer's start does: it compares application and database
 * versions, registers modules, and finishes an install that broke after the schema. The first two
 * tests use the database installed by the shared fixture. The third creates its own database and
 * configuration, so its failed install leaves the shared database as it was.
 */
using System;
using Quaretix.InShop.DataExchange;
using Xunit;

namespace DataExchange.Tests
{
	/// <summary>The installer as the Designer's start uses it: version check, install, module registration.</summary>
	[Collection("Shop")]
	public class InstallerTests
	{
		readonly ShopInstallation shop;

		public InstallerTests(ShopInstallation shop)
		{
			this.shop = shop;
		}

		[Fact]
		public void CheckVersion_ComparesTheApplicationWithTheInstalledDatabase()
		{
			// Before installing, the fixture found the status CLEAN.
			Assert.Equal(EnumVersionStatus.CLEAN, shop.StatusBeforeInstall);
			InshopInstaller installer = new InshopInstaller(shop.ConfigPath, "0", "admin", "demo");
			// With the database at 1.0.0, a higher application version (1.1.0 or 1.0.1) gives
			// OLDDB and a lower one (0.9.5) gives OLDAPP.
			Assert.Equal(EnumVersionStatus.OK, installer.CheckVersion(1, 0, 0));
			Assert.Equal(EnumVersionStatus.OLDDB, installer.CheckVersion(1, 1, 0));
			Assert.Equal(EnumVersionStatus.OLDDB, installer.CheckVersion(1, 0, 1));
			Assert.Equal(EnumVersionStatus.OLDAPP, installer.CheckVersion(0, 9, 5));
			// The install also seeded the price calculation levels and the discount types that
			// point at them.
			Assert.Equal(14, Convert.ToInt32(ShopInstallation.Scalar("SELECT COUNT(*) FROM [PriceCalculationLevel]")));
			Assert.Equal(4, Convert.ToInt32(ShopInstallation.Scalar("SELECT [intIDPriceCalculationLevel] FROM [DiscountType] WHERE [strEnumName] = 'PERSONAL'")));
		}

		[Fact]
		public void RegisterModules_RegistersTheModulesOfModulesTxtOnceEach()
		{
			InshopInstaller installer = new InshopInstaller(shop.ConfigPath, "0", "admin", "demo");
			string module = "SELECT COUNT(*) FROM [SMA_InShopModule] WHERE [strModuleFileName] = 'Quaretix.InShop.LayoutModule.dll'";
			string tags = "SELECT COUNT(*) FROM [SMA_InShopModuleTag] T INNER JOIN [SMA_InShopModuleTagProcessor] P ON P.[intTagProcessorID] = T.[intTagProcessorID]"
				+ " INNER JOIN [SMA_InShopModule] M ON M.[intModuleID] = P.[intModuleID] WHERE M.[strModuleFileName] = 'Quaretix.InShop.LayoutModule.dll'";

			// RegisterModules is given both the module folder and the UpgradeDB folder.
			installer.RegisterModules(ShopInstallation.Folder(""), ShopInstallation.Folder("UpgradeDB"));
			Assert.Equal(1, Convert.ToInt32(ShopInstallation.Scalar(module)));
			int tagCount = Convert.ToInt32(ShopInstallation.Scalar(tags));
			Assert.True(tagCount > 0);
			Assert.Equal(1, Convert.ToInt32(ShopInstallation.Scalar("SELECT COUNT(*) FROM [SMA_InShopModuleTag] WHERE [strTagName] = 'IncludeImage'")));

			// a second registration replaces the first
			installer.RegisterModules(ShopInstallation.Folder(""), ShopInstallation.Folder("UpgradeDB"));
			Assert.Equal(1, Convert.ToInt32(ShopInstallation.Scalar(module)));
			// The tag count is unchanged after the second run, so the old tags were replaced
			// rather than added to.
			Assert.Equal(tagCount, Convert.ToInt32(ShopInstallation.Scalar(tags)));
		}

		/// <summary>
		/// The Designer's first login with a mistyped user name stops the install after the schema; its next login
		/// (frmMain.CheckVersion: UNSUCCESSDATA, then UpgradeData) finishes the data and registers the shop's modules.
		/// </summary>
		[Fact]
		public void LoginAfterAFailedFirstInstall_FinishesItWithTheShopsModules()
		{
			const string database = "InShopDataExchangeUpgradeTests";
			string config = shop.WriteConfig(database);
			ShopInstallation.CreateDatabase(database);
			// With the mistyped user name, RunInstall throws after the schema is already in place.
			Assert.ThrowsAny<Exception>(() => new InshopInstaller(config, "0", "admn", "demo").RunInstall("admn", "demo", 1, 0, 0));

			InshopInstaller installer = new InshopInstaller(config, "0", "admin", "demo");
			// UNSUCCESSDATA marks a schema whose data was never finished; UpgradeData completes
			// it, and CheckVersion then gives OK.
			Assert.Equal(EnumVersionStatus.UNSUCCESSDATA, installer.CheckVersion(1, 0, 0));
			installer.UpgradeData("admin", "demo");
			Assert.Equal(EnumVersionStatus.OK, installer.CheckVersion(1, 0, 0));
			using (Quaretix.InShop.DatabaseLayer.DBEngine db = new Quaretix.InShop.DatabaseLayer.DBEngine(ShopInstallation.ConnectionString(database)))
				Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar(System.Data.CommandType.Text, "SELECT COUNT(*) FROM [SMA_InShopModuleTag] WHERE [strTagName] = 'LevelList'")));
		}
	}

	/// <summary>
	/// Every class in the Shop collection shares one ShopInstallation instance, and their tests run
	/// one after another.
	/// </summary>
	[CollectionDefinition("Shop")]
	public class ShopCollection : ICollectionFixture<ShopInstallation>
	{
	}
}
