/*
 * Kinds of change a configuration modification action can be tagged with.
 */
namespace Quaretix.InShop.DataConnectors.Configurations
{
    public enum ConfigurationItemModifyActionType
    {
        None,
        Add,
        Delete,
        Update
    }
}
