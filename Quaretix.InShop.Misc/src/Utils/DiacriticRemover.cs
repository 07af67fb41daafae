using System;
using System.Globalization;
using System.Text;

namespace Quaretix.Utils
{
	/// <summary>
	/// Odstraneni diakritiky a prevod nazvu na identifikator (texty, schemata, nazvy souboru).
	/// </summary>
	public static class DiacriticRemover
	{
		/// <summary>
		/// "Žluté kolo" -> "Zlute kolo": rozlozi znaky (FormD) a vypusti diakriticka znamenka.
		/// </summary>
		public static string RemoveDiacritic(string text)
		{
			if (string.IsNullOrEmpty(text))
				return string.Empty;

			string decomposed = text.Normalize(NormalizationForm.FormD);
			StringBuilder sb = new StringBuilder(decomposed.Length);

			foreach (char c in decomposed)
				if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
					sb.Append(c);

			return sb.ToString().Normalize(NormalizationForm.FormC);
		}

		/// <summary>
		/// "Žluté kolo - 2" -> "Zlute_kolo_2": bez diakritiky, mezery a pomlcky jako '_', ostatni znaky mimo
		/// pismena, cislice a '_' se vypusti; '_' na zacatku a na konci se odstrani.
		/// </summary>
		public static string NormalizeToStringIdentifier(string text)
		{
			string plain = RemoveDiacritic(text);
			StringBuilder sb = new StringBuilder(plain.Length);

			foreach (char c in plain)
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_')
					sb.Append(c);
				else if (char.IsWhiteSpace(c) || c == '-')
				{
					if (sb.Length > 0 && sb[sb.Length - 1] != '_')
						sb.Append('_');
				}
			}

			return sb.ToString().Trim('_');
		}
	}
}
