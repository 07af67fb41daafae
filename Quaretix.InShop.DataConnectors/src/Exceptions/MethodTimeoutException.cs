using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Exeption raise when timeout of a call of complex operation wiil be expire
    /// </summary>
    public class MethodTimeoutException : DataProviderException
    {
        //Constructors
        /// <summary>
        /// Initialize new instance of <see cref="MethodTimeoutException"/> class.
        /// </summary>
        public MethodTimeoutException() { }
        
        /// <summary>
        /// Initialize new intance of <see cref="MethodTimeoutException"/> class.
        /// </summary>
        public MethodTimeoutException(string message) 
            : base(message) { }
        
        /// <summary>
        /// Initialize new instance of <see cref="MethodTimeoutException"/> class.
        /// </summary>
        public MethodTimeoutException(string message, Exception innerException)
            : base(message, innerException) { } 
    }
}
