// Stand-in for the shop's server side of the data exchange: the server process. It answers the
// exchange web services (SOAP over HTTP) and the hosting's FTP on 127.0.0.1, over one hosting
// folder (settings.json: ports, folder, accounts).
//   dotnet ShopWebServices.dll [--settings FILE] [--http-port N] [--ftp-port N] [--root DIR]
using System;
using System.Threading;

namespace ShopWebServices
{
	static class Program
	{
		static void Main(string[] args)
		{
			Settings settings = Settings.Load(args);
			HostingFolder folder = new HostingFolder(settings.RootFolder);
			SoapServer soap = new SoapServer(settings.HttpPort);
			soap.Add("Exchange.asmx", new ExchangeService(settings, folder));
			soap.Add("MoneyConnectorConvertor.asmx", new MoneyConnectorConvertorService(settings, folder, soap));
			soap.Start();
			new FtpServer(settings, folder).Start();
			Console.WriteLine("Shop web services stand-in on http://127.0.0.1:" + settings.HttpPort + "/inshop/webservices/, FTP on 127.0.0.1:" + settings.FtpPort + ", folder " + folder.Root);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
