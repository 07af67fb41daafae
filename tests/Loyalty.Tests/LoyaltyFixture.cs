using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using Quaretix.InShop.Designer.Modules.Loyalty;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace InShop.Tests.Loyalty
{
	/// <summary>
	/// The loyalty service stand-in and the shop's server stand-in, which hands it the loyalty
	/// service's path at the shop's address, started on free ports of 127.0.0.1 (the shop's HTTPS
	/// certificate trusted by this process, as a user trusts it), and the Designer's settings of
	/// warehouse 0 pointing at the shop (Shop.Connection.0: WWWAddress, ServerUser, ServerPassword
	/// as the stand-ins ship them).
	/// </summary>
	public class LoyaltyFixture : IDisposable
	{
		public const string User = "exchange";
		public const string Password = "Exchange-Test-1";

		readonly Process service, shop;
		/// <summary>The shop's address (its port) and the loyalty service's own port.</summary>
		public readonly int Port, LoyaltyPort;
		public readonly string Work;
		public readonly ConfigManager Settings;

		public LoyaltyFixture()
		{
			Work = Path.Combine(Path.GetTempPath(), "loyalty_tests_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Work);
			LoyaltyPort = FreePort();
			service = Process.Start(new ProcessStartInfo("dotnet", "\"" + Folder("../../stubs/LoyaltyService/LoyaltyService.dll") + "\" --port " + LoyaltyPort)
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			string started = service.StandardOutput.ReadLine();
			if (started == null || !started.Contains("listening"))
				throw new InvalidOperationException("The loyalty service stand-in did not start: " + service.StandardError.ReadToEnd());
			Port = FreePort();
			shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Folder("../../stubs/ShopWebServices/ShopWebServices.dll") + "\" --http-port " + Port + " --ftp-port " + FreePort() +
				" --root \"" + Path.Combine(Work, "shop") + "\" --service /inshop/webservices/loyaltyservice.asmx=http://127.0.0.1:" + LoyaltyPort)
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			if (shop.StandardOutput.ReadLine() == null)
				throw new InvalidOperationException("The shop's server stand-in did not start: " + shop.StandardError.ReadToEnd());

			byte[] certificate = Convert.FromBase64String(string.Concat(File.ReadAllLines(Folder("../../stubs/ShopWebServices/ShopWebServices.crt")).Where(l => !l.StartsWith("-----"))));
			ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
				errors == SslPolicyErrors.None || cert.GetRawCertData().SequenceEqual(certificate);

			string configXml = Path.Combine(Work, "config.xml");
			File.WriteAllText(configXml, ShopSettings(0, Port, User, Password));
			Settings = new ConfigManager();
			Settings.LoadConfig(configXml);
		}

		public static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public static string Folder(string name)
		{
			return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
		}

		/// <summary>config.xml of the Designer with the shop of the given warehouse selected.</summary>
		public static string ShopSettings(int warehouse, int port, string user, string password)
		{
			return "<configuration><section name=\"Shop.BusinessLayer.Login\"><key name=\"SelectedWarehouse\" value=\"" + warehouse + "\"/></section>" +
				"<section name=\"Shop.Connection." + warehouse + "\"><key name=\"WWWAddress\" value=\"127.0.0.1:" + port + "\"/>" +
				"<key name=\"ServerUser\" value=\"" + user + "\"/><key name=\"ServerPassword\" value=\"" + password + "\"/></section></configuration>";
		}

		/// <summary>A connector built as the Accounts module builds it from the settings of the current warehouse.</summary>
		public LoyaltyConnector Connector()
		{
			return new LoyaltyConnector(Settings.GetShopDomain(0),
				Settings.ReadValue("Shop.Connection.0", "ServerUser"),
				Settings.ReadValue("Shop.Connection.0", "ServerPassword"));
		}

		/// <summary>A customer's order in the shop: the points it gains and pays with wait for the order's commit.</summary>
		public void PlaceOrder(int idOrder, string account, double gained, double used)
		{
			using (WebClient client = new WebClient())
			{
				client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
				client.UploadString("http://127.0.0.1:" + LoyaltyPort + "/order", "order=" + idOrder + "&account=" + Uri.EscapeDataString(account) + "&gained=" + gained.ToString(CultureInfo.InvariantCulture) + "&used=" + used.ToString(CultureInfo.InvariantCulture));
			}
		}

		public void Dispose()
		{
			foreach (Process process in new[] { service, shop })
				try { process.Kill(); process.WaitForExit(5000); } catch { }
			try { Directory.Delete(Work, true); } catch { }
		}
	}

	[CollectionDefinition("Loyalty")]
	public class LoyaltyCollection : ICollectionFixture<LoyaltyFixture>
	{
	}
}
