using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Chybně použitý atribut ExchangeEntityMapperAttribute (vlastnost jiného typu než Mode).
    /// </summary>
    public class ExchangeEntityMapperException : DataConnectorException
    {
        public ExchangeEntityMapperException(string message)
            : base(message)
        {
        }
    }
}
