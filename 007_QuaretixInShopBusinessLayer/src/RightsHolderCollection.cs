using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Orders.CurrenciesMan;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc.LangAttrs;
using Quaretix.InShop.Misc;
using System.Transactions;
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Catalogue.ProductsMan;
using Quaretix.InShop.MicroCore.Catalogue.ExchMan;
using Quaretix.InShop.MicroCore.Catalogue;
using Quaretix.InShop.Misc.XmlExchange;
using Quaretix.InShop.Misc.Parameters;
using Quaretix.InShop.MicroCore.Catalogue.ProducersMan;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.Misc.Routines;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Quaretix.InShop.MicroCore.Catalogue.Properties;
using Quaretix.InShop.MicroCore.Catalogue.Refinements;
using Quaretix.InShop.MicroCore.Catalogue.Financials;
using Quaretix.InShop.MicroCore.Catalogue.PictureAliasesMan;
using Quaretix.InShop.MicroCore.Catalogue.Management;
using Quaretix.InShop.MicroCore.Catalogue.ProductGraphsMan;
using Quaretix.InShop.MicroCore.Users.UsersAttributes;
using Quaretix.InShop.MicroCore.Web.G99Params;
using Quaretix.InShop.BusinessLayer.DataImportMatchers;
using Quaretix.InShop.Misc.Tables;
using Quaretix.InShop.MicroCore.OrderNumbersMan;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection of the RightsHolder objects
    /// </summary>
    public class RightsHolderCollection : BasicCollection
    {
    }
}
