/*
 * Shows a loaded exchange protocol in a dialog. The upper list shows header rows, a summary result
 * and optional per-phase rows. The lower tree shows sections with their nested actions. The file
 * comes from the fileName property, from an open-file dialog when the form is first shown, or from
 * a file dropped on the list. Rows and tree nodes carry exceptions or error-item lists. Clicking
 * the embedded "*" button or double-clicking a node opens FormProtocolException or
 * FormProtocolErrorItems for them. Setting LanguageManager reloads the error tips and replaces
 * every caption. The ErrorTips instance is shared with the exception dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol {
	public partial class FormImportProtocol : Form {

		private ExchangeProtocol _protocol;
		private string _fileName;
		private ErrorTips _tips;
		private Quaretix.InShop.Designer.Languages.LanguageManager _LanguageManager;

		#region - Constructors -

		public FormImportProtocol() {
			InitializeComponent();
			_tips = new ErrorTips();
            // At this point _LanguageManager is still null, because it can only be set after
            // construction. If no stream is returned, the fixed resource path is tried instead.
            Stream s = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeErrorTips.xml");
            if (s == null) s = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
            _tips.load(s);
		}

		#endregion


		#region - IEntity Implementation -

		public string fileName {
			get { return _fileName; }
			set { _fileName = value; }
		}

		public Quaretix.InShop.Designer.Languages.LanguageManager LanguageManager {
			get { return _LanguageManager; }
			// Setting the manager immediately reloads the tips and captions. It should therefore
			// happen before the form is shown, or the rows will be built with the Czech defaults.
			set {
				_LanguageManager = value;
				UpdateTexts();
			}
		}

		private void UpdateTexts() {
			if (_LanguageManager != null) {
                // Repeats the tip loading from the constructor, now with the language manager, so
                // the localized tips replace the default ones.
                Stream s = ResourceLoader.GetEmbeddedFile(_LanguageManager, "ExchangeErrorTips.xml");
                if (s == null) s = ResourceLoader.GetEmbeddedFile(null, "Quaretix.InShop.Designer.GUI.ExchangeProtocol.ExchangeProtocol", "ErrorTips.xml");
                _tips.load(s);

				_msgProtocolCannotLoad = getText("ProtocolCannotBeLoaded");
				_showErrorDetailTooltip = getText("ShowErrorDetailTooltip");
				_showErrorItemListTooltip = getText("ShowErrorItemListTooltip");
				_captionManagerVersion = getText("CaptionManagerVersion");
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
				_actionSuccess = getText("actionSuccess");
				_actionFailed = getText("actionFailed");
				_actionFinishedWithErrors = getText("actionFinishedWithErrors");
				_actionSkipped = getText("actionSkipped");
				_captionSection = getText("captionSection");
				_actionCountTotal = getText("actionCountTotal");
				_actionCountAdded = getText("actionCountAdded");
				_actionCountUpdated = getText("actionCountUpdated");
				_captionActionsGroup = getText("captionActionsGroup");
			}
		}

		private string getText(string textKey) {
			if (_LanguageManager != null) return _LanguageManager.GetString("Exchanges","ExchangeProtocol." + textKey);
			return string.Empty;
		}

		#endregion

		#region - General -

		/// <summary>
		/// If no file name was preset, the user is asked for one. CheckFileExists is off, so a
		/// nonexistent path can be returned. Cancelling leaves _protocol null, and showProtocol
		/// then only clears both views. Any exception is shown in a message box and the form
		/// closes.
		/// </summary>
		void FormImportProtocol_Shown(object sender, EventArgs e) {
			try {
				if (string.IsNullOrEmpty(fileName)) {
					OpenFileDialog open = new OpenFileDialog();
					open.CheckFileExists = false;
					if (open.ShowDialog() == DialogResult.OK) {
						_fileName = open.FileName;
					}
				}
				if (!string.IsNullOrEmpty(_fileName)) _protocol = new ExchangeProtocol(_fileName, _LanguageManager);
				showProtocol(_protocol);
				resizeTextCol();
			} catch (Exception ex) {
				MessageBox.Show(_msgProtocolCannotLoad + " " + ex.Message);
				Close();
			}
		}

		/// <summary>
		/// These overloads all end in the three-argument form: the result defaults to UNKNOWN and
		/// the data to null. The strings become the row's columns: caption first, value second.
		/// </summary>
		private void addHead(params string[] line) {
			addHead(ProtocolItem.ResultEnum.UNKNOWN, null, line);
		}

		private void addHead(ProtocolItem.ResultEnum result, params string[] line) {
			addHead(result, null, line);
		}

		/// <summary>
		/// Color rules are applied in order, so later ones win. Example: a section row with result
		/// ABORT and an error-item list as data is first set to red, then turned orange by the list
		/// branch. SUCCESS is checked last and sets green.
		/// </summary>
		private void addHead(ProtocolItem.ResultEnum result, object data, params string[] line) {
			ListViewItem item = new ListViewItem(line);
			item.Tag = data;
			listView1.Items.Add(item);
			item.UseItemStyleForSubItems = false;
			if (result == ProtocolItem.ResultEnum.ABORT) item.SubItems[1].ForeColor = Color.Red;
			if (result == ProtocolItem.ResultEnum.WITHERRORS) item.SubItems[1].ForeColor = Color.Orange;
			if (data != null) {
				Button btn = null;
				if (data is ProtocolException) {
					btn = new Button();
					btn.Text = "*";
					btn.Tag = data;
					btn.Click += new EventHandler(btn_ClickErrorDetail);
					item.SubItems[1].ForeColor = Color.Red;
					toolTip1.SetToolTip(btn, _showErrorDetailTooltip);
				} else if (data is List<ErrorItem>) {
					btn = new Button();
					btn.Text = "*";
					btn.Tag = data;
					toolTip1.SetToolTip(btn, _showErrorItemListTooltip);
					btn.Click += new EventHandler(btn_ClickErrorList);
					item.SubItems[1].ForeColor = Color.Orange;
				}
				if (btn != null) {
					// The button goes into column 2 of the row just added, which is the last item
					// in the list. It is then made square from its embedded height.
					listView1.AddEmbeddedControl(btn, 2, listView1.Items.Count - 1, DockStyle.Left);
					btn.Width = btn.Height;
					btn.TextAlign = ContentAlignment.TopCenter;
				}
			}

			if (result == ProtocolItem.ResultEnum.SUCCESS) item.SubItems[1].ForeColor = Color.Green;
		}

		private void btn_ClickErrorDetail(object sender, EventArgs e) {
			ProtocolException pe = (sender as Button).Tag as ProtocolException;
			if (pe != null) {
				showException(pe);
			}
		}

		private void showException(ProtocolException error) {
			if (error == null) return;
			FormProtocolException frmProtocol = new FormProtocolException();
			frmProtocol.Tips = _tips;
			frmProtocol.Exception = error;
			frmProtocol.ShowDialog();
		}


		private void btn_ClickErrorList(object sender, EventArgs e) {
			List<ErrorItem> errorList = (sender as Button).Tag as List<ErrorItem>;
			showErrorItems(errorList);
		}

		private void showErrorItems(List<ErrorItem> errorList) {
			if (errorList != null) {
				FormProtocolErrorItems frmErrorItems = new FormProtocolErrorItems();
                frmErrorItems.LanguageManager = _LanguageManager;
                frmErrorItems.ErrorList = errorList;
				frmErrorItems.ShowDialog();
			}
		}

		/// <summary>
		/// Clears both views first, so a null protocol leaves them empty. The summary result takes
		/// the first match of: header error → ABORT, any section error items → WITHERRORS,
		/// otherwise SUCCESS. getResString(protocol) applies the same order to the text.
		/// </summary>
		private void showProtocol(ExchangeProtocol protocol) {
			listView1.Items.Clear();
			treeView1.Nodes.Clear();
			if (protocol == null) return;
			addHead(_captionManagerVersion, protocol.ManagerVersion);
			addHead(_caprionWWWAddress,protocol.FirstWWWAddress);
			addHead(_captionFTPAddress,protocol.FirstFTPAddress);
			addHead(_captionStartTime,protocol.StartTime.ToString());
			TimeSpan ts = protocol.LastTime - protocol.StartTime;
			addHead(_captionLastActionDuration,ts.ToString());

			ProtocolItem.ResultEnum result = ProtocolItem.ResultEnum.SUCCESS;
			if (protocol.WasError) result = ProtocolItem.ResultEnum.ABORT;
			else if (protocol.WithErrorItems) result = ProtocolItem.ResultEnum.WITHERRORS;
			addHead(result, _captionSummaryResult, getResString(protocol));
			if (protocol.WasError) {
				ProtocolException e = protocol.FirstException;
				if (e != null) {
					string text = getShortTip(e);
					addHead(ProtocolItem.ResultEnum.ABORT,
						e, _captionFirstError, text);
					addHead(ProtocolItem.ResultEnum.ABORT,
						_captionInAction, getActionTitle(protocol.FirstErrorActionName));
				}
			}
			string caption;
			string valueText;
			if (protocol.WithErrorItems) {
				// FirstException is non-null only when WasError is set. So this row appears only
				// for a failed run that also has error items.
				if (protocol.FirstException != null) {
					caption = _captionActionWithErrorItems;
					valueText = getActionTitle(protocol.FirstErrorActionName);
					addHead(ProtocolItem.ResultEnum.WITHERRORS,
						protocol.ErrorneousItems, caption, valueText);
				}
				if (protocol.ErrorneousItems!=null && protocol.ErrorneousItems.Count>0) {
					caption = _captionCountOfItemsWithError;
					valueText = protocol.ErrorneousItems.Count.ToString();
					addHead(ProtocolItem.ResultEnum.WITHERRORS,
						protocol.ErrorneousItems, caption, valueText);
				}
			}
			// Per-phase rows appear only when there is more than one section. Each section gets
			// the same precedence as the summary, but based on its own firstException.
			if (protocol.sections.Count > 1) {
				caption = _captionPhase;
				addHead(caption);
				for (int i = 0; i < protocol.sections.Count; i++) {
					caption = "  " + getActionTitle(protocol.sections[i].Method);
					valueText = getResString(protocol.sections[i]);
					object data = null;
					if (protocol.sections[i].WithErrorItems) {
						data = protocol.sections[i].ErrorneousItems;
					}
					result = ProtocolItem.ResultEnum.SUCCESS;
					if (protocol.sections[i].firstException != null) result = ProtocolItem.ResultEnum.ABORT;
					else if (protocol.sections[i].WithErrorItems) result = ProtocolItem.ResultEnum.WITHERRORS;
					addHead(result, data, caption, valueText);
					if (protocol.sections[i].WithErrorItems) {
						if (protocol.sections[i].ErrorneousItems != null && protocol.sections[i].ErrorneousItems.Count > 0) {
							addHead("    "+_captionCountOfItemsWithError,
								protocol.sections[i].ErrorneousItems.Count.ToString());
						}
					}
				}
			}
			showActions(protocol);
		}

		/// <summary>
		/// Falls back to the exception name when no tip matches.
		/// </summary>
		private string getShortTip(ProtocolException exception) {
			ErrorTip item = _tips.getItem(exception);
			if (item == null) return exception.Name;
			return item.shortText;
		}

		/// <summary>
		/// Falls back to the exception description when no tip matches or the tip has no long text.
		/// </summary>
		private string getLongTip(ProtocolException exception) {
			ErrorTip item = _tips.getItem(exception);
			if (item == null || string.IsNullOrEmpty(item.longText)) return exception.Description;
			return item.longText;
		}

		private string getResString(bool isError) {
			if (isError) return _actionFailed;
			else return _actionSuccess;
		}

		private string getResString(ExchangeProtocol protocol) {
			if (protocol.WasError) return _actionFailed;
			else if (protocol.WithErrorItems) return _actionFinishedWithErrors;
			else return _actionSuccess;
		}

		private string getResString(ProtocolSection section) {
			if (section.WasError) return _actionFailed;
			else if (section.WithErrorItems) return _actionFinishedWithErrors;
			else return _actionSuccess;
		}

		/// <summary>
		/// ABORT and FAILED share the failure text. Any result not listed returns an empty string.
		/// </summary>
		private string getResString(ProtocolItem.ResultEnum result) {
			if (result == ProtocolItem.ResultEnum.ABORT
				|| result == ProtocolItem.ResultEnum.FAILED) return _actionFailed;
			else if (result == ProtocolItem.ResultEnum.WITHERRORS) return _actionFinishedWithErrors;
			else if (result == ProtocolItem.ResultEnum.SUCCESS) return _actionSuccess;
			else if (result == ProtocolItem.ResultEnum.SKIPPED) return _actionSkipped;

			return "";
		}

		private void showActions(ExchangeProtocol protocol) {
			treeView1.Nodes.Clear();
			foreach (ProtocolSection section in protocol.sections) {
				TreeNode node = createSectionNode(section);
				treeView1.Nodes.Add(node);
				// Sections with an error or with error items are expanded, so problems are visible
				// without clicking.
				if (section.WasError || section.WithErrorItems) node.Expand();
			}
		}

		/// <summary>
		/// When the method has no title, which happens only for a null or empty name, the generic
		/// section caption is used. Skipped actions are left out of the tree.
		/// </summary>
		private TreeNode createSectionNode(ProtocolSection section) {
			string text = getActionTitle(section.Method);
			if (string.IsNullOrEmpty(text)) text = _captionSection;
			int imgIndex = getSectionImageIndex(section);
			TreeNode sectionNode = new TreeNode(text, imgIndex, imgIndex);
			foreach (ProtocolAction action in section.actions) {
				if (action.Result == ProtocolItem.ResultEnum.SKIPPED) continue;
				TreeNode actionNode = createActionNode(action);
				sectionNode.Nodes.Add(actionNode);
			}
			return sectionNode;
		}

		private TreeNode createActionNode(ProtocolAction action) {
			int imgIndex = getResImageIndex(action);
			// The node text is the title followed by eight spaces and the enum name of the result.
			string res = "        " + action.Result.ToString();
			TreeNode node = new TreeNode(getActionTitle(action.Name) + res, imgIndex, imgIndex);
			node.Tag = action;
			if (action.WasError || action.WithErrorItems) node.Expand();
			// Only child items that are ProtocolAction become nodes. Skipped children are omitted,
			// and other item types are not shown in the tree.
			foreach (ProtocolItem titem in action.items) {
				if (titem is ProtocolAction) {
					ProtocolAction ta = titem as ProtocolAction;
					if (ta.Result == ProtocolItem.ResultEnum.SKIPPED) continue;
					TreeNode c=createActionNode(ta);
					node.Nodes.Add(c);
				}
			}
			return node;
		}

		/// <summary>
		/// The returned indexes match the image list order: 0 ok, 1 warning, 2 error.
		/// </summary>
		private int getSectionImageIndex(ProtocolSection section) {
			if (section.WasError) return 2;
			else if (section.WithErrorItems) {
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// The error flags take precedence over the result value. Any result not handled in the
		/// switch, such as UNKNOWN or SKIPPED, gets index 3, the pending image.
		/// </summary>
		private int getResImageIndex(ProtocolItem action) {
			if (action.WasError) return 2;
			else if (action.WithErrorItems) {
				return 1;
			} else switch (action.Result) {
					case ProtocolItem.ResultEnum.SUCCESS: return 0;
					case ProtocolItem.ResultEnum.WITHERRORS: return 1;
					case ProtocolItem.ResultEnum.FAILED:
					case ProtocolItem.ResultEnum.ABORT: return 2;
				}
			return 3;
		}

		/// <summary>
		/// Title lookup order: first the localized text "ActionTitle.&lt;name&gt;", then the
		/// built-in table keyed by the upper-cased name, then the name itself. Example:
		/// "DataPacking" with no localized text matches "DATAPACKING" in the table.
		/// </summary>
		private string getActionTitle(string actionName) {
			if (actionName == null) return string.Empty;
			string key = "ActionTitle." + actionName;
			string res = getText(key);
			if (!string.IsNullOrEmpty(res)) return res;

			else switch (actionName.ToUpper()) {
				case "UPLOADTOSERVERFROMDB": return "Export a odeslání dat (Manager -> server)";
				case "DOWNLOADFROMSERVERTODB": return "Stažení dat (server -> Manager)";
				case "UPLOADDATAACTION": return "Odeslání dat na server";
				case "DATATRANSFORMATION": return "Transformace dat";
				case "IMPORTFROMESTOINSHOP": return "Import dat z ES do Manageru";
				case "ONLYIMPORT": return "Import dat z ES do Manageru";
				case "DATACHECKACTION": return "Kontrola dat";
				case "LOCALEXPORTACTION": return "Export dat z Manageru do souboru";
				case "REMOTEEXPORTACTION": return "Export dat na serveru";
				case "DBFILEEXPORTACTION": return "Export souborů z databáze (obrázky)";
				case "EXPORTPICTURESFROMDB": return "Export obrázků z DB";
				case "DATAPACKING": return "Komprese dat";
				case "UPLOADDATA": return "Upload dat na server";
				case "REMOTEMAKEDIRECTORY": return "Vytvoření adresáře na serveru";
				case "CSVTRANSFORM": return "Převod z CSV souboru";
				case "UPLOADDBFILESACTION": return "Upload souborů";
				case "UPLOADFILESTODB": return "Nahrát obrázky do serverové DB";
				case "DELETEUNREFERENCEDFILES": return "Smazat nadbytečné soubory (obrázky)";
				case "FINISHDOWNLOADACTION": return "Dokončovací operace";
				case "LOGIN": return "Přihlášení k datové výměně";
				case "UNPACKING": return "Rozbalení dat";
				case "DOWNLOADDATAACTION": return "Stažení dat ze serveru";
				case "LOCALIMPORTACTION": return "Import dat do DB";
				case "REMOTEIMPORTACTION": return "Import dat na serveru";
				case "REMOTEUNPACKING": return "Rozbalování dat na serveru";
				case "XSLTRANSFORMACTION": return "Transformace podle šablony";
				case "SENDMAILABOUTORDERSTATECHANGE": return "Odeslání emailů o změně stavu objednávek";
				case "REMOTEPREGENERATEACTION": return "Dokončení";
				case "GENERATEFRIENDLYURL": return "Vytvoření přátelských odkazů";
				case "CLEARCACHE": return "Smazání keše";
			}
			return actionName;
		}

		#endregion

		#region - Helpers -
		/// <summary>
		/// The loop runs only for i = 0, so the width taken is column 0 plus column 2. Column 1
		/// receives the rest of the client width, or keeps its current width if the rest is under
		/// 30. Example: 650 − (209 + 33) = 408.
		/// </summary>
		private int getLastColWidth(ListView list) {
			int width = 0;
			for (int i = 0; i < 1; i++) width += list.Columns[i].Width;
			width += list.Columns[2].Width;
			int remain = list.ClientRectangle.Width - width;
			return (remain >= 30) ? remain : list.Columns[1].Width;
		}

		private void resizeTextCol() {
			listView1.Columns[1].Width = getLastColWidth(listView1);
		}

		private void listView1_Resize(object sender, EventArgs e) {
			resizeTextCol();
		}

		#endregion

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
			ProtocolAction action = e.Node.Tag as ProtocolAction;
			showAction(action);
		}

		/// <summary>
		/// Both labels are cleared first, so selecting a node without an action leaves them empty.
		/// </summary>
		private void showAction(ProtocolAction action) {
			lblAction.Text = "";
			lblActionResult.Text = "";
			if (action == null) return;
			if (action is ProtocolSubaction) {
				ProtocolSubaction subact = action as ProtocolSubaction;
				string s = string.Empty;
				// A negative count means "not available" and its part is omitted. Example: Count
				// 10, CountForInsert 4 with SuccessInserted 3, and CountForUpdate −1 give "Celkem:
				// 10, Přidáno: 3/4" with the default captions.
				if (subact.Count >= 0) s += _actionCountTotal + " " + subact.Count.ToString();
				if (subact.CountForInsert >= 0) s += ", " + _actionCountAdded + " "
					+ subact.SuccessInserted.ToString() + '/' + subact.CountForInsert.ToString();
				if (subact.CountForUpdate >= 0) s += ", " + _actionCountUpdated + " "
					+ subact.SuccessUpdated.ToString() + '/' + subact.CountForUpdate.ToString();
				lblAction.Text = s;
			} else {
				if (action.items != null && action.items.Count > 0) lblAction.Text = _captionActionsGroup;
			}
			lblActionResult.Text = getResString(action.Result);
		}

		private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			ProtocolAction action = e.Node.Tag as ProtocolAction;
			if (action == null) return;
			// An exception takes precedence over error items. A node with neither does nothing.
			if (action.exception != null) {
				showException(action.exception);
			} else if (action.errorItems != null && action.errorItems.Count > 0) {
				showErrorItems(action.errorItems);
			}
		}

		private void listView1_DragOver(object sender, DragEventArgs e) {
		}

		private void button1_Click(object sender, EventArgs e) {
			// When shown modally, the button's DialogResult.OK already closes the form, so Close
			// is called only for a non-modal display.
			if (!Modal) Close();
		}

		private void listView1_DragDrop(object sender, DragEventArgs e) {
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				string[] s = e.Data.GetData(DataFormats.FileDrop, false) as string[];
				if (s != null && s.Length>0) {
					// Only the first dropped file is loaded; a load error is reported but, unlike
					// in the Shown handler, does not close the form.
					try {
						_fileName = s[0];
						_protocol = new ExchangeProtocol(_fileName, _LanguageManager);
						showProtocol(_protocol);
					} catch (Exception ex) {
						MessageBox.Show(_msgProtocolCannotLoad + " " + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Only file drops get the Link effect. Anything else is refused, so DragDrop only receives
		/// file lists.
		/// </summary>
		private void listView1_DragEnter(object sender, DragEventArgs e) {
			e.Effect = DragDropEffects.None;

			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Link;
			}
		}
	}
}
