using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Represents complete collection of TemplateSets.
    /// </summary>
    public class TemplateSetCollection: BasicCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateSetCollection, TemplateSetForSchemaCollection.</param>
        public TemplateSetCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateSetCollection, TemplateSetForSchemaCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public TemplateSetCollection(BusinessCore inpBussinessCore, String inpName, Skin Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateSetCollection, TemplateSetForSchemaCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        protected TemplateSetCollection(BusinessCore inpBussinessCore, String inpName, Schema Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

    }

    /// <summary>
    /// Represents complete collection of TemplateSets for Schema.
    /// </summary>
    public class TemplateSetForSchemaCollection : TemplateSetCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateSetCollection, TemplateSetForSchemaCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public TemplateSetForSchemaCollection(BusinessCore inpBussinessCore, String inpName, Schema Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }
}
