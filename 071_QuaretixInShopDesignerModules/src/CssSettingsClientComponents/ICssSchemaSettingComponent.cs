using System;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// Carries no data; the event only signals that the schema image changed.
    /// </summary>
    public class SchemaImageEventArgs : EventArgs
    {
#region konstruktory
        public SchemaImageEventArgs() : base()
        {

        }
#endregion konstruktory
    }

    public interface ICssSchemaImageSettingComponent
    {
        void SchemaImageUpdated();

        event EventHandler<SchemaImageEventArgs> OnSchemaImageChanged;
    }
}
