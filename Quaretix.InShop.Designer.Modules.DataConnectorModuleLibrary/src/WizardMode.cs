/*
 * Selects what a wizard handles: import, export, both, or conversion.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    public enum WizardMode
    {
        Both,
        Import,
        Export,
        Convert
    }
}
