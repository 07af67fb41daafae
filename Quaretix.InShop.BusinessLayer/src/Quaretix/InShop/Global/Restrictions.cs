/*
 * A process-wide cache of named settings read from the Global_Restrictions table, with typed
 * shortcuts for the demo flag and version name. LoadData fills the shared dictionary once, under a
 * lock, until Loaded is cleared, turning each stored string into an object through the type name
 * kept beside it. Failures on a single row go to OnReadItemFromDBException and the row is skipped;
 * failures of the whole load go to OnLoadDataFromDBException, and neither escapes the method.
 * ExportTable turns the cache back into string proxies, and SaveRestrictions replaces every row
 * with such proxies and then forces a reload. CleanRestrictions empties the cache so the next
 * LoadData reads again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Xml;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.Global
{
    /// <summary>
    /// String form of one row as exported and saved: Value is XmlFormatter text and ValueType a
    /// .NET type name.
    /// </summary>
    public class RestrictionProxy
    {
        #region Properties

        public string Key { get; set; }
        public string Value { get; set; }
        public string ValueType { get; set; }
        public string Version { get; set; }
        public bool BuyEnabled { get; set; }
        public int? Rank { get; set; }        

        #endregion
    }

    /// <summary>
    /// Parsed cache entry; Value is null when its text could not be converted.
    /// </summary>
    public class RestrictionValue
    {
        #region Properties

        public object Value { get; set; }
        public string Version{get;set;}
        public bool BuyEnabled { get; set; }
        public int? Rank { get; set; }

        #endregion
    }

    public static class Restrictions
    {
        /// <summary>
        /// Konstanta určující restrikci pro spouštění plánovaných úloh.
        /// </summary>
        public const string SCHEDULETASKSRESTRICTION = "scheduletasks_enabled";
        public const string HEUREKACARTRESTRICTION = "heurekacartserver";
        /// <summary>
        /// Konstanta určující restrikci pro spouštění modulu věrnostních akcí
        /// </summary>
        public const string LOYALTYMODULERESTRICTION = "loyalty module";

        #region Handler

        public delegate void ExceptionHandler(Exception ex);

        private static ExceptionHandler eOnReadItemFromDBException;
        private static ExceptionHandler eOnLoadDataFromDBException;

        /// <summary>
        /// Lock-free subscribe: read the current delegate, build the combined one, and swap it in
        /// only if the field still holds what was read; otherwise retry with the value another
        /// thread stored, so no concurrent subscription is lost.
        /// </summary>
        public static event ExceptionHandler OnReadItemFromDBException
        {
            add
            {
                ExceptionHandler eh = eOnReadItemFromDBException;
                ExceptionHandler eh2;
                do
                {
                    eh2 = eh;
                    eh = System.Threading.Interlocked.CompareExchange<ExceptionHandler>(ref eOnReadItemFromDBException, (ExceptionHandler)Delegate.Combine(eh2, value), eh2);
                }
                while (eh != eh2);
            }
            // Same compare-and-retry loop as add, using Delegate.Remove.
            remove
            {
                ExceptionHandler eh = eOnReadItemFromDBException;
                ExceptionHandler eh2;
                do
                {
                    eh2 = eh;
                    eh = System.Threading.Interlocked.CompareExchange<ExceptionHandler>(ref eOnReadItemFromDBException, (ExceptionHandler)Delegate.Remove(eh2, value), eh2);
                }
                while (eh != eh2);
            }
        }

        /// <summary>
        /// Reports failures of a whole load, as opposed to a single row; it uses the same lock-free
        /// add and remove pattern.
        /// </summary>
        public static event ExceptionHandler OnLoadDataFromDBException
        {
            add
            {
                ExceptionHandler eh = eOnLoadDataFromDBException;
                ExceptionHandler eh2;
                do
                {
                    eh2 = eh;
                    eh = System.Threading.Interlocked.CompareExchange<ExceptionHandler>(ref eOnLoadDataFromDBException, (ExceptionHandler)Delegate.Combine(eh2, value), eh2);
                }
                while (eh != eh2);
            }
            remove
            {
                ExceptionHandler eh = eOnLoadDataFromDBException;
                ExceptionHandler eh2;
                do
                {
                    eh2 = eh;
                    eh = System.Threading.Interlocked.CompareExchange<ExceptionHandler>(ref eOnLoadDataFromDBException, (ExceptionHandler)Delegate.Remove(eh2, value), eh2);
                }
                while (eh != eh2);
            }
        }

        #endregion

        /// <summary>
        /// Keys are lowercased by LoadData; LoadData and CleanRestrictions lock on this dictionary,
        /// while GetRestriction and ExportTable read it without the lock.
        /// </summary>
        private static Dictionary<string, RestrictionValue> _Table = new Dictionary<string, RestrictionValue>(); //restrikce
        /// <summary>
        /// Becomes true only after every row has been read; while true, LoadData does nothing.
        /// </summary>
        private static bool _Loaded = false;

        #region Props

        /// <summary>
        /// Setting this to false makes the next LoadData read the table again.
        /// </summary>
        public static bool Loaded
        {
            get { return _Loaded; }
            set { _Loaded = value; }
        }

        public static Dictionary<string, RestrictionValue> Table
        {
            get { return _Table; }
            private set { _Table = value; }
        }

        #endregion

        /// <summary>
        /// Rutina pro načtení restrikní z databáze
        /// </summary>
        /// <param name="dbEngine"></param>
        public static void LoadData(DBEngine dbEngine)
        {
            lock (Table)
            {
                if (!Loaded)
                {
                    try
                    {
                        // Cleared first so that keys deleted from the database do not survive a
                        // reload.
                        Table.Clear();

                        // Rows without a Rank sort as 1000000, so they come last; because
                        // Table[Key] overwrites, the row read later wins for keys that are equal
                        // once lowercased, e.g. "Demo_State" with rank 1 is replaced by an
                        // unranked "demo_state".
                        string SqlStatement = "SELECT [KeyName],[Value],[ValueType],[Version],[Rank],[BuyEnabled] FROM [Global_Restrictions] ORDER BY isNull([Rank],1000000)";

                        SqlDataReader DataReader = (SqlDataReader)dbEngine.ExecuteReader(CommandType.Text, SqlStatement);
                        try
                        {
                            while (DataReader.Read())
                            {
                                try
                                {
                                    // A NULL in key, value or type makes GetString throw, and the
                                    // row is skipped by the catch below.
                                    string Key = DataReader.GetString(0).ToLower();
                                    string Value = DataReader.GetString(1);
                                    string ValueType = DataReader.GetString(2);
                                    // GetValue does not throw on bad data: it reports and returns
                                    // null, so the row is kept with a null Value, and ExportTable
                                    // later leaves it out.
                                    object convertedValue = GetValue(Value, ValueType);

                                    Table[Key] = new RestrictionValue();
                                    Table[Key].Value = convertedValue;                                   

                                    // Optional columns: when NULL, Version and Rank stay null and
                                    // BuyEnabled stays false.
                                    if (!DataReader.IsDBNull(3))
                                        Table[Key].Version = DataReader.GetString(3);
                                    if (!DataReader.IsDBNull(4))
                                        Table[Key].Rank = DataReader.GetInt32(4);
                                    if (!DataReader.IsDBNull(5))
                                        Table[Key].BuyEnabled = DataReader.GetBoolean(5);
                                }
                                catch (Exception ex1)
                                {
                                    // Row errors are reported and the loop continues; an error
                                    // after the entry is created leaves a partly filled entry in
                                    // the table.
                                    if (eOnReadItemFromDBException != null)
                                        eOnReadItemFromDBException(ex1);
                                }
                            }
                            // Reached only when the reader has been fully read; if reading fails
                            // midway, the outer catch runs, Loaded stays false and the rows read
                            // so far remain.
                            Loaded = true;
                        }
                        finally
                        {
                            if (DataReader != null)
                                DataReader.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        // With no subscriber the failure is silent, and the only sign of it is
                        // Loaded still being false.
                        if (eOnLoadDataFromDBException != null)
                            eOnLoadDataFromDBException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Loaduje hodnotu restrkice z cache nebo z databáze
        /// </summary>
        /// <param name="key">klíč pro zjištění restrikce (jen lowercase)</param>        
        /// <returns></returns>
        public static object GetRestriction(string key)
        {
            // Lowercased to match the keys LoadData stores; null is returned both for a missing
            // key and for a value that failed to convert.
            key = key.ToLower();
            if (Table.ContainsKey(key.ToLower()))
            {
                return Table[key].Value;
            }
            else
                return null;
        }

        /// <summary>
        /// The result follows the dictionary's enumeration order; entries with a null Value are
        /// skipped.
        /// </summary>
        public static List<RestrictionProxy> ExportTable()
        {
            List<RestrictionProxy> restrictions = new List<RestrictionProxy>();
            RestrictionProxy rp;
            foreach (string name in Table.Keys)
                if (Table[name].Value != null)
                {
                    rp = new RestrictionProxy();
                    rp.Key = name;
                    rp.Value = XmlFormatter.Format(Table[name].Value);
                    // The runtime type's full name is used; Type.GetType in GetValue resolves such
                    // a name only for types in the core library or the calling assembly, and any
                    // other type is read back as a string.
                    rp.ValueType = Table[name].Value.GetType().ToString();
                    rp.Version = Table[name].Version;
                    rp.BuyEnabled = Table[name].BuyEnabled;
                    rp.Rank = Table[name].Rank;
                    restrictions.Add(rp);
                }

            return restrictions;
        }

        private static object GetValue(string Value, string ValueType)
        {
            try
            {
                // Unknown type names are matched case-insensitively and fall back to string, e.g.
                // "System.Int32" is parsed as an int, while an unresolvable name keeps the raw
                // text.
                Type type = Type.GetType(ValueType, false, true);
                if (type == null)
                    type = typeof(string);
                return XmlFormatter.Parse(Value, type);
            }
            catch (Exception ex)
            {
                if (eOnReadItemFromDBException != null)
                    eOnReadItemFromDBException(ex);
                return null;
            }
        }
     


        /// <summary>
        /// Uloží všechny restrikce do databáze, předtím promaže tabulku 
        ///  restrikcí
        /// </summary>
        /// <param name="dbEngine"></param>
        public static void SaveRestrictions(List<RestrictionProxy> proxyRestrictions, DBEngine dbEngine)
        {
            // The delete and all inserts run in one transaction on dbEngine, which is committed
            // after the last insert.
            dbEngine.BeginTransaction();
            dbEngine.ExecuteNonQuery(CommandType.Text, "Delete [Global_Restrictions]");           
          
            foreach (RestrictionProxy i in proxyRestrictions)
            {
                // Null entries in the list are skipped rather than failing the save.
                if (i != null)
                {
                    SqlParameter[] parameters = new SqlParameter[6];
                    parameters[0] = new SqlParameter("@KeyName", i.Key);
                    parameters[1] = new SqlParameter("@Value", i.Value);
                    parameters[2] = new SqlParameter("@ValueType", i.ValueType);
                    parameters[3] = new SqlParameter("@Version", i.Version);
                    parameters[4] = new SqlParameter("@BuyEnabled", i.BuyEnabled);
                    if (i.Rank != null)
                        parameters[5] = new SqlParameter("@Rank", (int)i.Rank);
                    else
                        parameters[5] = new SqlParameter("@Rank", null);

                    dbEngine.ExecuteNonQuery(CommandType.StoredProcedure, "Global_sp_AddRestriction", parameters);                   
                }
            }
            dbEngine.CommitTransaction();
            // Loaded must be reset first, or LoadData would return at once and the cache would
            // keep the old values.
            Loaded = false;
            LoadData(dbEngine);
        }

        /// <summary>
        /// Vraci, jestli jsme v demu nebo verzi pro zakazniky
        /// </summary>
        public static bool IsDemo
        {
            get
            {
                // True unless the key exists and holds a bool; a missing key, or one stored with a
                // type that does not resolve to bool, counts as demo.
                object DemoState = GetRestriction("demo_state");
                if (DemoState != null && DemoState is bool)
                    return (bool)DemoState;
                else
                    return true;
            }
        }

        /// <summary>
        /// Vraci, kdy bylo nejpozdeji upravovano o restrikci. Neslouzi pro updatovani zmen restrikci do cache.
        /// </summary>
        /// <param name="dbEngine"></param>
        /// <returns></returns>
        public static DateTime GetLastModification(DBEngine dbEngine)
        {
            // Stays DateTime.MinValue when the table has no rows, since ExecuteScalar then yields
            // null.
            DateTime LastModified = DateTime.MinValue;
            string SqlStatement = "select Top 1 [LastModified]  from [Global_Restrictions] order by LastModified desc";
            object OLastModified = dbEngine.ExecuteScalar(CommandType.Text, SqlStatement);
            if (OLastModified != null)
                LastModified = Convert.ToDateTime(OLastModified);
            return LastModified;
        }

        /// <summary>
        /// Vraci nazev verze (angl)
        /// </summary>
        public static string VersionName
        {
            get
            {
                // Falls back to "professional" when the key is missing or its value is not a
                // string.
                object VersionName = GetRestriction("version_name");
                if (VersionName != null && VersionName is string)
                    return (string)VersionName;
                else
                    return "professional";
            }
        }

        public static void CleanRestrictions()
        {
            // Takes the same lock as LoadData, so clearing cannot interleave with a load in
            // progress.
            lock (Table)
            {
                Loaded = false;
                Table.Clear();
            }
        }
    }
}
