using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Represents complete collection of TemplateUsageTypes.
    /// </summary>
    public class TemplateUsageTypeCollection: BasicCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateUsageTypeCollection, TemplateUsageTypeForTemplateCollection.</param>
        public TemplateUsageTypeCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }


        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateUsageTypeCollection, TemplateUsageTypeForTemplateCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        protected TemplateUsageTypeCollection(BusinessCore inpBussinessCore, String inpName, Template Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

    }


    /// <summary>
    /// Represents complete collection of TemplateUsageTypes for Template.
    /// </summary>
    public class TemplateUsageTypeForTemplateCollection: TemplateUsageTypeCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateUsageTypeCollection, TemplateUsageTypeForTemplateCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public TemplateUsageTypeForTemplateCollection(BusinessCore inpBussinessCore, String inpName, Template Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }
}
