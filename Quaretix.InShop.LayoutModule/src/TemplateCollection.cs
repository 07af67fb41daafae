/*
 * Collection of templates, created standalone by name or owned by a TemplateSet.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class TemplateCollection : BasicCollection
    {

        public TemplateCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        /// <summary>
        /// Ties the collection to the TemplateSet that owns it.
        /// </summary>
        public TemplateCollection(BusinessCore inpBussinessCore, string inpName, TemplateSet Owner)
            : base(inpBussinessCore, inpName, Owner) { }
    }
}
