using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Error in transfer data between program and database
    /// </summary>
    public class DataProviderException : DataConnectorException
    {
        /// <summary>
        /// Derives from DataConnectorException; carries failures of data transfer as distinct from
        /// configuration errors.
        /// </summary>
        public DataProviderException() { }
        public DataProviderException(string message) : base(message) { }
        public DataProviderException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
