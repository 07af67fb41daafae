/*
 * Two-valued direction selector with Forward and Reverse members.
 */
namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public enum LookupDirection
    {
        Forward,
        Reverse
    }
}
