// Stand-in for Google's reCAPTCHA service, version 1 API (the one the discussion module's GoogleRecaptcha tag and
// ValidateGoogleRecaptcha use), under http://127.0.0.1:<port>/recaptcha/api:
//   GET  challenge?k=<public key>   the widget's script: a new challenge (RecaptchaState.challenge) for the site
//   GET  noscript?k=<public key>    the same without script: a page naming the challenge
//   GET  image?c=<challenge>        the picture of the challenge; here its words as text (what a visitor reads)
//   POST verify                     form privatekey, remoteip, challenge, response: "true\nsuccess" when the
//                                   response is the challenge's words for that site, else "false\n<error code>"
// A challenge is answered once. Listens on 127.0.0.1 only.
//   dotnet Recaptcha.dll [--port N] [--public KEY] [--private KEY]   (the site's key pair, as in web.config)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

namespace Recaptcha
{
	static class Program
	{
		class Challenge
		{
			public string PublicKey;
			public string Words;
			public DateTime Issued;
		}

		static readonly string[] Words = { "apple", "river", "stone", "cloud", "garden", "window", "silver", "orange", "forest", "candle", "bridge", "meadow" };
		static readonly Dictionary<string, Challenge> challenges = new Dictionary<string, Challenge>();
		static readonly TimeSpan Lifetime = TimeSpan.FromMinutes(30);
		static string publicKey = "6LeShopPublicKey", privateKey = "6LeShopPrivateKey";

		static void Main(string[] args)
		{
			int port = 18096;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1], CultureInfo.InvariantCulture);
				if (args[i] == "--public") publicKey = args[i + 1];
				if (args[i] == "--private") privateKey = args[i + 1];
			}
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("reCAPTCHA stand-in listening on http://127.0.0.1:" + port + "/recaptcha/api/");
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		static void Handle(HttpListenerContext context)
		{
			try
			{
				string path = context.Request.Url.AbsolutePath.ToLowerInvariant().TrimEnd('/');
				var query = context.Request.QueryString;
				if (context.Request.HttpMethod == "GET" && path == "/recaptcha/api/challenge")
				{
					string challenge = Issue(query["k"]);
					Reply(context, 200, "text/javascript", challenge == null ? "var RecaptchaState = { is_incorrect : false, error_message : 'invalid-site-public-key' };"
						: "var RecaptchaState = { site : '" + query["k"] + "', challenge : '" + challenge + "', is_incorrect : false, timeout : 1800 };");
				}
				else if (context.Request.HttpMethod == "GET" && path == "/recaptcha/api/noscript")
				{
					string challenge = Issue(query["k"]);
					Reply(context, challenge == null ? 400 : 200, "text/html", challenge == null ? "invalid-site-public-key"
						: "<html><body><img src=\"image?c=" + challenge + "\" /><p>Copy this code: <code>" + challenge + "</code></p></body></html>");
				}
				else if (context.Request.HttpMethod == "GET" && path == "/recaptcha/api/image")
				{
					Challenge c;
					lock (challenges)
						challenges.TryGetValue(query["c"] ?? string.Empty, out c);
					Reply(context, c == null ? 404 : 200, "text/plain", c == null ? "expired" : c.Words);
				}
				else if (context.Request.HttpMethod == "POST" && path == "/recaptcha/api/verify")
				{
					string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
					Reply(context, 200, "text/plain", Verify(HttpUtility.ParseQueryString(body)));
				}
				else
					Reply(context, 404, "text/plain", "Not found");
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				try { Reply(context, 500, "text/plain", e.Message); } catch { }
			}
		}

		/// <summary>A new challenge for the site of the public key (null for an unknown key): two words to copy.</summary>
		static string Issue(string key)
		{
			if (key != publicKey)
				return null;
			string challenge = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
			Challenge c = new Challenge
			{
				PublicKey = key,
				Words = Words[RandomNumberGenerator.GetInt32(Words.Length)] + " " + Words[RandomNumberGenerator.GetInt32(Words.Length)],
				Issued = DateTime.UtcNow
			};
			lock (challenges)
				challenges[challenge] = c;
			return challenge;
		}

		static string Verify(System.Collections.Specialized.NameValueCollection form)
		{
			if (form["privatekey"] != privateKey)
				return "false\ninvalid-site-private-key";
			if (string.IsNullOrEmpty(form["remoteip"]))
				return "false\ninvalid-request-cookie";
			Challenge c;
			lock (challenges)
			{
				if (challenges.TryGetValue(form["challenge"] ?? string.Empty, out c))
					challenges.Remove(form["challenge"]);
			}
			if (c == null || DateTime.UtcNow - c.Issued > Lifetime)
				return "false\ninvalid-request-cookie";
			string response = string.Join(" ", (form["response"] ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries));
			return string.Equals(response, c.Words, StringComparison.OrdinalIgnoreCase) ? "true\nsuccess" : "false\nincorrect-captcha-sol";
		}

		static void Reply(HttpListenerContext context, int status, string contentType, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType + "; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
