// Stand-in for the shop's mail web service (SOAP 1.1, document/literal, namespace http://quaretix.cz/inshop/services,
// at http://<shop address>/inshop/WebServices/MailService.asmx, where the shop's server stand-in, ShopWebServices,
// hands it here):
//   SendMail(user, password, from, to, subject, body, isHtml) -> RequestResult { Result, Error }
// A mail of a known login is written to the mail folder as an .eml file (headers and body) instead of being sent.
// Listens on 127.0.0.1 only.   dotnet MailService.dll [--settings FILE] [--port N] [--mail DIR]
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace MailService
{
	/// <summary>
	/// Loads settings, puts the mail folder beside the settings file unless --mail names one,
	/// creates that folder, and serves one POST route. Soap accepts only a SendMail element in the
	/// service namespace, and missing parameters read as empty strings. A login that differs from
	/// the settings gives "Invalid login.", an empty "to" gives "No recipient.", and otherwise
	/// WriteMail writes the file and the answer carries Result true with an empty Error. Unparsable
	/// XML or another operation gets a soap:Client fault with status 500.
	/// </summary>
	sealed class Settings
	{
		public int Port { get; set; } = 18083;
		public string User { get; set; } = "";
		public string Password { get; set; } = "";
		public string MailFolder { get; set; } = "mail";
	}

	static class Program
	{
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string Ns = "http://quaretix.cz/inshop/services";
		const string ServicePath = "/inshop/webservices/mailservice.asmx";

		static Settings settings;
		static string mailFolder;
		static int mailCount;

		static void Main(string[] args)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "settings.json");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--settings") file = Path.GetFullPath(args[i + 1]);
			settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
			mailFolder = Path.Combine(Path.GetDirectoryName(file), settings.MailFolder);
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") settings.Port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
				if (args[i] == "--mail") mailFolder = Path.GetFullPath(args[i + 1]);
			}
			Directory.CreateDirectory(mailFolder);

			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, settings.Port));
			WebApplication app = builder.Build();
			app.MapPost(ServicePath, (Func<HttpContext, Task>)Soap);
			app.Start();
			Console.WriteLine("Mail service stand-in listening on http://127.0.0.1:" + settings.Port + "/, mail in " + mailFolder);
			app.WaitForShutdown();
		}

		static async Task Soap(HttpContext context)
		{
			string body = await new StreamReader(context.Request.Body, Encoding.UTF8).ReadToEndAsync();
			XmlDocument request = new XmlDocument();
			XmlNamespaceManager nsm = new XmlNamespaceManager(request.NameTable);
			nsm.AddNamespace("soap", SoapNs);
			nsm.AddNamespace("s", Ns);
			XmlElement operation;
			try
			{
				request.LoadXml(body);
				operation = request.SelectSingleNode("/soap:Envelope/soap:Body/s:SendMail", nsm) as XmlElement;
			}
			catch (XmlException e)
			{
				await Fault(context, e.Message);
				return;
			}
			if (operation == null)
			{
				await Fault(context, "Unknown request.");
				return;
			}

			Func<string, string> arg = name => (operation.SelectSingleNode("s:" + name, nsm) as XmlElement)?.InnerText ?? "";
			string error = "";
			if (arg("user") != settings.User || arg("password") != settings.Password)
				error = "Invalid login.";
			else if (arg("to").Length == 0)
				error = "No recipient.";
			else
				WriteMail(arg("from"), arg("to"), arg("subject"), arg("body"), arg("isHtml") == "true");

			StringBuilder xml = new StringBuilder();
			using (XmlWriter w = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				w.WriteStartElement("SendMailResponse", Ns);
				w.WriteStartElement("SendMailResult", Ns);
				w.WriteElementString("Result", Ns, error.Length == 0 ? "true" : "false");
				w.WriteElementString("Error", Ns, error);
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
			context.Response.ContentType = "text/xml; charset=utf-8";
			await context.Response.WriteAsync(xml.ToString(), Encoding.UTF8);
		}

		/// <summary>One .eml file per mail: numbered in the order received.</summary>
		static void WriteMail(string from, string to, string subject, string body, bool isHtml)
		{
			int n = Interlocked.Increment(ref mailCount);
			StringBuilder mail = new StringBuilder();
			mail.Append("From: ").Append(from).Append("\r\n");
			mail.Append("To: ").Append(to).Append("\r\n");
			mail.Append("Subject: ").Append(subject).Append("\r\n");
			mail.Append("Date: ").Append(DateTime.Now.ToString("R", CultureInfo.InvariantCulture)).Append("\r\n");
			mail.Append("Content-Type: ").Append(isHtml ? "text/html" : "text/plain").Append("; charset=utf-8\r\n\r\n");
			mail.Append(body).Append("\r\n");
			File.WriteAllText(Path.Combine(mailFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture) + "-" + n.ToString(CultureInfo.InvariantCulture) + ".eml"), mail.ToString(), Encoding.UTF8);
		}

		static async Task Fault(HttpContext context, string message)
		{
			context.Response.StatusCode = 500;
			context.Response.ContentType = "text/xml; charset=utf-8";
			await context.Response.WriteAsync("<soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
				+ System.Security.SecurityElement.Escape(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>", Encoding.UTF8);
		}
	}
}
