/*
 * Hosts the enquiry codebook in a user control and keeps its filter setting between sessions. The
 * constructor and ChangeLanguage follow the same steps: restore ShowActive from the saved
 * "EnquiryFilter" value, build an EnquiryModule from the shared infrastructure, instantiate the
 * codebook with a detail area and the module ID, then attach the module. SaveSettings writes the
 * filter back and saves the grid layout.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Modules.Enquiry;
namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    public partial class ModuleControl : UserControl
    {
        private Quaretix.InShop.Modules.Enquiry.EnquiryModule module = null;
        private EnquiryCodebook codebook = null;

        #region Constructors

        public ModuleControl()
        {
            InitializeComponent();

            codebook = new EnquiryCodebook();

            // Read only when the value exists; otherwise ShowActive keeps its default of false.
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "EnquiryFilter"))
                codebook.ShowActive = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "EnquiryFilter");

            module = new Quaretix.InShop.Modules.Enquiry.EnquiryModule(
                InstanceInfo.Infrastructure.DbEngine,
                InstanceInfo.Infrastructure.LogObject,
                InstanceInfo.Infrastructure.CacheManager,
                InstanceInfo.Infrastructure.BusinessCore);

            this.InstantiateCodebook(true, codebook, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker, new CodebookParameter("ShowDetailClientArea", true), new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID));

            // Attached after instantiation, so Module is still null while InstantiateCodebook
            // runs.
            codebook.Module = module;
        }

        public void SaveSettings()
        {
            // Skipped when the codebook or its grid is missing, since both the filter and the
            // layout come from them.
            if (!(codebook == null || codebook.DataGrid == null))
            {
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "EnquiryFilter", codebook.ShowActive);
                codebook.DataGrid.GridDefinition.SaveDefinition();
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Disposes the detail pane and the old codebook, then rebuilds everything so texts are
        /// fetched again from the language manager; GridSelectionChanged fills the new detail pane.
        /// Any exception is swallowed, leaving whatever state the rebuild had reached.
        /// </summary>
        internal void ChangeLanguage()
        {
            try
            {
                if (codebook != null)
                {
                    if (codebook.enquiryDetail != null)
                        codebook.enquiryDetail.Dispose();

                    codebook.Dispose();
                }
                codebook = new EnquiryCodebook();

                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "EnquiryFilter"))
                    codebook.ShowActive = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "EnquiryFilter");

                module = new Quaretix.InShop.Modules.Enquiry.EnquiryModule(
                    InstanceInfo.Infrastructure.DbEngine,
                    InstanceInfo.Infrastructure.LogObject,
                    InstanceInfo.Infrastructure.CacheManager,
                    InstanceInfo.Infrastructure.BusinessCore);

                this.InstantiateCodebook(true, codebook, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker, new CodebookParameter("ShowDetailClientArea", true), new CodebookParameter("ModuleID", InstanceInfo.ModuleInstance.ModuleUniqueID));

                codebook.Module = module;
                codebook.GridSelectionChanged();
            }
            catch
            { }
        }
        #endregion
    }
}
