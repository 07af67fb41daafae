using System.Collections.Generic;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Accounting periods of a partner; like AccountingPeriod itself a plain holder.
    /// </summary>
    public class AccountingPeriodCollection : List<AccountingPeriod>
    {
    }
}
