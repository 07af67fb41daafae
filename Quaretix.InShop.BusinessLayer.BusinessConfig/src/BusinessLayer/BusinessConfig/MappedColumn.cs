/*
 * Describes one column of a business object's table: its SQL name, the property it maps to, and
 * flags for keys, identity, tree parent, insert and update. Lowercase forms of Name and Property
 * are computed on first read and then cached. Each setter clears its cache, so the next read
 * recomputes it. BusinessObjectConfig indexes columns by LProperty and picks them out by these
 * flags.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class MappedColumn
    {
        private bool _IsNText;
        /// <summary>
        /// InsertEnabled and Required start true. UpdateEnabled, IsPrimaryKey, IsForeignKey,
        /// IsOptional and IsTreeParent start false.
        /// </summary>
        private bool _InsertEnabled = true;
        private bool _IsTreeParent = false;
        private String _lName = null;
        private String _Name;
        private String _Property = String.Empty;
        private Boolean _IsPrimaryKey = false;
        private String _AssociateTable;
        private Boolean _UpdateEnabled;
        private bool _IsForeignKey = false;
        private bool _IsIdentity;
        private String _AssocPropertyByForeignKey;
        private String _AssocPropertyType;
        private bool _IsOptional = false;
        private bool _Required = true;
        

        public MappedColumn()
        {
        }

        public MappedColumn(XmlNode node)
        {
            BusinessLayerConfig.LoadFromNode(this, node);
        }

        public Boolean IsNText
        {
            get { return _IsNText; }
            set { _IsNText = value;}
        }

        public Boolean InsertEnabled
        {
            get { return _InsertEnabled; }
            set { _InsertEnabled = value; }
        }

        public Boolean IsTreeParent
        {
            get { return _IsTreeParent; }
            set { _IsTreeParent = value; }
        }

        public String LName
        {
            // Name must be set before this is read. With Name "ProductID", the first read stores
            // "productid" and later reads return that stored value.
            get { if (_lName == null) _lName = _Name.ToLower(); return _lName; }
        }

        public String Name
        {
            get { return _Name; }
            // Clearing the cache here keeps LName in step with Name after a rename.
            set { _Name = value ; _lName = null; }
        }

        public String Property
        {
            get { return _Property; }
            set { _Property = value; _lProperty = null; }
        }

        public Boolean IsPrimaryKey
        {
            get { return _IsPrimaryKey; }
            set { _IsPrimaryKey = value;}
        }

        public String AssociateTable
        {
            get { return _AssociateTable; }
            set { _AssociateTable = value;  }
        }

        public Boolean UpdateEnabled
        {
            get { return _UpdateEnabled; }
            set { _UpdateEnabled = value; }
        }

        public Boolean IsForeignKey
        {
            get { return _IsForeignKey; }
            set { _IsForeignKey = value; }
        }

        public Boolean IsIdentity
        {
            get { return _IsIdentity; }
            set { _IsIdentity = value; }
        }

        public String AssocPropertyByForeignKey
        {
            get { return _AssocPropertyByForeignKey; }
            set { _AssocPropertyByForeignKey = value; }
        }

        public string AssocPropertyType
        {
            get { return _AssocPropertyType; }
            set { _AssocPropertyType = value; }
        }

        public bool IsOptional
        {
            get { return _IsOptional; }
            set { _IsOptional = value; }
        }

        public bool Required
        {
            get { return _Required; }
            set { _Required = value; }
        }

        private String _lProperty = null;

        public String LProperty
        {
            // Property defaults to an empty string, so this yields "" when no property was loaded.
            // If Property is set to null, the next read throws.
            get { if (_lProperty == null) _lProperty = _Property.ToLower(); return _lProperty; }
        }
        

    }
}
