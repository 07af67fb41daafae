using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    /// <summary>
    /// Okno se skupinou konfiguračních parametrů a se skupinou textů (modul textů, TextGroupControl),
    /// každá na své záložce; nad nimi volitelný popis. Parametry ukládá TagGroupControl při každé změně,
    /// texty tlačítko Uložit text v TextGroupControl.
    /// </summary>
    public partial class TagCombineForm : Form
    {
        private DesignerInfrastructure _Infrastructure;

        public TagCombineForm()
        {
            InitializeComponent();
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            set
            {
                _Infrastructure = value;
                tagControl.Infrastructure = value;
                tpTags.Text = value.LanguageManager.GetString(1163);
                tpTexts.Text = value.LanguageManager.GetString(1129);
                btnClose.Text = value.LanguageManager.GetString(74);
            }
        }

        public void UpdateGui(string TagGroup, string Caption, string TextGroup)
        {
            UpdateGui(TagGroup, null, Caption, TextGroup, null);
        }

        public void UpdateGui(string TagGroup, string Tag, string Caption, string TextGroup)
        {
            UpdateGui(TagGroup, Tag, Caption, TextGroup, null);
        }

        /// <summary>
        /// Tag je parametr zobrazený jako jediný (strom tagů se skryje); bez něj se zobrazí všechny tagy skupiny.
        /// TextGroup je ID skupiny textů (i více ID oddělených čárkou).
        /// </summary>
        public void UpdateGui(string TagGroup, string Tag, string Caption, string TextGroup, string Description)
        {
            Text = Caption;
            setDescription(Description);

            tagControl.TagGroupID = TagGroup;
            tagControl.LoadTags();
            if (!String.IsNullOrEmpty(Tag))
            {
                tagControl.HideTags();
                tagControl.SelectTag(Tag);
            }

            addTexts(new TextGroupControl(TextGroup));
        }

        /// <summary>
        /// Jen texty zadané skupiny, bez záložky parametrů.
        /// </summary>
        public void UpdateGui(string Caption, Quaretix.InShop.LayoutModule.TextGroup TextGroup)
        {
            Text = Caption;
            setDescription(null);
            tcMain.TabPages.Remove(tpTags);
            addTexts(new TextGroupControl(TextGroup.TextID, TextGroup));
        }

        private void setDescription(string description)
        {
            lblDescription.Text = description;
            lblDescription.Visible = !String.IsNullOrEmpty(description);
        }

        private void addTexts(TextGroupControl textControl)
        {
            textControl.Dock = DockStyle.Fill;
            tpTexts.Controls.Clear();
            tpTexts.Controls.Add(textControl);
        }
    }
}
