// Stand-in for Microsoft SQL Server: reads what a TDS client sends (packets, and the typed values of
// RPC parameters).
using System;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>One client message: the payload of its packets joined, with the first packet's type and status.</summary>
	sealed class TdsMessage
	{
		public byte Type;
		public byte Status;
		public byte[] Data;

		public const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
		public bool ResetConnection { get { return (Status & 0x18) != 0; } }

		/// <summary>Reads a whole message; null when the client has closed the connection.</summary>
		public static TdsMessage Read(Stream stream)
		{
			TdsMessage message = null;
			MemoryStream data = new MemoryStream();
			byte[] header = new byte[8];
			while (true)
			{
				if (!ReadFully(stream, header, 8))
					return null;
				int length = (header[2] << 8) | header[3];
				byte[] payload = new byte[length - 8];
				if (!ReadFully(stream, payload, payload.Length))
					return null;
				if (message == null)
					message = new TdsMessage { Type = header[0], Status = header[1] };
				data.Write(payload, 0, payload.Length);
				if ((header[1] & 0x01) != 0)
					break;
			}
			message.Data = data.ToArray();
			return message;
		}

		public static bool ReadFully(Stream stream, byte[] buffer, int count)
		{
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0)
					return false;
				read += n;
			}
			return true;
		}
	}

	/// <summary>A parameter of an RPC request.</summary>
	sealed class RpcParameter
	{
		public string Name;
		public bool IsOutput;
		public bool IsDefault;
		public SqlType Type;
		public object Value;
	}

	sealed class TdsReader
	{
		readonly byte[] data;
		public int Position;

		public TdsReader(byte[] data, int position = 0)
		{
			this.data = data;
			Position = position;
		}

		public bool AtEnd { get { return Position >= data.Length; } }
		public byte Peek() { return data[Position]; }
		public byte Byte() { return data[Position++]; }
		public ushort UShort() { ushort v = BitConverter.ToUInt16(data, Position); Position += 2; return v; }
		public int Int() { int v = BitConverter.ToInt32(data, Position); Position += 4; return v; }
		public uint UInt() { uint v = BitConverter.ToUInt32(data, Position); Position += 4; return v; }
		public long Long() { long v = BitConverter.ToInt64(data, Position); Position += 8; return v; }
		public byte[] Bytes(int n) { byte[] b = new byte[n]; Array.Copy(data, Position, b, 0, n); Position += n; return b; }
		public string Unicode(int chars) { string s = Encoding.Unicode.GetString(data, Position, chars * 2); Position += chars * 2; return s; }
		public string BVarChar() { return Unicode(Byte()); }
		public string UsVarChar() { return Unicode(UShort()); }

		/// <summary>Skips the ALL_HEADERS block at the start of a batch, RPC or transaction request.</summary>
		public void SkipAllHeaders()
		{
			int total = BitConverter.ToInt32(data, Position);
			Position += total;
		}

		/// <summary>Reads one RPC parameter (name, status, TYPE_INFO, value).</summary>
		public RpcParameter Parameter()
		{
			RpcParameter p = new RpcParameter();
			p.Name = BVarChar();
			byte status = Byte();
			p.IsOutput = (status & 0x01) != 0;
			p.IsDefault = (status & 0x02) != 0;
			byte type = Byte();
			switch (type)
			{
				case 0x30: p.Type = new SqlType(SqlKind.TinyInt); p.Value = (long)Byte(); break;
				case 0x32: p.Type = SqlType.Bit; p.Value = Byte() != 0; break;
				case 0x34: p.Type = SqlType.SmallInt; p.Value = (long)(short)UShort(); break;
				case 0x38: p.Type = SqlType.Int; p.Value = (long)Int(); break;
				case 0x7F: p.Type = SqlType.BigInt; p.Value = Long(); break;
				case 0x3B: p.Type = new SqlType(SqlKind.Real); p.Value = (double)BitConverter.ToSingle(Bytes(4), 0); break;
				case 0x3E: p.Type = SqlType.Float; p.Value = BitConverter.ToDouble(Bytes(8), 0); break;
				case 0x3C: p.Type = SqlType.Money; p.Value = Money8(); break;
				case 0x7A: p.Type = new SqlType(SqlKind.SmallMoney); p.Value = Int() / 10000m; break;
				case 0x3D: p.Type = SqlType.DateTime; p.Value = DateTime8(); break;
				case 0x3A: p.Type = new SqlType(SqlKind.SmallDateTime); p.Value = DateTime4(); break;
				case 0x26: // INTN
				{
					byte size = Byte();
					p.Type = size == 1 ? new SqlType(SqlKind.TinyInt) : size == 2 ? SqlType.SmallInt : size == 4 ? SqlType.Int : SqlType.BigInt;
					byte len = Byte();
					p.Value = len == 0 ? null : len == 1 ? (object)(long)Byte() : len == 2 ? (long)(short)UShort() : len == 4 ? (long)Int() : (object)Long();
					break;
				}
				case 0x68: // BITN
				{
					Byte();
					p.Type = SqlType.Bit;
					byte len = Byte();
					p.Value = len == 0 ? null : (object)(Byte() != 0);
					break;
				}
				case 0x6D: // FLTN
				{
					byte size = Byte();
					p.Type = size == 4 ? new SqlType(SqlKind.Real) : SqlType.Float;
					byte len = Byte();
					p.Value = len == 0 ? null : len == 4 ? (object)(double)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
					break;
				}
				case 0x6E: // MONEYN
				{
					byte size = Byte();
					p.Type = size == 4 ? new SqlType(SqlKind.SmallMoney) : SqlType.Money;
					byte len = Byte();
					p.Value = len == 0 ? null : len == 4 ? (object)(Int() / 10000m) : Money8();
					break;
				}
				case 0x6F: // DATETIMN
				{
					byte size = Byte();
					p.Type = size == 4 ? new SqlType(SqlKind.SmallDateTime) : SqlType.DateTime;
					byte len = Byte();
					p.Value = len == 0 ? null : len == 4 ? (object)DateTime4() : DateTime8();
					break;
				}
				case 0x24: // GUID
				{
					Byte();
					p.Type = SqlType.Guid;
					byte len = Byte();
					p.Value = len == 0 ? null : (object)new Guid(Bytes(16));
					break;
				}
				case 0x6A: case 0x6C: // DECIMALN, NUMERICN
				{
					Byte();
					byte precision = Byte();
					byte scale = Byte();
					p.Type = new SqlType(SqlKind.Decimal, 0, precision, scale);
					byte len = Byte();
					if (len == 0)
						p.Value = null;
					else
					{
						bool positive = Byte() == 1;
						byte[] magnitude = Bytes(len - 1);
						p.Value = SqlType.DecimalFrom(new BigInteger(magnitude, true, false), positive, scale);
					}
					break;
				}
				case 0x28: // DATEN
				{
					p.Type = new SqlType(SqlKind.Date);
					byte len = Byte();
					p.Value = len == 0 ? null : (object)Date3();
					break;
				}
				case 0x29: case 0x2A: case 0x2B: // TIMEN, DATETIME2N, DATETIMEOFFSETN
				{
					byte scale = Byte();
					// TIME comes back here as a varchar(16) string, and DATETIME2 and
					// DATETIMEOFFSET both come back as the datetime type, with the offset minutes
					// added to the value. SQL Server keeps time, datetime2 and datetimeoffset as
					// their own types, with their full precision and the offset kept apart.
					p.Type = type == 0x29 ? new SqlType(SqlKind.VarChar, 16) : SqlType.DateTime;
					byte len = Byte();
					if (len == 0)
						p.Value = null;
					else
					{
						int timeLength = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
						byte[] t = Bytes(timeLength);
						long units = 0;
						for (int i = timeLength - 1; i >= 0; i--) units = (units << 8) | t[i];
						long ticks = units;
						for (int i = scale; i < 7; i++) ticks *= 10;
						TimeSpan time = new TimeSpan(ticks);
						if (type == 0x29)
							p.Value = time.ToString("c");
						else
						{
							DateTime d = Date3().Add(time);
							if (type == 0x2B)
								d = d.AddMinutes((short)UShort());
							p.Value = d;
						}
					}
					break;
				}
				case 0xA7: case 0xAF: case 0xE7: case 0xEF: // BIGVARCHAR, BIGCHAR, NVARCHAR, NCHAR
				{
					ushort max = UShort();
					byte[] collation = Bytes(5);
					bool unicode = type == 0xE7 || type == 0xEF;
					SqlKind kind = type == 0xA7 ? SqlKind.VarChar : type == 0xAF ? SqlKind.Char : type == 0xE7 ? SqlKind.NVarChar : SqlKind.NChar;
					p.Type = new SqlType(kind, max == 0xFFFF ? -1 : unicode ? max / 2 : max);
					byte[] raw = max == 0xFFFF ? Plp() : ShortData();
					p.Value = raw == null ? null : unicode ? Encoding.Unicode.GetString(raw) : CodePage(collation).GetString(raw);
					break;
				}
				case 0xA5: case 0xAD: // BIGVARBINARY, BIGBINARY
				{
					ushort max = UShort();
					p.Type = new SqlType(type == 0xA5 ? SqlKind.VarBinary : SqlKind.Binary, max == 0xFFFF ? -1 : max);
					p.Value = max == 0xFFFF ? Plp() : ShortData();
					break;
				}
				case 0x23: case 0x63: case 0x22: // TEXT, NTEXT, IMAGE
				{
					Int();
					byte[] collation = type == 0x22 ? null : Bytes(5);
					p.Type = new SqlType(type == 0x23 ? SqlKind.Text : type == 0x63 ? SqlKind.NText : SqlKind.Image, -1);
					int len = Int();
					byte[] raw = len < 0 ? null : Bytes(len);
					p.Value = raw == null ? null : type == 0x22 ? raw : type == 0x63 ? (object)Encoding.Unicode.GetString(raw) : CodePage(collation).GetString(raw);
					break;
				}
				case 0xF1: // XML
				{
					byte schemaPresent = Byte();
					if (schemaPresent != 0)
					{
						BVarChar();
						BVarChar();
						UsVarChar();
					}
					p.Type = new SqlType(SqlKind.Xml, -1);
					byte[] raw = Plp();
					p.Value = raw == null ? null : Encoding.Unicode.GetString(raw);
					break;
				}
				default:
					// Types with no case above fail here, among them sql_variant, user-defined
					// types and table-valued parameters, all of which SQL Server accepts as RPC
					// parameters.
					throw SqlError.NotSupported("parameters of TDS type 0x" + type.ToString("X2"));
			}
			return p;
		}

		byte[] ShortData()
		{
			ushort len = UShort();
			return len == 0xFFFF ? null : Bytes(len);
		}

		byte[] Plp()
		{
			ulong total = (ulong)Long();
			if (total == ulong.MaxValue)
				return null;
			MemoryStream ms = new MemoryStream();
			while (true)
			{
				uint chunk = UInt();
				if (chunk == 0)
					break;
				ms.Write(data, Position, (int)chunk);
				Position += (int)chunk;
			}
			return ms.ToArray();
		}

		decimal Money8()
		{
			long high = Int();
			long low = UInt();
			return ((high << 32) | low) / 10000m;
		}

		DateTime DateTime8()
		{
			int days = Int();
			uint ticks = UInt();
			return SqlType.BaseDate.AddDays(days).AddTicks((long)Math.Round(ticks * (double)TimeSpan.TicksPerSecond / 300.0));
		}

		DateTime DateTime4()
		{
			ushort days = UShort();
			ushort minutes = UShort();
			return SqlType.BaseDate.AddDays(days).AddMinutes(minutes);
		}

		DateTime Date3()
		{
			int days = Byte() | (Byte() << 8) | (Byte() << 16);
			return new DateTime(1, 1, 1).AddDays(days);
		}

		static Encoding CodePage(byte[] collation)
		{
			int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
			int codePage;
			// Only the primary language of a few LCIDs is mapped, and every other one falls back
			// to code page 1252; the sort ID is never read. SQL Server takes the code page from
			// the full collation, so non-Unicode text under other collations is decoded
			// differently here.
			switch (lcid & 0xFFFF)
			{
				case 0x0405: case 0x0415: case 0x040E: case 0x041B: case 0x0424: case 0x041A: case 0x0418: codePage = 1250; break;
				case 0x0419: case 0x0422: case 0x0402: codePage = 1251; break;
				case 0x0408: codePage = 1253; break;
				case 0x041F: codePage = 1254; break;
				default: codePage = 1252; break;
			}
			return Encoding.GetEncoding(codePage);
		}
	}
}
