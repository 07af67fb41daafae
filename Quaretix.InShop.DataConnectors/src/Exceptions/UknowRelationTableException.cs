/*
 * Exception derived from RelationDatabaseException with three constructors: one without arguments,
 * one with a message, and one with a message and an inner exception, each passed on to the base.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    public class UknowRelationTableException : RelationDatabaseException
    {
        public UknowRelationTableException()
        {
        }

        public UknowRelationTableException(String message)
            : base(message)
        {
        }

        public UknowRelationTableException(String message, Exception innerException)
            : base(message, innerException)
        {
        }  
    }
}
