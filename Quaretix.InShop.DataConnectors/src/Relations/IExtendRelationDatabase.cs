/*
 * Extends IRelationDatabase with two bool-returning update checks, one by external ID and one by
 * InShop ID, within a table.
 */
namespace Quaretix.InShop.DataConnectors.Relations
{
    public interface IExtendRelationDatabase : IRelationDatabase
    {
        bool UpdatedByExternalID(string externalID, string table);
        bool UpdatedByInShopID(string inShopID, string table);
    }
}
