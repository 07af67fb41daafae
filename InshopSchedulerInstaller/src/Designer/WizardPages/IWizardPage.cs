namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages {
    /// <summary>
    /// Všechny panely téhle stránkovací komponenty musí implementovat tato rozhraní
    /// </summary>
    interface IWizardPage {
        /// <summary>
        /// PageName is the key that other pages return from GetNextPageName, e.g. "DoAction".
        /// </summary>
        string PageName { get; }
        PageType[] PageTypes { get; }
        WizardPageInfrastructure Infrastructure { set; get;}
        Wizard Wizard { get; set; }
        Settings InstallerSettings { get; set; }

        void PageShow();
        void UpdateGUI();
        string GetNextPageName();
    }
}
