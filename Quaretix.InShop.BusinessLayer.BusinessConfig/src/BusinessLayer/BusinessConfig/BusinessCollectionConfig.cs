/*
 * Holds the configuration of a business collection: the name of its element type, the element's
 * object configuration resolved lazily from the parent BusinessLayerConfig, and a list of named
 * SQL queries, each with its own mapped tables. The XML constructor stores the parent config first
 * and then fills the properties through BusinessLayerConfig.LoadFromNode. GetSqlQuery finds a
 * query by name ignoring case, and GetQuery turns such an entry into the parent's
 * SqlReadQueryConfig with the same Identity.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Collections.Generic;
using System.Data.SqlClient;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Summary description for BusinessCollection
    /// </summary>
    public class BusinessCollectionConfig : ObjectBaseConfig
    {
        public BusinessCollectionConfig( BusinessLayerConfig Config )
        {
            _Config = Config;
        }

        /// <summary>
        /// Chaining to this(Config) sets _Config before LoadFromNode runs, so the loaded values
        /// already have their parent config.
        /// </summary>
        internal BusinessCollectionConfig( BusinessLayerConfig Config, XmlNode node ) : this( Config )
        {
            BusinessLayerConfig.LoadFromNode( this, node );
        }

        private string _SubItem;
        /// <summary>
        /// typ elementu v dane kolekci
        /// </summary>
        public string SubItem
        {
            get
            {
                return _SubItem;
            }
            set
            {
                _SubItem = value;
            }
        }
        /// <summary>
        /// Vraci konfiguraci naplneni objektu kolekce (specifikuje SubItem)
        /// </summary>
        public BusinessObjectConfig SubItemConfig
        {
            get
            {
                return getSubitemConfig();
            }
        }

        private List<CollectionSqlQuery> _SqlQueries = new List<CollectionSqlQuery>();

        public List<CollectionSqlQuery> SqlQueries
        {
            get
            {
                return _SqlQueries;
            }
        }

        /// <summary>
        /// The new query is empty; GetSqlQuery can match it only after the caller sets Identity.
        /// </summary>
        public CollectionSqlQuery AddNewSqlQuery()
        {
            CollectionSqlQuery q = new CollectionSqlQuery();
            SqlQueries.Add( q );
            return q;
        }

        /// <summary>
        /// A linear scan that compares lowercased strings, so the first match wins when names
        /// repeat, and null comes back when nothing matches; name and each Identity must be
        /// non-null because ToLower is called on them.
        /// </summary>
        public CollectionSqlQuery GetSqlQuery( string name ){
            foreach (CollectionSqlQuery q in SqlQueries)
                if(q.Identity.ToLower().CompareTo(name.ToLower())==0)
                    return q;
            return null;
        }

        public SqlReadQueryConfig GetQuery( CollectionSqlQuery CollQuery )
        {
            // The Identity is used as the key exactly as stored, not lowercased, and the entry is
            // cast to SqlReadQueryConfig.
            return (SqlReadQueryConfig)_Config.SqlQueryConfigs[CollQuery.Identity];
        }

        BusinessObjectConfig _subitemConfig;
        /// <summary>
        /// Only a non-null result is cached, so a failed lookup is retried on the next call; a
        /// later change to SubItem does not refresh a cached value.
        /// </summary>
        private BusinessObjectConfig getSubitemConfig()
        {
            if( _subitemConfig != null )
                return _subitemConfig;

            // The class name is the part after the last dot, uppercased: "Shop.Items.Product"
            // gives "PRODUCT"; with no dot, LastIndexOf gives -1, the start is 0 and the whole
            // name is used.
            string tmp = SubItem.Substring( SubItem.LastIndexOf( "." ) + 1 ).ToUpper(); // za tecku je nazev tridy
            BusinessObjectConfig bsc = ( BusinessObjectConfig )_Config.BusinessObjects[tmp];
            _subitemConfig = bsc;
            return bsc;
        }
    }

    /// <summary>
    /// One named query of a collection, with the tables mapped for it; the XML constructor fills it
    /// through LoadFromNode.
    /// </summary>
    public class CollectionSqlQuery
    {
        public string Identity
        {
            get
            {
                return _Identity;
            }
            set
            {
                _Identity = value;
            }
        }
        private string _Identity;

        public MappedTableList MappedTables
        {
            get
            {
                return _MappedTables;
            }
        }
        private MappedTableList _MappedTables = new MappedTableList();

        public CollectionSqlQuery( XmlNode Node )
        {
            BusinessLayerConfig.LoadFromNode( this, Node );
        }

        public CollectionSqlQuery()
        {
        }

        /// <summary>
        /// The new mapping is appended empty and returned for the caller to fill.
        /// </summary>
        public MappedTable AddNewMappedTable()
        {
            MappedTable m = new MappedTable();
            MappedTables.Add( m );
            return m;
        }
    }
}
