using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Quaretix.InShop.Designer;
using Xunit;

namespace InShop.Tests.ExchangeModule
{
	[Collection("Exchange designer")]
	public class ShopDataTests
	{
		readonly ExchangeDesignerFixture fixture;

		public ShopDataTests(ExchangeDesignerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// In a data store of its own two products imported from a text file and the catalogue's strip "send all", then one of
		/// them changed by importing the file again and "Okamžitě spustit výměnu dat" (Synchronizace dat); a second data store's
		/// "Stažení dat ze serveru" → Vše of the catalogue gets both products.
		/// </summary>
		[Fact]
		public void SynchronizationAfterSendingAll_KeepsTheShopsOtherProducts()
		{
			const string first = "InShopExchangeModuleTestsSync", second = "InShopExchangeModuleTestsShop";
			ExchangeDesignerFixture.CreateDatabase(first);
			ExchangeDesignerFixture.CreateDatabase(second);
			string success = fixture.Designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful);
			string file = Path.Combine(Path.GetTempPath(), "inshop-exchange-module-csv", "novy.csv");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, "Katalogove cislo;Nazev;EAN\r\nNOV-01;Nový košík;8590000000101\r\nNOV-02;Nový koš;8590000000118\r\n");
			Assert.Contains("result=SUCCESS", fixture.Run("import", file, "PRODUCT", first));
			Assert.Contains(success, fixture.Run("CATALOGUE", "1;" + fixture.ShopAddresses, "", first));
			File.WriteAllText(file, "Katalogove cislo;Nazev;EAN\r\nNOV-01;Nový košík;8590000000101\r\nNOV-02;Nový koš;8590000000102\r\n");
			Assert.Contains("result=SUCCESS", fixture.Run("import", file, "PRODUCT", first));
			Assert.Contains(success, fixture.Run("SYNC", "0;" + fixture.ShopAddresses, "", first));
			Assert.Contains(success, fixture.Run("CATALOGUE", "2;" + fixture.ShopAddresses, "", second));

			string ean = "SELECT P.[strEAN] FROM [Product] P INNER JOIN [ProductBase] B ON B.[intIDProductBase] = P.[intIDProductBase] WHERE B.[strCatalogueNumber] = @number";
			Assert.Equal("8590000000101", ExchangeDesignerFixture.ScalarIn(second, ean, new SqlParameter("@number", "NOV-01")));
			Assert.Equal("8590000000102", ExchangeDesignerFixture.ScalarIn(second, ean, new SqlParameter("@number", "NOV-02")));
		}

		/// <summary>"Objednávky" → Export → "TXT soubor" with the separator "tabulátor": the columns are separated by tabs.</summary>
		[Fact]
		public void OrdersTxtExportWithTabs_SeparatesTheColumnsByTabs()
		{
			string folder = Path.Combine(ExchangeDesignerFixture.Work, "exported-txt");
			Directory.CreateDirectory(folder);
			fixture.Run("export", folder, "ORDER TXT 2");

			string[] lines = File.ReadAllLines(Path.Combine(folder, "ORDERS.txt"), System.Text.Encoding.Default);
			Assert.StartsWith("UniqueID\tDOCUMENTNUMBER\tCOMMENT\t", lines[0]);
			Assert.All(lines.Skip(1), line => Assert.Equal(lines[0].Count(c => c == '\t'), line.Count(c => c == '\t')));
		}
	}
}
