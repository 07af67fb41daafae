/*
 * Pairs product and customer records read from a conversion feed with records in the shop
 * database, and stores each pairing in the relation database. The base DataConnectorConvertor
 * receives the name "MoneyConnector", and this class supplies the connector, the relation key and
 * the per-record conversion. Each conversion reads attributes of the current XmlReader element,
 * runs a stored procedure through ExecuteScalar, and passes the result together with the external
 * ID and a table name to RelationDatabaseUpdate. Agenda must be set before the key is requested.
 */
using System;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.MoneyConnectors;

using Quaretix.InShop.DataConnectors.Configurations;


namespace Quaretix.InShop.DataExchange.DataConnectors.Money
{
    public class MoneyConnectorConvertor : DataConnectorConvertor
    {
        #region - Constants -- 
        /// <summary>
        /// {0} is replaced by Agenda, so each agenda gets its own key; for example, agenda A1 gives
        /// MONEYCONNECTORCONVERTOR_A1.
        /// </summary>
        private const string ConvertorKey = "MONEYCONNECTORCONVERTOR_{0}";

        #endregion -- Constants -

        #region - Variables -- 

        private string _agenda = null;
        private MoneyConnectorManager connectorManager = null;

        #endregion -- Variables -

        #region - Constructors -- 
        public MoneyConnectorConvertor(BusinessCore businessCore, MoneyConnectorManager connectorManager)
            : base(businessCore, "MoneyConnector")
        {
            this.connectorManager = connectorManager;
        }

        #endregion -- Constructors -

        #region - Properties -- 

        public string Agenda 
        { 
            get { return _agenda; }
            set { _agenda = value; }
        }

        #endregion -- Properties -

        #region - Methods --

        /// <summary>
        /// GenerateConfig runs first, so the file at the setuper's ConfigurationPath is regenerated
        /// before it is loaded. The setuper is cast to BaseSetuper, which throws
        /// InvalidCastException for any other type. The returned connector uses a new
        /// XmlRelationDatabase and converts in Mode.All.
        /// </summary>
        protected override DataConnector GetDataConnector()
        {
            this.connectorManager.GenerateConfig();
            Configuration config = ConfigurationManager.Load(((Quaretix.InShop.DataConnectors.Configurations.Designer.BaseSetuper)this.connectorManager.Setuper).ConfigurationPath);
            return new MoneyConnector(config, new XmlRelationDatabase(), null) { Conversion = Mode.All };
        }

        protected override string GetConvertorKey()
        {
            // A null or empty Agenda throws here, so no relation key is ever produced without an
            // agenda.
            if (string.IsNullOrEmpty(this.Agenda)) throw new Exception("Nebyla nastavena Money agenda.");
            return string.Format(ConvertorKey, this.Agenda);
        }

        protected override void ConvertProduct(XmlReader reader)
        {
            string externalID, catalogueNumber, id;

            externalID = reader["externalID"];
            catalogueNumber = reader["catalogueNumber"];
            id = reader["ides"];
            // The product is matched on catalogueNumber and the ides attribute. Any scalar result
            // that is not a string, DBNull included, reaches RelationDatabaseUpdate as null
            // because of the as cast.
            this.RelationDatabaseUpdate(
                this.BusinessCore.DBEngineMod.ExecuteScalar("money_convert_product", new System.Data.SqlClient.SqlParameter("@catalogueNumber", catalogueNumber),
                                                            new System.Data.SqlClient.SqlParameter("@ides", id)) as string,
                externalID, "Products");

        }

        protected override void ConvertCustomer(XmlReader reader)
        {
            string externalID, ic, dic, email, userName;

            externalID = reader["externalID"];
            ic = reader["ic"];
            dic = reader["dic"];
            email = reader["email"];
            userName = reader["userName"];
            // The customer is matched on ic, dic, email and userName; as with products, a
            // non-string scalar result is passed on as null.
            this.RelationDatabaseUpdate(
                this.BusinessCore.DBEngineMod.ExecuteScalar("money_convert_customer", 
                                                            new System.Data.SqlClient.SqlParameter("@ic", ic), 
                                                            new System.Data.SqlClient.SqlParameter("@dic", dic),
                                                            new System.Data.SqlClient.SqlParameter("@email", email),
                                                            new System.Data.SqlClient.SqlParameter("@userName", userName)) as string,
                externalID, "Customers");

        }

        /// <summary>
        /// Money conversion files hold only product and customer records; orders are not paired.
        /// </summary>
        protected override void ConvertOrder(XmlReader reader)
        {
            throw new NotImplementedException();
        }
        #endregion -- Methods -
    }
}
