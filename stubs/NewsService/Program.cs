// Stand-in for the shop's news service (inshop/webservices/newsservice.asmx), the server side of the
// Designer's client NewsService (Mailing module): GetXml(UserName, Password) answers the addresses
// that subscribed to the shop's news (the shop's form "Odběr novinek"), with the three optional
// fields of the form and the date of the subscription. Each shop is one account of settings.json;
// its subscribers are kept in <DataFolder>\<account>\subscribers.xml:
//   <subscribers><subscriber email="..." text1="..." text2="..." text3="..." addedOn="2026-01-31T10:00:00" /></subscribers>
// A wrong login gets Result false and an error text, as the shop answers it.
//   dotnet NewsService.dll [--settings FILE] [--port N] [--data DIR]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml;

namespace NewsService
{
	/// <summary>
	/// Loads settings.json when it exists and uses defaults otherwise, then resolves DataFolder
	/// against the settings file's folder. HttpListener accepts each request and hands it to a
	/// thread pool thread. Handle accepts only a POST to the service path and reads the first
	/// element inside Body; any operation other than GetXml gets a SOAP fault. GetXml matches the
	/// shop name ignoring case and the password exactly. It copies each subscriber's attributes
	/// into a RegisteredEmail, and a missing file gives an empty Emails list. Any exception becomes
	/// a 400 answer carrying its message.
	/// </summary>
	sealed class Shop
	{
		public string Name { get; set; }
		public string Password { get; set; }
	}

	sealed class Settings
	{
		public int HttpPort { get; set; } = 18082;
		public string DataFolder { get; set; } = "data";
		public List<Shop> Shops { get; set; } = new List<Shop>();
	}

	static class Program
	{
		const string Namespace = "http://quaretix.cz/inshop/services";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		static Settings settings;

		static void Main(string[] args)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "settings.json");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--settings")
					file = Path.GetFullPath(args[i + 1]);
			settings = File.Exists(file)
				? JsonSerializer.Deserialize<Settings>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })
				: new Settings();
			if (!Path.IsPathRooted(settings.DataFolder))
				settings.DataFolder = Path.Combine(Path.GetDirectoryName(file), settings.DataFolder);
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
					settings.HttpPort = int.Parse(args[++i]);
				else if (args[i] == "--data")
					settings.DataFolder = args[++i];
			}
			settings.DataFolder = Path.GetFullPath(settings.DataFolder);

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + settings.HttpPort + "/");
			listener.Start();
			Console.WriteLine("News service stand-in on http://127.0.0.1:" + settings.HttpPort + "/inshop/webservices/newsservice.asmx, folder " + settings.DataFolder);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		static void Handle(HttpListenerContext context)
		{
			try
			{
				if (context.Request.HttpMethod != "POST" || !string.Equals(context.Request.Url.AbsolutePath, "/inshop/webservices/newsservice.asmx", StringComparison.OrdinalIgnoreCase))
				{
					Answer(context, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
					return;
				}
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlElement body = request.DocumentElement.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "Body");
				XmlElement operation = body.ChildNodes.OfType<XmlElement>().First();
				if (operation.LocalName != "GetXml")
				{
					Answer(context, 500, "text/xml; charset=utf-8", Envelope(w =>
					{
						w.WriteStartElement("soap", "Fault", SoapNs);
						w.WriteElementString("faultcode", "soap:Client");
						w.WriteElementString("faultstring", "Unknown operation " + operation.LocalName);
						w.WriteEndElement();
					}));
					return;
				}
				string user = Parameter(operation, "UserName");
				string password = Parameter(operation, "Password");
				Answer(context, 200, "text/xml; charset=utf-8", Envelope(w =>
				{
					w.WriteStartElement("GetXmlResponse", Namespace);
					w.WriteStartElement("GetXmlResult", Namespace);
					GetXml(user, password, w);
					w.WriteEndElement();
					w.WriteEndElement();
				}));
			}
			catch (Exception e)
			{
				Console.WriteLine("request failed: " + e);
				try { Answer(context, 400, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch { }
			}
		}

		/// <summary>The shop of the login and its subscribers (NewsResult: Result, Error, Emails).</summary>
		static void GetXml(string user, string password, XmlWriter w)
		{
			Shop shop = settings.Shops.FirstOrDefault(s => string.Equals(s.Name, user, StringComparison.OrdinalIgnoreCase) && s.Password == (password ?? string.Empty));
			if (shop == null)
			{
				w.WriteElementString("Result", Namespace, "false");
				w.WriteElementString("Error", Namespace, "Invalid user name or password.");
				return;
			}
			w.WriteElementString("Result", Namespace, "true");
			w.WriteStartElement("Emails", Namespace);
			string file = Path.Combine(settings.DataFolder, shop.Name, "subscribers.xml");
			if (File.Exists(file))
			{
				XmlDocument subscribers = new XmlDocument();
				subscribers.Load(file);
				foreach (XmlElement s in subscribers.DocumentElement.ChildNodes.OfType<XmlElement>())
				{
					w.WriteStartElement("RegisteredEmail", Namespace);
					w.WriteElementString("Email", Namespace, s.GetAttribute("email"));
					w.WriteElementString("Text1", Namespace, s.GetAttribute("text1"));
					w.WriteElementString("Text2", Namespace, s.GetAttribute("text2"));
					w.WriteElementString("Text3", Namespace, s.GetAttribute("text3"));
					w.WriteElementString("AddedOn", Namespace, s.GetAttribute("addedOn"));
					w.WriteEndElement();
				}
			}
			w.WriteEndElement();
		}

		static string Parameter(XmlElement operation, string name)
		{
			XmlElement e = operation.ChildNodes.OfType<XmlElement>().FirstOrDefault(p => p.LocalName == name);
			return e == null ? null : e.InnerText;
		}

		static byte[] Envelope(Action<XmlWriter> body)
		{
			MemoryStream stream = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
				w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
				w.WriteStartElement("soap", "Body", SoapNs);
				body(w);
				w.WriteEndElement();
				w.WriteEndElement();
			}
			return stream.ToArray();
		}

		static void Answer(HttpListenerContext context, int status, string contentType, byte[] body)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
