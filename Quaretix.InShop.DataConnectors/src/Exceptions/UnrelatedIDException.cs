/*
 * TranslateIDException subtype built only from a message, which is passed unchanged to the base.
 */
using System;

namespace Quaretix.InShop.DataConnectors.Exceptions
{
    public class UnrelatedIDException : TranslateIDException
    {
        #region Constructors

        public UnrelatedIDException(String message)
            : base(message)
        {
        }

        #endregion
    }
}
