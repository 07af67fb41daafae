// Stand-in for the shop's web service inshop/webservices/MoneyConnectorConvertor.asmx, the server
// side of Quaretix.InShop.DataTransfer's MoneyConnectorConvertor proxy. An agenda of the accounting program needs its
// server-side conversion once: the client uploads the agenda's data by FTP to
// Inshop_Data\in\MoneyConnectorConvertorAction\ and calls ServerConvert with the file's name;
// the file holds the agenda's conversion records (<record type="product|customer" externalID=...>,
// as the connector's conversion writes them). ServerConvert pairs them with the shop's stored
// records (Inshop_Data\store\*.xml) the way the Designer's conversion pairs them with its database
// (money_convert_product, money_convert_customer): a product by its catalogue number, a customer by
// user name, company number, tax number or e-mail, in that order; each pair (the shop's UniqueID, the
// agenda's ID) replaces earlier pairs of either in Inshop_Data\relations\MoneyConnector.xml. Then it
// marks the agenda converted and keeps a stamp (MONEYCONNECTORCONVERTOR_<agenda>) that
// GetServerMoneySvrGarbage lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ShopWebServices
{
	sealed class MoneyConnectorConvertorService : IService
	{
		const string StampPrefix = "MONEYCONNECTORCONVERTOR_";
		readonly Settings settings;
		readonly HostingFolder folder;
		readonly SoapServer server;

		public MoneyConnectorConvertorService(Settings settings, HostingFolder folder, SoapServer server)
		{
			this.settings = settings;
			this.folder = folder;
			this.server = server;
		}

		string StampFolder { get { return folder.Resolve(folder.App, @"..\Inshop_Data\moneyconvert"); } }

		public Action<XmlWriter> Invoke(SoapCall call)
		{
			if (call.Operation == "Login")
			{
				if (!Settings.Check(settings.Users, call.Text("UserID"), call.Text("Password")))
					return SoapServer.RequestResult(false, "Invalid user name or password.");
				call.StartSession(call.Text("UserID"));
				return SoapServer.RequestResult(true, null);
			}
			if (call.Session == null)
			{
				if (call.Operation == "IsServerConvertRequire" || call.Operation == "ServerConvert")
					return SoapServer.RequestResult(false, ExchangeService.NotLoggedIn);
				throw new SoapFault(ExchangeService.NotLoggedIn);
			}
			switch (call.Operation)
			{
				case "LogOut":
					server.EndSession(call.Session);
					return SoapServer.Value("true");
				case "IsServerConvertRequire":
					return SoapServer.RequestResult(!File.Exists(Path.Combine(StampFolder, Stamp(call.Text("agenda")))), null);
				case "ServerConvert":
					try
					{
						string file = folder.Resolve(folder.App, @"..\Inshop_Data\in\MoneyConnectorConvertorAction\" + Path.GetFileName(call.Text("xmlFile")));
						string stamp = Stamp(call.Text("agenda"));
						Pair(XDocument.Load(file), stamp);
						Directory.CreateDirectory(StampFolder);
						File.WriteAllText(Path.Combine(StampFolder, stamp), DateTime.Now.ToString("o"));
						return SoapServer.RequestResult(true, null);
					}
					catch (Exception e)
					{
						return SoapServer.RequestResult(false, e.GetType().FullName + ": " + e.Message);
					}
				case "GetServerMoneySvrGarbage":
					string[] stamps = Directory.Exists(StampFolder) ? Directory.GetFiles(StampFolder).Select(Path.GetFileName).ToArray() : new string[0];
					return w =>
					{
						foreach (string stamp in stamps)
							w.WriteElementString("string", SoapServer.Namespace, stamp);
					};
				default:
					throw new SoapFault("Unknown operation " + call.Operation);
			}
		}

		/// <summary>The shop's stored records (every table, not deleted), by their UniqueID.</summary>
		List<Tuple<string, XElement>> Stored()
		{
			List<Tuple<string, XElement>> found = new List<Tuple<string, XElement>>();
			foreach (string table in Directory.GetFiles(folder.Resolve(folder.App, @"..\Inshop_Data\store"), "*.xml"))
				foreach (XElement record in XDocument.Load(table).Root.Elements())
				{
					string deleted = (string)record.Attribute("Deleted") ?? string.Empty;
					if (record.Attribute("UniqueID") != null && deleted != "1" && !deleted.Equals("true", StringComparison.OrdinalIgnoreCase))
						found.Add(Tuple.Create((string)record.Attribute("UniqueID"), record));
				}
			return found;
		}

		/// <summary>The records that have a field of that name.</summary>
		static List<Tuple<string, XElement>> With(List<Tuple<string, XElement>> records, string field)
		{
			return records.Where(r => r.Item2.Descendants().Any(e => e.Name.LocalName.Equals(field, StringComparison.OrdinalIgnoreCase))).ToList();
		}

		static bool Has(XElement record, string field, string value)
		{
			return !string.IsNullOrEmpty(value) && record.Descendants().Any(e => e.Name.LocalName.Equals(field, StringComparison.OrdinalIgnoreCase) && e.Value == value);
		}

		/// <summary>Pairs the agenda's records with the shop's stored products and customers (see above).</summary>
		void Pair(XDocument upload, string agendaKey)
		{
			List<Tuple<string, XElement>> stored = Stored(), products = With(stored, "CATALOGUENUMBER"), accounts = With(stored, "USERNAME");
			string relationsFile = folder.Resolve(folder.App, @"..\Inshop_Data\relations\MoneyConnector.xml");
			XDocument relations = File.Exists(relationsFile) ? XDocument.Load(relationsFile) : new XDocument(new XElement("relations"));
			foreach (XElement record in upload.Descendants("record"))
			{
				string externalID = (string)record.Attribute("externalID"), table, inShopID = null;
				if ((string)record.Attribute("type") == "product")
				{
					table = "Products";
					inShopID = products.Where(p => Has(p.Item2, "CATALOGUENUMBER", (string)record.Attribute("catalogueNumber"))).Select(p => p.Item1).FirstOrDefault();
				}
				else if ((string)record.Attribute("type") == "customer")
				{
					table = "Customers";
					foreach (string[] rule in new[] { new[] { "USERNAME", "userName" }, new[] { "COMPANYID", "ic" }, new[] { "TAXID", "dic" }, new[] { "EMAIL", "email" } })
						if (inShopID == null)
							inShopID = accounts.Where(a => Has(a.Item2, rule[0], (string)record.Attribute(rule[1]))).Select(a => a.Item1).FirstOrDefault();
				}
				else
					continue;
				if (string.IsNullOrEmpty(inShopID) || string.IsNullOrEmpty(externalID))
					continue;
				relations.Root.Elements("record").Where(r => (string)r.Attribute("table") == table
					&& ((string)r.Attribute("inShopID") == inShopID || (string)r.Attribute("externalID") == externalID)).Remove();
				relations.Root.Add(new XElement("record", new XAttribute("table", table), new XAttribute("inShopID", inShopID),
					new XAttribute("externalID", externalID), new XAttribute("convertor", agendaKey)));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(relationsFile));
			relations.Save(relationsFile);
		}

		static string Stamp(string agenda)
		{
			if (string.IsNullOrEmpty(agenda) || agenda.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				throw new SoapFault("Invalid agenda " + agenda);
			return StampPrefix + agenda;
		}
	}
}
