using System;
using System.Xml;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Represents a collection of templateUsages owned by specified owner
    /// </summary>
    public class TemplateUsageCollection : BasicCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateUsageCollection, TemplateUsageCollectionForTemplate.</param>
        public TemplateUsageCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName, null)
        {
        }

        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateUsageCollection, TemplateUsageCollectionForTemplate.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public TemplateUsageCollection(BusinessCore inpBussinessCore, String inpName, Template Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Constructor to Create TemplateUsage collection
        /// </summary>
        /// <param name="inpParentCollection">Parent collection of this collection</param>
        public TemplateUsageCollection(BasicCollection inpParentCollection)
            : base(inpParentCollection)
        {
        }
        
        /// <summary>
        /// During XML exchange, IDPageIdentifier is not taken as a number. It is resolved from the
        /// strPageIdentifier node of the same element. A false result leaves every other field to
        /// the base handling.
        /// </summary>
        protected override bool IsSpecialUniqueIDForExchange(string name, XmlNode element, ref Object Value)
        {
            bool result = false;
            // The name comparison ignores case.
            if (name.ToLower() == "idpageidentifier")
            {
                result = true;
                XmlNode node = StaticFunctions.GetNode(element, "strPageIdentifier");
                // A missing strPageIdentifier node stops the exchange with EExchangeItemMissing.
                if (node == null)
                    throw new EExchangeItemMissing("strPageIdentifier Not found in Xml: strPageIdentifier!");
                try
                {
                    // The text in the node is used to load the PageIdentifier, and its primary key
                    // becomes the exchanged value.
                    PageIdentifier pi = new PageIdentifier(_BusinessCore, node.InnerText);
                    Value = pi.PrimaryKey;
                }
                catch (EdbItmNotExists) // if PageIdentifier does not exist - leave it empty
                {
                    // An unknown identifier does not fail. It yields int.MinValue, the unset
                    // marker, so the usage is stored without a page identifier.
                    Value = int.MinValue;
                }
                catch (Exception ex)
                {
                    // Any other failure is wrapped in EExchangeItemMissing, with the element name
                    // and the original exception attached.
                    throw new EExchangeItemMissing("strPageIdentifier Not found in Xml: " + element.Name + "!", ex);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Represents a collection of template usages owned by specified template
    /// </summary>
    public class TemplateUsageCollectionForTemplate : TemplateUsageCollection
    {        
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: TemplateUsageCollection, TemplateUsageCollectionForTemplate.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public TemplateUsageCollectionForTemplate(BusinessCore inpBussinessCore, String inpName, Template Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }
}
