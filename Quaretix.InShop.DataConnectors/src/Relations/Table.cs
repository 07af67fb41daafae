using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using static Quaretix.InShop.DatabaseLayer.DBEngine;

namespace Quaretix.InShop.DataConnectors.Relations
{
    /// <summary>
    /// Materská třída odvozená od Record - řádku jednotlivé tabulky
    /// </summary>
    public class Table
    {
        private string _name;
        /// <summary>
        /// Left null until set; nothing here creates the list.
        /// </summary>
        private List<Record> _records;

        /// <summary>
        /// Name of table
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        /// <summary>
        /// List of table's rows
        /// </summary>
        [XmlArray()]
        public List<Record> Records
        {
            get { return _records; }
            set { _records = value; }
        }
    }
}
