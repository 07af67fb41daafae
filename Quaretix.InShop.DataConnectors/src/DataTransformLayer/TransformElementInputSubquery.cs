using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    /// <summary>
    /// A subquery read from configuration XML. Type groups subqueries (see
    /// TransformElementInput.getSubqueries), and QueryModes supplies a query for each mode.
    /// </summary>
    public class TransformElementInputSubquery
    {

        public TransformElementInputSubquery()
        {
            // Starts with an empty list so getQuery can loop without a null check. XML
            // deserialization may replace the list.
            this.QueryModes = new List<TransformElementQueryWithMode>();
        }

        private string _type;
        private string _name;
        private string _query;

        private List<TransformElementQueryWithMode> _queryWithMode;

        [XmlAttribute]
        public string Type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// An SQL query command to identify the records from the source data file. 
        /// <para>
        /// The query is executed by the ADO.NET provider. 
        /// Where available, the query is submitted from the Tranform Element Columns property (ColumnHashTable attribute) and the Tranform Element Files property (SourceDataFiles attribute).
        /// Query consist of 2 parts separated by semicolon (;). First is XML document name, second is XPath selection.
        /// </para>
        /// <para>
        /// Query tags defined by a value other than null in the mode will be excluded. 
        /// In this way, you can define the same tag for both full export and part export modes and easily differentiate them according to the currently used mode.
        /// </para>
        /// <para>
        /// Example:
        /// Fri; //Zbo 
        /// Fri; //Cleni 
        /// Fri; //Klienti 
        /// </para>
        /// </summary>
        [XmlElement]
        public string Query
        {
            get { return this._query; }
            set { this._query = value; }
        }

        /// <summary>
        /// Subqueries defined by tags can be distinguished according to the current export/import mode. 
        /// If the attribute Mode is defined, check if its value is the same as the value of the current mode.
        /// </summary>
        [XmlArrayItem("Query")]
        [XmlArray]
        public List<TransformElementQueryWithMode> QueryModes
        {
            get { return this._queryWithMode; }
            set { this._queryWithMode = value; }
        }

        /// <summary>
        /// Returns the first non-empty query that the mode entries yield for this mode, in list
        /// order. It returns String.Empty when none match or the list is empty, never null. The
        /// Query property is not consulted here.
        /// </summary>
        public string getQuery(Mode mode)
        {
            string query;
            
            foreach (TransformElementQueryWithMode queryWithMode in QueryModes)
            {
                query = queryWithMode.getQuery(mode);
                if (!String.IsNullOrEmpty(query))
                	return query;
            }
            return String.Empty;
        }
    }
}
