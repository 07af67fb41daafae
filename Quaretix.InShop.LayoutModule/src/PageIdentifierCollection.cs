/*
 * Declares two collection types for page identifiers. PageIdentifierCollection is built from a
 * business core and name, or, for subclasses only, with an owning Template.
 * PageIdentifierForTemplateCollection adds nothing but a public form of that owner-based
 * constructor.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    public class PageIdentifierCollection : BasicCollection
    {

        #region Constructors

        public PageIdentifierCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }

        // constructor for relation
        protected PageIdentifierCollection(BusinessCore inpBussinessCore, string inpName, Template Owner) : base(inpBussinessCore, inpName, Owner) { }
        #endregion

    }

    /// <summary>
    /// Used where the collection belongs to a Template: its public constructor forwards the owner
    /// to the protected base constructor.
    /// </summary>
    public class PageIdentifierForTemplateCollection : PageIdentifierCollection
    {
        #region Constructors
        // constructor for relation
        public PageIdentifierForTemplateCollection(BusinessCore inpBussinessCore, string inpName, Template Owner) : base(inpBussinessCore, inpName, Owner) { }
        #endregion
    }


}
