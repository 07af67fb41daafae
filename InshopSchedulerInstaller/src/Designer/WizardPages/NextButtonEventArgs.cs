/*
 * Event data with two flags, whether wizard page history is used and whether it is cleared, both
 * set by the constructor.
 */
using System;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages {
    public class NextButtonEventArgs : EventArgs {
        public bool UseHistory = true;
        public bool CleanHistory = false;

        public NextButtonEventArgs(bool useHistory, bool cleanHistory) {
            this.UseHistory = useHistory;
            this.CleanHistory = cleanHistory;
        }
    }
}
