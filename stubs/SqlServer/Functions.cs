// Stand-in for Microsoft SQL Server: T-SQL built-in functions that SQLite lacks or does otherwise,
// registered as SQLite functions (tsql_*) on each session's connection.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
	static class Functions
	{
		static readonly ConcurrentDictionary<string, Regex> likePatterns = new ConcurrentDictionary<string, Regex>();
		static readonly ConcurrentDictionary<string, SqlType> typeNames = new ConcurrentDictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
		static readonly Random random = new Random();

		public static void Register(Session session)
		{
			SqliteConnection db = session.Db;
			Action<string, Func<object[], object>, bool> add = (name, function, deterministic) =>
				db.CreateFunction<object>(name, args =>
				{
					try
					{
						for (int i = 0; i < args.Length; i++)
							if (args[i] is DBNull) args[i] = null;
						object result = function(args);
						return result == null ? DBNull.Value : SqlType.ToSqlite(result);
					}
					catch (SqlError e)
					{
						session.PendingError = e;
						throw;
					}
				}, deterministic);

			// text compares as under SQL Server's case-insensitive collations: any letter's case and trailing spaces do not count
			db.CreateCollation("TSQL", (x, y) => string.Compare(x.TrimEnd(' '), y.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
			add("tsql_add", a => Add(a[0], a[1]), true);
			add("tsql_divide", a => Arithmetic('/', a[0], a[1]), true);
			add("tsql_getdate", a => session.StatementTime, false);
			add("tsql_getutcdate", a => session.StatementTime.ToUniversalTime(), false);
			add("tsql_newid", a => Guid.NewGuid(), false);
			add("tsql_dbname", a => session.Database, false);
			add("tsql_len", a => a[0] == null ? null : (object)(long)Text(a[0]).TrimEnd(' ').Length, true);
			// DATALENGTH here counts two bytes for every character of any text and 8 for any other
			// non-binary value. SQL Server gives one byte per character for varchar, so 'abc' is 3
			// there and 6 here, and gives each type's own size, such as 4 for int.
			add("tsql_datalength", a => a[0] == null ? null : a[0] is byte[] ? (long)((byte[])a[0]).Length : a[0] is string ? (object)(long)(2 * ((string)a[0]).Length) : 8L, true);
			add("tsql_upper", a => a[0] == null ? null : Text(a[0]).ToUpperInvariant(), true);
			add("tsql_lower", a => a[0] == null ? null : Text(a[0]).ToLowerInvariant(), true);
			add("tsql_left", a => a[0] == null || a[1] == null ? null : Left(Text(a[0]), Int(a[1])), true);
			add("tsql_right", a => a[0] == null || a[1] == null ? null : Right(Text(a[0]), Int(a[1])), true);
			add("tsql_charindex", a => CharIndex(a), true);
			add("tsql_patindex", a => PatIndex(a[0], a[1]), true);
			add("tsql_replace", a => a[0] == null || a[1] == null || a[2] == null ? null : Replace(Text(a[0]), Text(a[1]), Text(a[2])), true);
			add("tsql_replicate", a => a[0] == null || a[1] == null ? null : string.Concat(Enumerable.Repeat(Text(a[0]), Math.Max(0, Int(a[1])))), true);
			add("tsql_space", a => a[0] == null ? null : new string(' ', Math.Max(0, Int(a[0]))), true);
			add("tsql_reverse", a => a[0] == null ? null : new string(Text(a[0]).Reverse().ToArray()), true);
			add("tsql_stuff", a => Stuff(a), true);
			add("tsql_str", a => Str(a), true);
			add("tsql_quotename", a => QuoteName(a), true);
			add("tsql_concat", a => string.Concat(a.Select(v => v == null ? string.Empty : Text(v))), true);
			add("tsql_concat_ws", a => a[0] == null ? null : string.Join(Text(a[0]), a.Skip(1).Where(v => v != null).Select(Text)), true);
			// FORMAT's third argument, the culture, is ignored here, and every value is formatted
			// in the invariant culture. SQL Server uses the given culture, or the session's
			// language when none is given.
			add("tsql_format", a => Format(a), true);
			add("tsql_isnumeric", a => IsNumeric(a[0]), true);
			add("tsql_isdate", a => IsDate(a[0]), true);
			add("tsql_round", a => Round(a), true);
			add("tsql_ceiling", a => a[0] == null ? null : a[0] is long ? a[0] : (object)Math.Ceiling(Double(a[0])), true);
			add("tsql_floor", a => a[0] == null ? null : a[0] is long ? a[0] : (object)Math.Floor(Double(a[0])), true);
			// A whole base with a negative whole exponent gives a float here, so POWER(2, -1) is
			// 0.5. SQL Server keeps the int type of the base, so the same call gives 0.
			add("tsql_power", a => a[0] == null || a[1] == null ? null : a[0] is long && a[1] is long && (long)a[1] >= 0 ? (object)(long)Math.Pow((long)a[0], (long)a[1]) : Math.Pow(Double(a[0]), Double(a[1])), true);
			add("tsql_sqrt", a => a[0] == null ? null : (object)Math.Sqrt(Double(a[0])), true);
			add("tsql_square", a => a[0] == null ? null : (object)(Double(a[0]) * Double(a[0])), true);
			add("tsql_sign", a => a[0] == null ? null : a[0] is long ? (object)(long)Math.Sign((long)a[0]) : (double)Math.Sign(Double(a[0])), true);
			add("tsql_log", a => a[0] == null ? null : (object)(a.Length > 1 && a[1] != null ? Math.Log(Double(a[0]), Double(a[1])) : Math.Log(Double(a[0]))), true);
			add("tsql_log10", a => a[0] == null ? null : (object)Math.Log10(Double(a[0])), true);
			add("tsql_exp", a => a[0] == null ? null : (object)Math.Exp(Double(a[0])), true);
			add("tsql_pi", a => Math.PI, true);
			// A seed argument is ignored here, so RAND(5) gives a new value on each call, whereas
			// in SQL Server a seeded RAND gives the same value for the same seed.
			add("tsql_rand", a => { lock (random) return random.NextDouble(); }, false);
			add("tsql_sin", a => a[0] == null ? null : (object)Math.Sin(Double(a[0])), true);
			add("tsql_cos", a => a[0] == null ? null : (object)Math.Cos(Double(a[0])), true);
			add("tsql_tan", a => a[0] == null ? null : (object)Math.Tan(Double(a[0])), true);
			add("tsql_asin", a => a[0] == null ? null : (object)Math.Asin(Double(a[0])), true);
			add("tsql_acos", a => a[0] == null ? null : (object)Math.Acos(Double(a[0])), true);
			add("tsql_atan", a => a[0] == null ? null : (object)Math.Atan(Double(a[0])), true);
			add("tsql_atn2", a => a[0] == null || a[1] == null ? null : (object)Math.Atan2(Double(a[0]), Double(a[1])), true);
			add("tsql_cot", a => a[0] == null ? null : (object)(1 / Math.Tan(Double(a[0]))), true);
			add("tsql_degrees", a => a[0] == null ? null : (object)(Double(a[0]) * 180 / Math.PI), true);
			add("tsql_radians", a => a[0] == null ? null : (object)(Double(a[0]) * Math.PI / 180), true);
			add("tsql_year", a => a[0] == null ? null : (object)(long)Date(a[0]).Year, true);
			add("tsql_month", a => a[0] == null ? null : (object)(long)Date(a[0]).Month, true);
			add("tsql_day", a => a[0] == null ? null : (object)(long)Date(a[0]).Day, true);
			add("tsql_datepart", a => a[1] == null ? null : (object)DatePart(Text(a[0]), Date(a[1])), true);
			add("tsql_datename", a => a[1] == null ? null : DateName(Text(a[0]), Date(a[1])), true);
			add("tsql_dateadd", a => a[1] == null || a[2] == null ? null : (object)DateAdd(Text(a[0]), Double(a[1]), Date(a[2])), true);
			add("tsql_datediff", a => a[1] == null || a[2] == null ? null : (object)DateDiff(Text(a[0]), Date(a[1]), Date(a[2])), true);
			add("tsql_eomonth", a => a[0] == null ? null : (object)EndOfMonth(Date(a[0]).AddMonths(a.Length > 1 && a[1] != null ? Int(a[1]) : 0)), true);
			add("tsql_datefromparts", a => a.Any(v => v == null) ? null : (object)new DateTime(Int(a[0]), Int(a[1]), Int(a[2])), true);
			// The hashes come from .NET's string hash, which in .NET Core changes from one process
			// to the next. The values therefore match neither SQL Server's CHECKSUM nor those of
			// an earlier run.
			add("tsql_checksum", a => (long)a.Aggregate(17, (h, v) => h * 31 + (v == null ? 0 : Text(v).ToUpperInvariant().GetHashCode())), true);
			add("tsql_binary_checksum", a => (long)a.Aggregate(17, (h, v) => h * 31 + (v == null ? 0 : Text(v).GetHashCode())), true);
			add("tsql_cast", a => Cast(a, false), true);
			add("tsql_trycast", a => Cast(a, true), true);
			add("tsql_like", a => Like(a), true);
			add("tsql_objname", a => a[0] == null ? null : ObjectName(Text(a[0])), true);
			add("tsql_declinfo", a => DeclInfo(a[0] == null ? null : Text(a[0]), Text(a[1])), true);
			add("tsql_col_length", a => ColumnLength(session, a), false);
			add("tsql_udf", a => session.CallScalarFunction(Text(a[0]), a.Skip(1).ToArray()), false);
		}

		// ---- helpers ------------------------------------------------------------------------------

		static string Text(object v)
		{
			return SqlType.ToText(v, -1);
		}

		static int Int(object v)
		{
			return (int)(long)SqlType.Int.Convert(v);
		}

		static double Double(object v)
		{
			return (double)SqlType.Float.Convert(v);
		}

		static DateTime Date(object v)
		{
			return (DateTime)SqlType.DateTime.Convert(v);
		}

		/// <summary>The plain name in a (possibly qualified, bracketed) object name: [db].[dbo].[T] gives T.</summary>
		public static string ObjectName(string name)
		{
			List<string> parts = new List<string>();
			StringBuilder current = new StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				if (c == '[')
				{
					int end = name.IndexOf(']', i);
					while (end >= 0 && end + 1 < name.Length && name[end + 1] == ']')
						end = name.IndexOf(']', end + 2);
					if (end < 0) end = name.Length;
					current.Append(name.Substring(i + 1, end - i - 1).Replace("]]", "]"));
					i = end;
				}
				else if (c == '"')
				{
					int end = name.IndexOf('"', i + 1);
					if (end < 0) end = name.Length;
					current.Append(name.Substring(i + 1, end - i - 1));
					i = end;
				}
				else if (c == '.')
				{
					parts.Add(current.ToString());
					current.Clear();
				}
				else
					current.Append(c);
			}
			parts.Add(current.ToString());
			return parts[parts.Count - 1].Trim();
		}

		/// <summary>T-SQL '+': numbers add, texts join, a number and a text add when the text is a number.</summary>
		static object Add(object a, object b)
		{
			if (a == null || b == null)
				return null;
			if (a is string && b is string)
				return (string)a + (string)b;
			if (a is byte[] && b is byte[])
				return ((byte[])a).Concat((byte[])b).ToArray();
			return Arithmetic('+', a, b);
		}

		public static object Arithmetic(char op, object a, object b)
		{
			if (a == null || b == null)
				return null;
			if (a is bool) a = (bool)a ? 1L : 0L;
			if (b is bool) b = (bool)b ? 1L : 0L;
			if (a is string) a = Number((string)a, b);
			if (b is string) b = Number((string)b, a);
			if (a is long && b is long)
			{
				// All whole numbers are computed in 64 bits here, so 2147483647 + 1 gives
				// 2147483648, where SQL Server, adding two ints, raises error 8115. Only a 64-bit
				// overflow fails here.
				long x = (long)a, y = (long)b;
				try
				{
					switch (op)
					{
						case '+': return checked(x + y);
						case '-': return checked(x - y);
						case '*': return checked(x * y);
						case '/': if (y == 0) throw DivideByZero(); return x / y;
						case '%': if (y == 0) throw DivideByZero(); return x % y;
					}
				}
				catch (OverflowException)
				{
					throw new SqlError(8115, 16, "Arithmetic overflow error converting expression to data type bigint.");
				}
			}
			if ((a is decimal || a is long) && (b is decimal || b is long))
			{
				decimal x = Convert.ToDecimal(a), y = Convert.ToDecimal(b);
				switch (op)
				{
					case '+': return x + y;
					case '-': return x - y;
					case '*': return x * y;
					case '/': if (y == 0) throw DivideByZero(); return x / y;
					case '%': if (y == 0) throw DivideByZero(); return x % y;
				}
			}
			double p = Convert.ToDouble(a is DateTime ? (double)SqlType.Float.Convert(a) : a, CultureInfo.InvariantCulture);
			double q = Convert.ToDouble(b is DateTime ? (double)SqlType.Float.Convert(b) : b, CultureInfo.InvariantCulture);
			switch (op)
			{
				case '+': return p + q;
				case '-': return p - q;
				case '*': return p * q;
				case '/': if (q == 0) throw DivideByZero(); return p / q;
				default: if (q == 0) throw DivideByZero(); return p % q;
			}
		}

		static SqlError DivideByZero()
		{
			return new SqlError(8134, 16, "Divide by zero error encountered.");
		}

		/// <summary>A text in arithmetic, converted to the other operand's kind of number.</summary>
		static object Number(string s, object other)
		{
			if (other is double)
				return SqlType.Float.Convert(s);
			if (other is decimal)
				return new SqlType(SqlKind.Decimal, 0, 38, 10).Convert(s);
			long l;
			if (long.TryParse(s.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
				return l;
			if (other is string)
				return s;
			throw new SqlError(245, 16, "Conversion failed when converting the varchar value '" + s + "' to data type int.");
		}

		static string Left(string s, int n)
		{
			if (n < 0) throw new SqlError(536, 16, "Invalid length parameter passed to the left function.");
			return n >= s.Length ? s : s.Substring(0, n);
		}

		static string Right(string s, int n)
		{
			if (n < 0) throw new SqlError(536, 16, "Invalid length parameter passed to the right function.");
			return n >= s.Length ? s : s.Substring(s.Length - n);
		}

		static object CharIndex(object[] a)
		{
			if (a[0] == null || a[1] == null)
				return null;
			string find = Text(a[0]), s = Text(a[1]);
			int start = a.Length > 2 && a[2] != null ? Math.Max(1, Int(a[2])) : 1;
			if (find.Length == 0 || start > s.Length)
				return 0L;
			// CHARINDEX always compares case-insensitively here. SQL Server follows the collation,
			// so under a case-sensitive one 'A' is not found in 'abc'.
			return (long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
		}

		static object PatIndex(object pattern, object value)
		{
			if (pattern == null || value == null)
				return null;
			string p = Text(pattern);
			bool anchoredStart = !p.StartsWith("%"), anchoredEnd = !p.EndsWith("%");
			string core = p.Trim('%');
			string regex = LikeRegex(core, null);
			regex = regex.Substring(1, regex.Length - 2);
			Match m = Regex.Match(Text(value), (anchoredStart ? "^" : string.Empty) + regex + (anchoredEnd ? "$" : string.Empty), RegexOptions.IgnoreCase | RegexOptions.Singleline);
			return m.Success ? (long)(m.Index + 1) : 0L;
		}

		static string Replace(string s, string find, string replacement)
		{
			if (find.Length == 0)
				return s;
			return Regex.Replace(s, Regex.Escape(find), replacement.Replace("$", "$$"), RegexOptions.IgnoreCase);
		}

		static object Stuff(object[] a)
		{
			if (a[0] == null || a[1] == null || a[2] == null)
				return null;
			string s = Text(a[0]);
			int start = Int(a[1]), length = Int(a[2]);
			if (start < 1 || start > s.Length || length < 0)
				return null;
			string insert = a[3] == null ? string.Empty : Text(a[3]);
			return s.Substring(0, start - 1) + insert + (start - 1 + length < s.Length ? s.Substring(start - 1 + length) : string.Empty);
		}

		static object Str(object[] a)
		{
			if (a[0] == null)
				return null;
			int length = a.Length > 1 && a[1] != null ? Int(a[1]) : 10;
			int decimals = a.Length > 2 && a[2] != null ? Math.Min(16, Int(a[2])) : 0;
			string s = Double(a[0]).ToString("F" + decimals, CultureInfo.InvariantCulture);
			return s.Length > length ? new string('*', length) : s.PadLeft(length);
		}

		static object QuoteName(object[] a)
		{
			if (a[0] == null)
				return null;
			// Any quote character other than " or ' gives brackets here, and input of any length
			// is quoted. SQL Server also takes parentheses, angle brackets, braces and the
			// backtick, and returns NULL for other characters or for input over 128 characters.
			string q = a.Length > 1 && a[1] != null ? Text(a[1]) : "[";
			string s = Text(a[0]);
			switch (q)
			{
				case "\"": return "\"" + s.Replace("\"", "\"\"") + "\"";
				case "'": return "'" + s.Replace("'", "''") + "'";
				default: return "[" + s.Replace("]", "]]") + "]";
			}
		}

		static object Format(object[] a)
		{
			if (a[0] == null || a[1] == null)
				return null;
			object v = a[0];
			if (v is string)
			{
				DateTime d;
				if (DateTime.TryParseExact((string)v, SqlType.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
					v = d;
			}
			return string.Format(CultureInfo.InvariantCulture, "{0:" + Text(a[1]) + "}", v);
		}

		static object IsNumeric(object v)
		{
			if (v == null) return 0L;
			if (v is long || v is double) return 1L;
			double d;
			return double.TryParse(Text(v).Trim().TrimStart('$'), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d) ? 1L : 0L;
		}

		static object IsDate(object v)
		{
			if (v == null || !(v is string)) return 0L;
			try
			{
				SqlType.DateTime.Convert(v);
				return 1L;
			}
			catch (SqlError)
			{
				return 0L;
			}
		}

		static object Round(object[] a)
		{
			if (a[0] == null || a[1] == null)
				return null;
			int digits = Int(a[1]);
			bool truncate = a.Length > 2 && a[2] != null && Int(a[2]) != 0;
			if (a[0] is long)
			{
				if (digits >= 0) return a[0];
				long factor = (long)Math.Pow(10, -digits);
				long value = (long)a[0];
				return truncate ? value / factor * factor : (long)Math.Round((decimal)value / factor, MidpointRounding.AwayFromZero) * factor;
			}
			double d = Double(a[0]);
			double scale = Math.Pow(10, digits);
			if (truncate)
				return Math.Truncate(d * scale) / scale;
			if (digits >= 0 && digits <= 15)
				return (double)Math.Round((decimal)d, digits, MidpointRounding.AwayFromZero);
			return Math.Round(d * scale, MidpointRounding.AwayFromZero) / scale;
		}

		// ---- dates --------------------------------------------------------------------------------

		static string Part(string part)
		{
			switch (part.ToLowerInvariant())
			{
				case "year": case "yy": case "yyyy": return "year";
				case "quarter": case "qq": case "q": return "quarter";
				case "month": case "mm": case "m": return "month";
				case "dayofyear": case "dy": case "y": return "dayofyear";
				case "day": case "dd": case "d": return "day";
				case "week": case "wk": case "ww": return "week";
				case "weekday": case "dw": case "w": return "weekday";
				case "hour": case "hh": return "hour";
				case "minute": case "mi": case "n": return "minute";
				case "second": case "ss": case "s": return "second";
				case "millisecond": case "ms": return "millisecond";
				// SQL Server also accepts iso_week, microsecond, nanosecond and tzoffset, which
				// are rejected here with error 155.
				default: throw new SqlError(155, 15, "'" + part + "' is not a recognized datepart option.");
			}
		}

		static long DatePart(string part, DateTime d)
		{
			switch (Part(part))
			{
				case "year": return d.Year;
				case "quarter": return (d.Month - 1) / 3 + 1;
				case "month": return d.Month;
				case "dayofyear": return d.DayOfYear;
				case "day": return d.Day;
				// Weeks and weekdays always count from Sunday here. SQL Server's DATEPART follows
				// SET DATEFIRST, so with DATEFIRST 1 a Monday is weekday 1 there but 2 here.
				case "week":
				{
					int firstDay = (int)new DateTime(d.Year, 1, 1).DayOfWeek;
					return (d.DayOfYear + firstDay - 1) / 7 + 1;
				}
				case "weekday": return (int)d.DayOfWeek + 1;
				case "hour": return d.Hour;
				case "minute": return d.Minute;
				case "second": return d.Second;
				default: return d.Millisecond;
			}
		}

		static string DateName(string part, DateTime d)
		{
			switch (Part(part))
			{
				case "month": return CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(d.Month);
				case "weekday": return CultureInfo.InvariantCulture.DateTimeFormat.GetDayName(d.DayOfWeek);
				default: return DatePart(part, d).ToString(CultureInfo.InvariantCulture);
			}
		}

		static DateTime DateAdd(string part, double amount, DateTime d)
		{
			int n = (int)Math.Truncate(amount);
			try
			{
				switch (Part(part))
				{
					case "year": return d.AddYears(n);
					case "quarter": return d.AddMonths(3 * n);
					case "month": return d.AddMonths(n);
					case "dayofyear": case "day": case "weekday": return d.AddDays(n);
					case "week": return d.AddDays(7 * n);
					case "hour": return d.AddHours(n);
					case "minute": return d.AddMinutes(n);
					case "second": return d.AddSeconds(n);
					default: return d.AddMilliseconds(n);
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new SqlError(517, 16, "Adding a value to a 'datetime' column caused an overflow.");
			}
		}

		static long DateDiff(string part, DateTime a, DateTime b)
		{
			// The count is returned as a 64-bit number and never overflows. SQL Server's DATEDIFF
			// returns int and raises an error when, for example, milliseconds span more than about
			// 24 days.
			switch (Part(part))
			{
				case "year": return b.Year - a.Year;
				case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
				case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
				case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
				case "week": return (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
				case "hour": return (long)(Trim(b, TimeSpan.TicksPerHour) - Trim(a, TimeSpan.TicksPerHour)).TotalHours;
				case "minute": return (long)(Trim(b, TimeSpan.TicksPerMinute) - Trim(a, TimeSpan.TicksPerMinute)).TotalMinutes;
				case "second": return (long)(Trim(b, TimeSpan.TicksPerSecond) - Trim(a, TimeSpan.TicksPerSecond)).TotalSeconds;
				default: return (long)(Trim(b, TimeSpan.TicksPerMillisecond) - Trim(a, TimeSpan.TicksPerMillisecond)).TotalMilliseconds;
			}
		}

		static DateTime Trim(DateTime d, long unit)
		{
			return new DateTime(d.Ticks - d.Ticks % unit);
		}

		static DateTime EndOfMonth(DateTime d)
		{
			return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
		}

		// ---- CAST / CONVERT ------------------------------------------------------------------------

		public static SqlType TypeFromName(string text)
		{
			return typeNames.GetOrAdd(text, t =>
			{
				t = t.Trim();
				int open = t.IndexOf('(');
				string name = open < 0 ? t : t.Substring(0, open);
				int length = 0;
				byte precision = 0, scale = 0;
				bool hasLength = open >= 0;
				if (hasLength)
				{
					string[] args = t.Substring(open + 1, t.Length - open - 2).Split(',');
					if (args[0].Trim().Equals("max", StringComparison.OrdinalIgnoreCase))
						length = -1;
					else
					{
						length = int.Parse(args[0], CultureInfo.InvariantCulture);
						precision = (byte)Math.Min(38, length);
					}
					if (args.Length > 1)
						scale = byte.Parse(args[1], CultureInfo.InvariantCulture);
				}
				return SqlType.FromName(name, length, precision, scale, hasLength);
			});
		}

		static object Cast(object[] a, bool tryCast)
		{
			SqlType target = TypeFromName(Text(a[1]));
			int style = a.Length > 2 && a[2] != null ? Int(a[2]) : -1;
			string sourceName = a.Length > 3 && a[3] != null ? Text(a[3]) : string.Empty;
			object value = a[0];
			if (value == null)
				return null;
			try
			{
				if (sourceName.Length > 0)
				{
					SqlType source = TypeFromName(sourceName);
					if (source != null)
						value = source.FromSqlite(value);
				}
				return target.Convert(value, style);
			}
			catch (SqlError) when (tryCast)
			{
				return null;
			}
		}

		// ---- LIKE --------------------------------------------------------------------------------

		static object Like(object[] a)
		{
			if (a[0] == null || a[1] == null)
				return null;
			string escape = a.Length > 2 && a[2] != null ? Text(a[2]) : null;
			string pattern = Text(a[1]);
			Regex regex = likePatterns.GetOrAdd(pattern + "\u0001" + escape, k => new Regex(LikeRegex(pattern, escape), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant));
			return regex.IsMatch(Text(a[0])) ? 1L : 0L;
		}

		static string LikeRegex(string pattern, string escape)
		{
			StringBuilder sb = new StringBuilder("^");
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (escape != null && escape.Length > 0 && c == escape[0] && i + 1 < pattern.Length)
				{
					sb.Append(Regex.Escape(pattern[++i].ToString()));
					continue;
				}
				switch (c)
				{
					case '%': sb.Append(".*"); break;
					case '_': sb.Append('.'); break;
					case '[':
					{
						int end = pattern.IndexOf(']', i + 1);
						if (end < 0) { sb.Append("\\["); break; }
						string set = pattern.Substring(i + 1, end - i - 1);
						bool negate = set.StartsWith("^");
						if (negate) set = set.Substring(1);
						StringBuilder cls = new StringBuilder();
						foreach (char ch in set)
							cls.Append(ch == '-' ? "-" : Regex.Escape(ch.ToString()).Replace("]", "\\]"));
						sb.Append("[" + (negate ? "^" : string.Empty) + cls + "]");
						i = end;
						break;
					}
					default: sb.Append(Regex.Escape(c.ToString())); break;
				}
			}
			return sb.Append('$').ToString();
		}

		// ---- catalog helpers ---------------------------------------------------------------------

		static object DeclInfo(string decl, string what)
		{
			SqlType type = decl == "INTEGER" ? SqlType.Int : SqlType.FromDecl(decl);
			if (type == null)
				return null;
			switch (what)
			{
				case "name": return type.Name;
				case "system_type_id":
					switch (type.Kind)
					{
						case SqlKind.Int: return 56L; case SqlKind.BigInt: return 127L; case SqlKind.SmallInt: return 52L; case SqlKind.TinyInt: return 48L;
						case SqlKind.Bit: return 104L; case SqlKind.Float: return 62L; case SqlKind.Real: return 59L; case SqlKind.Decimal: return 106L;
						case SqlKind.Money: return 60L; case SqlKind.SmallMoney: return 122L; case SqlKind.DateTime: return 61L; case SqlKind.SmallDateTime: return 58L;
						case SqlKind.Date: return 40L; case SqlKind.UniqueIdentifier: return 36L; case SqlKind.NVarChar: return 231L; case SqlKind.VarChar: return 167L;
						case SqlKind.NChar: return 239L; case SqlKind.Char: return 175L; case SqlKind.NText: return 99L; case SqlKind.Text: return 35L;
						case SqlKind.VarBinary: return 165L; case SqlKind.Binary: return 173L; case SqlKind.Image: return 34L; case SqlKind.Xml: return 241L;
						default: return 98L;
					}
				case "max_length":
					if (type.IsString || type.IsBinary)
						return type.Length < 0 ? -1L : (long)(type.IsUnicode ? 2 * type.Length : type.Length);
					switch (type.Kind)
					{
						case SqlKind.BigInt: case SqlKind.Float: case SqlKind.Money: case SqlKind.DateTime: return 8L;
						case SqlKind.Int: case SqlKind.Real: case SqlKind.SmallMoney: case SqlKind.SmallDateTime: return 4L;
						case SqlKind.SmallInt: return 2L;
						case SqlKind.UniqueIdentifier: return 16L;
						// Decimal is always 17 bytes here. SQL Server's max_length for decimal
						// falls with precision, so decimal(18,2) is 9.
						case SqlKind.Decimal: return 17L;
						case SqlKind.Date: return 3L;
						default: return 1L;
					}
				case "character_maximum_length":
					return type.IsString || type.IsBinary ? (object)(long)type.Length : null;
				case "precision":
				case "numeric_precision":
					if (type.Kind == SqlKind.Decimal) return (long)type.Precision;
					if (type.Kind == SqlKind.Int) return 10L;
					if (type.Kind == SqlKind.BigInt) return 19L;
					if (type.Kind == SqlKind.SmallInt) return 5L;
					if (type.Kind == SqlKind.TinyInt) return 3L;
					if (type.Kind == SqlKind.Money) return 19L;
					if (type.Kind == SqlKind.Float) return 53L;
					return what == "precision" ? (object)0L : null;
				case "scale":
				case "numeric_scale":
					if (type.IsDecimal) return (long)(type.Kind == SqlKind.Decimal ? type.Scale : 4);
					if (type.IsInteger) return 0L;
					return what == "scale" ? (object)0L : null;
			}
			return null;
		}

		static object ColumnLength(Session session, object[] a)
		{
			if (a[0] == null || a[1] == null)
				return null;
			TableInfo table = session.Table(ObjectName(Text(a[0])));
			ColumnInfo column = table == null ? null : table.Column(Text(a[1]));
			if (column == null || column.Type == null)
				return null;
			return DeclInfo(column.Type.SqliteDecl, "max_length");
		}

		/// <summary>RAISERROR's message with its %s / %d placeholders filled in.</summary>
		public static string FormatMessage(string format, List<object> args)
		{
			StringBuilder sb = new StringBuilder();
			int next = 0;
			for (int i = 0; i < format.Length; i++)
			{
				char c = format[i];
				if (c != '%' || i + 1 >= format.Length)
				{
					sb.Append(c);
					continue;
				}
				if (format[i + 1] == '%')
				{
					sb.Append('%');
					i++;
					continue;
				}
				int j = i + 1;
				// Flags, width and precision are skipped and never applied, so %5d prints the bare
				// value here. SQL Server's RAISERROR pads it to five characters.
				while (j < format.Length && "-+ #0123456789.lhI".IndexOf(format[j]) >= 0)
					j++;
				if (j < format.Length && "sdiuoxX".IndexOf(format[j]) >= 0)
				{
					object value = next < args.Count ? args[next++] : null;
					sb.Append(value == null ? "(null)" : Text(value));
					i = j;
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
