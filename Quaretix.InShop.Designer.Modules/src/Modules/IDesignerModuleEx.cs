/*
 * Extends the designer module contract: modules also supply ToolStripButton lists and keyword
 * strings, and raise an event when those buttons change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    public interface IDesignerModuleEx : IDesignerModule
    {
        List<ToolStripButton> CreateUnDockedButtons();
        string[] GetKeywords();

        event EventHandler<DesignerModuleEventArgs> UnDockedButtonsChanged;
    }
}
