/*
 * Exposes an exchange item's file kind and its name, both read-only.
 */
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public interface IExchangeData
    {
        EnumExchangeFile ExchangeFileType { get; }
        string ExchangeName { get; }
    }
}
