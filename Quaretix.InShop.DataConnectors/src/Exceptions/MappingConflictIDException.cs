using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    /// <summary>
    /// Chyba při vytváření mapy konfliktu identifikátorů.
    /// </summary>
    /// <remarks>Při vytváření mapy konflitních identifikátorů. Došlo k situaci kdy jeden identifikátor implikuje k více identifikátorům.</remarks>
    public class MappingConflictIDException : RelationDatabaseException
    {
        /// <summary>
        /// Raised when one identifier maps to more than one identifier while the ID conflict map is
        /// built, so the mapping is ambiguous.
        /// </summary>
        public MappingConflictIDException()
            : base()
        { }

        public MappingConflictIDException(string message)
            : base(message)
        { }

        public MappingConflictIDException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
