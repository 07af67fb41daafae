/*
 * Edits one logical operator with a localized label, an image combo box listing AND, NAND, OR and
 * NOR, and a delete button. The combo's Format and NeedBitmap handlers supply each item's
 * localized text and its icon. SelectedOperator reads or sets the choice. Selection changes and
 * delete clicks are passed to listeners through OnOperatorChanged and OnDeleteOperator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Properties;

namespace Quaretix.InShop.Designer.SettingControls
{
    public partial class FilterLevelSettingsControl : UserControl
    {
        private DesignerInfrastructure infrastructure;

        public FilterLevelSettingsControl(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();

            // Assigned before the items are added, because the Format handler reads the language
            // manager through this field.
            this.infrastructure = infrastructure;

            lblConstraintName.Text = infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_LEVELSETTING_LOGOP);
            btnDelete.Text = infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_LEVELSETTING_DELETE_LOGOP);

            // The item order AND, NAND, OR, NOR matters: cbOperator_NeedBitmap picks icons by
            // index, so reordering these lines would pair text with the wrong icon.
            cbOperator.Items.Clear();            
            cbOperator.Items.Add(EnumLogicalOperator.AND);
            cbOperator.Items.Add(EnumLogicalOperator.NAND);
            cbOperator.Items.Add(EnumLogicalOperator.OR);
            cbOperator.Items.Add(EnumLogicalOperator.NOR);
        }

        #region Events
        /// <summary>
        /// Both events are raised with the combo box or the delete button as sender, not this
        /// control. Handlers that need the control must get it another way.
        /// </summary>
        public event EventHandler OnOperatorChanged;
        public event EventHandler OnDeleteOperator;
        #endregion

        #region Control events
        private void cbOperator_Format(object sender, ListControlConvertEventArgs e)
        {
            // The default branch handles AND, so any value without its own case also gets the AND
            // text. Each text is the operator name, two spaces, then its description in
            // parentheses.
            switch((EnumLogicalOperator)e.ListItem)
            {
                default:
                    e.Value = infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_AND) + "  (" + infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_LEVELSETTING_LOGOP_AND) + ")";
                    break;
                case EnumLogicalOperator.NAND:
                    e.Value = infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_NAND) + "  (" + infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_LEVELSETTING_LOGOP_NAND) + ")";
                    break;
                case EnumLogicalOperator.OR:
                    e.Value = infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_OR) + "  (" + infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_LEVELSETTING_LOGOP_OR) + ")";
                    break;
                case EnumLogicalOperator.NOR:
                    e.Value = infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_NOR) + "  (" + infrastructure.LanguageManager.GetString(Localization.LocalizationTag.LANG_LEVELSETTING_LOGOP_NOR) + ")";
                    break;
            }
        }

        private void cbOperator_NeedBitmap(object sender, int index, object listItem, ref Image image)
        {
            // Chooses by position, not by listItem: 1 gives NAND, 2 gives OR, 3 gives NOR, and any
            // other index, including 0, gives the AND icon.
            switch (index)
            {
                default:
                    image = Resources.btn_and_16;
                    break;
                case 1:
                    image = Resources.btn_nand_16;
                    break;
                case 2:
                    image = Resources.btn_or_16;
                    break;
                case 3:
                    image = Resources.btn_nor_16;
                    break;
            }
        }
        #endregion
        
        #region Properties
        public EnumLogicalOperator SelectedOperator
        {
            get
            {
                // Unboxes the selected item, so a selection must exist; with nothing selected
                // SelectedItem is null and the cast throws.
                return (EnumLogicalOperator)cbOperator.SelectedItem;
            }
            set
            {
                // Selecting a different operator changes the selected index, which raises
                // SelectedIndexChanged and so also OnOperatorChanged.
                cbOperator.SelectedItem = value;
            }
        }
        #endregion

        private void cbOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(OnOperatorChanged!=null)
                OnOperatorChanged(sender, e);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (OnDeleteOperator != null)
                OnDeleteOperator(sender, e);
        }

    }
}
