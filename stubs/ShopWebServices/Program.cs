// Stand-in for the shop's server: the server process. At the shop's address (127.0.0.1:HttpPort, HTTP and HTTPS) it
// answers the exchange web services and the polls' results (SOAP) and hands the shop's other services to their
// stand-ins (WebServer), and it
// serves the hosting's FTP on 127.0.0.1, over one hosting folder (settings.json: ports, folder, accounts, services).
//   dotnet ShopWebServices.dll [--settings FILE] [--http-port N] [--ftp-port N] [--root DIR] [--service PATH=ADDRESS]
//                              [--shop-config FILE]
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace ShopWebServices
{
	static class Program
	{
		static void Main(string[] args)
		{
			Settings settings = Settings.Load(args);
			HostingFolder folder = new HostingFolder(settings.RootFolder);
			// the exchange's services on a port of their own behind the shop's address
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int exchangePort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			SoapServer soap = new SoapServer(exchangePort);
			soap.Add("Exchange.asmx", new ExchangeService(settings, folder));
			soap.Add("MoneyConnectorConvertor.asmx", new MoneyConnectorConvertorService(settings, folder, soap));
			soap.Add("enquiryservice.asmx", new EnquiryService(settings));
			soap.Start();
			WebApplication web = WebServer.Start(settings, "http://127.0.0.1:" + exchangePort);
			new FtpServer(settings, folder).Start();
			Console.WriteLine("Shop web services stand-in on http(s)://127.0.0.1:" + settings.HttpPort + "/inshop/webservices/, FTP on 127.0.0.1:" + settings.FtpPort + ", folder " + folder.Root);
			// until SIGTERM or Ctrl+C stops the web server; the other servers' threads end with the process
			web.WaitForShutdown();
		}
	}
}
