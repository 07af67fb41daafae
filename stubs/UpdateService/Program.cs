// Stand-in for the vendor's update server, which these machines can't reach: answers the SOAP 1.1
// call GetBestUpdatingFile(ProductName, Version, AccessID) of ProductsUpdatingService.asmx (as the
// Designer's SoapHttpClientProtocol sends it) with the newest offered file of that product that is
// newer than the caller's version and open to its access id (none: an empty answer), and serves the
// offered files for download (GET /files/<name>). Offered files come from settings.json:
//   { "Port": 18090, "Folder": "files", "Files": [ { "Product": "Inshop45_Manager", "Version": "2.0.0.0",
//     "File": "setup.exe", "Access": [ "public" ], "Changes": "...", "ForceUpdate": false } ] }
//   dotnet UpdateService.dll [--settings FILE]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Xml;

namespace UpdateService
{
	sealed class OfferedFile
	{
		public string Product { get; set; }
		public string Version { get; set; }
		public string File { get; set; }
		public string[] Access { get; set; }
		public string Changes { get; set; }
		public string CommandLine { get; set; }
		public bool ForceUpdate { get; set; }
		public DateTime Date { get; set; }
	}

	sealed class Settings
	{
		public int Port { get; set; } = 18090;
		public string Folder { get; set; } = "files";
		public List<OfferedFile> Files { get; set; } = new List<OfferedFile>();
	}

	static class Program
	{
		const string Ns = "http://127.0.0.1/Update/";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		static Settings settings;
		static string folder;

		static void Main(string[] args)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "settings.json");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--settings")
					file = Path.GetFullPath(args[i + 1]);
			settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
			folder = Path.Combine(Path.GetDirectoryName(file), settings.Folder ?? "files");

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + settings.Port + "/");
			listener.Start();
			Console.WriteLine("Update service stand-in listening on http://127.0.0.1:" + settings.Port + "/Update/ProductsUpdatingService.asmx");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Answer(context);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex);
					context.Response.StatusCode = 500;
				}
				finally
				{
					context.Response.Close();
				}
			}
		}

		static void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			if (context.Request.HttpMethod == "GET" && path.StartsWith("/files/", StringComparison.OrdinalIgnoreCase))
			{
				string name = Path.GetFileName(Uri.UnescapeDataString(path.Substring(7)));
				string local = Path.Combine(folder, name);
				if (!File.Exists(local))
				{
					context.Response.StatusCode = 404;
					return;
				}
				byte[] content = File.ReadAllBytes(local);
				context.Response.ContentType = "application/octet-stream";
				context.Response.ContentLength64 = content.Length;
				context.Response.OutputStream.Write(content, 0, content.Length);
				return;
			}
			if (context.Request.HttpMethod != "POST" || !path.EndsWith("/ProductsUpdatingService.asmx", StringComparison.OrdinalIgnoreCase))
			{
				context.Response.StatusCode = 404;
				return;
			}

			XmlDocument request = new XmlDocument();
			request.Load(context.Request.InputStream);
			XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("s", SoapNs);
			ns.AddNamespace("u", Ns);
			XmlElement call = (XmlElement)request.SelectSingleNode("/s:Envelope/s:Body/u:GetBestUpdatingFile", ns);
			// A request without a GetBestUpdatingFile call gets a bare 500 with no body here,
			// where an ASP.NET .asmx service answers with a SOAP Fault in the response.
			if (call == null)
			{
				context.Response.StatusCode = 500;
				return;
			}
			string product = call.SelectSingleNode("u:ProductName", ns)?.InnerText ?? string.Empty;
			string version = call.SelectSingleNode("u:Version", ns)?.InnerText ?? "0.0.0.0";
			string access = call.SelectSingleNode("u:AccessID", ns)?.InnerText ?? string.Empty;
			OfferedFile best = BestFile(product, ParseVersion(version), access);

			StringBuilder text = new StringBuilder();
			using (XmlWriter w = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = false, Encoding = Encoding.UTF8 }))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				w.WriteStartElement("GetBestUpdatingFileResponse", Ns);
				if (best != null)
				{
					string local = Path.Combine(folder, best.File);
					w.WriteStartElement("GetBestUpdatingFileResult", Ns);
					w.WriteElementString("Date", Ns, XmlConvert.ToString(best.Date == default(DateTime) ? (File.Exists(local) ? File.GetLastWriteTime(local) : DateTime.Today) : best.Date, XmlDateTimeSerializationMode.Local));
					w.WriteElementString("Version", Ns, best.Version);
					w.WriteElementString("Product", Ns, best.Product);
					w.WriteElementString("Changes", Ns, best.Changes ?? string.Empty);
					w.WriteElementString("CommandLine", Ns, best.CommandLine ?? string.Empty);
					w.WriteElementString("URL", Ns, "http://127.0.0.1:" + settings.Port + "/files/" + Uri.EscapeDataString(best.File));
					w.WriteElementString("Size", Ns, XmlConvert.ToString(File.Exists(local) ? new FileInfo(local).Length : 0L));
					w.WriteElementString("ForceUpdate", Ns, XmlConvert.ToString(best.ForceUpdate));
					w.WriteEndElement();
				}
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
			byte[] answer = new UTF8Encoding(false).GetBytes(text.ToString().Replace("encoding=\"utf-16\"", "encoding=\"utf-8\""));
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
		}

		/// <summary>The newest file of the product newer than the caller's version that its access id may have.</summary>
		static OfferedFile BestFile(string product, Version current, string access)
		{
			return settings.Files
				.Where(f => string.Equals(f.Product, product, StringComparison.OrdinalIgnoreCase))
				.Where(f => f.Access == null || f.Access.Length == 0 || f.Access.Contains(access, StringComparer.OrdinalIgnoreCase))
				.Where(f => ParseVersion(f.Version) > current)
				.OrderByDescending(f => ParseVersion(f.Version))
				.FirstOrDefault();
		}

		static Version ParseVersion(string text)
		{
			Version v;
			return Version.TryParse(text, out v) ? v : new Version(0, 0);
		}
	}
}
