// Stand-in for Microsoft SQL Server: the server process. It listens on 127.0.0.1 at the port of its
// settings, speaks TDS to SqlClient and keeps each database in a SQLite file of its data folder.
//   dotnet SqlServerStandIn.dll [--settings FILE] [--port N] [--data DIR] [--login NAME:PASSWORD]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
	sealed class Server
	{
		public readonly Settings Settings;
		public readonly string DataFolder;
		public readonly DateTime StartTime = DateTime.Now;
		/// <summary>--trace: logs the messages received.</summary>
		public bool Trace;
		public const string ProductVersion = "11.0.7001.0";
		public const string Edition = "Express Edition (64-bit)";
		public string Version { get { return "Microsoft SQL Server 2012 - " + ProductVersion + " (X64) \n\t" + Edition + " (SQL Server stand-in on SQLite " + sqliteVersion + ")"; } }
		string sqliteVersion;

		readonly object sync = new object();
		readonly Dictionary<int, Session> sessions = new Dictionary<int, Session>();
		int nextSpid = 51;

		public Server(Settings settings)
		{
			Settings = settings;
			DataFolder = Path.GetFullPath(settings.DataFolder);
			Directory.CreateDirectory(DataFolder);
			// Existing files are kept, so tempdb here keeps its tables across restarts, unlike SQL
			// Server, which recreates tempdb each time it starts.
			foreach (string name in new[] { "master", "tempdb", "model", "msdb" })
				if (FindDatabase(name) == null)
					CreateDatabaseFile(name);
			using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + FindDatabase("master") + ";Pooling=False"))
			{
				connection.Open();
				sqliteVersion = connection.ServerVersion;
			}
		}

		static void Main(string[] args)
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			Settings settings = Settings.Load(args);
			Server server = new Server(settings) { Trace = Array.IndexOf(args, "--trace") >= 0 };
			TcpListener listener = new TcpListener(IPAddress.Loopback, settings.Port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + settings.Port + ", data in " + server.DataFolder);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				client.NoDelay = true;
				Thread thread = new Thread(() => new TdsSession(server, client).Run());
				thread.IsBackground = true;
				thread.Start();
			}
		}

		// ---- logins ---------------------------------------------------------------------------

		public Login FindLogin(string name)
		{
			return Settings.Logins.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		// ---- sessions -------------------------------------------------------------------------

		public int Register(Session session)
		{
			lock (sync)
			{
				int spid = nextSpid++;
				sessions[spid] = session;
				return spid;
			}
		}

		public void Unregister(int spid)
		{
			lock (sync)
				sessions.Remove(spid);
		}

		public List<Session> Sessions()
		{
			lock (sync)
				return sessions.Values.ToList();
		}

		// ---- databases: one SQLite file <name>.db each ------------------------------------------

		/// <summary>The file of a database (names compare case-insensitively); null when there is none.</summary>
		public string FindDatabase(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			foreach (string file in Directory.GetFiles(DataFolder, "*.db"))
				if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
					return file;
			return null;
		}

		/// <summary>Names of the databases with their ids (system databases 1-4, then the others by name).</summary>
		public List<KeyValuePair<string, int>> Databases()
		{
			var result = new List<KeyValuePair<string, int>>();
			string[] system = { "master", "tempdb", "model", "msdb" };
			var names = Directory.GetFiles(DataFolder, "*.db").Select(f => Path.GetFileNameWithoutExtension(f)).ToList();
			for (int i = 0; i < system.Length; i++)
				result.Add(new KeyValuePair<string, int>(system[i], i + 1));
			// User database ids here follow the sorted names, so creating or dropping a database
			// can renumber the others; SQL Server keeps the database_id it assigned at creation.
			int id = 5;
			foreach (string name in names.Where(n => !system.Contains(n, StringComparer.OrdinalIgnoreCase)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
				result.Add(new KeyValuePair<string, int>(name, id++));
			return result;
		}

		public void CreateDatabaseFile(string name)
		{
			lock (sync)
			{
				if (FindDatabase(name) != null)
					throw new SqlError(1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
				if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Length == 0)
					throw new SqlError(102, 15, "Incorrect syntax near '" + name + "'.");
				string file = Path.Combine(DataFolder, name + ".db");
				using (var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + file + ";Pooling=False"))
				{
					connection.Open();
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "PRAGMA journal_mode=WAL; " + Session.ObjectsTableDdl;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		public void DropDatabaseFile(string name)
		{
			lock (sync)
			{
				string file = FindDatabase(name);
				if (file == null)
					throw new SqlError(3701, 11, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
				if (sessions.Values.Any(s => string.Equals(s.Database, name, StringComparison.OrdinalIgnoreCase)))
					throw new SqlError(3702, 16, "Cannot drop database \"" + name + "\" because it is currently in use.");
				foreach (string f in new[] { file, file + "-wal", file + "-shm" })
					if (File.Exists(f))
						File.Delete(f);
			}
		}
	}
}
