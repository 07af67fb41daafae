using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.CodeDom;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Utils;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// Body elementu objekt z konfiguracniho souboru definujiciho runtime chovani. Polozky z runtime 
    /// mohou byt prepisovany i hodnotami z konfiguracniho souboru s definici prostredi (standalone).
    /// Instance techto tried jsou operovany z DataConnectoru
    /// </summary>
    public class Runtime
    {
        #region Fields
        private DataConnectorConfiguration _dataConnectorConfiguration;
        private TransformConfiguration _transformConfiguration;


        #endregion

        #region Constructors
        /// <summary>
        /// Inicializuje novou instanci tridy <see cref="Runtime"/> class.
        /// </summary>
        public Runtime()
        {
            this.DataConnectorConfiguration = new DataConnectorConfiguration();
            this.TransformConfiguration = new TransformConfiguration();
        }

        #endregion

        #region Properties

        [XmlElement]
        public DataConnectorConfiguration DataConnectorConfiguration
        {
            get { return _dataConnectorConfiguration; }
            set { _dataConnectorConfiguration = value; }
        }

        [XmlElement]
        public TransformConfiguration TransformConfiguration
        {
            get { return _transformConfiguration; }
            set { _transformConfiguration = value; }
        }
        
        #endregion

    }
}
