/*
 * Edits a property group. The name and description go through the active language's attributes.
 * Membership is shown in a list box that mirrors PropertiesInPropertyGroup, one entry per item in
 * the same order. Adding opens the properties codebook for selection and adds each chosen property
 * through the group, counting which ones were really added. Removing deletes the selected entries
 * by index after confirmation. Membership changes act on the group object at once and only call
 * DataChanged, while StoreData writes just the texts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace skupiny parametru: nazev, popis a parametry ve skupine (pridani vyberem z codebooku
    /// parametru, odebrani oznacenych).
    /// </summary>
    public class PropertyGroupsCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_DESCRIPTION = 491;

        private AVLabeledEdit leName;
        private AVLabeledEdit leDescription;
        private Label lblProperties;
        private ListBox lbProperties;
        private Button btnAddProperty;
        private Button btnDeleteProperty;

        public PropertyGroupsCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leDescription = AddTextField("leDescription", 1, 300);

            lbProperties = new ListBox();
            // The list is placed in the third field row, below name and description, using the
            // base class's FIELD_LEFT and ROW_HEIGHT.
            lbProperties.Location = new Point(FIELD_LEFT, 18 + 2 * ROW_HEIGHT);
            lbProperties.Name = "lbProperties";
            lbProperties.SelectionMode = SelectionMode.MultiExtended;
            lbProperties.Size = new Size(300, 150);
            lblProperties = AddLabel(lbProperties, string.Empty);
            btnAddProperty = new Button();
            btnAddProperty.Image = Properties.Resources.btnAddProperty;
            btnAddProperty.ImageAlign = ContentAlignment.MiddleLeft;
            btnAddProperty.Location = new Point(lbProperties.Left, lbProperties.Bottom + 6);
            btnAddProperty.Name = "btnAddProperty";
            btnAddProperty.Size = new Size(145, 23);
            btnAddProperty.Click += new EventHandler(btnAddProperty_Click);
            btnDeleteProperty = new Button();
            btnDeleteProperty.Image = Properties.Resources.btnDeleteProperty;
            btnDeleteProperty.ImageAlign = ContentAlignment.MiddleLeft;
            btnDeleteProperty.Location = new Point(btnAddProperty.Right + 10, btnAddProperty.Top);
            btnDeleteProperty.Name = "btnDeleteProperty";
            btnDeleteProperty.Size = new Size(145, 23);
            btnDeleteProperty.Click += new EventHandler(btnDeleteProperty_Click);
            this.Controls.Add(lbProperties);
            this.Controls.Add(btnAddProperty);
            this.Controls.Add(btnDeleteProperty);
            // The height follows the button row, so the editor ends 10 pixels below the buttons.
            this.Size = new Size(330, btnAddProperty.Bottom + 10);
        }

        public PropertyGroup ActualPropertyGroup
        {
            get { return ActualItem as PropertyGroup; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leDescription.LabelText = GetText(TEXT_DESCRIPTION);
            lblProperties.Text = Infrastructure.LanguageManager.GetString(this, "tsLabelParameters");
            btnAddProperty.Text = Infrastructure.LanguageManager.GetString(this, "btnAddProperty");
            btnDeleteProperty.Text = Infrastructure.LanguageManager.GetString(this, "btnDeleteProperty");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreatePropertyGroup();
        }

        protected override void LoadData()
        {
            leName.Text = ReadLanguageText(() => ActualPropertyGroup.Name);
            leDescription.Text = ReadLanguageText(() => ActualPropertyGroup.Description);
            ShowProperties();
        }

        /// <summary>
        /// The list is rebuilt in collection order, so list index i is item i, which the delete
        /// handler removes by. A property without a Name shows its ISObject.TextID instead.
        /// </summary>
        private void ShowProperties()
        {
            lbProperties.Items.Clear();
            PropertyInPropertyGroupCollection items = ActualPropertyGroup.PropertiesInPropertyGroup;
            for (int i = 0; i < items.Count; i++)
                lbProperties.Items.Add(items[i].Property.Name ?? items[i].Property.ISObject.TextID);
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            // Only the texts are stored here, because the button handlers already changed the
            // group's members directly.
            LanguageAttrs texts = (LanguageAttrs)ActualPropertyGroup.LanguageDependant.AddLanguageAttrs(ActiveLanguage);
            texts.Name = leName.Text.Trim();
            texts.Description = leDescription.Text.Trim();
        }

        public override string CurrentWindowText
        {
            get { return ActualPropertyGroup != null && ActualPropertyGroup.PrimaryKey > 0 ? ActualPropertyGroup.Name : string.Empty; }
        }

        /// <summary>
        /// Prida vybrane parametry do skupiny; parametry, ktere ve skupine uz jsou, se nepridaji znovu.
        /// </summary>
        private void btnAddProperty_Click(object sender, EventArgs e)
        {
            try
            {
                List<BaseBusinessObject> selected = CodebookHelper.ShowCodebookForSelection(true, new PropertiesCodebook(), Infrastructure);
                if (selected.Count == 0)
                    return;

                // A call counts as added only when the collection grows; a property already in the
                // group leaves the count unchanged.
                int added = 0;
                foreach (BaseBusinessObject item in selected)
                {
                    Property property = item as Property;
                    // Selected items that are not Property objects are skipped but still count in
                    // selected.Count.
                    if (property == null)
                        continue;
                    int count = ActualPropertyGroup.PropertiesInPropertyGroup.Count;
                    ActualPropertyGroup.AddPropertyToPropertyGroup(property);
                    if (ActualPropertyGroup.PropertiesInPropertyGroup.Count > count)
                        added++;
                }

                // For example, three selected with one already in the group gives added 2, and the
                // some-not-added message is formatted with 2.
                string message = added == selected.Count
                    ? Infrastructure.LanguageManager.GetString(this, "msgAllPropertiesWereAdded")
                    : string.Format(Infrastructure.LanguageManager.GetString(this, "msgSomePropertiesWereNotAdded"), added);
                StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(this, "captionAddedProperty"), message, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The list and the changed state are updated only when something was added.
                if (added > 0)
                {
                    ShowProperties();
                    DataChanged();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged instead of leaving the click handler.
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Po potvrzeni odebere oznacene parametry ze skupiny (parametry samotne zustanou).
        /// </summary>
        private void btnDeleteProperty_Click(object sender, EventArgs e)
        {
            try
            {
                if (lbProperties.SelectedIndices.Count == 0)
                    return;

                string caption, question;
                // A single selected entry is named in the question; several are given as a count.
                if (lbProperties.SelectedIndices.Count == 1)
                {
                    caption = Infrastructure.LanguageManager.GetString(this, "captionRemoveProperty");
                    question = string.Format(Infrastructure.LanguageManager.GetString(this, "queryRemoveProperty"), lbProperties.SelectedItem);
                }
                else
                {
                    caption = Infrastructure.LanguageManager.GetString(this, "captionRemoveProperties");
                    question = string.Format(Infrastructure.LanguageManager.GetString(this, "queryRemoveProperties"), lbProperties.SelectedIndices.Count);
                }
                // Any answer other than Yes leaves the group unchanged.
                if (StandardHTMLDialog.Show(caption, question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                // SelectedIndices is copied and sorted ascending so the loop below can start at
                // the highest index; for example, selected 1 and 3 remove 3 first and then 1.
                List<int> indices = new List<int>();
                foreach (int index in lbProperties.SelectedIndices)
                    indices.Add(index);
                indices.Sort();
                // From the end, so the remaining indices stay valid.
                for (int i = indices.Count - 1; i >= 0; i--)
                    ActualPropertyGroup.PropertiesInPropertyGroup.Remove(indices[i]);

                // Rebuilding the list lines its indices up with the collection again for the next
                // removal.
                ShowProperties();
                DataChanged();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }
    }
}
