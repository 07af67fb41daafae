// Stand-in for Microsoft SQL Server: writes the server side of the TDS protocol (token stream of
// a tabular-result message, split into packets of the negotiated size).
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>A result column: its name and the type its values are sent as.</summary>
	sealed class ResultColumn
	{
		public string Name;
		public SqlType Type;
		public bool Identity;

		public ResultColumn(string name, SqlType type)
		{
			Name = name;
			Type = type;
		}
	}

	sealed class TdsWriter
	{
		public const byte TokenColMetadata = 0x81, TokenRow = 0xD1, TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF,
			TokenError = 0xAA, TokenInfo = 0xAB, TokenEnvChange = 0xE3, TokenLoginAck = 0xAD, TokenReturnStatus = 0x79, TokenReturnValue = 0xAC;
		public const ushort DoneFinal = 0x00, DoneMore = 0x01, DoneError = 0x02, DoneInXact = 0x04, DoneCount = 0x10, DoneAttention = 0x20;
		public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

		/// <summary>Collation sent with character data: Latin1_General, case-insensitive (code page 1252).</summary>
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

		readonly MemoryStream buffer = new MemoryStream();
		readonly Stream stream;
		public int PacketSize = 4096;
		public string ServerName = string.Empty;

		public TdsWriter(Stream stream)
		{
			this.stream = stream;
		}

		// ---- primitives ----------------------------------------------------------------------

		public void Byte(byte b) { buffer.WriteByte(b); }
		public void Bytes(byte[] b) { buffer.Write(b, 0, b.Length); }
		public void UShort(int v) { Byte((byte)v); Byte((byte)(v >> 8)); }
		public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
		public void UInt(uint v) { Bytes(BitConverter.GetBytes(v)); }
		public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }

		public void BVarChar(string s)
		{
			s = s ?? string.Empty;
			if (s.Length > 255) s = s.Substring(0, 255);
			Byte((byte)s.Length);
			Bytes(Encoding.Unicode.GetBytes(s));
		}

		public void UsVarChar(string s)
		{
			s = s ?? string.Empty;
			UShort(s.Length);
			Bytes(Encoding.Unicode.GetBytes(s));
		}

		static int BVarCharSize(string s) { return 1 + 2 * Math.Min(255, (s ?? string.Empty).Length); }

		/// <summary>Sends what is buffered as one message of packets of type 4 (tabular result).</summary>
		public void Flush()
		{
			byte[] data = buffer.ToArray();
			buffer.SetLength(0);
			int max = PacketSize - 8;
			int offset = 0;
			byte packetId = 1;
			do
			{
				int chunk = Math.Min(max, data.Length - offset);
				bool last = offset + chunk >= data.Length;
				byte[] packet = new byte[chunk + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(last ? 0x01 : 0x00);
				packet[2] = (byte)((chunk + 8) >> 8);
				packet[3] = (byte)(chunk + 8);
				// Header bytes 4 and 5 are never set, so every packet carries server process ID 0,
				// whereas SQL Server writes the session's own SPID there.
				packet[6] = packetId++;
				Array.Copy(data, offset, packet, 8, chunk);
				stream.Write(packet, 0, packet.Length);
				offset += chunk;
			}
			while (offset < data.Length);
			stream.Flush();
		}

		// ---- tokens --------------------------------------------------------------------------

		public void EnvChange(byte type, string newValue, string oldValue)
		{
			Byte(TokenEnvChange);
			UShort(1 + BVarCharSize(newValue) + BVarCharSize(oldValue));
			Byte(type);
			BVarChar(newValue);
			BVarChar(oldValue);
		}

		public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
		{
			Byte(TokenEnvChange);
			UShort(3 + newValue.Length + oldValue.Length);
			Byte(type);
			Byte((byte)newValue.Length);
			Bytes(newValue);
			Byte((byte)oldValue.Length);
			Bytes(oldValue);
		}

		public void Message(bool error, int number, byte state, byte severity, string text, string procedure, int line)
		{
			text = text ?? string.Empty;
			if (text.Length > 4000) text = text.Substring(0, 4000);
			Byte(error ? TokenError : TokenInfo);
			UShort(4 + 1 + 1 + 2 + 2 * text.Length + BVarCharSize(ServerName) + BVarCharSize(procedure) + 4);
			Int(number);
			Byte(state);
			Byte(severity);
			UsVarChar(text);
			BVarChar(ServerName);
			BVarChar(procedure);
			Int(line);
		}

		public void Error(SqlError e)
		{
			Message(true, e.Number, e.State, e.Class, e.Message, e.Procedure, e.Line);
		}

		public void LoginAck(string programName, byte major, byte minor, ushort build)
		{
			Byte(TokenLoginAck);
			UShort(1 + 4 + BVarCharSize(programName) + 4);
			Byte(1);
			Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			BVarChar(programName);
			Byte(major);
			Byte(minor);
			Byte((byte)(build >> 8));
			Byte((byte)build);
		}

		public void Done(byte token, ushort status, ushort command, long count)
		{
			Byte(token);
			UShort(status);
			UShort(command);
			Long(count);
		}

		public void ReturnStatus(int value)
		{
			Byte(TokenReturnStatus);
			Int(value);
		}

		public void ReturnValue(int ordinal, string name, SqlType type, object value)
		{
			type = WireType(type, value);
			value = value == null ? null : type.Convert(value);
			Byte(TokenReturnValue);
			UShort(ordinal);
			BVarChar(name);
			Byte(0x01);
			UInt(0);
			UShort(0x0009);
			TypeInfo(type);
			Value(type, value);
		}

		/// <summary>The type a column or value goes over the wire as (character data always as Unicode).</summary>
		public static SqlType WireType(SqlType type, object value)
		{
			if (type == null)
				return SqlType.OfValue(value) ?? SqlType.NVarChar;
			// varchar, char, text, ntext and xml all go out as nvarchar here, whereas SQL Server
			// sends non-Unicode types with their own type codes and code page, and text, ntext and
			// xml as their own types.
			if (type.IsString)
			{
				int length = type.Length;
				if (type.Kind == SqlKind.NText || type.Kind == SqlKind.Text || type.Kind == SqlKind.Xml || length <= 0 || length > 4000)
					length = -1;
				if (value is string && ((string)value).Length > length && length > 0)
					length = -1;
				return new SqlType(SqlKind.NVarChar, length);
			}
			if (type.IsBinary)
			{
				int length = type.Kind == SqlKind.Image || type.Length <= 0 || type.Length > 8000 ? -1 : type.Length;
				if (value is byte[] && ((byte[])value).Length > length && length > 0)
					length = -1;
				return new SqlType(SqlKind.VarBinary, length);
			}
			// date goes out as an 8-byte datetime here, whereas SQL Server sends it as its own
			// date type to clients of TDS 7.3 and later.
			if (type.Kind == SqlKind.Date)
				return SqlType.DateTime;
			if (type.Kind == SqlKind.SqlVariant)
				return SqlType.OfValue(value) ?? SqlType.NVarChar;
			return type;
		}

		public void ColMetadata(IList<ResultColumn> columns)
		{
			Byte(TokenColMetadata);
			UShort(columns.Count);
			foreach (ResultColumn c in columns)
			{
				UInt(0);
				// Apart from the identity bit, every column gets the same fixed flags here,
				// whereas SQL Server reports each column's own nullability and updatability.
				UShort(c.Identity ? 0x0019 : 0x0009);
				TypeInfo(c.Type);
				BVarChar(c.Name);
			}
		}

		public void Row(IList<ResultColumn> columns, object[] values)
		{
			Byte(TokenRow);
			for (int i = 0; i < columns.Count; i++)
				Value(columns[i].Type, values[i]);
		}

		void TypeInfo(SqlType t)
		{
			switch (t.Kind)
			{
				case SqlKind.Bit: Byte(0x68); Byte(1); break;
				case SqlKind.TinyInt: Byte(0x26); Byte(1); break;
				case SqlKind.SmallInt: Byte(0x26); Byte(2); break;
				case SqlKind.Int: Byte(0x26); Byte(4); break;
				case SqlKind.BigInt: Byte(0x26); Byte(8); break;
				case SqlKind.Real: Byte(0x6D); Byte(4); break;
				case SqlKind.Float: Byte(0x6D); Byte(8); break;
				case SqlKind.Money: Byte(0x6E); Byte(8); break;
				case SqlKind.SmallMoney: Byte(0x6E); Byte(4); break;
				case SqlKind.DateTime: case SqlKind.Date: Byte(0x6F); Byte(8); break;
				case SqlKind.SmallDateTime: Byte(0x6F); Byte(4); break;
				case SqlKind.UniqueIdentifier: Byte(0x24); Byte(16); break;
				case SqlKind.Decimal:
					Byte(0x6A);
					// The decimal length is always 17 here, whereas SQL Server sends 5, 9, 13 or
					// 17 depending on the precision.
					Byte(17);
					Byte(t.Precision == 0 ? (byte)38 : t.Precision);
					Byte(t.Scale);
					break;
				case SqlKind.NVarChar:
					Byte(0xE7);
					UShort(t.Length < 0 ? 0xFFFF : t.Length * 2);
					// Every character column is sent with this one collation, whereas SQL Server
					// sends the collation of the column or expression itself.
					Bytes(Collation);
					break;
				case SqlKind.VarBinary:
					Byte(0xA5);
					UShort(t.Length < 0 ? 0xFFFF : t.Length);
					break;
				default:
					throw new InvalidOperationException("no wire type for " + t);
			}
		}

		void Value(SqlType t, object v)
		{
			if (v is DBNull)
				v = null;
			switch (t.Kind)
			{
				case SqlKind.Bit:
					if (v == null) Byte(0); else { Byte(1); Byte((byte)((bool)v ? 1 : 0)); }
					break;
				case SqlKind.TinyInt:
					if (v == null) Byte(0); else { Byte(1); Byte((byte)(long)v); }
					break;
				case SqlKind.SmallInt:
					if (v == null) Byte(0); else { Byte(2); UShort((short)(long)v); }
					break;
				case SqlKind.Int:
					if (v == null) Byte(0); else { Byte(4); Int((int)(long)v); }
					break;
				case SqlKind.BigInt:
					if (v == null) Byte(0); else { Byte(8); Long((long)v); }
					break;
				case SqlKind.Real:
					if (v == null) Byte(0); else { Byte(4); Bytes(BitConverter.GetBytes((float)(double)v)); }
					break;
				case SqlKind.Float:
					if (v == null) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes((double)v)); }
					break;
				case SqlKind.Money:
					if (v == null) Byte(0);
					else
					{
						long m = (long)decimal.Round((decimal)v * 10000m);
						Byte(8);
						Int((int)(m >> 32));
						Int((int)m);
					}
					break;
				case SqlKind.SmallMoney:
					if (v == null) Byte(0); else { Byte(4); Int((int)decimal.Round((decimal)v * 10000m)); }
					break;
				case SqlKind.DateTime: case SqlKind.Date:
					if (v == null) Byte(0);
					else
					{
						DateTime d = (DateTime)v;
						Byte(8);
						Int((int)(d.Date - SqlType.BaseDate).TotalDays);
						UInt((uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
					}
					break;
				case SqlKind.SmallDateTime:
					if (v == null) Byte(0);
					else
					{
						DateTime d = (DateTime)v;
						Byte(4);
						UShort((int)(d.Date - SqlType.BaseDate).TotalDays);
						UShort((int)d.TimeOfDay.TotalMinutes);
					}
					break;
				case SqlKind.UniqueIdentifier:
					if (v == null) Byte(0); else { Byte(16); Bytes(((Guid)v).ToByteArray()); }
					break;
				case SqlKind.Decimal:
					if (v == null) Byte(0);
					else
					{
						decimal d = SqlType.SetScale((decimal)v, t.Scale);
						int scale;
						BigInteger mantissa = SqlType.Mantissa(d, out scale);
						// the wire value has the column's scale
						while (scale < t.Scale) { mantissa *= 10; scale++; }
						while (scale > t.Scale) { mantissa /= 10; scale--; }
						byte[] magnitude = new byte[16];
						byte[] raw = mantissa.ToByteArray(true, false);
						Array.Copy(raw, magnitude, Math.Min(16, raw.Length));
						Byte(17);
						Byte((byte)(d < 0 ? 0 : 1));
						Bytes(magnitude);
					}
					break;
				case SqlKind.NVarChar:
				{
					byte[] data = v == null ? null : Encoding.Unicode.GetBytes((string)v);
					if (t.Length < 0) Plp(data);
					else if (data == null) UShort(0xFFFF);
					else { UShort(data.Length); Bytes(data); }
					break;
				}
				case SqlKind.VarBinary:
				{
					byte[] data = (byte[])v;
					if (t.Length < 0) Plp(data);
					else if (data == null) UShort(0xFFFF);
					else { UShort(data.Length); Bytes(data); }
					break;
				}
			}
		}

		void Plp(byte[] data)
		{
			if (data == null)
			{
				Long(-1);
				return;
			}
			Long(data.Length);
			if (data.Length > 0)
			{
				UInt((uint)data.Length);
				Bytes(data);
			}
			UInt(0);
		}
	}
}
