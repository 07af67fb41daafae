/*
 * Exception derived from TranslateIDException that is built only from a message.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    public class EmptyIDException : TranslateIDException
    {
        public EmptyIDException(String message) : base(message) { }
    }

}
