/*
 * Defines an exception with a public breakOnError flag, and ESQLDataProvider derived from it.
 * SQLDataProvider throws ESQLDataProvider with the flag set to true whenever reading rows fails.
 */
using System;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors
{
    public class EXmlInshopDocumentReader : Exception 
    {
        /// <summary>
        /// Starts false. Throwers set it through an object initializer, as SQLDataProvider does.
        /// </summary>
        public bool breakOnError = false;

        public EXmlInshopDocumentReader(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public EXmlInshopDocumentReader(string message) : base(message)
        {
        }

        public EXmlInshopDocumentReader()
        {
        }
    }
}

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class ESQLDataProvider : EXmlInshopDocumentReader
    {
        public ESQLDataProvider(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public ESQLDataProvider(string message)
            : base(message)
        {
        }

        public ESQLDataProvider()
        {
        }
    }
}
