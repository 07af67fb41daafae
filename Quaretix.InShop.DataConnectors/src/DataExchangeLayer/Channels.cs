using System;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Cast na definici komunikace.
    /// </summary>
    public class Channels: IConfigurationItemType
    {
        #region Fileds
        private Channel _import;
        private Channel _export;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Channels"/> class.
        /// </summary>
        public Channels()
        {
            // Both channels always exist after construction, so callers get an empty Channel
            // rather than null when a section is absent.
            this.Import = new Channel();
            this.Export = new Channel();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get or set import definition of communication.
        /// </summary>
        /// <value>The import.</value>
        public Channel Import
        {
            get { return _import; }
            set { _import = value; }
        }

        /// <summary>
        /// Get or set export defintion of communication. 
        /// </summary>
        /// <value>The export.</value>
        public Channel Export
        {
            get { return _export; }
            set { _export = value; }
        }
        #endregion

        #region IConfigurationItemType Members
        /// <summary>
        /// Vraci poozadovanou cast konfigurace importu ci exportu dat
        /// </summary>
        /// <param name="param">Parametr</param>
        /// <returns>Cast naky prvek pro import/export ci null</returns>
        public object getItemByType(IConfigurationItemTypeParam param)
        {
            if (param.EnumItemType!=null && param.EnumItemType is ChannelsItemType)
                switch ((ChannelsItemType)Enum.Parse(typeof(ChannelsItemType), param.EnumItemType.ToString()))
                {
                    case ChannelsItemType.Import: return Import; 
                    case ChannelsItemType.Export: return Export; 
                }

            return null;
        }
        #endregion
    }
}
