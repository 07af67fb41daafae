/*
 * Declares the import-reading contract: read object infos and an identity table, and raise a
 * callback with the current read position.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using System.Collections;
using System.Xml.Schema;
using System.Xml.Serialization;
using Quaretix.InShop.DatabaseLayer;


namespace Quaretix.InShop.DataExchange
{
    public delegate void ReadIdentities(int position);

    internal interface IImportItems
    {
        List<BaseObjectInfo> BaseObjectInfos { get; }

        Hashtable IDs { get; }

        event ReadIdentities OnReadIdentities;

        void ReadObjectInfo();
    }
}
