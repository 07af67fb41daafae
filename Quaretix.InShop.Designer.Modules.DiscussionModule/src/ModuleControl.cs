/*
 * Shows the product discussion settings in a DiscControl with a Save button above it. The forum is
 * loaded by key through DiscussionCore and passed to the control together with one shared layout
 * module. DataChanged enables Save, while loading, saving or the control's SaveTextEvent disable
 * it again. ChangeLanguage reloads the forum, so unsaved edits are lost.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Discussions;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    /// <summary>
    /// Okno modulu: nastavení diskusí k výrobkům (DiscControl nad fórem PRODUCTDISCUSSION) a tlačítko Uložit,
    /// které se povolí při každé změně (DataChanged).
    /// </summary>
    public partial class ModuleControl : UserControl
    {
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;

        public ModuleControl()
        {
            InitializeComponent();

            // InstanceInfo.Infrastructure must already be set when the control is constructed, or
            // these reads fail.
            layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager,
                InstanceInfo.Infrastructure.BusinessCore);
            btnSave.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1505);
            discControl.SaveTextEvent += new DiscControl.SaveTextEventHandler(discControl_SaveTextEvent);
            discControl.UpdateGui();
            LoadForum();
        }

        /// <summary>
        /// Načte fórum a jeho konfiguraci znovu (neuložené změny se zahodí).
        /// </summary>
        private void LoadForum()
        {
            discControl.Forum = new DiscussionCore(InstanceInfo.Infrastructure.BusinessCore).GetForum("PRODUCTDISCUSSION");
            discControl.UpdateGuiData(layoutModule);
            // Freshly loaded data counts as unchanged, so Save starts disabled.
            btnSave.Enabled = false;
        }

        public void DataChanged()
        {
            btnSave.Enabled = true;
        }

        public void ChangeLanguage()
        {
            LoadForum();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            discControl.Save();
            // Save is disabled only after discControl.Save returns without an exception.
            btnSave.Enabled = false;
        }

        private void discControl_SaveTextEvent(object sender)
        {
            btnSave.Enabled = false;
        }
    }
}
