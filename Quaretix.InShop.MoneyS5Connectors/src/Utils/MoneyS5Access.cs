/*
 * Reads data from a SQL Server database through views named S5JET_SCS5_*. The static helpers work
 * from raw connection settings: DBIsJetSoft checks that one specific view exists, and
 * GetEShopGUIDs lists the e-shops. An instance holds one connection string and opens a fresh
 * connection for each query. The price list, payment type, delivery method and language queries
 * filter by SelectedEShop, which is sent as an empty string when it is unset. GetShopSetting reads
 * one e-shop's settings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.MoneyS5Connectors.Utils
{
    /// <summary>
    /// Settings of one e-shop as filled in by GetShopSetting. PricesWithVat is derived from
    /// PricesType instead of being read from its own column.
    /// </summary>
    public class MoneyS5ShopSetting
    {
        public bool PricesWithVat;
        public string Kod;
        public string Name;
        public int PricesType;
        public string DefaultPriceListForRegistered;
    }

    public class MoneyS5Access : ExternalDataSourceAccess
    {
        /// <summary>
        /// Copies of the first constructor's arguments, which the connection-string constructor
        /// leaves at their defaults. WA true means Windows (trusted) authentication.
        /// </summary>
        private string dbName;
        private string server;
        private bool WA;
        private string Password;
        private string User;

        /// <summary>
        /// GUIeShop filter for the per-e-shop queries. A null value is sent as an empty string,
        /// because a parameter whose Value is null counts as not supplied.
        /// </summary>
        private string _selectedEShop;

        public string SelectedEShop
        {
            get { return _selectedEShop; }
            set { _selectedEShop = value; }
        }

        /// <summary>
        /// The argument order differs from the placeholder order, so {3} is dbName. With WA false,
        /// server SRV\S5, dbName D and User u, this gives "Data Source=SRV\S5;Initial Catalog =
        /// D;User ID=u;Password=" followed by the password. With WA true, the user and password are
        /// left out and Trusted_Connection=yes is used instead.
        /// </summary>
        private static string getConnectionString(string dbName, string server, bool WA, string Password, string User)
        {
            string connectionString;
            if (!WA)
                connectionString = string.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
            else
                connectionString = String.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes", server, dbName);
            return connectionString;
        }

        private string _connectionString;

        /// <summary>
        /// Empty strings are rejected the same way as nulls. The database is probed before any
        /// field is set, so a database without the expected view fails with
        /// InaccessibleAddressException and no instance is produced.
        /// </summary>
        public MoneyS5Access(string dbName, string server, bool WA, string Password, string User)
        {
            if (string.IsNullOrEmpty(dbName))
                throw new ArgumentNullException("dbName");
            if (string.IsNullOrEmpty(server))
                throw new ArgumentNullException("server");
            if (!WA)
            {
                if (string.IsNullOrEmpty(User))
                    throw new ArgumentNullException("User");
                if (string.IsNullOrEmpty(Password))
                    throw new ArgumentNullException("Password");
            }
            if (!DBIsJetSoft(dbName, server, WA, Password, User))
                throw new InaccessibleAddressException(string.Format("Nelze se připojit k DB JetSoft MoneyS5(dbName:{0}, server:{1}, WA:{2}, Password:{3}, User:{4}).", dbName, server, WA, "***", User));
            _connectionString = getConnectionString(dbName, server, WA, Password, User);
            this.dbName = dbName;
            this.server = server;
            this.WA = WA;
            this.Password = Password;
            this.User = User;
        }

        /// <summary>
        /// Takes the connection string as given, with no argument check and no probe; the first
        /// query reports any problem with it.
        /// </summary>
        public MoneyS5Access(string connectionString)
        {            
            this._connectionString = connectionString;
        }

        public static bool DBIsJetSoft(string dbName, string server, bool WA, string Password, string User)
        {
            string Error;
            return DBIsJetSoft(dbName,server,WA,Password,User,out Error);
        }

        /// <summary>
        /// Returns true only when the query runs and finds the view. An empty dbName skips the
        /// query and returns false with Error empty. Any exception, such as a failed login or an
        /// unreachable server, is caught, its full text is stored in Error, and false is returned.
        /// </summary>
        public static bool DBIsJetSoft(string dbName, string server, bool WA, string Password, string User, out string Error)
        {
 			Error = string.Empty;
            bool IsJetSoft = false;
            try
            {
                if (dbName != string.Empty)
                {
                    string cmdText = string.Format("IF (EXISTS (SELECT * FROM sys.views WHERE [name] = '{0}')) SELECT 1 ELSE SELECT 0", "S5JET_SCS5_ViewZakaznici");
                    string connectionString = getConnectionString(dbName, server, WA, Password, User);
                    using (SqlConnection connection = new SqlConnection(connectionString))
                    {
                        connection.Open();
                        using (SqlCommand command = new SqlCommand(cmdText, connection))
                        {
                            // The IF ... SELECT yields a single int, 1 or 0, as the scalar.
                            IsJetSoft = (int)command.ExecuteScalar() == 1;
                        }
                        connection.Close();
                    }
                }
           }
            catch (Exception ex)
            {
                Error = ex.ToString();
            }

            return IsJetSoft;
        }

        /// <summary>
        /// Lists each row of the e-shop view as (GUIeShop, Kod, Nazev), read by column position.
        /// Any exception ends the read and returns the items gathered so far, possibly none, so an
        /// empty list looks the same for an empty view and for a failed connection. An empty dbName
        /// returns an empty list without connecting.
        /// </summary>
        public static List<MoneyS5eShopGUID> GetEShopGUIDs(string dbName, string server, bool WA, string Password, string User)
        {
            List<MoneyS5eShopGUID> GUIDs = new List<MoneyS5eShopGUID>();
            try
            {
                if (dbName != string.Empty)
                {
                    string cmdText = "SELECT GUIeShop, Kod, Nazev FROM S5JET_SCS5_ViewObchody";
                    string connectionString;
                    // Builds the same string as getConnectionString.
                    if (!WA)
                        connectionString = string.Format("Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", server, User, Password, dbName);
                    else
                        connectionString = String.Format("Data Source={0};Initial Catalog = {1};Trusted_Connection=yes", server, dbName);

                    using (SqlConnection connection = new SqlConnection(connectionString))
                    {
                        connection.Open();
                        using (SqlCommand command = new SqlCommand(cmdText, connection))
                        {
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    MoneyS5eShopGUID guidItem = new MoneyS5eShopGUID(reader[0].ToString(), reader[1].ToString(), reader[2].ToString());
                                    GUIDs.Add(guidItem);
                                }
                                reader.Close();
                            }
                        }
                        connection.Close();
                    }
                }
            }
           catch  
            {
            }
            return GUIDs;
        }

        #region  Methods

        #region GetPricelists

        /// <summary>
        /// Each row becomes a DatabaseRow of (GUIPriceList, sName) for the selected e-shop.
        /// </summary>
        public override List<DatabaseRow> GetPrices()
        {
            List<DatabaseRow> priceList = loadDBRows("Select GUIPriceList, sName from S5JET_SCS5_ViewCeniky where GUIeShop=@GUIeShop", new SqlParameter("@GUIeShop", (object)_selectedEShop ?? string.Empty));

            return priceList;
        }

        #endregion

        #region GetCountries

        public override List<DatabaseRow> GetCountries()
        {
            return new List<DatabaseRow>();

        }

        #endregion

        public override List<DatabaseRow> GetCurrencies()
        {
            return new List<DatabaseRow>();
        }

        /// <summary>
        /// DISTINCT keeps each (ZpusobPlatby_ID, sPaymentName) pair once, however many rows of the
        /// view repeat it. GetDeliveryMethods does the same with the delivery columns.
        /// </summary>
        public override List<DatabaseRow> GetPaymentTypes()
        {
            return loadDBRows("Select DISTINCT ZpusobPlatby_ID, sPaymentName from [S5JET_SCS5_ViewDopravaPlatba] where GUIeShop=@GUIeShop", new SqlParameter("@GUIeShop", (object)SelectedEShop ?? string.Empty));
        }

        public virtual List<DatabaseRow> GetDeliveryMethods()
        {
            return loadDBRows("Select DISTINCT ZpusobDopravy_ID, sDeliveryName from [S5JET_SCS5_ViewDopravaPlatba] where GUIeShop=@GUIeShop"
                                                                    , new SqlParameter("@GUIeShop", (object)SelectedEShop ?? string.Empty));
        }

        public virtual List<DatabaseRow> GetLanguages()
        {
            return loadDBRows("Select Kod, Nazev from [S5JET_SCS5_ViewObchodyJazyky] where GUIeShop=@GUIeShop"
                                                                    , new SqlParameter("@GUIeShop", (object)SelectedEShop ?? string.Empty));

        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before iterating.
        /// </summary>
        public override List<DatabaseRow> GetVatRates()
        {
            return null;
        }

        #endregion
        #region Private methods
        /// <summary>
        /// Turns a column value into an int. Null gives 0, an int is returned as it is, and
        /// anything else goes through its text. For example, a long 5 gives 5, the text "2.5" fails
        /// parsing and gives 0, and DBNull.Value becomes an empty string and so gives 0.
        /// </summary>
        private int asInteger(object value)
        {
            if (value == null)
                return 0;
            else
            {
                if(value is int)
                    return (int)value;
                else
                {
                    string valueText = value.ToString();
                    int result;
                    if(int.TryParse(valueText, out result))
                        return result;
                    else
                        return 0;
                }
            }
        }
        /// <summary>
        /// Null stays null, while DBNull.Value becomes an empty string through ToString.
        /// </summary>
        private string asString(object value)
        {
            if (value == null)
                return null;
            else
                return value.ToString();
        }        
        /// <summary>
        /// Reads the first row that matches GUIeShop, looking columns up by name, and returns null
        /// when no row matches; a column missing from the view throws. PricesWithVat is true only
        /// when TypCen is 1, so TypCen 0 or NULL gives false.
        /// </summary>
        public MoneyS5ShopSetting GetShopSetting(string GUIeShop)
        { 
            string cmdText = "Select * from S5JET_SCS5_ViewObchody where GUIeShop=@GUIeShop";
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();
                try
                {
                    using (SqlCommand command = new SqlCommand(cmdText, connection))
                    {
                        command.Parameters.Add(new SqlParameter("@GUIeShop", (object)GUIeShop ?? string.Empty));

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if(reader.Read())                        
                            {
                                MoneyS5ShopSetting MSSS = new MoneyS5ShopSetting();
                                MSSS.Kod = asString(reader["Kod"]);
                                MSSS.Name = asString(reader["Nazev"]);
                                MSSS.PricesType = asInteger(reader["TypCen"]);
                                MSSS.PricesWithVat = MSSS.PricesType == 1;
                                MSSS.DefaultPriceListForRegistered = asString(reader["VychoziCenikProReg"]);
                                // Returning here still closes the connection through the finally
                                // block and the using statements.
                                return MSSS;
                            }
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// Runs commandText on a new connection and maps each row to a DatabaseRow of its first two
        /// columns' text, with DBNull becoming an empty string. Errors from opening or querying
        /// reach the caller. The parameters are attached to this command, so each call needs new
        /// SqlParameter objects, because one already held by another command's collection cannot be
        /// added again.
        /// </summary>
        private List<DatabaseRow> loadDBRows(string commandText, params SqlParameter[] parameters)
        {
            List<DatabaseRow> result = new List<DatabaseRow>();
            using (SqlConnection connection = new SqlConnection(_connectionString))
            {
                connection.Open();
                try
                {
                    using (SqlCommand command = new SqlCommand(commandText, connection))
                    {
                        if (parameters != null)
                            command.Parameters.AddRange(parameters);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                DatabaseRow item = new DatabaseRow(reader[0].ToString(), reader[1].ToString());
                                result.Add(item);
                            }
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            return result;
        }
        #endregion
    }    
}
