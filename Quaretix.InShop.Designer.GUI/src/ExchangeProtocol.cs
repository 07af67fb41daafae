/*
 * Loads an exchange protocol from an XML file and exposes its header values and sections to the
 * viewer form. The constructor localizes the error message first and then assigns XMLFile, which
 * calls loadFromFile. loadFromFile checks the root element, reads the header attributes through
 * readAttributesFromXml, and collects each child element as a ProtocolSection. The summary
 * properties (WithErrorItems, ErrorneousItems, FirstException) scan the loaded sections each time
 * they are read. Nothing is cached between reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI {
	/// <summary>
	/// Delegace progresu zápisů.
	/// </summary>
	/// <param name="index">Současná pozice</param>
	/// <param name="total">Celkový čítač</param>
	public delegate void BatchProgressHandler(int index, int total);
}

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol {
	public sealed class ExchangeProtocol {
		#region - Localizable Messages -
		
		/// <summary>
		/// Default format string, used when no language manager is given. {0} receives the file
		/// name and {1} receives the inner error message.
		/// </summary>
		private string _protocolCannotBeLoadedFmt = "Nelze načíst protokol datové výměny {0}:\n{1}";

		#endregion

		#region - Constructors -

		public ExchangeProtocol(string fileName, Quaretix.InShop.Designer.Languages.LanguageManager languageManager) {
			_LanguageManager = languageManager;

			// Runs before XMLFile is assigned so that a load failure during construction already
			// uses the localized message.
			UpdateTexts();

			if (!string.IsNullOrEmpty(fileName)) this.XMLFile = fileName;
		}

		#endregion

		#region - IEntity Implementation -

		public string XMLFile {
			get { return _filename; }
			// Reloads only when the name changes, so assigning the same path again does nothing.
			// Any load error is wrapped in the formatted message. Because the throw happens before
			// the field is set, _filename keeps its previous value on failure.
			set {
				if (_filename != value) {
					try {
						loadFromFile(value);
					} catch (Exception error) {
						throw new Exception(string.Format(_protocolCannotBeLoadedFmt, value, error.Message));
					}
					_filename = value;
				}
			}
		}

		/// <summary>
		/// Replaces the message only when a language manager is present. Otherwise the Czech
		/// default stays.
		/// </summary>
		private void UpdateTexts() {
			if (_LanguageManager != null) {
				_protocolCannotBeLoadedFmt = getText("CanNotLoadProtocol");
			}
		}

		private string getText(string textKey) {
			if (_LanguageManager != null) return _LanguageManager.GetString("Exchanges", "ExchangeProtocol." + textKey);
			return string.Empty;
		}

		#endregion

		#region - Methods -

		/// <summary>
		/// A missing file is not an error here: the method returns without reading, so the header
		/// fields keep their defaults and sections stays null. DTD processing is ignored and the
		/// resolver is null, so the reader does not fetch external resources.
		/// </summary>
		private void loadFromFile(string filename) {
            if (!File.Exists(filename))
                return;
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			using (XmlReader r = XmlReader.Create(filename, settings)) {
				r.MoveToContent();
				string name=r.Name;
				// The root element must be named exactly MMProtocol, compared case-sensitively.
				// Any other name aborts the load.
				if (!name.Equals("MMProtocol",StringComparison.Ordinal)) throw new Exception("Neplatný obsah protokolu");
				_version = r ["Version"];
				// The first call consumes the root element and the reader then moves to the element whose
				// attributes hold the header; the reader must stay on that element for
				// readAttributesFromXml before the second call enters it.
				r.ReadStartElement();
				r.MoveToContent();
				readAttributesFromXml(r);
				r.ReadStartElement();
				sections = new List<ProtocolSection>();
				// Keeps reading while the reader sits on an element, so the loop ends at the
				// closing tag of the header element. Every child must come back as a
				// ProtocolSection; any other item type aborts the whole load.
				while (r.NodeType == XmlNodeType.Element) {
					ProtocolItem item = readItemFromXml(r,_LanguageManager);
					ProtocolSection section = item as ProtocolSection;
					if (section == null) {
						throw new Exception("Neplatný obsah ProtocolSection");
					} else sections.Add(section);
				}
			}
		}

		private void readAttributesFromXml(XmlReader reader) {
			// DateTime.Parse throws when either time attribute is missing or unparsable. The
			// exception reaches the XMLFile setter, which wraps it.
			_startTime = DateTime.Parse(reader["StartTime"]);
			_lastTime = DateTime.Parse(reader["LastActionTime"]);
			_inetDir = reader["InetDir"];
			_wwwAddress = reader["WWWAddress"];
			_ftpAddress = reader["FTPAddress"];
			// Only the text "true", in any letter case, sets the flag. A missing, empty or any
			// other value leaves it false.
			_wasError = !(string.IsNullOrEmpty(reader ["WasError"])) && reader ["WasError"].Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		private ProtocolItem readItemFromXml(XmlReader reader, Quaretix.InShop.Designer.Languages.LanguageManager languages) {
			object o = ProtocolItem.CreateFromXML(reader,_LanguageManager);
			return o as ProtocolItem;
		}

		public void protocolStart() {
		}

		#endregion

		#region - Properties -

		private string _filename;
		private string _version;
		private DateTime _startTime;
		private DateTime _lastTime;
		private string _inetDir;
		private string _wwwAddress;
		private string _ftpAddress;
		/// <summary>
		/// Filled in file order by loadFromFile. It stays null if the file did not exist.
		/// </summary>
		public List<ProtocolSection> sections;

		private bool _wasError=false;
		private string _firstErrorActionName;
		private Quaretix.InShop.Designer.Languages.LanguageManager _LanguageManager;

		public string ManagerVersion {
			get { return _version; }
		}

		public DateTime StartTime {
			get { return _startTime; }
		}

		public DateTime LastTime {
			get { return _lastTime; }
		}

		public string FirstWWWAddress {
			get { return _wwwAddress; }
		}

		public string FirstFTPAddress {
			get { return _ftpAddress; }
		}

		public bool WasError {
			get { return _wasError; }
		}

		public string FirstErrorActionName {
			get { return _firstErrorActionName; }
		}

		/// <summary>
		/// Returns null whenever the header did not mark an error, even if a section holds an
		/// exception.
		/// </summary>
		public ProtocolException FirstException {
			get {
				if (_wasError) return findFirstException();
				return null;
			}
		}

		/// <summary>
		/// True as soon as any section has at least one error item.
		/// </summary>
		public bool WithErrorItems {
			get {
				if (sections != null) {
					for (int i = 0; i < sections.Count; i++) {
						if (sections[i].errorneousItems != null
							&& sections[i].errorneousItems.Count > 0) return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Builds a new list on every read, concatenating the error items of all sections in
		/// section order.
		/// </summary>
		public List<ErrorItem> ErrorneousItems {
			get {
				List<ErrorItem> errorList = new List<ErrorItem>();
				if (sections != null) {
					for (int i = 0; i < sections.Count; i++) {
						if (sections[i].errorneousItems != null
							&& sections[i].errorneousItems.Count > 0) {
							errorList.AddRange(sections[i].errorneousItems);
						}
					}
				}
				return errorList;
			}
		}

		/// <summary>
		/// Returns the exception of the earliest section that has one, or null if none does.
		/// </summary>
		private ProtocolException findFirstException() {
			for (int i = 0; i < sections.Count; i++) {
				if (sections[i].firstException != null) return sections[i].firstException;
			}
			return null;
		}

		#endregion
	}
}
