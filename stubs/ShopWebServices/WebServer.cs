// Stand-in for the shop's web server at the shop's address (WWWAddress of the programs' connection): one port of
// 127.0.0.1 that answers both HTTP and HTTPS, as the programs call the shop's services there (the loyalty, mail
// and polls' results services over HTTPS, the others over HTTP), and hands each request to the server of its path: the shop's services that
// have a stand-in of their own (settings.json: Services, path -> address), every other path to the exchange's
// services of this process. The HTTPS certificate is made for 127.0.0.1 on the first start and kept beside
// settings.json (settings.json: Certificate; its public part beside it, .crt, is what a client trusts).
using System;
using System.Buffers;
using System.IO;
using System.IO.Pipelines;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ShopWebServices
{
	static class WebServer
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseCookies = false, AllowAutoRedirect = false });
		static readonly string[] notPassed = { "Host", "Connection", "Keep-Alive", "Transfer-Encoding", "Expect" };

		/// <summary>Starts the server on the shop's port; exchange: the address of this process's exchange services.</summary>
		public static WebApplication Start(Settings settings, string exchange)
		{
			X509Certificate2 certificate = Certificate(settings.Certificate);
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
			builder.Logging.ClearProviders();
			builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, settings.HttpPort, listen =>
			{
				listen.Protocols = HttpProtocols.Http1;
				ConnectionDelegate http = null;
				// a connection that opens with a TLS handshake goes through HTTPS, any other straight to HTTP
				listen.Use(https => connection => Route(connection, https, http));
				listen.UseHttps(certificate);
				listen.Use(next => http = next);
			}));
			WebApplication app = builder.Build();
			app.Run(context =>
			{
				string path = context.Request.Path.Value ?? "/";
				string server = settings.Services.Where(s => path.Equals(s.Key, StringComparison.OrdinalIgnoreCase)
					|| path.StartsWith(s.Key + "/", StringComparison.OrdinalIgnoreCase)).Select(s => s.Value).FirstOrDefault();
				return Pass(context, (server ?? exchange).TrimEnd('/'));
			});
			app.Start();
			return app;
		}

		static async Task Route(ConnectionContext connection, ConnectionDelegate https, ConnectionDelegate http)
		{
			ReadResult read = await connection.Transport.Input.ReadAsync();
			bool handshake = read.Buffer.Length > 0 && read.Buffer.FirstSpan[0] == 0x16;
			connection.Transport.Input.AdvanceTo(read.Buffer.Start);
			await (handshake ? https : http)(connection);
		}

		/// <summary>The request to the server behind, its answer back.</summary>
		static async Task Pass(HttpContext context, string server)
		{
			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(context.Request.Method), server + context.Request.Path + context.Request.QueryString);
			if (context.Request.ContentLength > 0 || context.Request.Headers.ContainsKey("Transfer-Encoding"))
				request.Content = new StreamContent(context.Request.Body);
			foreach (var header in context.Request.Headers.Where(h => !notPassed.Contains(h.Key, StringComparer.OrdinalIgnoreCase)))
				if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value.ToArray()) && request.Content != null)
					request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value.ToArray());
			HttpResponseMessage response;
			try
			{
				response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
			}
			catch (HttpRequestException e)
			{
				Console.WriteLine(context.Request.Path + ": " + server + " does not answer: " + e.Message);
				context.Response.StatusCode = 502;
				return;
			}
			using (response)
			{
				context.Response.StatusCode = (int)response.StatusCode;
				foreach (var header in response.Headers.Concat(response.Content.Headers).Where(h => !notPassed.Contains(h.Key, StringComparer.OrdinalIgnoreCase)))
					context.Response.Headers[header.Key] = header.Value.ToArray();
				await response.Content.CopyToAsync(context.Response.Body);
			}
		}

		/// <summary>The HTTPS certificate: the one kept in fileName, or a new self-signed one for 127.0.0.1 saved there (and its public part beside it, .crt).</summary>
		static X509Certificate2 Certificate(string fileName)
		{
			if (File.Exists(fileName))
				return X509CertificateLoader.LoadPkcs12FromFile(fileName, null);
			using (RSA key = RSA.Create(2048))
			{
				CertificateRequest request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
				names.AddIpAddress(IPAddress.Loopback);
				names.AddDnsName("localhost");
				names.AddDnsName("127.0.0.1");
				request.CertificateExtensions.Add(names.Build());
				// its own authority, so that a client can take it as a trusted root
				request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
				request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.KeyCertSign, false));
				request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
				using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(10)))
				{
					byte[] pfx = made.Export(X509ContentType.Pfx);
					File.WriteAllBytes(fileName, pfx);
					File.WriteAllText(Path.ChangeExtension(fileName, ".crt"), made.ExportCertificatePem());
					return X509CertificateLoader.LoadPkcs12(pfx, null);
				}
			}
		}
	}
}
