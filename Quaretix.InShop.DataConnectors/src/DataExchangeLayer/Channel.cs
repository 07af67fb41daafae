using System;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Class for import or eppirt section
    /// </summary>
    public class Channel: IConfigurationItemType
    {
        #region Fields
        private Binding _binding;
        private System.Collections.Generic.List<ExchangeEntity> _entites;
        private Locations _locations;
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initialize new instance of <see cref="Channel"/> class.
        /// </summary>
        public Channel()
        {
            this.Binding = new Binding();
            this.Entites = new System.Collections.Generic.List<ExchangeEntity>();
            _locations = new Locations();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the appearance binding.
        /// </summary>
        /// <value>The binding.</value>
        [XmlElement]
        public Binding Binding
        {
            get { return _binding; }
            set { _binding = value; }
        }

        /// <summary>
        /// Gets or sets the entites.
        /// </summary>
        /// <value>The entites.</value>
        [XmlArray]
        public System.Collections.Generic.List<ExchangeEntity> Entites
        {
            get { return _entites; }
            set { _entites = value; }
        }

        /// <summary>
        /// Import or export location
        /// </summary>
        /// <value>The locations.</value>
        [XmlElement]
        public Locations Locations
        {
            get { return _locations; }
            set { _locations = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the exchange entity.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public ExchangeEntity GetExchangeEntity(string name)
        {
            foreach (ExchangeEntity ee in Entites)
                if (ee.Name == name) return ee;

            throw new DataConnectorConfigurationException(string.Format("Nastavení neobsahuje definici entity s názvem '{0}'.", name));
        }

        /// <summary>
        /// Determines whether is last entity.
        /// </summary>
        internal bool isLastEntity(ExchangeEntity entity)
        {
            foreach (ExchangeEntity ee in Entites)
            {
                if (!ee.Finished && ee != entity) return false;
            }
            return true;
        }

        /// <summary>
        /// Vraci zda se data z entity exportuji. Pokud ne jsou data importovana a hodnota je false. 
        /// </summary>
        /// <returns></returns>
        public bool getAreDataExported()
        {
            foreach(ExchangeEntity ee in Entites)
            {
                foreach(Transform t in ee.Transfers)
                {
                    foreach(Route r in t.Routes)
                    {
                        if (!r.DiscardTargetDataFile) return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Vraci poozadovanou cast konfigurace importu ci exportu dat
        /// </summary>
        /// <param name="param">Parametr</param>
        /// <returns>Castna konfigurace export ci import dat vzhledem k parametru</returns>
        public object getItemByType(IConfigurationItemTypeParam param)
        {
            if (param.EnumItemType != null && param.EnumItemType is ChannelItemType)
                switch ((ChannelItemType)Enum.Parse(typeof(ChannelItemType), param.EnumItemType.ToString()))
                {
                    case ChannelItemType.Binding: return this.Binding;
                    case ChannelItemType.Entites: return this.Entites;
                    // EntitesByName throws a configuration exception for an unknown name instead
                    // of returning null.
                    case ChannelItemType.EntitesByName: return this.GetExchangeEntity(param.Name);
                    case ChannelItemType.Location: return this.Locations;
                }

            return null;
        }
        #endregion
    }
}
