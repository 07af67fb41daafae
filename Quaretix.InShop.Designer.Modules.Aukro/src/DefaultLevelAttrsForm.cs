/*
 * Edits the attributes of one auction category in a dialog. UpdateGuiData must run before
 * SaveData, because it sets actualItem. It rebuilds the panel with one editor control per
 * attribute, chosen by the attribute's type id. Each editor's Changed event marks the data as
 * changed and enables both save buttons. SaveData saves every attribute, clears that mark and
 * disables the buttons again. Closing the form with a Cancel result while unsaved changes exist
 * asks for confirmation, and answering No keeps the form open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Aukro.Controls;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
    public partial class DefaultLevelAttrsForm : Form
    {
        private AuctionCategory actualItem = null;

        /// <summary>
        /// Set by any editor's Changed event and cleared by SaveData. Only FormClosing reads it, to
        /// decide whether to ask before closing.
        /// </summary>
        private Boolean _DataChanged = false;

        public DefaultLevelAttrsForm()
        {
            InitializeComponent();

            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4214);

            // Both save buttons stay disabled until an editor reports a change.
            this.btnSave.Enabled = false;
            this.btnSaveAndClose.Enabled = false;
        }

        private void attPanel_Changed(object Sender, EventArgs e)
        {
            this._DataChanged = true;
            this.btnSave.Enabled = true;
            this.btnSaveAndClose.Enabled = true;
        }

        public void SaveData()
        {
            // Saves every attribute of the category, not only the ones that were edited.
            for (int i = 0; i < this.actualItem.AllAttributes.Count; i++)
                this.actualItem.AllAttributes[i].Save();

            this._DataChanged = false;
            this.btnSave.Enabled = false;
            this.btnSaveAndClose.Enabled = false;
        }

        public void UpdateGuiData(AuctionCategory category)
        {
            this.actualItem = category;

            AttributeColumn attribute = null;
            IpAttribute IPAttribActual = null;

            // Old editors are removed and the attribute list is reloaded, so calling this again
            // replaces the whole form content.
            this.pContent.Controls.Clear();
            this.actualItem.AllAttributes.Refresh();

            Int32 itemCount = this.actualItem.AllAttributes.Count;

            this.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4214), category.Name);

            // Walks the attributes backwards while docking each panel to the top. In WinForms the
            // control added last is docked topmost, so attribute 0 ends up at the top and the
            // panels read in list order. Type ids 4 and 5 share the combobox editor. Any other id
            // without a case gets no panel.
            for (int i = this.actualItem.AllAttributes.Count - 1; i >= 0; i--)
            {
                attribute = this.actualItem.AllAttributes[i];

                if (this.actualItem != null)
                {
                    IPAttribActual = null;
                    switch (attribute.IDType)
                    {
                        case 1: // normalni vstupni hodnota
                            IPAttribActual = new pAttributeString();
                            break;
                        case 2: // normalni vstupni hodnota
                            IPAttribActual = new pAttributeInt();
                            break;
                        case 4: // combobox
                            IPAttribActual = new pAttributeCombobox();
                            break;
                        case 5: // combobox
                            IPAttribActual = new pAttributeCombobox();
                            break;
                        case 9:
                            IPAttribActual = new pAttributeDateTime();
                            break;
                        case 13:
                            IPAttribActual = new pAttributeDate();
                            break;
                        case 3: // normalni vstupni hodnota
                            IPAttribActual = new pAttributeFloat();
                            break;
                        case 8: // normalni vstupni hodnota
                            IPAttribActual = new pAttributeTextarea();
                            break;
                        case 6:
                            IPAttribActual = new pAttributeCheckListbox();
                            break;
                    }
                    if (IPAttribActual == null)
                        continue;
                    (IPAttribActual as Control).Dock = DockStyle.Top;
                    (IPAttribActual as Control).TabIndex = i;

                    this.pContent.Controls.Add(IPAttribActual as Control);
                    (IPAttribActual as Control).Enabled = (attribute.IDCategory == category.IDAuctionCategory);

                    IPAttribActual.Changed += attPanel_Changed;
                    IPAttribActual.UpdateGui(this.actualItem.AllAttributes[i]);
                    IPAttribActual.UpdateGuiData(this.actualItem);
                }
            }

            // The buttons tab after every editor. For example, five attributes have tab indexes 0
            // to 4, then Save and Close takes 6, Save 7 and Close 8.
            this.btnSaveAndClose.TabIndex = itemCount + 1;
            this.btnSave.TabIndex = itemCount + 2;
            this.btnCancel.TabIndex = itemCount + 3;

            if (pContent.Controls.Count > 0)
            {
                // The last control added is attribute 0, the topmost panel, so focus starts there.
                pContent.Controls[pContent.Controls.Count - 1].Select();
                pContent.Controls[pContent.Controls.Count - 1].Focus();
            }
        }

        /// <summary>
        /// Save has no DialogResult and is the form's AcceptButton, so clicking it or pressing
        /// Enter saves and leaves the form open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void DataUnChanged()
        {
            this.btnSave.Enabled = false;
            this.btnSaveAndClose.Enabled = false;
        }

        /// <summary>
        /// SaveData clears the changed mark before Close, and this button's DialogResult is OK, so
        /// closing raises no question.
        /// </summary>
        private void btnSaveAndClose_Click(object sender, EventArgs e)
        {
            SaveData();
            this.Close();
        }

        private void DefaultLevelAttrsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a Cancel result is checked. The Close button and Escape (the form's
            // CancelButton) give that result.
            if (this.DialogResult == DialogResult.Cancel)
            {
                if (this._DataChanged)
                {
                    System.Windows.Forms.DialogResult result =
                        StandardHTMLDialog.Show(this.Text, InstanceInfo.Infrastructure.LanguageManager.GetString(3183), MessageBoxButtons.YesNo);

                    if (result == DialogResult.No)
                        e.Cancel = true;
                }
            }
        }
    }
}
