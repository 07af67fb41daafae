/*
 * Kinds of wizard page; Program passes All when it builds the wizard.
 */
namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages {
    public enum PageType {
        Welcome,
        Choice,
        Account,
        FileName,
        PreInstallSummary,
        DoAction,
        End,
        All,
    }
}
