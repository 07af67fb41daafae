/*
 * Derives from RelationDatabaseException, so handlers for it or for DataConnectorException catch
 * this too; the constructors forward unchanged and add no state.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Chyba při translaci identifikátoru
    /// </summary>
    public class TranslateIDException : RelationDatabaseException
    {   
        public TranslateIDException()
            :base()
        { }

        public TranslateIDException(string message)
            : base(message)
        { }

        public TranslateIDException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
