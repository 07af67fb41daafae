/*
 * Keeps "last transfer" timestamps in the SVR_GARBAGE key/value table, one row per connector and
 * entity, under keys such as LAST_TRANSFER_Shop_Orders. Values are stored as text in the
 * yyyy-MM-ddTHH:mm:ss format. Reading a key that does not exist inserts and commits a row holding
 * SqlDateTime.MinValue. Writing inserts or updates the row and commits. Overloads that take a
 * DataConnector build the connector part of the key from the text after the last dot of its
 * ToString(). A separate reader handles older ES_EXPORT_ keys.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors
{
    public static class DBLastTransfer
    {
        
        public static SqlDateTime getLastTransfer (DatabaseLayer.DBEngine dbManager, string connectorName , string entityName)
        {
            // If the key has no row, this default is both returned and stored. The first transfer
            // therefore starts from the earliest date SqlDateTime allows.
            SqlDateTime dt = SqlDateTime.MinValue;
            
            // Example: connector "Shop" and entity "Orders" give the key
            // "LAST_TRANSFER_Shop_Orders". The same format is built in setLastTransfer, and the
            // two must match.
            string key = string.Format("LAST_TRANSFER_{0}_{1}", connectorName, entityName);
            string cmd = "SELECT strValue From [SVR_GARBAGE] WHERE strKEY = @key";
            object o = dbManager.ExecuteScalar(System.Data.CommandType.Text, cmd, new SqlParameter[] { new SqlParameter("@key", key) });
            if (o != null) {
                string value = o.ToString();
                try {
                    // Tries the stored format first; a null provider means the current culture. If
                    // parsing fails, Convert.ToDateTime tries again with the current culture. If
                    // that also fails, its exception reaches the caller.
                    dt = (SqlDateTime) DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ss", null);
                }
                catch {
                    dt = Convert.ToDateTime(value);
                }
            }
            else {
                // Seeds the missing key with MinValue in the stored format. The IF NOT EXISTS
                // guard keeps a row inserted in the meantime from being duplicated. The commit
                // makes the seed persist right away.
                string val = ((DateTime)dt).ToString("yyyy-MM-ddTHH:mm:ss");
                string cmd2 = "IF NOT EXISTS (SELECT * FROM SVR_GARBAGE WHERE strKey = @key) INSERT INTO SVR_GARBAGE (strKey, strValue) VALUES (@key, @value)";
                dbManager.ExecuteNonQuery (System.Data.CommandType.Text, cmd2, new SqlParameter[] { new SqlParameter("@key", key), new SqlParameter("@value", val) }); 
                dbManager.CommitTransaction();
            }
            return dt;
        }
        
        public static SqlDateTime getLastTransfer (DatabaseLayer.DBEngine dbManager, DataConnector connector , string entityName)
        {
            string connectorName = connector.ToString();
            // Keeps only the part after the last dot. Example: "A.B.ShopConnector" gives
            // "ShopConnector". With no dot, LastIndexOf returns -1 and the whole string is kept.
            connectorName = connectorName.Substring (connectorName.LastIndexOf ('.') + 1);
            return getLastTransfer (dbManager , connectorName , entityName);
        }
        
        public static void setLastTransfer (DatabaseLayer.DBEngine dbManager, string connectorName, string entityName, SqlDateTime dt)
        {
            // The format drops fractional seconds, so a stored time can be up to a second earlier
            // than dt. Casting SqlDateTime.Null to DateTime throws.
            string value = ((DateTime)dt).ToString("yyyy-MM-ddTHH:mm:ss");
            string key = string.Format("LAST_TRANSFER_{0}_{1}", connectorName, entityName);
            // A single statement that inserts the key when it is absent and updates its value
            // otherwise, followed by a commit.
            string cmd2 = "IF NOT EXISTS (SELECT * FROM SVR_GARBAGE WHERE strKey = @key) INSERT INTO SVR_GARBAGE (strKey, strValue) VALUES (@key, @value) ELSE UPDATE SVR_GARBAGE SET strValue = @value WHERE strKEY = @key";
            dbManager.ExecuteNonQuery(System.Data.CommandType.Text, cmd2, new SqlParameter[] { new SqlParameter("@key", key), new SqlParameter("@value", value) });
            dbManager.CommitTransaction();
        }
        
        public static void setLastTransfer (DatabaseLayer.DBEngine dbManager, DataConnector connector, string entityName, SqlDateTime dt)
        {
            string connectorName = connector.ToString();
            connectorName = connectorName.Substring (connectorName.LastIndexOf ('.') + 1);
            setLastTransfer (dbManager , connectorName , entityName, dt);
        }

        public static DateTime getLastExportTransfer_OldVersion(DatabaseLayer.DBEngine dbManager, string entityName)
        {
            // Reads keys of the form "ES_EXPORT_" plus the upper-cased entity name, for example
            // "ES_EXPORT_ORDERS". Nothing is inserted when the row is missing;
            // SqlDateTime.MinValue is returned instead.
            DateTime dt = (DateTime)SqlDateTime.MinValue;

            entityName = entityName.ToUpper();
            string cmd = "SELECT strValue From [SVR_GARBAGE] WHERE strKEY=@key";
            object o = dbManager.ExecuteScalar(System.Data.CommandType.Text, cmd, new SqlParameter[] { new SqlParameter("@key", "ES_EXPORT_" + entityName) });
            if (o != null)
            {
                string value = o.ToString();
                try
                {
                    dt = DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ss", null);
                }
                catch
                {
                    // Falls back to en-US parsing. If that fails too, TryParse sets dt to
                    // default(DateTime), year 1, not the SqlDateTime.MinValue set above.
                    DateTime.TryParse(value, System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat, System.Globalization.DateTimeStyles.None, out dt);
                }
            }
            return dt;
        }
    }
}
