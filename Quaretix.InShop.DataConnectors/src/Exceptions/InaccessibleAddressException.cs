using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// This exception applies to all situations where task execution failed due to inaccessibility of network resources, 
    /// e.g. network address identified property "LocationAddress" or "ProgID" connection component is inaccessible 
    /// due to network failure, insufficient access rights, disabled service at certain IP ports, etc.
    /// </summary>
    public class InaccessibleAddressException : DataProviderException
    {
        /// <summary>
        /// Derives from DataProviderException, so handlers that catch provider errors also receive
        /// network-access failures.
        /// </summary>
        public InaccessibleAddressException()
        {
        }

        public InaccessibleAddressException(String message)
            : base(message)
        {
        }

        public InaccessibleAddressException(String message, Exception innerException)
            : base(message, innerException)
        {
        }  
    }
}
