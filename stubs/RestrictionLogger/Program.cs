// Stand-in for the maker's restriction log service (SOAP 1.1, operation WriteToLog, at
// http://<host>/protocolsender/RestrictionLogger.asmx), where a shop reports licence restrictions it
// found broken. The service belongs to the licence holder: this stand-in accepts no shop and answers
// every call with a SOAP fault; it records nothing.
// Listens on 127.0.0.1 only.   dotnet RestrictionLogger.dll [--port 18089]
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace RestrictionLogger
{
	static class Program
	{
		const string Fault = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>"
			+ "<faultcode>soap:Client</faultcode><faultstring>The restriction log accepts no messages from this shop.</faultstring></soap:Fault></soap:Body></soap:Envelope>";

		static void Main(string[] args)
		{
			int port = 18089;
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("Restriction log stand-in listening on http://127.0.0.1:" + port + "/ (refuses every message)");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				using (StreamReader request = new StreamReader(context.Request.InputStream))
					Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl + ": refused (" + request.ReadToEnd().Length + " bytes)");
				byte[] body = Encoding.UTF8.GetBytes(Fault);
				context.Response.StatusCode = 500;
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}
	}
}
