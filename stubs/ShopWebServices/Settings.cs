// Stand-in for the shop's exchange web services and FTP access: its settings (ports, hosting
// folder, accounts, switched-on modules), read from settings.json beside the program and
// overridden by command-line options.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace ShopWebServices
{
	sealed class Account
	{
		public string Name { get; set; }
		public string Password { get; set; }
	}

	sealed class Settings
	{
		public int HttpPort { get; set; } = 18080;
		public int FtpPort { get; set; } = 18021;
		/// <summary>The hosting folder: inshop\ and Inshop_Data\; relative to the settings file.</summary>
		public string RootFolder { get; set; } = "data";
		public List<Account> Users { get; set; } = new List<Account>();
		public List<Account> FtpUsers { get; set; } = new List<Account>();
		public List<string> EnabledModules { get; set; } = new List<string>();
		/// <summary>The shop's object types (isobjecttype.xml of the installed UpgradeDB); relative to the settings file.</summary>
		public string ObjectTypes { get; set; } = Path.Combine("..", "..", "UpgradeDB", "isobjecttype.xml");
		/// <summary>The HTTPS certificate of the shop's address (made on the first start); relative to the settings file.</summary>
		public string Certificate { get; set; } = "ShopWebServices.pfx";
		/// <summary>The web shop's settings (config.xml), which name the shop database with its polls; relative to the settings file.</summary>
		public string ShopConfig { get; set; } = Path.Combine("..", "..", "bin", "config", "config.xml");
		/// <summary>The shop's services with a stand-in of their own: path at the shop's address -> the stand-in's address.</summary>
		public Dictionary<string, string> Services { get; set; } = new Dictionary<string, string>();

		/// <summary>
		/// Options: --settings FILE, --http-port N, --ftp-port N, --root DIR, --service PATH=ADDRESS (one service's stand-in),
		/// --shop-config FILE (the web shop's config.xml).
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
				settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
				if (!Path.IsPathRooted(settings.RootFolder))
					settings.RootFolder = Path.Combine(Path.GetDirectoryName(file), settings.RootFolder);
			}
			if (!Path.IsPathRooted(settings.ObjectTypes))
				settings.ObjectTypes = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), settings.ObjectTypes));
			settings.Certificate = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), settings.Certificate));
			settings.ShopConfig = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), settings.ShopConfig));

			for (int i = 0; i + 1 < args.Length; i++)
			{
				switch (args[i])
				{
					case "--http-port":
						settings.HttpPort = int.Parse(args[++i]);
						break;
					case "--ftp-port":
						settings.FtpPort = int.Parse(args[++i]);
						break;
					case "--root":
						settings.RootFolder = Path.GetFullPath(args[++i]);
						break;
					case "--shop-config":
						settings.ShopConfig = Path.GetFullPath(args[++i]);
						break;
					case "--service":
						string[] service = args[++i].Split('=', 2);
						settings.Services[service[0]] = service[1];
						break;
				}
			}
			settings.RootFolder = Path.GetFullPath(settings.RootFolder);
			return settings;
		}

		public static bool Check(List<Account> accounts, string name, string password)
		{
			return accounts.Any(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase) && a.Password == (password ?? string.Empty));
		}
	}
}
