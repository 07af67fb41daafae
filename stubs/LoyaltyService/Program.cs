// Stand-in for the shop's loyalty web service (SOAP 1.1, document/literal, namespace
// http://quaretix.cz/inshop/services, at https://<shop address>/inshop/WebServices/LoyaltyService.asmx, where the
// shop's server stand-in, ShopWebServices, hands it here) and for the shop's orders that prepare points:
//   POST /inshop/WebServices/LoyaltyService.asmx   the service's operations (see Dispatch); every one
//        but Login needs the session cookie a successful Login gives
//   POST /order   form order=<IDOrder>&account=<UniqueID>&gained=<points>&used=<points>: a customer's
//        order gains points and pays with points, both prepared until the order's points are committed
// Listens on 127.0.0.1 only.   dotnet LoyaltyService.dll [--settings FILE] [--port N]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace LoyaltyService
{
	/// <summary>
	/// Loads settings from settings.json or the --settings file, applies --port, and serves two
	/// POST routes on loopback only. Order parses the form and records an order's prepared points
	/// in the shared Ledger, answering 409 with a LoyaltyException's message. Soap takes the first
	/// element of the SOAP body, which must be in the service namespace. A Login with matching
	/// credentials adds a new GUID to the in-memory session set and sets the cookie. Every other
	/// operation goes to Dispatch, along with whether the cookie names a known session. All ledger
	/// calls run under a lock on ledger.Sync, so order posts and SOAP calls never interleave.
	/// </summary>
	sealed class Settings
	{
		public int Port { get; set; } = 18084;
		public string User { get; set; } = "";
		public string Password { get; set; } = "";
	}

	static class Program
	{
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string Ns = "http://quaretix.cz/inshop/services";
		const string ServicePath = "/inshop/webservices/loyaltyservice.asmx";
		const string SessionCookie = "ASP.NET_SessionId";

		static Settings settings;
		static readonly Ledger ledger = new Ledger();
		static readonly HashSet<string> sessions = new HashSet<string>();

		static void Main(string[] args)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "settings.json");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--settings") file = Path.GetFullPath(args[i + 1]);
			settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--port") settings.Port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);

			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, settings.Port));
			WebApplication app = builder.Build();
			app.MapPost(ServicePath, (Func<HttpContext, Task>)Soap);
			app.MapPost("/order", (Func<HttpContext, Task>)Order);
			app.Start();
			Console.WriteLine("Loyalty service stand-in listening on http://127.0.0.1:" + settings.Port + "/");
			app.WaitForShutdown();
		}

		static async Task Reply(HttpContext context, int status, string contentType, string text)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType + "; charset=utf-8";
			await context.Response.WriteAsync(text, Encoding.UTF8);
		}

		static async Task Order(HttpContext context)
		{
			IFormCollection form = await context.Request.ReadFormAsync();
			try
			{
				lock (ledger.Sync)
					ledger.PlaceOrder(int.Parse(form["order"], CultureInfo.InvariantCulture), form["account"],
						double.Parse(form["gained"].FirstOrDefault() ?? "0", CultureInfo.InvariantCulture), double.Parse(form["used"].FirstOrDefault() ?? "0", CultureInfo.InvariantCulture));
				await Reply(context, 200, "text/plain", "OK");
			}
			catch (LoyaltyException e)
			{
				await Reply(context, 409, "text/plain", e.Message);
			}
		}

		static async Task Soap(HttpContext context)
		{
			string body = await new StreamReader(context.Request.Body, Encoding.UTF8).ReadToEndAsync();
			XmlDocument request = new XmlDocument();
			XmlNamespaceManager nsm = new XmlNamespaceManager(request.NameTable);
			nsm.AddNamespace("soap", SoapNs);
			XmlElement operation;
			try
			{
				request.LoadXml(body);
				operation = request.SelectSingleNode("/soap:Envelope/soap:Body/*", nsm) as XmlElement;
			}
			catch (XmlException e)
			{
				await Fault(context, "soap:Client", e.Message);
				return;
			}
			if (operation == null || operation.NamespaceURI != Ns)
			{
				await Fault(context, "soap:Client", "Unknown request.");
				return;
			}

			string session = context.Request.Cookies[SessionCookie];
			StringBuilder xml = new StringBuilder();
			bool known = true;
			using (XmlWriter w = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				w.WriteStartElement(operation.LocalName + "Response", Ns);
				w.WriteStartElement(operation.LocalName + "Result", Ns);
				lock (ledger.Sync)
				{
					if (operation.LocalName == "Login")
					{
						if (Arg(operation, "user") == settings.User && Arg(operation, "password") == settings.Password)
						{
							session = Guid.NewGuid().ToString("N");
							sessions.Add(session);
							context.Response.Cookies.Append(SessionCookie, session, new CookieOptions { Path = "/", HttpOnly = true });
							Result(w, null);
						}
						else
							Result(w, "Login failed");
					}
					else
						known = Dispatch(operation, w, session != null && sessions.Contains(session));
				}
				w.WriteEndDocument();
			}
			if (!known)
			{
				await Fault(context, "soap:Client", "Unknown operation " + operation.LocalName + ".");
				return;
			}
			await Reply(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xml);
		}

		static Task Fault(HttpContext context, string code, string message)
		{
			return Reply(context, 500, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode>" +
				code + "</faultcode><faultstring>" + System.Security.SecurityElement.Escape(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
		}

		static XmlElement Child(XmlElement parent, string name)
		{
			foreach (XmlNode n in parent.ChildNodes)
				if (n is XmlElement && n.LocalName == name) return (XmlElement)n;
			return null;
		}

		static string Arg(XmlElement operation, string name)
		{
			XmlElement e = Child(operation, name);
			return e == null ? null : e.InnerText;
		}

		static double Number(XmlElement operation, string name)
		{
			return XmlConvert.ToDouble(Arg(operation, name));
		}

		static bool Flag(XmlElement parent, string name)
		{
			XmlElement e = parent == null ? null : Child(parent, name);
			return e != null && XmlConvert.ToBoolean(e.InnerText);
		}

		static List<string> Strings(XmlElement operation, string name)
		{
			List<string> values = new List<string>();
			XmlElement array = Child(operation, name);
			if (array != null)
				foreach (XmlNode n in array.ChildNodes)
					if (n is XmlElement) values.Add(n.InnerText);
			return values;
		}

		/// <summary>Result and Error, the members every answer starts with; error null: success.</summary>
		static void Result(XmlWriter w, string error)
		{
			w.WriteElementString("Result", Ns, error == null ? "true" : "false");
			if (error != null) w.WriteElementString("Error", Ns, error);
		}

		static void Transactions(XmlWriter w, IEnumerable<Transaction> transactions)
		{
			w.WriteStartElement("transactions", Ns);
			foreach (Transaction t in transactions)
			{
				w.WriteStartElement("basicTransactionInfo", Ns);
				w.WriteElementString("Description", Ns, t.Description);
				w.WriteElementString("PointsValue", Ns, XmlConvert.ToString(t.PointsValue));
				w.WriteElementString("AccountPointsSumBeforeCommit", Ns, XmlConvert.ToString(t.AccountPointsSumBeforeCommit));
				w.WriteElementString("AccountPointsSumAfterCommit", Ns, XmlConvert.ToString(t.AccountPointsSumAfterCommit));
				w.WriteElementString("Type", Ns, t.Type.ToString());
				w.WriteElementString("State", Ns, t.State.ToString());
				w.WriteElementString("Created", Ns, XmlConvert.ToString(t.Created, XmlDateTimeSerializationMode.Unspecified));
				w.WriteElementString("Committed", Ns, XmlConvert.ToString(t.Committed, XmlDateTimeSerializationMode.Unspecified));
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		/// <summary>The account's transactions the filter asks for: the states it ticks, one page of them.</summary>
		static IEnumerable<Transaction> Filtered(PointsAccount account, XmlElement filter)
		{
			int page = Math.Max(1, int.Parse(filter == null ? "1" : Arg(filter, "Page") ?? "1", CultureInfo.InvariantCulture));
			int perPage = int.Parse(filter == null ? "100" : Arg(filter, "TransacionsPerPage") ?? "100", CultureInfo.InvariantCulture);
			return account.Transactions.Where(t =>
				(t.State == TransactionState.COMMITTED && Flag(filter, "Committed")) ||
				(t.State == TransactionState.PREPARED && Flag(filter, "Prepared")) ||
				(t.State == TransactionState.CANCELED && Flag(filter, "Canceled")) ||
				(t.State == TransactionState.NOT_VALID && Flag(filter, "NotValid")))
				.Skip((page - 1) * perPage).Take(perPage);
		}

		/// <summary>Runs an operation for each account given; its answer per account (LoyaltyAccountRequestResult with the account's state, or LoyaltyRequestResult).</summary>
		static void PerAccount(XmlElement op, XmlWriter w, bool signedIn, bool accountState, Action<PointsAccount> action)
		{
			foreach (string uniqueID in Strings(op, "uniqueIDs"))
			{
				w.WriteStartElement(accountState ? "LoyaltyAccountRequestResult" : "LoyaltyRequestResult", Ns);
				PointsAccount account = null;
				string error = null;
				try
				{
					if (!signedIn) throw new LoyaltyException("Not logged in");
					account = ledger.Account(uniqueID);
					action(account);
				}
				catch (LoyaltyException e)
				{
					error = e.Message;
				}
				Result(w, error);
				if (accountState && account != null)
				{
					w.WriteElementString("PointsValue", Ns, XmlConvert.ToString(account.PointsValue));
					Transactions(w, Filtered(account, Child(op, "filterSetting")));
				}
				w.WriteEndElement();
			}
		}

		static void OrderResult(XmlWriter w, bool signedIn, int idOrder, Func<List<string>> action)
		{
			if (!signedIn)
			{
				Result(w, "Not logged in");
				return;
			}
			List<string> errors = action();
			Result(w, errors.Count == 0 ? null : string.Join("; ", errors));
			Transactions(w, ledger.OrderTransactions(idOrder));
		}

		/// <summary>Runs one operation and writes its result's members; false for an unknown operation.</summary>
		static bool Dispatch(XmlElement op, XmlWriter w, bool signedIn)
		{
			switch (op.LocalName)
			{
				case "setAccountsPointsValues":
					PerAccount(op, w, signedIn, true, a => ledger.SetValue(a, Number(op, "value"), Arg(op, "remark"), XmlConvert.ToBoolean(Arg(op, "cancelWaiting"))));
					return true;
				case "makeDeposits":
					PerAccount(op, w, signedIn, true, a => ledger.Deposit(a, Number(op, "value"), Arg(op, "remark"), Arg(op, "uniqueID")));
					return true;
				case "SuspendAccounts":
					PerAccount(op, w, signedIn, false, a => ledger.Suspend(a, Arg(op, "remark")));
					return true;
				case "ResumeAccounts":
					PerAccount(op, w, signedIn, false, a => ledger.Resume(a, Arg(op, "remark")));
					return true;
			}
			int idOrder = int.Parse(Arg(op, "idOrder") ?? "0", CultureInfo.InvariantCulture);
			switch (op.LocalName)
			{
				case "getOrderTransactions":
					OrderResult(w, signedIn, idOrder, () => new List<string>());
					return true;
				case "commitOrderTransactions":
					OrderResult(w, signedIn, idOrder, () => ledger.CommitOrder(idOrder));
					return true;
				case "cancelOrderTransactions":
					OrderResult(w, signedIn, idOrder, () => ledger.CancelOrder(idOrder));
					return true;
			}
			return false;
		}
	}
}
