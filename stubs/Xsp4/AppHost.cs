// Stand-in for xsp4: the side in the application's domain. HttpRuntime processes each request
// through a worker request that holds the request and collects the response.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Xsp4
{
	/// <summary>A request as the listener read it, handed to the application's domain.</summary>
	[Serializable]
	public class RequestData
	{
		public string Verb, Path, Query, Protocol, RemoteAddress, LocalAddress;
		public int RemotePort, LocalPort;
		public string[][] Headers;
		public byte[] Body;
	}

	/// <summary>The response the application gave.</summary>
	[Serializable]
	public class ResponseData
	{
		public int Status = 200;
		public string StatusDescription = "OK";
		public List<string[]> Headers = new List<string[]>();
		public byte[] Body;
	}

	/// <summary>Lives in the application's domain (made by ApplicationHost.CreateApplicationHost).</summary>
	public class AppHost : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public ResponseData Process(RequestData request)
		{
			WorkerRequest worker = new WorkerRequest(request);
			HttpRuntime.ProcessRequest(worker);
			worker.Ended.WaitOne();
			worker.Response.Body = worker.Output.ToArray();
			return worker.Response;
		}
	}

	/// <summary>One request: what HttpRuntime reads of it and what it writes back.</summary>
	class WorkerRequest : SimpleWorkerRequest
	{
		readonly RequestData request;
		public readonly ResponseData Response = new ResponseData();
		public readonly MemoryStream Output = new MemoryStream();
		public readonly ManualResetEvent Ended = new ManualResetEvent(false);

		public WorkerRequest(RequestData request)
			: base(request.Path.TrimStart('/'), request.Query, TextWriter.Null)
		{
			this.request = request;
		}

		public override string GetUriPath() { return request.Path; }
		public override string GetFilePath() { return request.Path; }
		/// <summary>
		/// PathInfo is always empty here, so a path such as /a.aspx/more is taken whole as the file
		/// path, where xsp4 splits off the trailing part as path info.
		/// </summary>
		public override string GetPathInfo() { return string.Empty; }
		public override string GetFilePathTranslated() { return MapPath(request.Path); }
		public override string GetHttpVerbName() { return request.Verb; }
		public override string GetHttpVersion() { return request.Protocol; }
		public override string GetRawUrl() { return request.Path + (request.Query.Length > 0 ? "?" + request.Query : string.Empty); }
		public override string GetRemoteAddress() { return request.RemoteAddress; }
		public override int GetRemotePort() { return request.RemotePort; }
		public override string GetLocalAddress() { return request.LocalAddress; }
		public override int GetLocalPort() { return request.LocalPort; }
		public override string GetServerName() { return request.LocalAddress; }

		string Header(string name)
		{
			foreach (string[] header in request.Headers)
				if (string.Equals(header[0], name, StringComparison.OrdinalIgnoreCase))
					return header[1];
			return null;
		}

		public override string GetKnownRequestHeader(int index) { return Header(GetKnownRequestHeaderName(index)); }
		public override string GetUnknownRequestHeader(string name) { return Header(name); }

		public override string[][] GetUnknownRequestHeaders()
		{
			List<string[]> unknown = new List<string[]>();
			foreach (string[] header in request.Headers)
				if (GetKnownRequestHeaderIndex(header[0]) < 0)
					unknown.Add(header);
			return unknown.ToArray();
		}

		public override byte[] GetPreloadedEntityBody() { return request.Body; }
		public override int GetPreloadedEntityBodyLength() { return request.Body.Length; }
		public override int GetTotalEntityBodyLength() { return request.Body.Length; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

		public override void SendStatus(int statusCode, string statusDescription)
		{
			Response.Status = statusCode;
			Response.StatusDescription = statusDescription;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			Response.Headers.Add(new string[] { GetKnownResponseHeaderName(index), value });
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			Response.Headers.Add(new string[] { name, value });
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			Output.Write(data, 0, length);
		}

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (FileStream file = File.OpenRead(filename))
			{
				file.Seek(offset, SeekOrigin.Begin);
				byte[] buffer = new byte[length < 0 ? file.Length - offset : length];
				int read = 0, n;
				while (read < buffer.Length && (n = file.Read(buffer, read, buffer.Length - read)) > 0)
					read += n;
				Output.Write(buffer, 0, read);
			}
		}

		/// <summary>
		/// Nothing is sent on a flush: the output collects in Output until EndOfRequest and goes
		/// back whole, where xsp4 sends flushed output to the client as it comes.
		/// </summary>
		public override void FlushResponse(bool finalFlush) { }

		public override void EndOfRequest()
		{
			Ended.Set();
		}
	}
}
