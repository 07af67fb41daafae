/*
 * Holds the settings of one configurable read query: supported-feature flags, exchange conditions,
 * join text and the tables whose fields form its column list. The second constructor passes itself
 * and an XML node to BusinessLayerConfig.LoadFromNode to fill these members. GenerateFields looks
 * up each table's BusinessObjectConfig in the owning configuration and joins the fields each table
 * produces. FindTable and FindTableByObjectType search the table list ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;


namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class SqlReadQueryConfig
    {
        /// <summary>
        /// Brace-delimited token texts kept as constants so other code can use the same strings;
        /// nothing in this class replaces them.
        /// </summary>
        public const string TAG_WHERE = "{WHERE}";
        public const string TAG_ANDWHERE = "{ANDWHERE}";
        public const string TAG_ORDERBY = "{ORDERBY}";
        public const string TAG_FIELDS = "{FIELDS}";
        public const string TAG_CURRENTUSER = "{CURRENTUSERID}";
        public const string TAG_PAGESIZE = "{PAGESIZE}";
        public const string TAG_PAGEINDEX = "{PAGEINDEX}";
        public const string TAG_IDOWNER = "{IDOWNER}";
        public const string TAG_CURRENTLANG = "{CURRENTLANGUAGEID}";
        public const string TAG_DEFAULTLANG = "{DEFAULTLANGUAGEID}";
        public const string TAG_INOPERATOR = "{INVALUES}";
        public const string TAG_INOPERATORLIST = "{INVALUESLIST}";
        public const string TAG_ANDEXCHANGECOND = "{ANDEXCHANGECOND}";
        public const string TAG_WHEREEXCHANGECOND = "{WHEREEXCHANGECOND}";
        public const string TAG_EXCHANGECOND = "{EXCHANGECOND}";
        public const string TAG_LASTCHANGE = "{LASTEXCHANGE}";
        public const string TAG_JOINCHANGETABLE = "{JOINCHANGETABLE}";
        public const string TAG_CHANGETABLE = "{CHANGETABLE}";
        public const string TAG_RNDCOND = "{RNDCOND}";
        public const string TAG_PARAMSEARCH = "{PARAMSEARCH}";
        public const string TAG_FULLTEXTSEARCH = "{FULLTEXTSEARCH}";
        public const string TAG_WHEREJOINS = "{WHEREJOIN}";
        public const string TAG_FULLTEXTJOIN = "{FULLTEXTJOIN}";


        /// <summary>
        /// Rights support starts true, every other flag starts false and the string settings start
        /// null.
        /// </summary>
        private bool _InOperatorSupported = false;
        private bool _IsLanguageDepend = false;
        private bool _ForExchange = false;
        private string _ExchangeChangesCond = null;
        private string _ExchangeAllCond = null;
        private string _JoinToChangeTable = null;
        private string FulltextSearch;
        
        private bool _IsRightsSuported = true;
        private bool _ParamSearchSuported = false;
        private bool _WhereJoinSupported = false;
        private List<SelectedTable> _SelectedTables = new List<SelectedTable>();
        private bool _IsTreeQuery = false;

        /// <summary>
        /// Keeps every member at the defaults above, for settings assigned in code.
        /// </summary>
        public SqlReadQueryConfig(BusinessLayerConfig Config)
        {
            _Config = Config;
        }

        public SqlReadQueryConfig(BusinessLayerConfig Config, XmlNode Node)
        {
            _Config = Config;
            // Members the loader does not set from the node keep the field defaults.
            BusinessLayerConfig.LoadFromNode(this, Node);
        }

        public bool InOperatorSupported
        {
            get { return _InOperatorSupported; }
            set { _InOperatorSupported = value; }
        }

        public string FullTextSearch
        {
            get { return FulltextSearch; }
            set { FulltextSearch = value; }
        }

        public bool IsLanguageDepend
        {
            get { return _IsLanguageDepend; }
            set { _IsLanguageDepend = value; }
        }

        public bool ForExchange
        {
            get { return _ForExchange; }
            set { _ForExchange = value; }
        }

        public string ExchangeChangesCond
        {
            get { return _ExchangeChangesCond; }
            set { _ExchangeChangesCond = value; }
        }

        public string ExchangeAllCond
        {
            get { return _ExchangeAllCond; }
            set { _ExchangeAllCond = value; }
        }

        public string JoinToChangeTable
        {
            get { return _JoinToChangeTable; }
            set { _JoinToChangeTable = value; }
        }

        /// <summary>
        /// GenerateFields reads this configuration's BusinessObjects to resolve each table's object
        /// type.
        /// </summary>
        protected BusinessLayerConfig _Config;
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public bool IsRightSupported
        {
            get { return _IsRightsSuported; }
            set { _IsRightsSuported = value; }
        }

        public bool ParamSearchSupported
        {
            get { return _ParamSearchSuported; }
            set { _ParamSearchSuported = value; }
        }

        public bool WhereJoinSupported
        {
            get { return _WhereJoinSupported; }
            set { _WhereJoinSupported = value; }
        }

        /// <summary>
        /// There is no setter, but the getter returns the live list, so callers can still add or
        /// remove tables.
        /// </summary>
        public List<SelectedTable> SelectedTables
        {
            get { return _SelectedTables; }
        }

        /// <summary>
        /// Appends an empty table and returns it, so the caller fills it after it is already in the
        /// list.
        /// </summary>
        public SelectedTable AddNewSelectedTable()
        {
            SelectedTable st = new SelectedTable();
            _SelectedTables.Add(st);
            return st;
        }
        
        public string GenerateFields()
        {
            return GenerateFields(false);
        }

        /// <summary>
        /// Tables are joined in list order with a comma and newline, e.g. fields "a.X" and "b.Y"
        /// give "a.X,\nb.Y", and an empty list gives "". The BusinessObjects key is the upper-cased
        /// ObjectType, and onlyShortData goes unchanged to every table.
        /// </summary>
        public string GenerateFields(bool onlyShortData)
        {
            BusinessObjectConfig obj;

            StringBuilder retVal = new StringBuilder();
            foreach (SelectedTable table in _SelectedTables)
            {
                if (retVal.Length > 0) retVal.Append(",\n");
                obj = (BusinessObjectConfig)_Config.BusinessObjects[table.ObjectType.ToUpper()];
                retVal.Append(table.GenerateFields(obj, onlyShortData));
            }

            return retVal.ToString();
        }
        public bool IsTreeQuery
        {
            get { return _IsTreeQuery; }
            set { _IsTreeQuery = value; }
        }

        public SelectedTable FindTable(string tableName)
        {
            foreach (SelectedTable table in SelectedTables)
            {
                // Both aliases are lowercased, and the first match or null is returned; a null
                // tableName throws NullReferenceException once a table is checked.
                if (table.TableAlias.ToLower() == tableName.ToLower()) return table;
            }

            return null;
        }

        /// <summary>
        /// Same search as FindTable but on ObjectType, with the first match winning.
        /// </summary>
        public SelectedTable FindTableByObjectType(string typeName)
        {
            foreach (SelectedTable table in SelectedTables)
            {
                if (table.ObjectType.ToLower() == typeName.ToLower())
                {
                    return table;
                }
            }

            return null;
        }

    }
}
