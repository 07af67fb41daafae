using System;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Carries a message meant for the user; callers show its text as it is, without the
    /// details of an unexpected error.
    /// </summary>
    public class UserMessageException : Exception
    {
        public UserMessageException(string message) : base(message)
        {
        }
    }
}
