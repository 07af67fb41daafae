using System;

namespace Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages
{
    /// <summary>
    /// Stranka pruvodce zalohovanim a obnovou: pruvodce ji preda infrastrukturu a sebe, pri
    /// zobrazeni ji zavola PageShow, po zmene jazyka UpdateGUI a pri Dalsi/Zpet se zepta na
    /// index nasledujici stranky.
    /// </summary>
    public interface IWizardPage
    {
        DesignerInfrastructure Infrastructure { get; set; }

        Wizard Wizard { get; set; }

        void PageShow(bool firstShow);

        void UpdateGUI();

        int GetNextPageIndex(bool nextBottonPressed);
    }
}
