/*
 * Two exceptions for language lookups: one carries an unknown text table's name, the other always
 * reports a missing string ID with fixed text.
 */
using System;

namespace Quaretix.InShop.Designer.Languages
{
    public class EUnknownTextTableException : Exception
    {
        public string table;

        /// <summary>
        /// The base constructor gets no message, so the table name can be read only from the public
        /// field.
        /// </summary>
        public EUnknownTextTableException(string table)
        {
            this.table = table;
        }
    }

    public class EInvalidStringIdentifier : Exception
    {
        public override string Message
        {
            get { return "String with this ID doesn't exists!"; }
        }
    }
}
