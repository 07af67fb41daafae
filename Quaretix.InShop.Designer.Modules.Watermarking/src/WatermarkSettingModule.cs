namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    using System;
    using System.Windows.Forms;
    using Quaretix.InShop.Designer.Modules.Menu;

    /// <summary>
    /// Designer module of the catalogue pictures' watermark settings. It has no tree or menu item of
    /// its own: the products codebook opens its window by name ("WatermarkSettingModule",
    /// "ShowWindow").
    /// </summary>
    public class WatermarkSettingModule : IDesignerModule
    {
        public Guid ModuleUniqueID
        {
            get { return new Guid("{72175AA7-5021-451B-ACBD-2B5AF56B77D7}"); }
        }

        public string ModuleName
        {
            get { return "WatermarkSettingModule"; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.SingleMode; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.ModalForm; }
        }

        /// <summary>
        /// The settings live in their own dialog window, so the module has no client control.
        /// </summary>
        public UserControl ClientInstance
        {
            get { return null; }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;
        }

        public void CreateMenuItems(MenuItems menuItems)
        {
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            return true;
        }

        /// <summary>
        /// Shown as a module (ModuleManager.ShowModule): the module's own dialog is opened, and false
        /// tells the manager there is no client control for its window.
        /// </summary>
        public bool Show(ScrollableControl clientArea)
        {
            ShowWindow();
            return false;
        }

        public bool DisposingInstance()
        {
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            MethodInvoker mi = new MethodInvoker();
            return mi.InvokeMethod(methodName, parameters);
        }

        /// <summary>
        /// Opens the settings window modally over the Designer's main window; true when the settings
        /// were saved.
        /// </summary>
        internal static bool ShowWindow()
        {
            Form mainForm = InstanceInfo.Invoker.InvokeModuleMethod("core", "GetMainForm") as Form;
            using (FormWatermarkSettings form = new FormWatermarkSettings())
            {
                return form.ShowDialog(mainForm) == DialogResult.OK;
            }
        }
    }
}
