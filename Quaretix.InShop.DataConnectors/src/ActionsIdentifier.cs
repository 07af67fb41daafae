using System;
using System.Linq;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Names the steps of an exchange run, from initialising the connector through moving data in
    /// and out of a provider.
    /// </summary>
    public enum ActionsIdentifier
    {
        /// <summary>
        /// Initializing Connector
        /// </summary>
        InitConnector,
        /// <summary>
        /// The converting a file from export to import format
        /// </summary>
        Convert,
        /// <summary>
        /// The item exports
        /// </summary>
        Export,
        /// <summary>
        /// The item imports
        /// </summary>
        Import,
        /// <summary>
        /// The item transform a data (xsl)
        /// </summary>
        TransformData,
        /// <summary>
        /// The item select a data from a data provider
        /// </summary>
        DataProviderSelectData,
        /// <summary>
        /// The item update a data to a data provider
        /// </summary>
        DataProviderUpdateData
    }
}
