/*
 * Event data pairing an image identifier with a file name, plus an interface whose implementers
 * raise that data through an event and expose a parameterless update method.
 */
using System;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    /// <summary>
    /// The changed image identifier of the schema and the file chosen for it.
    /// </summary>
    public class SchemaImageEventArgs : EventArgs
    {
#region konstruktory
        /// <summary>
        /// Leaves both properties at their defaults, so FileName is null.
        /// </summary>
        public SchemaImageEventArgs() : base()
        {

        }

        public SchemaImageEventArgs(Quaretix.InShop.LayoutModule.ImageIdentifier imageIdentifier, string fileName) : base()
        {
            ImageIdentifier = imageIdentifier;
            FileName = fileName;
        }
#endregion konstruktory

        /// <summary>
        /// Set only by the constructors; handlers can read but not change it.
        /// </summary>
        public Quaretix.InShop.LayoutModule.ImageIdentifier ImageIdentifier { get; private set; }

        public string FileName { get; private set; }
    }

    public interface ICssSchemaImageSettingComponent
    {
        void SchemaImageUpdated();

        event EventHandler<SchemaImageEventArgs> OnSchemaImageChanged;
    }
}
