using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Logging;
using InShop.Tests.WebShop;
using Xunit;

namespace InShop.Tests.MicroCore
{
	/// <summary>
	/// The catalogue's prices and property groups as MicroCore stores and reads them, after the administrator's login,
	/// over the shop database as the Designer's first login installs it (DesignerInstall) on the SQL Server stand-in.
	/// The installs run one at a time: they share the installer's protocol file.
	/// </summary>
	[Collection("DesignerInstall")]
	public class CatalogueModuleTests : IClassFixture<CatalogueModuleTests.Shop>
	{
		public class Shop
		{
			const string DatabaseName = "InShopCatalogueModuleTests";
			static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
			static readonly string TestDir = Path.GetDirectoryName(new Uri(typeof(Shop).Assembly.CodeBase).LocalPath);
			static readonly string OutDir = Path.GetFullPath(Path.Combine(TestDir, "..", ".."));
			public readonly DBEngine Dbe;
			public readonly BusinessCore Core;

			public Shop()
			{
				string work = Path.Combine(Path.GetTempPath(), DatabaseName);
				DesignerInstall.Run(OutDir, Server, DatabaseName, Path.Combine(work, "install"));
				Directory.CreateDirectory(Path.Combine(work, "Log"));
				LogObject log = new LogObject(true, Path.Combine(work, "Log"));
				CacheManager cache = new CacheManager(Path.Combine(work, "Cache", Guid.NewGuid().ToString("N")), null);
				Dbe = new DBEngine("Data Source=" + Server + ";Initial Catalog=" + DatabaseName
					+ ";User ID=inshop;Password=InShop-Test-1", log, null);
				Hashtable businessConfig = new Hashtable();
				businessConfig.Add("ConfigPath", Path.Combine(OutDir, "bin", "config"));
				Core = new BusinessCore(Dbe, log, cache, businessConfig);
				Core.Login("admin", "demo");
				// the Designer's start, after the login
				Core.UserSession.UserNest = Core.GetNest("Server");
			}
		}

		readonly Shop _Shop;

		public CatalogueModuleTests(Shop shop)
		{
			_Shop = shop;
		}

		[Fact]
		public void AStoredPriceBelongsToItsProductPriceListAndCurrency()
		{
			PriceAttributes price = new PriceAttributes();
			price.Value = 120;
			price.ValueWithVat = 145.2;
			price.MinAmount = 0;
			int priceID = 0;

			Assert.Equal(4, _Shop.Core.MicroCore.Catalogue.Prices.Price.StorePrice(2, price, 1, 3, ref priceID));

			using (SqlDataReader row = _Shop.Dbe.ExecuteReader(CommandType.Text, "SELECT [intIDProduct], [intIDPriceList], "
				+ "[intIDCurrency], [numValue] FROM [Price] WHERE [intIDPrice] = @id", new SqlParameter("@id", priceID)))
			{
				Assert.True(row.Read());
				Assert.Equal(3, Convert.ToInt32(row[0]));
				Assert.Equal(1, Convert.ToInt32(row[1]));
				Assert.Equal(2, Convert.ToInt32(row[2]));
				Assert.Equal(120.0, Convert.ToDouble(row[3]));
			}
		}

		[Fact]
		public void APriceIsReadForItsCurrencyPriceListAndProduct()
		{
			// sp_create_Price: value, value with VAT, currency, product, price list, minimal amount
			_Shop.Dbe.ExecuteScalar("sp_create_Price", 80.0, 96.8, 2, 2, 1, 0.0);
			double value = 0;

			Assert.Equal(4, _Shop.Core.MicroCore.Catalogue.Prices.Price.ReadPrice(2, 1, 2, ref value));
			Assert.Equal(80.0, value);
		}

		[Fact]
		public void APropertyGroupsLanguageDependantIDIsRead()
		{
			PropertyGroup group = _Shop.Core.CreatePropertyGroup();
			group.Save();
			int langDependantID = 0;

			Assert.Equal(0, _Shop.Core.MicroCore.Catalogue.Properties.PropertyGroup.ReadPropertyGroupLangDependantID(
				group.IDPropertyGroup, ref langDependantID));
			Assert.NotEqual(0, langDependantID);
			Assert.Equal(group.IDLanguageDependant, langDependantID);
		}
	}
}
