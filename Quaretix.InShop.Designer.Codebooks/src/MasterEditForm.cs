/*
 * Hosts one codebook edit control in a window with OK, Apply and Cancel buttons and with
 * first/previous/next/last navigation through the codebook's data collection. Assigning
 * ClientUserControl wires the control to the infrastructure, the mode and this form, and loads
 * either a new item (Add) or the item at Index (Edit). The control writes the object itself
 * through UpdateObject. The form tracks the dataChanged flag, asks whether to save before moving
 * or closing, and turns a saved new item into an Edit session on the collection. DataCollection,
 * Index, HeaderText and IgnoreCreateItem are read when ClientUserControl is assigned, so they must
 * be set before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using static Quaretix.InShop.Designer.DesignerGlobalConstants.Constants;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Okno editace jedne polozky codebooku. Hostuje editacni control (IMasterEditControl), ktery
    /// drzi editovany objekt a sam ho uklada (UpdateObject); okno obstarava tlacitka OK / Pouzit /
    /// Storno, prechod na dalsi polozky kolekce, dotaz na ulozeni zmen a oznameni codebooku.
    /// </summary>
    public class MasterEditForm : Form, IMasterEditForm
    {
        #region Texts
        private const int TEXT_OK = 10;
        private const int TEXT_CANCEL = 13;
        private const int TEXT_CLOSE = 74;
        private const int TEXT_APPLY = 164;
        private const int TEXT_SAVE_QUESTION = 68;
        private const int TEXT_SAVE_CAPTION = 69;
        #endregion

        #region Fields
        private DesignerInfrastructure infrastructure;
        private InterModuleMethodInvoker invoker;
        private EditorModes editorMode;
        private BaseCodebook codebook;
        private SortedCollection dataCollection;
        /// <summary>
        /// Position of the edited item in dataCollection. -1 means none yet; ClientUserControl
        /// treats it as 0 in Edit mode, and UpdateButtons hides navigation for it.
        /// </summary>
        private int index = -1;
        private UserControl clientUserControl;
        /// <summary>
        /// The form's own change flag. Before an item is left, the control's IsDataChanged is
        /// checked alongside it.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// When false, the Cancel button reads Close, the save question offers OK/Cancel instead of
        /// Yes/No/Cancel, and UpdateButtons disables the button while there are unsaved changes or
        /// a new item.
        /// </summary>
        private bool cancelEnabled = true;
        /// <summary>
        /// Set by OK and by ForceClose so that OnFormClosing skips the save question.
        /// </summary>
        private bool forceClose = false;
        private bool ignoreCreateItem = false;
        /// <summary>
        /// Collections registered by the edit control. OnFormClosed unregisters each one from the
        /// business event listener and then empties the list.
        /// </summary>
        private List<BasicCollection> registeredCollections = new List<BasicCollection>();

        private Panel pnlHeader;
        private Label lblHeader;
        private Panel pnlClient;
        private Panel pnlButtons;
        private Button btnFirst;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnLast;
        private Button btnOK;
        private Button btnApply;
        private Button btnCancel;
        #endregion

        public event ObjectUpdatedDelegate ObjectUpdatedEvent;
        public event ObjectAddedDelegate ObjectAddedEvent;

        /// <summary>
        /// Jmeno okna (obvykle jmeno typu codebooku) je i klicem ulozeni jeho pozice a velikosti.
        /// </summary>
        public MasterEditForm(string name, DesignerInfrastructure infrastructure, InterModuleMethodInvoker invoker, EditorModes editorMode)
        {
            this.infrastructure = infrastructure;
            this.invoker = invoker;
            this.editorMode = editorMode;

            InitializeComponent();
            // The name is set before registration with the placement manager, which receives the
            // same name as its key.
            this.Name = name;
            ThemeColorManager.ThemeForm(this);
            UpdateTexts();

            if (infrastructure != null && infrastructure.FormPlacementManager != null)
                infrastructure.FormPlacementManager.RegisterForm(this, name);

            // With no collection and index -1, this hides navigation and sets the Apply and Cancel
            // states for the chosen mode.
            UpdateButtons();
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.lblHeader = new Label();
            this.pnlClient = new Panel();
            this.pnlButtons = new Panel();
            this.btnFirst = new Button();
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.btnLast = new Button();
            this.btnOK = new Button();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.pnlHeader.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Height = 30;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Visible = false;
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Font = new Font(this.Font.FontFamily, 10F, FontStyle.Bold);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new Padding(6, 0, 0, 0);
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlClient
            // 
            this.pnlClient.Dock = DockStyle.Fill;
            this.pnlClient.Name = "pnlClient";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnFirst);
            this.pnlButtons.Controls.Add(this.btnPrevious);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnLast);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnApply);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 36;
            this.pnlButtons.Name = "pnlButtons";
            // 
            // navigation buttons
            // 
            InitNavigationButton(this.btnFirst, "btnFirst", "|<", 90, btnFirst_Click);
            InitNavigationButton(this.btnPrevious, "btnPrevious", "<", 124, btnPrevious_Click);
            InitNavigationButton(this.btnNext, "btnNext", ">", 158, btnNext_Click);
            InitNavigationButton(this.btnLast, "btnLast", ">|", 192, btnLast_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.Click += new EventHandler(btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // MasterEditForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, 200);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlButtons);
            this.KeyPreview = true;
            this.MinimizeBox = true;
            this.ShowInTaskbar = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.pnlHeader.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            LayoutButtons();
        }

        private void InitNavigationButton(Button button, string name, string text, int left, EventHandler click)
        {
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button.Name = name;
            button.Text = text;
            button.Size = new Size(30, 23);
            // The left argument is offset by 86, so the four buttons start at x = 4 (90 - 86) and
            // are spaced 34 pixels apart: 30 pixels wide plus a 4-pixel gap.
            button.Location = new Point(left - 86, 7);
            button.Click += click;
        }

        private void LayoutButtons()
        {
            int top = 7;
            // Right-aligns Cancel, Apply and OK with an 8-pixel margin and 6 pixels between
            // buttons. OnResize runs this again after every resize.
            int right = pnlButtons.ClientSize.Width - 8;
            btnCancel.Location = new Point(right - btnCancel.Width, top);
            btnApply.Location = new Point(btnCancel.Left - 6 - btnApply.Width, top);
            btnOK.Location = new Point(btnApply.Left - 6 - btnOK.Width, top);
        }

        private void UpdateTexts()
        {
            if (infrastructure == null || infrastructure.LanguageManager == null)
                return;
            btnOK.Text = infrastructure.LanguageManager.GetString(TEXT_OK);
            btnApply.Text = infrastructure.LanguageManager.GetString(TEXT_APPLY);
            // The Cancel label follows cancelEnabled, which is why EnableCancel and DisableCancel
            // call this method again.
            btnCancel.Text = infrastructure.LanguageManager.GetString(cancelEnabled ? TEXT_CANCEL : TEXT_CLOSE);
        }

        #region IMasterEditForm
        public string HeaderText
        {
            get { return lblHeader.Text; }
            set
            {
                lblHeader.Text = value;
                // The header panel is shown only for non-empty text, and ClientUserControl counts
                // its height only while it is visible.
                pnlHeader.Visible = !string.IsNullOrEmpty(value);
            }
        }

        public IButtonControl OKButton
        {
            get { return btnOK; }
        }

        /// <summary>
        /// {0} je nazev editovane polozky, {1} puvodni text okna.
        /// </summary>
        public string TaskBarTextFormat
        {
            get { return "{0} - {1}"; }
        }

        public SortedCollection DataCollection
        {
            get { return dataCollection; }
            set
            {
                dataCollection = value;
                // Navigation visibility depends on the collection's count, so button states are
                // refreshed on every assignment.
                UpdateButtons();
            }
        }

        /// <summary>
        /// Editacni control okna. Nastavenim se control vlozi do okna, dostane infrastrukturu, rezim
        /// a odkaz na okno a nacte se do nej polozka: v rezimu Add nova (CreateNewItem, pokud ji volajici
        /// nepredal sam - IgnoreCreateItem), v rezimu Edit polozka kolekce na pozici Index.
        /// </summary>
        public UserControl ClientUserControl
        {
            get { return clientUserControl; }
            set
            {
                // A previously hosted control is taken out of the panel before the new one is
                // added.
                if (clientUserControl != null)
                    pnlClient.Controls.Remove(clientUserControl);

                clientUserControl = value;
                if (clientUserControl == null)
                    return;

                // The form takes the control's designed size plus its own header and buttons.
                Size controlSize = clientUserControl.Size;
                clientUserControl.Dock = DockStyle.Fill;
                pnlClient.Controls.Add(clientUserControl);
                // The width is at least 360. For example, a 330 x 210 control with the header
                // hidden gives a client area of 360 x 246 (210 plus 36 for the buttons).
                this.ClientSize = new Size(Math.Max(controlSize.Width, 360), controlSize.Height + pnlButtons.Height + (pnlHeader.Visible ? pnlHeader.Height : 0));

                IMasterEditControl editControl = clientUserControl as IMasterEditControl;
                if (editControl == null)
                    return;

                editControl.Infrastructure = infrastructure;
                editControl.MasterEditForm = this;
                editControl.EditorMode = editorMode;
                // Texts are set before an item is assigned to the control.
                editControl.UpdateGUI();

                if (editorMode == EditorModes.Add)
                {
                    if (!ignoreCreateItem)
                        editControl.ActualItem = editControl.CreateNewItem();
                }
                else
                {
                    // A negative index falls back to the first item. Without a collection, or when
                    // the index is out of range, no item is assigned.
                    BaseBusinessObject item = GetCollectionItem(index < 0 ? 0 : index);
                    if (item != null)
                        editControl.ActualItem = editControl.OnActualItemChanging(item);
                }
                editControl.IndexChanged();
                // Loading the item is not a user change, so the flag is reset afterwards even if
                // the control reported changes while loading.
                dataChanged = false;
                UpdateWindowText();
                UpdateButtons();
            }
        }

        public object objCodebook
        {
            get { return codebook; }
        }

        /// <summary>
        /// Obnovi editovanou polozku z databaze a znovu ji zobrazi (neulozene zmeny se zahodi).
        /// </summary>
        public void RefreshActualItem()
        {
            IMasterEditControl editControl = clientUserControl as IMasterEditControl;
            if (editControl == null)
                return;

            // With a valid Edit index, the control may refresh the collection entry itself. If it
            // returns false, the collection refreshes the entry, and the item is then reassigned
            // from the collection.
            if (editorMode == EditorModes.Edit && dataCollection != null && index >= 0 && index < dataCollection.Count)
            {
                if (!editControl.RefreshItemInCollection(index, dataCollection))
                    dataCollection.RefreshCollectionItem(index);
                editControl.ActualItem = editControl.OnActualItemChanging(GetCollectionItem(index));
            }
            else if (editControl.ActualItem != null && editControl.ActualItem.PrimaryKey > 0)
            {
                // Outside that case, only an item with a positive PrimaryKey is refreshed in
                // place; any other item is left as it is.
                editControl.ActualItem.Refresh();
            }
            editControl.IndexChanged();
            // Any edits made before the refresh stop counting as changes.
            DataUnchanged();
        }

        public void RefreshCodebookGrid()
        {
            if (codebook != null)
                codebook.RefreshGrid();
        }

        public void Save()
        {
            SaveData();
        }

        public void DataChanged()
        {
            dataChanged = true;
            UpdateWindowText();
            UpdateButtons();
        }

        public void DataUnchanged()
        {
            dataChanged = false;
            UpdateWindowText();
            UpdateButtons();
        }

        public void AddRegisteredCollection(BasicCollection collection)
        {
            // Null and duplicate registrations are ignored, so each collection is unregistered at
            // most once when the form closes.
            if (collection != null && !registeredCollections.Contains(collection))
                registeredCollections.Add(collection);
        }

        public void RemoveRegisteredCollection(BasicCollection collection)
        {
            registeredCollections.Remove(collection);
        }

        public void EnableCancel()
        {
            cancelEnabled = true;
            // The button is enabled at once. DisableCancel only changes the label; the enabled
            // state follows on the next UpdateButtons call.
            btnCancel.Enabled = true;
            UpdateTexts();
        }

        public void DisableCancel()
        {
            cancelEnabled = false;
            UpdateTexts();
        }
        #endregion

        #region Public members
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
        }

        public InterModuleMethodInvoker Invoker
        {
            get { return invoker; }
        }

        public BaseCodebook Codebook
        {
            get { return codebook; }
            set { codebook = value; }
        }

        /// <summary>
        /// Pozice editovane polozky v DataCollection. Po vlozeni editacniho controlu se pri zmene
        /// polozka nacte do controlu.
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                index = value;
                // Before an edit control is hosted, or in Add mode, only the number is stored, and
                // ClientUserControl uses it later. An index with no item in the collection is
                // still stored, but nothing is loaded for it.
                if (clientUserControl is IMasterEditControl && editorMode == EditorModes.Edit)
                    ShowItem(index);
                UpdateButtons();
            }
        }

        public EditorModes EditorMode
        {
            get { return editorMode; }
            set
            {
                editorMode = value;
                IMasterEditControl editControl = clientUserControl as IMasterEditControl;
                // The mode is passed on to the hosted control as well.
                if (editControl != null)
                    editControl.EditorMode = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// V rezimu Add se nevytvari nova polozka; volajici ji predal editacnimu controlu sam.
        /// </summary>
        public bool IgnoreCreateItem
        {
            get { return ignoreCreateItem; }
            set { ignoreCreateItem = value; }
        }

        /// <summary>
        /// Codebook po prenacteni dat: okno v rezimu Edit si najde svou polozku na jeji nove pozici.
        /// </summary>
        public void DataCollectionChanged()
        {
            IMasterEditControl editControl = clientUserControl as IMasterEditControl;
            if (editorMode == EditorModes.Edit && editControl != null && editControl.ActualItem != null && dataCollection != null)
            {
                // Looks the edited item up by PrimaryKey. If it is no longer in the collection,
                // the old index is kept. Only the position changes; the control's item is not
                // reloaded.
                int found = FindItemIndex(editControl.ActualItem.PrimaryKey);
                if (found >= 0)
                    index = found;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Prepne editacni control na zalozku dane casti polozky (zalozky hleda podle jmena).
        /// </summary>
        public void SwitchTab(EnumEditItemProperty editItemProperty)
        {
            string pageName;
            // Unlisted values fall back to tpInfo. If no TabControl under the edit control has a
            // page with that name, nothing is selected.
            switch (editItemProperty)
            {
                case EnumEditItemProperty.EditCategories: pageName = "tpCategories"; break;
                case EnumEditItemProperty.EditKeywords: pageName = "tabSEO"; break;
                case EnumEditItemProperty.EditProperties: pageName = "tpProperties"; break;
                case EnumEditItemProperty.EditPrices: pageName = "tpPrices"; break;
                case EnumEditItemProperty.EditRelations: pageName = "tpRelations"; break;
                case EnumEditItemProperty.EditDescription: pageName = "tpDescription"; break;
                case EnumEditItemProperty.EditPictures: pageName = "tpPictures"; break;
                default: pageName = "tpInfo"; break;
            }
            if (clientUserControl != null)
                SelectTabPage(clientUserControl, pageName);
        }

        /// <summary>
        /// Zavre okno bez dotazu na ulozeni zmen.
        /// </summary>
        public void ForceClose()
        {
            forceClose = true;
            // OnFormClosed also notifies the control through MasterFormClosing and unregisters the
            // collections, so this path performs the same cleanup.
            if (IsHandleCreated && !IsDisposed)
                Close();
            else
            {
                // A form that was never shown raises no closing events, so the owner is told here.
                OnFormClosed(new FormClosedEventArgs(CloseReason.None));
            }
        }
        #endregion

        #region Saving and navigation
        /// <summary>
        /// Ulozi polozku editacnim controlem. Nova polozka se po ulozeni stane editovanou polozkou
        /// codebooku (okno prejde do rezimu Edit a dale edituje jeji objekt ze seznamu codebooku).
        /// </summary>
        private bool SaveData()
        {
            IMasterEditControl editControl = clientUserControl as IMasterEditControl;
            if (editControl == null)
                return true;

            // A false result from UpdateObject returns before any mode switch, event or reset, so
            // the edits stay marked as unsaved.
            if (!editControl.UpdateObject(true, true))
                return false;

            BaseBusinessObject item = editControl.ActualItem;
            if (editorMode == EditorModes.Add)
            {
                // Switching through the property also passes Edit mode to the hosted control.
                EditorMode = EditorModes.Edit;
                if (codebook != null)
                {
                    // The codebook grid is refreshed and the new item selected there before the
                    // form looks the item up by PrimaryKey in dataCollection.
                    codebook.RefreshGrid();
                    if (item != null)
                        codebook.SelectItem(item.PrimaryKey);
                }
                // ShowItem loads the collection's object, so the form continues with the instance
                // from the list. If FindItemIndex returns -1, ShowItem finds no item and the saved
                // object stays in the control.
                if (item != null)
                    ShowItem(FindItemIndex(item.PrimaryKey));
                if (ObjectAddedEvent != null)
                    ObjectAddedEvent(item);
            }
            else
            {
                if (ObjectUpdatedEvent != null)
                    ObjectUpdatedEvent(item);
            }

            // Both branches end with the change flag cleared.
            DataUnchanged();
            return true;
        }

        /// <summary>
        /// Neulozene zmeny: dotaz na ulozeni. Vraci false, pokud se ma akce (zavreni, prechod) zrusit.
        /// </summary>
        private bool ConfirmLeaveItem()
        {
            IMasterEditControl editControl = clientUserControl as IMasterEditControl;
            // No question is asked when neither the form's flag nor the control's IsDataChanged
            // reports a change.
            if (editControl == null || !(dataChanged || editControl.IsDataChanged))
                return true;

            // With cancel disabled there is no No answer: the user can only save (OK) or stay on
            // the item (Cancel).
            DialogResult answer = StandardHTMLDialog.Show(
                infrastructure.LanguageManager.GetString(TEXT_SAVE_CAPTION),
                infrastructure.LanguageManager.GetString(TEXT_SAVE_QUESTION),
                cancelEnabled ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question);
            switch (answer)
            {
                case DialogResult.Yes:
                case DialogResult.OK:
                    // If saving fails, the action is abandoned and the user stays on the unsaved
                    // item.
                    return SaveData();
                case DialogResult.No:
                    // Clears only the change flag; the edited values are not reverted here.
                    DataUnchanged();
                    return true;
                default:
                    // Cancel, or closing the dialog, keeps the user on the item.
                    return false;
            }
        }

        private void ShowItem(int newIndex)
        {
            IMasterEditControl editControl = clientUserControl as IMasterEditControl;
            BaseBusinessObject item = GetCollectionItem(newIndex);
            // A missing control or an index outside the collection leaves everything unchanged,
            // including index.
            if (editControl == null || item == null)
                return;

            index = newIndex;
            // The item passes through the control's OnActualItemChanging, and whatever that
            // returns becomes ActualItem.
            editControl.ActualItem = editControl.OnActualItemChanging(item);
            editControl.IndexChanged();
            DataUnchanged();
            UpdateWindowText();
        }

        private void MoveTo(int newIndex)
        {
            try
            {
                // Out-of-range targets and the current position are ignored. For example, Next on
                // the last item (index = Count - 1, target = Count) does nothing.
                if (dataCollection == null || newIndex < 0 || newIndex >= dataCollection.Count || newIndex == index)
                    return;
                if (!ConfirmLeaveItem())
                    return;

                ShowItem(newIndex);
                UpdateButtons();
                // The codebook receives the collection and the new index after the item has been
                // shown.
                if (codebook != null)
                    codebook.EditedIndexChanged(dataCollection, index);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private BaseBusinessObject GetCollectionItem(int itemIndex)
        {
            if (dataCollection == null || itemIndex < 0 || itemIndex >= dataCollection.Count)
                return null;
            // Entries that are not BaseBusinessObject yield null.
            return dataCollection[itemIndex] as BaseBusinessObject;
        }

        /// <summary>
        /// Linear search by PrimaryKey. Returns -1 when the key is absent or there is no
        /// collection.
        /// </summary>
        private int FindItemIndex(int primaryKey)
        {
            if (dataCollection == null)
                return -1;
            for (int i = 0; i < dataCollection.Count; i++)
            {
                BaseBusinessObject item = dataCollection[i] as BaseBusinessObject;
                if (item != null && item.PrimaryKey == primaryKey)
                    return i;
            }
            return -1;
        }

        private void UpdateButtons()
        {
            // Navigation shows only in Edit mode with more than one item and a valid index. For
            // example, index 0 of 3 disables First and Previous and enables Next and Last.
            bool navigation = editorMode == EditorModes.Edit && dataCollection != null && dataCollection.Count > 1 && index >= 0;
            btnFirst.Visible = btnPrevious.Visible = btnNext.Visible = btnLast.Visible = navigation;
            if (navigation)
            {
                btnFirst.Enabled = btnPrevious.Enabled = index > 0;
                btnNext.Enabled = btnLast.Enabled = index < dataCollection.Count - 1;
            }
            // Apply is enabled for any new item, even before anything is typed.
            btnApply.Enabled = dataChanged || editorMode == EditorModes.Add;
            // With cancel disabled, the button is usable only when nothing is unsaved and the item
            // is not new.
            btnCancel.Enabled = cancelEnabled || !(dataChanged || editorMode == EditorModes.Add);
        }

        private void UpdateWindowText()
        {
            IMasterEditControl editControl = clientUserControl as IMasterEditControl;
            string text = editControl != null ? editControl.CurrentWindowText : null;
            // An empty title from the control leaves the current window text unchanged.
            if (!string.IsNullOrEmpty(text))
                this.Text = text;
        }

        private static bool SelectTabPage(Control parent, string pageName)
        {
            // Depth-first search through all child controls. Each child is checked as a TabControl
            // before its own children are searched, and the first page found with that key is
            // selected.
            foreach (Control control in parent.Controls)
            {
                TabControl tabControl = control as TabControl;
                if (tabControl != null && tabControl.TabPages.ContainsKey(pageName))
                {
                    tabControl.SelectedTab = tabControl.TabPages[pageName];
                    return true;
                }
                if (SelectTabPage(control, pageName))
                    return true;
            }
            return false;
        }
        #endregion

        #region Event handlers
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                IMasterEditControl editControl = clientUserControl as IMasterEditControl;
                // In Add mode OK saves even without changes, so pressing OK on a new item always
                // attempts to create it.
                if (editControl != null && (dataChanged || editControl.IsDataChanged || editorMode == EditorModes.Add))
                {
                    // A failed save keeps the form open.
                    if (!SaveData())
                        return;
                }
                // Set so that OnFormClosing does not ask about changes again during this close.
                forceClose = true;
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is ignored; a failed save leaves the form as it was.
                SaveData();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // Cancel does not set forceClose, so unsaved changes still raise the save question in
            // OnFormClosing, where the close can be cancelled.
            Close();
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            MoveTo(0);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // On the first item this passes -1, which MoveTo rejects.
            MoveTo(index - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            MoveTo(index + 1);
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            if (dataCollection != null)
                MoveTo(dataCollection.Count - 1);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            IMasterEditControl editControl = clientUserControl as IMasterEditControl;
            // Focus is set only after the form is shown.
            if (editControl != null)
                editControl.FocusDefaultControl();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Layout is skipped while pnlButtons does not exist yet.
            if (pnlButtons != null)
                LayoutButtons();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                // Windows shutdown and forced closes skip the question. A refused question cancels
                // the close and returns before base.OnFormClosing, so FormClosing handlers are not
                // raised for that attempt.
                if (!forceClose && e.CloseReason != CloseReason.WindowsShutDown && !ConfirmLeaveItem())
                {
                    e.Cancel = true;
                    return;
                }

                IMasterEditControl editControl = clientUserControl as IMasterEditControl;
                // BeforeMasterFormClosing runs only for a close that goes ahead.
                if (editControl != null)
                    editControl.BeforeMasterFormClosing();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            // Still called after a logged exception, so the closing proceeds.
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                IMasterEditControl editControl = clientUserControl as IMasterEditControl;
                if (editControl != null)
                    editControl.MasterFormClosing();

                // Collections the edit control registered with the business event listener are
                // released with the form.
                if (infrastructure != null && infrastructure.BusinessCore != null && infrastructure.BusinessCore.EventListener != null)
                {
                    foreach (BasicCollection collection in registeredCollections)
                        infrastructure.BusinessCore.EventListener.UnRegisterObject(collection);
                }
                // The list is cleared even when no event listener is available.
                registeredCollections.Clear();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            base.OnFormClosed(e);
        }
        #endregion
    }
}
