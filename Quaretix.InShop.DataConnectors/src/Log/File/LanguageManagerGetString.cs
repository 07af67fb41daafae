/*
 * Delegate that takes a table and a key and returns a string.
 */
namespace Quaretix.InShop.DataConnectors.Log.File
{
    public delegate string LanguageManagerGetString(string table, string key);
}
