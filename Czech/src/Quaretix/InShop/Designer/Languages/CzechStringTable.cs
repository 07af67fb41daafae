using System;
using System.IO;
using System.Text;

namespace Quaretix.InShop.Designer.Languages {

	/// <summary>
	/// The main Czech table of numbered texts, read by Czech.GetString(int): the text with ID n is
	/// strings[n], and an ID past the end gives an empty string. The texts are in the embedded
	/// CzechStringTable.txt, one "ID&lt;TAB&gt;text" line each ("\n" in a text is a line break); an ID
	/// without a line has an empty text.
	/// </summary>
	public class CzechStringTable {
		public CzechStringTable() {
		}

		public static readonly string[] strings = Load();

		static string[] Load() {
			string[] lines;
			using (Stream stream = typeof(CzechStringTable).Assembly.GetManifestResourceStream("Quaretix.InShop.Designer.Languages.CzechStringTable.txt"))
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
				lines = reader.ReadToEnd().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			int count = 0;
			foreach (string line in lines)
				count = Math.Max(count, Int32.Parse(line.Substring(0, line.IndexOf('\t'))) + 1);
			string[] result = new string[count];
			for (int i = 0; i < count; i++)
				result[i] = String.Empty;
			foreach (string line in lines) {
				int tab = line.IndexOf('\t');
				result[Int32.Parse(line.Substring(0, tab))] = line.Substring(tab + 1).Replace("\\n", "\n");
			}
			return result;
		}
	}
}
