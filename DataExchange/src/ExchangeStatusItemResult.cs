/*
 * Lists the outcomes an exchange item can have: not affected, success, error.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum ExchangeStatusItemResult
    {
        NOT_AFFECTED,
        SUCCESS,
        ERROR
    };
}
