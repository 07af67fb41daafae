/*
 * Exception type with the usual three constructors; passing an exception copies its message and
 * stores it as InnerException.
 */
using System;

namespace Quaretix.InShop.DataTransfer
{
    public class ELoginRequest : Exception
    {
        public ELoginRequest()
            : base()
        { }

        public ELoginRequest(Exception e)
            : base(e.Message, e)
        { }

        public ELoginRequest(string message)
            : base(message)
        { }
    }
}
