using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.PohodaConnectorModule.Properties;
using System.ComponentModel;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// Handles <see cref="RadioButton.CheckedChanged"/>
        /// </summary>
        private void rbPreferSale_CheckedChanged(object sender, EventArgs e)
        {
            // The pricing, stock-count and address handlers only enable saving; they do not
            // validate or apply the selection.
            SaveEnable();
        }

        /// <summary>
        /// Handles <see cref="RadioButton.CheckedChanged"/>
        /// </summary>
        private void rbPreferSalePrice_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Handles <see cref="CheckBox.CheckedChanged"/> event
        /// </summary>
        private void chbUseNotNegativeCount_CheckedChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Handles <see cref="ComboBox.SelectedIndexChanged"/> event
        /// </summary>
        private void cmbAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        /// <summary>
        /// Handles <see cref="ComboBox.SelectedIndexChanged"/> event
        /// </summary>
        private void cmbAddressUnregist_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbUseTreeAsDepartment_CheckedChanged(object sender, EventArgs e)
        {
            // Saving is enabled on every change, including unchecking. Setting the storage-tree
            // box by code may raise its own handler as well.
            SaveEnable();
            // The storage-tree option is cleared before it is disabled, so a checked value cannot
            // stay hidden behind a disabled control while departments come from the tree.
            if (chbUseTreeAsDepartment.Checked)
                chbUseStorageTreeAsLevels.Checked = false;
            // Each level control is enabled exactly when the tree is not used as departments, so
            // unchecking the box unlocks them again. The storage-tree box is re-enabled but stays
            // unchecked, because it was cleared while locked.
            this.btnSelectLevel.Enabled = !this.chbUseTreeAsDepartment.Checked;
            this.avleNewLevelParentLevel.Enabled = !this.chbUseTreeAsDepartment.Checked;
            this.btnUnselectLevel.Enabled = !this.chbUseTreeAsDepartment.Checked;
            this.chbUseStorageTreeAsLevels.Enabled = !this.chbUseTreeAsDepartment.Checked;
        }

        #region Implementace Component

        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.Control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer created no components, so the check is
            // needed before disposing it.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
