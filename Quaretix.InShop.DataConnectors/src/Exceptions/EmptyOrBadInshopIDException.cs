/*
 * Exception derived from TranslateIDException that is built only from a message.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    public class EmptyOrBadInshopIDException : TranslateIDException
    {
        public EmptyOrBadInshopIDException(String message) : base(message) { }

    }

}
