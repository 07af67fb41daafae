/*
 * Base exception of the connector library; its three constructors pass nothing, a message, or a
 * message and inner exception to Exception.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Chyba konektoru dat.
    /// </summary>
    public class DataConnectorException : Exception
    {
        public DataConnectorException()
            : base()
        { }

        public DataConnectorException(string message)
            : base(message)
        { }

        public DataConnectorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
