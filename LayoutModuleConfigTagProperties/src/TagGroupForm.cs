using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    /// <summary>
    /// Okno se skupinou konfiguračních parametrů (jméno skupiny = jméno ZNC souboru bez přípony).
    /// Hodnoty ukládá TagGroupControl při každé změně, okno je jen zobrazí.
    /// </summary>
    public partial class TagGroupForm : Form
    {
        private DesignerInfrastructure _Infrastructure;

        public TagGroupForm()
        {
            InitializeComponent();
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return _Infrastructure; }
            set
            {
                _Infrastructure = value;
                userControl.Infrastructure = value;
                btnClose.Text = value.LanguageManager.GetString(74);
            }
        }

        /// <summary>
        /// Zobrazí všechny tagy skupiny ve stromu vlevo.
        /// </summary>
        public void UpdateGui(string TagGroup, string Caption)
        {
            Text = Caption;
            userControl.TagGroupID = TagGroup;
            userControl.LoadTags();
        }

        /// <summary>
        /// Zobrazí jen vlastnosti zadaného tagu (strom tagů je skrytý).
        /// </summary>
        public void UpdateGui(string TagGroup, string tag, string Caption)
        {
            UpdateGui(TagGroup, Caption);
            userControl.HideTags();
            userControl.SelectTag(tag);
        }
    }
}
