/*
 * Reads an exchange protocol XML tree into nested items, actions and subactions, each holding its
 * result, time from start, invalid-item errors and an optional exception. Every action created
 * during one load shares one ProtocolSection owner, which receives erroneous actions, the latest
 * time and the collected error items. ProtocolException classifies itself by matching its own text
 * against a static list of error identifiers read from embedded XML, and pulls remark values out
 * with regular expressions. ErrorTips maps such classifications to hint texts through upper-cased
 * keys built from table, id and parameter variants. A lookup trims trailing parameters until a key
 * matches.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
	/// <summary>
	/// Zakladni element protokulu vyvazovani - potreba kvuli akci, ktere mohou obsahovat jinak neakce.
	/// </summary>
	internal class ProtocolItem
	{
		/// <summary>
		/// Text from a RESULT element is upper-cased and compared with these names; any other text
		/// becomes UNKNOWN.
		/// </summary>
		internal enum ResultEnum { SUCCESS, FAILED, ABORT, WITHERRORS, SKIPPED, CANCELLED, UNKNOWN };

		public string Name;
		public TimeSpan TimeFromStart = TimeSpan.Zero;
		public ResultEnum Result;
		public ProtocolException exception;
		public List<ErrorItem> errorItems;
		/// <summary>
		/// Created only when the node has INVALIDITEMS/ITEM children, so it stays null otherwise;
		/// loading again appends to it.
		/// </summary>
		public List<ErrorItem> allErrorItems;
		Languages.LanguageManager g;
		public ProtocolItem()
		{
		}
		/// <summary>
		/// Must be set before load, because error items and the exception are created with this
		/// manager.
		/// </summary>
		public LanguageManager LanguageManager { get { return g; } set { g = value; } }
		public virtual void load(XmlNode node)
		{
            Name = Functions.getNodeValue(node, "@Name");
			// Parsed with TimeSpan.Parse, so @Time text that it can't read throws.
			TimeFromStart = TimeSpan.Parse(Functions.getNodeValue(node, "@Time"));
			var list = node.SelectNodes("RESULT");
			if (list.Count > 0)
			{
				// When there are several RESULT children, the last one decides.
				string strResult = list[list.Count - 1].InnerText;
				Result = strToResultEnum(strResult);
			}
			else
			{
				Result = ResultEnum.UNKNOWN;
			}

			var exErrNodeList = node.SelectNodes("INVALIDITEMS/ITEM");
			if (exErrNodeList.Count > 0)
			{
				if (allErrorItems == null)
					allErrorItems = new List<ErrorItem>();
				foreach (XmlNode exErrNode in exErrNodeList)
				{
					ErrorItem allErrItem = new ErrorItem(this.LanguageManager);
					allErrItem.load(exErrNode);
					allErrorItems.Add(allErrItem);
				}
			}

			var excNode = node.SelectSingleNode("Exception");
            if (excNode != null)
			{
				this.exception = new ProtocolException();
				this.exception.LanguageManager = LanguageManager;
				this.exception.load(excNode);
			}
		}
		/// <summary>
		/// Only the input is upper-cased, so "failed" gives FAILED, while text matching no member
		/// gives UNKNOWN.
		/// </summary>
		private static ResultEnum strToResultEnum(string strResult)
		{
			foreach (ResultEnum item in Enum.GetValues(typeof(ResultEnum)))
			{
				if (item.ToString() == strResult.ToUpper())
					return item;
			}
			return ResultEnum.UNKNOWN;
		}
		/// <summary>
		/// Returns only this item's own exception; ProtocolAction overrides this to search its
		/// children as well.
		/// </summary>
		internal virtual ProtocolException getFirstException()
		{
			return exception;
		}

		public bool WasError
		{
			get { return getWasError(); }
		}
		private bool getWasError()
		{
			// FAILED, ABORT or an attached exception count as an error; WITHERRORS does not and is
			// reported by WithErrorItems instead.
			bool result = (Result == ResultEnum.FAILED || Result == ResultEnum.ABORT || exception != null);
			// For an action, any descendant with an error makes the whole action count as failed,
			// checked recursively.
			if (!result && this is ProtocolAction)
			{
				ProtocolAction pa = this as ProtocolAction;
				foreach (var item in pa.items)
				{
					if (item.WasError)
						return (true);
				}
			}
			return result;
		}
		public bool WithErrorItems
		{
			get { return getWithErrorItems(); }
		}
		/// <summary>
		/// True for WITHERRORS on this item or, recursively, on any child of an action.
		/// </summary>
		private bool getWithErrorItems()
		{
			if (Result == ResultEnum.WITHERRORS)
				return true;
			else if (this is ProtocolAction)
			{
				ProtocolAction pa = this as ProtocolAction;
				foreach (var item in pa.items)
				{
					if (item.WithErrorItems)
						return (true);
				}
			}
			return false;
		}
	}
	internal class ProtocolAction : ProtocolItem
	{
        /// <summary>
        /// Passed unchanged to every child, so all nested actions and subactions report into the
        /// same section.
        /// </summary>
        protected ProtocolSection _section;

		public List<ProtocolItem> items = new List<ProtocolItem>();

		public ProtocolAction(ProtocolSection ownerSection) : base()
		{
			this._section = ownerSection;
		}

		public override void load(XmlNode node)
		{
			// The base load runs first so Result is known before the section is told about this
			// action.
			base.load(node);
			if (this.Result == ResultEnum.WITHERRORS)
			{
				// A WITHERRORS action is reported here and again as erroneous just below.
				_section.AddActionWithErrors(this);
			}
			if (this.Result == ResultEnum.ABORT ||
                this.Result == ResultEnum.FAILED ||
                this.Result == ResultEnum.WITHERRORS)
			{
				_section.registerErrorneous(this);
			}

			// Children are cleared so a second load does not duplicate them; section registrations
			// are not undone.
			items.Clear();
			// The section is given each action's time in document order, parent before its
			// children.
			_section.setLastTime(this.TimeFromStart);
			// The union picks ACTION and SUBACTION children in document order.
			XmlNodeList nodeList = node.SelectNodes("ACTION|SUBACTION");
			foreach (XmlNode nodeIt in nodeList)
			{
				ProtocolItem protoItem = null;
				if (nodeIt.Name == "ACTION")
					protoItem = new ProtocolAction(this._section);
				else if (nodeIt.Name == "SUBACTION")
					protoItem = new ProtocolSubaction(this._section);
				protoItem.LanguageManager = this.LanguageManager;
				if (protoItem != null)
				{
					protoItem.load(nodeIt);
					items.Add(protoItem);
				}
			}
			// Runs after the children have loaded, so the section gets the children's error items
			// before this action's own.
			if (this.allErrorItems != null && this.allErrorItems.Count > 0)
			{
				if (this._section._errorItems == null)
					this._section._errorItems = new List<ErrorItem>();
				this._section._errorItems.AddRange(this.allErrorItems);
			}
		}
		internal override ProtocolException getFirstException()
		{
			// Depth-first, pre-order: own exception first, then each child's in turn.
			if (exception != null)
				return exception;
			if (items != null)
			{
				foreach (var item in items)
				{
					ProtocolException protException = item.getFirstException();
					if (protException != null)
						return protException;
				}
			}
			return null;
		}
	}
	internal class ProtocolSubaction : ProtocolAction
	{
		public int Count;
		public int CountForInsert;
		public int CountForUpdate;
		public int SuccessInserted;
		public int SuccessUpdated;

		public ProtocolSubaction(ProtocolSection ownerSection) : base(ownerSection)
		{

		}
		public override void load(XmlNode node)
		{
			base.load(node);
			// Count comes from an attribute, the other counters from child elements;
			// SuccessUpdated is read from SuccessUpdate.
			Count = Functions.AsIntegerDef(Functions.getNodeValue(node, "@Count"), -1);
			CountForInsert = Functions.AsIntegerDef(Functions.getNodeValue(node, "COUNTFORINSERT"), -1);
			CountForUpdate = Functions.AsIntegerDef(Functions.getNodeValue(node, "COUNTFORUPDATE"), -1);
			SuccessInserted = Functions.AsIntegerDef(Functions.getNodeValue(node, "SuccessInserted"), -1);
			SuccessUpdated = Functions.AsIntegerDef(Functions.getNodeValue(node, "SuccessUpdate"), -1);
		}
	}	
	#region Dictionary items - class
	internal class ErrorTip
	{
		public string shortText;
		public string longText;
		public ErrorTip(string shortText, string longText)
		{
			this.shortText = shortText;
			this.longText = longText;
		}
	}
	#endregion
	#region Dictionary - class
	/// <summary>
	/// Keys are stored upper-cased in the form TABLE$:$ID followed by zero or more $;$-separated
	/// parameters.
	/// </summary>
	internal class ErrorTips : Dictionary<string, ErrorTip>
	{
		public string LangCode;
		/// <summary>
		/// The first entry added for a key wins; later duplicates are ignored.
		/// </summary>
		public void Add(string key, string shortText, string longText)
		{
			var rkey = key.ToUpper();
			if (!this.ContainsKey(rkey))
				base.Add(rkey, new ErrorTip(shortText, longText));
		}
		/// <summary>
		/// Removes the last $;$ part, e.g. "E$;$A$;$B" gives "E$;$A"; returns null when no
		/// separator follows position 0.
		/// </summary>
		private string getShortenKey(string s)
		{
			int pos = s.LastIndexOf("$;$");
			if (pos > 0)
			{
				return s.Substring(0, pos);
			}
			return null;
		}
		/// <summary>
		/// Tries the exact key, then trims trailing parameters one by one: "T$:$E$;$1$;$2" tries
		/// "T$:$E$;$1", then "T$:$E", then gives null.
		/// </summary>
		public ErrorTip getItem(string key)
		{
			string rkey = key.ToUpper();
			if (this.ContainsKey(rkey))
				return base[rkey];
			while (!string.IsNullOrEmpty(rkey))
			{
				var newKey = getShortenKey(rkey);
				if (string.IsNullOrEmpty(newKey))
					return null;
				if (this.ContainsKey(newKey))
					return base[newKey];
				rkey = newKey;
			}
			return null;
		}
		/// <summary>
		/// The key starts with the type string, or the enum name when that is empty, followed by
		/// remark values; the action-prefixed key is tried before the bare key.
		/// </summary>
		public ErrorTip getItem(ErrorItem errItem)
		{
			string errorKey = errItem.knownErrorTypeStr;
			if (string.IsNullOrEmpty(errorKey))
				errorKey = errItem.knownErrorType.ToString();
			if (errItem.remarksTable != null)
			{
				int cnt = 0;
				foreach (RemarkItem item in errItem.remarksTable)
				{
					errorKey += "$;$";
					errorKey += item.value;
					cnt++;
					// The break comes after the sixth value, so at most six remarks go into the
					// key.
					if (cnt > 5) // tohle by meli pokryt vsechny pripady
					{
						break;
					}
				}
			}
			// Only the action is upper-cased here; getItem upper-cases the whole key anyway.
			string key = errItem.Action.ToUpper() + "$:$" + errorKey; 
			var perr = getItem(key);
			if (perr != null)
				return perr;
			return getItem(errorKey);
		}
		public void load(string fileName)
		{
			var doc = new XmlDocument();
			doc.Load(fileName);
			load(doc);
		}
		public void load(System.IO.Stream stream)
		{
			// A null stream leaves the dictionary unchanged.
			if (stream == null)
				return;
			var doc = new XmlDocument();
			doc.Load(stream);
			load(doc);
		}
		private void load(XmlDocument doc)
		{
			// Every child of the root element is one tip entry; the root's name is not checked.
			var nodeList = doc.SelectNodes("/*/*");
			foreach (XmlNode node in nodeList)
			{
				string id = Functions.getNodeValue(node, "@id");
				string table = Functions.getNodeValue(node, "@table");
				string @params = Functions.getNodeValue(node, "@params");
				string shortText = Functions.getNodeValue(node, "short");
				string longText = Functions.getNodeValue(node, "long");

				string keyBase = id;
				List<string> keyParts = new List<string>();
				if (!string.IsNullOrEmpty(@params))
				{
					var arParams = @params.Split(';');
					// Each array returned by permutateArray is joined with $;$ into one key
					// variant, all sharing the same texts.
					var prData = Functions.permutateArray(arParams);
					foreach (var permItems in prData)
					{
						keyParts.Add(string.Join("$;$", permItems));
					}
				}
				else
					keyParts.Add("");
				if (!string.IsNullOrEmpty(table))
					keyBase = table + "$:$" + keyBase;
				foreach (var item in keyParts)
				{
					var skey = keyBase;
					if (!string.IsNullOrEmpty(item))
					{
						skey += "$;$";
						skey += item.ToUpper();
					}
					this.Add(skey, shortText, longText);
				}
			}
		}
		
		/// <summary>
		/// Builds the key from type string and up to six remarks like the error-item overload, but
		/// has no action prefix and no enum-name fallback.
		/// </summary>
		internal ErrorTip getItem(ProtocolException exception)
		{
			string errorKey = exception.knownErrorTypeStr;
			if (exception.remarksTable != null)
			{
				int cnt = 0;
				foreach (RemarkItem item in exception.remarksTable)
				{
					errorKey += "$;$";
					errorKey += item.value;
					cnt++;
					if (cnt > 5) // tohle by meli pokryt vsechny pripady
					{
						break;
					}
				}
			}
			if (!string.IsNullOrEmpty(errorKey))
				return getItem(errorKey);
			else
				return null;

		}
	}
	#endregion
	#region List - class
	/// <summary>
	/// LangCode lets ProtocolException tell whether the loaded identifiers match the selected
	/// language.
	/// </summary>
	internal class ErrorIdentList : List<ErrorIdent>
	{
		public string LangCode;
	}
	#endregion

	#region ProtocolException
	public class ProtocolException
	{
		public string Name;
		public string Message;
		public string Description; 
		public DateTime Time;
		public ProtocolException InnerException;
		public object Data;
		public string StackTrace;

		public ErrorTypeEnum knownErrorType;
		public string knownErrorTypeStr;
		public string errorRemark;
		internal RemarksTable remarksTable;
		private LanguageManager _LanguageManager;
		/// <summary>
		/// Static, so one list serves every ProtocolException until a manager with a different
		/// language code is assigned.
		/// </summary>
		private static ErrorIdentList errorIdents;
		public ProtocolException()
		{

		}
		public LanguageManager LanguageManager
		{
			get { return _LanguageManager; }
			// Assigning a manager may reload the shared identifiers for its language.
			set { _LanguageManager = value; UpdateTexts(); }
		}
		private void UpdateTexts()
		{
			if (_LanguageManager != null)
			{
				if (errorIdents == null || errorIdents.LangCode != _LanguageManager.SelectedLanguage.LanguageCode)
					errorIdents = initErrorIdents();
			}
		}
		public void load(XmlNode node)
		{
            // With no list loaded yet, it is loaded using the current manager, which may be null.
            if (errorIdents == null)
                errorIdents = initErrorIdents();

			Name = Functions.getNodeValue(node, "@Name");
			Message = Functions.getNodeValue(node, "Message");
            var cTime = Functions.getNodeValue(node, "Time");
            if (string.IsNullOrEmpty(cTime))
                cTime = Functions.getNodeValue(node, "Data/Time");
            if (!string.IsNullOrEmpty(cTime))
            {
                Time = Functions.AsDate(cTime);
            }
			Description = Functions.getNodeValue(node, "ErrorDescription");
			StackTrace = Functions.getNodeValue(node, "StackTrace");
			// Classification runs before the inner exception is read, so it uses only this node's
			// own text.
			ressolveErrorType();
			XmlNode nnd = node.SelectSingleNode("InnerException");
			if (nnd != null)
			{
				this.InnerException = new ProtocolException();
				InnerException.LanguageManager = _LanguageManager;
				InnerException.load(nnd);
			}
			if (knownErrorTypeStr == "UPLOADFAILEDX" && this.InnerException == null) // pak v nodes jsou ulozeny odpovedi na exchange commands, for kazda pokus je ulozen separatne, ta posledni obsahuje Message, jeste musim resolvovat inner exception
			{
				var ndeList = node.SelectNodes("Data/*/InnerException");
				if (ndeList != null && ndeList.Count > 0)
				{
					nnd = ndeList[ndeList.Count - 1];
					this.InnerException = new ProtocolException();
					InnerException.LanguageManager = _LanguageManager;
					InnerException.load(nnd);
				}
			}
		}
		private ErrorIdentList initErrorIdents()
		{
			var results = new ErrorIdentList();
			if (_LanguageManager != null && _LanguageManager.SelectedLanguage != null)
				results.LangCode = _LanguageManager.SelectedLanguage.LanguageCode;
			// The language-specific embedded file is tried first, then the built-in
			// Exceptions.xml.
			var stream = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeExceptions.xml");
			if (stream == null)
				stream = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "Exceptions.xml"); // fallback na interni definici
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			XmlNodeList nodes = doc.SelectNodes("/Exceptions/Exception");
			foreach (XmlNode nd in nodes)
			{
				ErrorIdent ei = new ErrorIdent();
				ei.load(nd);
				results.Add(ei);
			}
			return results;
		}
		/// <summary>
		/// The first identifier that matches wins, so order in the XML file sets priority.
		/// </summary>
		private void ressolveErrorType()
		{
			string combinedItem;
			bool match;
			foreach (var item in ProtocolException.errorIdents)
			{
				combinedItem = Name + " " + Message + " " + Description + " " + StackTrace;
				match = false;
				// Plain markers are a case-sensitive substring test; regex markers ignore case and
				// see the text with newlines removed.
				if (!item.markerIsRegular)
					match = combinedItem.Contains(item.marker);
				else
				{
					System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(item.marker, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
					match = re.IsMatch(combinedItem.Replace("\n", ""));
				}
				if (match)
				{
					knownErrorType = item.resultingType;
					// An identifier typed UNKNOWN defines a custom type: the enum becomes
					// OTHERKNOWNERROR and the identifier's own string is kept as the key.
					if (knownErrorType == ErrorTypeEnum.UNKNOWN)
					{
						knownErrorType = ErrorTypeEnum.OTHERKNOWNERROR;
						knownErrorTypeStr = item.strType;
					}
					else
					{
						knownErrorTypeStr = knownErrorType.ToString();
					}
					string regularString = item.regular;
					// Without an extraction pattern the error is classified but gets no remarks.
					if (string.IsNullOrEmpty(regularString))
						return;
					var regular = new System.Text.RegularExpressions.Regex(regularString, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
					// Here newlines become spaces and carriage returns are dropped, unlike the
					// marker match above.
					var m = regular.Match(combinedItem.Replace("\n", " ").Replace("\r", ""));
					if (m.Success)
					{
						remarksTable = new RemarksTable();
						var remarksLabels = item.labels.Split(';');
						// Group n takes label n-1 from labels; e.g. labels "Table;Id" with groups
						// "ORDERS" and "42" give "Table: ORDERS, Id: 42". Groups past the labels
						// get an empty label.
						for (var popIndex = 1; popIndex < m.Groups.Count; popIndex++) // nulty je vzdy cely match
						{
							var poplatek = m.Groups[popIndex];
							string popLabel = string.Empty;
							if (!string.IsNullOrEmpty(poplatek.Value))
							{
								if (popIndex - 1 < remarksLabels.Length)
									popLabel = remarksLabels[popIndex - 1];

								remarksTable.Add(popLabel, poplatek.Value);

								if (!string.IsNullOrEmpty(popLabel))
								{
									errorRemark += popLabel;
									errorRemark += ": ";
								}
								errorRemark += poplatek.Value;
								if (popIndex < m.Groups.Count - 1)
									errorRemark += ", ";
							}
						}
					}
					return;
				}
			}
		}
	}

	#endregion
}
