// Stand-in data-file format of the MON2kDBE stand-in (the real component's .dat format is its
// own): UTF-8 text, the first line "MON2kDBE TABLE", the second the column names, then one record
// a line; fields are separated by tabs, with \t, \n, \r and \\ escaped and \N for a null field.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MON2kDBE
{
	public class DatFile
	{
		public const string Header = "MON2kDBE TABLE";

		public string[] Columns;
		public List<string[]> Rows = new List<string[]>();

		public DatFile(params string[] columns)
		{
			Columns = columns;
		}

		/// <summary>Reads a table file; null when the file is not of this format.</summary>
		public static DatFile Read(string path)
		{
			string[] lines = File.ReadAllLines(path, Encoding.UTF8);
			if (lines.Length < 2 || lines[0] != Header)
				return null;
			DatFile file = new DatFile(Split(lines[1]));
			for (int i = 2; i < lines.Length; i++)
			{
				if (lines[i].Length == 0)
					continue;
				string[] fields = Split(lines[i]);
				if (fields.Length != file.Columns.Length)
					return null;
				file.Rows.Add(fields);
			}
			return file;
		}

		public void Write(string path)
		{
			StringBuilder text = new StringBuilder();
			text.Append(Header).Append('\n').Append(Join(Columns)).Append('\n');
			foreach (string[] row in Rows)
				text.Append(Join(row)).Append('\n');
			File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
		}

		private static string Join(string[] fields)
		{
			StringBuilder line = new StringBuilder();
			for (int i = 0; i < fields.Length; i++)
			{
				if (i > 0)
					line.Append('\t');
				if (fields[i] == null)
				{
					line.Append("\\N");
					continue;
				}
				foreach (char c in fields[i])
				{
					switch (c)
					{
						case '\\': line.Append("\\\\"); break;
						case '\t': line.Append("\\t"); break;
						case '\n': line.Append("\\n"); break;
						case '\r': line.Append("\\r"); break;
						default: line.Append(c); break;
					}
				}
			}
			return line.ToString();
		}

		private static string[] Split(string line)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool isNull = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '\t')
				{
					fields.Add(isNull ? null : field.ToString());
					field.Length = 0;
					isNull = false;
				}
				else if (c == '\\' && i + 1 < line.Length)
				{
					char e = line[++i];
					switch (e)
					{
						case 't': field.Append('\t'); break;
						case 'n': field.Append('\n'); break;
						case 'r': field.Append('\r'); break;
						case 'N': isNull = true; break;
						default: field.Append(e); break;
					}
				}
				else
					field.Append(c);
			}
			fields.Add(isNull ? null : field.ToString());
			return fields.ToArray();
		}
	}
}
