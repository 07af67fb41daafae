using System.Xml;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Byt rozhoní XmlNodeConnectorConvertor se používá s XmlNodeConnector a jeho zaznamy jsou XmlNodes
    /// </summary>
    public interface IXmlNodeConnectorConvertor
    {
        /// <summary>
        /// Converts one record node of each kind.
        /// </summary>
        void ConvertProduct(XmlNode node);
        void ConvertOrder(XmlNode node);
        void ConvertCustomer(XmlNode node);
    }

}
