/*
 * Groups TransferRecord objects by table name in a dictionary. Each table name maps to a list that
 * is created the first time that name is used. Lookups search a single table's list by InShopID,
 * ExternalID or Name, compare after ToLower, and return the first match or null. TransferRecords
 * is marked XmlIgnore, so XML serialization keeps only the ID attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Reprezentuje kolekci ruznych typu synchronizovanych tabulek
    /// </summary>
    public class Transfer
    {
        /// <summary>
        /// Konstruktor
        /// vytvoří prázdnou kolekci <see cref="TransferRecords"/>.
        /// </summary>
        public Transfer()
        {
            // Starts with an empty dictionary. The public setter can replace it, and the methods
            // below expect it to be non-null.
            TransferRecords = new Dictionary<string, List<TransferRecord>>();
        }

        #region properties

        private Dictionary<string, List<TransferRecord>> _transferRecords;
        private string _id;

        /// <summary>
        /// Unikatní identifikátor transferu
        /// </summary>
        [XmlAttribute]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Vlastní data trasferu.
        /// Kolekce obsahující trasfer data pro ruzne typy tabulek
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, List<TransferRecord>> TransferRecords
        {
            get { return _transferRecords; }
            set { _transferRecords = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Returns false and leaves the existing list alone when the table is already there.
        /// Returns true after adding an empty list.
        /// </summary>
        public bool CreateTransferTable(string table)
        {
            if (TransferRecords.ContainsKey(table)) return false;
            TransferRecords.Add (table, new List<TransferRecord>());
            return true;
        }

        public void CreateTransferRecord(string inShopID, string extrenalID, string name, string table, string message, States transferState, TransferMode transferMode)
        {
            var transferRecord = new TransferRecord(inShopID, extrenalID, table);
            transferRecord.Name = name;
            transferRecord.Message = message;
            transferRecord.TransferState = transferState;
            transferRecord.TransferMode = transferMode;

            // Makes sure the table's list exists; its return value is ignored. Nothing checks for
            // an existing record with the same IDs, so duplicates can be added and lookups return
            // the earliest one.
            CreateTransferTable(table);
            
            TransferRecords[table].Add(transferRecord);
        }

        public TransferRecord GetTransferRecordByInShopID(string inShopID, string table)
        {
            // An empty string is rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(inShopID)) throw new ArgumentNullException("inShopID");
            if (string.IsNullOrEmpty(table)) throw new ArgumentNullException("table");

            // An unknown table gives null rather than an exception, the same result as a table
            // with no match.
            if (!TransferRecords.ContainsKey(table)) return null;
            foreach (var item in TransferRecords[table])
            {
                // The comparison ignores letter case through ToLower. Records in the table must
                // have a non-null InShopID, or the call throws.
                if (item.InShopID.ToLower() == inShopID.ToLower()) return item;
            }
            return null;
        }

        public TransferRecord GetTransferRecordByExternalID(string externalID, string table)
        {
            if (string.IsNullOrEmpty(externalID)) throw new ArgumentNullException("externalID");
            if (string.IsNullOrEmpty(table)) throw new ArgumentNullException("table");

            if (!TransferRecords.ContainsKey(table)) return null;
            foreach (var item in TransferRecords[table])
            {
                // Same search as by InShopID, but on ExternalID. Every record in the table needs a
                // non-null ExternalID.
                if (item.ExternalID.ToLower() == externalID.ToLower()) return item;
            }
            return null;
        }

        public TransferRecord GetTransferRecordByName(string name, string table)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
            if (string.IsNullOrEmpty(table)) throw new ArgumentNullException("table");

            if (!TransferRecords.ContainsKey(table)) return null;
            foreach (var item in TransferRecords[table])
            {
                // Same search on Name. Records created through CreateTransferRecord get whatever
                // name the caller passed, so a null name throws here.
                if (item.Name.ToLower() == name.ToLower()) return item;
            }
            return null;
        }

        #endregion
    }
}
