/*
 * Declares the exception types that the data exchange raises, and the event payload that reports a
 * caught exception together with a flag saying whether that exception was unexpected.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public class CustomException : UserMessageException
    {
        public CustomException(string Message) : base(Message) { }
    }
    public class UserDisapprovedContinuingException : Exception {
        public UserDisapprovedContinuingException() : base() { }
    }
    public class Exception_EventArgs : EventArgs
    {
        public Exception Exception;
        public bool UnknownException;

        public Exception_EventArgs(Exception Exception, bool UnknownException)
        {
            this.Exception = Exception;
            this.UnknownException = UnknownException;
        }
    }
}
