// Stand-in for the shop's web service inshop/webservices/MoneyConnectorConvertor.asmx, the server
// side of 018's MoneyConnectorConvertor proxy. An agenda of the accounting program needs its
// server-side conversion once: the client uploads the agenda's data by FTP to
// Inshop_Data\in\MoneyConnectorConvertorAction\ and calls ServerConvert with the file's name;
// the stand-in checks the file is XML, marks the agenda converted and keeps a stamp
// (MONEYCONNECTORCONVERTOR_<agenda>) that GetServerMoneySvrGarbage lists.
using System;
using System.IO;
using System.Linq;
using System.Xml;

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
						new XmlDocument().Load(file);
						Directory.CreateDirectory(StampFolder);
						File.WriteAllText(Path.Combine(StampFolder, Stamp(call.Text("agenda"))), DateTime.Now.ToString("o"));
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

		static string Stamp(string agenda)
		{
			if (string.IsNullOrEmpty(agenda) || agenda.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				throw new SoapFault("Invalid agenda " + agenda);
			return StampPrefix + agenda;
		}
	}
}
