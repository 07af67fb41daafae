/*
 * In-memory, XML-serializable IRelationDatabase that links inShop IDs to external IDs within named
 * tables. Every operation first finds its table through GetTable, which throws for an unknown
 * name, and then queries or changes that table's Records. Insert trims both IDs and rejects a
 * record whose external ID or inShop ID already exists in the table, so each side stays unique per
 * table. Lookups and deletes return null or do nothing when no record matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Relations
{
    public class XmlRelationDatabase : IRelationDatabase
    {
        #region Fields

        private List<Table> _tables;

        #endregion

        #region Constructor

        public XmlRelationDatabase()
        {
            Tables = new List<Table>();
        }

        #endregion

        [XmlArray]
        public List<Table> Tables
        {
            get { return _tables; }
            set { _tables = value; }
        }

        public Table GetTable(string name)
        {
            // Names are compared with ==, so matching is exact and case-sensitive; if two tables
            // share a name, the first one wins.
            var e = Tables.FirstOrDefault(i => i.Name == name);

            if (e == null)
                throw new UknowRelationTableException(string.Format(ExceptionsMessages.UknowRelationTable, name));

            return e;
        }

        public Record GetRecordByInShopID(string inShopID, string table)
        {
            // Returns null when no record matches. The ID is not trimmed here, so " A1" will not
            // find a record stored by Insert as "A1".
            return this.GetTable(table).Records.FirstOrDefault(i => i.InShopID == inShopID);
        }

        public Record GetRecordByExternalID(string externalID, string table)
        {
            return this.GetTable(table).Records.FirstOrDefault(i => i.ExternalID == externalID);
        }

        public bool Exists(string inShopID, string externalID, string table)
        {
            return this.GetTable(table).Records.Any(i => i.InShopID == inShopID && i.ExternalID == externalID);
        }

        public bool ExistsByExternalID(string externalID, string table)
        {
            return this.GetTable(table).Records.Any(i => i.ExternalID == externalID);
        }

        public bool ExistsByInShopID(string inShopID, string table)
        {
            return this.GetTable(table).Records.Any(i => i.InShopID == inShopID);
        }

        public Record Insert(string inShopID, string externalID, string table)
        {
            // Trimming before the checks makes " A1 " and "A1" the same ID; null stays null.
            inShopID = inShopID == null ? null : inShopID.Trim();
            externalID = externalID == null ? null : externalID.Trim();

            // The external ID is checked first, so when both IDs clash, the external-ID conflict
            // is the one reported.
            if (this.ExistsByExternalID(externalID, table))
                throw new MappingConflictIDException(string.Format(ExceptionsMessages.MappingConflictIDExceptionExternalID, table, externalID));

            if (this.ExistsByInShopID(inShopID, table))
                throw new MappingConflictIDException(string.Format(ExceptionsMessages.MappingConflictIDExceptionInShopID, table, inShopID));

            Record record = new Record(inShopID, externalID);

            this.GetTable(table).Records.Add(record);
            return record;
        }

        public void Delete(string inShopID, string externalID, string table)
        {
            Record record = this.GetRecordByInShopID(inShopID, table);

            if (record != null)
                this.GetTable(table).Records.Remove(record);
        }

        public void DeleteByInShopID(string inShopID, string table)
        {
            Record record = this.GetRecordByInShopID(inShopID, table);

            // A missing record is ignored rather than treated as an error.
            if (record != null)
                this.GetTable(table).Records.Remove(record);
        }

        public void DeleteByExternalID(string externalID, string table)
        {
            Record record = this.GetRecordByExternalID(externalID, table);

            if (record != null)
                this.GetTable(table).Records.Remove(record);
        }

        public IEnumerable<Record> GetRecordsFromTable(string table)
        {
            return this.GetTable(table).Records;
        }

        public void ClearTable(string table)
        {
            // Removes all records but keeps the table, so later lookups on this table still find
            // it.
            this.GetTable(table).Records.Clear();
        }

        public void UpdateLastTransferTime(string inShopID, string externalID, string table, DateTime dateTime)
        {
            
        }

        public object GetDBEngine()
        {
            return null;
        }
    }
}
