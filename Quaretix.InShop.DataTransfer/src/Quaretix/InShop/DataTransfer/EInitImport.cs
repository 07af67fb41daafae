/*
 * Exception type with three constructors; the wrapping one copies the inner exception's message
 * and keeps it as InnerException.
 */
using System;

namespace Quaretix.InShop.DataTransfer
{
    public class EInitImport : Exception
	{
        public EInitImport()
            : base()
        { }

        public EInitImport(Exception e)
            : base(e.Message, e)
        { }

        public EInitImport(string message)
            : base(message)
        { }
	}
}
