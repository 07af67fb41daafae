/*
 * Image collection owned by an ImageIdentifier, reaching the protected ImageCollection constructor
 * for that owner.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class ImageForIdentifierCollection : ImageCollection
    {
        public ImageForIdentifierCollection(BusinessCore inpBussinessCore, string inpName, ImageIdentifier Owner)
            : base(inpBussinessCore, inpName, Owner) { }
    }
}
