// Stand-in for the table class of the Money S3 data-file COM component (MON2kDBE.dll), which
// these machines lack. Written from its callers in Quaretix.InShop.MoneyConnectors
// (MoneyDatFileAccess and its ini/price-list subclasses): the members of the component's table
// interface they call, over a small text format of this stand-in's own (see DatFile). Programs
// create it by its class ID through COM: ole32.c in this folder is the CoCreateInstance that Mono's
// COM interop calls, registered for the user's Mono programs by register.sh.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MON2kDBE
{
	/// <summary>
	/// The component's table interface (IBFTable8 of its type library): its interface ID, and the
	/// members the connector calls in the order of their places in the interface.
	/// </summary>
	[ComVisible(true), Guid("68CD566F-6739-4842-9883-76F5F673850E"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBFTable8
	{
		[DispId(2)] int Open([In, Optional, MarshalAs(UnmanagedType.Struct)] object Source);
		[DispId(3)] void Close();
		bool EOF { [DispId(5)] get; }
		[DispId(7)] int Top();
		[DispId(11)] int Next();
		[DispId(15)] int Update();
		[IndexerName("Value")]
		object this[[In, MarshalAs(UnmanagedType.BStr)] string Index]
		{
			[DispId(17)] [return: MarshalAs(UnmanagedType.Struct)] get;
			[DispId(17)] [param: In, MarshalAs(UnmanagedType.Struct)] set;
		}
		[DispId(24)] void Append();
		[DispId(28)] int LockRec();
		[DispId(29)] int UnlockRec();
		int ColCount { [DispId(48)] get; }
		[SpecialName, DispId(49)] [return: MarshalAs(UnmanagedType.BStr)] string get_ColName([In] int Index);
		[DispId(52)] int MultiSeek2([In, MarshalAs(UnmanagedType.Struct)] object Value1, [In, MarshalAs(UnmanagedType.Struct)] object Value2);
	}

	/// <summary>
	/// One open data file: a cursor over its records, edits of the current record under a record
	/// lock, written back to the file by Update.
	/// </summary>
	[ComVisible(true), Guid(ClassId), ClassInterface(ClassInterfaceType.None)]
	public class BFTableClass : IBFTable8
	{
		public const string ClassId = "86BCE057-6381-4224-A0BD-25E115FBAD94";

		/// <summary>Open: the file is missing.</summary>
		public const int ErrFileNotFound = 2;
		/// <summary>Open: the file is not a table of this format.</summary>
		public const int ErrBadFormat = 3;
		/// <summary>Update: the current record is not locked, or there is none.</summary>
		public const int ErrNotLocked = 4;
		/// <summary>MultiSeek2: a record with both key values was found and is current.</summary>
		public const int SeekFound = 7;
		/// <summary>MultiSeek2: no record has both key values; the cursor is at EOF.</summary>
		public const int SeekNotFound = 8;

		private string _path;
		private DatFile _file;
		private int _position;
		private bool _locked;

		/// <summary>
		/// What the stand-in's CoCreateInstance (ole32.c) calls for a class ID: a new table as a COM
		/// object (its IUnknown), or zero when the class ID is not this class's.
		/// </summary>
		public static IntPtr CreateInstance(string classId)
		{
			if (new Guid(classId) != new Guid(ClassId))
				return IntPtr.Zero;
			return Marshal.GetIUnknownForObject(new BFTableClass());
		}

		public int Open(object Source)
		{
			string path = Convert.ToString(Source);
			if (!System.IO.File.Exists(path))
				return ErrFileNotFound;
			DatFile file = DatFile.Read(path);
			if (file == null)
				return ErrBadFormat;
			_path = path;
			_file = file;
			_position = 0;
			_locked = false;
			return 0;
		}

		public void Close()
		{
			_file = null;
			_path = null;
			_locked = false;
		}

		public bool EOF
		{
			get { return _file == null || _position >= _file.Rows.Count; }
		}

		public int Top()
		{
			_position = 0;
			return 0;
		}

		public int Next()
		{
			if (_position < _file.Rows.Count)
				_position++;
			return EOF ? 1 : 0;
		}

		/// <summary>Writes the table with the current record's edits back to its file.</summary>
		public int Update()
		{
			if (!_locked || EOF)
				return ErrNotLocked;
			_file.Write(_path);
			return 0;
		}

		public object this[string Index]
		{
			get { return CurrentRow()[Column(Index)]; }
			set
			{
				if (!_locked)
					throw new InvalidOperationException("Záznam není uzamčen.");
				object cell = value;
				CurrentRow()[Column(Index)] = cell == null ? null : Convert.ToString(cell);
			}
		}

		/// <summary>Adds an empty record at the end and makes it current.</summary>
		public void Append()
		{
			_file.Rows.Add(new string[_file.Columns.Length]);
			_position = _file.Rows.Count - 1;
		}

		public int LockRec()
		{
			_locked = true;
			return 0;
		}

		public int UnlockRec()
		{
			_locked = false;
			return 0;
		}

		public int ColCount
		{
			get { return _file.Columns.Length; }
		}

		public string get_ColName(int Index)
		{
			return _file.Columns[Index];
		}

		/// <summary>
		/// Seeks the record whose first two columns (the table's key) equal the values, ignoring case.
		/// </summary>
		public int MultiSeek2(object Value1, object Value2)
		{
			string key1 = Convert.ToString(Value1), key2 = Convert.ToString(Value2);
			for (int i = 0; i < _file.Rows.Count; i++)
			{
				if (string.Equals(_file.Rows[i][0], key1, StringComparison.OrdinalIgnoreCase)
					&& string.Equals(_file.Rows[i][1], key2, StringComparison.OrdinalIgnoreCase))
				{
					_position = i;
					return SeekFound;
				}
			}
			_position = _file.Rows.Count;
			return SeekNotFound;
		}

		private string[] CurrentRow()
		{
			if (EOF)
				throw new InvalidOperationException("Tabulka nemá aktuální záznam.");
			return _file.Rows[_position];
		}

		private int Column(string name)
		{
			for (int i = 0; i < _file.Columns.Length; i++)
				if (string.Equals(_file.Columns[i], name, StringComparison.OrdinalIgnoreCase))
					return i;
			throw new ArgumentException(string.Format("Tabulka nemá sloupec {0}.", name));
		}
	}
}
