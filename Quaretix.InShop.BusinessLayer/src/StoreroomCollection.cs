/*
 * Declares a storeroom collection that adds nothing to BasicCollection beyond its empty
 * constructor.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using Quaretix.InShop.MicroCore;

    public class StoreroomCollection : BasicCollection
    {
        public StoreroomCollection()
        {
        }
    }
}
