/*
 * Stores and looks up pairs of InShop ID and external ID for one connector in the
 * DataConnectorRelationDatabase table, keyed by relation table name and connector name. Every
 * statement gets its parameters from GetSqlParameters, which binds the connector name, so
 * instances for different connectors share the table without seeing each other's rows.
 * Single-record lookups by InShop ID, by external ID or by the exact pair first consult a bounded
 * in-memory RecordsCache. The insert, delete and update methods drop matching cache entries before
 * writing, so later lookups do not return the old row. Before inserting a new pair, Insert deletes
 * any existing row for either of its IDs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DatabaseLayer;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Reprezentuje databázi relací pro jeden datový konektor
    /// </summary>
    public class DataConnectorRelationDatabase : IExtendRelationDatabase, IRelationDatabase
    {
        #region constants
        public const string MoneyConnectorID = "MoneyConnector";
        public const string MoneyS5ConnectorID = "MoneyS5Connector";
        public const string PohodaConnectorID = "PohodaConnector";
        #endregion


        #region private fields
        private DBEngine dbEngine;
        private string connectorName;
        /// <summary>
        /// Used by the single-record lookups and the delete and update methods. It holds at most
        /// 100 entries across all tables and belongs to this instance alone, so rows written
        /// through another instance are not reflected in it.
        /// </summary>
        private RecordsCache LastUsedRecords;
        #endregion

        #region constructor
        /// <summary>
        /// The conditional ALTER adds the nullable Updated column when the table lacks it, so the
        /// SELECT and UPDATE statements that use Updated can run; the check runs on every
        /// construction.
        /// </summary>
        public DataConnectorRelationDatabase(DBEngine dbEngine, string connectorName)
        {
            this.dbEngine = dbEngine;
            this.connectorName = connectorName;
            this.LastUsedRecords = new RecordsCache();

            // Korekce tabulky
            dbEngine.ExecuteReader(CommandType.Text, "if not exists (SELECT * FROM sys.columns WHERE object_id = OBJECT_ID(N'[dbo].[DataConnectorRelationDatabase]') AND name = N'Updated') ALTER TABLE dbo.DataConnectorRelationDatabase ADD Updated datetime NULL");
        }
        #endregion

        #region public methods

        #region debugging info
        /// <summary>
        /// Counts every cache probe, including the probes made by the delete methods and by
        /// UpdateLastTransferTime, not only lookups.
        /// </summary>
        public int SearchedCount
        {
            get{return this.LastUsedRecords.SearchedCount;}
        }
        public int HitCacheCount
        {
            get { return this.LastUsedRecords.HitCount; }
        }
        /// <summary>
        /// Example: 30 hits out of 120 probes gives 0.25; with no probes it returns 0 instead of
        /// dividing by zero.
        /// </summary>
        public double HitCacheRatio
        {
            get
            {
                if (SearchedCount > 0)
                    return (double)HitCacheCount / (double)SearchedCount;
                else return 0;

            }
        }
        #endregion
        #region get methods

        /// <summary>
        /// Returns the cached record if there is one; otherwise it queries by InShop ID and caches
        /// each row read. If several rows match, the last one is returned, but the cache keeps the
        /// first because RecordsCache.Add skips a key already present. No matching row gives null.
        /// </summary>
        public Record GetRecordByInShopID(string inShopID, string table)
        {
            Record record = null;
            SqlDataReader reader = null;

            record = LastUsedRecords.getByInshopId(inShopID, table);
            if (record != null) return record;

            try
            {
                reader = dbEngine.ExecuteReader(CommandType.Text,
                    "SELECT InShopID,ExternalID,Updated FROM DataConnectorRelationDatabase WHERE RelationTable = @RelationTable AND InShopID = @InShopID AND ConnectorName = @ConnectorName",
                    GetSqlParameters(inShopID, null, table));
                while (reader.Read())
                {
                    // GetString throws on a NULL ID column; unlike GetRecordByExternalID, that
                    // exception propagates once the finally block has disposed the reader.
                    record = new Record(reader.GetString(0), reader.GetString(1));
                    if (!reader.IsDBNull(2))
                        record.Updated = reader.GetDateTime(2);
                    LastUsedRecords.Add(record, table);
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }

            return record;
        }

        /// <summary>
        /// Same flow as GetRecordByInShopID but matches ExternalID; the NOLOCK hint lets the read
        /// proceed without waiting on row locks held by other transactions.
        /// </summary>
        public Record GetRecordByExternalID(string externalID, string table)
        {
            Record record = LastUsedRecords.getByExternalId(externalID, table);
            if (record != null) return record;

            // Není v cache used records :-(
            SqlDataReader reader = null;
            try
            {
                reader = dbEngine.ExecuteReader(CommandType.Text,
                    "SELECT InShopID,ExternalID,Updated FROM DataConnectorRelationDatabase with (nolock) WHERE RelationTable = @RelationTable AND ExternalID = @ExternalID AND ConnectorName = @ConnectorName",
                    GetSqlParameters(null, externalID, table));
                while (reader.Read())
                {
                    // A row that fails to convert, for example because a NULL ID column makes
                    // GetString throw, is skipped. record then keeps the last value assigned to
                    // it, which is an earlier row or null.
                    try
                    {
                        record = new Record(reader.GetString(0), reader.GetString(1));
                        if (!reader.IsDBNull(2))
                            record.Updated = reader.GetDateTime(2);
                        LastUsedRecords.Add(record, table);
                    }
                    catch (Exception)
                    { }
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }

            return record;
        }

        #endregion

        #region lookup methods
        /// <summary>
        /// Matches the exact pair through GetRecord; a row with the same InShop ID but another
        /// external ID counts as absent.
        /// </summary>
        public bool Exists(string inShopID, string externalID, string table)
        {
            Record record = GetRecord(inShopID, externalID, table);
            return record != null;
        }

        public bool ExistsByExternalID(string externalID, string table)
        {
            Record record = GetRecordByExternalID(externalID, table);
            return record != null;
        }

        public bool ExistsByInShopID(string inShopID, string table)
        {
            Record record = GetRecordByInShopID(inShopID, table);
            return record != null ;
        }
        #endregion

        #region insert and delete methods

        /// <summary>
        /// Returns the stored record when the exact pair already exists. Otherwise it removes every
        /// row and cache entry holding either ID in this table, then inserts the pair with Updated
        /// left NULL. Example: with rows (A,X) and (B,Y), Insert(A,Y) deletes both rows and stores
        /// only (A,Y).
        /// </summary>
        public Record Insert(string inShopID, string externalID, string table)
        {
            Record record = GetRecord(inShopID, externalID, table);
            if (record == null)
            {
                record = new Record(inShopID, externalID);
                DeleteByInShopID(inShopID, table);
                DeleteByExternalID(externalID, table);

                dbEngine.ExecuteNonQuery(CommandType.Text,
                    "INSERT INTO DataConnectorRelationDatabase(RelationTable,ExternalID,InShopID,ConnectorName) VALUES (@RelationTable,@ExternalID,@InShopID,@ConnectorName)",
                    GetSqlParameters(inShopID, externalID, table));
                //Cache
                LastUsedRecords.Add(record, table);
            }
            return record;
        }

        /// <summary>
        /// The cache entry is dropped only when the cached record for inShopID carries this
        /// externalID; the DELETE itself requires both IDs to match.
        /// </summary>
        public void Delete(string inShopID, string externalID, string table)
        {
            LastUsedRecords.Remove(inShopID, externalID, table);

            dbEngine.ExecuteNonQuery(CommandType.Text,
                "DELETE FROM DataConnectorRelationDatabase WHERE RelationTable = @RelationTable AND ExternalID = @ExternalID AND InShopID = @InShopID AND ConnectorName = @ConnectorName",
                GetSqlParameters(inShopID, externalID, table));
        }

        /// <summary>
        /// Removes every row for this InShop ID, whatever its external ID; the cached entry found
        /// by InShop ID loses its external-ID key as well.
        /// </summary>
        public void DeleteByInShopID(string inShopID, string table)
        {
            LastUsedRecords.RemoveByInShopID(inShopID, table);

            dbEngine.ExecuteNonQuery(CommandType.Text,
                "DELETE FROM DataConnectorRelationDatabase WHERE RelationTable = @RelationTable AND InShopID = @InShopID AND ConnectorName = @ConnectorName",
                GetSqlParameters(inShopID, null, table));
        }

        public void DeleteByExternalID(string externalID, string table)
        {
            LastUsedRecords.RemoveByExternalID(externalID, table);

            dbEngine.ExecuteNonQuery(CommandType.Text,
                "DELETE FROM DataConnectorRelationDatabase WHERE RelationTable = @RelationTable AND ExternalID = @ExternalID AND ConnectorName = @ConnectorName",
                GetSqlParameters(null, externalID, table));
        }

        /// <summary>
        /// Reads straight from the database and neither uses nor fills the cache; the list is empty
        /// when this connector has no rows for the table.
        /// </summary>
        public IEnumerable<Record> GetRecordsFromTable(string table)
        {
            List<Record> ret = new List<Record>();
            SqlDataReader reader = null;
            try
            {
                reader = dbEngine.ExecuteReader(CommandType.Text, "SELECT InShopID,ExternalID,Updated FROM DataConnectorRelationDatabase WHERE RelationTable = @RelationTable AND ConnectorName = @ConnectorName",
                    GetSqlParameters(null, null, table));
                while (reader.Read())
                {
                    Record rec = new Record(reader.GetString(0), reader.GetString(1));
                    if (!reader.IsDBNull(2))
                        rec.Updated = reader.GetDateTime(2);

                    ret.Add(rec);
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// Clears the whole cache, including entries for other tables; this costs only extra
        /// database reads afterwards.
        /// </summary>
        public void ClearTable(string table)
        {
            LastUsedRecords.Clear();
            dbEngine.ExecuteNonQuery(CommandType.Text, "DELETE FROM DataConnectorRelationDatabase WHERE RelationTable = @RelationTable AND ConnectorName = @ConnectorName",
                GetSqlParameters(null, null, table));
        }
        #endregion

        #region edit methods

        /// <summary>
        /// Only the row matching both IDs is touched; the cached copy is dropped so the next
        /// lookup reads the new Updated value.
        /// </summary>
        public void UpdateLastTransferTime(string inShopID, string externalID, string table, DateTime dateTime)
        {
            LastUsedRecords.Remove(inShopID, externalID, table);
            // GetSqlParameters returns an array, so it is copied into a list to append @DateTime
            // as a fifth parameter.
            List<SqlParameter> lsp = new List<SqlParameter>(GetSqlParameters(inShopID, externalID, table));
            lsp.Add(new SqlParameter("@DateTime", dateTime));

            dbEngine.ExecuteNonQuery(CommandType.Text, "UPDATE [DataConnectorRelationDatabase] SET [Updated] = @DateTime WHERE RelationTable = @RelationTable AND InShopID = @InShopID AND ExternalID = @ExternalID AND ConnectorName = @ConnectorName", lsp.ToArray());
        }

        #endregion
        #endregion

        #region private methods

        /// <summary>
        /// Unlike the other lookups, a row found here is returned without being added to the cache.
        /// With several matching rows the last one read is returned; no match gives null.
        /// </summary>
        public Record GetRecord(string inShopID, string externalID, string table)
        {
            Record record = LastUsedRecords.get(inShopID, externalID, table);
            if (record != null) return record;
            
            SqlDataReader reader = null;
            try
            {
                reader = dbEngine.ExecuteReader(CommandType.Text,
                    "SELECT InShopID,ExternalID,Updated FROM DataConnectorRelationDatabase WHERE RelationTable = @RelationTable AND InShopID = @InShopID AND ExternalID = @ExternalID AND ConnectorName = @ConnectorName",
                    GetSqlParameters(inShopID, externalID, table));
                while (reader.Read())
                {
                    record = new Record(reader.GetString(0), reader.GetString(1));
                    if (!reader.IsDBNull(2))
                        record.Updated = reader.GetDateTime(2);
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }

            return record;
        }

        /// <summary>
        /// Always builds the same four parameters; callers pass null for an ID that their statement
        /// does not reference.
        /// </summary>
        private SqlParameter[] GetSqlParameters(string inShopID, string externalID, string table)
        {
            return new List<SqlParameter>() { new SqlParameter("@ConnectorName", connectorName),
                                              new SqlParameter("@InShopID", inShopID),
                                              new SqlParameter("@ExternalID", externalID),
                                              new SqlParameter("@RelationTable", table) }.ToArray();
        }
        #endregion

        #region IRelationDatabase Members


        public object GetDBEngine()
        {
            return dbEngine;
        }

        #endregion

        #region IExtendRelationDatabase Members


        /// <summary>
        /// True only when a record exists for the external ID and its Updated value is set, for
        /// example by UpdateLastTransferTime; the lookup goes through the cache like
        /// GetRecordByExternalID.
        /// </summary>
        public bool UpdatedByExternalID(string externalID, string table)
        {
            Record record = GetRecordByExternalID(externalID,table);
            if (record != null)
                if (record.Updated != null)
                    return true;

            return false;
        }

        public bool UpdatedByInShopID(string inShopID, string table)
        {
            Record record = GetRecordByInShopID(inShopID, table);
            if (record != null)
                if (record.Updated != null)
                    return true;

            return false;
        }

        #endregion

        #region "Table support"
        /// <summary>
        /// A cache entry that remembers its table name, so eviction and removal can rebuild the
        /// keys it was stored under.
        /// </summary>
        private class TableRecord : Record
        {
            public string table;
            public TableRecord(Record record, string table) : base(record.InShopID, record.ExternalID, record.Updated) {
                this.table = table;
            }
        }

        /// <summary>
        /// The list keeps insertion order, with the oldest entry at index 0 for eviction. The two
        /// dictionaries index the same entries by table plus "$$" plus InShop ID or external ID;
        /// for example, table Product and ID 42 give the key Product$$42. The dictionaries are
        /// created on the first Add, which is why the lookups check them for null.
        /// </summary>
        private class RecordsCache : List<TableRecord>
        {
            Dictionary<string, TableRecord> _tableByInshopID;
            Dictionary<string, TableRecord> _tableByExternalID;
            /// <summary>
            /// Capacity shared by all tables together; Add evicts the oldest entry once it is
            /// reached.
            /// </summary>
            int maxCount = 100;
            int _hitCount = 0;
            int _searchedCount = 0;

            public int SearchedCount { get { return _searchedCount; } }
            public int HitCount { get { return _hitCount; } }

            /// <summary>
            /// Every call counts as a search, and it counts as a hit only when the key is present.
            /// </summary>
            public TableRecord getByInshopId(string InShopID, string table)
            {
                _searchedCount++;
                if (_tableByInshopID != null)
                {
                    if (_tableByInshopID.ContainsKey(table + "$$" + InShopID))
                    {
                        _hitCount++;
                        return _tableByInshopID[table + "$$" + InShopID];
                    }
                }
                return null;
            }

            public TableRecord getByExternalId(string ExternalID, string table)
            {
                _searchedCount++;
                if (_tableByExternalID != null)
                {
                    if (_tableByExternalID.ContainsKey(table + "$$" + ExternalID))
                    {
                        _hitCount++;
                        return _tableByExternalID[table + "$$" + ExternalID];
                    }
                }
                return null;
            }

            /// <summary>
            /// Hides List.Add for TableRecord so that items go through the indexed Add and also
            /// enter both dictionaries.
            /// </summary>
            new private void Add(TableRecord item)
            {
                Add((Record)item, item.table);
            }

            /// <summary>
            /// Clears both dictionaries together with the list, so no key points at a removed
            /// entry; the hit and search counters are kept.
            /// </summary>
            new public void Clear()
            {
                if (_tableByExternalID != null) _tableByExternalID.Clear();
                if (_tableByInshopID != null) _tableByInshopID.Clear();
                base.Clear();
            }

            /// <summary>
            /// If an entry with the same table and InShop ID already exists, the call returns
            /// without change and the older entry stays. Eviction example: with 100 entries, the
            /// entry at index 0 is saved, the new one is appended to make 101, then the saved
            /// entry's keys and index 0 are removed, leaving 100. The early return skips eviction.
            /// </summary>
            public void Add(Record record, string table)
            {
                TableRecord deleted = null;
                if (this.Count >= maxCount)
                    deleted = this[0];
                TableRecord newRecord = new TableRecord(record, table);

                if (_tableByInshopID == null)
                    _tableByInshopID = new Dictionary<string,TableRecord>();
                
                if (_tableByExternalID == null)
                    _tableByExternalID = new Dictionary<string,TableRecord>();
                
                if (_tableByInshopID.ContainsKey(table + "$$" + record.InShopID))
                {
                    return;
                }

                base.Add(newRecord);
                // If another entry already holds the external-ID key, the first Add throws before
                // the InShop-ID key is added. The new entry then sits only in the list, where
                // neither lookup finds it, until it is evicted.
                try
                {
                    _tableByExternalID.Add(table + "$$" + record.ExternalID, newRecord);
                    _tableByInshopID.Add(table + "$$" + record.InShopID, newRecord);
                }
                catch(Exception)
                {
                    // ma asi byt dummy, provede se tak, aby zalezelo pouze na indexu
                }

                if (deleted != null)
                {
                    _tableByExternalID.Remove(deleted.table + "$$" + deleted.ExternalID);
                    _tableByInshopID.Remove(deleted.table + "$$" + deleted.InShopID);
                    this.RemoveAt(0);
                }
            }

            /// <summary>
            /// Looks up by InShop ID and returns the entry only when its external ID also matches;
            /// otherwise it returns null.
            /// </summary>
            public TableRecord get(string inShopID, string externalID, string table)
            {
                TableRecord ret = getByInshopId(inShopID,table);
                if ((ret != null) && (ret.ExternalID == externalID)) return ret;
                else return null;
            }

            /// <summary>
            /// Needs the exact cached pair; a cached entry with the same InShop ID and another
            /// external ID stays in place.
            /// </summary>
            public void Remove(string inShopID, string externalID, string table)
            {
                TableRecord toRemove = get(inShopID, externalID, table);
                if (toRemove != null)
                {
                    _tableByInshopID.Remove(table + "$$" + inShopID);
                    _tableByExternalID.Remove(table + "$$" + externalID);
                    base.Remove(toRemove);
                }
            }

            /// <summary>
            /// Also removes the entry's external-ID key, using the external ID stored in the entry.
            /// </summary>
            public void RemoveByInShopID(string inshopID, string table)
            {
                TableRecord toRemove = getByInshopId(inshopID, table);
                if (toRemove != null)
                {
                    _tableByInshopID.Remove(table + "$$" + inshopID);
                    _tableByExternalID.Remove(table + "$$" + toRemove.ExternalID);
                    base.Remove(toRemove);
                }
            }

            /// <summary>
            /// Mirrors RemoveByInShopID, keyed by external ID, and removes the entry's InShop-ID
            /// key too.
            /// </summary>
            public void RemoveByExternalID(string externalID, string table)
            {
                TableRecord toRemove = getByExternalId(externalID, table);
                if (toRemove != null)
                {
                    _tableByExternalID.Remove(table + "$$" + externalID);
                    _tableByInshopID.Remove(table + "$$" + toRemove.InShopID);
                    base.Remove(toRemove);
                }
            }
        }
        #endregion

    }
}
