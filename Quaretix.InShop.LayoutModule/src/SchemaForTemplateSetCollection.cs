using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Implements collection class for Schemas.
    /// </summary>
    public class SchemaForTemplateSetCollection : SchemaCollection
    {
        #region public SchemaForTemplateSetCollection(BusinessCore inpBussinessCore, string inpName, TemplateSet Owner)
        /// <summary>
        /// Schema collection constructor.
        /// </summary>
        /// <param name="inpBussinessCore">Instance of BusinessCore.</param>
        /// <param name="inpName">Name of procedure to invoke.</param>
        /// <param name="Owner">TemplateSet object for filtering schemas.</param>
        public SchemaForTemplateSetCollection(BusinessCore inpBussinessCore, string inpName, TemplateSet Owner) : base(inpBussinessCore, inpName, Owner) { }
        #endregion
    }
}
