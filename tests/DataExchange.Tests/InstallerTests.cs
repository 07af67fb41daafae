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
			Assert.Equal(EnumVersionStatus.CLEAN, shop.StatusBeforeInstall);
			InshopInstaller installer = new InshopInstaller(shop.ConfigPath, "0", "admin", "demo");
			Assert.Equal(EnumVersionStatus.OK, installer.CheckVersion(1, 0, 0));
			Assert.Equal(EnumVersionStatus.OLDDB, installer.CheckVersion(1, 1, 0));
			Assert.Equal(EnumVersionStatus.OLDDB, installer.CheckVersion(1, 0, 1));
			Assert.Equal(EnumVersionStatus.OLDAPP, installer.CheckVersion(0, 9, 5));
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

			installer.RegisterModules(ShopInstallation.Folder(""), ShopInstallation.Folder("UpgradeDB"));
			Assert.Equal(1, Convert.ToInt32(ShopInstallation.Scalar(module)));
			int tagCount = Convert.ToInt32(ShopInstallation.Scalar(tags));
			Assert.True(tagCount > 0);
			Assert.Equal(1, Convert.ToInt32(ShopInstallation.Scalar("SELECT COUNT(*) FROM [SMA_InShopModuleTag] WHERE [strTagName] = 'IncludeImage'")));

			// a second registration replaces the first
			installer.RegisterModules(ShopInstallation.Folder(""), ShopInstallation.Folder("UpgradeDB"));
			Assert.Equal(1, Convert.ToInt32(ShopInstallation.Scalar(module)));
			Assert.Equal(tagCount, Convert.ToInt32(ShopInstallation.Scalar(tags)));
		}
	}

	[CollectionDefinition("Shop")]
	public class ShopCollection : ICollectionFixture<ShopInstallation>
	{
	}
}
