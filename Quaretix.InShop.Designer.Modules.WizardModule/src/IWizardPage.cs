using System;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.WizardModule {
    /// <summary>
    /// Assistent-C#-IWizardPage
    /// 
    /// Rozhraní pro zapouzdření kterékoliv stránky do managera wizardu.
    /// 
    /// Usage:
    /// <code>
    /// internal class Stránka : UserControl, IWizardPage 
    /// </code>
    /// </summary>
    public interface IWizardPage {
        #region Properties

        /// <summary>
        /// Unikalni klic stranky, stejny jako je nazev tridy
        /// </summary>
        string PageKey { get; }

        /// <summary>
        /// Klic stranky, na kterou se prejde pri kliknuti na tlacitko dalsi
        /// </summary>
        string NextPageKey { get; }

        /// <summary>
        /// Klic stranky, na kterou se prejde pri kliknuti na tlacitko dalsi pokud je nadstaven stav 'Sklad i Prodej'<see cref="Quaretix.InShop.Designer.Modules.WizardModule.Base.SettingsIncomeSaleBaseWizardIc.NegotiateInputType"/>
        /// </summary>
        string MainNextPageKey { get; }

        /// <summary>
        /// Reference na instanci pruvodce
        /// </summary>
        DefaultWizard Wizard { get; set; }

        /// <summary>
        /// Nazev stranky - pouziva se v this.Text
        /// </summary>
        string PageCaption { get; }

        /// <summary>
        /// Nazev stranky - pouziva se v navigatoru
        /// </summary>
        string NavigatorCaption { get; }

        /// <summary>
        /// Zjisti zda je mozne zavrit pruvodce
        /// </summary>
        bool CanClose { get; }

        /// <summary>
        /// Kontextva napoveda
        /// </summary>
        string HelpKeyword { get; }
        #endregion

        #region Public methods

        /// <summary>
        /// Zvaliduje stav controlu, v pripade uspesne validace ulozi hodnoty z controlu. 
        /// </summary>
        /// <returns>Stav validace a pripadna chybova hlaska.</returns>
        ValidationResult ValidAndSave();

        /// <summary>
        /// Zvaliduje stav controlu.
        /// </summary>
        /// <returns>Stav validace a pripadna chybova hlaska.</returns>
        ValidationResult Validate();

        /// <summary>
        /// Provadi se po zobrazeni stranky
        /// </summary>
        void Shown();

        /// <summary>
        /// Implementuje provedeni nejake akce pri zavirani wizardu
        /// </summary>
        /// <param name="sender">Zdroj vyvolani metody automaticky volany managerem wizardu.</param>
        /// <param name="e">Argumenty udalosti automaticky volane managerem wizardu.</param>
        void WizardClosing(Object sender, FormClosingEventArgs e);
        #endregion

    }
}
