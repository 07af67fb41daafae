/*
 * Lets a module declare printing support, list PrinterTemplate choices, give the collection type
 * it prints, and return a settings control per chosen template.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    public interface IPrint
    {
        bool SupportPrinting { get;  }
        List<PrinterTemplate> GetPrintTemplates();
        Type PrintCollectionType { get; }
        UserControl GetPrintSettingsControl(PrinterTemplate selectedTemplate);
    }
}
