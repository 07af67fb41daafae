/*
 * Hashtable subclass with the default comparer and no members of its own.
 */
using System.Collections;

namespace Quaretix.InShop.Modules
{
    public class InShopImagesTable : Hashtable
    {
        public InShopImagesTable() : base()
        {
        }
    }
}
