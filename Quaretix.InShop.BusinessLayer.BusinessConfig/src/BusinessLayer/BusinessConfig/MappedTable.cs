using System;
using System.Xml;
using Quaretix.InShop.BusinessLayer.BusinessConfig;

/*
 * Pokud se pouzije mapovane property jako SqlTrunk ==>> cte se sem, => kdyz ctu COLL ( coll->sqlqueryConfigs kde je datasource = PArM.COllChildren .... 
 * ==>> hledam MappedTable v seznamu mapping tabulek SqlMappingTables.GetTableByProperty(propertyName).
 * => Kdyz prebiram COLL - vytvarim query a vkladam do ni atribut QUERY, ve kterem poslu nodu z databaze, kterou napojim na SqlMappingTables.GetTableByProperty(propertyName)->cyklus pres vsechny vo
 * => vracim SqlTable
 */
namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// CLASS popisujici propojeni mezi vlastnosti razenou v urcitem DB tabulkou v DynSql 
    /// </summary>
    public class MappedTable
    {
        public MappedTable()
        { }

        /// <summary>
        /// CTOR pro prvotni prehrani ze souboru 
        /// </summary>
        /// <param name="Node">XmlNode konfigurace MappedTable</param>
        public MappedTable( XmlNode Node )
        {
            BusinessLayerConfig.LoadFromNode( this , Node );
        }

        /// <summary>
        /// Prefix AliasProperty v prislusne tabulce
        /// </summary>
        public string Prefix
        {
            get
            {
                return _Prefix;
            }
            // Clears the lowercase copy so LPrefix is rebuilt from the new value.
            set
            {
                _Prefix = value;
                _lPrefix = null;
            }
        }
        private string _Prefix;
        /// <summary>
        /// Nazev ToMany AliasProperty v prislusne tabulce, na kterou se odkazuje pres Prefix
        /// </summary>
        public string Property
        {
            get
            {
                return _Property;
            }
            // Clears the lowercase copy so LProperty follows the new value.
            set
            {
                _Property = value;
                _lProperty = null;
            }
        }
        private string _Property;

        private string _lProperty;
        /// <summary>
        /// Lowercase atribut Property
        /// </summary>
        public string LProperty
        {
            get
            {
                // Built lazily on first read; stays null while Property is null.
                if ( _lProperty == null && _Property != null )
                    _lProperty = Property.ToLower();
                return _lProperty;
            }
        }

        /// <summary>
        /// Lowercase Prefix
        /// </summary>
        public string LPrefix
        {
            get
            {
                // Unlike LProperty there is no null guard, so reading this with Prefix unset
                // throws.
                if ( _lPrefix == null )
                    _lPrefix = _Prefix.ToLower();
                return _lPrefix;
            }
        }
        private string _lPrefix = null;
    }
}
