/*
 * Hashtable subclass with the default comparer and no members of its own.
 */
using System.Collections;

namespace Quaretix.InShop.Modules
{
    public class InShopTextsTable : Hashtable
    {
        public InShopTextsTable() : base()
        {
        }
    }
}
