/*
 * Links Money S5 product and customer records to eShop keys. Each XML node's key value is
 * translated by a stored procedure, and the result is stored in the relation database against the
 * node's ExternalUniqueID. Only the XmlNode overloads for products and customers do any work; the
 * XmlReader overloads and order conversion throw NotImplementedException. GetConvertorKey needs
 * eShopName to be set beforehand.
 */
using System;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.MoneyS5Connectors;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using System.Xml;
using System.Data.SqlClient;

namespace Quaretix.InShop.DataExchange.DataConnectors.MoneyS5
{
  public class MoneyS5ConnectorConvertor : DataConnectorConvertor, IXmlNodeConnectorConvertor
  {
    private const string ConvertorKey = "MONEYS5CONVERTOR_{0}";
    private string _eShopName;

    /// <summary>
    /// The setter keeps only the text inside the last pair of parentheses, so "Shop (eu)" becomes
    /// "eu". When either bracket is missing or the brackets enclose nothing, as in "Shop ()", the
    /// value is kept whole.
    /// </summary>
    public string eShopName
    {
      get { return _eShopName; }
      set
      {
        _eShopName = value;
        int start = _eShopName.LastIndexOf('(');
        int end = _eShopName.LastIndexOf(')');
        if ((start != -1) && (end != -1) && (end > start + 1))
        {
          _eShopName = _eShopName.Substring(start + 1, end - (start + 1));
        }
      }
    }

    MoneyS5ConnectorManager connectorManager;

    public MoneyS5ConnectorConvertor(BusinessCore businessCore, MoneyS5ConnectorManager connectorManager)
      : base(businessCore, "MoneyS5Connector")
    {
      this.connectorManager = connectorManager;
    }

    /// <summary>
    /// The configuration is generated first and only then loaded from the setuper's
    /// ConfigurationPath. The connector gets that configuration, a new XmlRelationDatabase and the
    /// manager's data store, with Conversion set to Mode.All.
    /// </summary>
    protected override DataConnector GetDataConnector()
    {
      // vygenerování konfigurace
      connectorManager.GenerateConfig();

      // vytvoření konektoru
      Configuration config = ConfigurationManager.Load((connectorManager.Setuper as BaseSetuper).ConfigurationPath);
      MoneyS5Connector connector = new MoneyS5Connector(config, new XmlRelationDatabase(), connectorManager.getDataStore());
      connector.Conversion = Mode.All;
      return connector;
    }

    /// <summary>
    /// The key is eShopName inserted into ConvertorKey, so "eu" yields "MONEYS5CONVERTOR_eu". An
    /// unset or empty name throws.
    /// </summary>
    protected override string GetConvertorKey()
    {
      if (string.IsNullOrEmpty(eShopName))
        throw new Exception("Nebyl nastaven eShopName pro MoneyS5.");
      return string.Format(ConvertorKey, eShopName);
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

    #region implementace IXmlNodeConnectorConvertor

    public void ConvertProduct(XmlNode node)
    {
      // parse catalogueNumber from XmlNode node
      XmlAttribute ExternalUniqueID = node.Attributes["ExternalUniqueID"];
      // Nodes without a non-empty ExternalUniqueID, or without text in a CATALOGUENUMBER child,
      // are skipped without any update.
      if (ExternalUniqueID == null || string.IsNullOrEmpty(ExternalUniqueID.Value))
        return;

      XmlNode catalogueNumberNode = node.SelectSingleNode("CATALOGUENUMBER");
      if (catalogueNumberNode == null || catalogueNumberNode.FirstChild == null || string.IsNullOrEmpty(catalogueNumberNode.FirstChild.Value))
        return;

      // catalogueNumber holds the stored procedure's result, not the value read from the node. The
      // 'as string' cast turns a non-string result such as DBNull into null, which is passed to
      // RelationDatabaseUpdate unchanged.
      string catalogueNumber = BusinessCore.DBEngineMod.ExecuteScalar("moneyS5_convert_product",
        new SqlParameter("@catalogueNumber", catalogueNumberNode.FirstChild.Value)) as string;

      RelationDatabaseUpdate(catalogueNumber, ExternalUniqueID.Value, "Products");
    }

    public void ConvertOrder(XmlNode node)
    {
      throw new NotImplementedException();
    }

    public void ConvertCustomer(XmlNode node)
    {
      // parse username from XmlNode node
      XmlAttribute ExternalUniqueID = node.Attributes["ExternalUniqueID"];
      if (ExternalUniqueID == null || string.IsNullOrEmpty(ExternalUniqueID.Value))
        return;

      // Same pattern as ConvertProduct: the USERNAME child's text is translated by
      // moneyS5_convert_customer, and the result is related to the ExternalUniqueID under
      // "Customers". Missing values end the call without an update.
      XmlNode userNameNode = node.SelectSingleNode("USERNAME");
      if (userNameNode == null || userNameNode.FirstChild == null || string.IsNullOrEmpty(userNameNode.FirstChild.Value))
        return;

      string userName = BusinessCore.DBEngineMod.ExecuteScalar("moneyS5_convert_customer",
        new SqlParameter("@userName", userNameNode.FirstChild.Value)) as string;

      RelationDatabaseUpdate(userName, ExternalUniqueID.Value, "Customers");
    }

    #endregion implementace IXmlNodeConnectorConvertor
  }
}
