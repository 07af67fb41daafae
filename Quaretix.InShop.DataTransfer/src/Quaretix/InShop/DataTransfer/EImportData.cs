/*
 * Exception type for import failures; wrapping an exception reuses its message and keeps it as
 * InnerException.
 */
using System;

namespace Quaretix.InShop.DataTransfer
{
    public class EImportData : Exception
	{
        public EImportData()
            : base()
        { }

        public EImportData(Exception e)
            : base(e.Message, e)
        { }

        public EImportData(string message)
            : base(message)
        { }
	}
}
