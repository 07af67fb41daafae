/*
 * Runs the connector end to end against a freshly created site. Each test deploys the connector,
 * loads the saved configuration and builds a MoneyS5Connector over it. It then either runs an
 * import and reads back the XML files through the connector's reader, or runs an export, pushes
 * shop records through the writer and checks the rows with site.Scalar. Read and Write keep the
 * reader's and writer's call order (load, fetch and release each node, release; start, insert,
 * close root, save). Tests that log end with LogManager.Finish.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.MoneyS5Connectors;
using Quaretix.InShop.MoneyS5Connectors.Utils;
using Xunit;

namespace InShop.Tests.MoneyConnectors
{
	/// <summary>
	/// Tests in one xUnit collection never run in parallel, and the connector logs through the
	/// static LogManager, so classes that share that logger are kept in this collection.
	/// </summary>
	[Collection("LogManager")]
	public class MoneyS5ConnectorTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new class instance for each test, so every test gets its own database
		/// and work folder, and Dispose removes that folder after the test.
		/// </summary>
		readonly MoneyS5Site site = new MoneyS5Site();

		public void Dispose()
		{
			site.Dispose();
		}

		/// <summary>
		/// Deploy writes the configuration file, and only then is it loaded; the connector gets the
		/// relation database returned by MoneyS3Site.Relations.
		/// </summary>
		MoneyS5Connector Connector(out Configuration config)
		{
			MoneyS5Setuper setuper = site.Deploy();
			config = ConfigurationManager.Load(setuper.ConfigurationPath);
			return new MoneyS5Connector(config, MoneyS3Site.Relations(), null);
		}

		/// <summary>One import file as Quaretix.InShop.DataExchange's Importer reads it through the connector's reader.</summary>
		static List<XmlNode> Read(MoneyS5Connector connector, string file, out XmlElement root)
		{
			IXmlInshopDocumentReader reader = connector.GetXmlReader();
			List<XmlNode> records = new List<XmlNode>();
			// Release sits in finally so the reader is released even when Load or a node fetch
			// throws; root is assigned only after Load has succeeded.
			try
			{
				reader.Load(file);
				root = reader.DocumentElement;
				XmlNodeList nodes = reader.RecordNodes;
				// Nodes are fetched by index up to RecordNodes.Count, and each index is released
				// right after its node is added, so the list holds every record in document order.
				for (int i = 0; i < nodes.Count; i++)
				{
					records.Add(reader.getNode(i));
					reader.releaseNode(i);
				}
			}
			finally
			{
				reader.Release();
			}
			return records;
		}

		/// <summary>One export entity as Quaretix.InShop.DataExchange's Exporter writes it through the connector's writer.</summary>
		static bool[] Write(MoneyS5Connector connector, string objectType, string shopFile)
		{
			// The schema is a single empty element named after the object type under EXCHANGE, for
			// example <EXCHANGE><ORDER /></EXCHANGE>, and it is all that ExchConfig is given for
			// this entity.
			XmlDocument schema = new XmlDocument();
			schema.LoadXml("<EXCHANGE><" + objectType + " /></EXCHANGE>");
			IXmlInshopDocumentWriter writer = connector.GetXmlWriter();
			writer.StartWriteWithMode(false, false, false, objectType, new ExchConfig(schema, objectType));
			XmlDocument shop = new XmlDocument();
			// Shop records come from Data/Shop under the build folder. Only element children of
			// the root are sent, so comments and whitespace nodes in the file are skipped.
			shop.Load(Path.Combine(Path.Combine(Path.Combine(MoneyS3Site.BinDir, "Data"), "Shop"), shopFile));
			List<bool> results = new List<bool>();
			foreach (XmlElement record in shop.DocumentElement.ChildNodes.OfType<XmlElement>())
			{
				// the shop's exporter names each record after the schema's table
				XmlElement element = writer.CreateElement(objectType);
				foreach (XmlAttribute attribute in record.Attributes)
					element.SetAttribute(attribute.Name, attribute.Value);
				foreach (XmlNode child in record.ChildNodes)
					element.AppendChild(element.OwnerDocument.ImportNode(child, true));
				// One result per shop record, in file order, so the caller can assert which
				// records were accepted.
				results.Add(writer.InsertElement(element));
			}
			// Closing the root comes before Save, and the results are returned only after both
			// have run.
			writer.CloseRootElement();
			writer.Save();
			return results.ToArray();
		}

		[Fact]
		public void ImportReadsTheEshopsArticlesCustomersAndOrderStatesFromTheViews()
		{
			Configuration config;
			MoneyS5Connector connector = Connector(out config);
			// All three modes are set before ExecuteImport, which is why the PRODUCT file's root
			// then carries Mode="all".
			connector.ImportProduct = Mode.All;
			connector.ImportCustomer = Mode.All;
			connector.ImportOrder = Mode.All;
			connector.ExecuteImport();

			XmlElement root;
			List<XmlNode> products = Read(connector, "PRODUCT.xml", out root);
			Assert.Equal("PRODUCT", root.Name);
			Assert.Equal("all", root.GetAttribute("Mode"));
			// only the articles of this e-shop
			Assert.Equal(2, products.Count);
			XmlNode table = products.Single(p => p.SelectSingleNode("CATALOGUENUMBER").InnerText == "ST-1");
			// Import UniqueIDs are the 32-hex-digit GUID form without dashes, the same value that
			// GetAsMoneyGUID turns into the dashed form in the extension test.
			Assert.Equal("a0000000000040008000000000000001", table.Attributes["UniqueID"].Value);
			Assert.Equal("Stůl dubový", table.SelectSingleNode("NAME").InnerText);
			// the e-shop keeps prices with VAT; the rates through the VAT mapping
			Assert.Equal("1000", table.SelectSingleNode("ENDPRICEVALUE").InnerText);
			// Worked check: 1000 without VAT at the standard rate, which Deploy pairs with 21,
			// gives 1000 × 1.21 = 1210.
			Assert.Equal("1210", table.SelectSingleNode("ENDPRICEVALUEWITHVAT").InnerText);
			Assert.Equal("5", table.SelectSingleNode("DELIVERYTIME").InnerText);
			XmlNode chair = products.Single(p => p.SelectSingleNode("CATALOGUENUMBER").InnerText == "ZI-2");
			Assert.Equal("100", chair.SelectSingleNode("ENDPRICEVALUE").InnerText);
			// The VAT rate is reported by the shop code REDUCED, which Deploy pairs with 12, not
			// by the external rate.
			Assert.Equal("REDUCED", chair.SelectSingleNode("VATRATE/@UniqueID").Value);

			XmlNode customer = Read(connector, "CUSTOMER.xml", out root).Single();
			Assert.Equal("f0000000000040008000000000000001", customer.Attributes["UniqueID"].Value);
			Assert.Equal("Dřevo Novák s.r.o.", customer.SelectSingleNode("ADDRESS/FIRMNAME").InnerText);
			Assert.Equal("12345678", customer.SelectSingleNode("ADDRESS/COMPANYID").InnerText);

			XmlNode order = Read(connector, "ORDER.xml", out root).Single();
			// The order file's root carries ImportType=importdisabled, and exactly one order comes
			// through, with state code 8.
			Assert.Equal("importdisabled", root.GetAttribute("ImportType"));
			Assert.Equal("0b000000000040008000000000000001", order.Attributes["UniqueID"].Value);
			Assert.Equal("8", order.SelectSingleNode("ORDERSTATE").InnerText);
			LogManager.Finish(States.Success, null);
		}

		[Fact]
		public void ConversionReadsTheArticlesAndCustomersThePairingNeeds()
		{
			MoneyS5Setuper setuper = site.Deploy();
			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			// as Quaretix.InShop.DataExchange's MoneyS5ConnectorConvertor: a relation database of its own, the import channel
			MoneyS5Connector connector = new MoneyS5Connector(config, new Quaretix.InShop.DataConnectors.Relations.XmlRelationDatabase(), null);
			// No ExecuteImport runs in this test, so the channel is set by hand before the
			// CONVERT_ files are read.
			connector.CurrentChannel = config.Channels.Import;

			XmlElement root;
			XmlNode product = Read(connector, "CONVERT_PRODUCT.xml", out root).Single(p => p.SelectSingleNode("CATALOGUENUMBER").InnerText == "ST-1");
			// Unlike the import file's UniqueID, the conversion file gives the external ID in
			// dashed GUID form, as ExternalUniqueID.
			Assert.Equal("a0000000-0000-4000-8000-000000000001", product.Attributes["ExternalUniqueID"].Value);
			XmlNode customer = Read(connector, "CONVERT_CUSTOMER.xml", out root).Single();
			Assert.Equal("novak@drevo.cz", customer.SelectSingleNode("USERNAME").InnerText);
			LogManager.Finish(States.Success, null);
		}

		[Fact]
		public void ExportWritesCustomersAndOrdersThroughTheImportProcedures()
		{
			Configuration config;
			MoneyS5Connector connector = Connector(out config);
			connector.ExportCustomer = Mode.All;
			connector.ExportOrder = Mode.All;
			// ExecuteExport runs before any Write, with both export modes set to All.
			connector.ExecuteExport();

			// Customers are written first because the accepted order's Odberatel_ID, checked
			// below, is the customer GUID written here.
			Assert.Equal(new[] { true, true }, Write(connector, "CUSTOMER", "customers.xml"));
			Assert.Equal("Dvořák a syn", site.Scalar("SELECT Nazev FROM S5_Firma WHERE ID = @id", new SqlParameter("@id", "AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA")));
			// The street is read from the e-shop view filtered by the shop GUID, so the customer
			// is visible to this e-shop and not only in the company table.
			Assert.Equal("Dlouhá 12", site.Scalar("SELECT Ulice FROM S5JET_SCS5_ViewZakaznici WHERE ID = @id AND GUIeShop = @shop", new SqlParameter("@id", "AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA"), new SqlParameter("@shop", MoneyS5Site.Shop)));

			// the second order has an article Money S5 doesn't know: its header is rolled back with it
			Assert.Equal(new[] { true, false }, Write(connector, "ORDER", "orders_moneyS5.xml"));
			Assert.Equal("AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA", Convert.ToString(site.Scalar("SELECT Odberatel_ID FROM S5_ObjednavkaPrijata WHERE CisloObjednavky = N'2024001'")).ToUpperInvariant());
			// PPL with cash on delivery
			Assert.Equal("DB000000-0000-4000-8000-000000000001", Convert.ToString(site.Scalar("SELECT DopravaPlatba_ID FROM S5_ObjednavkaPrijata WHERE CisloObjednavky = N'2024001'")).ToUpperInvariant());
			// Only one item row belongs to the accepted order.
			Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM S5_ObjednavkaPrijataPolozka p JOIN S5_ObjednavkaPrijata o ON o.ID = p.Objednavka_ID WHERE o.CisloObjednavky = N'2024001'")));
			Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM S5_ObjednavkaPrijata WHERE CisloObjednavky = N'2024002'")));

			// an order sent before is refused while the shop does not send exported orders again
			Assert.False(Write(connector, "ORDER", "orders_moneyS5.xml")[0]);
			// There is still only one header with that number, so the refused repeat left no
			// duplicate.
			Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM S5_ObjednavkaPrijata WHERE CisloObjednavky = N'2024001'")));
			LogManager.Finish(States.Success, null);
		}

		[Fact]
		public void DirectAccessListsTheEshopsCodebooks()
		{
			MoneyS5Setuper setuper = site.Deploy();
			MoneyS5Access access = (MoneyS5Access)setuper.GetDirectAccess();
			access.SelectedEShop = MoneyS5Site.Shop;

			// The static helpers take the password before the user ID, the reverse of the
			// setuper's SQLID and SQLPassword. Every list is sorted before comparing, so the
			// assertions do not depend on row order.
			Assert.Equal(new[] { "ESHOP", "VO" }, MoneyS5Access.GetEShopGUIDs(site.Database, setuper.SQLFullName, false, "InShop-Test-1", "inshop").Select(s => s.Kod).OrderBy(k => k));
			Assert.Equal(new[] { "Akce", "Základní" }, access.GetPrices().Select(p => p.Code).OrderBy(c => c));
			// each payment once, though it pairs with several deliveries
			Assert.Equal(new[] { "Dobírka", "Převodem" }, access.GetPaymentTypes().Select(p => p.Code).OrderBy(c => c));
			Assert.Equal(new[] { "Osobní odběr", "PPL" }, access.GetDeliveryMethods().Select(p => p.Code).OrderBy(c => c));
			Assert.Equal(new[] { "cs", "en" }, access.GetLanguages().Select(p => p.ID).OrderBy(c => c));
			MoneyS5ShopSetting setting = access.GetShopSetting(MoneyS5Site.Shop);
			Assert.True(setting.PricesWithVat);
			Assert.Equal("Hlavní e-shop", setting.Name);

			// a database without the Money S5 views is not taken for one
			string error;
			// Checked against master, which lacks the views: DBIsJetSoft returns false with an
			// error text, and the constructor throws instead of returning an access object.
			Assert.False(MoneyS5Access.DBIsJetSoft("master", setuper.SQLFullName, false, "InShop-Test-1", "inshop", out error));
			Assert.Throws<InaccessibleAddressException>(() => new MoneyS5Access("master", setuper.SQLFullName, false, "InShop-Test-1", "inshop"));
		}

		[Fact]
		public void ExtensionPairsDeliveryAndPaymentAndReadsMoneyS5Values()
		{
			Configuration config;
			MoneyS5Connector connector = Connector(out config);
			connector.CurrentChannel = config.Channels.Export;
			// CurrentChannel is set to export before the extension is built over the same config
			// and connector.
			MoneyS5XslExtension ext = new MoneyS5XslExtension(config, MoneyS3Site.Relations(), connector);

			// The delivery code and payment code resolve to one lower-case GUID for the pair.
			Assert.Equal("db000000-0000-4000-8000-000000000002", ext.TranslateDeliveryPayment("PPL", "TRANSFER"));
			// collecting in person is paired with transfer only
			config.DeliveryMethodsMapping.Add(new Mapping { InShopCode = "SHOP", ExternalCode = "d0d0d0d0-0000-4000-8000-000000000002" });
			Assert.Throws<UnmappingValueException>(() => ext.TranslateDeliveryPayment("SHOP", "COD"));

			Assert.True(ext.GetShopPricesWithVat());
			Assert.Equal(MoneyS5Site.Shop, ext.GetGUIDeShop());
			// The leading number of the text is returned as it stands, with no unit conversion: 5
			// for a days text and 3 for a weeks text. A text without a number returns the given
			// default, 7.
			Assert.Equal(5d, ext.GetDeliveryTimeFromMoneyS5("do 5 dnů"));
			Assert.Equal(3d, ext.GetDeliveryTimeFromMoneyS5("3 týdny"));
			Assert.Equal(7d, ext.GetDeliveryTimeFromMoneyS5("brzy", 7));
			// Order state texts map to the shop's state codes 8, 7 and 5.
			Assert.Equal("8", ext.TranslateExternalOrderState("Vyřízena"));
			Assert.Equal("7", ext.TranslateExternalOrderState("Na cestě"));
			Assert.Equal("5", ext.TranslateExternalOrderState("Přijata"));

			// 32 hex digits become the upper-case dashed 8-4-4-4-12 form.
			Assert.Equal("A0000000-0000-4000-8000-000000000001", ext.GetAsMoneyGUID("a0000000000040008000000000000001"));
			// Money S5 IDs are GUIDs with dashes; anything else is refused rather than stored
			Assert.Throws<EmptyOrBadInshopIDException>(() => ext.TranslateExternalID("{A0000000-0000-4000-8000-000000000001}", "Products", null));
			Assert.Throws<EmptyOrBadInshopIDException>(() => ext.TranslateInShopID("bad-id", "Products", null));
			// customers without a shop ID of the right form get a new Money S5 ID
			Assert.Equal(36, ext.TranslateInShopID("bad-id", "Customers", null).Length);
		}

		[Fact]
		public void CustomersWithoutAShopIDAreNotMergedIntoOne()
		{
			Configuration config;
			MoneyS5Connector connector = Connector(out config);
			connector.CurrentChannel = config.Channels.Export;
			MoneyS5XslExtension ext = new MoneyS5XslExtension(config, MoneyS3Site.Relations(), connector);

			// Two calls with the same empty ID must differ, so each customer without an ID gets
			// its own record.
			Assert.NotEqual(ext.TranslateInShopID("", "Customers", ""), ext.TranslateInShopID("", "Customers", ""));
		}
	}
}
