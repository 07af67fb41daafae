/*
 * An empty subclass of BasicCollection that calls the base constructor.
 */
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class ISEntityCollection : BasicCollection
    {
        public ISEntityCollection() : base()
        { }
    }
}
