/*
 * Holds the XSL extension types and listener types used for transforms as serializable lists. Both
 * lists start empty, so items can be added to a new instance without first creating the lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class TransformConfiguration
    {
        #region Fields

        private List<XslExtensionType> _xslExtensionTypes;
        private List<ListenerType> _listenerTypes;

        #endregion

        #region Constructor

        public TransformConfiguration()
        {
            XslExtensionTypes = new List<XslExtensionType>();
            ListenerTypes = new List<ListenerType>();
        }

        #endregion

        #region Properties

        [XmlArray]
        public List<XslExtensionType> XslExtensionTypes
        {
            get { return _xslExtensionTypes; }
            set { _xslExtensionTypes = value; }
        }

        /// <summary>
        /// Has no XmlArray attribute, but XmlSerializer still writes public read/write list
        /// properties as arrays by default.
        /// </summary>
        public List<ListenerType> ListenerTypes
        {
            get { return _listenerTypes; }
            set { _listenerTypes = value; }
        }

        #endregion
    }
}
