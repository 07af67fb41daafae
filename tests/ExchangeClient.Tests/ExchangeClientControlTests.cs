/*
 * Runs single ExchangeClientControl actions in a separate test-host process and checks its printed
 * result lines. RunAction passes the shop's config path, the admin login, storeroom 0, the action,
 * the catalogue export configuration, a target folder and a protocol path in that folder, and
 * returns the host's output. The licence test changes the shared database and puts the rows back
 * in finally.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace ExchangeClient.Tests
{
	/// <summary>ExchangeClientControl on a form of the installation's program: one action, its reported result.</summary>
	[Collection("Exchange shop")]
	public class ExchangeClientControlTests
	{
		readonly ExchangeShop shop;

		public ExchangeClientControlTests(ExchangeShop shop)
		{
			this.shop = shop;
		}

		string RunAction(string method, string folder)
		{
			string output;
			// Each path is quoted so it stays a single argument if it contains spaces.
			shop.Run("ExchangeClientTestHost.exe", "control \"" + shop.ConfigPath + "\" admin demo 0 " + method + " \""
				+ Path.Combine(shop.Root, "ExchangeClient", "export_catalogue_cfg.xml") + "\" \"" + folder + "\" \"" + Path.Combine(folder, "protocol.xml") + "\"", out output);
			return output;
		}

		[Fact]
		public void Export_RunsAndReportsSuccess()
		{
			string folder = Path.Combine(shop.Root, "export");
			string output = RunAction("ONLYEXPORT", folder);

			Assert.Contains("Result=SUCCESS", output);
			XmlDocument data = new XmlDocument();
			// The export writes VATRATES.xml into the target folder; the XPath finds any element
			// with that UniqueID, at any depth.
			data.Load(Path.Combine(folder, "VATRATES.xml"));
			Assert.NotNull(data.SelectSingleNode("//*[@UniqueID='VATRATE_STANDARD']"));
		}

		[Fact]
		public void Upload_WithALicenceLimitBroken_IsNotStartedAndReportsTheBrokenLicence()
		{
			// a licence (no demo) of no price list, over the price lists the installation made
			ExchangeShop.Scalar("INSERT INTO [Global_Restrictions] ([KeyName], [Value], [ValueType], [BuyEnabled]) VALUES ('demo_state', 'false', 'System.Boolean', 0); "
				+ "UPDATE [Global_Restrictions] SET [Value] = '0' WHERE [KeyName] = 'pricelist_count'");
			// The rows are restored in finally even when an assertion fails, so later tests see
			// the licence as it was.
			try
			{
				string folder = Path.Combine(shop.Root, "licence");
				string output = RunAction("UPLOADTOSERVERFROMDB", folder);

				Assert.Contains("Result=BROKEN_LICENCE", output);
				Assert.Contains("licenční omezení", output);
				// The broken licence stops the action before it runs, so no protocol is written.
				Assert.False(File.Exists(Path.Combine(folder, "protocol.xml")));
			}
			finally
			{
				ExchangeShop.Scalar("DELETE FROM [Global_Restrictions] WHERE [KeyName] = 'demo_state'; UPDATE [Global_Restrictions] SET [Value] = '2147483647' WHERE [KeyName] = 'pricelist_count'");
			}
		}
	}
}
