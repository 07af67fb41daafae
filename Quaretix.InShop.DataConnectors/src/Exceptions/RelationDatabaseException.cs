/*
 * A DataConnectorException subtype, so handlers for DataConnectorException also catch it; its
 * constructors forward unchanged and add no state.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Chyba ve vztahové databázi.
    /// </summary>
    public class RelationDatabaseException : DataConnectorException
    {
        public RelationDatabaseException()
            : base()
        { }

        public RelationDatabaseException(string message)
            : base(message)
        { }

        public RelationDatabaseException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
