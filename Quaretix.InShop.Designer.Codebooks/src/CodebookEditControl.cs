/*
 * Implements IMasterEditControl once for every codebook editor, so a subclass only builds its
 * fields and overrides LoadData, CheckData, StoreData and, if needed, SaveItem. IndexChanged
 * copies ActualItem into the fields with the loading flag raised, so the change events fired by
 * that copying do not mark the item dirty. Real user edits reach DataChanged through
 * OnFieldChanged and are passed on to the master edit form. UpdateObject runs CheckData, StoreData
 * and SaveItem in that order. Infrastructure and ActualItem must be set before these calls,
 * because the helpers and overrides read through them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Spolecny zaklad editacnich controlu ciselniku (IMasterEditControl): nacteni polozky do
    /// poli (LoadData), kontrola a zapis poli do polozky (CheckData, StoreData) a ulozeni polozky.
    /// Zmena pole hlasi MasterEditFormu neulozena data; behem nacitani se zmeny nehlasi.
    /// </summary>
    public class CodebookEditControl : UserControl, IMasterEditControl
    {
        /// <summary>
        /// Text IDs looked up through LanguageManager: the first is the caption of the error
        /// dialogs, the second a format whose single placeholder receives a field label (see
        /// RefuseEmpty).
        /// </summary>
        private const int TEXT_ERROR = 267;
        private const int TEXT_FILL_FIELD = 2626;

        /// <summary>
        /// Odsazeni poli a vyska jednoho radku (popisek nad polem).
        /// </summary>
        protected const int FIELD_LEFT = 12;
        protected const int ROW_HEIGHT = 44;

        private DesignerInfrastructure infrastructure;
        private BaseBusinessObject actualItem;
        private EditorModes editorMode;
        protected IMasterEditForm masterEditForm;
        /// <summary>
        /// Dirty flag behind IsDataChanged. Only DataChanged sets it; a completed load in
        /// IndexChanged or a successful UpdateObject clears it.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// True only while LoadData runs, and DataChanged ignores every call in that window. It is
        /// protected, so subclasses can read it in their own handlers.
        /// </summary>
        protected bool loading = false;

        public CodebookEditControl()
        {
            this.Size = new Size(420, 260);
        }

        #region IMasterEditControl
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public BaseBusinessObject ActualItem
        {
            get { return actualItem; }
            set { actualItem = value; }
        }

        public EditorModes EditorMode
        {
            get { return editorMode; }
            set { editorMode = value; }
        }

        public IMasterEditForm MasterEditForm
        {
            set { masterEditForm = value; }
        }

        public bool IsDataChanged
        {
            get { return dataChanged; }
        }

        public UserControl ClientUserControl
        {
            get { return this; }
        }

        public void IndexChanged()
        {
            // With no item there is nothing to load, and the dirty flag is left as it was.
            if (actualItem == null)
                return;
            // Setting field values fires TextChanged, CheckedChanged and similar events wired to
            // OnFieldChanged, and the flag makes DataChanged ignore them. The finally block lowers
            // it even when LoadData throws; otherwise later user edits would never be reported.
            loading = true;
            try
            {
                LoadData();
            }
            finally
            {
                loading = false;
            }
            // Reached only after a load that did not throw: the fields now match the item, so
            // nothing is unsaved.
            dataChanged = false;
        }

        public void DataChanged()
        {
            // Field changes caused by IndexChanged filling the fields are not user edits.
            if (loading)
                return;
            dataChanged = true;
            // The master form may not be assigned yet; the local flag is set regardless.
            if (masterEditForm != null)
                masterEditForm.DataChanged();
        }

        /// <summary>
        /// Zkontroluje a zapise pole do polozky a polozku ulozi. Chyba ulozeni se zobrazi (showMessage)
        /// a zaprotokoluje; polozka pak zustava neulozena.
        /// </summary>
        public bool UpdateObject(bool showMessage, bool checkVersion)
        {
            // Returns false when there is no item or when CheckData refuses. In both cases
            // StoreData never runs, so rejected field values never reach the item.
            if (actualItem == null)
                return false;
            if (!CheckData(showMessage))
                return false;
            try
            {
                // StoreData writes the fields into the item before SaveItem persists it. If
                // SaveItem throws, those values remain in the in-memory item unsaved, and the
                // dirty flag stays set.
                StoreData();
                SaveItem(checkVersion);
                dataChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                // Every exception from StoreData or SaveItem is logged. The dialog appears only
                // when showMessage is true, and the caller gets false either way.
                ProtocolSender.Instance.LogException(ex, infrastructure);
                if (showMessage)
                    StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(TEXT_ERROR), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        public virtual void UpdateGUI()
        {
        }

        /// <summary>
        /// The base editor creates no items; subclasses return a new business object from
        /// BusinessCore.
        /// </summary>
        public virtual BaseBusinessObject CreateNewItem()
        {
            return null;
        }

        public virtual void FocusDefaultControl()
        {
        }

        /// <summary>
        /// Titulek okna: nazev polozky (jeji TextID), u nove polozky nic.
        /// </summary>
        public virtual string CurrentWindowText
        {
            get
            {
                ISObjectBase item = actualItem as ISObjectBase;
                if (item != null && actualItem.PrimaryKey > 0)
                    return item.TextID;
                return string.Empty;
            }
        }

        public virtual void ActiveLanguageChanged()
        {
            // Labels are rebuilt first, then the fields are reloaded so language texts come from
            // the new active language. Any unsaved field edits are overwritten and the dirty flag
            // is cleared.
            UpdateGUI();
            IndexChanged();
        }

        public virtual void DefaultCurrencyChanged()
        {
        }

        public virtual BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            return item;
        }

        public virtual bool RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            return false;
        }

        public virtual void MasterFormClosing()
        {
        }

        public virtual void BeforeMasterFormClosing()
        {
        }
        #endregion

        #region Overridables
        /// <summary>
        /// Nacte polozku do poli.
        /// </summary>
        protected virtual void LoadData()
        {
        }

        /// <summary>
        /// Zapise pole do polozky.
        /// </summary>
        protected virtual void StoreData()
        {
        }

        protected virtual bool CheckData(bool showMessage)
        {
            return true;
        }

        protected virtual void SaveItem(bool checkVersion)
        {
            // Default persistence: checkVersion is passed straight to Save, and any exception
            // propagates to UpdateObject.
            actualItem.Save(checkVersion);
        }
        #endregion

        #region Helpers
        protected string GetText(int textID)
        {
            // Returns an empty string instead of throwing when infrastructure or its
            // LanguageManager is not set yet.
            return infrastructure != null && infrastructure.LanguageManager != null ? infrastructure.LanguageManager.GetString(textID) : string.Empty;
        }

        /// <summary>
        /// Hlaska o chybnem poli; pole dostane fokus.
        /// </summary>
        protected bool Refuse(bool showMessage, Control field, int messageTextID)
        {
            return Refuse(showMessage, field, GetText(messageTextID));
        }

        /// <summary>
        /// Hlaska o nevyplnenem poli s popiskem labelTextID ("Vyplňte položku 'Název'."); pole dostane fokus.
        /// </summary>
        protected bool RefuseEmpty(bool showMessage, Control field, int labelTextID)
        {
            return Refuse(showMessage, field, string.Format(GetText(TEXT_FILL_FIELD), GetText(labelTextID)));
        }

        /// <summary>
        /// Always returns false, so CheckData overrides can end with return Refuse(...). The field
        /// gets focus even when showMessage is false, so a silent check still leaves the cursor on
        /// the rejected field.
        /// </summary>
        private bool Refuse(bool showMessage, Control field, string message)
        {
            if (showMessage)
                StandardHTMLDialog.Show(GetText(TEXT_ERROR), message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            if (field != null)
                field.Focus();
            return false;
        }

        /// <summary>
        /// Text polozky v aktivnim jazyce (nazev, popis); nova polozka jeste zadne texty v databazi
        /// nema, proto se u ni necte. Zapisuje se do textu aktivniho jazyka (AddLanguageAttrs), ktere
        /// se u nove polozky teprve vytvori.
        /// </summary>
        protected string ReadLanguageText(Func<string> read)
        {
            // The lambda defers the property read, so for an item whose PrimaryKey is 0 or less
            // the getter is never called at all.
            return actualItem != null && actualItem.PrimaryKey > 0 ? read() : string.Empty;
        }

        protected Language ActiveLanguage
        {
            get { return infrastructure.BusinessCore.ActiveLanguage; }
        }

        /// <summary>
        /// Shared handler that every Add* helper wires to its field's change event, so any edit
        /// flows into DataChanged.
        /// </summary>
        protected void OnFieldChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        protected AVLabeledEdit AddTextField(string name, int row, int width)
        {
            AVLabeledEdit edit = new AVLabeledEdit();
            edit.Name = name;
            edit.LabelText = string.Empty;
            // Rows start at y 18 and are 44 px apart: row 0 sits at 18, and row 2 at 18 + 2 × 44 =
            // 106. Two fields on the same row overlap until the caller moves the second one's
            // Left.
            edit.Location = new Point(FIELD_LEFT, 18 + row * ROW_HEIGHT);
            edit.Size = new Size(width, 20);
            edit.TextChanged += new EventHandler(OnFieldChanged);
            this.Controls.Add(edit);
            return edit;
        }

        protected LabeledCurrencyEdit AddNumberField(string name, int row, int width)
        {
            LabeledCurrencyEdit edit = new LabeledCurrencyEdit();
            edit.Name = name;
            edit.LabelText = string.Empty;
            edit.Location = new Point(FIELD_LEFT, 18 + row * ROW_HEIGHT);
            edit.Size = new Size(width, 20);
            // Number fields report edits through OnValueChanged rather than TextChanged.
            edit.OnValueChanged += new EventHandler(OnFieldChanged);
            this.Controls.Add(edit);
            return edit;
        }

        protected CheckBox AddCheckBox(string name, int row, int width)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Location = new Point(FIELD_LEFT, 18 + row * ROW_HEIGHT);
            checkBox.Size = new Size(width, 20);
            checkBox.CheckedChanged += new EventHandler(OnFieldChanged);
            this.Controls.Add(checkBox);
            return checkBox;
        }

        protected ComboBox AddComboBox(string name, int row, int width)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.Name = name;
            // DropDownList allows only listed entries, so SelectedIndexChanged is the only change
            // event needed.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Location = new Point(FIELD_LEFT, 18 + row * ROW_HEIGHT);
            comboBox.Size = new Size(width, 21);
            comboBox.SelectedIndexChanged += new EventHandler(OnFieldChanged);
            this.Controls.Add(comboBox);
            return comboBox;
        }

        protected Label AddLabel(Control field, string text)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = text;
            // Places the label 16 px above the field, in the gap between rows. The field must
            // already have its final position when this is called.
            label.Location = new Point(field.Left, field.Top - 16);
            this.Controls.Add(label);
            return label;
        }
        #endregion
    }
}
