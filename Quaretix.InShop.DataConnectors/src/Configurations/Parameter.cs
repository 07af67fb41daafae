using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// Obecný typ parametru, který obsahuje formátovací řetězec pro třídu StringFormatter
    /// </summary>
    [XmlType("Parameter")]
    [XmlInclude(typeof(LookupSqlTable))]
    public class Parameter
    {
        /// <summary>
        /// Je defaultní hodnota formátovacího řetězce pro třídu StringFormatter.
        /// </summary>
        public const string DefaultFormat = " {0}{1}";

        /// <summary>
        /// Plain name and value pair serialized as XML attributes; LookupSqlTable is registered
        /// through XmlInclude so lists of Parameter can hold it.
        /// </summary>
        private string _name;
        private string _value;
        private string _identifier;
        private string _format;

        public Parameter()
        { }

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        [XmlAttribute]
        public string Identifier
        {
            get { return _identifier; }
            set
            {
                _identifier = value;
            }
        }

        [XmlElement]
        public string Format
        {
            get
            {
                // Null or empty falls back to DefaultFormat, so an empty format string cannot be
                // stored and read back as empty.
                if (string.IsNullOrEmpty(_format))
                    return DefaultFormat;

                return _format;
            }
            set { _format = value; }
        }
    }

    /// <summary>
    /// Slouží k popisu sloupce v databázové tabulce.
    /// </summary>
    public class Column : Parameter
    {
        /// <summary>
        /// Column reuses Parameter only for its Name; the parameterless constructor is needed by
        /// XmlSerializer.
        /// </summary>
        public Column()
        { }

        public Column(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Popis pro čtení informace v definici lookupsql tabulky.
    /// </summary>
    [XmlType("LookupSqlTable")]
    public class LookupSqlTable : Parameter
    {
        private List<Column> _keys;
        private List<Column> _values;

        /// <summary>        
        /// SQL dotaz, ze kterého se načítají hodnoty pro lookup-sql.
        /// </summary>
        [XmlElement]
        public string sql { get; set; }

		/// <summary>
		/// Sloupečky, které jsou viditelne pro uzivatele.
		/// </summary>
        [XmlArray]
        public List<Column> keys
        {
            get { return _keys; }
            set { _keys = value; }
        }

		/// <summary>
		/// Sloupečky k dopočtení ceny
		/// </summary>
        [XmlArray]
        public List<Column> values
        {
            get { return _values; }
            set { _values = value; }
        }

        /// <summary>        
        /// Nastavuje <see cref="LookupSqlTable"/> 
        /// </summary>
        public LookupSqlTable()
        {
            // Lists start empty so a LookupSqlTable built in code or read from XML without keys or
            // values never has null collections.
            this.keys = new List<Column>();
            this.values = new List<Column>();
        }
    }
}
