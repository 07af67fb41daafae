/*
 * Implementers write their print settings into a Hashtable that the caller supplies.
 */
using System.Collections;


namespace Quaretix.InShop.Designer.Modules
{
    public interface IPrintSettings
    {
        void FillSettingsTable(Hashtable settingsTable);
    }
}
