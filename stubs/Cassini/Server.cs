// Stand-in for the UltiDev Cassini Web Server for ASP.NET 2.0 (UltiDevCassinWebServer2.exe), the Windows service the
// preview module (PreviewModul) installs and registers the local shop with; the module then opens
// http://localhost:7756/GoToApplication.aspx?AppID=<id>. Here each registered application runs on xsp4
// (stubs/Xsp4, xsp4.exe beside this exe; the application's folder needs bin/xsp4.exe, as xsp4 does).
//   UltiDevCassinWebServer2.exe /register "<folder>" <AppID> <default document>
//       prints VerifyFolder / VerifyDefaultDoc when the folder / the document in it is missing, Exception on an error;
//       otherwise records the application in Cassini.apps beside the exe and starts the server if it isn't running.
//   UltiDevCassinWebServer2.exe /run     the server on localhost:7756 (its pid and its applications' in Cassini.pid)
//   UltiDevCassinWebServer2.exe /stop    stops the server and its applications (as stopping the service)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Cassini
{
	static class Server
	{
		const int Port = 7756;
		static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		static readonly string AppsFile = Path.Combine(Dir, "Cassini.apps"), PidFile = Path.Combine(Dir, "Cassini.pid");
		static readonly Dictionary<string, int> running = new Dictionary<string, int>();

		static int Main(string[] args)
		{
			try
			{
				if (args.Length == 4 && args[0] == "/register")
					return Register(args[1], args[2], args[3]);
				if (args.Length == 1 && args[0] == "/run")
					return Run();
				if (args.Length == 1 && args[0] == "/stop")
				{
					if (File.Exists(PidFile))
						foreach (string pid in File.ReadAllLines(PidFile))
							try { Process.GetProcessById(int.Parse(pid)).Kill(); }
							catch (ArgumentException) { }
					File.Delete(PidFile);
					return 0;
				}
				Console.WriteLine("Usage: /register \"<folder>\" <AppID> <default document> | /run | /stop");
				return 1;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception: " + ex.Message);
				return 1;
			}
		}

		static int Register(string folder, string appID, string defaultDoc)
		{
			if (!Directory.Exists(folder))
			{
				Console.WriteLine("VerifyFolder: " + folder + " does not exist");
				return 1;
			}
			if (!File.Exists(Path.Combine(folder, defaultDoc)))
			{
				Console.WriteLine("VerifyDefaultDoc: " + defaultDoc + " is not in " + folder);
				return 1;
			}
			List<string> apps = new List<string>();
			if (File.Exists(AppsFile))
				foreach (string line in File.ReadAllLines(AppsFile))
					if (!line.StartsWith(appID + "\t"))
						apps.Add(line);
			apps.Add(appID + "\t" + Path.GetFullPath(folder) + "\t" + defaultDoc);
			File.WriteAllLines(AppsFile, apps.ToArray());

			if (!Answers(Port))
			{
				// its own output, not the caller's: a caller that reads ours to its end would wait for the server too
				Process.Start(new ProcessStartInfo(Path.Combine(Dir, "UltiDevCassinWebServer2.exe"), "/run")
					{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
				for (int i = 0; i < 100 && !Answers(Port); i++)
					Thread.Sleep(100);
			}
			Console.WriteLine("Application " + appID + " registered: " + folder);
			return 0;
		}

		static bool Answers(int port)
		{
			try
			{
				using (TcpClient client = new TcpClient())
				{
					client.Connect(IPAddress.Loopback, port);
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}

		static int Run()
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://localhost:" + Port + "/");
			listener.Start();
			File.WriteAllText(PidFile, Process.GetCurrentProcess().Id + Environment.NewLine);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					GoToApplication(context);
				}
				catch (Exception ex)
				{
					context.Response.StatusCode = 500;
					using (StreamWriter writer = new StreamWriter(context.Response.OutputStream))
						writer.Write("Exception: " + ex.Message);
				}
				context.Response.Close();
			}
		}

		/// <summary>/GoToApplication.aspx?AppID=id: starts the application on xsp4 (once) and redirects to its default document.</summary>
		static void GoToApplication(HttpListenerContext context)
		{
			string appID = context.Request.QueryString["AppID"];
			string[] app = null;
			string[] lines = File.Exists(AppsFile) ? File.ReadAllLines(AppsFile) : new string[0];
			int index = 0;
			for (; index < lines.Length; index++)
				if (lines[index].StartsWith(appID + "\t"))
				{
					app = lines[index].Split('\t');
					break;
				}
			if (context.Request.Url.AbsolutePath != "/GoToApplication.aspx" || app == null)
			{
				context.Response.StatusCode = 404;
				return;
			}
			int port = Port + 1 + index;
			if (!running.ContainsKey(appID))
			{
				Process xsp = Process.Start(new ProcessStartInfo(Path.Combine(Dir, "xsp4.exe"),
					"--root \"" + app[1] + "\" --address localhost --port " + port + " --nonstop")
					{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
				xsp.BeginOutputReadLine();
				xsp.BeginErrorReadLine();
				running[appID] = xsp.Id;
				File.AppendAllText(PidFile, xsp.Id + Environment.NewLine);
				for (int i = 0; i < 300 && !Answers(port); i++)
					Thread.Sleep(100);
			}
			context.Response.Redirect("http://localhost:" + port + "/" + app[2]);
		}
	}
}
