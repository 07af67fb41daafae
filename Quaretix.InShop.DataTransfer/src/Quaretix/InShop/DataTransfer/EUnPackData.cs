using System;

namespace Quaretix.InShop.DataTransfer
{
	/// <summary>
	/// Výjimka je vyvolána, pokud při rozbalování dat dojde u chybě.
	/// </summary>
	public class EUnPackData : Exception
	{
        /// <summary>
        /// Raised when unpacking fails, such as an entry pointing outside the target folder.
        /// </summary>
        public EUnPackData()
            : base()
        { }

        /// <summary>
        /// Takes the message of the wrapped exception and keeps it as inner exception.
        /// </summary>
        public EUnPackData(Exception e)
            : base(e.Message, e)
        { }

        public EUnPackData(string message)
            : base(message)
        { }
	}
}
