/*
 * Exception type for transform failures, derived from DataConnectorException. Its constructors
 * pass the message and inner exception unchanged to the base.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    public class DataTransformException : DataConnectorException
    {
        #region Constructors

        public DataTransformException()
        {
        }

        public DataTransformException(String message)
            : base(message)
        {
        }

        public DataTransformException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
