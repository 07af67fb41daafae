using System;
using System.Xml;
using System.Text;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Table of a read query whose mapped columns are put into {FIELDS}: ObjectType names the
    /// BUSINESSOBJECT, TableAlias is its alias in the query body and the prefix of the result
    /// columns (alias_column, as MappedTable.Prefix reads them).
    /// </summary>
    public class SelectedTable
    {
        private string _ObjectType;
        private string _TableAlias;

        public SelectedTable()
        { }

        public SelectedTable(XmlNode Node)
        {
            BusinessLayerConfig.LoadFromNode(this, Node);
        }

        public string ObjectType
        {
            get { return _ObjectType; }
            set { _ObjectType = value; }
        }

        public string TableAlias
        {
            get { return _TableAlias; }
            set { _TableAlias = value; }
        }

        /// <summary>
        /// "P.intID AS P_intID, P.strName AS P_strName"; without an alias the plain column names.
        /// onlyShortData leaves out the ntext columns.
        /// </summary>
        public string GenerateFields(BusinessObjectConfig obj, bool onlyShortData)
        {
            StringBuilder sb = new StringBuilder();
            foreach (MappedColumn column in obj.MappedColumns)
            {
                if (onlyShortData && column.IsNText) continue;
                if (sb.Length > 0) sb.Append(", ");
                if (string.IsNullOrEmpty(_TableAlias))
                    sb.Append(column.Name);
                else
                    sb.Append(_TableAlias + "." + column.Name + " AS " + _TableAlias + "_" + column.Name);
            }
            return sb.ToString();
        }
    }
}
