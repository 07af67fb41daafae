// Stand-in for xsp4 (Mono's ASP.NET web server, Debian package mono-xsp4), which does not start on
// Mono 6.8. Serves one ASP.NET application over HTTP: an HttpListener on --address:--port hands each
// request under the application's virtual path, read whole, to the application's domain
// (System.Web.Hosting.ApplicationHost), where HttpRuntime processes it; the response goes back whole.
// No HTTPS. --root DIR is the application / on DIR; --applications VPATH:DIR the application VPATH.
//   mono xsp4.exe [--root DIR] [--applications /inshop:DIR] [--address 127.0.0.1] [--port 8080] [--nonstop]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace Xsp4
{
	static class Server
	{
		static int Main(string[] args)
		{
			string root = ".", address = "127.0.0.1", vpath = "/";
			int port = 8080;
			bool nonstop = false;
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--root": root = value; i++; break;
					// Only one application is taken, as VPATH:DIR; a comma-separated list of
					// applications, which xsp4 accepts, is not split here.
					case "--applications":
						vpath = value.Substring(0, value.IndexOf(':'));
						root = value.Substring(value.IndexOf(':') + 1);
						i++;
						break;
					case "--address": address = value; i++; break;
					case "--port": port = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
					case "--nonstop": nonstop = true; break;
					// Only the options above are known; other xsp4 options, such as --verbose or
					// --https, stop it here with exit code 1.
					default: Console.Error.WriteLine("xsp4: unknown option " + args[i]); return 1;
				}
			}
			root = Path.GetFullPath(root);
			if (!File.Exists(Path.Combine(Path.Combine(root, "bin"), "xsp4.exe")))
			{
				Console.Error.WriteLine("xsp4: " + root + " has no bin" + Path.DirectorySeparatorChar + "xsp4.exe");
				return 1;
			}
			vpath = "/" + vpath.Trim('/');
			AppHost host = (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), vpath, root);

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://" + address + ":" + port + "/");
			listener.Start();
			Console.WriteLine("xsp4 (stand-in): listening on address: " + address + ", port: " + port + ", application " + vpath + ": " + root);
			new Thread(() => Accept(listener, host, vpath)) { IsBackground = true }.Start();
			if (nonstop || Console.IsInputRedirected)
				Thread.Sleep(Timeout.Infinite);
			Console.WriteLine("Hit Return to stop the server.");
			Console.ReadLine();
			listener.Stop();
			return 0;
		}

		static void Accept(HttpListener listener, AppHost host, string vpath)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (HttpListenerException) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(context, host, vpath));
			}
		}

		static void Serve(HttpListenerContext context, AppHost host, string vpath)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			try
			{
				RequestData data = new RequestData();
				data.Verb = request.HttpMethod;
				data.Protocol = "HTTP/" + request.ProtocolVersion.ToString(2);
				string rawUrl = request.RawUrl;
				int query = rawUrl.IndexOf('?');
				data.Path = Uri.UnescapeDataString(query < 0 ? rawUrl : rawUrl.Substring(0, query));
				data.Query = query < 0 ? string.Empty : rawUrl.Substring(query + 1);
				// only the application's own paths; its bare name goes to its folder
				if (vpath != "/" && !data.Path.StartsWith(vpath + "/", StringComparison.OrdinalIgnoreCase))
				{
					if (string.Equals(data.Path, vpath, StringComparison.OrdinalIgnoreCase))
					{
						response.StatusCode = 301;
						response.RedirectLocation = vpath + "/";
					}
					else
						response.StatusCode = 404;
					return;
				}
				data.RemoteAddress = request.RemoteEndPoint.Address.ToString();
				data.RemotePort = request.RemoteEndPoint.Port;
				data.LocalAddress = request.LocalEndPoint.Address.ToString();
				data.LocalPort = request.LocalEndPoint.Port;
				List<string[]> headers = new List<string[]>();
				foreach (string name in request.Headers.AllKeys)
					headers.Add(new string[] { name, request.Headers[name] });
				data.Headers = headers.ToArray();
				using (MemoryStream body = new MemoryStream())
				{
					request.InputStream.CopyTo(body);
					data.Body = body.ToArray();
				}

				ResponseData result = host.Process(data);

				response.StatusCode = result.Status;
				response.StatusDescription = result.StatusDescription;
				foreach (string[] header in result.Headers)
				{
					if (string.Equals(header[0], "Content-Length", StringComparison.OrdinalIgnoreCase)
						|| string.Equals(header[0], "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
						continue;
					if (string.Equals(header[0], "Content-Type", StringComparison.OrdinalIgnoreCase))
						response.ContentType = header[1];
					else if (string.Equals(header[0], "Location", StringComparison.OrdinalIgnoreCase))
						response.RedirectLocation = header[1];
					else
						response.Headers.Add(header[0], header[1]);
				}
				response.ContentLength64 = result.Body.Length;
				response.OutputStream.Write(result.Body, 0, result.Body.Length);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("xsp4: " + request.RawUrl + ": " + ex);
				try { response.StatusCode = 500; } catch { }
			}
			finally
			{
				try { response.Close(); } catch { }
			}
		}
	}
}
