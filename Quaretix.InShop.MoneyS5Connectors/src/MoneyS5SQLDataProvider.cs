/*
 * Supplies the SQL data provider for the MoneyS5 connector, either from a ready connection string
 * or by composing one from server, database and login settings, and carries an eShopGUID value
 * alongside it.
 */
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using System.Data.SqlClient;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects;

namespace Quaretix.InShop.MoneyS5Connectors
{
    public class MoneyS5SQLDataProvider :SQLDataProvider
    {
        private string _eShopGUID;

        public MoneyS5SQLDataProvider(string connectionString) : base(connectionString)
        { 
            
        }

        /// <summary>
        /// Builds the connection string itself. With WA false it embeds User ID and Password for a
        /// SQL Server login, and format index {3} is dbName. With WA true it uses
        /// Trusted_Connection=yes and leaves User and Password out.
        /// </summary>
        public MoneyS5SQLDataProvider(string dbName, string server, bool WA,
            string Password, string User, int MinSizeByteDBArrayToTempFile, string TempFilePath)
        {
            string connectionString;            
            if (!WA)
            {
                connectionString = string.Format(
                    "Data Source={0};Initial Catalog = {3};User ID={1};Password={2}", 
                    server, User, Password, dbName);
            }
            else
            {
                connectionString = string.Format(
                    "Data Source={0};Initial Catalog = {1};Trusted_Connection=yes", server, dbName);
            }
            SetDBEngine(connectionString);
            SizeByteDBArrayToTempFile = MinSizeByteDBArrayToTempFile;
            base.TempFilePath = TempFilePath;
        }

        public string eShopGUID
        {
            get { return _eShopGUID; }
            set { _eShopGUID = value; }
        }
    }
}
