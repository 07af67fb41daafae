/*
 * Defines the configuration error type, which Transform and TransformElement throw on duplicate
 * route IDs, and StandaloneDisableException derived from it. A handler that catches
 * DataConnectorConfigurationException also catches StandaloneDisableException. The constructors
 * only pass message and inner exception to the base.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    public class DataConnectorConfigurationException : DataConnectorException
    {
        public DataConnectorConfigurationException()
        {
        }

        public DataConnectorConfigurationException(string message)
            : base(message)
        {
        }

        public DataConnectorConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class StandaloneDisableException : DataConnectorConfigurationException
    {
        public StandaloneDisableException()
        {
        }

        public StandaloneDisableException(string message)
            : base(message)
        {
        }

        public StandaloneDisableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

}
