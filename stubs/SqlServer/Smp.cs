// Stand-in for Microsoft SQL Server: MARS (multiple active result sets). When the client asks for MARS
// in its PRELOGIN, everything after it comes in SMP packets (Session Multiplexing Protocol): each SMP
// session is a TDS session of the same connection, with flow control by sequence numbers and windows.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SqlServerStandIn
{
	/// <summary>
	/// What the TDS sessions of one connection share: the login's session (its database, transaction,
	/// temporary tables), on which their requests run one at a time, and the negotiated packet size.
	/// </summary>
	sealed class ConnectionState
	{
		public Session Session;
		public int PacketSize = 4096;
	}

	/// <summary>The SMP packets of a connection: opens, feeds and closes its sessions.</summary>
	sealed class SmpConnection
	{
		public const byte Smid = 0x53, Syn = 0x01, Ack = 0x02, Fin = 0x04, Data = 0x08;
		const int HeaderLength = 16;

		readonly Server server;
		readonly Stream stream;
		readonly ConnectionState shared;
		readonly object sendLock = new object();
		readonly Dictionary<ushort, SmpChannel> channels = new Dictionary<ushort, SmpChannel>();
		readonly List<Thread> threads = new List<Thread>();

		public SmpConnection(Server server, Stream stream, ConnectionState shared)
		{
			this.server = server;
			this.stream = stream;
			this.shared = shared;
		}

		/// <summary>Reads the client's SMP packets until the connection ends, then waits for its sessions to stop.</summary>
		public void Run()
		{
			byte[] header = new byte[HeaderLength];
			try
			{
				while (TdsMessage.ReadFully(stream, header, HeaderLength) && header[0] == Smid)
				{
					byte flags = header[1];
					ushort id = BitConverter.ToUInt16(header, 2);
					uint length = BitConverter.ToUInt32(header, 4);
					uint sequence = BitConverter.ToUInt32(header, 8);
					uint window = BitConverter.ToUInt32(header, 12);
					if (length < HeaderLength || (flags != Data && length != HeaderLength))
						break;
					byte[] payload = new byte[length - HeaderLength];
					if (!TdsMessage.ReadFully(stream, payload, payload.Length))
						break;
					if (server.Trace)
						Console.WriteLine("SMP session " + id + ": flags " + flags + ", sequence " + sequence + ", window " + window + ", " + payload.Length + " bytes");
					SmpChannel channel;
					channels.TryGetValue(id, out channel);
					if (flags == Fin)
					{
						if (channel != null)
						{
							channel.End();
							channels.Remove(id);
						}
						continue;
					}
					if (flags != Syn && flags != Ack && flags != Data)
						break;
					if (channel == null)
					{
						channel = new SmpChannel(this, id);
						channels.Add(id, channel);
						Thread thread = new Thread(() => new TdsSession(server, shared, channel).Run()) { IsBackground = true };
						threads.Add(thread);
						thread.Start();
					}
					channel.PeerWindow(window);
					if (flags == Data)
						channel.Received(sequence, payload);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			foreach (SmpChannel channel in channels.Values)
				channel.End();
			foreach (Thread thread in threads)
				thread.Join();
		}

		/// <summary>Sends one SMP packet; the sequence number and window are taken while no other packet is sent.</summary>
		public void Send(SmpChannel channel, byte flags, byte[] data, int offset, int count)
		{
			byte[] packet = new byte[HeaderLength + count];
			lock (sendLock)
			{
				uint sequence, window;
				channel.Header(flags, out sequence, out window);
				packet[0] = Smid;
				packet[1] = flags;
				BitConverter.GetBytes(channel.Id).CopyTo(packet, 2);
				BitConverter.GetBytes((uint)packet.Length).CopyTo(packet, 4);
				BitConverter.GetBytes(sequence).CopyTo(packet, 8);
				BitConverter.GetBytes(window).CopyTo(packet, 12);
				Array.Copy(data, offset, packet, HeaderLength, count);
				stream.Write(packet, 0, packet.Length);
				stream.Flush();
			}
		}
	}

	/// <summary>
	/// One SMP session as a stream of TDS packets: reads what the client's DATA packets carry, and writes each
	/// TDS packet as one DATA packet once the client's window lets it.
	/// </summary>
	sealed class SmpChannel : Stream
	{
		/// <summary>How many DATA packets beyond the last one received the client may send.</summary>
		const uint ReceiveWindow = 16;

		readonly SmpConnection connection;
		public readonly ushort Id;
		readonly BlockingCollection<byte[]> input = new BlockingCollection<byte[]>();
		byte[] current;
		int position;

		readonly object sync = new object();
		/// <summary>The sequence number of the last DATA packet sent, and the highest the client accepts.</summary>
		uint sent, peerWindow = 4;
		/// <summary>The sequence number of the last DATA packet received, and the highest accepted as last told the client.</summary>
		uint received, window = 4;
		bool ended;

		public SmpChannel(SmpConnection connection, ushort id)
		{
			this.connection = connection;
			Id = id;
		}

		/// <summary>The client's window, from any packet it sends.</summary>
		public void PeerWindow(uint value)
		{
			lock (sync)
			{
				if ((int)(value - peerWindow) > 0)
					peerWindow = value;
				Monitor.PulseAll(sync);
			}
		}

		/// <summary>A DATA packet from the client; its window is widened (with an ACK) when the client has used it up.</summary>
		public void Received(uint sequence, byte[] payload)
		{
			input.Add(payload);
			bool acknowledge;
			lock (sync)
			{
				received = sequence;
				acknowledge = (int)(window - received) <= 1;
			}
			if (acknowledge)
				connection.Send(this, SmpConnection.Ack, payload, 0, 0);
		}

		/// <summary>The sequence number and window of a packet about to be sent (called while sending is locked).</summary>
		public void Header(byte flags, out uint sequence, out uint windowSent)
		{
			lock (sync)
			{
				if (flags == SmpConnection.Data)
					sent++;
				if ((int)(received + ReceiveWindow - window) > 0)
					window = received + ReceiveWindow;
				sequence = sent;
				windowSent = window;
			}
		}

		/// <summary>The client has closed the session or the connection: reading ends, sending fails.</summary>
		public void End()
		{
			input.CompleteAdding();
			lock (sync)
			{
				ended = true;
				Monitor.PulseAll(sync);
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			while (current == null || position == current.Length)
			{
				if (!input.TryTake(out current, Timeout.Infinite))
					return 0;
				position = 0;
			}
			int n = Math.Min(count, current.Length - position);
			Array.Copy(current, position, buffer, offset, n);
			position += n;
			return n;
		}

		/// <summary>Sends one TDS packet, waiting while the client's window is full.</summary>
		public override void Write(byte[] buffer, int offset, int count)
		{
			lock (sync)
			{
				while (!ended && (int)(sent + 1 - peerWindow) > 0)
					Monitor.Wait(sync);
				if (ended)
					throw new IOException("The client has closed the session.");
			}
			connection.Send(this, SmpConnection.Data, buffer, offset, count);
		}

		public override void Flush() { }
		public override bool CanRead { get { return true; } }
		public override bool CanWrite { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
	}
}
