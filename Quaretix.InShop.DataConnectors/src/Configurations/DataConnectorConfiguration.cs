using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// Defines main configuration section for connector
    /// </summary>
    public class DataConnectorConfiguration
    {
        /// <summary>
        /// Holds the listener types that the connector creates for its events.
        /// </summary>
        private List<ListenerType> _listenerTypes;

        /// <summary>
        /// Configuration of event listeners, see "The Standard Event-handler classes".
        /// </summary>
        public List<ListenerType> ListenerTypes
        {
            get { return this._listenerTypes; }
            set { this._listenerTypes = value; }
        }

        public DataConnectorConfiguration()
        {
            // Starts empty so configurations without listeners still give a usable list.
            this.ListenerTypes = new List<ListenerType>();
        }

    }
}
