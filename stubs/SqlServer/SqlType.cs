// Stand-in for Microsoft SQL Server: T-SQL data types, how their values are kept in SQLite and the
// conversions between them (CAST/CONVERT, assignment to a typed variable or column).
using System;
using System.Globalization;
using System.Numerics;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
	enum SqlKind
	{
		Bit, TinyInt, SmallInt, Int, BigInt, Real, Float, Decimal, Money, SmallMoney,
		DateTime, SmallDateTime, Date, UniqueIdentifier,
		NVarChar, VarChar, NChar, Char, NText, Text, Xml,
		VarBinary, Binary, Image, Timestamp, SqlVariant
	}

	/// <summary>
	/// A T-SQL type with its length (-1 = max), precision and scale. In SQLite a column keeps the type
	/// as its declared type without parentheses (nvarchar_50, decimal_18_2), so the type comes back
	/// whole from a result column.
	/// </summary>
	sealed class SqlType
	{
		public readonly SqlKind Kind;
		public readonly int Length;
		public readonly byte Precision;
		public readonly byte Scale;

		public SqlType(SqlKind kind, int length = 0, byte precision = 0, byte scale = 0)
		{
			Kind = kind;
			Length = length;
			Precision = precision;
			Scale = scale;
		}

		public static readonly SqlType Int = new SqlType(SqlKind.Int);
		public static readonly SqlType BigInt = new SqlType(SqlKind.BigInt);
		public static readonly SqlType SmallInt = new SqlType(SqlKind.SmallInt);
		public static readonly SqlType Bit = new SqlType(SqlKind.Bit);
		public static readonly SqlType Float = new SqlType(SqlKind.Float);
		public static readonly SqlType Money = new SqlType(SqlKind.Money);
		public static readonly SqlType DateTime = new SqlType(SqlKind.DateTime);
		public static readonly SqlType Guid = new SqlType(SqlKind.UniqueIdentifier);
		public static readonly SqlType NVarChar = new SqlType(SqlKind.NVarChar, 4000);
		public static readonly SqlType NVarCharMax = new SqlType(SqlKind.NVarChar, -1);
		public static readonly SqlType VarChar = new SqlType(SqlKind.VarChar, 8000);
		public static readonly SqlType SysName = new SqlType(SqlKind.NVarChar, 128);
		public static readonly SqlType VarBinaryMax = new SqlType(SqlKind.VarBinary, -1);
		public static readonly SqlType Identity = new SqlType(SqlKind.Decimal, 0, 38, 0);

		public bool IsString { get { return Kind == SqlKind.NVarChar || Kind == SqlKind.VarChar || Kind == SqlKind.NChar || Kind == SqlKind.Char || Kind == SqlKind.NText || Kind == SqlKind.Text || Kind == SqlKind.Xml; } }
		public bool IsUnicode { get { return Kind == SqlKind.NVarChar || Kind == SqlKind.NChar || Kind == SqlKind.NText || Kind == SqlKind.Xml; } }
		public bool IsBinary { get { return Kind == SqlKind.VarBinary || Kind == SqlKind.Binary || Kind == SqlKind.Image || Kind == SqlKind.Timestamp; } }
		public bool IsInteger { get { return Kind == SqlKind.TinyInt || Kind == SqlKind.SmallInt || Kind == SqlKind.Int || Kind == SqlKind.BigInt || Kind == SqlKind.Bit; } }
		public bool IsDecimal { get { return Kind == SqlKind.Decimal || Kind == SqlKind.Money || Kind == SqlKind.SmallMoney; } }
		public bool IsNumeric { get { return IsInteger || IsDecimal || Kind == SqlKind.Real || Kind == SqlKind.Float; } }
		public bool IsDate { get { return Kind == SqlKind.DateTime || Kind == SqlKind.SmallDateTime || Kind == SqlKind.Date; } }

		/// <summary>Rank for the result type of an expression of two types (higher wins), as T-SQL's type precedence.</summary>
		public int Precedence
		{
			get
			{
				switch (Kind)
				{
					case SqlKind.DateTime: case SqlKind.SmallDateTime: case SqlKind.Date: return 20;
					case SqlKind.Float: return 19;
					case SqlKind.Real: return 18;
					case SqlKind.Decimal: return 17;
					case SqlKind.Money: return 16;
					case SqlKind.SmallMoney: return 15;
					case SqlKind.BigInt: return 14;
					case SqlKind.Int: return 13;
					case SqlKind.SmallInt: return 12;
					case SqlKind.TinyInt: return 11;
					case SqlKind.Bit: return 10;
					case SqlKind.NText: return 9;
					case SqlKind.Text: return 8;
					case SqlKind.Image: return 7;
					case SqlKind.UniqueIdentifier: return 6;
					case SqlKind.NVarChar: return 5;
					case SqlKind.NChar: return 4;
					case SqlKind.VarChar: return 3;
					case SqlKind.Char: return 2;
					// Xml, sql_variant, timestamp, varbinary and binary all rank lowest here. In
					// SQL Server, sql_variant and xml outrank every type listed, and timestamp
					// outranks uniqueidentifier.
					default: return 1;
				}
			}
		}

		public static SqlType Higher(SqlType a, SqlType b)
		{
			if (a == null) return b;
			if (b == null) return a;
			return b.Precedence > a.Precedence ? b : a;
		}

		/// <summary>
		/// The result type of CASE, COALESCE and IIF over two branch types: the one of higher precedence, long enough
		/// for both (nvarchar(max) over nvarchar(4000)); decimals with the digits of both sides.
		/// </summary>
		public static SqlType Common(SqlType a, SqlType b)
		{
			SqlType higher = Higher(a, b);
			if (a == null || b == null)
				return higher;
			if ((higher.IsString && a.IsString && b.IsString) || (higher.IsBinary && a.IsBinary && b.IsBinary))
			{
				if (higher.Length < 0)
					return higher;
				int length = a.Length < 0 || b.Length < 0 ? -1 : Math.Max(a.Length, b.Length);
				if (length > (higher.IsUnicode ? 4000 : 8000))
					length = -1;
				return length == higher.Length ? higher : new SqlType(higher.Kind, length);
			}
			if (higher.Kind == SqlKind.Decimal && (a.IsDecimal || a.IsInteger) && (b.IsDecimal || b.IsInteger))
			{
				int scale = Math.Max(a.DecimalScale, b.DecimalScale);
				int digits = Math.Max(a.DecimalPrecision - a.DecimalScale, b.DecimalPrecision - b.DecimalScale);
				return new SqlType(SqlKind.Decimal, 0, (byte)Math.Min(38, digits + scale), (byte)scale);
			}
			return higher;
		}

		/// <summary>Precision of a decimal or integer type as decimal(p, s) (int is decimal(10,0), money decimal(19,4)).</summary>
		int DecimalPrecision
		{
			get
			{
				switch (Kind)
				{
					case SqlKind.Decimal: return Precision;
					case SqlKind.Money: case SqlKind.BigInt: return 19;
					case SqlKind.SmallMoney: case SqlKind.Int: return 10;
					case SqlKind.SmallInt: return 5;
					case SqlKind.TinyInt: return 3;
					default: return 1;
				}
			}
		}

		int DecimalScale { get { return Kind == SqlKind.Decimal ? Scale : IsDecimal ? 4 : 0; } }

		public string Name
		{
			get
			{
				switch (Kind)
				{
					case SqlKind.UniqueIdentifier: return "uniqueidentifier";
					case SqlKind.SmallDateTime: return "smalldatetime";
					case SqlKind.SmallMoney: return "smallmoney";
					case SqlKind.SqlVariant: return "sql_variant";
					default: return Kind.ToString().ToLowerInvariant();
				}
			}
		}

		/// <summary>The type as T-SQL writes it, e.g. nvarchar(50), decimal(18,2).</summary>
		public override string ToString()
		{
			switch (Kind)
			{
				case SqlKind.NVarChar: case SqlKind.VarChar: case SqlKind.NChar: case SqlKind.Char: case SqlKind.VarBinary: case SqlKind.Binary:
					return Name + "(" + (Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture)) + ")";
				case SqlKind.Decimal:
					return Name + "(" + Precision + "," + Scale + ")";
				default:
					return Name;
			}
		}

		/// <summary>Declared type of a SQLite column: the T-SQL type with '_' in place of parentheses and commas.</summary>
		public string SqliteDecl
		{
			get
			{
				switch (Kind)
				{
					case SqlKind.NVarChar: case SqlKind.VarChar: case SqlKind.NChar: case SqlKind.Char: case SqlKind.VarBinary: case SqlKind.Binary:
						return Name + "_" + (Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture));
					case SqlKind.Decimal:
						return Name + "_" + Precision + "_" + Scale;
					case SqlKind.Real:
						return "real";
					default:
						return Name;
				}
			}
		}

		public static SqlType FromName(string name, int length, byte precision, byte scale, bool hasLength)
		{
			switch (name.ToLowerInvariant())
			{
				case "bit": return Bit;
				case "tinyint": return new SqlType(SqlKind.TinyInt);
				case "smallint": return SmallInt;
				case "int": case "integer": return Int;
				case "bigint": return BigInt;
				case "real": return new SqlType(SqlKind.Real);
				case "float": case "double": return hasLength && length > 0 && length <= 24 ? new SqlType(SqlKind.Real) : Float;
				case "decimal": case "numeric": case "dec": return new SqlType(SqlKind.Decimal, 0, hasLength ? precision : (byte)18, hasLength ? scale : (byte)0);
				case "money": return Money;
				case "smallmoney": return new SqlType(SqlKind.SmallMoney);
				// datetime2 and datetimeoffset become plain datetime here, so they take its
				// 1/300-second rounding and lose the offset. SQL Server keeps up to 100-nanosecond
				// precision and the offset for these types.
				case "datetime": case "datetime2": case "datetimeoffset": return DateTime;
				case "smalldatetime": return new SqlType(SqlKind.SmallDateTime);
				case "date": return new SqlType(SqlKind.Date);
				// time is kept as varchar(16) here rather than as SQL Server's own time type, so
				// it compares and converts as text.
				case "time": return new SqlType(SqlKind.VarChar, 16);
				case "uniqueidentifier": return Guid;
				// With no length, these character and binary types get length 1 even in CAST and
				// CONVERT. SQL Server gives length 30 there and length 1 only in declarations.
				case "nvarchar": return new SqlType(SqlKind.NVarChar, hasLength ? length : 1);
				case "varchar": return new SqlType(SqlKind.VarChar, hasLength ? length : 1);
				case "nchar": return new SqlType(SqlKind.NChar, hasLength ? length : 1);
				case "char": return new SqlType(SqlKind.Char, hasLength ? length : 1);
				case "ntext": return new SqlType(SqlKind.NText, -1);
				case "text": return new SqlType(SqlKind.Text, -1);
				case "xml": return new SqlType(SqlKind.Xml, -1);
				case "sysname": return SysName;
				case "varbinary": return new SqlType(SqlKind.VarBinary, hasLength ? length : 1);
				case "binary": return new SqlType(SqlKind.Binary, hasLength ? length : 1);
				case "image": return new SqlType(SqlKind.Image, -1);
				case "timestamp": case "rowversion": return new SqlType(SqlKind.Timestamp, 8);
				case "sql_variant": return new SqlType(SqlKind.SqlVariant);
				default: return null;
			}
		}

		/// <summary>A T-SQL data type reference as the parser gives it.</summary>
		public static SqlType FromReference(DataTypeReference reference)
		{
			if (reference is XmlDataTypeReference)
				return new SqlType(SqlKind.Xml, -1);
			var parameterized = reference as ParameterizedDataTypeReference;
			string name = reference.Name.BaseIdentifier.Value;
			int length = 0;
			byte precision = 0, scale = 0;
			bool hasLength = false;
			if (parameterized != null && parameterized.Parameters.Count > 0)
			{
				hasLength = true;
				var first = parameterized.Parameters[0];
				if (first is MaxLiteral)
					length = -1;
				else
				{
					length = int.Parse(first.Value, CultureInfo.InvariantCulture);
					precision = (byte)Math.Min(38, length);
				}
				if (parameterized.Parameters.Count > 1)
					scale = byte.Parse(parameterized.Parameters[1].Value, CultureInfo.InvariantCulture);
			}
			SqlType type = FromName(name, length, precision, scale, hasLength);
			if (type == null)
				throw new SqlError(2715, 16, "Column, parameter, or variable: cannot find data type " + name + ".");
			return type;
		}

		/// <summary>The type from a SQLite declared type (as written by SqliteDecl, or SQLite's own INT/TEXT/REAL/NUM).</summary>
		public static SqlType FromDecl(string decl)
		{
			if (string.IsNullOrEmpty(decl))
				return null;
			string[] parts = decl.Split('_');
			string name = parts[0];
			if (name == "sql" && parts.Length > 1 && parts[1] == "variant")
				return new SqlType(SqlKind.SqlVariant);
			int length = 0;
			byte precision = 0, scale = 0;
			bool hasLength = parts.Length > 1;
			if (hasLength)
			{
				if (parts[1] == "max")
					length = -1;
				else if (int.TryParse(parts[1], out length))
					precision = (byte)Math.Min(38, length);
				if (parts.Length > 2)
					byte.TryParse(parts[2], out scale);
			}
			SqlType type = FromName(name, length, precision, scale, hasLength);
			if (type != null)
				return type;
			switch (name.ToUpperInvariant())
			{
				case "INTEGER": case "INT": return BigInt;
				case "TEXT": return NVarCharMax;
				case "REAL": return Float;
				case "NUM": case "NUMERIC": return null;
				case "BLOB": return VarBinaryMax;
				default: return null;
			}
		}

		// ---- values -------------------------------------------------------------------------
		// A value is held as: null, long (integer types), bool (bit), double (float, real), decimal
		// (decimal, numeric, money), string (character types), DateTime, Guid, byte[] (binary types).

		public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

		/// <summary>A value as SQLite keeps it.</summary>
		public static object ToSqlite(object value)
		{
			if (value == null || value is DBNull)
				return DBNull.Value;
			if (value is bool)
				return (bool)value ? 1L : 0L;
			if (value is DateTime)
				return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
			if (value is Guid)
				return ((Guid)value).ToString("D").ToUpperInvariant();
			if (value is decimal)
			{
				decimal d = (decimal)value;
				if (d == decimal.Truncate(d) && d >= long.MinValue && d <= long.MaxValue)
					return (long)d;
				return (double)d;
			}
			if (value is int || value is short || value is byte)
				return System.Convert.ToInt64(value);
			if (value is float)
				return (double)(float)value;
			return value;
		}

		/// <summary>Implicit or explicit conversion of a value to this type (T-SQL CAST semantics, CONVERT with a style).</summary>
		public object Convert(object value, int style = -1)
		{
			if (value == null || value is DBNull)
				return null;
			try
			{
				switch (Kind)
				{
					case SqlKind.Bit:
						if (value is string)
						{
							string s = ((string)value).Trim();
							if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
							if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
							return ParseNumber(s, value) != 0m;
						}
						return ToDecimal(value) != 0m;
					case SqlKind.TinyInt: return CheckRange(ToLong(value), 0, 255, value);
					case SqlKind.SmallInt: return CheckRange(ToLong(value), short.MinValue, short.MaxValue, value);
					case SqlKind.Int: return CheckRange(ToLong(value), int.MinValue, int.MaxValue, value);
					case SqlKind.BigInt: return ToLong(value);
					case SqlKind.Real: return (double)(float)ToDouble(value);
					case SqlKind.Float: return ToDouble(value);
					case SqlKind.Decimal:
					{
						// Precision is never checked, so CAST(1000 AS decimal(3,0)) gives 1000
						// here, where SQL Server raises arithmetic overflow error 8115.
						decimal d = Math.Round(ToDecimal(value), Scale, MidpointRounding.AwayFromZero);
						return SetScale(d, Scale);
					}
					case SqlKind.Money: case SqlKind.SmallMoney:
						// Neither money nor smallmoney is range-checked here. SQL Server raises an
						// overflow beyond about ±922 trillion for money and beyond ±214,748.3647
						// for smallmoney.
						return SetScale(Math.Round(ToDecimal(value), 4, MidpointRounding.AwayFromZero), 4);
					case SqlKind.DateTime: case SqlKind.SmallDateTime: case SqlKind.Date:
					{
						// Numbers are turned into dates for the date type too, where SQL Server
						// allows that only for datetime and smalldatetime (int to date is error
						// 529). No range is checked either, where SQL Server's datetime starts at
						// 1753 and smalldatetime spans 1900 to 2079.
						DateTime d = ToDateTime(value, style);
						if (Kind == SqlKind.Date) d = d.Date;
						if (Kind == SqlKind.SmallDateTime) d = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second >= 30 ? 1 : 0);
						if (Kind == SqlKind.DateTime) d = RoundToDateTime(d);
						return d;
					}
					case SqlKind.UniqueIdentifier:
						if (value is Guid) return value;
						if (value is byte[] && ((byte[])value).Length == 16) return new Guid((byte[])value);
						{
							Guid g;
							string s = ToText(value, -1).Trim();
							// Guid.TryParse also accepts forms that SQL Server rejects, such as 32
							// hex digits without hyphens.
							if (!System.Guid.TryParse(s, out g))
								throw new SqlError(8169, 16, "Conversion failed when converting from a character string to uniqueidentifier.");
							return g;
						}
					case SqlKind.NVarChar: case SqlKind.VarChar: case SqlKind.NChar: case SqlKind.Char:
					case SqlKind.NText: case SqlKind.Text: case SqlKind.Xml:
					{
						// A string keeps all its characters when converted to varchar or char
						// here, where SQL Server turns characters outside the collation's code
						// page into question marks. Bytes become varchar text as Latin-1 rather
						// than by that code page.
						string s = value is byte[] && !IsUnicode ? Encoding.Latin1.GetString((byte[])value) : ToText(value, style);
						// Over-long text is cut silently in every use, including the column values
						// of INSERT ... EXEC. SQL Server cuts silently only in CAST, CONVERT and
						// variable assignment, and raises a "would be truncated" error for a table
						// column.
						if (Length > 0 && s.Length > Length)
							s = s.Substring(0, Length);
						if ((Kind == SqlKind.Char || Kind == SqlKind.NChar) && Length > 0 && s.Length < Length)
							s = s.PadRight(Length);
						return s;
					}
					case SqlKind.VarBinary: case SqlKind.Binary: case SqlKind.Image: case SqlKind.Timestamp:
					{
						byte[] b;
						if (value is byte[]) b = (byte[])value;
						else if (value is string) b = IsHexStyle(style) ? FromHex((string)value) : Encoding.Unicode.GetBytes((string)value);
						else if (value is Guid) b = ((Guid)value).ToByteArray();
						else if (value is long) { b = BitConverter.GetBytes((long)value); Array.Reverse(b); }
						else if (value is bool) b = new byte[] { (byte)((bool)value ? 1 : 0) };
						else throw Fail(value);
						// An integer becomes 8 bytes here because every integer is held as a long,
						// where SQL Server gives an int 4 bytes. A string always becomes UTF-16
						// bytes, even where SQL Server would use single-byte varchar text.
						// binary(n) is never padded with zeros, as SQL Server pads it.
						if (Length > 0 && b.Length > Length)
							Array.Resize(ref b, Length);
						return b;
					}
					case SqlKind.SqlVariant:
						return value;
				}
			}
			catch (FormatException) { throw Fail(value); }
			catch (OverflowException) { throw Overflow(value); }
			catch (InvalidCastException) { throw Fail(value); }
			return value;
		}

		bool IsHexStyle(int style) { return style == 1 || style == 2; }

		static byte[] FromHex(string s)
		{
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) s = s.Substring(2);
			return System.Convert.FromHexString(s);
		}

		static DateTime RoundToDateTime(DateTime d)
		{
			// datetime keeps time in steps of 1/300 s
			long ticksOfDay = d.TimeOfDay.Ticks;
			long steps = (long)Math.Round(ticksOfDay * 300.0 / TimeSpan.TicksPerSecond);
			return d.Date.AddTicks((long)Math.Round(steps * (double)TimeSpan.TicksPerSecond / 300.0));
		}

		/// <summary>The value with exactly 'scale' decimal places, as SQL Server returns it (12.5 as decimal(9,2) is 12.50).</summary>
		public static decimal SetScale(decimal d, int scale)
		{
			d = Math.Round(d, Math.Min(scale, 28), MidpointRounding.AwayFromZero);
			int[] bits = decimal.GetBits(d);
			int current = (bits[3] >> 16) & 0xFF;
			if (current >= scale || scale > 28)
				return d;
			BigInteger mantissa = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
			mantissa *= BigInteger.Pow(10, scale - current);
			decimal result;
			return TryMake(mantissa, d < 0, scale, out result) ? result : d;
		}

		static bool TryMake(BigInteger mantissa, bool negative, int scale, out decimal result)
		{
			result = 0;
			if (mantissa.Sign < 0 || mantissa >= (BigInteger.One << 96) || scale > 28)
				return false;
			int lo = (int)(uint)(mantissa & uint.MaxValue);
			int mid = (int)(uint)((mantissa >> 32) & uint.MaxValue);
			int hi = (int)(uint)((mantissa >> 64) & uint.MaxValue);
			result = new decimal(lo, mid, hi, negative, (byte)scale);
			return true;
		}

		SqlError Fail(object value)
		{
			string from = TypeNameOf(value);
			if (value is string)
				return new SqlError(245, 16, "Conversion failed when converting the " + from + " value '" + value + "' to data type " + Name + ".");
			return new SqlError(529, 16, "Explicit conversion from data type " + from + " to " + Name + " is not allowed.");
		}

		SqlError Overflow(object value)
		{
			if (IsInteger && !(value is string))
				return new SqlError(8115, 16, "Arithmetic overflow error converting expression to data type " + Name + ".");
			if (value is string)
				return new SqlError(248, 16, "The conversion of the " + TypeNameOf(value) + " value '" + value + "' overflowed an " + Name + " column.");
			return new SqlError(8115, 16, "Arithmetic overflow error converting " + TypeNameOf(value) + " to data type " + Name + ".");
		}

		static string TypeNameOf(object value)
		{
			if (value is string) return "nvarchar";
			if (value is long) return "int";
			if (value is double) return "float";
			if (value is decimal) return "numeric";
			if (value is DateTime) return "datetime";
			if (value is Guid) return "uniqueidentifier";
			if (value is byte[]) return "varbinary";
			if (value is bool) return "bit";
			return value.GetType().Name;
		}

		long CheckRange(long v, long min, long max, object original)
		{
			if (v < min || v > max)
				throw Overflow(original);
			return v;
		}

		long ToLong(object value)
		{
			if (value is long) return (long)value;
			if (value is bool) return (bool)value ? 1 : 0;
			if (value is double)
			{
				double d = (double)value;
				if (double.IsNaN(d) || d >= 9.3e18 || d <= -9.3e18) throw Overflow(value);
				return (long)Math.Truncate(d);
			}
			// Decimals, money included, are truncated here. SQL Server truncates decimal but
			// rounds money when converting to an integer type.
			if (value is decimal) return (long)decimal.Truncate((decimal)value);
			if (value is string)
			{
				string s = ((string)value).Trim();
				if (s.Length == 0) return 0;
				long l;
				if (long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
					return l;
				throw Fail(value);
			}
			if (value is DateTime) return (long)Math.Floor((((DateTime)value) - BaseDate).TotalDays + 0.5);
			if (value is byte[])
			{
				long l = 0;
				foreach (byte b in (byte[])value) l = (l << 8) | b;
				return l;
			}
			throw Fail(value);
		}

		double ToDouble(object value)
		{
			if (value is double) return (double)value;
			if (value is long) return (long)value;
			if (value is bool) return (bool)value ? 1 : 0;
			if (value is decimal) return (double)(decimal)value;
			if (value is string)
			{
				string s = ((string)value).Trim();
				if (s.Length == 0) return 0;
				double d;
				if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return d;
				throw Fail(value);
			}
			if (value is DateTime) return (((DateTime)value) - BaseDate).TotalDays;
			throw Fail(value);
		}

		decimal ToDecimal(object value)
		{
			if (value is decimal) return (decimal)value;
			if (value is long) return (long)value;
			if (value is bool) return (bool)value ? 1 : 0;
			if (value is double) return (decimal)(double)value;
			if (value is string) return ParseNumber(((string)value).Trim(), value);
			if (value is DateTime) return (decimal)(((DateTime)value) - BaseDate).TotalDays;
			throw Fail(value);
		}

		decimal ParseNumber(string s, object original)
		{
			if (s.Length == 0)
			{
				if (IsDecimal || Kind == SqlKind.Bit) throw new SqlError(8114, 16, "Error converting data type nvarchar to " + Name + ".");
				return 0;
			}
			decimal d;
			// The leading '$' and thousands separators accepted here also apply to decimal. SQL
			// Server accepts them only for money and smallmoney and fails the conversion for
			// decimal.
			if (decimal.TryParse(s.TrimStart('$'), NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out d))
				return d;
			if (IsDecimal) throw new SqlError(8114, 16, "Error converting data type nvarchar to " + Name + ".");
			throw Fail(original);
		}

		public static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

		static readonly string[] DateFormats = {
			"yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss",
			"yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.FFF", "yyyyMMdd HH:mm",
			"yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-ddTHH:mm:ssK",
			"M/d/yyyy h:mm:ss tt", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm tt", "M/d/yyyy H:mm", "M/d/yyyy", "MM/dd/yyyy HH:mm:ss.FFF",
			"yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd", "yyyy.MM.dd", "MMM d yyyy h:mmtt", "MMM d yyyy h:mm tt", "MMM d yyyy", "d MMM yyyy",
			"HH:mm:ss", "HH:mm:ss.FFF", "HH:mm"
		};

		static readonly string[] DayFirstFormats = {
			"d.M.yyyy H:mm:ss", "d.M.yyyy H:mm", "d.M.yyyy", "d. M. yyyy H:mm:ss", "d. M. yyyy", "d.M.yy",
			"dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy", "d/M/yyyy H:mm:ss", "d/M/yyyy", "dd-MM-yyyy HH:mm:ss", "dd-MM-yyyy"
		};

		DateTime ToDateTime(object value, int style)
		{
			if (value is DateTime) return (DateTime)value;
			if (value is long) return BaseDate.AddDays((long)value);
			if (value is double) return BaseDate.AddDays((double)value);
			if (value is decimal) return BaseDate.AddDays((double)(decimal)value);
			if (value is string)
			{
				string s = ((string)value).Trim();
				DateTime d;
				// styles 103/104/105 and the like give the day first (dd/mm/yyyy, dd.mm.yyyy)
				bool dayFirst = style == 103 || style == 104 || style == 105 || style == 3 || style == 4 || style == 5 || style == 113 || style == 13;
				if (dayFirst && System.DateTime.TryParseExact(s, DayFirstFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d))
					return d;
				if (System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out d))
					return System.DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
				if (System.DateTime.TryParseExact(s, DayFirstFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d))
					return d;
				if (System.DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d))
					return d;
				throw new SqlError(241, 16, "Conversion failed when converting date and/or time from character string.");
			}
			throw Fail(value);
		}

		/// <summary>Text of a value as CAST/CONVERT to a character type gives it.</summary>
		public static string ToText(object value, int style)
		{
			if (value is string) return (string)value;
			if (value is long) return ((long)value).ToString(CultureInfo.InvariantCulture);
			if (value is bool) return (bool)value ? "1" : "0";
			// A money value prints with its four places here (12.5000), where SQL Server's default
			// CAST of money to text gives two (12.50).
			if (value is decimal) return ((decimal)value).ToString(CultureInfo.InvariantCulture);
			if (value is double)
			{
				double d = (double)value;
				if (style == 1) return d.ToString("0.0000000e+000", CultureInfo.InvariantCulture);
				if (style == 2) return d.ToString("0.000000000000000e+000", CultureInfo.InvariantCulture);
				if (style == 3) return d.ToString("R", CultureInfo.InvariantCulture);
				string g = d.ToString("G6", CultureInfo.InvariantCulture);
				return g.Replace("E+", "e+").Replace("E-", "e-");
			}
			if (value is Guid) return ((Guid)value).ToString("D").ToUpperInvariant();
			if (value is byte[])
			{
				byte[] b = (byte[])value;
				if (style == 1) return "0x" + System.Convert.ToHexString(b);
				if (style == 2) return System.Convert.ToHexString(b);
				return Encoding.Unicode.GetString(b);
			}
			// A date-typed value is held as a DateTime here, so style 0 prints it as mon dd yyyy
			// hh:miAM with a time. SQL Server prints a date value as yyyy-mm-dd.
			if (value is DateTime) return FormatDate((DateTime)value, style);
			return System.Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		static string FormatDate(DateTime d, int style)
		{
			var c = CultureInfo.InvariantCulture;
			switch (style)
			{
				case 1: return d.ToString("MM/dd/yy", c);
				case 101: return d.ToString("MM/dd/yyyy", c);
				case 2: return d.ToString("yy.MM.dd", c);
				case 102: return d.ToString("yyyy.MM.dd", c);
				case 3: return d.ToString("dd/MM/yy", c);
				case 103: return d.ToString("dd/MM/yyyy", c);
				case 4: return d.ToString("dd.MM.yy", c);
				case 104: return d.ToString("dd.MM.yyyy", c);
				case 5: return d.ToString("dd-MM-yy", c);
				case 105: return d.ToString("dd-MM-yyyy", c);
				case 6: return d.ToString("dd MMM yy", c);
				case 106: return d.ToString("dd MMM yyyy", c);
				case 7: return d.ToString("MMM dd, yy", c);
				case 107: return d.ToString("MMM dd, yyyy", c);
				case 8: case 108: return d.ToString("HH:mm:ss", c);
				case 10: return d.ToString("MM-dd-yy", c);
				case 110: return d.ToString("MM-dd-yyyy", c);
				case 11: return d.ToString("yy/MM/dd", c);
				case 111: return d.ToString("yyyy/MM/dd", c);
				case 12: return d.ToString("yyMMdd", c);
				case 112: return d.ToString("yyyyMMdd", c);
				case 13: case 113: return d.ToString("dd MMM yyyy HH:mm:ss:fff", c);
				case 14: case 114: return d.ToString("HH:mm:ss:fff", c);
				case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", c);
				case 21: case 121: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", c);
				case 126: return d.ToString(d.Millisecond == 0 ? "yyyy-MM-ddTHH:mm:ss" : "yyyy-MM-ddTHH:mm:ss.fff", c);
				case 127: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", c);
				default:
					// style 0: mon dd yyyy hh:miAM
					string s = d.ToString("MMM dd yyyy h:mmtt", c);
					// Only the day is space-padded here. SQL Server's style 0 also right-aligns a
					// one-digit hour to two places, as in "Jan  1 2020  1:05PM".
					if (s[4] == '0') s = s.Substring(0, 4) + " " + s.Substring(5);
					return s;
			}
		}

		/// <summary>A value read back from SQLite, as this type's value.</summary>
		public object FromSqlite(object value)
		{
			if (value == null || value is DBNull)
				return null;
			if (IsDate && value is string)
			{
				DateTime d;
				if (System.DateTime.TryParseExact((string)value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
					return Kind == SqlKind.Date ? d.Date : d;
			}
			if (Kind == SqlKind.Bit && value is long)
				return (long)value != 0;
			return Convert(value);
		}

		/// <summary>The type a value of unknown type is taken for.</summary>
		public static SqlType OfValue(object value)
		{
			if (value is long) return ((long)value) > int.MaxValue || ((long)value) < int.MinValue ? BigInt : Int;
			if (value is bool) return Bit;
			if (value is double) return Float;
			if (value is decimal) return new SqlType(SqlKind.Decimal, 0, 38, (byte)((decimal.GetBits((decimal)value)[3] >> 16) & 0xFF));
			if (value is DateTime) return DateTime;
			if (value is Guid) return Guid;
			if (value is byte[]) return VarBinaryMax;
			if (value is string) return NVarCharMax;
			return null;
		}

		/// <summary>The decimal value of a TDS DECIMALN magnitude.</summary>
		public static decimal DecimalFrom(BigInteger magnitude, bool positive, int scale)
		{
			decimal result;
			while (!TryMake(magnitude, !positive, scale, out result))
			{
				if (scale == 0)
					throw new SqlError(8115, 16, "Arithmetic overflow error converting numeric to data type numeric.");
				magnitude = BigInteger.Divide(magnitude + 5, 10);
				scale--;
			}
			return result;
		}

		/// <summary>Mantissa and scale of a decimal, for the TDS DECIMALN encoding.</summary>
		public static BigInteger Mantissa(decimal d, out int scale)
		{
			int[] bits = decimal.GetBits(d);
			scale = (bits[3] >> 16) & 0xFF;
			return ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
		}
	}
}
