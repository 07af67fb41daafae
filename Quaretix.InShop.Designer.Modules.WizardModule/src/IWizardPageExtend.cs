using System;

namespace Quaretix.InShop.Designer.Modules.WizardModule {
    /// <summary>
    /// Lets a page choose whether ValidAndSave is called when moving between pages and when the
    /// wizard closes.
    /// </summary>
    public interface IWizardPageExtend : IWizardPage {
        /// <summary>
        /// Ma se pri dalsi nebo predchazejici strance volat metoda ze stranky ValidAndSave()?
        /// </summary>
        Boolean CallSaveOnNextPage { get; }

        /// <summary>
        /// Nema se pri zavirani pruvodce volat metoda ze stranky ValidAndSave()?
        /// </summary>
        Boolean NotCallSaveOnCloseWizard { get; }
    }
}
