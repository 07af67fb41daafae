using System;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Modul, ktery umoznuje vlozeni EditControlu naboru dalsi "funkcionality" vstupniho formulare
    /// </summary>
    public interface IIntegratedModule
    {
        /// <summary>
        /// Returns the edit tab to embed in the editor for ItemType in the given context.
        /// </summary>
        IIntegrableEditControl getItemEditorTab(Type ItemType, string context);
    }

}
