/*
 * Template collection that exposes only the standalone name constructor of TemplateCollection.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class TemplateCollectionExchange : TemplateCollection
    {
        public TemplateCollectionExchange(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
    }
}
