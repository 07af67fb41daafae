/*
 * Counts or lists the client machines connected to the configured database by querying SQL
 * Server's master..sysprocesses joined to sysdatabases. The database name and application name
 * come from the engine's connection string. Quotes in those names are doubled before they are
 * embedded in the SQL text. Neither method throws: on any error the exception is logged through
 * ProtocolSender with the SQL text, and the caller gets 0 or the list as filled so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using System.Data.SqlClient;
using System.Data;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Trida pro ziskani aktualniho vytizeni zakaznicke databaze a provadece importu (tj. pripojenych stanic)
    /// </summary>
    public class CheckConnection
    {
        /// <summary>
        /// Supplies the connection string the names are parsed from and executes both queries.
        /// </summary>
        DBEngine _dbEngine;

        /// <summary>
        /// Vytvareni instance tridy CheckConnection
        /// </summary>
        /// <param name="dbEngine">databaze</param>
        public CheckConnection(DBEngine dbEngine)
        {
            this._dbEngine = dbEngine;            
        }

        /// <summary>
        /// Metoda vraci pocet stanic pripojene k databazi
        /// </summary>
        /// <returns></returns>
        public int GetConnectStationCount()
        {        
            string sql = null;
            object objValue = null;

            try
            {
                SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder(_dbEngine.ConnectionString);
                // Counting distinct host names makes several connections from one machine count as
                // one station.
                sql = "select  count (distinct hostname) from master..sysprocesses ";
                sql = sql + " inner join master..sysdatabases on sysdatabases.dbid= sysprocesses.dbid ";
                // Doubling single quotes keeps a catalog name such as Shop's intact as 'Shop''s'
                // in the literal. Matching program_name to the connection's ApplicationName counts
                // only sessions opened under that same application name.
                sql = sql + " where sysdatabases.[name] = '" + connectionString.InitialCatalog.Replace("'", "''") + "' and program_name = '" + connectionString.ApplicationName.Replace("'", "''") + "'";
                
                objValue = _dbEngine.ExecuteScalar(CommandType.Text, sql);

                // A null scalar result is reported as zero stations.
                return objValue == null ? 0 : Convert.ToInt32(objValue);
            }
            catch (Exception ex)
            {
                // The trace holds the SQL text once it has been built, plus the scalar value if it
                // was already read. An exception thrown before the SQL is assigned is logged
                // without a trace.
                string trace = string.Empty;
                trace = string.IsNullOrEmpty(sql) ? string.Empty : "sql: " + sql;
                trace = trace + (objValue == null ? string.Empty : " object: " + objValue.ToString());
                if (string.IsNullOrEmpty(trace))
                    ProtocolSender.Instance.LogException(ex);
                else
                    ProtocolSender.Instance.LogException(ex, trace);
                // A failure also returns 0, so the caller sees the same value as when no station
                // is connected.
                return 0;
            }
        }

        /// <summary>
        /// Metoda vraci seznam stanic ktere v dane chvili provadi import
        /// </summary>
        /// <returns></returns>
        public List<string> GetExchangeCount()
        {
            List<string> stationList = new List<string>();
            string sql = null;
            try
            {
                SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder(_dbEngine.ConnectionString);
                sql = "select distinct hostname from master..sysprocesses ";
                sql = sql + " inner join master..sysdatabases on sysdatabases.dbid= sysprocesses.dbid ";
                // Unlike GetConnectStationCount, this filters on a fixed program name, not on the
                // connection's ApplicationName.
                sql = sql + " where sysdatabases.[name] = '" + connectionString.InitialCatalog.Replace("'", "''") + "' and program_name = 'inShopDataEchanger'";

                // The using block disposes the reader even when reading a row throws.
                using (SqlDataReader dr = _dbEngine.ExecuteReader(System.Data.CommandType.Text, sql))
                {
                    while (dr.Read())
                    {
                        stationList.Add(dr.GetString(0));
                    }
                }                                
            }
            catch (Exception ex)
            {
                // Host names read before the exception stay in stationList and are still returned.
                string trace = string.Empty;
                trace = string.IsNullOrEmpty(sql) ? string.Empty : "sql: " + sql;               
                if (string.IsNullOrEmpty(trace))
                    ProtocolSender.Instance.LogException(ex);
                else
                    ProtocolSender.Instance.LogException(ex, trace);
            }

            return stationList;
        }
    }
}
