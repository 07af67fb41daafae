/*
 * Two parameterless exception types that carry nothing beyond what Exception itself carries.
 */
using System;

namespace Quaretix.InShop.DataExchange
{
    public class EUniqueIDMissing : Exception
    {
        public EUniqueIDMissing()
        {
        }
    }

    public class ESkipEmptyValue : Exception
    {
        public ESkipEmptyValue()
        {
        }
    }
}
