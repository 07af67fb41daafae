/*
 * Describes one transferred item as an XML-serializable record. It holds the inShop ID and
 * external ID that are linked in a mapping table, the table name, and a name, message, state and
 * mode for the transfer. State and mode read Undefine until they are assigned.
 */
using System.Xml.Serialization;

using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Entita přenášející data.
    /// </summary>
    public class TransferRecord
    {
        #region Fields

        private string _inShopID;
        private string _externalID;
        private string _table;

        private string _name;
        private string _message;

        private States _transferState;
        private TransferMode _transferMode;

        #endregion

        #region Constructor

        public TransferRecord()
        {
            TransferState = States.Undefine;
            TransferMode = TransferMode.Undefine;
        }

        /// <summary>
        /// Sets the three mapping fields; Name and Message stay null.
        /// </summary>
        public TransferRecord(string inShopID, string externalID, string table)
            : this()
        {
            InShopID = inShopID;
            ExternalID = externalID;
            Table = table;
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// ID hodnota úlohy v programu inShop;
        /// </summary>
        [XmlAttribute]
        public string InShopID
        {
            get { return _inShopID; }
            set { _inShopID = value; }
        }

        /// <summary>
        /// ID hodnota úlohy mapovací databáze.
        /// </summary>
        [XmlAttribute]
        public string ExternalID
        {
            get { return _externalID; }
            set { _externalID = value; }
        }

        /// <summary>
        /// Tabulka mapovací databáze.
        /// </summary>
        [XmlAttribute]
        public string Table
        {
            get { return _table; }
            set { _table = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// As an XML attribute, the enum value is written by its member name.
        /// </summary>
        [XmlAttribute]
        public States TransferState
        {
            get { return _transferState; }
            set { _transferState = value; }
        }

        [XmlAttribute]
        public TransferMode TransferMode
        {
            get { return _transferMode; }
            set { _transferMode = value; }
        }

        [XmlAttribute]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        #endregion
    }

}
