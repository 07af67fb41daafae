using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.ProducersMan;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.LangAttrs;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.Misc.Tables;
using Quaretix.InShop.Misc.Routines;
using Quaretix.InShop.Misc.Resources;
using Quaretix.InShop.MicroCore.Catalogue.ProducersMan.Validation;
using Quaretix.InShop.BusinessLayer.Constants.ManagersConstants;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore.Catalogue.Financials;
using Quaretix.InShop.MicroCore.Orders.CurrenciesMan;
using Quaretix.InShop.MicroCore.Users;

using Quaretix.InShop.MicroCore.Orders.DiscountsMan;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Stores the relation between the DiscountForAccount records and the DiscountForAccountGroup records
    /// </summary>
    public class DiscountForAccountCollection : BasicCollection
    {

    }
}
