using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects
{
    /// <summary>
    /// A pair of names, ExternName and InternName, that XmlSerializer writes as XML attributes.
    /// </summary>
    public class SQLObjectInterface
    {
        #region Constructors

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public SQLObjectInterface()
        {
        }

        #endregion

        #region Properties

        [XmlAttribute]
        public string ExternName
        {
            get { return _externName; }
            set { _externName = value; }
        }

        [XmlAttribute]
        public string InternName
        {
            get { return _internName; }
            set { _internName = value; }
        }

        #endregion

        #region Variables

        private string _externName;
        private string _internName;
        #endregion
    }
}
