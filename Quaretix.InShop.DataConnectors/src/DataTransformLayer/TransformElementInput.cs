using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public class TransformElementInput
    {
        private string _columnHashTable;
        private string _column;
        private string _query;

        private List<TransformElementQueryWithMode> _queryWithMode;

        private RouteElement _route;

        private List<TransformElementInputSubquery> _subqueries;

        public TransformElementInput()
        {
            this.Subqueries = new List<TransformElementInputSubquery>();
            this.QueryModes = new List<TransformElementQueryWithMode>();
        }

        [XmlElement]
        public string ColumnHashTable
        {
            get { return this._columnHashTable; }
            set { this._columnHashTable = value; }
        }

        [XmlElement]
        public string Column
        {
            get { return this._column; }
            set { this._column = value; }
        }

        /// <summary>
        /// An SQL query command to identify the records from the source data file. 
        /// <para>
        /// The query is executed by the ADO.NET provider. 
        /// Where available, the query is submitted from the Tranform Element Columns property (ColumnHashTable attribute) and the Tranform Element Files property (SourceDataFiles attribute).
        /// </para>
        /// <para>
        /// Query tags defined by a value other than null in the mode will be excluded. 
        /// In this way, you can define the same tag for both full export and part export modes and easily differentiate them according to the currently used mode.
        /// </para>
        /// </summary>
        [XmlElement]
        public string Query
        {
            get { return this._query; }
            set { this._query = value; }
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
        [XmlArrayItem(ElementName = "Query")]
        [XmlArray]
        public List<TransformElementQueryWithMode> QueryModes
        {
            get { return this._queryWithMode; }
            set { this._queryWithMode = value; }
        }

      [XmlElement]
        public RouteElement Route
        {
            get { return this._route; }
            set { this._route = value; }
        }

        /// <summary>
        /// Allows to specify the filter conditions of select records using an SQL query.
        /// </summary>
        [XmlArray]
        [XmlArrayItem(ElementName = "Subquery")]
        public List<TransformElementInputSubquery> Subqueries
        {
            get { return this._subqueries; }
            set { this._subqueries = value; }
        }

        [XmlIgnore]
        public List<TransformElementInputSubquery> ItemSubqueries
        {
            get { return getSubqueries("item"); }
        }

        [XmlIgnore]
        public Boolean HasItemSubqueries {
            get
            {
                return this.Subqueries != null && this.ItemSubqueries.Count > 0;
            }        
        }

        private List<TransformElementInputSubquery> getSubqueries(String type)
        {
            List<TransformElementInputSubquery> rtn = new List<TransformElementInputSubquery>();
            if(Subqueries == null) 
                return rtn;

            foreach(TransformElementInputSubquery item in Subqueries) 
            {
                if (item.Type.ToLower() == type.ToLower())
                    rtn.Add(item);
            }

            return rtn;
        }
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
