using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Selected table of a patch query (SubType of its SELECTEDTABLES): its columns overwrite the
    /// same properties of the parent collection's rows. PatchProperty names the property of the
    /// parent's item that holds the patched object ("this" or empty for the item itself),
    /// PatchPropertyType the business object of that property.
    /// </summary>
    public class PatchingSelectedTable : SelectedTable
    {
        private string _PatchProperty;
        private string _PatchPropertyType;

        public PatchingSelectedTable()
        { }

        public PatchingSelectedTable(XmlNode Node)
            : base(Node)
        { }

        public string PatchProperty
        {
            get { return _PatchProperty; }
            set { _PatchProperty = value; }
        }

        public string PatchPropertyType
        {
            get { return _PatchPropertyType; }
            set { _PatchPropertyType = value; }
        }

        /// <summary>
        /// Prefix of this table's result columns: GenerateFields names them alias_column.
        /// </summary>
        public string Prefix
        {
            get { return TableAlias; }
        }
    }
}
