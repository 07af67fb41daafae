// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader in the forked form the data-exchange parts
// were written against (QuoteHandlingMethod, 8-argument constructor), outside code that no package
// registry serves. Only the members its callers use (RalsaRel, Quaretix.InShop.DataExchange,
// DataExchange.exe, the exchange wizard); the parsing is written from those callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
	/// <summary>
	/// How the quote character is treated. None: it is an ordinary character. Strict: a field
	/// starting with it is quoted, a doubled quote (or escape + quote) inside stands for one quote,
	/// and anything but a delimiter or line end after the closing quote, or a quote left open, is a
	/// MalformedCsvException. The other methods read quoted fields the same way but never fail on
	/// stray quotes: text after a closing quote is kept as part of the field, and an open quote
	/// ends with the record.
	/// </summary>
	public enum QuoteHandlingMethod
	{
		None,
		Strict,
		Lenient,
		Ignore,
		Accepted,
		FieldsWithoutQuotes
	}

	/// <summary>
	/// What reading a field gives when the current record is shorter than FieldCount.
	/// </summary>
	public enum MissingFieldAction
	{
		ParseError,
		ReplaceByEmpty,
		ReplaceByNull
	}

	public class MalformedCsvException : Exception
	{
		public MalformedCsvException(string message) : base(message) { }
	}

	/// <summary>
	/// The header record names one column twice (compared as GetFieldIndex does, ignoring case).
	/// </summary>
	public class DuplicateColumnNameException : Exception
	{
		private string _columnName;

		public DuplicateColumnNameException(string columnName)
			: base(string.Format("Column '{0}' is named more than once in the header.", columnName))
		{
			_columnName = columnName;
		}

		public string ColumnName
		{
			get { return _columnName; }
		}
	}

	/// <summary>
	/// Forward-only reader of delimited text. Empty lines and lines starting with the comment
	/// character are skipped; with headers, the first record read names the fields.
	/// </summary>
	public class CsvReader : IDisposable
	{
		private TextReader _reader;
		private bool _hasHeaders;
		private char _delimiter;
		private char _quote;
		private QuoteHandlingMethod _quoteHandling;
		private char _escape;
		private char _comment;
		private bool _trimSpaces;

		private bool _initialized;
		private string[] _headers = new string[0];
		private Dictionary<string, int> _headerIndexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private int _fieldCount;
		private string[] _pending;
		private string[] _fields;
		private long _currentRecordIndex = -1;

		public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
			: this(reader, hasHeaders, delimiter, '"', QuoteHandlingMethod.Strict, '"', '#', true)
		{
		}

		public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, QuoteHandlingMethod quoteHandling)
			: this(reader, hasHeaders, delimiter, quote, quoteHandling, '"', '#', true)
		{
		}

		/// <param name="trimSpaces">spaces and tabs around unquoted fields, and outside the quotes of quoted ones, are dropped</param>
		public CsvReader(TextReader reader, bool hasHeaders, char delimiter, char quote, QuoteHandlingMethod quoteHandling, char escape, char comment, bool trimSpaces)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			_reader = reader;
			_hasHeaders = hasHeaders;
			_delimiter = delimiter;
			_quote = quote;
			_quoteHandling = quoteHandling;
			_escape = escape;
			_comment = comment;
			_trimSpaces = trimSpaces;
			SupportsMultiline = true;
			MissingFieldAction = MissingFieldAction.ParseError;
		}

		/// <summary>
		/// Whether a quoted field may run over a line end.
		/// </summary>
		public bool SupportsMultiline { get; set; }

		public MissingFieldAction MissingFieldAction { get; set; }

		public QuoteHandlingMethod QuoteHandling
		{
			get { return _quoteHandling; }
		}

		public bool HasHeaders
		{
			get { return _hasHeaders; }
		}

		/// <summary>
		/// Index of the current data record, counted from 0; -1 before the first one is read.
		/// </summary>
		public long CurrentRecordIndex
		{
			get { return _currentRecordIndex; }
		}

		/// <summary>
		/// Number of header fields, or without headers the number of fields of the first record.
		/// </summary>
		public int FieldCount
		{
			get { EnsureInitialized(); return _fieldCount; }
		}

		public string[] GetFieldHeaders()
		{
			EnsureInitialized();
			return (string[])_headers.Clone();
		}

		/// <summary>
		/// Index of the named field (case-insensitive), -1 when there is no such header.
		/// </summary>
		public int GetFieldIndex(string header)
		{
			EnsureInitialized();
			int index;
			if (header != null && _headerIndexes.TryGetValue(header, out index)) return index;
			return -1;
		}

		public bool ReadNextRecord()
		{
			EnsureInitialized();
			string[] record;
			if (_pending != null)
			{
				record = _pending;
				_pending = null;
			}
			else record = ReadRecord();
			if (record == null) return false;
			_fields = record;
			_currentRecordIndex++;
			return true;
		}

		/// <summary>
		/// Reads forward to the given record index; false when it lies behind or past the end.
		/// </summary>
		public bool MoveTo(long record)
		{
			if (record < _currentRecordIndex) return false;
			while (_currentRecordIndex < record)
			{
				if (!ReadNextRecord()) return false;
			}
			return true;
		}

		public string this[int field]
		{
			get
			{
				if (_fields == null) throw new InvalidOperationException("No current record: call ReadNextRecord first.");
				if (field < 0 || (field >= _fields.Length && field >= _fieldCount)) throw new ArgumentOutOfRangeException("field", field, "No such field.");
				if (field < _fields.Length) return _fields[field];
				switch (MissingFieldAction)
				{
					case MissingFieldAction.ReplaceByEmpty:
						return string.Empty;
					case MissingFieldAction.ReplaceByNull:
						return null;
					default:
						throw new MalformedCsvException(string.Format("Record {0} has no field {1}.", _currentRecordIndex, field));
				}
			}
		}

		public string this[string field]
		{
			get
			{
				if (!_hasHeaders) throw new InvalidOperationException("The reader has no headers.");
				int index = GetFieldIndex(field);
				if (index < 0) throw new ArgumentException(string.Format("'{0}' field header not found.", field), "field");
				return this[index];
			}
		}

		/// <summary>
		/// Copies the FieldCount fields of the current record to array, from index 0.
		/// </summary>
		public void CopyCurrentRecordTo(string[] array)
		{
			if (array == null) throw new ArgumentNullException("array");
			for (int i = 0; i < _fieldCount; i++) array[i] = this[i];
		}

		public void Dispose()
		{
			if (_reader != null)
			{
				_reader.Dispose();
				_reader = null;
			}
		}

		private void EnsureInitialized()
		{
			if (_initialized) return;
			_initialized = true;
			string[] first = ReadRecord();
			if (_hasHeaders)
			{
				if (first != null) _headers = first;
				for (int i = 0; i < _headers.Length; i++)
				{
					if (_headerIndexes.ContainsKey(_headers[i])) throw new DuplicateColumnNameException(_headers[i]);
					_headerIndexes.Add(_headers[i], i);
				}
				_fieldCount = _headers.Length;
			}
			else
			{
				_pending = first;
				_fieldCount = first == null ? 0 : first.Length;
			}
		}

		private bool Strict
		{
			get { return _quoteHandling == QuoteHandlingMethod.Strict; }
		}

		private bool IsSpace(int c)
		{
			return (c == ' ' || c == '\t') && c != _delimiter;
		}

		private static bool IsLineEnd(int c)
		{
			return c == '\r' || c == '\n';
		}

		/// <summary>
		/// Consumes "\r\n", "\r" or "\n".
		/// </summary>
		private void ReadLineEnd()
		{
			int c = _reader.Read();
			if (c == '\r' && _reader.Peek() == '\n') _reader.Read();
		}

		private string[] ReadRecord()
		{
			if (_reader == null) return null;
			while (true)
			{
				int c = _reader.Peek();
				if (c == -1) return null;
				if (IsLineEnd(c)) { ReadLineEnd(); continue; }
				if (c == _comment)
				{
					while (c != -1 && !IsLineEnd(c)) { _reader.Read(); c = _reader.Peek(); }
					continue;
				}
				break;
			}
			List<string> fields = new List<string>();
			bool endOfRecord;
			do
			{
				fields.Add(ReadField(out endOfRecord));
			} while (!endOfRecord);
			return fields.ToArray();
		}

		private string ReadField(out bool endOfRecord)
		{
			StringBuilder sb = new StringBuilder();
			if (_trimSpaces) while (IsSpace(_reader.Peek())) _reader.Read();

			if (_quoteHandling != QuoteHandlingMethod.None && _reader.Peek() == _quote)
			{
				_reader.Read();
				while (true)
				{
					int c = _reader.Read();
					if (c == -1)
					{
						if (Strict) throw new MalformedCsvException(string.Format("Quoted field not closed at the end of record {0}.", _currentRecordIndex + 1));
						endOfRecord = true;
						return sb.ToString();
					}
					if (c == _quote || (c == _escape && _reader.Peek() == _quote))
					{
						if (_reader.Peek() == _quote) { _reader.Read(); sb.Append(_quote); continue; }
						break;
					}
					if (IsLineEnd(c) && !SupportsMultiline)
					{
						if (Strict) throw new MalformedCsvException(string.Format("Quoted field not closed at the end of line of record {0}.", _currentRecordIndex + 1));
						if (c == '\r' && _reader.Peek() == '\n') _reader.Read();
						endOfRecord = true;
						return sb.ToString();
					}
					sb.Append((char)c);
				}
				if (_trimSpaces) while (IsSpace(_reader.Peek())) _reader.Read();
				int next = _reader.Peek();
				if (next == -1 || IsLineEnd(next))
				{
					if (next != -1) ReadLineEnd();
					endOfRecord = true;
					return sb.ToString();
				}
				if (next == _delimiter)
				{
					_reader.Read();
					endOfRecord = false;
					return sb.ToString();
				}
				if (Strict) throw new MalformedCsvException(string.Format("Unexpected character '{0}' after a quoted field in record {1}.", (char)next, _currentRecordIndex + 1));
			}

			while (true)
			{
				int c = _reader.Peek();
				if (c == -1 || IsLineEnd(c))
				{
					if (c != -1) ReadLineEnd();
					endOfRecord = true;
					break;
				}
				_reader.Read();
				if (c == _delimiter)
				{
					endOfRecord = false;
					break;
				}
				sb.Append((char)c);
			}
			string value = sb.ToString();
			if (_trimSpaces) value = value.TrimEnd(' ', '\t');
			return value;
		}
	}
}
