// Stand-in for the Money S3 accounting program, which these machines lack: the e-shop exchange it
// does when Quaretix.InShop.MoneyConnectors starts it, written from that connector's calls and the
// files it reads back.
//
//   MoneyS3.exe /a<agenda> /r<year> /p<password> [/EXP:<list> [/ZMENY] [/OBRAZKY]]... [/IMP]
//
// MonS3.ini beside the program names the data root ([Directory] DATAROOT); the agenda lives in
// <DATAROOT>Agenda.<agenda> (AGENDA.INI, ROK.<year>, its records in Data\<list>.xml). /p must be the
// agenda's password (AGENDA.INI [iMoney] Heslo; an agenda without one takes the empty password): another
// password is refused (exit code 4, nothing exported or imported). The agenda's
// [iMoney] section names the exchange folders: /EXP writes the list (all records, or with /ZMENY
// those changed since the last export; with /OBRAZKY also the pictures) into UNCExpDataDir and
// UNCExpPicDir; /IMP imports every file in UNCImpDir into the agenda, deletes it and writes a report
// for it into <DATAROOT>eShops\Agenda.<agenda>\Documents\Report. LogFile gets the program's log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace MoneyS3
{
	public static class Program
	{
		static string _logFile;

		public static int Main(string[] args)
		{
			string agenda = null, year = null, password = null;
			List<string> exports = new List<string>();
			bool changes = false, pictures = false, import = false;
			foreach (string arg in args)
			{
				if (arg.StartsWith("/EXP:", StringComparison.OrdinalIgnoreCase)) exports.Add(arg.Substring(5));
				else if (arg.Equals("/ZMENY", StringComparison.OrdinalIgnoreCase)) changes = true;
				else if (arg.Equals("/OBRAZKY", StringComparison.OrdinalIgnoreCase)) pictures = true;
				else if (arg.Equals("/IMP", StringComparison.OrdinalIgnoreCase)) import = true;
				else if (arg.StartsWith("/a")) agenda = arg.Substring(2);
				else if (arg.StartsWith("/r")) year = arg.Substring(2);
				else if (arg.StartsWith("/p")) password = arg.Substring(2);
			}

			Dictionary<string, Dictionary<string, string>> program = Ini.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MonS3.ini"));
			string dataRoot = Ini.Get(program, "Directory", "DATAROOT");
			string agendaDir = Path.Combine(dataRoot ?? string.Empty, "Agenda." + agenda);
			if (string.IsNullOrEmpty(agenda) || !File.Exists(Path.Combine(agendaDir, "AGENDA.INI")))
			{
				Console.Error.WriteLine("Agenda {0} neexistuje.", agenda);
				return 2;
			}
			Dictionary<string, Dictionary<string, string>> agendaIni = Ini.Read(Path.Combine(agendaDir, "AGENDA.INI"));
			if (Ini.Get(agendaIni, "iMoney", "LogFileEnabled") == "1")
				_logFile = Ini.Get(agendaIni, "iMoney", "LogFile");
			if ((password ?? string.Empty) != (Ini.Get(agendaIni, "iMoney", "Heslo") ?? string.Empty))
			{
				Console.Error.WriteLine("Neplatné heslo agendy {0}.", agenda);
				Log("Neplatné heslo agendy {0}.", agenda);
				return 4;
			}
			if (string.IsNullOrEmpty(year) || !Directory.Exists(Path.Combine(agendaDir, "ROK." + year)))
			{
				Log("Účetní rok {0} agendy {1} neexistuje.", year, agenda);
				return 3;
			}

			Agenda data = new Agenda(Path.Combine(agendaDir, "Data"));
			foreach (string list in exports)
				data.Export(list, Ini.Get(agendaIni, "iMoney", "UNCExpDataDir"), changes, pictures ? Ini.Get(agendaIni, "iMoney", "UNCExpPicDir") : null);
			if (import)
			{
				string reportDir = Path.Combine(Path.Combine(Path.Combine(Path.Combine(dataRoot, "eShops"), "Agenda." + agenda), "Documents"), "Report");
				Directory.CreateDirectory(reportDir);
				string importDir = Ini.Get(agendaIni, "iMoney", "UNCImpDir");
				foreach (string file in Directory.GetFiles(importDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
				{
					XDocument report = data.Import(file);
					report.Save(Path.Combine(reportDir, "Report_" + Path.GetFileName(file)));
					File.Delete(file);
					Log("Import {0}: {1}", Path.GetFileName(file), report.Root.Element("Status").Value);
				}
			}
			return 0;
		}

		internal static void Log(string format, params object[] args)
		{
			if (!string.IsNullOrEmpty(_logFile))
				File.AppendAllText(_logFile, DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + " " + string.Format(format, args) + Environment.NewLine);
		}
	}

	/// <summary>
	/// The agenda's records: one MoneyData file per list (Zasoby, Adresar, Objednavky) under Data,
	/// the time of each list's last export in Data\&lt;list&gt;.exp, pictures under Data\Obrazky.
	/// </summary>
	internal class Agenda
	{
		readonly string _dir;

		public Agenda(string dir)
		{
			_dir = dir;
		}

		XDocument Load(string list, string listElement)
		{
			string path = Path.Combine(_dir, list + ".xml");
			if (File.Exists(path))
				return XDocument.Load(path);
			return new XDocument(new XElement("MoneyData", new XElement(listElement)));
		}

		public void Export(string list, string targetDir, bool changes, string pictureDir)
		{
			XDocument doc = Load(list, "Seznam" + list);
			string stampFile = Path.Combine(_dir, list + ".exp");
			DateTime since = changes && File.Exists(stampFile)
				? DateTime.Parse(File.ReadAllText(stampFile).Trim(), CultureInfo.InvariantCulture) : DateTime.MinValue;
			XElement listElement = doc.Root.Elements().First();
			foreach (XElement record in listElement.Elements().ToList())
			{
				XElement changed = record.Element("Zmeneno");
				if (changed != null && DateTime.Parse(changed.Value, CultureInfo.InvariantCulture) <= since)
					record.Remove();
			}
			Directory.CreateDirectory(targetDir);
			doc.Save(Path.Combine(targetDir, list + ".xml"));
			if (pictureDir != null)
			{
				Directory.CreateDirectory(pictureDir);
				foreach (XElement picture in listElement.Descendants("Obrazek"))
				{
					string source = Path.Combine(Path.Combine(_dir, "Obrazky"), picture.Value);
					if (File.Exists(source))
						File.Copy(source, Path.Combine(pictureDir, picture.Value), true);
				}
			}
			File.WriteAllText(stampFile, DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
			Program.Log("Export {0}: {1} záznamů", list, listElement.Elements().Count());
		}

		/// <summary>
		/// Imports one exchange file and answers with its report: a FatalError report when the file
		/// is no MoneyData; else each record checked, the good ones stored, its status (OK or Error with
		/// the reason) and references (the agenda's own ID, then the shop's) in the report.
		/// </summary>
		public XDocument Import(string file)
		{
			XElement report = new XElement("MoneyReport", new XElement("Status", "OK"));
			XDocument doc;
			try
			{
				doc = XDocument.Load(file);
			}
			catch (Exception ex)
			{
				report.Element("Status").Value = "FatalError";
				report.Add(new XElement("ErrorInfo", new XElement("ErrorDescription", ex.Message)));
				return new XDocument(report);
			}
			if (doc.Root.Name != "MoneyData")
			{
				report.Element("Status").Value = "FatalError";
				report.Add(new XElement("ErrorInfo", new XElement("ErrorDescription", "Soubor není ve formátu MoneyData.")));
				return new XDocument(report);
			}
			foreach (XElement list in doc.Root.Elements())
			{
				XElement answers = new XElement(list.Name);
				foreach (XElement record in list.Elements())
				{
					XElement answer;
					if (list.Name == "SeznamObjPrij")
						answer = ImportOrder(record);
					else if (list.Name == "SeznamFirem")
						answer = ImportFirm(record);
					else
						answer = Answer(record.Name.LocalName, null, null, "Neznámý druh záznamu.");
					if (answer.Element("Status").Value != "OK")
						report.Element("Status").Value = "Error";
					answers.Add(answer);
				}
				report.Add(answers);
			}
			return new XDocument(report);
		}

		XElement ImportOrder(XElement order)
		{
			string number = (string)order.Element("Doklad");
			XDocument orders = Load("Objednavky", "SeznamObjPrij");
			XDocument stock = Load("Zasoby", "SeznamZasoba");
			string error = null;
			if (string.IsNullOrEmpty(number))
				error = "Chybí číslo dokladu.";
			else if (orders.Root.Element("SeznamObjPrij").Elements("ObjPrij").Any(o => (string)o.Element("Doklad") == number))
				error = string.Format("Doklad {0} již v agendě existuje.", number);
			else if (!order.Elements("Polozka").Any())
				error = "Objednávka nemá žádnou položku.";
			else
			{
				foreach (XElement item in order.Elements("Polozka"))
				{
					string catalogue = (string)item.Element("SklPolozka")?.Element("KmKarta")?.Element("Katalog");
					if (catalogue != null && !stock.Descendants("KmKarta").Any(k => (string)k.Element("Katalog") == catalogue))
					{
						error = string.Format("Zásoba s katalogovým číslem {0} v agendě neexistuje.", catalogue);
						break;
					}
				}
			}
			if (error != null)
				return Answer("ObjPrij", null, number, error);
			string id = Guid.NewGuid().ToString("B").ToUpperInvariant();
			XElement stored = new XElement(order);
			stored.AddFirst(new XElement("GUID", id));
			orders.Root.Element("SeznamObjPrij").Add(stored);
			Save(orders, "Objednavky");
			return Answer("ObjPrij", id, number, null);
		}

		XElement ImportFirm(XElement firm)
		{
			string guid = (string)firm.Element("GUID");
			XDocument firms = Load("Adresar", "SeznamFirem");
			string error = null, personError = null;
			string ico = (string)firm.Element("ICO");
			XElement person = firm.Element("Osoba");
			if (string.IsNullOrEmpty(guid))
				error = "Chybí GUID firmy.";
			else if (string.IsNullOrEmpty((string)firm.Element("Nazev")))
				error = "Chybí název firmy.";
			else if (!string.IsNullOrEmpty(ico) && (ico.Length != 8 || !ico.All(char.IsDigit)))
				error = string.Format("Neplatné IČ {0}.", ico);
			else if (person != null && string.IsNullOrEmpty((string)person.Element("Prijmeni")))
				personError = "Osoba firmy nemá příjmení.";
			if (error != null || personError != null)
			{
				XElement answer = Answer("Firma", null, guid, error);
				if (personError != null)
				{
					answer.Element("Status").Value = "Error";
					answer.Add(new XElement("Osoba", new XElement("Status", "Error"), new XElement("ErrorInfo", new XElement("ErrorDescription", personError))));
				}
				return answer;
			}
			XElement list = firms.Root.Element("SeznamFirem");
			XElement existing = list.Elements("Firma").FirstOrDefault(f => string.Equals((string)f.Element("GUID"), guid, StringComparison.OrdinalIgnoreCase));
			string number;
			if (existing != null)
			{
				number = (string)existing.Element("Cislo");
				existing.ReplaceWith(Numbered(firm, number));
			}
			else
			{
				number = (list.Elements("Firma").Count() + 1).ToString(CultureInfo.InvariantCulture);
				list.Add(Numbered(firm, number));
			}
			Save(firms, "Adresar");
			return Answer("Firma", number, guid, null);
		}

		static XElement Numbered(XElement firm, string number)
		{
			XElement stored = new XElement(firm);
			stored.SetElementValue("Cislo", number);
			return stored;
		}

		static XElement Answer(string name, string ownId, string shopId, string error)
		{
			XElement answer = new XElement(name, new XElement("Status", error == null ? "OK" : "Error"),
				new XElement("Reference", new XElement("ID", ownId ?? string.Empty), new XElement("ID", shopId ?? string.Empty)));
			if (error != null)
				answer.Add(new XElement("ErrorInfo", new XElement("ErrorDescription", error)));
			return answer;
		}

		void Save(XDocument doc, string list)
		{
			Directory.CreateDirectory(_dir);
			doc.Save(Path.Combine(_dir, list + ".xml"));
		}
	}

	/// <summary>The INI files of the program and its agendas (ANSI, windows-1250, as the connector writes them): [section] and key=value lines.</summary>
	internal static class Ini
	{
		public static Dictionary<string, Dictionary<string, string>> Read(string path)
		{
			Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
			Dictionary<string, string> section = null;
			if (!File.Exists(path))
				return sections;
			foreach (string raw in File.ReadAllLines(path, Encoding.GetEncoding("windows-1250")))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					sections[line.Substring(1, line.Length - 2)] = section;
				}
				else if (section != null && line.IndexOf('=') > 0)
					section[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			}
			return sections;
		}

		public static string Get(Dictionary<string, Dictionary<string, string>> ini, string section, string key)
		{
			Dictionary<string, string> values;
			string value;
			return ini.TryGetValue(section, out values) && values.TryGetValue(key, out value) ? value : null;
		}
	}
}
