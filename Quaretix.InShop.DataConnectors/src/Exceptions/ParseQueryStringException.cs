using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Výjimka vzniklá při zpracovaní parametrů v querySting
    /// </summary>
    public class ParseQueryStringException : DataProviderException
    {
        //---------------------------------------------------------------------

        public ParseQueryStringException() : base() { }

        //---------------------------------------------------------------------

        public ParseQueryStringException(string message) : base(message) { }

        //---------------------------------------------------------------------

        public ParseQueryStringException(string message, Exception innerException) : base(message, innerException) { }
    }
}
