/*
 * Holds the stored fields of a schema, with the primary key mapped to IDSchema: paths, the
 * selected layout, possible schemata, layout identifiers, inserted CSS and a reference to an
 * original schema. Numbers start at int.MinValue and strings at string.Empty, so a new instance
 * holds no null strings.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;
using System.Data.SqlClient;
using System.IO;

namespace Quaretix.InShop.LayoutModule
{
    public class SchemaAttributes : ISObjectBaseAttributes
    {
        public int IDSchema = int.MinValue;
        public string FilesPath = string.Empty;
        public string Directory = string.Empty;
        public string SelectedLayout = string.Empty;
        public string PossibleSchemata = string.Empty;
        public string LayoutIdentifiers = string.Empty;
        public int IDOriginalSchema = int.MinValue;
        public string InsertedCss = string.Empty;

        public override int GetPrimaryKey()
        {
            return IDSchema;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDSchema = Value;
        }
    }
}
