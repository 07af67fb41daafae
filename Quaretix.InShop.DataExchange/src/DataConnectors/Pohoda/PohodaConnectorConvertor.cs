using System;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.PohodaConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    /// <summary>
    /// Convertor of the Pohoda connector: runs the connector in conversion mode on the generated
    /// configuration; the conversion is marked per accounting unit (ICO and year).
    /// </summary>
    public class PohodaConnectorConvertor : DataConnectorConvertor
    {
        private const string ConvertorKey = "POHODACONNECTORCONVERTOR_{0}_{1}";

        private PohodaConnectorManager connectorManager = null;

        public PohodaConnectorConvertor(BusinessCore businessCore, PohodaConnectorManager connectorManager)
            : base(businessCore, "PohodaConnector")
        {
            this.connectorManager = connectorManager;
        }

        protected override DataConnector GetDataConnector()
        {
            // The configuration is generated (and saved) first, so the connector reads the current file.
            this.connectorManager.GenerateConfig();
            PohodaConnector connector = new PohodaConnector(DataConnectorDeployer.GetConfigPath(typeof(PohodaConnector)), new XmlRelationDatabase(), this.connectorManager.getDataStore());
            connector.Conversion = Mode.All;
            return connector;
        }

        protected override string GetConvertorKey()
        {
            if (string.IsNullOrEmpty(this.connectorManager.Settings.Ico))
                throw new Exception("Nebylo nastaveno IČO účetní jednotky Pohody.");
            return string.Format(ConvertorKey, this.connectorManager.Settings.Ico, this.connectorManager.Settings.Year);
        }

        #region nepodporované metody

        protected override void ConvertProduct(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        protected override void ConvertOrder(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        protected override void ConvertCustomer(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
