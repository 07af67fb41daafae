// Stand-in for the shop's exchange web service (inshop/webservices/Exchange.asmx), the server side
// of the client proxy ExchangeLogin (Quaretix.InShop.DataTransfer). What it does with the data:
//  - upload: the client puts zip parts by FTP into Inshop_Data\in\<exchange>\zip; UnPackingData
//    unpacks them into Inshop_Data\in\<exchange>; each import (ImportDataAsynchronously) reads one
//    table file there and merges it into the shop's data of that table (Inshop_Data\store\<table>.xml):
//    an object of it (UniqueID) is added, or the stored one takes the properties it carries, keeping its
//    others (the newsletter's upload carries fewer than Konfigurace); the others are kept; each object gets
//    the shop's version and key, which the import status returns (table CHANGEOBJECTS) for the
//    client to store (object type numbers from settings.json ObjectTypes, the shop's isobjecttype.xml);
//  - download: ExportData writes the stored table to Inshop_Data\out\<exchange>\<table>.xml
//    (in CHANGES mode only when the table changed after DateFrom), PackingData packs them into
//    Inshop_Data\out\<exchange>\zip, which the client fetches by FTP;
//  - logins are checked against the accounts of settings.json; every other call needs the session or
//    names (ExchangeID) an exchange that a login started: the shop keys an exchange on its id, and the
//    client's later connections of that exchange (the files' download) carry only the id.
// The shop's own jobs (templates, cache, friendly URLs, level lists) have no shop engine here: they check
// the session and answer done; the newsletter (SendInfoMail) goes from the stored texts to the news service's
// subscribers through the mail service; other mails are written to Inshop_Data\mail instead of sent.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace ShopWebServices
{
	sealed class ExchangeService : IService
	{
		public const string NotLoggedIn = "Quaretix.InShop.Misc.Exceptions.EUserNotLogin: The user is not logged in.";
		const string BadLogin = "Quaretix.InShop.Misc.Exceptions.EInvalidLogin: Invalid user name or password.";
		const int STATE_SUCCESS = 1, STATE_WITHERRORS = 2;

		/// <summary>One exchange (ExchangeID): what its login said, its imports and export progress.</summary>
		sealed class Exchange
		{
			public string Id;
			public int Mode;
			public int Direct;
			public string Type;
			public readonly DataSet Status = CreateStatus();
			public readonly List<string[]> ExportProgress = new List<string[]>();
		}

		/// <summary>An import running in the background.</summary>
		sealed class AsyncAction
		{
			public Task Task;
			public XmlDocument Progress = new XmlDocument();
			public bool Ok;
			public string Error;
		}

		readonly Settings settings;
		readonly HostingFolder folder;
		readonly object sync = new object();
		readonly Dictionary<string, Exchange> exchanges = new Dictionary<string, Exchange>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, AsyncAction> actions = new Dictionary<string, AsyncAction>();
		readonly Dictionary<string, DateTime> lastExports = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);
		/// <summary>The shop's object types: config name -> number.</summary>
		readonly Dictionary<string, int> objectTypes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		/// <summary>The shop's objects: "type/UniqueID" -> { version, key }.</summary>
		readonly Dictionary<string, int[]> objects = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);

		public ExchangeService(Settings settings, HostingFolder folder)
		{
			this.settings = settings;
			this.folder = folder;
			if (File.Exists(settings.ObjectTypes))
			{
				XmlDocument types = new XmlDocument();
				types.Load(settings.ObjectTypes);
				foreach (XmlElement type in types.DocumentElement.ChildNodes.OfType<XmlElement>())
					if (type.GetAttribute("strConfigName").Length > 0)
						objectTypes[type.GetAttribute("strConfigName")] = int.Parse(type.GetAttribute("intIDISObjectType"));
			}
		}

		public Action<XmlWriter> Invoke(SoapCall call)
		{
			switch (call.Operation)
			{
				case "Login": return Login(call);
				case "SimpleLogin": return SimpleLogin(call);
				case "TestWebService":
					return Settings.Check(settings.Users, call.Text("UserName"), call.Text("Password"))
						? SoapServer.RequestResult(true, null) : SoapServer.RequestResult(false, BadLogin);
			}

			if (call.Session == null && !Started(call.Text("ExchangeID")))
			{
				switch (call.Operation)
				{
					case "GetModuleStatus":
					case "ImportDataAsynchronously":
					case "GetAsyncActionState":
					case "GetExportState":
						throw new SoapFault(NotLoggedIn);
					default:
						return SoapServer.RequestResult(false, NotLoggedIn);
				}
			}

			switch (call.Operation)
			{
				case "GetModuleStatus":
					bool enabled = settings.EnabledModules.Contains(call.Text("ModuleName") ?? string.Empty, StringComparer.OrdinalIgnoreCase);
					return w => w.WriteElementString("Status", SoapServer.Namespace, enabled ? "ENABLED" : "DISABLED");
				case "InitImport": return Guarded(() => InitImport(call.Text("ExchangeID")));
				case "UnPackingData": return Guarded(() => UnPackingData(call.Text("ExchangeID")));
				case "UnPackingDataEx": return Guarded(() => UnPackingDataEx(call));
				case "ImportDataAsynchronously": return SoapServer.Value(ImportDataAsynchronously(call));
				case "GetAsyncActionState": return GetAsyncActionState(call.Text("AsyncActionID"), call.Int("MaxWaitTime"));
				case "GetImportStatus": return GetImportStatus(call.Text("ExchangeID"));
				case "FinishExchange": return Guarded(() => FinishExchange(call.Text("ExchangeID"), call.Int("State")));
				case "ExportData": return Guarded(() => ExportData(call));
				case "GetExportState": return GetExportState(call.Text("ExchangeID"));
				case "PackingData": return Guarded(() => PackingData(call.Text("ExchangeID")));
				case "PackingAddingFiles": return Guarded(() => PackingAddingFiles(call.Text("ExchangeID")));
				case "PackFolder": return Guarded(() => PackFolder(call.Text("ExchangeID"), call.Text("Folder")));
				case "GetLastExport": return GetLastExport(call.Text("ExchangeType"));
				case "FinishExportFromServer": return Guarded(() => FinishExportFromServer(call.Text("ExchangeID"), call.Int("State")));
				case "SendMailAboutOrderStateChangesEx": return Guarded(() => SendMailAboutOrderStateChanges(call));
				case "SendInfoMail": return Guarded(() => SendInfoMail(call.Session != null ? call.Session.User : null));
				case "CompleteInfoMailSending": return Guarded(() => WriteMail("infomail", "complete the info mail sending"));
				case "PrecompileTemplatesEx":
				case "ClearCache":
				case "GenerateFriendlyUrl":
				case "GenerateOrderingQByPrice":
				case "GenerateInLevels":
					Console.WriteLine(call.Operation + " by " + (call.Session != null ? call.Session.User : "exchange " + call.Text("ExchangeID")));
					return SoapServer.RequestResult(true, null);
				default:
					throw new SoapFault("Unknown operation " + call.Operation);
			}
		}

		/// <summary>A RequestResult: true when the work ran, else false with the error's text.</summary>
		static Action<XmlWriter> Guarded(Action work)
		{
			try
			{
				work();
				return SoapServer.RequestResult(true, null);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				return SoapServer.RequestResult(false, e.GetType().FullName + ": " + e.Message);
			}
		}

		/// <summary>The exchange of that id; one the login did not name starts here.</summary>
		Exchange Get(string id)
		{
			if (string.IsNullOrEmpty(id))
				throw new ArgumentException("No exchange id.");
			lock (sync)
			{
				Exchange exchange;
				if (!exchanges.TryGetValue(id, out exchange))
					exchanges[id] = exchange = new Exchange { Id = id };
				return exchange;
			}
		}

		/// <summary>Whether a login (or a call in its session) started the exchange of that id.</summary>
		bool Started(string id)
		{
			lock (sync)
				return !string.IsNullOrEmpty(id) && exchanges.ContainsKey(id);
		}

		// ---- logins ---------------------------------------------------------------------------

		Action<XmlWriter> Login(SoapCall call)
		{
			if (!Settings.Check(settings.Users, call.Text("UserID"), call.Text("Password")))
				return SoapServer.RequestResult(false, BadLogin);
			call.StartSession(call.Text("UserID"));
			string id = call.Text("ExchangeID");
			if (!string.IsNullOrEmpty(id))
			{
				lock (sync)
				{
					Exchange exchange;
					if (!exchanges.TryGetValue(id, out exchange))
						exchanges[id] = exchange = new Exchange { Id = id };
					exchange.Mode = call.Int("ExchangeMode");
					exchange.Direct = call.Int("ExchangeDirect");
					exchange.Type = call.Text("ExchangeType");
				}
				// the folder the client uploads the exchange's packed data to by FTP
				Directory.CreateDirectory(Path.Combine(folder.DataIn(id), "zip"));
			}
			Console.WriteLine("Login " + call.Text("UserID") + ", exchange " + id + " from " + call.Text("ClientComputerName"));
			return SoapServer.RequestResult(true, null);
		}

		Action<XmlWriter> SimpleLogin(SoapCall call)
		{
			if (!Settings.Check(settings.Users, call.Text("UserID"), call.Text("Password")))
				return SoapServer.RequestResult(false, BadLogin);
			call.StartSession(call.Text("UserID"));
			return SoapServer.RequestResult(true, null);
		}

		// ---- upload and import ----------------------------------------------------------------

		void InitImport(string id)
		{
			Exchange exchange = Get(id);
			Directory.CreateDirectory(folder.DataIn(id));
			lock (exchange.Status)
				foreach (DataTable table in exchange.Status.Tables)
					table.Rows.Clear();
		}

		void UnPackingData(string id)
		{
			Get(id);
			string dir = folder.DataIn(id);
			int count = folder.UnpackParts(Path.Combine(dir, "zip"), dir);
			Console.WriteLine("exchange " + id + ": " + count + " files unpacked");
		}

		void UnPackingDataEx(SoapCall call)
		{
			if (!Settings.Check(settings.Users, call.Text("UserID"), call.Text("Password")))
				throw new UnauthorizedAccessException(BadLogin);
			string source = folder.Resolve(folder.App, call.Text("Source"));
			string target = folder.Resolve(folder.App, call.Text("Destination"));
			folder.UnpackParts(source, target);
		}

		string ImportDataAsynchronously(SoapCall call)
		{
			Exchange exchange = Get(call.Text("ExchangeID"));
			string dataFile = call.Text("DataFile");
			string objectType = call.Text("ISObjectType");
			string table = call.Text("ActionName");
			string id = Guid.NewGuid().ToString();
			AsyncAction action = new AsyncAction();
			action.Progress.AppendChild(action.Progress.CreateElement("PROGRESS"));
			lock (sync)
				actions[id] = action;
			action.Task = Task.Run(() =>
			{
				int count = 0;
				try
				{
					string file = folder.Resolve(folder.DataIn(exchange.Id), dataFile);
					XmlDocument data = new XmlDocument { PreserveWhitespace = true };
					data.Load(file);
					count = data.DocumentElement.ChildNodes.OfType<XmlElement>().Count();
					if (File.Exists(folder.Store(table)))
						Merge(data, folder.Store(table));
					else
						File.Copy(file, folder.Store(table));
					int type;
					if (objectType != null && objectTypes.TryGetValue(objectType, out type))
						foreach (XmlElement item in data.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.GetAttribute("UniqueID").Length > 0))
						{
							int[] stored;
							lock (sync)
							{
								if (!objects.TryGetValue(type + "/" + item.GetAttribute("UniqueID"), out stored))
									objects[type + "/" + item.GetAttribute("UniqueID")] = stored = new[] { 0, objects.Count + 1 };
								stored[0]++;
							}
							lock (exchange.Status)
								exchange.Status.Tables["CHANGEOBJECTS"].Rows.Add(stored[0], type, item.GetAttribute("UniqueID"), stored[1]);
						}
					action.Ok = true;
				}
				catch (Exception e)
				{
					action.Error = e.GetType().FullName + ": " + e.Message;
					lock (exchange.Status)
						exchange.Status.Tables["ERRORS"].Rows.Add(table, objectType, dataFile, action.Error);
				}
				lock (action.Progress)
				{
					XmlElement node = action.Progress.CreateElement(table);
					foreach (var pair in new[] { "INSERTCOUNT", "INSERTSUCCESS", "INSERTED", "MAXPROGRESS", "POSITION" })
						node.SetAttribute(pair, count.ToString());
					foreach (var pair in new[] { "UPDATECOUNT", "UPDATESUCCESS", "UPDATED", "UPDATEUNSUCCESS" })
						node.SetAttribute(pair, "0");
					node.SetAttribute("INSERTUNSUCCESS", action.Ok ? "0" : "1");
					node.SetAttribute("STATE", (action.Ok ? STATE_SUCCESS : STATE_WITHERRORS).ToString());
					action.Progress.DocumentElement.AppendChild(node);
				}
			});
			return id;
		}

		/// <summary>
		/// The uploaded table into the stored one: an object of the same element and UniqueID gets the attributes and
		/// properties the upload carries (the others stay), an object not stored yet is added, the stored others stay.
		/// A table not stored yet is stored as uploaded.
		/// </summary>
		static void Merge(XmlDocument data, string store)
		{
			XmlDocument stored = new XmlDocument { PreserveWhitespace = true };
			stored.Load(store);
			foreach (XmlAttribute attribute in data.DocumentElement.Attributes)
				stored.DocumentElement.SetAttribute(attribute.Name, attribute.Value);
			Dictionary<string, XmlElement> objects = stored.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.GetAttribute("UniqueID").Length > 0)
				.GroupBy(e => e.Name + "/" + e.GetAttribute("UniqueID")).ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
			foreach (XmlElement item in data.DocumentElement.ChildNodes.OfType<XmlElement>())
			{
				XmlElement kept;
				if (item.GetAttribute("UniqueID").Length == 0 || !objects.TryGetValue(item.Name + "/" + item.GetAttribute("UniqueID"), out kept))
				{
					stored.DocumentElement.AppendChild(stored.ImportNode(item, true));
					continue;
				}
				foreach (XmlAttribute attribute in item.Attributes)
					kept.SetAttribute(attribute.Name, attribute.Value);
				foreach (XmlElement property in item.ChildNodes.OfType<XmlElement>())
					if (kept[property.Name] != null)
						kept.ReplaceChild(stored.ImportNode(property, true), kept[property.Name]);
					else
						kept.AppendChild(stored.ImportNode(property, true));
			}
			stored.Save(store);
		}

		Action<XmlWriter> GetAsyncActionState(string id, int maxWaitTime)
		{
			AsyncAction action;
			lock (sync)
				if (!actions.TryGetValue(id ?? string.Empty, out action))
					throw new SoapFault("Unknown async action " + id);
			bool finished = action.Task.Wait(Math.Max(0, maxWaitTime));
			return w =>
			{
				w.WriteElementString("Finished", SoapServer.Namespace, finished ? "true" : "false");
				// an XmlNode member: the client gets the element inside Progress, one child per table
				w.WriteStartElement("Progress", SoapServer.Namespace);
				lock (action.Progress)
					action.Progress.DocumentElement.WriteTo(w);
				w.WriteEndElement();
				if (finished)
					w.WriteElementString("ResultState", SoapServer.Namespace, action.Ok ? "OK" : "ERROR");
				else
				{
					w.WriteStartElement("ResultState", SoapServer.Namespace);
					w.WriteAttributeString("xsi", "nil", "http://www.w3.org/2001/XMLSchema-instance", "true");
					w.WriteEndElement();
				}
				if (action.Error != null)
					w.WriteElementString("Error", SoapServer.Namespace, action.Error);
			};
		}

		static DataSet CreateStatus()
		{
			DataSet status = new DataSet("IMPORTSTATUS");
			// the objects the imports of the exchange stored, with the shop's version and key
			DataTable changes = status.Tables.Add("CHANGEOBJECTS");
			changes.Columns.Add("intVersion", typeof(int));
			changes.Columns.Add("intISobjectType", typeof(int));
			changes.Columns.Add("strExternalID");
			changes.Columns.Add("intIDServerPrimaryKey", typeof(int));
			DataTable errors = status.Tables.Add("ERRORS");
			errors.Columns.Add("ACTIONNAME");
			errors.Columns.Add("ISOBJECTTYPE");
			errors.Columns.Add("DATAFILE");
			errors.Columns.Add("ERROR");
			return status;
		}

		Action<XmlWriter> GetImportStatus(string id)
		{
			Exchange exchange = Get(id);
			return SoapServer.RequestResult(true, null, w =>
			{
				w.WriteStartElement("Data", SoapServer.Namespace);
				lock (exchange.Status)
				{
					exchange.Status.WriteXmlSchema(w);
					exchange.Status.WriteXml(w, XmlWriteMode.DiffGram);
				}
				w.WriteEndElement();
			});
		}

		void FinishExchange(string id, int state)
		{
			Get(id);
			Console.WriteLine("exchange " + id + " finished upload, state " + state);
			string dir = folder.DataIn(id);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		// ---- export and download --------------------------------------------------------------

		void ExportData(SoapCall call)
		{
			Exchange exchange = Get(call.Text("ExchangeID"));
			XmlElement config = call.Node("Config");
			string table = config.Name;
			string outDir = folder.DataOut(exchange.Id);
			Directory.CreateDirectory(outDir);
			string stored = folder.Store(table);
			XmlDocument data = new XmlDocument();
			if (File.Exists(stored))
				data.Load(stored);
			else
				data.AppendChild(data.CreateElement("DATA"));
			// CHANGES (1): nothing when the table did not change after DateFrom.
			bool unchanged = call.Int("Mode") == 1 && File.Exists(stored) && File.GetLastWriteTime(stored) <= call.Date("DateFrom");
			if (unchanged)
				data.DocumentElement.RemoveAll();
			int count = data.DocumentElement.ChildNodes.OfType<XmlElement>().Count();
			string target = Path.Combine(outDir, table + ".xml");
			if (File.Exists(stored) && !unchanged)
				File.Copy(stored, target, true);
			else
				data.Save(target);
			lock (exchange.ExportProgress)
				exchange.ExportProgress.Add(new[] { table, count.ToString() });
		}

		Action<XmlWriter> GetExportState(string id)
		{
			Exchange exchange = Get(id);
			// an XmlNode result: the client gets the element inside the result, one child per table
			return w =>
			{
				w.WriteStartElement("EXPORTSTATE");
				lock (exchange.ExportProgress)
					foreach (string[] table in exchange.ExportProgress)
					{
						w.WriteStartElement(table[0]);
						w.WriteAttributeString("COUNT", table[1]);
						w.WriteAttributeString("POSITION", table[1]);
						w.WriteEndElement();
					}
				w.WriteEndElement();
			};
		}

		void PackingData(string id)
		{
			Get(id);
			string outDir = folder.DataOut(id);
			Directory.CreateDirectory(outDir);
			int count = folder.Pack(Directory.GetFiles(outDir), outDir, Path.Combine(outDir, "zip", "output.zip"));
			Console.WriteLine("exchange " + id + ": " + count + " files packed");
		}

		/// <summary>The shop's files (inshop\files) and their list fileinfos.xml, packed into out\&lt;exchange&gt;\files.</summary>
		void PackingAddingFiles(string id)
		{
			Get(id);
			string files = folder.Resolve(folder.App, "files");
			string target = Path.Combine(folder.DataOut(id), "files");
			Directory.CreateDirectory(target);
			string[] all = Directory.Exists(files) ? Directory.GetFiles(files, "*", SearchOption.AllDirectories) : new string[0];
			string infos = folder.Resolve(folder.App, "fileinfos.xml");
			if (File.Exists(infos))
				File.Copy(infos, Path.Combine(target, "fileinfos.xml"), true);
			else
				new XmlDocument { InnerXml = "<FILES/>" }.Save(Path.Combine(target, "fileinfos.xml"));
			folder.Pack(all, folder.App, Path.Combine(target, "zip", "files.zip"));
		}

		void PackFolder(string id, string relative)
		{
			Get(id);
			string source = folder.Resolve(folder.App, relative);
			if (!Directory.Exists(source))
				throw new DirectoryNotFoundException("No folder " + relative);
			string outDir = folder.DataOut(id);
			folder.Pack(Directory.GetFiles(source, "*", SearchOption.AllDirectories), source, Path.Combine(outDir, "zip", "output.zip"));
		}

		Action<XmlWriter> GetLastExport(string type)
		{
			DateTime last;
			lock (sync)
				if (!lastExports.TryGetValue(type ?? string.Empty, out last))
					last = DateTime.MinValue;
			return SoapServer.RequestResult(true, null, w => w.WriteElementString("LastDownload", SoapServer.Namespace, XmlConvert.ToString(last, XmlDateTimeSerializationMode.RoundtripKind)));
		}

		/// <summary>State 100 is a download that the client imported without errors.</summary>
		void FinishExportFromServer(string id, int state)
		{
			Exchange exchange = Get(id);
			if (state == 100)
				lock (sync)
					lastExports[exchange.Type ?? string.Empty] = DateTime.Now;
			string dir = folder.DataOut(id);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		// ---- mail ----------------------------------------------------------------------------

		void SendMailAboutOrderStateChanges(SoapCall call)
		{
			XmlElement list;
			List<string> lines = new List<string>();
			if (call.Parameters.TryGetValue("ActionParameters", out list))
				foreach (XmlElement entry in list.ChildNodes.OfType<XmlElement>())
					lines.Add(entry.ChildNodes.OfType<XmlElement>().Select(e => e.InnerText).Aggregate((a, b) => a + " = " + b));
			WriteMail("orderstate", "mail the customers about their orders' state changes:" + Environment.NewLine + string.Join(Environment.NewLine, lines));
		}

		/// <summary>
		/// The newsletter the Designer uploaded (the stored user texts Mailing_Subject and Mailing_Body of the default
		/// profile, and the sender of the tag group MAILING) mailed to each subscriber the shop's news service holds,
		/// through the shop's mail service, both at their addresses of settings.json Services, with the shop's login.
		/// </summary>
		void SendInfoMail(string user)
		{
			Account account = settings.Users.First(a => string.Equals(a.Name, user, StringComparison.OrdinalIgnoreCase));
			XmlDocument texts = new XmlDocument();
			texts.Load(folder.Store("USERTEXTS"));
			Func<string, string> text = id =>
			{
				XmlElement value = texts.SelectNodes("/DATA/USERTEXTS[@UniqueID='" + id + "']/ALLUSERLANGUAGETEXTS/*").OfType<XmlElement>()
					.OrderBy(e => ((XmlElement)e.SelectSingleNode("PROFILE")).GetAttribute("UniqueID") == "DEFAULTPROFILE" ? 0 : 1).FirstOrDefault();
				if (value == null)
					return string.Empty;
				return value.SelectSingleNode(value.SelectSingleNode("USEUSERTEXT").InnerText == "True" ? "TEXT" : "DEFAULTTEXT").InnerText;
			};
			string from = string.Empty;
			if (File.Exists(folder.Store("TAGGROUPS")))
			{
				XmlDocument tags = new XmlDocument();
				tags.Load(folder.Store("TAGGROUPS"));
				XmlNode sender = tags.SelectSingleNode("/DATA/TAGGROUPS[@UniqueID='MAILING']//TAGPROPERTIES[NAME='SenderAddress']");
				if (sender != null)
					from = (sender.SelectSingleNode("TAGPROPERTIESVALUES/*/STRVALUE") ?? sender.SelectSingleNode("STRDEFAULTVALUE")).InnerText;
			}
			XmlDocument subscribers = CallService("/inshop/webservices/newsservice.asmx", "GetXml", "UserName", account.Name, "Password", account.Password);
			if (subscribers.GetElementsByTagName("Result", SoapServer.Namespace)[0].InnerText != "true")
				throw new InvalidOperationException(subscribers.GetElementsByTagName("Error", SoapServer.Namespace)[0].InnerText);
			string subject = text("Mailing_Subject"), body = text("Mailing_Body");
			foreach (XmlElement email in subscribers.GetElementsByTagName("Email", SoapServer.Namespace))
			{
				XmlDocument sent = CallService("/inshop/webservices/mailservice.asmx", "SendMail", "user", account.Name, "password", account.Password, "from", from,
					"to", email.InnerText, "subject", subject, "body", body, "isHtml", "true");
				if (sent.GetElementsByTagName("Result", SoapServer.Namespace)[0].InnerText != "true")
					throw new InvalidOperationException(sent.GetElementsByTagName("Error", SoapServer.Namespace)[0].InnerText);
			}
		}

		/// <summary>A SOAP call (document/literal, the shop's namespace) of one of the shop's services at its address of settings.json Services.</summary>
		XmlDocument CallService(string path, string operation, params string[] parameters)
		{
			string address = settings.Services.First(s => string.Equals(s.Key, path, StringComparison.OrdinalIgnoreCase)).Value.TrimEnd('/') + path;
			StringBuilder request = new StringBuilder();
			using (XmlWriter w = XmlWriter.Create(request, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				w.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
				w.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
				w.WriteStartElement(operation, SoapServer.Namespace);
				for (int i = 0; i + 1 < parameters.Length; i += 2)
					w.WriteElementString(parameters[i], SoapServer.Namespace, parameters[i + 1]);
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
			using (HttpClient client = new HttpClient())
			{
				StringContent content = new StringContent(request.ToString(), Encoding.UTF8, "text/xml");
				content.Headers.Add("SOAPAction", "\"" + SoapServer.Namespace + "/" + operation + "\"");
				XmlDocument answer = new XmlDocument();
				answer.LoadXml(client.PostAsync(address, content).Result.Content.ReadAsStringAsync().Result);
				return answer;
			}
		}

		void WriteMail(string kind, string text)
		{
			string dir = folder.Resolve(folder.App, @"..\Inshop_Data\mail");
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, kind + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt"), text);
		}
	}
}
