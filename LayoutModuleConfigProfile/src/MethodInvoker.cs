using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// Invoker of different methods, which can be called by controls
    /// </summary>
    public class MethodInvoker : ModuleMethodInvoker
    {
        #region Public methods

        /// <summary>
        /// Refresh - has no effect in this module
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Reloads module after designer language change
        /// </summary>
        /// <param name="language">Current designer language</param>
        public void ActiveLanguageChanged(Language language)
        {
            // With no loaded instance there is nothing to reload, so the language change is
            // ignored.
            if (InstanceInfo.Instance != null)
            {
                if (InstanceInfo.Instance.Changed)
                {
                    // The prompt only appears when there are unsaved changes; a Yes answer saves
                    // before the reload below.
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(ControlLabels.DesignerConfirmText),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(ControlLabels.SaveChanges),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                            DialogResult.Yes)
                        InstanceInfo.Instance.Save();
                }

                // Settings and the main page are reloaded whether or not the user chose to save,
                // so answering No discards the unsaved changes.
                InstanceInfo.Instance.LoadSettings();

                // Loaded after the settings.
                InstanceInfo.Instance.LoadMainPage();
            }
        }
        #endregion
    }
}
