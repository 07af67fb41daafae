using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Xunit;

namespace InShop.Tests.MicroCore
{
	/// <summary>
	/// The catalogue's prices and property groups as MicroCore stores and reads them, after the administrator's login,
	/// over the shop database as the Designer's first login installs it (DesignerInstall) on the SQL Server stand-in.
	/// </summary>
	[Collection("DesignerInstall")]
	public class CatalogueModuleTests
	{
		readonly InstalledShop _Shop;

		public CatalogueModuleTests(InstalledShop shop)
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

			using (SqlDataReader row = _Shop.Database.ExecuteReader(CommandType.Text, "SELECT [intIDProduct], [intIDPriceList], "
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
			_Shop.Database.ExecuteScalar("sp_create_Price", 80.0, 96.8, 2, 2, 1, 0.0);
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
