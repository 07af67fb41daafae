/*
 * Contract for a store of records that pair an InShop ID with an external ID, grouped into named
 * tables. Records can be looked up, checked, inserted and deleted by either ID or by both. Tables
 * can be listed or cleared, and a record can be stamped with a last transfer time. GetDBEngine
 * exposes the underlying engine as a plain object.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataConnectors.Relations
{
    public interface IRelationDatabase
    {
        Record GetRecordByInShopID(string inShopID, string table);
        Record GetRecordByExternalID(string externalID, string table);
        bool Exists(string inShopID, string externalID, string table);
        bool ExistsByExternalID(string externalID, string table);
        bool ExistsByInShopID(string inShopID, string table);
        Record Insert(string inShopID, string externalID, string table);
        void Delete(string inShopID, string externalID, string table);
        void DeleteByInShopID(string inShopID, string table);
        void DeleteByExternalID(string externalID, string table);
        IEnumerable<Record> GetRecordsFromTable(string table);
        void ClearTable(string table);
        void UpdateLastTransferTime(string inShopID, string externalID, string table, DateTime dateTime);
        object GetDBEngine();
    }
}
