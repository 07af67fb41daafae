// Stand-in for the auction web service (SOAP 1.1, document/literal, at
// http://<shop address>/inshop/WebServices/AukroService.asmx) and for the auction site's buyers:
//   POST /inshop/WebServices/AukroService.asmx   the service's operations (see Dispatch)
//   POST /buy   form auction=<id>&buyer=<login>&quantity=<n>: a buyer buys for the Buy now price
// Listens on 127.0.0.1 only.   dotnet AuctionSite.dll [--port N] [--site FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace AuctionSite
{
	static class Program
	{
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string Ns = "http://tempuri.org/AukroService/";
		const string ServicePath = "/inshop/webservices/aukroservice.asmx";

		static void Main(string[] args)
		{
			string siteFile = Path.Combine(AppContext.BaseDirectory, "site.json");
			int port = 0;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--site") siteFile = args[i + 1];
				if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
			}
			Site site = new Site(Site.Load(siteFile));
			if (port == 0) port = site.Data.Port;

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Auction site stand-in listening on http://127.0.0.1:" + port + "/");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Handle(site, context));
			}
		}

		static void Handle(Site site, HttpListenerContext context)
		{
			try
			{
				string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				if (context.Request.HttpMethod == "POST" && path == ServicePath)
					Soap(site, context, body);
				else if (context.Request.HttpMethod == "POST" && path == "/buy")
					Buy(site, context, body);
				else
					Reply(context, 404, "text/plain", "Not found");
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				try { Reply(context, 500, "text/plain", e.Message); } catch { }
			}
		}

		static void Reply(HttpListenerContext context, int status, string contentType, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static void Buy(Site site, HttpListenerContext context, string body)
		{
			var form = HttpUtility.ParseQueryString(body);
			try
			{
				Deal deal;
				lock (site.Sync)
					deal = site.Buy(long.Parse(form["auction"], CultureInfo.InvariantCulture), form["buyer"], int.Parse(form["quantity"] ?? "1", CultureInfo.InvariantCulture));
				Reply(context, 200, "text/plain", deal.DealId.ToString(CultureInfo.InvariantCulture));
			}
			catch (SiteException e)
			{
				Reply(context, 409, "text/plain", e.Message);
			}
		}

		static void Soap(Site site, HttpListenerContext context, string body)
		{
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
				Fault(context, "soap:Client", e.Message);
				return;
			}
			if (operation == null || operation.NamespaceURI != Ns)
			{
				Fault(context, "soap:Client", "Unknown request.");
				return;
			}

			StringBuilder xml = new StringBuilder();
			using (XmlWriter w = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
			{
				w.WriteStartElement("soap", "Envelope", SoapNs);
				w.WriteStartElement("soap", "Body", SoapNs);
				w.WriteStartElement(operation.LocalName + "Response", Ns);
				w.WriteStartElement(operation.LocalName + "Result", Ns);
				lock (site.Sync)
				{
					try
					{
						if (!Dispatch(site, operation, w))
						{
							Fault(context, "soap:Client", "Unknown operation " + operation.LocalName + ".");
							return;
						}
					}
					catch (SiteException e)
					{
						w.WriteElementString("Result", Ns, "false");
						w.WriteElementString("Error", Ns, e.Message);
					}
				}
				w.WriteEndDocument();
			}
			Reply(context, 200, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xml);
		}

		static void Fault(HttpListenerContext context, string code, string message)
		{
			Reply(context, 500, "text/xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode>" +
				code + "</faultcode><faultstring>" + SecurityElementEscape(message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
		}

		static string SecurityElementEscape(string s)
		{
			return System.Security.SecurityElement.Escape(s);
		}

		static string Arg(XmlElement operation, string name)
		{
			foreach (XmlNode n in operation.ChildNodes)
				if (n is XmlElement && n.LocalName == name) return n.InnerText;
			return null;
		}

		static List<KeyValuePair<int, string>> Fields(XmlElement operation)
		{
			List<KeyValuePair<int, string>> fields = new List<KeyValuePair<int, string>>();
			foreach (XmlNode n in operation.ChildNodes)
				if (n is XmlElement && n.LocalName == "fields")
					foreach (XmlNode f in n.ChildNodes)
						if (f is XmlElement)
							fields.Add(new KeyValuePair<int, string>(int.Parse(Arg((XmlElement)f, "Fid"), CultureInfo.InvariantCulture), Arg((XmlElement)f, "Value") ?? ""));
			return fields;
		}

		static void Ok(XmlWriter w)
		{
			w.WriteElementString("Result", Ns, "true");
		}

		static string Date(DateTime d)
		{
			return XmlConvert.ToString(d, XmlDateTimeSerializationMode.Local);
		}

		static string Num(double d)
		{
			return XmlConvert.ToString(d);
		}

		/// <summary>Runs one operation and writes the members of its result after Result/Error; false for an unknown operation.</summary>
		static bool Dispatch(Site site, XmlElement op, XmlWriter w)
		{
			switch (op.LocalName)
			{
				case "Login":
					string session = site.Login(Arg(op, "userName"), Arg(op, "passwordHash"), Arg(op, "webApiKey"), int.Parse(Arg(op, "countryCode") ?? "0", CultureInfo.InvariantCulture));
					Ok(w);
					w.WriteElementString("Session", Ns, session);
					return true;
				case "GetVersions":
					site.Seller(Arg(op, "session"));
					Ok(w);
					w.WriteElementString("CategoryVersion", Ns, site.Data.CategoryVersion);
					w.WriteElementString("AttributeVersion", Ns, site.Data.AttributeVersion);
					return true;
				case "GetCategories":
					site.Seller(Arg(op, "session"));
					Ok(w);
					w.WriteStartElement("Categories", Ns);
					foreach (Category c in Ordered(site.Categories))
					{
						w.WriteStartElement("Category", Ns);
						w.WriteElementString("Id", Ns, c.Id.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("ParentId", Ns, c.ParentId.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("Name", Ns, c.Name);
						w.WriteElementString("Position", Ns, c.Position.ToString(CultureInfo.InvariantCulture));
						w.WriteEndElement();
					}
					w.WriteEndElement();
					return true;
				case "GetAttributes":
					site.Seller(Arg(op, "session"));
					Ok(w);
					w.WriteStartElement("Attributes", Ns);
					foreach (Attribute a in site.Attributes)
					{
						w.WriteStartElement("Attribute", Ns);
						w.WriteElementString("Fid", Ns, a.Fid.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("CategoryId", Ns, a.CategoryId.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("Type", Ns, a.Type.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("Title", Ns, a.Title);
						if (a.Description != null) w.WriteElementString("Description", Ns, a.Description);
						if (a.Unit != null) w.WriteElementString("Unit", Ns, a.Unit);
						if (a.DefaultValue != null) w.WriteElementString("DefaultValue", Ns, a.DefaultValue);
						w.WriteStartElement("Options", Ns);
						foreach (Option o in a.Options)
						{
							w.WriteStartElement("AttributeOption", Ns);
							w.WriteElementString("Value", Ns, o.Value);
							w.WriteElementString("Description", Ns, o.Description);
							w.WriteEndElement();
						}
						w.WriteEndElement();
						w.WriteEndElement();
					}
					w.WriteEndElement();
					return true;
				case "CheckAuction":
					Auction check = site.Check(site.Seller(Arg(op, "session")), Fields(op));
					Ok(w);
					w.WriteElementString("Price", Ns, Num(check.Fee));
					return true;
				case "NewAuction":
					Auction listed = site.NewAuction(site.Seller(Arg(op, "session")), Fields(op), int.Parse(Arg(op, "localId") ?? "0", CultureInfo.InvariantCulture));
					Ok(w);
					w.WriteElementString("AuctionId", Ns, listed.Id.ToString(CultureInfo.InvariantCulture));
					w.WriteElementString("Price", Ns, Num(listed.Fee));
					return true;
				case "GetAuctionState":
					Auction a2 = site.Find(site.Seller(Arg(op, "session")), long.Parse(Arg(op, "auctionId"), CultureInfo.InvariantCulture));
					Ok(w);
					w.WriteElementString("AuctionId", Ns, a2.Id.ToString(CultureInfo.InvariantCulture));
					w.WriteElementString("Status", Ns, Site.State(a2).ToString(CultureInfo.InvariantCulture));
					w.WriteElementString("Price", Ns, Num(a2.Price));
					w.WriteElementString("QuantityStart", Ns, a2.QuantityStart.ToString(CultureInfo.InvariantCulture));
					w.WriteElementString("QuantityLeft", Ns, a2.QuantityLeft.ToString(CultureInfo.InvariantCulture));
					w.WriteElementString("Begin", Ns, Date(a2.Begin));
					w.WriteElementString("End", Ns, Date(a2.End));
					return true;
				case "CancelAuction":
					site.Cancel(site.Seller(Arg(op, "session")), long.Parse(Arg(op, "auctionId"), CultureInfo.InvariantCulture));
					Ok(w);
					return true;
				case "GetDeals":
					int seller = site.Seller(Arg(op, "session"));
					Ok(w);
					w.WriteStartElement("Deals", Ns);
					foreach (Deal d in site.Deals(seller))
					{
						w.WriteStartElement("Deal", Ns);
						w.WriteElementString("DealId", Ns, d.DealId.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("EventType", Ns, d.EventType.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("AuctionId", Ns, d.AuctionId.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("BuyerId", Ns, d.Buyer.Id.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("BuyerLogin", Ns, d.Buyer.Login);
						if (d.Buyer.Name != null) w.WriteElementString("BuyerName", Ns, d.Buyer.Name);
						if (d.Buyer.Email != null) w.WriteElementString("BuyerEmail", Ns, d.Buyer.Email);
						if (d.Buyer.Street != null) w.WriteElementString("BuyerStreet", Ns, d.Buyer.Street);
						if (d.Buyer.City != null) w.WriteElementString("BuyerCity", Ns, d.Buyer.City);
						if (d.Buyer.PostCode != null) w.WriteElementString("BuyerPostCode", Ns, d.Buyer.PostCode);
						w.WriteElementString("Quantity", Ns, d.Quantity.ToString(CultureInfo.InvariantCulture));
						w.WriteElementString("Price", Ns, Num(d.Price));
						w.WriteElementString("Time", Ns, Date(d.Time));
						w.WriteEndElement();
					}
					w.WriteEndElement();
					return true;
			}
			return false;
		}

		/// <summary>Categories with each parent before its children.</summary>
		static IEnumerable<Category> Ordered(List<Category> categories)
		{
			var queue = new Queue<Category>(categories.Where(c => !categories.Any(p => p.Id == c.ParentId)).OrderBy(c => c.Position));
			while (queue.Count > 0)
			{
				Category c = queue.Dequeue();
				yield return c;
				foreach (Category child in categories.Where(x => x.ParentId == c.Id).OrderBy(x => x.Position))
					queue.Enqueue(child);
			}
		}
	}
}
