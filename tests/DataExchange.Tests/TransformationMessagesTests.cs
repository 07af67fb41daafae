/*
 * Runs the exchange's XSL data transformation twice over the same products.xml, once per currency.
 * It then reads the run's protocol and checks that the xsl:message notes of both transformations
 * are there, in the order the transformations were added.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataTransfer;
using Xunit;

namespace DataExchange.Tests
{
	/// <summary>The data transformation's xsl:message output in the run's protocol.</summary>
	[Collection("Shop")]
	public class TransformationMessagesTests
	{
		/// <summary>
		/// The installation passed in for the Shop collection; it supplies the exchanger, its
		/// protocol file and the Work folder.
		/// </summary>
		readonly ShopInstallation shop;

		public TransformationMessagesTests(ShopInstallation shop)
		{
			this.shop = shop;
		}

		[Fact]
		public void DataTransformation_KeepsTheMessagesOfEveryTransformationInTheProtocol()
		{
			MainExchanger exchanger = shop.CreateExchanger();
			exchanger.UserData.XslInputDir = ShopInstallation.Folder("Data");
			exchanger.UserData.XslTransformationTemplatesDir = ShopInstallation.Folder("Data");
			exchanger.UserData.XslOutputDir = Path.Combine(shop.Work, "xslmessages");
			exchanger.UserData.XslTransformations = new XslTransformationList();
			// One transformation per currency; each passes its currency as the string parameter
			// "currency" and writes to its own output file.
			foreach (string currency in new[] { "Kč", "EUR" })
				exchanger.UserData.XslTransformations.Add(new XslTransformationData(currency, "", "products.xml", "message.xslt", currency + ".xml",
					new XsltParam[] { XsltParam.Create("currency", "", currency, "System.String") }));
			ResultData result = ShopInstallation.Run(exchanger, exchanger.DataTransformation);
			Assert.True(result.Result == EnumFinishState.SUCCESS, result.Error?.ToString());

			XmlDocument protocol = new XmlDocument();
			protocol.Load(exchanger.UserData.ProtocolPath);
			// Only notes starting with "Ceník" are kept, so notes from other sources don't affect
			// the comparison.
			string[] notes = protocol.SelectNodes("//Note").Cast<XmlNode>().Select(n => n.InnerText).Where(n => n.StartsWith("Ceník")).ToArray();
			Assert.Equal(new[] { "Ceník v Kč", "Ceník v EUR" }, notes);
		}
	}
}
