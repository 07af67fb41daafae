// Stand-in for Microsoft SQL Server: its settings (port, data folder, SQL logins), read from
// settings.json beside the program and overridden by command-line options.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace SqlServerStandIn
{
	sealed class Login
	{
		public string Name { get; set; }
		public string Password { get; set; }
		public string DefaultDatabase { get; set; }
	}

	sealed class Settings
	{
		public int Port { get; set; } = 14330;
		/// <summary>Folder of the database files (one SQLite file per database); relative to the settings file.</summary>
		public string DataFolder { get; set; } = "data";
		public string ServerName { get; set; } = "INSHOPSQL";
		public List<Login> Logins { get; set; } = new List<Login>();

		/// <summary>
		/// Options: --settings FILE, --port N, --data DIR, --login NAME:PASSWORD (adds a login).
		/// </summary>
		public static Settings Load(string[] args)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "settings.json");
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "--settings")
					file = Path.GetFullPath(args[i + 1]);

			Settings settings = new Settings();
			if (File.Exists(file))
			{
				settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
				if (!Path.IsPathRooted(settings.DataFolder))
					settings.DataFolder = Path.Combine(Path.GetDirectoryName(file), settings.DataFolder);
			}

			for (int i = 0; i + 1 < args.Length; i++)
			{
				switch (args[i])
				{
					case "--port":
						settings.Port = int.Parse(args[++i]);
						break;
					case "--data":
						settings.DataFolder = Path.GetFullPath(args[++i]);
						break;
					case "--login":
						string[] parts = args[++i].Split(new[] { ':' }, 2);
						settings.Logins.Add(new Login { Name = parts[0], Password = parts.Length > 1 ? parts[1] : string.Empty });
						break;
				}
			}
			return settings;
		}
	}
}
