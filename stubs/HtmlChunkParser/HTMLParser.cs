// Stand-in for an outside HTML chunk parser (class HTMLParser, after the Majestic-12 HTML parser),
// which no package registry serves. Only what its callers use (Quaretix.InShop.Designer.UrlReferences:
// OtherUrlReferences.LoadAndParsePage and UrlReferenceControl.DoParsePage): the page is cut into
// chunks (text, open tag, close tag, comment, script/style body) read one by one with ParseNext.
// Written from those callers; it lives in the namespace the callers import.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
	public enum HTMLchunkType
	{
		Text,
		OpenTag,
		CloseTag,
		Comment,
		/// <summary>
		/// The body of a script or style element, returned whole and never parsed for tags.
		/// </summary>
		Script
	}

	/// <summary>
	/// One piece of the page. Tag names and parameter names are lower case; parameters without a
	/// value have an empty value.
	/// </summary>
	public class HTMLchunk
	{
		public HTMLchunkType oType;
		/// <summary>
		/// Tag name for tags; empty otherwise.
		/// </summary>
		public string sTag = string.Empty;
		/// <summary>
		/// The tag is written as its own closure: &lt;br/&gt;.
		/// </summary>
		public bool bEndClosure;
		/// <summary>
		/// Raw text of the chunk as it stands in the page, when the parser keeps it (bKeepRawHTML),
		/// and always for text, comments and script bodies.
		/// </summary>
		public string oHTML = string.Empty;
		/// <summary>
		/// Parameters by index, in the order written (filled in either mode).
		/// </summary>
		public int iParams;
		public string[] sParams = new string[0];
		public string[] sValues = new string[0];
		/// <summary>
		/// Parameters in hash mode only: name to value (names lower case, first one wins); null
		/// when chunk hash mode is off.
		/// </summary>
		public Hashtable oParams;

		/// <summary>
		/// Value of the named parameter (any mode), or null.
		/// </summary>
		public string GetParamValue(string name)
		{
			if (oParams != null)
				return oParams[name.ToLower()] as string;
			for (int i = 0; i < iParams; i++)
				if (string.Compare(sParams[i], name, true) == 0)
					return sValues[i];
			return null;
		}

		/// <summary>
		/// Sets the named parameter, adding it when missing (array mode keeps the order).
		/// </summary>
		public void SetParamValue(string name, string value)
		{
			name = name.ToLower();
			if (oParams != null)
				oParams[name] = value;
			for (int i = 0; i < iParams; i++)
				if (sParams[i] == name)
				{
					sValues[i] = value;
					return;
				}
			AddArrayParam(name, value);
		}

		internal void AddArrayParam(string name, string value)
		{
			Array.Resize(ref sParams, iParams + 1);
			Array.Resize(ref sValues, iParams + 1);
			sParams[iParams] = name;
			sValues[iParams] = value;
			iParams++;
		}

		/// <summary>
		/// Writes the chunk back as HTML; tags are rebuilt from the name and parameters, with
		/// values in double quotes.
		/// </summary>
		public string GenerateHTML()
		{
			switch (oType)
			{
				case HTMLchunkType.OpenTag:
					StringBuilder sb = new StringBuilder("<" + sTag);
					for (int i = 0; i < iParams; i++)
					{
						sb.Append(' ').Append(sParams[i]);
						if (sValues[i] != null)
							sb.Append("=\"").Append(sValues[i].Replace("\"", "&quot;")).Append('"');
					}
					sb.Append(bEndClosure ? " />" : ">");
					return sb.ToString();
				case HTMLchunkType.CloseTag:
					return "</" + sTag + ">";
				default:
					return oHTML;
			}
		}
	}

	public class HTMLParser
	{
		private readonly string html;
		private int pos = 0;
		private bool hashMode = true;
		/// <summary>
		/// Name of the element whose body is read next as one Script chunk.
		/// </summary>
		private string rawElement = null;

		/// <summary>
		/// Keep each chunk's raw text in oHTML (tags too).
		/// </summary>
		public bool bKeepRawHTML = false;

		/// <summary>
		/// The file the page came from; the parser only keeps it for its caller.
		/// </summary>
		public string Filename;

		public HTMLParser(string html)
		{
			this.html = html ?? string.Empty;
		}

		/// <summary>
		/// On (the default): parameters are also put in oParams, a hashtable. Off: only the
		/// sParams/sValues arrays are filled.
		/// </summary>
		public void SetChunkHashMode(bool hashMode)
		{
			this.hashMode = hashMode;
		}

		/// <summary>
		/// The next chunk, or null at the end of the page.
		/// </summary>
		public HTMLchunk ParseNext()
		{
			if (pos >= html.Length)
				return null;
			HTMLchunk chunk = new HTMLchunk();
			int start = pos;

			if (rawElement != null)
			{
				int end = html.IndexOf("</" + rawElement, pos, StringComparison.OrdinalIgnoreCase);
				if (end < 0)
					end = html.Length;
				rawElement = null;
				if (end > pos)
				{
					chunk.oType = HTMLchunkType.Script;
					chunk.oHTML = html.Substring(pos, end - pos);
					pos = end;
					return chunk;
				}
			}

			if (html[pos] != '<' || pos + 1 >= html.Length || !(char.IsLetter(html[pos + 1]) || html[pos + 1] == '/' || html[pos + 1] == '!' || html[pos + 1] == '?'))
			{
				// Text up to the next tag start.
				int next = pos + 1;
				while (true)
				{
					next = html.IndexOf('<', next);
					if (next < 0 || (next + 1 < html.Length && (char.IsLetter(html[next + 1]) || html[next + 1] == '/' || html[next + 1] == '!' || html[next + 1] == '?')))
						break;
					next++;
				}
				if (next < 0)
					next = html.Length;
				chunk.oType = HTMLchunkType.Text;
				chunk.oHTML = html.Substring(pos, next - pos);
				pos = next;
				return chunk;
			}

			if (string.CompareOrdinal(html, pos, "<!--", 0, 4) == 0)
			{
				int end = html.IndexOf("-->", pos + 4, StringComparison.Ordinal);
				pos = end < 0 ? html.Length : end + 3;
				chunk.oType = HTMLchunkType.Comment;
				chunk.oHTML = html.Substring(start, pos - start);
				return chunk;
			}
			if (html[pos + 1] == '!' || html[pos + 1] == '?')
			{
				// Declarations (<!DOCTYPE ...>) and processing instructions come back as comments.
				int end = html.IndexOf('>', pos);
				pos = end < 0 ? html.Length : end + 1;
				chunk.oType = HTMLchunkType.Comment;
				chunk.oHTML = html.Substring(start, pos - start);
				return chunk;
			}

			bool close = html[pos + 1] == '/';
			pos += close ? 2 : 1;
			int nameStart = pos;
			while (pos < html.Length && !char.IsWhiteSpace(html[pos]) && html[pos] != '>' && html[pos] != '/')
				pos++;
			chunk.sTag = html.Substring(nameStart, pos - nameStart).ToLower();
			chunk.oType = close ? HTMLchunkType.CloseTag : HTMLchunkType.OpenTag;
			if (hashMode)
				chunk.oParams = new Hashtable();

			// Parameters: name, name=value, name="value", name='value'.
			while (pos < html.Length && html[pos] != '>')
			{
				char c = html[pos];
				if (char.IsWhiteSpace(c))
				{
					pos++;
					continue;
				}
				if (c == '/')
				{
					pos++;
					if (pos < html.Length && html[pos] == '>')
						chunk.bEndClosure = true;
					continue;
				}
				int ns = pos;
				while (pos < html.Length && !char.IsWhiteSpace(html[pos]) && html[pos] != '=' && html[pos] != '>' && !(html[pos] == '/' && pos + 1 < html.Length && html[pos + 1] == '>'))
					pos++;
				string name = html.Substring(ns, pos - ns).ToLower();
				while (pos < html.Length && char.IsWhiteSpace(html[pos]))
					pos++;
				string value = string.Empty;
				if (pos < html.Length && html[pos] == '=')
				{
					pos++;
					while (pos < html.Length && char.IsWhiteSpace(html[pos]))
						pos++;
					if (pos < html.Length && (html[pos] == '"' || html[pos] == '\''))
					{
						char quote = html[pos];
						int end = html.IndexOf(quote, pos + 1);
						if (end < 0)
							end = html.Length;
						value = html.Substring(pos + 1, end - pos - 1);
						pos = Math.Min(end + 1, html.Length);
					}
					else
					{
						int vs = pos;
						while (pos < html.Length && !char.IsWhiteSpace(html[pos]) && html[pos] != '>')
							pos++;
						value = html.Substring(vs, pos - vs);
					}
				}
				if (name.Length == 0)
					continue;
				if (!close)
				{
					chunk.AddArrayParam(name, value);
					if (hashMode && !chunk.oParams.ContainsKey(name))
						chunk.oParams[name] = value;
				}
			}
			if (pos < html.Length)
				pos++;
			if (bKeepRawHTML)
				chunk.oHTML = html.Substring(start, pos - start);

			if (!close && !chunk.bEndClosure && (chunk.sTag == "script" || chunk.sTag == "style"))
				rawElement = chunk.sTag;
			return chunk;
		}
	}
}
