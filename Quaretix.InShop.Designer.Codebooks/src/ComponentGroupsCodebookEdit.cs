/*
 * Edits one ComponentGroup through the CodebookEditControl cycle. LoadData fills the name and
 * description from the active language, leaving both empty for a new group. CheckData requires a
 * non-blank name, and StoreData writes both texts into the group's texts for the active language.
 * The window title shows Name rather than the base class's TextID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace skupiny komponent: nazev a popis.
    /// </summary>
    public class ComponentGroupsCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_DESCRIPTION = 491;

        private AVLabeledEdit leName;
        private AVLabeledEdit leDescription;

        public ComponentGroupsCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leDescription = AddTextField("leDescription", 1, 300);
            // At 60 px tall, the multiline description also covers row 2's slot (it runs from y 62
            // to 122), and the control height of 150 leaves room for it.
            leDescription.Multiline = true;
            leDescription.Height = 60;
            this.Size = new Size(330, 150);
        }

        public ComponentGroup ActualComponentGroup
        {
            get { return ActualItem as ComponentGroup; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leDescription.LabelText = GetText(TEXT_DESCRIPTION);
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateComponentGroup();
        }

        protected override void LoadData()
        {
            leName.Text = ReadLanguageText(() => ActualComponentGroup.Name);
            leDescription.Text = ReadLanguageText(() => ActualComponentGroup.LangDescription);
        }

        protected override bool CheckData(bool showMessage)
        {
            // A name of only whitespace counts as empty, and StoreData trims the name the same way
            // before storing it.
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            // Only the active language's texts are written here; names and descriptions in other
            // languages are left as they are.
            LanguageAttrs texts = ActualComponentGroup.AddLanguageAttrs(ActiveLanguage);
            texts.Name = leName.Text.Trim();
            texts.Description = leDescription.Text;
        }

        public override string CurrentWindowText
        {
            get { return ActualComponentGroup != null && ActualComponentGroup.PrimaryKey > 0 ? ActualComponentGroup.Name : string.Empty; }
        }
    }
}
