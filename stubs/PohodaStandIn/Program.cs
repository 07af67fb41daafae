// Stand-in for the accounting program that the Pohoda data connector (Quaretix.InShop.PohodaConnectors)
// starts in its XML communication mode, a host these machines lack. Command line as the connector
// builds it: /XML "user" "password" "path to PohodaIniFile.ini". It reads [XML] database, input_dir
// and response_dir from that INI file and the Data and Log folders from PhDir.ini beside itself
// (where the connector looks for the Log folder too), checks the login against the users of the
// accounting unit, answers every request XML in input_dir with a response XML of the same name in
// response_dir (lists read from the unit's data, address book entries and orders added to it) and
// writes login and other global errors to <Log>\xml_err.xml.
// An accounting unit is the XML file <Data>\<database without extension>.xml:
//   <agenda ico="" name="" year=""> <user name="" password=""/> <stock/> <categories/>
//   <addressbook/> <orders/> <priceLists/> </agenda>
// each section holding records in the shape the list responses carry them (lStk:stock,
// ctg:category, lAdb:addressbook, lst:order, lst:itemPriceList); a record's "changed" attribute
// (set when the stand-in adds or changes it) serves the ftr:lastChanges filter.
// Written from the connector's code and the request and template stylesheets shipped with it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace PohodaStandIn
{
	/// <summary>
	/// Main finds /XML and reads Data and Log from PhDir.ini, each falling back to the All folder
	/// plus its name, and reads the connector's INI in code page 1250. It opens the named unit, or
	/// with no database accepts a user of any unit. It answers each input file in ordinal order and
	/// saves the unit once at the end, only if an import changed it. Exit code 2 means bad usage, 1
	/// a global error written to xml_err.xml, and 0 success. A failing item marks only itself as
	/// error while the pack stays ok. New IDs are the section's highest plus one, so IDs 3 and 7
	/// give 8.
	/// </summary>
	static class Program
	{
		const string Schema = "http://www.stormware.cz/schema/version_2/";
		static readonly XNamespace Dat = Schema + "data.xsd";
		static readonly XNamespace Rsp = Schema + "response.xsd";
		static readonly XNamespace Rdc = Schema + "documentresponse.xsd";
		static readonly XNamespace Typ = Schema + "type.xsd";
		static readonly XNamespace Lst = Schema + "list.xsd";
		static readonly XNamespace LStk = Schema + "list_stock.xsd";
		static readonly XNamespace LAdb = Schema + "list_addBook.xsd";
		static readonly XNamespace LCtg = Schema + "list_category.xsd";
		static readonly XNamespace Ftr = Schema + "filter.xsd";
		static readonly XNamespace Stk = Schema + "stock.xsd";
		static readonly XNamespace Adb = Schema + "addressbook.xsd";
		static readonly XNamespace Ord = Schema + "order.xsd";
		static readonly XNamespace Acu = Schema + "accountingunit.xsd";
		static readonly Encoding Cp1250 = Encoding.GetEncoding(1250);

		static string dataDir;
		static string logDir;
		static XDocument agenda;
		static bool agendaChanged;

		static int Main(string[] args)
		{
			int xml = Array.FindIndex(args, a => string.Equals(a, "/XML", StringComparison.OrdinalIgnoreCase));
			if (xml < 0 || args.Length < xml + 4)
			{
				Console.Error.WriteLine("Použití: PohodaStandIn /XML \"uživatel\" \"heslo\" \"soubor.ini\"");
				return 2;
			}
			string user = args[xml + 1], password = args[xml + 2];

			Dictionary<string, string> dirs = ReadIni(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PhDir.ini"), "Dirs", Encoding.Default);
			dataDir = Dir(dirs, "Data");
			logDir = Dir(dirs, "Log");
			Dictionary<string, string> settings = ReadIni(args[xml + 3], "XML", Cp1250);
			string database = Value(settings, "database");

			List<XDocument> units = Directory.GetFiles(dataDir, "*.xml").OrderBy(f => f).Select(f => XDocument.Load(f)).ToList();
			string agendaFile = null;
			if (database.Length > 0)
			{
				agendaFile = Path.Combine(dataDir, Path.GetFileNameWithoutExtension(database) + ".xml");
				if (!File.Exists(agendaFile))
					return GlobalError(string.Format("Účetní jednotka {0} nebyla nalezena.", database));
				agenda = XDocument.Load(agendaFile);
				units = new List<XDocument> { agenda };
			}
			// Bez datového souboru (seznam účetních jednotek) stačí uživatel kterékoli jednotky.
			if (!units.Any(u => u.Root.Elements("user").Any(e => (string)e.Attribute("name") == user && (string)e.Attribute("password") == password)))
				return GlobalError(string.Format("Nepodařilo se přihlásit uživatele {0}.", user));

			string inputDir = Value(settings, "input_dir"), responseDir = Value(settings, "response_dir");
			foreach (string request in Directory.GetFiles(inputDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
				Write(Answer(request), Path.Combine(responseDir, Path.GetFileName(request)));

			if (agendaChanged)
				agenda.Save(agendaFile);
			return 0;
		}

		static Dictionary<string, string> ReadIni(string path, string section, Encoding encoding)
		{
			var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string current = null;
			foreach (string raw in File.ReadAllLines(path, encoding))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
					current = line.Substring(1, line.Length - 2);
				else if (current != null && string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
					values[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim().Trim('"');
			}
			return values;
		}

		static string Value(Dictionary<string, string> values, string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		static string Dir(Dictionary<string, string> dirs, string name)
		{
			string dir = Value(dirs, name);
			return dir.Length > 0 ? dir : Path.Combine(Value(dirs, "All"), name);
		}

		static int GlobalError(string note)
		{
			Directory.CreateDirectory(logDir);
			Write(new XElement(Rsp + "responsePack", new XAttribute("version", "2.0"), new XAttribute("state", "error"), new XAttribute("note", note)),
				Path.Combine(logDir, "xml_err.xml"));
			return 1;
		}

		static void Write(XElement response, string path)
		{
			foreach (var prefix in new Dictionary<string, XNamespace> { { "rsp", Rsp }, { "rdc", Rdc }, { "typ", Typ }, { "lst", Lst }, { "lStk", LStk },
				{ "lAdb", LAdb }, { "lCtg", LCtg }, { "stk", Stk }, { "adb", Adb }, { "ord", Ord }, { "acu", Acu }, { "ctg", Schema + "category.xsd" } })
				response.SetAttributeValue(XNamespace.Xmlns + prefix.Key, prefix.Value.NamespaceName);
			using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Encoding = Cp1250, Indent = true }))
				new XDocument(response).Save(writer);
		}

		/// <summary>Odpověď na jeden datový balíček.</summary>
		static XElement Answer(string requestPath)
		{
			XElement pack;
			try
			{
				pack = XDocument.Load(requestPath).Root;
			}
			catch (XmlException)
			{
				pack = null;
			}
			XElement response = new XElement(Rsp + "responsePack", new XAttribute("version", "2.0"), new XAttribute("application", "PohodaStandIn"));
			if (pack == null || pack.Name != Dat + "dataPack")
				return Pack(response, "error", "Obálku dokumentu se nepodařilo ověřit podle schématu.");
			response.SetAttributeValue("id", (string)pack.Attribute("id"));
			if (agenda != null && (string)pack.Attribute("ico") != (string)agenda.Root.Attribute("ico"))
				return Pack(response, "error", "Tento balíček není určen pro tuto jednotku.");

			foreach (XElement item in pack.Elements(Dat + "dataPackItem"))
			{
				XElement answer = new XElement(Rsp + "responsePackItem", new XAttribute("version", "2.0"), new XAttribute("id", (string)item.Attribute("id") ?? string.Empty));
				XElement request = item.Elements().FirstOrDefault();
				string note = request == null ? "Prázdná položka balíčku." : Process(request, answer);
				answer.SetAttributeValue("state", note == null ? "ok" : "error");
				if (note != null)
					answer.SetAttributeValue("note", note);
				response.Add(answer);
			}
			return Pack(response, "ok", null);
		}

		static XElement Pack(XElement response, string state, string note)
		{
			response.SetAttributeValue("state", state);
			if (note != null)
				response.SetAttributeValue("note", note);
			return response;
		}

		/// <summary>Vyřídí jednu žádost; vrací text chyby, nebo null.</summary>
		static string Process(XElement request, XElement answer)
		{
			if (request.Name == Lst + "listAccountingUnitRequest")
			{
				answer.Add(List(request, Directory.GetFiles(dataDir, "*.xml").OrderBy(f => f).Select(AccountingUnit)));
				return null;
			}
			if (agenda == null)
				return "Není otevřena žádná účetní jednotka.";
			if (request.Name == LStk + "listStockRequest")
				answer.Add(List(request, Filter(Section("stock"), request.Element(LStk + "requestStock"))));
			else if (request.Name == LAdb + "listAddressBookRequest")
				answer.Add(List(request, Filter(Section("addressbook"), request.Element(LAdb + "requestAddressBook"))));
			else if (request.Name == Lst + "listOrderRequest")
				answer.Add(List(request, Filter(Section("orders"), request.Element(Lst + "requestOrder"))));
			else if (request.Name == LCtg + "listCategoryRequest")
				answer.Add(List(request, Section("categories").Elements()));
			else if (request.Name == Lst + "listPriceListRequest")
				answer.Add(List(request, Section("priceLists").Elements()));
			else if (request.Name == Adb + "addressbook")
				return ImportAddress(request, answer);
			else if (request.Name == Ord + "order")
				return ImportOrder(request, answer);
			else
				return string.Format("Neznámá žádost {0}.", request.Name.LocalName);
			return null;
		}

		static XElement Section(string name)
		{
			XElement section = agenda.Root.Element(name);
			if (section == null)
				agenda.Root.Add(section = new XElement(name));
			return section;
		}

		/// <summary>Seznam: element žádosti bez přípony Request, se zkopírovanými záznamy.</summary>
		static XElement List(XElement request, IEnumerable<XElement> records)
		{
			string name = request.Name.LocalName;
			return new XElement(request.Name.Namespace + name.Substring(0, name.Length - "Request".Length),
				new XAttribute("version", "2.0"), new XAttribute("state", "ok"),
				new XAttribute("dateTimeStamp", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)),
				records.Select(r => { XElement copy = new XElement(r); copy.SetAttributeValue("changed", null); return copy; }));
		}

		static XElement AccountingUnit(string file)
		{
			XElement unit = XDocument.Load(file).Root;
			return new XElement(Lst + "itemAccountingUnit",
				new XElement(Acu + "year", (string)unit.Attribute("year")),
				new XElement(Acu + "dataFile", Path.GetFileNameWithoutExtension(file) + ".mdb"),
				new XElement(Acu + "unitIdentity",
					new XElement(Typ + "company", (string)unit.Attribute("name")),
					new XElement(Typ + "ico", (string)unit.Attribute("ico"))));
		}

		/// <summary>
		/// Záznamy vyhovující všem podmínkám ftr:filter: ftr:lastChanges (změněné od data),
		/// ftr:storage (členění nebo jeho podstrom), ftr:internet, ostatní podle stejnojmenného pole.
		/// </summary>
		static IEnumerable<XElement> Filter(XElement section, XElement requestPart)
		{
			XElement filter = requestPart == null ? null : requestPart.Element(Ftr + "filter");
			IEnumerable<XElement> records = section.Elements();
			if (filter == null)
				return records;
			foreach (XElement condition in filter.Elements())
			{
				string value = condition.Element(Typ + "ids") != null ? condition.Element(Typ + "ids").Value : condition.Value;
				switch (condition.Name.LocalName)
				{
					case "lastChanges":
						DateTime since = DateTime.Parse(value, CultureInfo.InvariantCulture);
						records = records.Where(r => r.Attribute("changed") != null && (DateTime)r.Attribute("changed") >= since);
						break;
					case "storage":
						records = records.Where(r => Field(r, "storage") != null
							&& (Field(r, "storage").Value == value || Field(r, "storage").Value.StartsWith(value + "/")));
						break;
					case "internet":
						records = records.Where(r => string.Equals(Field(r, "isInternet") == null ? "false" : Field(r, "isInternet").Value, value, StringComparison.OrdinalIgnoreCase));
						break;
					default:
						string field = condition.Name.LocalName;
						records = records.Where(r => Field(r, field) != null && Field(r, field).Value == value);
						break;
				}
			}
			return records.ToList();
		}

		/// <summary>Pole záznamu: první potomek daného jména, u členění jeho typ:ids.</summary>
		static XElement Field(XElement record, string localName)
		{
			XElement field = record.Descendants().FirstOrDefault(e => e.Name.LocalName == localName);
			if (field != null && field.Element(Typ + "ids") != null)
				return field.Element(Typ + "ids");
			return field;
		}

		static int NextId(XElement section, XName id)
		{
			return section.Descendants(id).Select(e => (int)e).DefaultIfEmpty(0).Max() + 1;
		}

		static XElement Detail(string state, string errno, string note)
		{
			return new XElement(Rdc + "detail", new XElement(Rdc + "state", state), new XElement(Rdc + "errno", errno), new XElement(Rdc + "note", note));
		}

		static XElement Result(XName name, List<XElement> details, string id)
		{
			string state = details.Any(d => (string)d.Element(Rdc + "state") == "error") ? "error"
				: details.Count > 0 ? "warning" : "ok";
			XElement result = new XElement(name, new XAttribute("version", "2.0"), new XAttribute("state", state));
			if (details.Count > 0)
				result.Add(new XElement(Rdc + "importDetails", details));
			if (id != null)
				result.Add(new XElement(Rdc + "producedDetails", new XElement(Rdc + "id", id)));
			return result;
		}

		/// <summary>Nová adresa, nebo změna adresy vybrané filtrem ftr:id v adb:actionType/adb:update.</summary>
		static string ImportAddress(XElement request, XElement answer)
		{
			XElement header = request.Element(Adb + "addressbookHeader");
			XElement address = header == null ? null : header.Descendants(Typ + "address").FirstOrDefault();
			XElement section = Section("addressbook");
			XElement update = request.Descendants(Adb + "update").FirstOrDefault();
			string error = null;
			XElement record = null;
			if (address == null || (string.IsNullOrWhiteSpace((string)address.Element(Typ + "company")) && string.IsNullOrWhiteSpace((string)address.Element(Typ + "name"))))
				error = "Adresa musí mít vyplněnou firmu nebo jméno.";
			else if (update != null)
			{
				string id = (string)update.Descendants(Ftr + "id").FirstOrDefault();
				record = section.Elements().FirstOrDefault(r => (string)r.Descendants(Adb + "id").FirstOrDefault() == id);
				if (record == null)
					error = string.Format("Adresa s ID {0} nebyla nalezena.", id);
			}
			if (error != null)
			{
				answer.Add(Result(Adb + "addressbookResponse", new List<XElement> { Detail("error", "101", error) }, null));
				return error;
			}

			string newId = record == null ? NextId(section, Adb + "id").ToString() : (string)record.Descendants(Adb + "id").First();
			XElement stored = new XElement(header);
			stored.AddFirst(new XElement(Adb + "id", newId));
			if (record == null)
				section.Add(record = new XElement(LAdb + "addressbook", new XAttribute("version", "2.0")));
			record.ReplaceNodes(stored);
			record.SetAttributeValue("changed", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
			agendaChanged = true;
			answer.Add(Result(Adb + "addressbookResponse", new List<XElement>(), newId));
			return null;
		}

		/// <summary>
		/// Přijatá objednávka: číslo musí být nové, partner podle typ:id musí být v adresáři.
		/// Položka se zásobou podle kódu zvýší u zásoby množství v přijatých objednávkách; neznámá
		/// zásoba se vloží jako textová položka s varováním.
		/// </summary>
		static string ImportOrder(XElement request, XElement answer)
		{
			XElement header = request.Element(Ord + "orderHeader");
			XElement orders = Section("orders");
			string number = header == null ? null : (string)header.Element(Ord + "numberOrder");
			string partner = header == null ? null : (string)header.Descendants(Ord + "partnerIdentity").Elements(Typ + "id").FirstOrDefault();
			string error = null;
			if (header == null)
				error = "Objednávka nemá hlavičku.";
			else if (!string.IsNullOrEmpty(number) && orders.Descendants(Ord + "numberOrder").Any(n => n.Value == number))
				error = string.Format("Doklad s číslem {0} již existuje.", number);
			else if (partner != null && !Section("addressbook").Descendants(Adb + "id").Any(i => i.Value == partner))
				error = string.Format("Adresa s ID {0} nebyla nalezena.", partner);
			if (error != null)
			{
				answer.Add(Result(Ord + "orderResponse", new List<XElement> { Detail("error", "201", error) }, null));
				return error;
			}

			string id = NextId(orders, Ord + "id").ToString();
			XElement order = new XElement(Lst + "order", new XAttribute("version", "2.0"), new XElement(request).Elements());
			XElement storedHeader = order.Element(Ord + "orderHeader");
			storedHeader.AddFirst(new XElement(Ord + "id", id));
			if (storedHeader.Element(Ord + "isExecuted") == null)
				storedHeader.Add(new XElement(Ord + "isExecuted", "false"));

			var details = new List<XElement>();
			string now = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
			foreach (XElement item in order.Descendants(Ord + "orderItem"))
			{
				XElement stockItem = item.Element(Ord + "stockItem");
				if (stockItem == null)
					continue;
				string code = (string)stockItem.Descendants(Typ + "ids").FirstOrDefault();
				XElement stock = Section("stock").Elements().FirstOrDefault(s => (string)s.Descendants(Stk + "code").FirstOrDefault() == code);
				if (stock == null)
				{
					details.Add(Detail("warning", "202", string.Format("Zásoba {0} nebyla nalezena, položka je vložena jako textová.", code)));
					stockItem.Remove();
					continue;
				}
				XElement stockHeader = stock.Element(Stk + "stockHeader");
				XElement received = stockHeader.Element(Stk + "countReceivedOrders");
				if (received == null)
					stockHeader.Add(received = new XElement(Stk + "countReceivedOrders", "0"));
				received.Value = (Number(received.Value) + Number((string)item.Element(Ord + "quantity"))).ToString(CultureInfo.InvariantCulture);
				stock.SetAttributeValue("changed", now);
			}
			order.SetAttributeValue("changed", now);
			orders.Add(order);
			agendaChanged = true;
			answer.Add(Result(Ord + "orderResponse", details, id));
			return null;
		}

		static decimal Number(string value)
		{
			decimal number;
			return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? number : 0;
		}
	}
}
