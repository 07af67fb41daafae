/*
 * Loads an exchange protocol file into an ExchangeProtocol object and shows it two ways: a summary
 * list of caption/value rows and a tree of sections with their nested actions. A third tab shows
 * the raw file in a web browser, loaded only the first time that tab is opened. A load starts when
 * FileName is set or when a file is dropped onto the list, and showProtocol then rebuilds both
 * views from scratch. Captions and error tips come from LanguageManager when one is set and are
 * read while rows are built. Setting LanguageManager before FileName is therefore what localizes a
 * shown protocol. Row buttons, double-clicks on rows and double-clicks on tree nodes open modal
 * exception or error-item dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
	/// <summary>
	/// Description of ExchangeProtocolControl.
	/// </summary>
	public partial class ExchangeProtocolControl : UserControl
	{
		/// <summary>
		/// Last protocol that loaded without throwing. It stays null until then, and a failed load
		/// keeps the previous value because the exception is raised before the assignment.
		/// </summary>
		ExchangeProtocol _protocol = null;
		/// <summary>
		/// Path of the shown protocol; the source tab navigates the web browser to it.
		/// </summary>
		string _fileName = null;

		/// <summary>
		/// Error tips shared by the summary rows and the exception dialog. They are reloaded from a
		/// language-specific resource in UpdateTexts.
		/// </summary>
		ErrorTips _tips = null;

		private ToolTip toolTip1;

		/// <summary>
		/// Ensures the web browser navigates only on the first selection of the source tab.
		/// </summary>
		bool _sourceLoaded = false;

		private LanguageManager _LanguageManager;

        /// <summary>
        /// Built-in texts used while no LanguageManager is set. UpdateTexts replaces every one of
        /// these fields with the localized value.
        /// </summary>
        string _msgProtocolCannotLoad = "Protokol nelze načíst:";
		string _showErrorDetailTooltip = "Zobrazit detail chyby";
		string _showErrorItemListTooltip = "Zobrazit seznam chybných položek";
        string _captionManagerVersion = "Verze Manageru";
        string _captionExchangeType = "Typ datové výměny";
		string _caprionWWWAddress = "WWW";
		string _captionFTPAddress = "FTP";
		string _captionStartTime = "Začátek";
		string _captionLastActionDuration = "Doba do poslední akce";
		string _captionSummaryResult = "CELKOVÝ VÝSLEDEK";
		string _captionInAction = "Při akci";
		string _captionFirstError = "První chyba";
		string _captionActionWithErrorItems = "Chybné položky při akci";
		string _captionCountOfItemsWithError = "Položek s chybou";
		string _captionPhase = "FÁZE:";
		//stav akce
		string _actionSuccess = "Úspěšně dokončeno";
		string _actionFailed = "Neúspěšně";
		string _actionCancelled = "Přerušeno uživatelem";
		string _actionFinishedWithErrors = "Dokončeno s chybami";
		string _actionSkipped = "Vynecháno";


		/// <summary>
		/// Texts used for a section without a title and for the counts and group label in
		/// showAction.
		/// </summary>
		string _captionSection = "Sekce";
		string _actionCountTotal = "Celkem:";
		string _actionCountAdded = "Přidáno:";
		string _actionCountUpdated = "Opraveno:";
		string _captionActionsGroup = "Skupina akcí";

        /// <summary>
        /// Setting the name immediately loads and displays the file. A null or empty value leaves
        /// the current display as it is.
        /// </summary>
        public string FileName
		{
			get { return _fileName; }
			set 
			{
				_fileName = value; loadAndShow();
			}
		}

		/// <summary>
		/// Setting this refreshes captions and tips, but rows that are already shown keep the texts
		/// they were built with.
		/// </summary>
		public LanguageManager LanguageManager
		{
			get { return _LanguageManager; }
			set { _LanguageManager = value; UpdateTexts();}
		}

		/// <summary>
		/// This and the next two flags delegate to the loaded protocol and report false while
		/// nothing is loaded.
		/// </summary>
		public bool WasError
		{
			get { if(_protocol != null) return _protocol.WasError; return false; }
		}

		public bool WithErrorItems
		{
			get { if(_protocol != null) return _protocol.WithErrorItems; return false; }
		}

		public bool Cancelled
		{
			get { if(_protocol != null) return _protocol.Cancelled; return false; }
		}

		/// <summary>
		/// True once any protocol has loaded, even if a later load failed.
		/// </summary>
		public bool Loaded
		{
			get { if(_protocol != null ) return true; else return false; }
		}


		public ExchangeProtocolControl()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
            
			toolTip1 = new ToolTip();

            //načíst nápovědu
			_tips = new ErrorTips();

            // A null language manager selects the default embedded tips file, which is the same
            // fallback UpdateTexts uses.
            Stream fs = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
			_tips.load(fs);

			pictureBox1.Image = Properties.Resources.Information_24x24;
		}

        /// <summary>
        /// When no file name is set, the user is asked for one. CheckFileExists is off, so a
        /// missing file is accepted here and its load error is reported by loadAndShow. If the
        /// dialog is cancelled, the name stays empty and nothing is loaded.
        /// </summary>
        void ExchangeProtocolControl_Load(object sender)
		{
			if(String.IsNullOrEmpty(_fileName))
			{
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.CheckFileExists = false;
				if(dlg.ShowDialog() == DialogResult.OK) 
				{
					_fileName = dlg.FileName;
				}
			}

			loadAndShow();
		}

		string getText(int stringID)
		{

      
          // Looks up a numeric text id in the "Exchanges" group and yields null without a manager.
          if(_LanguageManager != null) return _LanguageManager.GetString("Exchanges", stringID);
            return null;

        }


		private void UpdateTexts()
		{
			if(_LanguageManager != null)
			{
                // Tries the language-specific tips file first and falls back to the default
                // embedded one when it is not found.
                Stream fs = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeErrorTips.xml");
                if (fs == null) fs = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
				_tips.load(fs);

				// Each key below is prefixed by getText(string), so "ProtocolCannotBeLoaded" is
				// read as "ExchangeProtocol.ProtocolCannotBeLoaded".
				_msgProtocolCannotLoad = getText("ProtocolCannotBeLoaded");
				_showErrorDetailTooltip = getText("ShowErrorDetailTooltip");
				_showErrorItemListTooltip = getText("ShowErrorItemListTooltip");

				_captionManagerVersion = getText("CaptionManagerVersion");
				_captionExchangeType = getText("CaptionExchangeType");
				_caprionWWWAddress = getText("captionWWWAddress");
				_captionFTPAddress = getText("captionFTPAddress");
				_captionStartTime = getText("captionStartTime");
				_captionLastActionDuration = getText("captionTimeToLastAction");
				_captionSummaryResult = getText("captionSummaryResult");
				_captionFirstError = getText("captionFirstError");
				_captionInAction = getText("captionInAction");
				_captionActionWithErrorItems = getText("captionActionWithErrorItems");
				_captionCountOfItemsWithError = getText("captionCountOfItemsWithError");
				_captionPhase = getText("captionPhase");
				//stav akce
				_actionSuccess = getText("actionSuccess");
				_actionFailed = getText("actionFailed");
				_actionCancelled = getText("actionCancelled");
				_actionFinishedWithErrors = getText("actionFinishedWithErrors");
				_actionSkipped = getText("actionSkipped");

				_captionSection = getText("captionSection");
				_actionCountTotal = getText("actionCountTotal");
				_actionCountAdded = getText("actionCountAdded");
				_actionCountUpdated = getText("actionCountUpdated");
				_captionActionsGroup = getText("captionActionsGroup");

				//titulky
				tpSource.Text = getText("tabSource");
				tpSummary.Text = getText("tabSummary");
				
				this.lblAction.Text = getText("CaptionAction");
				this.lblActionResult.Text = getText("CaptionActionResult");
			}
            
		}

        /// <summary>
        /// Vrací text podle zadaného klíče, odstraní předponu ExchangeProtocol.
        /// </summary>
        /// <param name="textKey"></param>
        /// <returns></returns>
        string getText(string textKey)
        {
            // Returns String.Empty without a manager. getActionTitle and getExchangeTypeString
            // rely on an empty result to fall back to their own texts.
            if (_LanguageManager != null) return _LanguageManager.GetString("Exchanges", "ExchangeProtocol." + textKey);
            return String.Empty;
        }


		/// <summary>
		/// startovní bod 
		/// </summary>
		void loadAndShow()
		{
			// Any exception from parsing or from building the views is shown as a message prefixed
			// by _msgProtocolCannotLoad. If showProtocol threw partway, the views may already be
			// partly rebuilt.
			try
			{
				if(!String.IsNullOrEmpty(_fileName))
				{
                    // The protocol is parsed with the language manager set at this moment.
                    _protocol = new ExchangeProtocol(_fileName, _LanguageManager);

					showProtocol(_protocol); 		
					resizeTextCol();
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(_msgProtocolCannotLoad + e.Message);
			}
		}
        /// <summary>
        /// A row with no result colouring and no attached data.
        /// </summary>
        void addHead(params string[] line)
        {
            addHead(ProtocolItem.ResultEnum.UNKNOWN, null, line);
        }

        void addHead(ProtocolItem.ResultEnum result, params string[] line)
        {
            addHead(result, null, line);
        }

		/// <summary>
		/// Adds one summary row. The strings fill the columns in order: title, text, then the
		/// button column. The data object is kept in the row's Tag so a double-click can open the
		/// same dialog as the button.
		/// </summary>
		void addHead(ProtocolItem.ResultEnum result, object data, params string[] line)
		{
			ListViewItem item = new ListViewItem(line);
			item.Tag = data;
			listView1.Items.Add(item);
			// Without this, the per-subitem colours set below would be ignored.
			item.UseItemStyleForSubItems = false;

			if(result == ProtocolItem.ResultEnum.ABORT) item.SubItems[1].ForeColor = Color.Red;
			if(result == ProtocolItem.ResultEnum.WITHERRORS) item.SubItems[1].ForeColor = Color.Orange;
			if(result == ProtocolItem.ResultEnum.CANCELLED) item.SubItems[1].ForeColor = Color.Brown;

			// A ProtocolException gets a red "*" button that opens its detail. A List<ErrorItem>
			// gets an orange "*" button that opens the item list. Any other data adds no button.
			if(data != null)
			{
				Button btn = null;
				if(data is ProtocolException) 
				{
					btn = new Button();
					btn.Text = "*";
					btn.Tag = data as ProtocolException;
					btn.Click += new EventHandler(btn_ClickErrorDetail);
					item.SubItems[1].ForeColor = Color.Red;
					toolTip1.SetToolTip(btn, _showErrorDetailTooltip);
				}
				else if(data is List<ErrorItem>) 
				{ 
					btn = new Button();
					btn.Text = "*";
					btn.Tag = data as List<ErrorItem>;
					toolTip1.SetToolTip(btn, _showErrorItemListTooltip);
					btn.Click += new EventHandler(btn_ClickErrorList);
					item.SubItems[1].ForeColor = Color.Orange;
				}
				if(btn != null)
				{
					// The button goes into column 2 of the row just added, which is why the item
					// must be added to the list first.
					listView1.AddEmbeddedControl(btn, 2, listView1.Items.Count -1, DockStyle.Left);
					btn.Width = btn.Height;
					btn.TextAlign = ContentAlignment.TopCenter;
				}
			}
			// Applied last, so a SUCCESS row is green even if attached data set another colour.
			if(result == ProtocolItem.ResultEnum.SUCCESS)
			{
				item.SubItems[1].ForeColor = Color.Green;
			}



		}

		/// <summary>
		/// Opens a modal detail dialog that shares this control's language and tips; null is
		/// ignored.
		/// </summary>
		private void showException(ProtocolException error)
		{
			if(error == null) return;
			FormProtocolException frm = new FormProtocolException();
			frm.LanguageManager = this.LanguageManager;
			frm.Tips = this._tips;
			frm.Exception = (error as ProtocolException);
			frm.ShowDialog();
		}

		private void showErrorItems(List<ErrorItem> errorList)
		{
			if(errorList != null)
			{
				FormProtocolErrorItems frm = new FormProtocolErrorItems();
				frm.LanguageManager = this._LanguageManager;
				frm.ErrorList = errorList;
				frm.ShowDialog();
			}
		}


		/// <summary>
		/// Fits the list above the tip panel, which is anchored to the bottom. With the 197-pixel
		/// split panel and the 44-pixel tip panel, the list is 197 - 44 - 6 = 147 high. Without a
		/// tip, the panel is hidden and the list becomes 197 - 3 = 194 high.
		/// </summary>
		private void showLongTip(string tip)
		{
			if(String.IsNullOrEmpty(tip))
			{
				panelTip.Visible = false;
				listView1.Height = listView1.Parent.ClientRectangle.Height - 3;
			}
			else
			{
				listView1.Height = listView1.Parent.ClientRectangle.Height - panelTip.Height -6;
				panelTip.Visible = true;
				lblTip.Text = tip;
			}
		}

        /// <summary>
        /// zobrazí protokol
        /// </summary>
        /// <param name="protocol"></param>
		void showProtocol(ExchangeProtocol protocol)
		{
			// Clears both views first, so a null protocol leaves them empty.
			showLongTip(null);

			listView1.Items.Clear();
			treeView1.Nodes.Clear();
			if(protocol == null ) return;

      
			ProtocolSection section = null;
			// Only the first section supplies the exchange-type row.
			if(protocol.sections != null && protocol.sections.Count > 0) section = protocol.sections[0];
			
            if(section != null) addHead(_captionExchangeType, getExchangeTypeString(section.Method, section.ExchangeType, section.Mode));
			
            // Overall result precedence is error, then error items, then cancelled, then success,
            // matching getResString(ExchangeProtocol).
            ProtocolItem.ResultEnum result = ProtocolItem.ResultEnum.SUCCESS;
			if(protocol.WasError)  result = ProtocolItem.ResultEnum.ABORT;
			else if(protocol.WithErrorItems)  result = ProtocolItem.ResultEnum.WITHERRORS;
			else if(protocol.Cancelled)  result = ProtocolItem.ResultEnum.CANCELLED;

            addHead(result, _captionSummaryResult, getResString(protocol));
			if(protocol.WasError)
			{
				ProtocolException error;
				//existuje první učiněná chyba ??
				error = protocol.FirstException;
				if(error != null)
				{
					// The short tip and the inner exception's short tip are joined as "outer -
					// inner". The separator is added only when both are non-empty.
					string str = getShortTip(error as ProtocolException);
					//přidáme informaci o inner chybách na 1. místo
					if(error.InnerException != null)
					{
						string innerText = getShortTip(error.InnerException);
						if(!String.IsNullOrEmpty(str) && !String.IsNullOrEmpty(innerText)) str += " - ";
						str += innerText;
					}

                    // This row carries the exception, so its button and a double-click both open
                    // the detail dialog.
                    addHead(ProtocolItem.ResultEnum.ABORT, error, _captionFirstError, str);
					
					//nadřazená akce
					addHead(ProtocolItem.ResultEnum.ABORT, _captionInAction, getActionTitle(protocol.FirstErrorActionName));
				
					//long tip
					string tip = getLongTip(error as ProtocolException);
					if(error.InnerException != null)
					{
						string innerTip = getLongTip(error.InnerException);
						// Long tips of the outer and inner exception are joined by a line break
						// and shown in the tip panel.
						if(!String.IsNullOrEmpty(tip) && !String.IsNullOrEmpty(innerTip)) tip += "\n";
						tip += innerTip;
					}
					showLongTip(tip);

				}//konec chyby

			}
			
            //verze managera
            addHead(_captionManagerVersion, protocol.ManagerVersion);
            //zjistit jak připojen
            addHead(_caprionWWWAddress, protocol.FirstWWWAddress);
			addHead(_captionFTPAddress, protocol.FirstFTPAddress);
			
			addHead(_captionStartTime, protocol.StartTime.ToString());
			// Elapsed time from the start to the last recorded action, shown in TimeSpan's default
			// format.
			TimeSpan t = protocol.LastTime - protocol.StartTime;
			addHead(_captionLastActionDuration, t.ToString());

			// Both error-item rows carry the same list, so either one opens the same dialog.
			if(protocol.WithErrorItems)
			{
				if(protocol.FirstException != null)
				{
					string text = _captionActionWithErrorItems;
                    string value = getActionTitle(protocol.FirstErrorActionName);
                    addHead(ProtocolItem.ResultEnum.WITHERRORS, protocol.ErrorneousItems, text, value);
				}
				if(protocol.ErrorneousItems != null && protocol.ErrorneousItems.Count > 0)
				{
					string text = _captionCountOfItemsWithError;
					string value = protocol.ErrorneousItems.Count.ToString();
					addHead(ProtocolItem.ResultEnum.WITHERRORS, protocol.ErrorneousItems, text, value);
				}

			}

            //pokud je několik sekcí pak je i vypíšu do seznamu
			if(protocol.sections != null && protocol.sections.Count > 1)
			{
				string text = _captionPhase;
				addHead(text);
				
				for(int i =0;i<protocol.sections.Count; i++)
				{
					text = "  " + getActionTitle(protocol.sections[i].Method);
					string value = getResString(protocol.sections[i]);
					object data = null;
					
					if(protocol.sections[i].WithErrorItems)
					{
						data = protocol.sections[i].ErrorneousItems;
					}

					ProtocolItem.ResultEnum iresult = ProtocolItem.ResultEnum.SUCCESS;
					// A section counts as aborted only through its firstException; otherwise it is
					// WITHERRORS or SUCCESS.
					if(protocol.sections[i].firstException != null) iresult = ProtocolItem.ResultEnum.ABORT;
					else if(protocol.sections[i].WithErrorItems)  iresult = ProtocolItem.ResultEnum.WITHERRORS;

					addHead(iresult, data, text, value);

					if(protocol.sections[i].WithErrorItems)
					{
						if(protocol.sections[i].ErrorneousItems != null && protocol.sections[i].ErrorneousItems.Count > 0)
						{
                            addHead("    " +_captionCountOfItemsWithError, protocol.sections[i].ErrorneousItems.Count.ToString());
						}
					}
				}
			}


			// The tree is rebuilt after all summary rows have been added.
			showActions(protocol);
		}

        /// <summary>
        /// vrací stručný popis podle chyby
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
		private string getShortTip(ProtocolException exception)
		{
			// Falls back to the exception's name when no tip matches.
			ErrorTip tip = _tips.getItem(exception);
			if(tip == null) return exception.Name;
			else return tip.shortText;
		}

		private string getLongTip(ProtocolException exception)
		{
			ErrorTip tip = _tips.getItem(exception);
			// The exception's own description is used when there is no tip or the tip has no long
			// text.
			if(tip == null || String.IsNullOrEmpty(tip.longText)) return exception.Description;
			else return tip.longText;
		}
		
		private string getResString(bool isError)
		{
			if(isError)  return _actionFailed;
			else return _actionSuccess;
		}

		private string getResString(ExchangeProtocol protocol)
		{
			if(protocol.WasError)  return _actionFailed;
			else if(protocol.WithErrorItems)  return _actionFinishedWithErrors;
			else if(protocol.Cancelled) return _actionCancelled;
			else return _actionSuccess;
		}

		private string getResString(ProtocolSection section)
		{
			if(section.WasError)  return _actionFailed;
			else if(section.WithErrorItems)  return _actionFinishedWithErrors;
			else if(section.Cancelled) return _actionCancelled;
			else  return _actionSuccess;
		}

        /// <summary>
        /// Maps a result to its status text. UNKNOWN and any value not listed give an empty string.
        /// </summary>
        private string getResString(ProtocolItem.ResultEnum result)
        {
            if (result == ProtocolItem.ResultEnum.ABORT || result == ProtocolItem.ResultEnum.FAILED) return _actionFailed;
            else if (result == ProtocolItem.ResultEnum.WITHERRORS) return _actionFinishedWithErrors;
            else if (result == ProtocolItem.ResultEnum.SUCCESS) return _actionSuccess;
            else if (result == ProtocolItem.ResultEnum.CANCELLED) return _actionCancelled;
            else if (result == ProtocolItem.ResultEnum.SKIPPED) return _actionSkipped;
            else return "";
        }

		/// <summary>
		/// Builds the exchange-type text from localized pieces. For example, with method text
		/// "Sync", type "CUSTOMERS_ORDERS" and mode text "M", the result is "Sync : Customers,
		/// Orders - M". When the method text is empty, no ": " qualifier is added. For methods
		/// other than the two checked below, a null ExchangeType throws at StartsWith, and the
		/// caller reports that as a load failure.
		/// </summary>
		string getExchangeTypeString(string Method, string ExchangeType, string Mode)
		{
			string s = getText("Method" + Method);
			bool addTypeQualifier = !String.IsNullOrEmpty(s);

			// A connection test shows only the method text, without type or mode.
			if(Method == "TESTCONNECTION") return s;
			else if((Method == "IMPORTFROMESTOINSHOP" || 
				Method == "EXPORTFROMINSHOPTOES") && 
				String.IsNullOrEmpty(ExchangeType))
				
			{
				return s;
			}
			else
			{
				
				if(!String.IsNullOrEmpty(s)) s += " ";
				if(ExchangeType.StartsWith("ES_"))
				{
					if(addTypeQualifier) {s += ": ";addTypeQualifier = false;}
					s += "ES: ";
				}
				if(ExchangeType.Contains("CUSTOMERS"))
				{
					if(addTypeQualifier) {s += ": ";addTypeQualifier = false;}
					s += getText("AgendCustomers");
				}
				if(ExchangeType.Contains("ORDERS"))
				{
					if(addTypeQualifier) {s += ": ";addTypeQualifier = false;}
					if(!String.IsNullOrEmpty(s)) s += ", ";
					s += getText("AgendOrders");
				}
				if(ExchangeType.Contains("CATALOGUE"))
				{
					if(addTypeQualifier) {s += ": ";addTypeQualifier = false;}
					if(!String.IsNullOrEmpty(s)) s += ", ";
					s += getText("AgendCatalogue");
				}
				if(ExchangeType.Contains("STORE"))
				{
					if(addTypeQualifier) {s += ": ";addTypeQualifier = false;}
					if(!String.IsNullOrEmpty(s)) s += ", ";
					s += getText("AgendStore");
				}

				s += " - " + getText("Mode" + Mode);
				
				return s;
			}

		}
		/// <summary>
		/// Vytvoří strom akcí
		/// </summary>
		/// <param name="protocol"></param>
		void showActions(ExchangeProtocol protocol)
		{
			this.treeView1.Nodes.Clear();
			// Sections without actions still get a node; only a null section list gives an empty
			// tree.
			if(protocol.sections == null) return;

			foreach(ProtocolSection section in protocol.sections)
			{
				TreeNode secNode = createSectionNode(section);
				treeView1.Nodes.Add(secNode);

				// Sections with errors or error items are expanded.
				if(section.WasError || section.WithErrorItems) secNode.Expand();
			}
		}

        /// <summary>
        /// vytvoří nosný prvek = sekce pro strom
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
		private TreeNode createSectionNode(ProtocolSection section)
		{
			string text = getActionTitle(section.Method);
			if(String.IsNullOrEmpty(text)) text = _captionSection;

			int imgInd = getSectionImageIndex(section);
			TreeNode sectionNode = new TreeNode(text, imgInd, imgInd);
			
			TreeNode subNode = null;
			
			//načting akcí
			foreach(ProtocolAction action in section.actions)
			{
                // A skipped action is still listed if it has items, so nested results remain
                // reachable.
                if (!(action.Result == ProtocolItem.ResultEnum.SKIPPED) ||
                    ((action.items != null) && action.items.Count > 0))
                {
					subNode = createActionNode(action);
					sectionNode.Nodes.Add(subNode);
				}
				
			}
			
			sectionNode.Expand();

			return sectionNode;
		}

        /// <summary>
        /// vytvoří strom podle dané akce
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
		private TreeNode createActionNode(ProtocolAction action)
		{
			int imgInd = getResImageIndex(action);
			string suffix = "        " + getResString(action.Result);
			TreeNode subnode = new TreeNode(getActionTitle(action.Name) + suffix , imgInd, imgInd);
			subnode.Tag = action;

			if(action.WasError || action.WithErrorItems) subnode.Expand();

			//pokud existují další moduly pak je vypíše
			foreach(ProtocolItem item in action.items)
			{
				if(item is ProtocolAction)
				{
					
					ProtocolAction subact = item as ProtocolAction;
					
					if(!(subact.Result == ProtocolItem.ResultEnum.SKIPPED) )
					{
						TreeNode subact_node = createActionNode(subact);
						subnode.Nodes.Add(subact_node);
					}
				}
			}
		
			return subnode;
		}

		private int getSectionImageIndex(ProtocolSection section)
		{
			// The indexes follow imageList1: 0 ok, 1 warning, 2 error, 3 stop. The error flags win
			// over cancellation.
			if(section.WasError) return 2;
			else if(section.WithErrorItems) return 1;
			else if(section.Cancelled) return 3;
			return 0;
		}

		private int getResImageIndex(ProtocolItem action)
		{
			// The error flags are checked before Result. Any result not listed, such as SKIPPED or
			// UNKNOWN, gets index 4, the pending image.
			if(action.WasError) return 2;
			else if(action.WithErrorItems) return 1;
			else switch(action.Result)
			{
				case ProtocolItem.ResultEnum.SUCCESS:
					return 0;
				case ProtocolItem.ResultEnum.WITHERRORS:
					return 1;
				case ProtocolItem.ResultEnum.FAILED:
				case ProtocolItem.ResultEnum.ABORT:
					return 2;
				case ProtocolItem.ResultEnum.CANCELLED:
					return 3;
				default:
					return 4;
			}
		}

		private string getActionTitle(string actionName)
		{
			if(actionName == null) return String.Empty;
            // A localized title wins. Otherwise the upper-cased name is matched against the
            // built-in table, so "login" and "LOGIN" give the same title, and an unmatched name is
            // shown as it is.
            string title = this.getText("ActionTitle." + actionName);
            if (!String.IsNullOrEmpty(title)) return title;

			/* dočasný převod */
			switch(actionName.ToUpper())
			{
				case "UPLOADTOSERVERFROMDB":
					return "Export a odeslání dat (Manager -> server)";
				case "DOWNLOADFROMSERVERTODB":
					return "Stažení dat (server -> Manager)";
				case "UPLOADDATAACTION":
					return "Odeslání dat na server";
				case "DATATRANSFORMATION":
					return "Transformace dat";
				case "IMPORTFROMESTOINSHOP":
					return "Import dat z ES do Manageru";
				case "ONLYIMPORT":
					return "Import dat z ES do Manageru";
				case "DATACHECKACTION":
					return "Kontrola dat";
				case "LOCALEXPORTACTION":
					return "Export dat z Manageru do souboru";
				case "REMOTEEXPORTACTION":
					return "Export dat na serveru";
				case "DBFILEEXPORTACTION":
					return "Export souborů z databáze (obrázky)";
				case "EXPORTPICTURESFROMDB":
					return "Export obrázků z DB";
				case "DATAPACKING":
					return "Komprese dat";
				case "UPLOADDATA":
					return "Upload dat na server";
				case "REMOTEMAKEDIRECTORY":
					return "Vytvoření adresáře na serveru";
				case "CSVTRANSFORM":
					return "Převod z CSV souboru";
				case "UPLOADDBFILESACTION":
					return "Upload souborů";
				case "UPLOADFILESTODB":
					return "Nahrát obrázky do serverové DB";
				case "DELETEUNREFERENCEDFILES":
					return "Smazat nadbytečné soubory (obrázky)";
				case "FINISHDOWNLOADACTION":
					return "Dokončovací operace";
				case "LOGIN":
					return "Přihlášení k datové výměně";
				case "UNPACKING":
					return "Rozbalení dat";
				case "DOWNLOADDATAACTION":
					return "Stažení dat ze serveru";
				case "LOCALIMPORTACTION":
					return "Import dat do DB";
				case "REMOTEIMPORTACTION":
					return "Import dat na serveru";
				case "REMOTEUNPACKING":
					return "Rozbalování dat na serveru";
				case "XSLTRANSFORMACTION":
					return "Transformace podle šablony";
				case "SENDMAILABOUTORDERSTATECHANGE":
					return "Odeslání emailů o změně stavu objednávek";
				case "REMOTEPREGENERATEACTION":
					return "Dokončení";
				case "GENERATEFRIENDLYURL":
					return "Vytvoření přátelských odkazů";
				case "CLEARCACHE":
					return "Smazání keše";
				default:
					return actionName;
			}
		}

		/// <summary>
		/// Gives column 1 the width left after columns 0 and 2. For a 567-wide client area, 567 -
		/// 209 - 33 = 325. A remainder under 30 keeps the current width.
		/// </summary>
		int getLastColWidth(ListView list)
		{
			int x = 0;
			for(int i=0;i<1;i++) x += list.Columns[i].Width;
			x += list.Columns[2].Width;

			int width = list.ClientRectangle.Width - x;
			if(width >=30) return width;
			else return list.Columns[1].Width;
		}

		void resizeTextCol()
		{
			// Called after each load and on every list resize.
			listView1.Columns[1].Width = getLastColWidth(listView1);
		}

		/// <summary>
		/// Describes the selected tree action in the two labels, which are cleared first so a
		/// non-action node leaves them empty.
		/// </summary>
		void showAction(ProtocolAction action)
		{
			lblAction.Text = "";
			lblActionResult.Text = "";

			if(action == null) return;

			if(action is ProtocolSubaction)
			{
				ProtocolSubaction sub = (action as ProtocolSubaction);
				string text = String.Empty;
				// Negative counts are skipped. With Count 10, CountForInsert 4, SuccessInserted 3
				// and CountForUpdate -1, the label reads "<total> 10, <added> 3/4".
				if(sub.Count >= 0) text += _actionCountTotal + " " + sub.Count.ToString();
				if(sub.CountForInsert >=0) text += ", " + _actionCountAdded + " " + sub.SuccessInserted + "/" + sub.CountForInsert;
				if(sub.CountForUpdate >=0) text += ", " + _actionCountUpdated + " " + sub.SuccessUpdated + "/" + sub.CountForUpdate;

				lblAction.Text = text;
			}
			else
			{
				// A plain action with nested items is labelled as a group of actions.
				if(action.items != null && action.items.Count > 0)
					lblAction.Text = _captionActionsGroup;
			}

			lblActionResult.Text = getResString(action.Result);
		}

		void btn_ClickErrorDetail(object sender, EventArgs e)
		{
			// The button's Tag was set in addHead.
			ProtocolException err = (sender as Button).Tag as ProtocolException;
			if(err != null)
			{
				this.showException(err);
			}
		}

		void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			ProtocolAction action = e.Node.Tag as ProtocolAction;
			if(action == null) return;

			// The node's own exception takes priority, then its error items. Only when it has
			// neither is its subtree searched for the first exception.
			if(action.exception != null)
			{
				showException(action.exception);
			}
			else if(action.errorItems != null && action.errorItems.Count > 0)
			{
				showErrorItems(action.errorItems);
			}
			else
			{
				//chybu si protřepu akcí, třeba je vložena do potomka
				ProtocolException error = action.getFirstException();
				if(error  != null) showException(error);
			}
		}

		void listView1_DragOver(object sender, DragEventArgs e)
		{
			if(e.Data is Uri)
			{
				
			}
		}

		 void button1_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Only the first dropped file is used. It is parsed into a local variable first, so a
		/// failed load keeps the previous display, file name and protocol.
		/// </summary>
		private void listView1_DragDrop(object sender, DragEventArgs e)
		{
	
			if (e.Data.GetDataPresent(DataFormats.Text))
			 {
			 }
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] pole = (string[])e.Data.GetData(DataFormats.FileDrop, false);
				if(pole!= null && pole.Length > 0)
				{
					ExchangeProtocol protocol;
					try
					{
						protocol = new ExchangeProtocol(pole[0], _LanguageManager);
					}
					catch(Exception ex)
					{
						MessageBox.Show(_msgProtocolCannotLoad + ex.Message);
						return;
					}
					_fileName = pole[0];
                    _protocol = protocol;
					showProtocol(_protocol);
					resizeTextCol();
				}
			}
		}

		private void listView1_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted, shown with the link cursor.
			e.Effect = DragDropEffects.None;

			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			
			{
				e.Effect = DragDropEffects.Link;
			}
		}

		void listView1_Resize(object sender, EventArgs e)
		{
			resizeTextCol();
		}

		void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			ProtocolAction action = e.Node.Tag as ProtocolAction;
			showAction(action);
		}

		void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		void btn_ClickErrorList(object sender, EventArgs e)
		{
			List<ErrorItem> list = (sender as Button).Tag as List<ErrorItem>;

			showErrorItems(list);
		}

		void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if(e.TabPage == tpSource)
			{
				//poprvé bude tuto stránku načítat
				if(!_sourceLoaded)
				{
					// Navigates only on the first visit to the tab.
					webBrowser1.Navigate(_fileName);
					_sourceLoaded = true;
				}
			}
		}

		void listView1_DoubleClick(object sender, EventArgs e)
		{
			if(listView1.SelectedItems != null && listView1.SelectedItems.Count > 0)
			{
				// Opens the same dialog as the row's button, based on the type of the Tag stored
				// by addHead.
				object tag = listView1.SelectedItems[0].Tag;
				if(tag is ProtocolException)
				{
					ProtocolException exc = tag as ProtocolException;
					showException(exc);
				}
				else if(tag is List<ErrorItem>)
				{
					List<ErrorItem> list = tag as List<ErrorItem>;
					showErrorItems(list);
				}

			}
		}

		void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			
		}

	}
	
}
