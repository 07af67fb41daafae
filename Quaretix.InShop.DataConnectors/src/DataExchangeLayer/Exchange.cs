/*
 * Holds a query text and its QueryParameter list for XmlSerializer, which writes Query as an
 * element and Parameters as an array.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;

using Quaretix.InShop.DataConnectors.DataTransformLayer;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class Exchange
    {
        private string _query;
        private List<QueryParameter> _parameters;

        public Exchange()
        {
            // Starts with an empty list so parameters can be added at once; the setter can still
            // replace it, null included.
            this.Parameters = new List<QueryParameter>();
        }

        #region Properties
        [XmlElement]
        public string Query
        {
            set { _query = value; }
            get { return _query; }
        }

        [XmlArray]
        public List<QueryParameter> Parameters
        {
            set { _parameters = value; }
            get { return _parameters; }
        }

        #endregion
    } //End-of Exchange
}
