using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace InShop.Tests.Foundation
{
	/// <summary>
	/// Runs inside an ASP.NET application domain holding Scripts/captcha2.ashx, as the shop's site
	/// does; forms authentication (the challenge cipher) needs that host.
	/// </summary>
	public class CaptchaSite : MarshalByRefObject
	{
		class Request : SimpleWorkerRequest
		{
			public readonly MemoryStream Body = new MemoryStream();
			public string ContentType;
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			readonly string path;
			public Request(string path, string query) : base(path.TrimStart('/'), query, TextWriter.Null) { this.path = path; }
			// The base class would read "Scripts" as the page and the rest as path info.
			public override string GetUriPath() { return path; }
			public override string GetFilePath() { return path; }
			public override string GetPathInfo() { return ""; }
			public override void SendKnownResponseHeader(int index, string value) { if (index == HeaderContentType) ContentType = value; }
			public override void SendResponseFromMemory(byte[] data, int length) { Body.Write(data, 0, length); }
			public override void EndOfRequest() { Done.Set(); }
		}

		public string MakeChallenge(out string code)
		{
			HttpContext.Current = new HttpContext(new SimpleWorkerRequest("default.aspx", "", TextWriter.Null));
			try
			{
				EVBENIAAntiBot bot = new EVBENIAAntiBot();
				code = bot.GetRandomText(5);
				return bot.Encrypt(code);
			}
			finally { HttpContext.Current = null; }
		}

		public string Decrypt(string challenge) { return new EVBENIAAntiBot().Decrypt(challenge); }

		public byte[] Get(string page, string query, out string contentType)
		{
			Request r = new Request(page, query);
			HttpRuntime.ProcessRequest(r);
			r.Done.WaitOne(30000);
			contentType = r.ContentType;
			return r.Body.ToArray();
		}

		public override object InitializeLifetimeService() { return null; }
	}

	public class CaptchaTests : IDisposable
	{
		// out/tests/Foundation.Tests/ lies in the build folder; the sources are found from this file's path.
		static readonly string TreeRoot = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourcePath()), "..", ".."));
		static string SourcePath([System.Runtime.CompilerServices.CallerFilePath] string path = "") { return path; }

		readonly string siteDir;
		readonly CaptchaSite site;

		public CaptchaTests()
		{
			siteDir = Path.Combine(Path.GetTempPath(), "captcha-site-" + Guid.NewGuid().ToString("N"));
			string bin = Path.Combine(siteDir, "bin");
			Directory.CreateDirectory(bin);
			foreach (Type t in new[] { typeof(CaptchaSite), typeof(EVBENIAAntiBot) })
				File.Copy(t.Assembly.Location, Path.Combine(bin, Path.GetFileName(t.Assembly.Location)));
			// The handlers' .ashx files as the shop's site holds them under Scripts/.
			string scripts = Path.Combine(siteDir, "Scripts");
			Directory.CreateDirectory(scripts);
			foreach (string ashx in Directory.GetFiles(Path.Combine(TreeRoot, "CaptchaGenerator", "Scripts"), "*.ashx"))
				File.Copy(ashx, Path.Combine(scripts, Path.GetFileName(ashx)));
			site = (CaptchaSite)ApplicationHost.CreateApplicationHost(typeof(CaptchaSite), "/", siteDir);
		}

		public void Dispose()
		{
			try { Directory.Delete(siteDir, true); } catch (IOException) { }
		}

		[Fact]
		public void ChallengeRoundTripsAndTheHandlerDrawsIt()
		{
			// The poll module makes the code and sends only its encrypted form to the page.
			string code;
			string challenge = site.MakeChallenge(out code);
			Assert.DoesNotContain(code, challenge);
			Assert.Equal(code, site.Decrypt(challenge));

			// The image URL carries the challenge to the captcha2 handler, which draws the code.
			string contentType;
			byte[] jpeg = site.Get("/Scripts/captcha2.ashx", "challenge=" + HttpUtility.UrlEncode(challenge), out contentType);
			Assert.Equal("image/jpeg", contentType);
			using (Bitmap image = new Bitmap(new MemoryStream(jpeg)))
			{
				Assert.Equal(135, image.Width);
				Assert.Equal(35, image.Height);
			}
		}

		[Fact]
		public void ForgedChallengeIsRefused()
		{
			string code;
			string challenge = site.MakeChallenge(out code);

			Assert.Null(site.Decrypt(challenge.Substring(0, challenge.Length - 8) + "AAAAAAAA"));
			Assert.Null(site.Decrypt("not a challenge"));
		}

		[Fact]
		public void RandomTextKeepsTheCaseAndRepeatRules()
		{
			EVBENIAAntiBot bot = new EVBENIAAntiBot();
			bot.OnlyUpperCase = true;
			for (int n = 0; n < 50; n++)
			{
				string text = bot.GetRandomText(12);
				Assert.Equal(12, text.Length);
				Assert.Equal(text.ToUpper(), text);
				foreach (char c in text)
					Assert.True(text.Split(c).Length - 1 <= 2, text);
			}
		}
	}
}
