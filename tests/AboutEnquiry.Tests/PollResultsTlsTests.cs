using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace InShop.Tests.AboutEnquiry
{
	/// <summary>
	/// Enquiry (Quaretix.InShop.Designer.Modules.EnquiryModule): the poll's results reach the shop's enquiryservice.asmx with the
	/// shop's server login over HTTPS, as the loyalty service is reached at the same address.
	/// </summary>
	[Collection("Designer")]
	public class PollResultsTlsTests
	{
		const int PollsItem = 21110;
		readonly ShopDatabase database;

		public PollResultsTlsTests(ShopDatabase database)
		{
			this.database = database;
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		[Fact]
		public void ThePollsResultsAskTheShopOverHttps()
		{
			// a shop's server of its own, so that the Designer opens new connections to it
			int port = FreePort();
			Process shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices", "ShopWebServices.dll") + "\" --http-port " + port
				+ " --ftp-port " + FreePort() + " --root \"" + Path.Combine(ShopDatabase.WorkDir, "shop-tls") + "\" --shop-config \"" + Path.Combine(ShopDatabase.WorkDir, "shop-config.xml") + "\"")
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			try
			{
				if (shop.StandardOutput.ReadLine() == null)
					throw new InvalidOperationException("The shop's server stand-in did not start: " + shop.StandardError.ReadToEnd());
				// the shop's certificate trusted as the README has the user trust it; the addresses it was shown for
				byte[] certificate = Convert.FromBase64String(string.Concat(File.ReadAllLines(Path.Combine(ShopDatabase.OutDir, "stubs", "ShopWebServices", "ShopWebServices.crt")).Where(l => !l.StartsWith("-----"))));
				string asked = null;
				ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
				{
					asked = asked ?? ((HttpWebRequest)sender).RequestUri.ToString();
					return errors == SslPolicyErrors.None || cert.GetRawCertData().SequenceEqual(certificate);
				};
				using (Designer designer = new Designer(database))
				{
					designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "WWWAddress", "127.0.0.1:" + port);
					designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
					designer.Infrastructure.ConfigManager.WriteValue("Shop.Connection.0", "ServerPassword", "Exchange-Test-1");
					UserControl module = designer.Open(PollsItem);
					using (DialogAnswers answered = new DialogAnswers(DialogAnswers.Close(DialogResult.OK)))
					{
						Designer.Find<Button>(module, "btnShowResult").PerformClick();
						Designer.Pump();
						Assert.False(answered.Done, string.Join("\n", answered.Texts));
					}
					Assert.NotNull(Designer.Find<PictureBox>(module, "pBox").Image);
				}
				Assert.Equal("https://127.0.0.1:" + port + "/inshop/webservices/enquiryservice.asmx", asked);
			}
			finally
			{
				try { shop.Kill(); shop.WaitForExit(5000); } catch { }
			}
		}
	}
}
