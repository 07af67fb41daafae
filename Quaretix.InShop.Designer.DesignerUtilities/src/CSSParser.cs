/*
 * Reads CSS text into an ordered list of style rules and top-level comments, plus separate lists
 * of at-rules and "@name: value" variables, lets callers query and edit that model, and writes it
 * back out as text. Parse runs a token-driven state machine over a StringTokenizer, collecting
 * token text in a stack of string buffers until a delimiter such as '{', ':', ';' or '}' turns the
 * buffered text into a selector, property name, value or at-rule. After tokenizing, Parse reads
 * parser options from an XML block kept inside a comment, may split comma-separated selectors into
 * single ones, and names each comment after the style that follows it. GetInnerText walks the same
 * lists to rebuild CSS, writing the XML config comment first and the at-rules right after it.
 * ProcessCssUpdatesByList applies batches of named edit commands and collects one result per
 * affected item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;


namespace Quaretix.InShop.Designer.DesignerUtilities
{
	/// <summary>
	/// Holds one parsed stylesheet; Styles, AtRules and Variables hand out the live collections, so
	/// edits made through them appear in the next InnerText read.
	/// </summary>
	public class CSSParser
	{
		/// <summary>
		/// Tag searched for inside comments to find the XML config block, matched as "&lt;tag&gt;"
		/// and "&lt;/tag&gt;" by plain substring search; getCssParserOptions still reads its
		/// options at the fixed path css/parseroptions.
		/// </summary>
		private string configXMLElementName = "css";
		/// <summary>
		/// Style rules and Comment entries together, in document order; this order is the output
		/// order of GetInnerText.
		/// </summary>
		private List<BaseStyle> styles;
		/// <summary>
		/// Parse can only clear this flag, when the config XML says not to split; only the property
		/// setter sets it back to true.
		/// </summary>
		private bool _splitMoreSelectors = true;
		/// <summary>
		/// Affects output only: true writes each rule on one line with spaces as separators, false
		/// uses CRLF and tab indentation.
		/// </summary>
		private bool _OneRowStyle = false;
		/// <summary>
		/// Keyed by the full name including the leading '@'; Parse does not clear it, so variables
		/// from earlier Parse calls stay unless redefined under the same name.
		/// </summary>
		private Dictionary<string, CssVariable> _variables = new Dictionary<string, CssVariable>();
		/// <summary>
		/// Maps exact, case-sensitive selector text to a BaseStyle; createStyle keeps the first
		/// entry for a name, and renames do not re-key it.
		/// </summary>
		private Dictionary<string, BaseStyle> _stylesTable;

		public CSSParser()
		{
			styles = new List<BaseStyle>();
			this.atRules = new List<BaseAtRule>();
			_stylesTable = new Dictionary<string, BaseStyle>();
		}

		public bool OneRowStyle
		{
			get { return _OneRowStyle; }
			set { _OneRowStyle = value; }
		}

		public bool SplitMoreSelectors
		{
			get { return _splitMoreSelectors; }
			set { _splitMoreSelectors = value; }
		}

		public string ConfigXMLElementName
		{
			get { return configXMLElementName; }
			set { configXMLElementName = value; }
		}

		/// <summary>
		/// Reading reformats the whole model and, as a side effect, moves the config comment to the
		/// front of Styles; setting re-parses and replaces styles and at-rules, but not Variables.
		/// </summary>
		public string InnerText
		{
			get
			{
				return GetInnerText();
			}
			set
			{
				Parse(value);
			}
		}
		public List<BaseStyle> Styles
		{
			get
			{
				return styles;
			}
		}

		/// <summary>
		/// At-rules in parse order, written as one group by WriteAtRules; variables are kept out of
		/// this list.
		/// </summary>
		private List<BaseAtRule> atRules;
		public List<BaseAtRule> AtRules
		{
			get
			{
				return atRules;
			}
		}

		public Dictionary<string, CssVariable> Variables
		{
			get { return _variables; }
			set { _variables = value; }
		}

		/// <summary>
		/// Returns the raw text of the first comment holding both the opening and closing config
		/// tag, or an empty string; the setter changes only that comment and does nothing when none
		/// exists.
		/// </summary>
		public string ConfigXMLInnerText
		{
			get
			{
				for (int cont = 0; cont <= styles.Count - 1; cont++)
				{
					if (styles[cont].ElementType == StyleType.Comment)
						if (styles[cont].RawData.IndexOf("<" + configXMLElementName + ">") > -1 && styles[cont].RawData.IndexOf("</" + configXMLElementName + ">") > -1)
							return styles[cont].RawData;
				}
				return string.Empty;
			}
			set
			{
				for (int cont = 0; cont <= styles.Count - 1; cont++)
				{
					if (styles[cont].ElementType == StyleType.Comment)
						if (styles[cont].RawData.IndexOf("<" + configXMLElementName + ">") > -1 && styles[cont].RawData.IndexOf("</" + configXMLElementName + ">") > -1)
						{
							styles[cont].RawData = value;
							return;
						}
				}
			}
		}

		/// <summary>
		/// Same lookup with the fixed upper-case OPTIONS tag; unlike ConfigXMLInnerText, the setter
		/// inserts a new comment at index 0 when none is found.
		/// </summary>
		public string OptionsXMLInnerText
		{
			get
			{
				for (int i = 0; i <= styles.Count - 1; i++)
				{
					if (styles[i].ElementType == StyleType.Comment)
					{
						if (styles[i].RawData.IndexOf("<OPTIONS>") > -1 && styles[i].RawData.IndexOf("</OPTIONS>") > -1)
						{
							return styles[i].RawData;
						}
					}
				}
				return string.Empty;
			}
			set
			{
				bool found = false;
				for (int i = 0; i <= styles.Count - 1; i++)
				{
					if (styles[i].ElementType == StyleType.Comment)
					{
						if (styles[i].RawData.IndexOf("<OPTIONS>") > -1 && styles[i].RawData.IndexOf("</OPTIONS>") > -1)
						{
							styles[i].RawData = value;
							found = true;
							break;
						}
					}
				}
				if (!found)
				{
					var comment = new BaseStyle();
					comment.ElementType = StyleType.Comment;
					comment.RawData = value;
					styles.Insert(0, comment);
				}
			}
		}


		private string GetInnerText()
		{
			return GetInnerText(false);
		}

		/// <summary>
		/// Rebuilds CSS text from the model; doPreprocessing true writes each value through
		/// preprocessValue so '@' variables are resolved instead of written raw.
		/// </summary>
		private string GetInnerText(bool doPreprocessing)
		{
			StringBuilder sb = new StringBuilder();
			int configXMLIndex = -1;

			//presunut zi-config control style na zaciatok
			int i = 0;
			// Finds only the first config comment; any later ones stay where they are.
			for (; i <= styles.Count - 1; i++)
			{
				if (styles[i].ElementType == StyleType.Comment)
					if (styles[i].RawData.IndexOf("<" + configXMLElementName + ">") > -1 && styles[i].RawData.IndexOf("</" + configXMLElementName + ">") > -1)
					{
						configXMLIndex = i;
						break;
					}
			}
			// Mutates Styles itself, so the config comment stays at index 0 after this call.
			if (configXMLIndex > -1)
			{
				BaseStyle css = styles[configXMLIndex];
				styles.Remove(css);
				styles.Insert(0, css);
				configXMLIndex = 0;
			}


			// One-row mode example: style "h1" with "color: red" becomes "h1 { color: red; } "
			// plus CRLF; multi-row mode gives "h1", "{", a tab-indented "color: red;", "}" on
			// separate lines followed by an empty line.
			string newLine = " ";
			string tab = "";
			if (!_OneRowStyle)
			{
				newLine = "\r\n";
				tab = "\t";
			}

			// Without a config comment the at-rules open the output; with one they follow it,
			// through the check at the top of the loop below.
			if (configXMLIndex == -1)
			{
				if (atRules != null)
				{
					WriteAtRules(atRules, sb);
				}
			}

			for (i = 0; i <= styles.Count - 1; i++)
			{
				// configXMLIndex is 0 here, so this fires at i == 1; when the config comment is
				// the only entry, the at-rules are not written at all.
				if (configXMLIndex >= 0 && i == configXMLIndex + 1 && atRules != null)
				{
					WriteAtRules(atRules, sb);
				}

				if (styles[i].ElementType == StyleType.Comment)
				{
					// Separates each comment after the first from the text before it by an empty
					// line.
					if (i > 0)
						sb.AppendLine();

					// checkni ci je to xml, a ak ano nerob nic s medzerami
					WriteComments(sb, true, false, styles[i].RawData.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
				}
				else
				{
					sb.Append(styles[i].Name + newLine);
					sb.Append("{" + newLine);
					bool lastElementIsComment = false;
					for (int cont = 0; cont <= styles[i].Elements.Count - 1; cont++)
					{
						bool elementComment = false;
						// In one-row mode a commented element after the first starts a new line,
						// and a tab follows the comment so the declaration stays indented.
						if (styles[i].Elements[cont].Comment != string.Empty)
						{
							if (cont > 0 && _OneRowStyle)
							{
								sb.AppendLine();
								elementComment = !lastElementIsComment;
							}

							WriteComments(sb, false, true, styles[i].Elements[cont].Comment.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));

							if (_OneRowStyle)
							{
								sb.Append("\t");
							}
						}
						string value = styles[i].Elements[cont].RawValue;
						if (doPreprocessing)
						{
							value = preprocessValue(styles[i].Elements[cont]);
						}
						// Property names are always written in lower case, whatever case they were
						// parsed in.
						sb.Append(tab + styles[i].Elements[cont].Name.ToLower() + ": " + value + ";" + newLine);
						if (newLine == string.Empty && elementComment)
						{
							sb.AppendLine();
							lastElementIsComment = true;
						}
						else
							lastElementIsComment = false;

					}

					// The style comment is split on single CR and LF characters, while element
					// comments are split on CRLF pairs; empty pieces are dropped in both cases.
					if (!string.IsNullOrEmpty(styles[i].Comment))
					{
						WriteComments(sb, false, true, styles[i].Comment.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
						if (!lastElementIsComment)
							sb.AppendLine();
					}
					sb.AppendLine("}" + newLine);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Only values containing '@' go through BaseElement.Evaluate with the current Variables;
		/// null, empty and '@'-free values come back unchanged.
		/// </summary>
		private string preprocessValue(BaseElement element)
		{
			string value = element.RawValue;
			if (string.IsNullOrEmpty(value)) return value;
			if (value.IndexOf('@') >= 0)
			{
				// We have a variable
				return element.Evaluate(this._variables);
			}
			return value;
		}

		/// <summary>
		/// An empty or malformed config block makes LoadXml throw; the exception is swallowed and
		/// the defaults of the parameterless CssParserOptions are returned instead.
		/// </summary>
		private CssParserOptions getCssParserOptions()
		{
			string xml = ConfigXMLInnerText.Trim();
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities in the config XML are not fetched.
			doc.XmlResolver = null;
			try
			{
				doc.LoadXml(xml);
				return new CssParserOptions(doc);
			}
			catch
			{

			}
			return new CssParserOptions();
		}

		/// <summary>
		/// Parser settings read from the XML config comment; only SplitMoreSelectors is applied by
		/// Parse.
		/// </summary>
		public class CssParserOptions
		{
			private bool splitMoreSelectors;
			private bool oneRowStyle;

			public bool SplitMoreSelectors
			{
				get { return splitMoreSelectors; }
				set { splitMoreSelectors = value; }
			}

			public bool OneRowStyle
			{
				get { return oneRowStyle; }
				set { oneRowStyle = value; }
			}

			public CssParserOptions()
			{
				SplitMoreSelectors = true;
				OneRowStyle = false;
			}

			/// <summary>
			/// This constructor does not chain to the parameterless one, so both flags start false
			/// and end up true only when the matching element under css/parseroptions reads true or
			/// 1.
			/// </summary>
			public CssParserOptions(XmlDocument doc)
			{
				if (doc != null)
				{
					XmlNode optionsElement = doc.SelectSingleNode("css/parseroptions");
					if (optionsElement != null)
					{

						SplitMoreSelectors = getBoolXmlValue(optionsElement, "splitmoreselectors", SplitMoreSelectors);
						OneRowStyle = getBoolXmlValue(optionsElement, "onerowstyle", OneRowStyle);
					}
				}
			}

			/// <summary>
			/// Text is trimmed and lower-cased; "true" or "1" gives true, any other text gives
			/// false rather than defValue, and defValue is used only when the node is absent.
			/// </summary>
			private static bool getBoolXmlValue(XmlNode optionsElement, string name, bool defValue)
			{
				bool result = defValue;
				XmlNode node = optionsElement.SelectSingleNode(name);
				if (node != null)
				{
					string text = node.InnerText.Trim().ToLower();
					result = text == "true" || text == "1";
				}
				return result;
			}
		}

		private static void WriteAtRules(List<BaseAtRule> newAtRules, StringBuilder result)
		{
			for (int i = 0; i < newAtRules.Count; i++)
			{
				BaseAtRule ar = newAtRules[i];
				result.Append(ar.Name);
				result.Append(" ");
				result.Append(ar.RawData);

				if (string.IsNullOrEmpty(ar.BlockData))
					result.AppendLine(";");
				else
				{
					result.AppendLine("{");
					result.AppendLine("\t" + ar.BlockData);
					result.AppendLine("}");
				}
			}
		}

		private void WriteComments(StringBuilder sb, bool isRoot, bool elementComment, string[] comments)
		{
			int maxCommentLen = 0;

			if (comments.Length > 0)
			{
				// Treated as the config XML when the first line starts with "<?xml" and either the
				// second line starts with "<css>" or the first line itself contains "<css>".
				bool xmlComment = comments[0].TrimStart().StartsWith("<?xml") && (comments.Length > 1 && comments[1].Trim().StartsWith("<css>") || comments[0].Contains("<css>"));

				string arrow;
				string commentEnd;
				if (!isRoot)
				{
					arrow = "\t/* ";
					commentEnd = string.Empty;
				}
				else
				{
					arrow = "/* ";
					commentEnd = string.Empty;
				}

				//get max len
				for (int i = 0; i <= comments.Length - 1; i++)
				{
					string thisLine = comments[i].Trim();
					if (thisLine.Length > maxCommentLen)
						maxCommentLen = thisLine.Length;
				}

				for (int i = 0; i <= comments.Length - 1; i++)
				{
					if (!xmlComment)
					{
						if (i >= 1)
						{
							if (!isRoot)
								arrow = "\t   ";
							else
								arrow = "   ";
						}
					}
					else
					{
						if (i >= 1)
							arrow = "";
					}

					if (i == comments.Length - 1)
					{
						commentEnd = " */";
					}

					if (!xmlComment)
					{
						string thisLine = comments[i].Trim();
						sb.AppendLine(arrow + thisLine + new string(' ', maxCommentLen - thisLine.Length) + commentEnd);
					}
					else
					{
						// XML lines keep their leading spaces and get no prefix after the first
						// line, so the XML indentation survives a round trip.
						string thisLine = comments[i].TrimEnd();
						sb.AppendLine(arrow + thisLine + commentEnd);
					}
				}
			}
		}


		/// <summary>
		/// Always appends to Styles, even for a repeated name; the lookup table keeps the style
		/// registered first.
		/// </summary>
		private BaseStyle createStyle(string styleName)
		{
			var result = new BaseStyle();
			result.Name = styleName;
			styles.Add(result);

			if (!_stylesTable.ContainsKey(styleName))
				_stylesTable.Add(styleName, result);
			return result;
		}

		/// <summary>
		/// Rebuilds styles, the lookup table and at-rules from the text; variables found are added
		/// to the existing Variables.
		/// </summary>
		private void Parse(string innerText)
		{
			StringTokenizer st = new StringTokenizer(innerText);
			st.Options.RemarksEnabled = true;
			st.Options.RemarkStart = "/*";
			st.Options.RemarkEnd = "*/";
			styles.Clear();
			_stylesTable.Clear();
			atRules.Clear();

			// Whitespace tokens are kept so that selectors and values keep their inner spacing
			// when the buffer is flushed.
			st.IgnoreWhiteSpace = false;

			// Starts parsing with a single empty buffer on the buffer stack.
			ClearStack();

			ParserPhase phaseBeforeComment = ParserPhase.None;
			ParserPhase parserPhase = ParserPhase.None;

			Token token = st.Next();
			string lastTokenValue = string.Empty;
			BaseStyle currentStyle = null;
			BaseElement currentElement = null;
			BaseElement lastElementBeforeIE = null;
			BaseAtRule currentAtRule = null;
			CssVariable currentVariable = null;
			string nextComment = string.Empty;
			int blockCount = 0;
			bool quoteFlag = false;
			int bracketCount = 0;
			char stringQuoteChar = '\0';
			List<BaseElement> unprocessedIEElements = null;

			while (token != null && token.Kind != TokenKind.EOF)
			{
				// Every token is buffered first; the handlers below remove a delimiter token again
				// before flushing, so the flushed text excludes it.
				AddItemToStack(token.Value);

				// Once a quote has been seen in the value, a line end inside it is replaced by
				// that quote character and CRLF, and the flag is reset.
				if (token.Kind == TokenKind.EOL && parserPhase == ParserPhase.StyleElementData)
				{
					if (quoteFlag)
					{
						DeleteLastItemInStack();
						stack.Add(string.Empty + stringQuoteChar);
						stack.Add("\r\n");
						quoteFlag = false;
					}
				}

				// Comments outside any rule become Comment entries in Styles; inside rules they
				// are joined with CRLF into nextComment for the next element or the style.
				if (token.Kind == TokenKind.Remark)
				{
					var value = token.Value;
					DeleteLastItemInStack();
					if (parserPhase == ParserPhase.None)
					{
						var comment = new BaseStyle();
						comment.ElementType = StyleType.Comment;
						comment.RawData = value;
						styles.Add(comment);
					}
					else if (nextComment != string.Empty) nextComment = nextComment + "\r\n" + value;
					else nextComment = value;
				}

				if (token.Kind == TokenKind.Symbol && parserPhase != ParserPhase.Comment)
				{
					if ((token.Value == "\"" || token.Value == "'") && parserPhase == ParserPhase.StyleElementData)
					{
						if (!quoteFlag)
						{
							quoteFlag = true;
							stringQuoteChar = token.Value[0];
						}
					}

					// A "/" followed by "*" arriving as symbols opens a comment: the two tokens
					// are dropped and a fresh buffer is pushed, so the text buffered before the
					// comment waits underneath it.
					if (token.Value == "*" && lastTokenValue == "/")
					{
						DeleteLastItemInStack(2);
						ClearStack();
						phaseBeforeComment = parserPhase;
						parserPhase = ParserPhase.Comment;

					}

					// An '@' between rules starts an at-rule or a variable definition; the name
					// collection happens in the StyleAtRule case.
					if (token.Value == "@" && parserPhase == ParserPhase.None)
					{
						if (parserPhase == ParserPhase.None)
						{
							parserPhase = ParserPhase.StyleAtRule;
						}
					}

					// A pending comment goes to the previous style before the selector text is
					// flushed as the new style name.
					if (token.Value == "{" && parserPhase == ParserPhase.None)
					{
						if (!string.IsNullOrEmpty(nextComment) && currentStyle != null) currentStyle.Comment = nextComment;
						if (parserPhase != ParserPhase.None)
							stack.RemoveAt(stack.Count - 1);
						DeleteLastItemInStack();
						string styleName = FlushStack().Trim();
						// A repeated selector reuses the existing BaseStyle, so "p { a: 1 } p { b:
						// 2 }" yields one style "p" holding both elements.
						BaseStyle existingStyle = GetStyle(styleName);
						if (existingStyle == null)
						{
							existingStyle = createStyle(styleName);
							existingStyle.ElementType = StyleType.Style;
						}
						unprocessedIEElements = null;
						currentStyle = existingStyle;
						parserPhase = ParserPhase.StyleElementName;
						lastElementBeforeIE = null;
						currentElement = null;
						nextComment = string.Empty;
					}


					// A "}" closes the current style in every phase except inside an at-rule
					// block, whose braces are counted separately.
					if (token.Value == "}" && parserPhase != ParserPhase.StyleAtRuleBlock)
					{
						// The last declaration of a rule may omit its ';', so its value is
						// finished here in the same way as in the ';' handler.
						if (parserPhase == ParserPhase.StyleElementData)
						{
							DeleteLastItemInStack();
							if (currentElement != null)
							{
								currentElement.RawValue = FlushStack().Trim();
								currentElement.Comment = nextComment;

								// An element named "-zi-source-X" directly after an element X
								// stores its value as X's SourceValue; otherwise it is queued, and
								// in both cases it is removed from the style.
								if (currentElement.Name.StartsWith("-zi-source-"))
								{
									if (lastElementBeforeIE != null && currentElement.Name == "-zi-source-" + lastElementBeforeIE.Name)
									{
										lastElementBeforeIE.SourceValue = currentElement.RawValue;
									}
									else
									{
										if (unprocessedIEElements == null) unprocessedIEElements = new List<BaseElement>();
										unprocessedIEElements.Add(currentElement);
									}
									currentStyle.Elements.Remove(currentElement);
								}
								else
									lastElementBeforeIE = currentElement;
							}
							else
							{
								if (currentStyle != null) currentStyle.Comment = nextComment;
							}
							nextComment = string.Empty;

							// Queued entries are matched when the rule closes: the 11-character
							// "-zi-source-" prefix is cut off and the value goes to the last
							// element of the remaining name.
							if (unprocessedIEElements != null && currentStyle != null)
							{
								foreach (BaseElement el in unprocessedIEElements)
								{
									string elName = el.Name;
									if (elName.StartsWith("-zi-source-"))
									{
										elName = elName.Substring(11);
										var arr = currentStyle.GetElements(elName);
										if (arr != null && arr.Count > 0)
										{
											arr[arr.Count - 1].SourceValue = el.RawValue;
										}
									}
								}
							}
						}
						else
						{
							// Outside element data the closing brace is dropped from the buffer;
							// in the StyleElementName phase it was already removed when the stack
							// was flushed.
							if (parserPhase != ParserPhase.StyleElementName)
								stack.RemoveAt(stack.Count - 1);
							if (currentStyle != null && !string.IsNullOrEmpty(nextComment)) currentStyle.Comment = nextComment;
						}
						DeleteLastItemInStack();
						// A fresh buffer is pushed for the next selector, and the phase goes back
						// to None.
						ClearStack();
						parserPhase = ParserPhase.None;
					}
				}

				switch (parserPhase)
				{
					case ParserPhase.Comment:

						if (token.Kind == TokenKind.Symbol)
						{
							if (token.Value == "/" && lastTokenValue == "*")
							{
								DeleteLastItemInStack(2);
								string comment = FlushStack();
								parserPhase = phaseBeforeComment;
								if (parserPhase == ParserPhase.None)
								{
									var commentStyle = new BaseStyle();
									commentStyle.ElementType = StyleType.Comment;
									commentStyle.RawData = comment;
									styles.Add(commentStyle);
								}
								else if (nextComment != string.Empty) nextComment = nextComment + "\r\n" + comment;
								else nextComment = comment;
							}
						}

						break;
					case ParserPhase.StyleElementName:
						if (token.Kind == TokenKind.Symbol)
						{
							// The colon ends a property name; pseudo-class colons in selectors
							// never reach here, because this phase starts only after '{'.
							if (token.Value == ":")
							{
								DeleteLastItemInStack();
								string elementName = FlushStack().Trim();
								currentElement = null;
								if (currentElement == null)
								{
									currentElement = new BaseElement();
									currentElement.Name = elementName;
								}
								// An empty name drops one more buffered item; when the buffer has
								// no item, the resulting error is turned into
								// MissingElementNameException at the colon's line and column.
								if (currentElement.Name == string.Empty)
								{
									try
									{
										stack.RemoveAt(stack.Count - 1);
									}
									catch
									{
										throw new MissingElementNameException(token.Line, token.Column);
									}
								}
								else
									currentStyle.Elements.Add(currentElement);

								// bracketCount starts at zero for every value, so parentheses from
								// earlier values do not carry over.
								parserPhase = ParserPhase.StyleElementData;
								bracketCount = 0;
							}
						}
						break;
					case ParserPhase.StyleElementData:
						if (token.Kind == TokenKind.Symbol)
						{
							// Parentheses preceded by a backslash are not counted, and the count
							// never goes below zero.
							if (token.Value == "(" && lastTokenValue != "\\")
							{
								bracketCount++;
							}
							if (token.Value == ")" && lastTokenValue != "\\")
							{
								if (bracketCount > 0) bracketCount--;
							}
							// A ';' ends the value only outside parentheses, so
							// "url(data:image/png;base64,...)" stays one value.
							if (token.Value == ";")
							{
								if (bracketCount == 0)
								{
									DeleteLastItemInStack();
									if (currentElement != null)
									{
										currentElement.RawValue = FlushStack().Trim();
										currentElement.Comment = nextComment; ;
										// IsImportant is set by a substring check anywhere in the
										// trimmed value.
										if (currentElement.RawValue.Contains("!important")) currentElement.IsImportant = true;

										if (currentElement.Name.StartsWith("-zi-source-"))
										{
											if (lastElementBeforeIE != null && currentElement.Name == "-zi-source-" + lastElementBeforeIE.Name)
											{
												lastElementBeforeIE.SourceValue = currentElement.RawValue;
											}
											else
											{
												if (unprocessedIEElements == null) unprocessedIEElements = new List<BaseElement>();
												unprocessedIEElements.Add(currentElement);
											}
											currentStyle.Elements.Remove(currentElement);
										}
										else
											lastElementBeforeIE = currentElement;
									}
									parserPhase = ParserPhase.StyleElementName;
									nextComment = string.Empty;
								}
							}
						}
						break;
					case ParserPhase.StyleAtRule:
						// The at-rule name ends at whitespace, a line end, '{' or ':'; the flushed
						// text keeps the '@', e.g. "@import".
						if (token.Kind == TokenKind.WhiteSpace || token.Kind == TokenKind.EOL ||
							(token.Kind == TokenKind.Symbol && token.Value == "{") || (token.Kind == TokenKind.Symbol && token.Value == ":")
							)
						{
							DeleteLastItemInStack();
							string atRuleName = FlushStack().Trim();
							bool process = true;
							if (token.Kind == TokenKind.Symbol && token.Value == "{")
								parserPhase = ParserPhase.StyleAtRuleBlock;
							else
							{

								// "@name:" defines a variable instead of an at-rule; it replaces
								// any variable with the same name and is not added to AtRules.
								if (token.Kind == TokenKind.Symbol && token.Value == ":")
								{
									currentVariable = new CssVariable();
									currentVariable.Name = atRuleName;
									parserPhase = ParserPhase.VariableData;
									// A variable with the same name that is already present
									// is replaced.
									this._variables[atRuleName] = currentVariable;
									process = false;
								}
								else
									parserPhase = ParserPhase.StyleAtRuleData;

							}

							if (process)
							{
								var element = new BaseAtRule();
								element.Name = atRuleName;
								atRules.Add(element);
								currentAtRule = element;
							}
						}
						break;
					case ParserPhase.StyleAtRuleData:
						// For "@import url(a.css);" RawData becomes "url(a.css)"; for "@media
						// screen {" it becomes "screen" and the block follows.
						if (currentAtRule != null)
						{
							if (token.Kind == TokenKind.Symbol)
							{
								if (token.Value == ";" && !quoteFlag)
								{
									DeleteLastItemInStack();
									currentAtRule.RawData = FlushStack().Trim();
									currentAtRule = null;
									parserPhase = ParserPhase.None;
								}
								else if (token.Value == "{" && !quoteFlag)
								{
									DeleteLastItemInStack();
									currentAtRule.RawData = FlushStack().Trim();
									parserPhase = ParserPhase.StyleAtRuleBlock;
									blockCount = 0;
								}
							}
						}
						break;
					case ParserPhase.VariableData:
						if (currentVariable != null)
						{
							if (token.Kind == TokenKind.Symbol)
							{
								if (token.Value == ";" && !quoteFlag)
								{
									DeleteLastItemInStack();
									currentVariable.RawValue = FlushStack().Trim();
									currentVariable = null;
									parserPhase = ParserPhase.None;
								}
							}
						}
						break;

					// Nested braces raise blockCount, so only the brace that matches the opening
					// one ends the block; everything between is kept as raw BlockData text.
					case ParserPhase.StyleAtRuleBlock:
						if (currentAtRule != null)
						{
							if (token.Kind == TokenKind.Symbol)
							{
								if (token.Value == "}")
								{
									if (blockCount == 0)
									{
										DeleteLastItemInStack();
										currentAtRule.BlockData = FlushStack().Trim();
										currentAtRule = null;
										parserPhase = ParserPhase.None;
									}
									else
									{
										blockCount--;
									}
								}
								else if (token.Value == "{")
								{
									blockCount++;
								}

							}
						}
						break;
				}

				lastTokenValue = token.Value;
				token = st.Next();
			}

			// The buffers are dropped after parsing; ClearStack rebuilds them on the next Parse.
			stack = null;
			stacks = null;


			// Options come from the config comment found in the styles just parsed.
			var options = getCssParserOptions();
			if (options != null)
			{
				if (!options.SplitMoreSelectors) _splitMoreSelectors = false;
			}

			if (_splitMoreSelectors)
			{
				// Runs backwards so that RemoveAt does not shift entries still to be visited;
				// styles created by SetElementData are appended past the current index.
				for (int i = styles.Count - 1; i >= 0; i--)
				{
					if (styles[i].Name.IndexOf(',') > -1)
					{
						string[] arr = styles[i].Name.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
						for (int j = 0; j <= arr.Length - 1; j++)
						{
							// "h1, h2 { color: red }" gives styles h1 and h2 with color red; an
							// element a target style already has (compared case-insensitively) is
							// kept, and only name and RawValue are copied.
							for (int k = 0; k <= styles[i].Elements.Count - 1; k++)
								if (!ElementExists(arr[j].Trim(), styles[i].Elements[k].Name))
									SetElementData(arr[j].Trim(), styles[i].Elements[k].Name, styles[i].Elements[k].RawValue);
						}
						styles.RemoveAt(i);
					}
				}
			}

			// Each comment takes the name of the next Style entry, which BaseStyleComparer uses to
			// keep it in front of that style; a trailing comment keeps its name.
			for (int i = 0; i <= styles.Count - 1; i++)
			{
				if (styles[i].ElementType == StyleType.Comment)
				{
					for (int j = i + 1; j <= styles.Count - 1; j++)
					{
						if (styles[j].ElementType == StyleType.Style)
						{
							styles[i].Name = styles[j].Name;
							break;
						}
					}
				}
			}
		}


		/// <summary>
		/// Compares names case-insensitively and scans Comment entries too, unlike the
		/// case-sensitive GetStyle.
		/// </summary>
		public bool StyleExists(string name)
		{
			bool result = false;
			foreach (BaseStyle style in styles)
				if (style.Name.ToLower().CompareTo(name.ToLower()) == 0)
				{
					result = true;
					break;
				}
			return result;
		}

		/// <summary>
		/// Exact, case-sensitive lookup in the table; a renamed style is found only under the name
		/// it was registered with.
		/// </summary>
		public BaseStyle GetStyle(string name)
		{
			if (_stylesTable.ContainsKey(name))
				return _stylesTable[name];
			else return null;
		}

		/// <summary>
		/// The style name must match exactly, while the element name is compared
		/// case-insensitively.
		/// </summary>
		public bool ElementExists(string styleName, string elementName)
		{
			bool result = false;
			BaseStyle style = GetStyle(styleName);
			if (style != null)
			{
				foreach (BaseElement element in style.Elements)
					if (element.Name.ToLower().CompareTo(elementName.ToLower()) == 0)
					{
						result = true;
						break;
					}
			}
			return result;
		}

		/// <summary>
		/// Returns the first element whose name matches exactly, or null when the style or element
		/// is absent.
		/// </summary>
		public BaseElement GetElement(string styleName, string elementName)
		{
			BaseElement result = null;
			BaseStyle style = GetStyle(styleName);
			if (style != null)
			{
				foreach (BaseElement element in style.Elements)
					if (string.Compare(element.Name, elementName) == 0)
					{
						result = element;
						break;
					}
			}
			return result;
		}

		public BaseElement GetElementWithStyle(string styleName, string elementName, out BaseStyle resStyle)
		{
			BaseElement result = null;
			BaseStyle style = GetStyle(styleName);
			resStyle = style;
			if (style != null)
			{
				foreach (BaseElement element in style.Elements)
					if (string.Compare(element.Name, elementName) == 0)
					{
						result = element;
						break;
					}
			}
			return result;
		}

		/// <summary>
		/// Returns every exactly matching element, an empty list when none match, and always
		/// reports the style found, which may be null.
		/// </summary>
		public List<BaseElement> GetElementsWithStyle(string styleName, string elementName, out BaseStyle resStyle)
		{
			List<BaseElement> result = new List<BaseElement>();
			BaseStyle style = GetStyle(styleName);
			resStyle = style;
			if (style != null)
			{
				foreach (BaseElement element in style.Elements)
					if (string.Compare(element.Name, elementName) == 0)
					{
						result.Add(element);
					}
			}
			return result;
		}

		/// <summary>
		/// Returns the existing style when the name is registered, otherwise appends a new one to
		/// the end of Styles.
		/// </summary>
		public BaseStyle CreateStyle(string styleName)
		{
			BaseStyle style = GetStyle(styleName);
			if (style == null)
			{
				style = new BaseStyle();
				style.Name = styleName;
				styles.Add(style);
				_stylesTable.Add(styleName, style);
			}
			return style;
		}

		/// <summary>
		/// Creates the style as needed and adds the element only when no element of that exact name
		/// exists yet.
		/// </summary>
		public BaseElement CreateElement(string styleName, string elementName)
		{
			BaseElement element = GetElement(styleName, elementName);
			if (element == null)
			{
				BaseStyle style = CreateStyle(styleName);
				BaseElement newElement = new BaseElement();
				newElement.Name = elementName;
				style.Elements.Add(newElement);
				element = newElement;
			}
			return element;
		}

		public void DeleteStyle(string styleName)
		{
			BaseStyle style = GetStyle(styleName);
			deleteStyle(style);
		}

		/// <summary>
		/// Removes the style from the list and the table entry under its current name; null is
		/// ignored.
		/// </summary>
		private void deleteStyle(BaseStyle style)
		{
			if (style != null)
			{
				styles.Remove(style);
				_stylesTable.Remove(style.Name);
			}
		}

		/// <summary>
		/// Removes only the first element with that exact name.
		/// </summary>
		public void DeleteElement(string styleName, string elementName)
		{
			BaseStyle style = GetStyle(styleName);
			if (style != null)
			{
				BaseElement element = GetElement(styleName, elementName);
				if (element != null)
					style.Elements.Remove(element);
			}
		}

		/// <summary>
		/// Missing style or element gives an empty string, not null.
		/// </summary>
		public string GetElementData(string styleName, string elementName)
		{
			string result = string.Empty;
			BaseElement element = GetElement(styleName, elementName);
			if (element != null)
				result = element.RawValue;
			return result;
		}

		/// <summary>
		/// Creates the style and element when absent, then overwrites the value.
		/// </summary>
		public void SetElementData(string styleName, string elementName, string value)
		{
			BaseElement element = CreateElement(styleName, elementName);
			if (element != null)
				element.RawValue = value;
		}


		/// <summary>
		/// Current text buffer of Parse; each entry is one token's text, and FlushStack
		/// concatenates them.
		/// </summary>
		private List<string> stack;

		private string GetLastItemFromStack()
		{
			if (stack.Count > 0)
				return stack[stack.Count - 1];
			else return string.Empty;
		}

		private void AddItemToStack(string value)
		{
			stack.Add(value);
		}

		private void DeleteLastItemInStack()
		{
			if (stack.Count > 0)
				stack.RemoveAt(stack.Count - 1);
		}

		private void DeleteLastItemInStack(int itemsToDelete)
		{
			for (int cd = 1; cd <= itemsToDelete; cd++)
				if (stack.Count > 0)
					stack.RemoveAt(stack.Count - 1);
		}

		/// <summary>
		/// Concatenates the current buffer, removes it from the stack and resumes the buffer
		/// underneath, e.g. the selector text saved when a comment began; when none is left, a new
		/// empty one is started.
		/// </summary>
		private string FlushStack()
		{
			StringBuilder sb = new StringBuilder();
			for (int c = 0; c <= stack.Count - 1; c++)
				sb.Append(stack[c]);
			stacks.Remove(stack);
			if (stacks.Count == 0) ClearStack();
			else stack = stacks[stacks.Count - 1];
			return sb.ToString();
		}

		/// <summary>
		/// Stack of buffers; the last entry is the one tokens are added to.
		/// </summary>
		List<List<string>> stacks;

		/// <summary>
		/// Pushes a new empty buffer without removing earlier ones.
		/// </summary>
		private void ClearStack()
		{
			if (stacks == null) stacks = new List<List<string>>();
			stack = new List<string>();
			stacks.Add(stack);
		}

		/// <summary>
		/// Commands naming both a style and an element run while the list is sorted; then
		/// style-less commands run over all styles, then element-less ones, and one-time commands
		/// run last.
		/// </summary>
		public BatchUpdateCommandResult ProcessCssUpdatesByList(List<CssUpdateCommand> commands)
		{
			BatchUpdateCommandResult result = new BatchUpdateCommandResult(true);

			//1. spracovat commandy so setovanou stylename, najst styly a tie elementy ktore sa maju upravit podla elementname (ak ide o viac elementov oddelenych '|') a upravit podla commandu
			//2. spracovat commandy bez setovaneho stylename, hladat v styloch hneadat elementname (ak ide o viac elementov oddelenych '|') a upravit podla commandu
			List<CssUpdateCommand> styleNameCommands = new List<CssUpdateCommand>();
			List<CssUpdateCommand> elementNameCommands = new List<CssUpdateCommand>();
			List<CssUpdateCommand> onetimeCommands = new List<CssUpdateCommand>();
			foreach (CssUpdateCommand command in commands)
			{
				CssUpdateCommand uc = command;
				// Both names may list several entries separated by '|', e.g. style "body|p" with
				// element "color|background" tries all four pairs.
				if (!string.IsNullOrEmpty(uc.StyleName) && !string.IsNullOrEmpty(uc.ElementName))
				{
					//mame title command ale v zozname mozu byt styluv napr. body, p, div a pod.
					string[] splStyNames = uc.StyleName.Split('|');
					foreach (string sName in splStyNames)
					{
						//napr. background|color odeslat ako background color
						string[] splElNames = uc.ElementName.Split('|');
						foreach (string eName in splElNames)
						{
							string elName = eName;

							BaseStyle style;
							var elementList = GetElementsWithStyle(sName.Trim(), elName.Trim(), out style);
							foreach (BaseElement element in elementList)
							{
								var eel = element;
								var commandResult = processUpdateCommand(style, eel, uc);
								result.Append(commandResult, sName, eel, uc);
							}
						}
					}
				}
				else
				{
					// One-time commands are applied once, without a target style, and only after
					// all other commands.
					if (uc.OneTime)
					{
						onetimeCommands.Add(uc);
					}
					else
					{

						// A command missing StyleName goes to the pass over all styles, one
						// missing ElementName to the style-level pass; a command missing both
						// lands in both lists.
						if (string.IsNullOrEmpty(uc.StyleName))
						{
							styleNameCommands.Add(uc);
						}
						if (string.IsNullOrEmpty(uc.ElementName))
						{
							elementNameCommands.Add(uc);
						}
					}
				}
			}

			// Styles are visited from last to first so that commands which remove or split styles
			// do not skip any entry.
			if (styleNameCommands.Count > 0)
			{
				for (int i = Styles.Count - 1; i >= 0; i--)
				{
					BaseStyle style = Styles[i];
					foreach (CssUpdateCommand command in styleNameCommands)
					{
						CssUpdateCommand uc = command;
						if (!string.IsNullOrEmpty(uc.ElementName))
						{
							//sName musi zodpovedat so style.name (sname moze byt aj napr. ".poiugkjnbvc | body", sammotne style.name to bude ".poiugkjnbvc ")
							foreach (string eNamex in uc.ElementName.Split('|'))
							{
								string eName = eNamex;

								var elementList = style.GetElements(eName.Trim());
								foreach (BaseElement element in elementList)
								{
									var eel = element;
									var commandResult = processUpdateCommand(style, eel, uc);
									result.Append(commandResult, style.Name, eel, uc);
								}
							}
						}
						else
						{
							if (!uc.OneTime)
							{
								UpdateCommandResult commandResult = processUpdateCommand(style, uc);
								result.Append(commandResult, style.Name, null, uc);
							}
						}
					}
				}
			}

			// Only commands that name a style act here; an unknown style name gives a failed
			// result with the remark "style not found".
			if (elementNameCommands.Count > 0)
			{
				foreach (CssUpdateCommand command in elementNameCommands)
				{
					CssUpdateCommand uc = command;
					if (!string.IsNullOrEmpty(uc.StyleName))
					{
						//sName musi zodpovedat so style.name (sname moze byt aj napr. ".poiugkjnbvc | body", sammotne style.name to bude ".poiugkjnbvc ")
						BaseStyle style = GetStyle(uc.StyleName);
						if (style != null)
						{
							UpdateCommandResult commandResult = processUpdateCommand(style, uc);
							result.Append(commandResult, style.Name, null, uc);
						}
						else
						{
							UpdateCommandResult commandResult = new UpdateCommandResult();
							commandResult.Result = false;
							commandResult.Remark = "style not found";
							result.Append(commandResult, uc.StyleName, null, uc);

						}
					}
				}
			}

			// Styles inserted by one-time commands are therefore not touched by other commands of
			// the same batch.
			if (onetimeCommands.Count > 0)
			{
				foreach (CssUpdateCommand command in onetimeCommands)
				{
					CssUpdateCommand uc = command;
					{
						UpdateCommandResult commandResult = processUpdateCommand(uc);
						result.Append(commandResult, string.Empty, null, uc);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Element-level commands; command names are matched case-insensitively, and any exception
		/// becomes a failed result with the exception text as its remark.
		/// </summary>
		private UpdateCommandResult processUpdateCommand(BaseStyle style, BaseElement element, CssUpdateCommand command)
		{
			UpdateCommandResult result = new UpdateCommandResult();

			try
			{
				switch (command.CommandName.ToLower())
				{
					case "replaceurl":
					case "addprefixtourl":
						// URL commands apply only to "background" and "background-image";
						// AffectedItems grows only when the rewritten value differs.
						if (element.Name != "background" && element.Name != "background-image")
						{
							result.Result = false;
							result.Remark = "not applicable";
						}
						else
						{
							BackgroundElement b = new BackgroundElement();
							b.RawValue = element.RawValue;
							if (b.UpdateUrlByCommand(command))
							{
								if (element.RawValue != b.RawValue)
								{
									element.RawValue = b.RawValue;
									result.AffectedItems++;
								}
								result.Result = true;
							}
							else
							{
								result.Result = false;
								result.Remark = "unknown command";
							}
						}
						break;

					case "setcolor":
						// Only a "background" element is handled; with a "replace" parameter the
						// color is set only when the current color equals that value.
						if (element.Name == "background")
						{
							BackgroundElement b = new BackgroundElement();
							b.RawValue = element.RawValue;

							string replaceColor = command.GetSParam("replace");
							bool replaceVal = true;
							if (!string.IsNullOrEmpty(replaceColor))
							{
								ColorCssValue replcol = new ColorCssValue(b.ColorValue);
								if (!replcol.EqualsValue(replaceColor)) replaceVal = false;
							}
							if (replaceVal)
								b.ColorValue = command.GetSParam("color");
							if (b.RawValue != element.RawValue)
							{
								result.AffectedItems++;
								element.RawValue = b.RawValue;
							}
							result.Result = true;
						}

						break;
					case "changeelementname":
					case "elementrename":
					case "rename":
						//zmenit nazov elementu, je mozne pouzit pri hromadnom updatovani, da sadanut
						//zmenit vsetky element border pri vsetkych stiloch v nazov (ak command.stylename je prazdny)
						//alebo iba pri 1 stile (ak command.stylename nie je prazdny)
						string targetName = command.GetSParam("targetname");
						if (!string.IsNullOrEmpty(targetName))
						{
							if (targetName != element.Name)
							{
								element.Name = targetName;
								result.Result = true;

								//pozastupi po sebe iduce elementy (aby sa im poodbtali medzery medzi nazvami)
								string[] ar = command.GetArrayParam("appendelementvalues");
								// Renaming "border-width: 1px" to "border" with
								// appendelementvalues "border-style", "border-color" holding
								// "solid" and "red" gives "border: 1px solid red" and deletes the
								// two merged elements.
								if (ar != null)
								{
									foreach (string append in ar)
									{
										BaseElement appEl = style.GetElement(append);
										if (appEl != null && !string.IsNullOrEmpty(appEl.RawValue))
										{
											if (!string.IsNullOrEmpty(element.RawValue))
											{
												element.RawValue += " ";
											}
											element.RawValue += appEl.RawValue;
											DeleteElement(style.Name, appEl.Name);
										}
									}
								}
							}
							else
							{
								result.Result = false;
								result.Remark = "targetName is the same as source elementName";
							}
						}
						else
						{
							result.Result = false;
							result.Remark = "targetName is empty";
						}
						break;

					case "appendelement":
						//pridat element, je mozne pouzit pri hromadnom updatovani
						//defaultne sa prida len vtedy, ak sa vyskytne v danom style (ak command.stylename je prazdny) alebo v danom stancommand.elementname
						//v ostatnych pripadoch sa prida vzdy
						//a mozne podmienit aj obsahu hodnoty - pomovacie command.valuecontains
						result = appendElementToStyleByCommand(style, element, command);
						break;
					default:
						result.Result = false;
						result.Remark = "unknown command";
						break;
				}
			}
			catch (Exception e)
			{
				// The remark keeps the full exception text, stack trace included.
				result.Result = false;
				result.Remark = "Exception: " + e.ToString();
			}
			return result;
		}

		/// <summary>
		/// Adds an element at the end of the style, with no check for an element of the same name
		/// already present.
		/// </summary>
		private static UpdateCommandResult appendElementToStyleByCommand(BaseStyle style, BaseElement element, CssUpdateCommand command)
		{
			UpdateCommandResult result = new UpdateCommandResult();

			string elementName = command.GetSParam("elementname");
			string elementValue = command.GetSParam("elementvalue");

			// With array conditions, the element names and values are matched by index; when those
			// arrays are shorter, the last value read stays in use, and the first condition found
			// in the element's value adds one element and stops.
			if ((element != null && command.isParamArray("valuecontains")))
			{
				string[] iif = command.GetArrayParam("valuecontains");
				string[] elNames = command.GetArrayParam("elementname");
				string[] elVals = command.GetArrayParam("elementvalue");

				for (int i = 0; i < iif.Length; i++)
				{
					string containsStr = iif[i];

					if (i < elNames.Length)
						elementName = elNames[i];
					if (i < elVals.Length)
						elementValue = elVals[i];

					if (element.RawValue.Contains(containsStr))
					{
						var newElement = new BaseElement();
						newElement.Name = elementName;
						newElement.RawValue = elementValue;
						style.Elements.Add(newElement);
						result.Result = true;
						result.Remark = "added element  " + elementName + ": " + elementValue;
						break;
					}
				}
			}
			else
			{
				// With a single condition, an element is added only when the value contains it;
				// without an element or without a condition, it is added unconditionally.
				string containsStr = command.GetSParam("valuecontains");

				if (element != null && !string.IsNullOrEmpty(containsStr))
				{
					if (element.RawValue.Contains(containsStr))
					{
						var newElement = new BaseElement();
						newElement.Name = elementName;
						newElement.RawValue = elementValue;
						style.Elements.Add(newElement);
						result.Result = true;
						result.Remark = "added element " + elementName + ": " + elementValue;
					}
					else
					{
						result.Result = false;
						result.Remark = "value doesnt contain " + containsStr;
					}
				}
				else
				{
					var newElement = new BaseElement();
					newElement.Name = elementName;
					newElement.RawValue = elementValue;
					style.Elements.Add(newElement);
					result.Result = true;
					result.Remark = "added element " + elementName + ": " + elementValue;
				}
			}

			return result;
		}

		/// <summary>
		/// Style-level commands; failures and exceptions are reported in the result and not thrown.
		/// </summary>
		private UpdateCommandResult processUpdateCommand(BaseStyle style, CssUpdateCommand command)
		{
			UpdateCommandResult result = new UpdateCommandResult();

			try
			{
				switch (command.CommandName.ToLower())
				{
					// Only Name changes, so GetStyle keeps finding the style under its old name
					// only.
					case "renamestyle":
					case "rename":
						string targetName = command.GetSParam("targetname");
						if (!string.IsNullOrEmpty(targetName))
						{
							if (targetName != style.Name)
							{
								style.Name = targetName;
								result.Result = true;
							}
							else
							{
								result.Result = false;
								result.Remark = "targetName is the same as source styleName";
							}
						}
						else
						{
							result.Result = false;
							result.Remark = "targetName is empty";
						}
						break;
					// Example: with [a, b, c], moving c before a removes c and inserts it at a's
					// index, giving [c, a, b].
					case "move":
						string before = command.GetSParam("before");
						string after = command.GetSParam("after");
						int currIndex = GetStyleIndex(style.Name);
						if (currIndex == -1)
						{
							result.Result = false;
							result.Remark = "style not found";
							return result;
						}

						if (!string.IsNullOrEmpty(before))
						{
							styles.Remove(style);
							int newIndex = GetStyleIndex(before);
							// An unknown "before" target puts the style first.
							if (newIndex == -1) newIndex = 0;
							styles.Insert(newIndex, style);
							result.Result = true;
						}
						else if (!string.IsNullOrEmpty(after))
						{
							styles.Remove(style);
							int newIndex = GetStyleIndex(after);
							// An unknown "after" target puts the style last, since Count - 1 + 1
							// equals Count.
							if (newIndex == -1) newIndex = styles.Count - 1;
							styles.Insert(newIndex + 1, style);
							//sedi mi to lepsie ak sa wsunie za target element
							result.Result = true;
						}
						break;

					case "onelineselector":
						//odstrani konce riadkov zo selektora
						//napr. 
						//.aaa,\r\n
						//body\r\n
						//{...}
						//bude
						//.aaa, body
						//{...}
						if (style.Name.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
						{
							// A line break without a comma before it is simply removed, so
							// "h1\r\n.x" becomes "h1.x".
							string replacedStyleName = style.Name.Replace(",\r\n", ", ").Replace(",\r", ", ").Replace("\r", "").Replace("\n", "");
							if (replacedStyleName != style.Name)
							{
								result.AffectedItems++;
								style.Name = replacedStyleName;

								// The new name is added to the lookup table if absent; the entry
								// under the old name stays.
								if (!_stylesTable.ContainsKey(style.Name))
									_stylesTable.Add(style.Name, style);
							}
						}
						result.Result = true;

						break;

					case "removeremark":
						//odstrani remarku zo stylu alebo vsetkych commentov
						//ak je command.contains vyplneny
						if (style.ElementType == StyleType.Comment)
						{
							// With no "contains" parameter every comment entry is removed; with
							// one, only comments whose text contains it are removed.
							string contains = command.GetSParam("contains");
							bool doRemove = true;
							if (!string.IsNullOrEmpty(contains))
							{
								doRemove = false;
								if (style.RawData.Contains(contains))
									doRemove = true;
							}
							if (doRemove)
							{
								styles.Remove(style);
								result.AffectedItems++;
							}
						}
						// Reports success even when the entry is not a comment and nothing is
						// removed.
						result.Result = true;
						break;
					case "appendelement":
						result = appendElementToStyleByCommand(style, null, command);
						break;
					case "separateselectors":
						result = separateSelectors(style);
						break;
					default:
						result.Result = false;
						result.Remark = "unknown command";
						break;
				}
			}
			catch (Exception e)
			{
				result.Result = false;
				result.Remark = "Exception: " + e.ToString();
			}
			return result;
		}

		/// <summary>
		/// Makes one style per comma-separated part and then deletes the original; unlike the split
		/// in Parse, every value of a repeated element is carried over.
		/// </summary>
		private UpdateCommandResult separateSelectors(BaseStyle style)
		{
			string styleName = style.Name;
			// This local array of selector parts hides the styles field inside the method.
			string[] styles = styleName.Split(',');
			foreach (string s in styles)
			{
				var bs = CreateStyle(s.Trim());
				Dictionary<string, bool> checkDouble = new Dictionary<string, bool>();
				foreach (BaseElement be in style.Elements)
				{
					if (!checkDouble.ContainsKey(be.Name))
					{
						// Each element name is handled once; repeated names pass all their values
						// together to SetElementValues.
						var elements = style.GetElements(be.Name);
						if (elements.Count == 1)
							bs.SetElementValue(be.Name, be.RawValue, string.Empty);
						else if (elements.Count > 1)
						{
							var values = getElementsValues(elements);
							var i = bs.SetElementValues(be.Name, values);
						}
						checkDouble.Add(be.Name, true);
					}
				}
			}
			deleteStyle(style);
			var result = new UpdateCommandResult();
			result.Result = true;
			return result;
		}

		private static string[] getElementsValues(List<BaseElement> elements)
		{
			List<string> result = new List<string>();
			foreach (BaseElement be in elements)
				result.Add(be.RawValue);
			return result.ToArray();
		}


		private UpdateCommandResult addImportRule(string data)
		{
			var newAtRule = new BaseAtRule();
			newAtRule.Name = "@import";
			newAtRule.RawData = data;
			atRules.Add(newAtRule);

			var result = new UpdateCommandResult();
			result.Result = true;
			return result;
		}

		/// <summary>
		/// One-time commands that need no target style; names are matched case-insensitively.
		/// </summary>
		private UpdateCommandResult processUpdateCommand(CssUpdateCommand command)
		{
			UpdateCommandResult result = new UpdateCommandResult();

			try
			{
				switch (command.CommandName.ToLower())
				{
					case "insertstyle":
					case "appendstyle":

						string styleName = command.GetSParam("stylename");
						string[] elements = command.GetArrayParam("elements");
						string before = command.GetSParam("before");
						string after = command.GetSParam("after");

						// StyleExists ignores case, so "H1" is refused when "h1" exists.
						if (StyleExists(styleName))
						{
							result.Result = false;
							result.Remark = "style already exists";
							return result;
						}

						BaseStyle style = new BaseStyle();
						style.Name = styleName;
						if (elements != null)
						{
							foreach (string s in elements)
							{
								// Entries are "name=value" or "name:value"; one whose value also
								// contains '=' or ':' splits into more than two parts and is
								// skipped.
								string[] arr = s.Split(new char[] { '=', ':' });
								if (arr.Length == 2)
								{
									BaseElement elem = new BaseElement();
									elem.Name = arr[0].Trim();
									elem.RawValue = arr[1].Trim();
									style.Elements.Add(elem);
								}
							}
						}
						if (!string.IsNullOrEmpty(before))
						{
							// Same placement rules as move: an unknown "before" target inserts at
							// the start, an unknown "after" target appends at the end.
							int raw = GetStyleIndex(before);
							if (raw == -1) raw = 0;
							styles.Insert(raw, style);
							result.Result = true;
							_stylesTable.Add(style.Name, style);
						}
						else if (!string.IsNullOrEmpty(after))
						{
							int raw = GetStyleIndex(after);
							if (raw == -1) raw = styles.Count - 1;
							styles.Insert(raw + 1, style);
							_stylesTable.Add(style.Name, style);
							result.Result = true;
						}
						else
						{
							styles.Add(style);
							_stylesTable.Add(style.Name, style);
							result.Result = true;
						}
						break;
					case "addimportrule":
						string ruleData = command.GetSParam("data");
						result = addImportRule(ruleData);
						break;
					default:
						result.Result = false;
						result.Remark = "unknown onetime command";
						break;
				}
			}
			catch (Exception e)
			{
				result.Result = false;
				result.Remark = "Exception: " + e.ToString();
			}
			return result;
		}

		/// <summary>
		/// Exact-case match that skips Comment entries, which carry the name of the style after
		/// them.
		/// </summary>
		private int GetStyleIndex(string name)
		{
			for (int j = 0; j < styles.Count; j++)
			{
				BaseStyle sst = styles[j];
				if (string.Compare(sst.Name, name) == 0 && sst.ElementType == StyleType.Style)
				{
					return j;
				}
			}
			return -1;
		}

		/// <summary>
		/// Orders elements by name; for equal names containing "color", opaque values (alpha 255)
		/// come before translucent ones.
		/// </summary>
		internal class BaseElementComparer : IComparer<BaseElement>
		{
			public int Compare(BaseElement x, BaseElement y)
			{
				int result = x.Name.CompareTo(y.Name);
				if (result == 0 && x.Name.Contains("color"))
				{
					// priorita transparentnej je nizsia, teda je na vrchu
					var c1 = new ColorCssValue(x.RawValue);
					var c2 = new ColorCssValue(y.RawValue);
					if (c1.Color.A < 255 && c2.Color.A == 255)
					{
						return 1;
					}

					if (c1.Color.A == 255 && c2.Color.A < 255)
						return -1;
				}
				return result;
			}
		}

		//class to handle comment positions
		internal class BaseStyleComparer : IComparer<BaseStyle>
		{
			/// <summary>
			/// For equal names a comment sorts before the style: comment "h1" against style "h1"
			/// compares "h1" with "h1*", which is smaller.
			/// </summary>
			public int Compare(BaseStyle x, BaseStyle y)
			{
				if (x.ElementType == y.ElementType)
					return x.Name.CompareTo(y.Name);
				else
					if (x.ElementType == StyleType.Comment) return x.Name.CompareTo(y.Name + "*");
				else
					return (x.Name + "*").CompareTo(y.Name);
			}
		}

		/// <summary>
		/// States of the Parse state machine; Comment remembers the previous state in
		/// phaseBeforeComment so it can be resumed after the comment ends.
		/// </summary>
		private enum ParserPhase
		{
			None = 0,
			Comment = 1,
			StyleElementName = 2,
			StyleElementData = 3,
			StyleAtRule = 4,
			StyleAtRuleData = 5,
			StyleAtRuleBlock = 6,
			VariableData=7
		}
	}
}
