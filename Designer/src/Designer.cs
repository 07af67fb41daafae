using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Global application state: splash screen, main form, infrastructure and modules
    /// </summary>
    static class Designer
    {
        public static frmSplash Splash;       

        public static frmMain frmMain;

        public static DesignerInfrastructure Infrastructure;

        public static ModuleManager ModuleManager;

        public static RemoteObject Remoteobject;

        /// <summary>
        /// Fixed identity of the core module; it must stay the same across builds so anything keyed
        /// on this GUID keeps finding the core module.
        /// </summary>
        public static Guid ModuleUniqueID = new Guid("D40896FB-AA00-49a7-8EC1-ECAE60CABE7B");

        public static string ModuleName = "core";

        /// <summary>
        /// Shows a status message on the Splash screen
        /// </summary>
        public static void SetSplashStatusMessage(string message)
        {
            // Splash may be null, before it is created or after it closes, so status messages are
            // then silently dropped.
            if (Splash != null)
                Splash.SetStatusMessage(message);
        }

        /// <summary>
        /// Brings the Splash screen to front and fades it out
        /// </summary>
        public static void FadeOutSplash()
        {
            if (Splash != null)
            {
                // Brought forward first so the fade is visible above other windows.
                Splash.BringToFront();
                Splash.FadeOut();
            }
        }
    }
}
