namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    /// <summary>
    /// Calls routed by name through WatermarkSettingModule.InvokeMethod (the products codebook calls
    /// "ShowWindow" from its settings menu).
    /// </summary>
    public class MethodInvoker : Actions.ModuleMethodInvoker
    {
        /// <summary>
        /// Opens the watermark settings window over the main window; the settings are saved on OK.
        /// </summary>
        public bool ShowWindow()
        {
            return WatermarkSettingModule.ShowWindow();
        }
    }
}
