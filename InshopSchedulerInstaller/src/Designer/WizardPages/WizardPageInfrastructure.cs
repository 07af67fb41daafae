/*
 * Wraps the LanguageManager given at construction and exposes it read-only, so wizard pages can
 * look up localized strings through it.
 */
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages {
    public class WizardPageInfrastructure {
        private LanguageManager _languageManager;

        public WizardPageInfrastructure(LanguageManager LanguageManager) {
            _languageManager = LanguageManager;
        }

        public LanguageManager LanguageManager {
            get { return _languageManager; }
        }
    }
}
