/*
 * Renders text templates by passing them to a SimpleParser and answering each tag it reports with
 * text or a yes/no decision drawn from a list of InShopCollection objects. Parse or ParseTemplate
 * starts a pass, the parser raises TagProcessing per tag, and parser_TagProcessing sends each tag
 * name to a Tag_ method. Those methods read or move the current record, compare values, format
 * output or parse further templates, which re-enters the same parser and shares all state. The
 * collections list works as a stack whose last entry is the default collection, and a values table
 * set by setvalue tags steers formatting. Setting Cancelled makes every later tag go unhandled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace Quaretix.InShop.Designer.Printing {
	public class PrintingCore {
		
		/// <summary>
		/// Appended by include and listcollection when the template name has no extension, so "row"
		/// under TemplatesDir becomes "row.dat" while "row.txt" is kept as given.
		/// </summary>
		private const string TEMPLATE_FILENAME_EXTENSION = ".dat";

		/// <summary>
		/// Raised by listcollection after each record it renders, only for the collection last
		/// chosen by a report tag, with the report message, the current RecNo and the Count.
		/// </summary>
		public delegate void OnCollectionProgress(object sender, string reportText, int actualItem, int totalItems);
		public event OnCollectionProgress CollectionProgress;
		
		/// <summary>
		/// One parser serves the outer pass and every nested pass started by include and
		/// listcollection.
		/// </summary>
		private SimpleParser parser;
		/// <summary>
		/// The last entry is used by any tag that gives no matching collectionname; callers fill
		/// the list through Collections before parsing.
		/// </summary>
		private List<InShopCollection> collections;
		private string templatesDir = string.Empty;
		/// <summary>
		/// Template text keyed by the exact path string passed to GetTemplate; entries are only
		/// added, so a file is read once per instance.
		/// </summary>
		private Hashtable templates;
		private InShopCollection reportedCollection;
		/// <summary>
		/// Named values stored by setvalue; the keys DateTimeFormat, CurrencyFormat, DoubleFormat,
		/// Boolean.True and Boolean.False also drive FormatObject and showcomponents.
		/// </summary>
		private Hashtable values;
		private string reportMessage = string.Empty;
		/// <summary>
		/// One entry per opening createcollection tag, true when a collection was added, so the
		/// closing tag knows whether to remove one.
		/// </summary>
		private Stack<bool> collectionPushed = new Stack<bool>();

		bool cancelled;

		/// <summary>
		/// The handler is subscribed here, before any Parse call can reach the parser.
		/// </summary>
		public PrintingCore() {
			parser = new SimpleParser();
			parser.TagProcessing += new SimpleParser.OnTagProcessing(parser_TagProcessing);
			collections = new List<InShopCollection>();
			templates = new Hashtable();
			values = new Hashtable();
		}

		/// <summary>
		/// Returns the live list, so collections added by a caller are what the tags see.
		/// </summary>
		public List<InShopCollection> Collections {
			get { return collections; } 
		}

		/// <summary>
		/// Base folder for include and listcollection names; ParseTemplate uses its path as given.
		/// </summary>
		public string TemplatesDir {
			get { return templatesDir; }
			set { templatesDir = value; }
		}

		/// <summary>
		/// For an opening tag, handled marks the tag as known, tagResult replaces it, and
		/// processChildTags decides whether the enclosed content is rendered. Among handled opening
		/// tags only createcollection keeps putCloseTag true. For a closing tag (isEndClosedTag)
		/// only createcollection is acted on.
		/// </summary>
		private void parser_TagProcessing(object sender, string tagName, Hashtable parameters, bool isEndClosedTag, bool notFlag, out bool handled, out string tagResult, out bool processChildTags, out bool putCloseTag) {
			
			// Once cancelled, every tag is reported unhandled with empty output and its children
			// are skipped.
			if (cancelled) {
				processChildTags = false;
				putCloseTag = false;
				handled = false;
				tagResult = string.Empty;
				return;
			}

			// Defaults that each case below may override.
			processChildTags = true;
			putCloseTag = true;

			if (!isEndClosedTag) {
				switch (tagName) {
					case "br":
						handled = true;
						putCloseTag = false;
						tagResult = "<br/>";
						break;
					case "add":
						handled = true;
						tagResult = Tag_Add(parameters);
						putCloseTag = false;
						break;
					case "equal":
						handled = true;
						putCloseTag = false;
						// Conditional tags emit nothing; the test result decides whether children
						// are rendered, and notFlag inverts it, so equal with notFlag renders
						// children only when x and y differ.
						processChildTags = Tag_Equal(parameters); if (notFlag) processChildTags = !processChildTags;
						tagResult = string.Empty; 
						break;
					case "less":
						handled = true;
						putCloseTag = false;
						processChildTags = Tag_Less(parameters); if (notFlag) processChildTags = !processChildTags;
						tagResult = string.Empty;
						break;
					case "lessequal":
						handled = true;
						putCloseTag = false;
						processChildTags = Tag_LessEqual(parameters);
						tagResult = string.Empty;
						if (notFlag) processChildTags = !processChildTags;
						break;
					case "higher":
						handled = true;
						putCloseTag = false;
						processChildTags = Tag_Higher(parameters);
						tagResult = string.Empty;
						if (notFlag) processChildTags = !processChildTags;
						break;
					case "higherequal":
						handled = true;
						putCloseTag = false;
						processChildTags = Tag_HigherEqual(parameters);
						tagResult = string.Empty;
						if (notFlag) processChildTags = !processChildTags;
						break;
					case "odd":
						handled = true;
						putCloseTag = false;
						processChildTags = Tag_Odd(parameters);
						tagResult = string.Empty;
						if (notFlag) processChildTags = !processChildTags;
						break;
					case "even":
						handled = true;
						putCloseTag = false;
						processChildTags = Tag_Even(parameters);
						tagResult = string.Empty;
						if (notFlag) processChildTags = !processChildTags;
						break;
					case "getobject":
						handled = true;
						object o = Tag_GetObject(parameters);
						tagResult = o != null ? o.ToString() : string.Empty;
						// Prefix and postfix wrap only non-empty results: value 5 with prefix "("
						// and postfix ")" gives "(5)", while an empty value gives nothing.
						putCloseTag = false;
						// prefix
						if (tagResult != string.Empty) {
							if (parameters.ContainsKey("prefix"))
								tagResult = parameters["prefix"].ToString() + tagResult;
							if (parameters.ContainsKey("postfix"))
								tagResult = tagResult + parameters["postfix"].ToString();
						}
						break;
					case "createcollection":
						handled = true;
						// The new collection stays the default for all content up to the matching
						// closing tag.
						tagResult = Tag_CreateCollection(parameters);
						break;
					case "next":
						handled = true;
						tagResult = Tag_Next(parameters);
						putCloseTag = false;
						break;
					case "prev":
						handled = true;
						tagResult = Tag_Prev(parameters);
						putCloseTag = false;
						break;
					case "first":
						handled = true;
						tagResult = Tag_First(parameters);
						putCloseTag = false;
						break;
					case "last":
						handled = true;
						tagResult = Tag_Last(parameters);
						putCloseTag = false;
						break;
					case "listcollection":
						handled = true;
						tagResult = Tag_ListCollection(parameters);
						putCloseTag = false;
						break;
					case "include":
						handled = true;
						tagResult = Tag_Include(parameters);
						putCloseTag = false;
						break;
					case "rowscount":
						handled = true;
						tagResult = Tag_RowsCount(parameters);
						putCloseTag = false;
						break;
					case "decline":
						handled = true;
						tagResult = Tag_Decline(parameters);
						putCloseTag = false;
						break;
					case "isobjectempty":
						handled = true;
						putCloseTag = false;
						processChildTags = Tag_IsObjectEmpty(parameters);
						tagResult = string.Empty;
						if (notFlag) processChildTags = !processChildTags;
						break;
					case "report":
						handled = true;
						Tag_Report(parameters); tagResult = string.Empty;
						putCloseTag = false;
						break;
					case "nbsp":
						handled = true;
						tagResult = "&nbsp;";
						putCloseTag = false;
						break;
					case "write":
						handled = true;
						tagResult = Tag_Write(parameters);
						putCloseTag = false;
						break;
					case "setvalue":
						handled = true; tagResult = string.Empty;
						Tag_SetValue(parameters);
						putCloseTag = false;
						break;
					case "getvalue":
						handled = true;
						tagResult = Tag_GetValue(parameters);
						putCloseTag = false;
						break;
					case "showcomponents":
						handled = true;
						tagResult = Tag_ShowComponents(parameters);
						putCloseTag = false;
						break;
					case "casevalue":
						handled = true;
						tagResult = Tag_CaseValue(parameters);
						putCloseTag = false;
						break;
					case "collectioniteminfo":
						handled = true;
						tagResult = Tag_CollectionItemInfo(parameters);
						putCloseTag = false;
						break;
					default:
						handled = false;
						tagResult = string.Empty;
						break; 
				}
			} else {
				switch (tagName) {
					case "createcollection":
						handled = true;
						// Pops the marker pushed by the opening tag and removes a collection only
						// when one was added; with an empty stack it still calls
						// Tag_DeleteCollection.
						tagResult = (collectionPushed.Count == 0 || collectionPushed.Pop()) ? Tag_DeleteCollection(parameters) : string.Empty;
						break;
					default:
						handled = false;
						tagResult = string.Empty;
						break;
				}
			}

		}

		/// <summary>
		/// Nested calls from include and listcollection come through here and share collections,
		/// values and the template cache with the outer pass.
		/// </summary>
		public string Parse(string expression) {
			return parser.Parse(expression);
		}

		public string ParseTemplate(string templateFile, bool silentMode) {
			// The flag stays on the shared parser for later Parse calls as well.
			parser.SilentMode = silentMode;
			return parser.Parse(GetTemplate(templateFile));
		}

		/// <summary>
		/// Gets the current collection.
		/// </summary>
		private InShopCollection GetCollection(Hashtable parameters) {
			// The name is matched case-insensitively against each collection's Tag. A missing or
			// unmatched name falls back to the last collection rather than failing. With an empty
			// list this throws.
			if (collections.Count == 0) throw new Exception("No any collection available!");

			InShopCollection collection = null;
			if (parameters != null) if (parameters.ContainsKey("collectionname")) {
				foreach (InShopCollection col in collections) {
					if (col.Tag != null && string.Compare(col.Tag.ToString(), parameters["collectionname"].ToString(), true) == 0) {
						collection = col;
						break;
					}
				}
			}
			
			if (collection == null)
				collection = collections[collections.Count - 1];

			return collection;
		}

		/// <summary>
		/// Adds every parameter, whatever its key, that parses as a float and ignores the rest:
		/// x="2", y="3", z="abc" gives "5".
		/// </summary>
		private string Tag_Add(Hashtable parameters) {
			float value = 0;

			float floatVal;
			foreach (string key in parameters.Keys) {
				floatVal = 0;
				if (float.TryParse(Convert.ToString(parameters[key], CultureInfo.GetCultureInfo("en-US")), out floatVal)) value += floatVal;
			}
			
			return value.ToString(CultureInfo.GetCultureInfo("en-US"));
		}

		/// <summary>
		/// The comparison tags compare numerically when both x and y parse as floats, and otherwise
		/// with a case-insensitive string compare. So "10" against "9" compares as numbers, while
		/// "b" against "A" compares as text and counts as higher. A missing x or y throws.
		/// </summary>
		private bool Tag_Less(Hashtable parameters) {
			if (parameters.ContainsKey("x") && parameters.ContainsKey("y")) {
				float x; float y;
				if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x)) {
					if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y)) return (x < y);
				}
				return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) < 0);
				
			} else throw new Exception("Tag_Less - No all parameters!");
		}

		private bool Tag_LessEqual(Hashtable parameters) {
			if (parameters.ContainsKey("x") && parameters.ContainsKey("y")) {
				float x; float y;
				if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x)) {
					if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y)) return (x <= y);
				}

				return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) <= 0);
				
			} else throw new Exception("Tag_LessEqual - No all parameters!");
		}

		private bool Tag_Equal(Hashtable parameters) {
			if (parameters.ContainsKey("x") && parameters.ContainsKey("y")) {
				float x; float y;
				if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x)) {
					if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y)) return (x == y);
				}

				return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) == 0);
				
			} else throw new Exception("Tag_Equal - No all parameters!");
		}

		private bool Tag_Higher(Hashtable parameters) {
			if (parameters.ContainsKey("x") && parameters.ContainsKey("y")) {
				float x; float y;
				if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x)) {
					if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y)) return (x > y);
				}
				return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) > 0);

			} else throw new Exception("Tag_Higher - No all parameters!");
		}

		private bool Tag_HigherEqual(Hashtable parameters) {
			if (parameters.ContainsKey("x") && parameters.ContainsKey("y")) {
				float x; float y;
				if (float.TryParse(Convert.ToString(parameters["x"], CultureInfo.GetCultureInfo("en-US")), out x)) {
					if (float.TryParse(Convert.ToString(parameters["y"], CultureInfo.GetCultureInfo("en-US")), out y)) return (x >= y);
				}
				return (string.Compare(parameters["x"].ToString(), parameters["y"].ToString(), true) >= 0);

			} else throw new Exception("Tag_HigherEqual - No all parameters!");
		}

		/// <summary>
		/// Uses the float remainder, so 3 is odd, 4 is even, and 2.5 is odd and not even; text that
		/// does not parse is neither, which notFlag turns into true.
		/// </summary>
		private bool Tag_Odd(Hashtable parameters) {
			if (parameters.ContainsKey("value")) {
				float val;
				if (float.TryParse(Convert.ToString(parameters["value"], CultureInfo.GetCultureInfo("en-US")), out val))
					return ((val % 2) != 0);
				else return false;

			} else throw new Exception("Tag_Odd - No all parameters!");
		}

		private bool Tag_Even(Hashtable parameters) {
			if (parameters.ContainsKey("value")) {
				float val;
				if (float.TryParse(Convert.ToString(parameters["value"], CultureInfo.GetCultureInfo("en-US")), out val))
					return ((val % 2) == 0);
				else return false;
			
			} else throw new Exception("Tag_Even - No all parameters!");
		}

		private object Tag_GetObject(Hashtable parameters) {
			if (collections.Count == 0) throw new Exception("No any collection available!");
			InShopCollection collection = GetCollection(parameters);

			try {
				
				string name = null; if (parameters.ContainsKey("name")) name = parameters["name"].ToString();
				
				// "@@row" returns the cursor index itself, plus an optional offset as a double:
				// RecNo 2 with offset 1 gives 3.
				if (String.Compare(name, "@@row", true) == 0) {
					double offset;
					if (!(parameters.ContainsKey("offset"))) return collection.RecNo;
					if (double.TryParse(parameters["offset"].ToString(), out offset)) return collection.RecNo + offset;
					return collection.RecNo;
				}

				// A cursor before the first or past the last record yields empty text instead of
				// throwing.
				if (collection.RecNo < 0 || collection.RecNo >= collection.Count) return string.Empty;

				object obj = collection[collection.RecNo];
				if (obj == null) return string.Empty;

				// it is fake parameter
				if (parameters.ContainsKey("format")) {
					// With format, the property is formatted by its type. A DateTime equal to
					// MinValue gives empty text, integer and floating types use the format string,
					// and any other type uses ToString.
					obj = ((IInShopItem)obj).GetValue(name);
					if (obj == null) return string.Empty;
				
					if (obj.GetType() == typeof(DateTime)) {
						DateTime dt = (DateTime)obj;
						if (dt == DateTime.MinValue) return string.Empty;
						return  ((DateTime)obj).ToString(parameters["format"].ToString());
					
					} else if (obj.GetType() == typeof(Int16) || obj.GetType() == typeof(int) || obj.GetType() == typeof(Int64)) return Convert.ToInt64(obj).ToString(parameters["format"].ToString());
					else if (obj.GetType() == typeof(float) || obj.GetType() == typeof(double)) return Convert.ToDouble(obj).ToString(parameters["format"].ToString());
					else if (obj.GetType() == typeof(bool)) {
						// For booleans the format holds "true text;false text": "Yes;No" gives
						// "No" for false, and with fewer than two parts the plain en-US text is
						// used.
						string[] listValues = parameters["format"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						if (listValues.Length > 1) return ((bool)obj) ? listValues[0] : listValues[1];
						else return ((bool)obj).ToString(CultureInfo.GetCultureInfo("en-US"));
					}
					else return obj.ToString();
				}

				// An empty name or "." returns the whole record object, not a property.
				if (string.IsNullOrEmpty(name) || name == ".") return obj;

				obj = ((IInShopItem)obj).GetValue(name);
				if (obj == null) return string.Empty;

				return FormatObject(obj);
			} catch (EPropertyNotFound) {
				return null;
			}

		}

		/// <summary>
		/// Formatting applies only where the matching key exists in values. DateTime uses
		/// DateTimeFormat, with MinValue rendered empty. Float and double use CurrencyFormat, and
		/// bool uses Boolean.True or Boolean.False. Integers and every other type fall through to
		/// ToString.
		/// </summary>
		private string FormatObject(object o) {
			if (o.GetType() == typeof(DateTime) && values.ContainsKey("DateTimeFormat")) {
				DateTime dt = (DateTime)o;
				if (dt == DateTime.MinValue) return string.Empty;
				return ((DateTime)o).ToString(values["DateTimeFormat"].ToString());
			
			} else if (o.GetType() == typeof(Int16) || o.GetType() == typeof(int) || o.GetType() == typeof(Int64)) return o.ToString();
			else if ((o.GetType() == typeof(float) || o.GetType() == typeof(double)) && values.ContainsKey("CurrencyFormat")) return Convert.ToDouble(o).ToString(values["CurrencyFormat"].ToString());
			else if (o.GetType() == typeof(bool)) {
				if ((bool)o) {
					if (values.ContainsKey("Boolean.True")) return values["Boolean.True"].ToString(); else return o.ToString();
				} else {
					if (values.ContainsKey("Boolean.False")) return values["Boolean.False"].ToString(); else return o.ToString();
				}
			}
			else return o.ToString();
		}

		private string Tag_CreateCollection(Hashtable parameters) {
			if (!parameters.ContainsKey("name")) throw new Exception("Unknown collection name!");
			if (!parameters.ContainsKey("value")) throw new Exception("Unknown object value!");

			if (collections.Count == 0) throw new Exception("No any collection available!");

			// The source is always the last collection; a collectionname parameter is not
			// consulted here.
			InShopCollection col = collections[collections.Count - 1];

			// With no current record nothing is pushed, and the closing tag removes nothing.
			if (col.RecNo == -1) { collectionPushed.Push(false); return string.Empty; }

			// The property named by value is read from the current record and cast to a
			// collection.
			InShopCollection c = (InShopCollection)((IInShopItem)col[col.RecNo]).GetValue(parameters["value"].ToString());

			// The child starts at its first record and is named by Tag so collectionname can reach
			// it.
			c.First();
			c.Tag = parameters["name"].ToString();
			
			collections.Add(c);
			collectionPushed.Push(true);
			return string.Empty;
		}

		private string Tag_DeleteCollection(Hashtable parameters) {
			// Removes the collection chosen by GetCollection, the named one or else the last one.
			InShopCollection c = GetCollection(parameters);
			if (c != null) collections.Remove(c);
			return string.Empty;
		}

		/// <summary>
		/// Next and Prev move the chosen collection's cursor through its own methods.
		/// </summary>
		private string Tag_Next(Hashtable parameters) {
			InShopCollection c = GetCollection(parameters);
			c.Next();
			return string.Empty;
		}

		private string Tag_Prev(Hashtable parameters) {
			InShopCollection c = GetCollection(parameters);
			c.Prev();
			return string.Empty; 
		}

		private string Tag_First(Hashtable parameters) {
			InShopCollection c = GetCollection(parameters);
			c.RecNo = 0;
			return string.Empty;
		}

		private string Tag_Last(Hashtable parameters) {
			InShopCollection c = GetCollection(parameters);
			// For an empty collection this sets RecNo to -1.
			c.RecNo = c.Count - 1;
			return string.Empty;
		}

		private string GetTemplate(string templateFileName) {
			// Files are read once as UTF-8; a path missing on disk throws before anything is
			// cached.
			if (templates.ContainsKey(templateFileName)) return templates[templateFileName].ToString();

			if (!File.Exists(templateFileName)) throw new Exception("File not exists: " + templateFileName);
			string templateText = string.Empty;
			using (StreamReader sr = new StreamReader(templateFileName, Encoding.UTF8)) templateText = sr.ReadToEnd();
			templates.Add(templateFileName, templateText);
			return templateText;
		}

		/// <summary>
		/// Renders the template once per record with RecNo set to each index in turn and joins the
		/// output. Each pass is a nested Parse, so tags inside see that record. After the loop the
		/// cursor is left on the last record.
		/// </summary>
		private string Tag_ListCollection(Hashtable parameters) {
			StringBuilder sb = new StringBuilder(); 
			InShopCollection collection = GetCollection(parameters);
			
			string templateFilename = Path.Combine(templatesDir, parameters["template"].ToString());
			if (Path.GetExtension(templateFilename) == string.Empty) templateFilename += TEMPLATE_FILENAME_EXTENSION;

			string template = GetTemplate(templateFilename);
			if (collection.Count > 0) {
				collection.RecNo = 0;
				for (int i = 0; i < collection.Count; i++) {
					collection.RecNo = i;
					sb.Append(Parse(template));
					if (reportedCollection == collection && CollectionProgress != null) {
						CollectionProgress(this, reportMessage, collection.RecNo, collection.Count);
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Classifies the current record for a layout of colcountname columns: F for the first
		/// record, LIIR when the row number is a multiple of the column count, FIIR when the record
		/// index is a multiple of the column count, L for the last record, otherwise I. With 3 columns, RecNo 2 gives
		/// LIIR and RecNo 3 gives FIIR.
		/// </summary>
		private string Tag_CollectionItemInfo(Hashtable parameters) {
			InShopCollection colection = GetCollection(parameters);
			if (colection == null) return string.Empty;
			int columnCount;
			
			// The column count is read from the value named by colcountname, so it must have been
			// stored by setvalue; a non-numeric or missing value gives empty text. F wins over the
			// other results, and LIIR and FIIR win over L: with 3 columns and 6 records, RecNo 5
			// gives LIIR. A count of 0 makes the modulo throw for any RecNo above 0.
			if (int.TryParse(GetValue(parameters["colcountname"].ToString()), out columnCount)) {
				if (colection.RecNo == 0)
					return "F";
				else if ((colection.RecNo + 1) % columnCount == 0)
					return "LIIR";
				else if (colection.RecNo % columnCount == 0)
					return "FIIR";
				else if (colection.RecNo == colection.Count - 1)
					return "L";
				else return "I";
			} else return string.Empty;
		}

		private string Tag_Include(Hashtable parameters) {
			if (!parameters.ContainsKey("template")) throw new Exception("No template defined!");
			 
			string templateFilename = Path.Combine(templatesDir, parameters["template"].ToString());
			if (Path.GetExtension(templateFilename) == string.Empty) templateFilename += TEMPLATE_FILENAME_EXTENSION;

			// noparse="1" returns the raw text; otherwise it is parsed with the same state as the
			// caller.
			if (parameters.ContainsKey("noparse") && parameters["noparse"].ToString() == "1") return GetTemplate(templateFilename);
			else return Parse(GetTemplate(templateFilename));
		}

		private string Tag_Decline(Hashtable parameters) {
			if (!parameters.ContainsKey("value") || !parameters.ContainsKey("texts")) throw new Exception("No all parameters defined!");

			double value = 0;
			// With four texts, 0 gives the first, 1 the second, values above 1 and below 5 the
			// third, and any other value the fourth. Otherwise 1 gives the first, above 1 and
			// below 5 the second, and anything else the third. So value 3 with "a;b;c" gives "b"
			// and value 0 gives "c".
			if (double.TryParse(parameters["value"].ToString(), out value)) {

				string[] values = parameters["texts"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
	
				if (values.Length == 4) {
					// max jedna koruna; dve koruny; pet korun; lot korun;
					if (value == 0) return values[0];
					else if (value == 1) return values[1];
					else if (value > 1 && value < 5) return values[2];
					else return values[3];
				} else {
					// jedna koruna; dve koruny; pet korun;
					if (value == 1) return values[0];
					else if (value > 1 && value < 5) return values[1];
					else return values[2];
				}

			} else return string.Empty;
		}

		private string Tag_RowsCount(Hashtable parameters) {
			InShopCollection collection = GetCollection(parameters);

			// The count is returned as text in the current culture.
			return collection.Count.ToString();
		}

		private bool Tag_IsObjectEmpty(Hashtable parameters) {
			// True for an unknown property, an out-of-range cursor, or any value that formats to
			// empty text, such as a MinValue date.
			object obj = Tag_GetObject(parameters);
			if (obj == null) return true;
			if (obj.ToString() == string.Empty) return true;
			return false;
		}

		private void Tag_Report(Hashtable parameters) {
			// Chooses which collection's listcollection loop raises CollectionProgress; the
			// message is reset to empty when none is given.
			reportedCollection = GetCollection(parameters);
			reportMessage = string.Empty;
			if (parameters.ContainsKey("message"))
				reportMessage = parameters["message"].ToString();
		}

		private string Tag_Write(Hashtable parameters) {
			// Echoes the value parameter unchanged, or empty text when it is absent.
			if (parameters.ContainsKey("value")) return parameters["value"].ToString();
			return string.Empty;
		}

		private void Tag_SetValue(Hashtable parameters) {
			// Overwrites an existing name or adds it; the Hashtable compares names
			// case-sensitively, and a missing name or value does nothing.
			if (parameters.ContainsKey("name") && parameters.ContainsKey("value"))
				if (values.ContainsKey(parameters["name"])) values[parameters["name"]] = parameters["value"]; else values.Add(parameters["name"], parameters["value"]);
		}

		private string Tag_GetValue(Hashtable parameters) {
			// An unknown or missing name yields empty text.
			if (parameters.ContainsKey("name")) if (values.ContainsKey(parameters["name"])) return values[parameters["name"]].ToString();
			return string.Empty;
		}

		private string GetValue(string valueName) {
			// Used by collectioniteminfo to read a stored setting by its plain name.
			if (values.ContainsKey(valueName)) return values[valueName].ToString();
			return string.Empty;
		}

		private string Tag_ShowComponents(Hashtable parameters) {
			// Always uses the last collection, since null parameters skip the collectionname
			// lookup; the current record must be an OrderedProduct.
			InShopCollection colection = GetCollection(null);

			OrderedProduct op = (OrderedProduct)colection[colection.RecNo];
			StringBuilder sb = new StringBuilder();
			Hashtable hash = new Hashtable();
			// Collects component indexes per IDComponentGroup, keeping list order inside each
			// group; groups come out in Hashtable key order.
			for (int i = 0; i <= op.ComponentOfOrderedProducts.Count - 1; i++) {
				List<int> list = (List<int>)hash[op.ComponentOfOrderedProducts[i].IDComponentGroup];
				if (list == null) {
					list = new List<int>();
					hash.Add(op.ComponentOfOrderedProducts[i].IDComponentGroup, list);
				}
				list.Add(i);
			}

			foreach (int gr in hash.Keys) {
				ComponentOfOrderedProduct c = op.ComponentOfOrderedProducts[((List<int>)hash[gr])[0]];
				// The group header takes its name from the group's first component, placed into
				// groupname and then into groupnameformat.
				sb.Append(string.Format(parameters["groupnameformat"].ToString(), string.Format(parameters["groupname"].ToString(), c.ComponentGroupNameForCust)));
				List<int> list = (List<int>)hash[gr];
				for (int i = 0; i <= list.Count - 1; i++) {
					c = op.ComponentOfOrderedProducts[list[i]];
					// componentformat gets {0} the name, {1} the catalogue number, {2} pieces with
					// the parent's unit, {3} and {4} piece prices without and with VAT, {5} the
					// rate with "%", {6} and {7} totals without and with VAT.
					sb.Append(string.Format(
								  parameters["componentformat"].ToString(), 
								  string.Format(parameters["componentname"].ToString(), c.OrderedProductBase.ProductNameForCust),
								  c.OrderedProductBase.CatalogueNumber,
								  (values.ContainsKey("DoubleFormat")? c.OrderedProductBase.Pieces.ToString(values["DoubleFormat"].ToString()) : c.OrderedProductBase.Pieces.ToString()) + " " + op.OrderedProductBase.MeasurementUnit,
								  values.ContainsKey("CurrencyFormat") ? c.OrderedProductBase.PiecePrice.ToString(values["CurrencyFormat"].ToString()) : c.OrderedProductBase.PiecePrice.ToString(),
								  values.ContainsKey("CurrencyFormat") ? c.OrderedProductBase.PiecePriceWithVAT.ToString(values["CurrencyFormat"].ToString()) : c.OrderedProductBase.PiecePriceWithVAT.ToString(),
								  c.OrderedProductBase.VATRateValue.ToString() + "%",
								  values.ContainsKey("CurrencyFormat") ? c.OrderedProductBase.AllPiecesPrice.ToString(values["CurrencyFormat"].ToString()) : c.OrderedProductBase.AllPiecesPrice.ToString(),
								  values.ContainsKey("CurrencyFormat") ? c.OrderedProductBase.AllPiecesPriceWithVAT.ToString(values["CurrencyFormat"].ToString()) : c.OrderedProductBase.AllPiecesPriceWithVAT.ToString()));

				// now decided product properties
					for (int j = 0; j <= c.OrderedProductBase.DecidedProductProperties.Count - 1; j++) {
						// Property values go through FormatObject, so the date, currency and
						// boolean settings apply to them too.
						string val = FormatObject(c.OrderedProductBase.DecidedProductProperties[j].ValueForMerch);
						sb.Append(string.Format(parameters["decidedproductpropertiesformat"].ToString(), string.Format(parameters["decidedproductpropertiesname"].ToString(), c.OrderedProductBase.DecidedProductProperties[j].PropertyNameForCust, val)));
					}
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Entries in textvalues take the form "key=text" separated by ';'. Keys are trimmed and
		/// compared case-insensitively with the trimmed value, and the first match returns the text
		/// after '=' untrimmed. With "a=Alpha;b=Beta", value " B " gives "Beta". Entries without
		/// '=' are skipped, and defaultvalue is returned trimmed when nothing matches.
		/// </summary>
		private string Tag_CaseValue(Hashtable parameters) {
			if (parameters.ContainsKey("value") && parameters.ContainsKey("textvalues")) {

				string valueString = parameters["value"].ToString().Trim();

				string[] values = parameters["textvalues"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				string value; int p;
				foreach (string expression in values) {
					value = expression;
					p = value.IndexOf('=');
					if (p > -1) {
						if (string.Compare(valueString, value.Substring(0, p).Trim(), true) == 0)
							return value.Substring(p + 1);
					}
				}

				if (parameters.ContainsKey("defaultvalue"))
					return parameters["defaultvalue"].ToString().Trim();

				return string.Empty;

			} else return string.Empty;
		}

		/// <summary>
		/// Sets both this instance's flag and the parser's, so tag handling and parsing stop
		/// together.
		/// </summary>
		public bool Cancelled {
			get { return cancelled; }
			set 
			{
				cancelled = value;
				parser.Cancelled = value;
			}
		}
	}
}
