// Stand-in for the shop's web services: the HTTP side. Answers SOAP 1.1 document/literal calls
// (as SoapHttpClientProtocol sends them) to inshop/webservices/Exchange.asmx and
// MoneyConnectorConvertor.asmx, keeps the ASP.NET session in the ASP.NET_SessionId cookie, and
// turns an exception of a service into a SOAP fault.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace ShopWebServices
{
	/// <summary>The ASP.NET session of a client: who logged in.</summary>
	sealed class Session
	{
		public string User;
	}

	/// <summary>One call: the operation, its parameters by name, and the caller's session.</summary>
	sealed class SoapCall
	{
		public string Operation;
		public Dictionary<string, XmlElement> Parameters = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
		public Session Session;
		public bool SessionStarted;

		public string Text(string name)
		{
			XmlElement e;
			if (!Parameters.TryGetValue(name, out e) || e.GetAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance") == "true")
				return null;
			return e.InnerText;
		}

		public int Int(string name) { return XmlConvert.ToInt32(Text(name) ?? "0"); }
		public bool Bool(string name) { return XmlConvert.ToBoolean(Text(name) ?? "false"); }
		public DateTime Date(string name) { return XmlConvert.ToDateTime(Text(name), XmlDateTimeSerializationMode.RoundtripKind); }

		/// <summary>An XmlNode parameter: the element it carries.</summary>
		public XmlElement Node(string name)
		{
			XmlElement e;
			if (!Parameters.TryGetValue(name, out e))
				return null;
			return e.ChildNodes.OfType<XmlElement>().FirstOrDefault() ?? e;
		}

		/// <summary>Starts a session for the user (a login); the answer sets its cookie.</summary>
		public void StartSession(string user)
		{
			Session = new Session { User = user };
			SessionStarted = true;
		}
	}

	/// <summary>Fault answer: the client raises a SoapException with this text.</summary>
	sealed class SoapFault : Exception
	{
		public SoapFault(string message) : base(message) { }
	}

	interface IService
	{
		/// <summary>
		/// Runs the operation and returns what writes the content of its Result element (null for
		/// none).
		/// </summary>
		Action<XmlWriter> Invoke(SoapCall call);
	}

	sealed class SoapServer
	{
		public const string Namespace = "http://quaretix.cz/inshop/services";
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
		const string CookieName = "ASP.NET_SessionId";

		readonly Dictionary<string, IService> services = new Dictionary<string, IService>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Sessions here last until LogOut and never time out, whereas ASP.NET drops an idle
		/// session, by default after 20 minutes.
		/// </summary>
		readonly ConcurrentDictionary<string, Session> sessions = new ConcurrentDictionary<string, Session>();
		readonly HttpListener listener = new HttpListener();

		public SoapServer(int port)
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		/// <summary>Adds a service at /inshop/webservices/&lt;name&gt; (names compare case-insensitively).</summary>
		public void Add(string name, IService service)
		{
			services["/inshop/webservices/" + name] = service;
		}

		public void Start()
		{
			listener.Start();
			Thread thread = new Thread(() =>
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					ThreadPool.QueueUserWorkItem(_ => Handle(context));
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		void Handle(HttpListenerContext context)
		{
			try
			{
				IService service;
				// Only POSTs to a registered path are answered. A GET, such as the ?WSDL
				// description or the help page ASP.NET serves for an .asmx, gets 404 here.
				if (context.Request.HttpMethod != "POST" || !services.TryGetValue(context.Request.Url.AbsolutePath, out service))
				{
					Answer(context, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
					return;
				}

				XmlDocument request = new XmlDocument();
				request.PreserveWhitespace = false;
				request.Load(context.Request.InputStream);
				XmlElement body = request.DocumentElement.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "Body");
				XmlElement operation = body.ChildNodes.OfType<XmlElement>().First();

				SoapCall call = new SoapCall { Operation = operation.LocalName };
				foreach (XmlElement parameter in operation.ChildNodes.OfType<XmlElement>())
					call.Parameters[parameter.LocalName] = parameter;
				Cookie cookie = context.Request.Cookies[CookieName];
				Session session;
				if (cookie != null && sessions.TryGetValue(cookie.Value, out session))
					call.Session = session;

				byte[] answer;
				int status = 200;
				try
				{
					Action<XmlWriter> result = service.Invoke(call);
					answer = Envelope(w =>
					{
						w.WriteStartElement(call.Operation + "Response", Namespace);
						if (result != null)
						{
							w.WriteStartElement(call.Operation + "Result", Namespace);
							result(w);
							w.WriteEndElement();
						}
						w.WriteEndElement();
					});
				}
				catch (Exception e)
				{
					Console.WriteLine(call.Operation + ": " + e.Message);
					status = 500;
					answer = Envelope(w =>
					{
						w.WriteStartElement("soap", "Fault", SoapNs);
						w.WriteElementString("faultcode", e is SoapFault ? "soap:Client" : "soap:Server");
						w.WriteElementString("faultstring", e.GetType().FullName + ": " + e.Message);
						w.WriteEndElement();
					});
				}
				if (call.SessionStarted)
				{
					string id = Guid.NewGuid().ToString("N");
					sessions[id] = call.Session;
					context.Response.AppendHeader("Set-Cookie", CookieName + "=" + id + "; path=/; HttpOnly");
				}
				Answer(context, status, "text/xml; charset=utf-8", answer);
			}
			catch (Exception e)
			{
				Console.WriteLine("request failed: " + e);
				try { Answer(context, 400, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch { }
			}
		}

		static byte[] Envelope(Action<XmlWriter> body)
		{
			MemoryStream stream = new MemoryStream();
			using (XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
			{
				// The answer is always a SOAP 1.1 envelope, even for a SOAP 1.2 request, whereas
				// ASP.NET answers a SOAP 1.2 request in SOAP 1.2.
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

		/// <summary>Ends a session (log-out).</summary>
		public void EndSession(Session session)
		{
			foreach (var pair in sessions.Where(p => p.Value == session).ToList())
				sessions.TryRemove(pair.Key, out _);
		}

		// ---- writing results ------------------------------------------------------------------

		/// <summary>Content of a RequestResult (Result, Error), plus what extra writes after them.</summary>
		public static Action<XmlWriter> RequestResult(bool result, string error, Action<XmlWriter> extra = null)
		{
			return w =>
			{
				w.WriteElementString("Result", Namespace, result ? "true" : "false");
				if (error != null)
					w.WriteElementString("Error", Namespace, error);
				if (extra != null)
					extra(w);
			};
		}

		public static Action<XmlWriter> Value(string text)
		{
			return w => w.WriteString(text);
		}
	}
}
