// Stand-in for Microsoft SQL Server: one client connection (or one MARS session of it), speaking TDS 7.4
// as SqlClient expects it: PRELOGIN (no encryption, MARS when asked for), LOGIN7 with a SQL login, SQL
// batches, RPC calls, transaction manager requests and attention; answers as token streams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
	/// <summary>Where a session's statements send what they produce.</summary>
	interface IResultSink
	{
		void ResultSet(List<ResultColumn> columns, List<object[]> rows);
		void Done(byte token, ushort status, ushort command, long count);
		void Info(int number, string message, string procedure, int line);
		void Error(SqlError error);
		void DatabaseChanged(string newName, string oldName);
		/// <summary>kind 8 = begin, 9 = commit, 10 = rollback.</summary>
		void TransactionChanged(byte kind, long descriptor);
		void ReturnStatus(int value);
		void ReturnValue(int ordinal, string name, SqlType type, object value);
	}

	sealed class TdsSession : IResultSink
	{
		readonly Server server;
		/// <summary>The connection; null for a MARS session, which the SMP connection ends.</summary>
		readonly TcpClient client;
		readonly Stream stream;
		readonly TdsWriter writer;
		readonly ConnectionState shared;
		Session session { get { return shared.Session; } }

		public TdsSession(Server server, TcpClient client)
		{
			this.server = server;
			this.client = client;
			stream = client.GetStream();
			shared = new ConnectionState();
			writer = new TdsWriter(stream) { ServerName = server.Settings.ServerName };
		}

		/// <summary>A MARS session of a connection: its TDS packets come and go in SMP packets.</summary>
		public TdsSession(Server server, ConnectionState shared, SmpChannel channel)
		{
			this.server = server;
			this.shared = shared;
			stream = channel;
			writer = new TdsWriter(stream) { ServerName = server.Settings.ServerName, PacketSize = shared.PacketSize };
		}

		readonly System.Collections.Concurrent.BlockingCollection<TdsMessage> incoming = new System.Collections.Concurrent.BlockingCollection<TdsMessage>();
		readonly object attentionLock = new object();
		bool busy, attention;

		/// <summary>
		/// Reads the client's messages on its own thread, so that an attention (cancel) arriving while a
		/// request runs stops it; everything else is handled in order by Run.
		/// </summary>
		void Receive()
		{
			try
			{
				while (true)
				{
					TdsMessage message = TdsMessage.Read(stream);
					if (message == null)
						break;
					if (server.Trace)
						Console.WriteLine("received message type " + message.Type + ", " + message.Data.Length + " bytes" + (busy ? " while busy" : string.Empty));
					if (message.Type == TdsMessage.Attention)
					{
						lock (attentionLock)
						{
							if (busy)
							{
								attention = true;
								if (session != null)
									session.Cancel();
								continue;
							}
						}
					}
					incoming.Add(message);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			// the client is gone: a request still running stops
			lock (attentionLock)
				if (busy && session != null)
					session.Cancel();
			incoming.CompleteAdding();
		}

		public void Run()
		{
			try
			{
				// PRELOGIN and LOGIN7 are answered before anything else is read: with MARS, SMP packets follow them
				if (client != null)
				{
					bool mars = false;
					while (session == null)
					{
						TdsMessage message = TdsMessage.Read(stream);
						if (message == null)
							return;
						if (message.Type == TdsMessage.PreLogin)
							mars = PreLogin(message);
						else if (message.Type != TdsMessage.Login7)
						{
							incoming.Add(message);
							break;
						}
						else if (!Login(message))
							return;
					}
					if (mars && session != null && NextIsSmp())
					{
						new SmpConnection(server, stream, shared).Run();
						return;
					}
				}
				Thread receiver = new Thread(Receive) { IsBackground = true };
				receiver.Start();
				foreach (TdsMessage message in incoming.GetConsumingEnumerable())
				{
					switch (message.Type)
					{
						case TdsMessage.PreLogin:
							PreLogin(message);
							break;
						case TdsMessage.Login7:
							if (!Login(message))
								return;
							break;
						case TdsMessage.SqlBatch:
						case TdsMessage.Rpc:
						case TdsMessage.TransactionManager:
							if (session == null)
								return;
							Request(message);
							break;
						case TdsMessage.Attention:
							writer.Done(TdsWriter.TokenDone, TdsWriter.DoneAttention, 0, 0);
							writer.Flush();
							break;
						default:
							return;
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("session ended by an error: " + e);
			}
			finally
			{
				if (client != null)
				{
					if (session != null)
						session.Close();
					client.Close();
				}
			}
		}

		/// <summary>Whether the client goes on in SMP packets (after a PRELOGIN answered with MARS).</summary>
		bool NextIsSmp()
		{
			byte[] first = new byte[1];
			try
			{
				return client.Client.Receive(first, 0, 1, SocketFlags.Peek) == 1 && first[0] == SmpConnection.Smid;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		// ---- PRELOGIN: version, no encryption, MARS when the client asks for it ----------------

		/// <summary>Answers the PRELOGIN; true when MARS was asked for and agreed to.</summary>
		bool PreLogin(TdsMessage message)
		{
			// the client's options: token, offset and length each, up to 0xFF
			byte[] d = message.Data;
			bool mars = false;
			for (int i = 0; i + 4 < d.Length && d[i] != 0xFF; i += 5)
			{
				int at = (d[i + 1] << 8) | d[i + 2];
				if (d[i] == 0x04 && ((d[i + 3] << 8) | d[i + 4]) > 0 && at < d.Length)
					mars = d[at] == 0x01;
			}
			// The answer always reports the same fixed version and that encryption is not
			// supported. A real SQL Server reports its own version and can negotiate TLS for the
			// login or the whole connection.
			byte[] version = { 11, 0, 0x1B, 0x59, 0, 0 };
			byte[][] values = { version, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { (byte)(mars ? 0x01 : 0x00) } };
			byte[] tokens = { 0x00, 0x01, 0x02, 0x03, 0x04 };
			int offset = tokens.Length * 5 + 1;
			MemoryStream ms = new MemoryStream();
			for (int i = 0; i < tokens.Length; i++)
			{
				ms.WriteByte(tokens[i]);
				ms.WriteByte((byte)(offset >> 8));
				ms.WriteByte((byte)offset);
				ms.WriteByte((byte)(values[i].Length >> 8));
				ms.WriteByte((byte)values[i].Length);
				offset += values[i].Length;
			}
			ms.WriteByte(0xFF);
			foreach (byte[] v in values)
				ms.Write(v, 0, v.Length);
			writer.Bytes(ms.ToArray());
			writer.Flush();
			return mars;
		}

		// ---- LOGIN7 -------------------------------------------------------------------------

		bool Login(TdsMessage message)
		{
			byte[] d = message.Data;
			int packetSize = BitConverter.ToInt32(d, 8);
			Func<int, string> field = (int at) =>
			{
				int offset = BitConverter.ToUInt16(d, at);
				int length = BitConverter.ToUInt16(d, at + 2);
				return Encoding.Unicode.GetString(d, offset, length * 2);
			};
			string hostName = field(36);
			string userName = field(40);
			string appName = field(48);
			string database = field(68);
			int passwordOffset = BitConverter.ToUInt16(d, 44);
			int passwordLength = BitConverter.ToUInt16(d, 46) * 2;
			byte[] passwordBytes = new byte[passwordLength];
			for (int i = 0; i < passwordLength; i++)
			{
				byte b = (byte)(d[passwordOffset + i] ^ 0xA5);
				passwordBytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
			}
			string password = Encoding.Unicode.GetString(passwordBytes);

			// Only a SQL login whose password matches as plain text is accepted; the login's
			// integrated-security data is never read. SQL Server also accepts Windows (SSPI)
			// authentication and other login methods.
			Login login = server.FindLogin(userName);
			if (login == null || login.Password != password)
			{
				writer.Error(new SqlError(18456, 14, "Login failed for user '" + userName + "'."));
				writer.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
				writer.Flush();
				return false;
			}
			if (string.IsNullOrEmpty(database))
				database = string.IsNullOrEmpty(login.DefaultDatabase) ? "master" : login.DefaultDatabase;
			string file = server.FindDatabase(database);
			if (file == null)
			{
				writer.Error(new SqlError(4060, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed."));
				writer.Error(new SqlError(18456, 14, "Login failed for user '" + userName + "'."));
				writer.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
				writer.Flush();
				return false;
			}
			database = System.IO.Path.GetFileNameWithoutExtension(file);

			shared.Session = new Session(server, login.Name, hostName, appName, database);
			if (packetSize < 512 || packetSize > 32767)
				packetSize = 4096;
			shared.PacketSize = packetSize;

			writer.EnvChange(1, database, "master");
			writer.Message(false, 5701, 1, 0, "Changed database context to '" + database + "'.", string.Empty, 1);
			writer.EnvChangeBytes(7, TdsWriter.Collation, new byte[0]);
			writer.EnvChange(2, "us_english", string.Empty);
			writer.Message(false, 5703, 1, 0, "Changed language setting to us_english.", string.Empty, 1);
			writer.LoginAck("Microsoft SQL Server", 11, 0, 7001);
			writer.EnvChange(4, packetSize.ToString(), "4096");
			writer.Done(TdsWriter.TokenDone, TdsWriter.DoneFinal, 0, 0);
			writer.Flush();
			writer.PacketSize = packetSize;
			return true;
		}

		// ---- requests -----------------------------------------------------------------------

		void Request(TdsMessage message)
		{
			// the MARS sessions of a connection run their requests one at a time on its session; the
			// answers are sent after, each as far as its client reads it
			lock (shared)
			{
				Execute(message);
			}
			writer.Flush();
		}

		void Execute(TdsMessage message)
		{
			lock (attentionLock)
				busy = true;
			session.Cancelled = false;
			try
			{
				if (message.ResetConnection)
					session.Reset();
				TdsReader reader = new TdsReader(message.Data);
				reader.SkipAllHeaders();
				switch (message.Type)
				{
					case TdsMessage.SqlBatch:
						session.ExecuteBatch(reader.Unicode((message.Data.Length - reader.Position) / 2), this);
						break;
					case TdsMessage.Rpc:
						while (!reader.AtEnd)
						{
							ushort nameLength = reader.UShort();
							string name;
							if (nameLength == 0xFFFF)
							{
								ushort id = reader.UShort();
								// Only procedure id 10 (sp_executesql) is accepted. SQL Server
								// also runs the other well-known ids sent by number, such as
								// sp_prepare, sp_execute and sp_cursoropen.
								if (id != 10)
									throw SqlError.NotSupported("RPC procedure id " + id + " (only sp_executesql)");
								name = "sp_executesql";
							}
							else
								name = reader.Unicode(nameLength);
							reader.UShort();
							List<RpcParameter> parameters = new List<RpcParameter>();
							while (!reader.AtEnd && reader.Peek() != 0xFF && reader.Peek() != 0x80)
								parameters.Add(reader.Parameter());
							bool more = !reader.AtEnd;
							session.ExecuteRpc(name, parameters, this, more);
							if (more)
								reader.Byte();
						}
						break;
					case TdsMessage.TransactionManager:
						TransactionManager(reader);
						break;
				}
			}
			catch (SqlError e)
			{
				if (!e.Reported)
					Error(e);
				writer.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
			}
			catch (Exception e) when (!(e is IOException))
			{
				Console.Error.WriteLine(e);
				Error(new SqlError(50000, 16, "SQL Server stand-in: " + e.Message));
				writer.Done(TdsWriter.TokenDone, TdsWriter.DoneError, 0, 0);
			}
			lock (attentionLock)
			{
				busy = false;
				// a cancelled request ends with the acknowledgement of the attention
				if (attention)
				{
					attention = false;
					writer.Done(TdsWriter.TokenDone, TdsWriter.DoneAttention, 0, 0);
				}
			}
		}

		void TransactionManager(TdsReader reader)
		{
			ushort request = reader.UShort();
			switch (request)
			{
				case 5: // begin
					// The isolation level byte is read and ignored, and so is any transaction name
					// after it; SQL Server applies both when it begins the transaction.
					reader.Byte();
					session.BeginTransaction(this);
					break;
				case 7: // commit
					// Any transaction name, flags or chained begin in the commit request are left
					// unread, unlike SQL Server, which honours them.
					session.CommitTransaction(this);
					break;
				case 8: // rollback
				{
					string name = reader.AtEnd ? string.Empty : reader.BVarChar();
					session.RollbackTransaction(name, this);
					break;
				}
				case 9: // save
					session.SaveTransaction(reader.BVarChar(), this);
					break;
				default:
					// Every other request fails here, including getting the DTC address and
					// propagating or promoting a distributed transaction, all of which SQL Server
					// answers.
					throw SqlError.NotSupported("transaction manager request " + request);
			}
			writer.Done(TdsWriter.TokenDone, TdsWriter.DoneFinal, 0, 0);
		}

		// ---- IResultSink ----------------------------------------------------------------------

		public void ResultSet(List<ResultColumn> columns, List<object[]> rows)
		{
			// the types as sent, and every value converted to them, before anything is written
			List<ResultColumn> wire = new List<ResultColumn>();
			for (int i = 0; i < columns.Count; i++)
			{
				SqlType type = columns[i].Type;
				int longest = 0;
				foreach (object[] row in rows)
				{
					object v = row[i];
					if (v is string) longest = Math.Max(longest, ((string)v).Length);
					else if (v is byte[]) longest = Math.Max(longest, ((byte[])v).Length);
				}
				SqlType sent = TdsWriter.WireType(type, null);
				if ((sent.Kind == SqlKind.NVarChar && sent.Length > 0 && longest > sent.Length) || (sent.Kind == SqlKind.VarBinary && sent.Length > 0 && longest > sent.Length))
					sent = new SqlType(sent.Kind, -1);
				wire.Add(new ResultColumn(columns[i].Name, sent) { Identity = columns[i].Identity });
			}
			List<object[]> values = new List<object[]>(rows.Count);
			foreach (object[] row in rows)
			{
				object[] converted = new object[wire.Count];
				for (int i = 0; i < wire.Count; i++)
					converted[i] = row[i] == null || row[i] is DBNull ? null : wire[i].Type.Convert(row[i]);
				values.Add(converted);
			}
			writer.ColMetadata(wire);
			foreach (object[] row in values)
				writer.Row(wire, row);
		}

		public void Done(byte token, ushort status, ushort command, long count)
		{
			writer.Done(token, status, command, count);
		}

		public void Info(int number, string message, string procedure, int line)
		{
			writer.Message(false, number, 1, 0, message, procedure, line);
		}

		public void Error(SqlError error)
		{
			writer.Error(error);
			error.Reported = true;
		}

		public void DatabaseChanged(string newName, string oldName)
		{
			writer.EnvChange(1, newName, oldName);
			Info(5701, "Changed database context to '" + newName + "'.", string.Empty, 1);
		}

		public void TransactionChanged(byte kind, long descriptor)
		{
			byte[] id = BitConverter.GetBytes(descriptor);
			if (kind == 8)
				writer.EnvChangeBytes(kind, id, new byte[0]);
			else
				writer.EnvChangeBytes(kind, new byte[0], id);
		}

		public void ReturnStatus(int value)
		{
			writer.ReturnStatus(value);
		}

		public void ReturnValue(int ordinal, string name, SqlType type, object value)
		{
			writer.ReturnValue(ordinal, name, type, value);
		}
	}
}
