using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.SearchEngines;
using Quaretix.InShop.Misc.General;
using Xunit;

namespace InShop.Tests.FeedsModule
{
	/// <summary>
	/// The feeds the shop generates from its products (SearchEngineSettings over the shipped bin/config/feeds), by the
	/// shop's feed settings.
	/// </summary>
	[Collection("Designer")]
	public class FeedGenerationTests
	{
		/// <summary>A change of a seeded product's data: {0} in the statement stands for the product's ISObject.</summary>
		static void Change(BusinessCore core, string catalogueNumber, string sql)
		{
			core.DBEngineMod.ExecuteNonQuery(CommandType.Text, string.Format(sql,
				"(SELECT [intIDISObject] FROM [ISObject] WHERE [intIDISObjectType] = 4 AND [strExternalID] = @number)"), new SqlParameter("@number", catalogueNumber));
		}

		[Fact]
		public void TheFeedsListTheShopsProductsAsTheFeedSettingsChoose()
		{
			BusinessCore admin = Designer.NewCore();
			admin.Login("admin", "demo");
			admin.UserSession.UserNest = admin.GetNest("Server");
			// the seeded catalogue (HRA-01, LEV-01, NUZ-01 in store; ROZ-01 hidden), LEV-01 sold out, NUZ-01 with a text and a number of its own
			Change(admin, "LEV-01", "UPDATE [Product] SET [bitNotInStore] = 1 WHERE [intIDISObject] IN {0}");
			Change(admin, "NUZ-01", "UPDATE [ProductBaseLangAttrs] SET [strText1] = N'Nůžky Profi' WHERE [intIDProductBase] IN (SELECT [intIDProductBase] FROM [Product] WHERE [intIDISObject] IN {0})");
			Change(admin, "NUZ-01", "UPDATE [ProductBase] SET [numNumber1] = 15 WHERE [intIDProductBase] IN (SELECT [intIDProductBase] FROM [Product] WHERE [intIDISObject] IN {0})");
			// what the feeds agenda saves: no hidden products, the name from user text 1, no categorization in the category path,
			// the price of a click from number 1
			XmlFeedSettings settings = admin.XmlFeedSettings;
			settings.IncludeHidden = false;
			settings.TitleProperty = "Text1";
			settings.IncludeCategorization = XmlFeedSettings.EnumLevelInclude.NEVER.ToString();
			settings.ZboziczPayClickValue = "Number1";
			settings.Save(true);

			// the shop's core, as its pages have it
			BusinessCore shop = Designer.NewCore();
			shop.ServerMode = true;
			shop.Login("Guest", "guest").UserNest = shop.GetNest("Server");
			shop.ActiveProfile = new Quaretix.InShop.LayoutModule.LayoutModule(shop.DBEngineMod, shop.LogModule, shop.Cache, shop).GetDefaultProfile();

			string output = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "feeds");
			Directory.CreateDirectory(output);
			foreach (string file in Directory.GetFiles(output))
				File.Delete(file);
			SearchEngineSettings feeds = new SearchEngineSettings(Path.Combine(ShopDatabase.OutDir, "bin", "config", "feeds"), output);
			Assert.True(feeds.ExportXml(shop, true) == EnumFinishState.SUCCESS, feeds.LastExceptionMessage);

			XElement[] products = XDocument.Load(Path.Combine(output, "zbozi.xml")).Root.Elements("SHOPITEM").ToArray();
			Assert.Equal(new[] { "HRA-01", "LEV-01", "NUZ-01" }, products.Select(p => (string)p.Element("ITEM_ID")));
			Assert.Equal(new[] { "Hrábě", "Levandule", "Nůžky Profi" }, products.Select(p => (string)p.Element("PRODUCT")));
			Assert.Equal("Nářadí", (string)products[2].Element("CATEGORYTEXT"));
			Assert.Equal("15", (string)products[2].Element("MAX_CPC"));
			Assert.Null(products[0].Element("MAX_CPC"));
			foreach (string feed in new[] { "heureka.xml", "google.xml" })
				Assert.True(File.Exists(Path.Combine(output, feed)), feed);

			XElement[] items = XDocument.Load(Path.Combine(output, "heureka_availability.xml")).Root.Elements("item").ToArray();
			Assert.Equal(new[] { "HRA-01", "NUZ-01" }, items.Select(i => (string)i.Attribute("id")));
			Assert.Equal("12", (string)items[1].Element("stock_quantity"));
			FeedProductXsltExt dates = new FeedProductXsltExt();
			Assert.Equal(dates.GetorderingDay(12, "yyyy-MM-dd HH:mm"), (string)items[1].Element("delivery_time").Attribute("orderDeadline"));
			Assert.Equal(dates.AddWorkDaysToProcessingDay(12, 7, 14, 0, "yyyy-MM-dd HH:mm"), (string)items[1].Element("delivery_time"));
		}
	}
}
