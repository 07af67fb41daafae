/*
 * Accounting unit record that XML serialization reads and writes as the attributes Name, IC, Year
 * and DataFile.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    public class PohodaAccountingUnit
    {
        private string _name;
        private string _ic;
        private int _year;
        private string _dataFile;

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string IC
        {
            get { return _ic; }
            set { _ic = value; }
        }

        [XmlAttribute]
        public int Year
        {
            get { return _year; }
            set { _year = value; }
        }

        [XmlAttribute]
        public string DataFile
        {
            get { return _dataFile; }
            set { _dataFile = value; }
        }

        /// <summary>
        /// Shows Name, or IC when Name is null or empty, then the year: IC "123" with an empty Name
        /// gives "123 - " followed by Year.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", string.IsNullOrEmpty(Name) ? IC : Name, Year);
        }
    }
}
