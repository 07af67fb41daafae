/*
 * Describes one item of a tree-shaped GUI editor: child Items, XML attribute name and value pairs,
 * a path, display text and value, the values offered, visibility and a setup attribute. Five of
 * the properties are marked with SchemaSetuperItemAttribute, while Items, XmlAtributes and Path
 * are not.
 */
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Data.SqlClient;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes
{
    /// <summary>
    /// GUI edit item
    /// </summary>
    public class SchemaSetuperItem
    {

        private Dictionary<string, string> _xmlAtributes;
        private List<string> _availableValues;
        private List<SchemaSetuperItem> _items;
        private string _displayValue;
        private string _displayText;
        private bool _visible;
        private string _path;
        private string _setupAttribute;
        /// <summary>
        /// The constructor creates the lists and the dictionary, so a new item starts with empty
        /// collections and not null; the setters accept any value, null included.
        /// </summary>
        public SchemaSetuperItem()
        {
            this.AvailableValues = new List<string>();
            this.Items = new List<SchemaSetuperItem>();
            this.XmlAtributes = new Dictionary<string, string>();
        }
        public List<SchemaSetuperItem> Items
        {
            get
            {
                return this._items;
            }
            set
            {
                this._items = value;
            }
        }

        public Dictionary<string, string> XmlAtributes
        {
            get { return _xmlAtributes; }
            set { _xmlAtributes = value; }
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        /// <summary>
        /// The attribute is applied without arguments, so its AttributeName is null and its
        /// CollectionSpliter reads as '|'.
        /// </summary>
        [SchemaSetuperItem]
        public string DisplayText
        {
            get { return _displayText; }
            set { _displayText = value; }
        }

        [SchemaSetuperItem]
        public List<string> AvailableValues
        {
            get { return _availableValues; }
            set { _availableValues = value; }
        }

        /// <summary>
        /// A new item starts with Visible set to false.
        /// </summary>
        [SchemaSetuperItem]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        [SchemaSetuperItem]
        public string DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; }
        }

        [SchemaSetuperItem]
        public string SetupAttribute
        {
            get { return _setupAttribute; }
            set { _setupAttribute = value; }
        }
    }
}
