using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Class define binding to UDSP services.
    /// </summary>
    public class Binding
    {
        private int _timeout;
        private string _address;
        private string _method;
        private List<Configurations.Parameter> _parameters;
        private List<Metadata> _metadata;

        /// <summary>
        /// Alocate memory for binding items.
        /// </summary>
        public Binding()
        {
            // Both lists start empty so lookups can iterate them even when the XML has no
            // Parameters or Metadata element.
            Parameters = new List<Configurations.Parameter>();
            Metadata = new List<Metadata>();
        }

        /// <summary>
        /// Address to UDSP service.
        /// </summary>
        [XmlAttribute]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Name of UDSP method.
        /// </summary>
        [XmlAttribute]
        public string Method
        {
            get { return _method; }
            set { _method = value; }
        }

        /// <summary>
        /// Timeout for UDSP method in seconds.
        /// </summary>
        [XmlAttribute]
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Paraeters required by UDSP method.
        /// </summary>
        [XmlArray()]
        [XmlArrayItem("Parameter", typeof(Parameter))]
        [XmlArrayItem("LookupSqlTable", typeof(LookupSqlTable))]
        public List<Configurations.Parameter> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }        

        /// <summary>
        /// Metadata connecter to binding.
        /// </summary>
        [XmlArray()]
        public List<Metadata> Metadata
        {
            get { return _metadata; }
            set { _metadata = value; }
        }

        /// <summary>
        /// Return Metadata object by <paramref name="name"/>.
        /// </summary> 
        /// <param name="name">Name of Metadata</param> 
        /// <exception cref="DataConnectorConfigurationException">Metadata with name <paramref name="name"/> not exist in this instance.</exception> 
        /// <returns></returns>
        public Metadata GetMetadata(string name)
        {
            // Returns the first match by name; duplicates later in the list are never reached.
            foreach (Metadata metadata in this.Metadata)
            {
                if (metadata.Name == name) return metadata;
            }

            // A missing name is a configuration error, so this throws instead of returning null as
            // the parameter lookups do.
            throw new DataConnectorConfigurationException(string.Format("Nastavení neobsahuje metadat s názvem '{0}'.", name));
        }

        /// <summary>
        /// Return Metadata object by <paramref name="type"/>.
        /// </summary> 
        /// <param name="type">Type of Metadata</param> 
        /// <exception cref="DataConnectorConfigurationException">Metadata with type <paramref name="type"/> not exist in this instance.</exception> 
        /// <returns></returns>
        public Metadata GetMetadata(MetadataTypes type)
        {
            // Returns the first entry of the requested type; later entries of the same type are
            // ignored.
            foreach (Metadata metadata in this.Metadata)
            {
                if (metadata.Type == type) return metadata;
            }

            throw new DataConnectorConfigurationException(string.Format("Nastavení neobsahuje metadat typu '{0}'.", type));
        }

        /// <summary>
        /// Returns the first parameter with an equal name, or null when none matches, so callers
        /// must check for null.
        /// </summary>
        public Parameter GetParameterByName(string name)
        {
            foreach (Parameter parameter in Parameters)
            {
                if (parameter.Name == name) return parameter;
            }

            return null;
        }

        /// <summary>
        /// Same as the name lookup but matched on Identifier; returns null when nothing matches.
        /// </summary>
        public Parameter GetParameterByIdentifier(string identifier)
        {
            foreach (Parameter parameter in Parameters)
            {
                if (parameter.Identifier == identifier) return parameter;
            }

            return null;
        }
    }
}
