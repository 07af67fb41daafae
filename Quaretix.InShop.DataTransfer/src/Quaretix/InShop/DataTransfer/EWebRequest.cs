/*
 * Exception type whose wrapping constructor reuses the given exception's message and keeps that
 * exception as InnerException.
 */
using System;

namespace Quaretix.InShop.DataTransfer
{
    public class EWebRequest : Exception
	{
        public EWebRequest()
            : base()
            { }

        public EWebRequest(Exception e)
            : base(e.Message, e)
        { }

        public EWebRequest(string message)
            : base(message)
        { }
	}
}
