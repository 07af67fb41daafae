using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors.Log.File
{
    /// <summary>
    /// Provides class for log data tables manipulation
    /// </summary>
    public class TransferRecordTable
    {
        #region Fields
        private List<TransferRecord> _transferRecords;
        private string _tableName;
        private int _count;
        private int _unsuccess;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize new instance of <see cref="TransferRecordTable"/> class.
        /// </summary>
        public TransferRecordTable()
        {
            // The list is non-null by default; the two-argument constructor replaces it with the
            // caller's list as given, including null.
            this.TransferRecords = new List<TransferRecord>();
        }

        /// <summary>
        /// Initialize new instance of <see cref="TransferRecordTable"/> class.
        /// </summary>
        public TransferRecordTable(string tableName, List<TransferRecord> transferRecords)
            : this()
        {
            TableName = tableName;
            TransferRecords = transferRecords;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get or set table rows
        /// </summary>
        /// <value>The transfer records.</value>
        public List<TransferRecord> TransferRecords
        {
            get { return _transferRecords; }
            set { _transferRecords = value; }
        }

        /// <summary>
        /// Get or set log table name
        /// </summary>
        /// <value>The name of the table.</value>
        [XmlAttribute]
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// Get or set number of processed records
        /// </summary>
        /// <value>The count.</value>
        [XmlAttribute]
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// get or set count of non transfered rows
        /// </summary>
        /// <value>The unsuccess.</value>
        [XmlAttribute]
        public int Unsuccess
        {
            get { return _unsuccess; }
            set { _unsuccess = value; }
        }
        #endregion
    }
}
