using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// zabaleni exception pro select v pripade jiz stornovanych dat,
    /// pro snazsi kontrolu v WMS si vytvarim vlastni,
    /// jinak je to DataConnectorException
    /// </summary>
    public class ExecutedStornoException : DataConnectorException
    {
        /// <summary>
        /// Derives from DataConnectorException, so callers can catch this case separately or
        /// together with other connector errors.
        /// </summary>
        public ExecutedStornoException() { }
        public ExecutedStornoException(string message) : base(message) { }

        public ExecutedStornoException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
