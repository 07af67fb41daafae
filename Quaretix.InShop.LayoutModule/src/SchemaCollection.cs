using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Implements collection class for Schemas.
    /// </summary>
    public class SchemaCollection : BasicCollection
    {
        #region public SchemaCollection(BusinessCore inpBussinessCore, string inpName)
        /// <summary>
        /// Schema collection constructor. All schemas will be selected.
        /// </summary>
        /// <param name="inpBussinessCore">Instance of BusinessCore.</param>
        /// <param name="inpName">Name of procedure to invoke.</param>
        public SchemaCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
        #endregion
        #region public SchemaCollection(BusinessCore inpBussinessCore, string inpName, Skin inpOwner)
        /// <summary>
        /// Schema collection constructor.
        /// </summary>
        /// <param name="inpBussinessCore">Instance of BusinessCore.</param>
        /// <param name="inpName">Name of procedure to invoke.</param>
        /// <param name="Owner">Skin object for filtering schemas.</param>
        public SchemaCollection(BusinessCore inpBussinessCore, string inpName, Skin Owner) : base(inpBussinessCore, inpName, Owner) { }
        #endregion

        #region protected SchemaCollection(BusinessCore inpBussinessCore, string inpName, TemplateSet Owner)
        /// <summary>
        /// Schema collection constructor.
        /// </summary>
        /// <param name="inpBussinessCore">Instance of BusinessCore.</param>
        /// <param name="inpName">Name of procedure to invoke.</param>
        /// <param name="Owner">TemplateSet object for filtering schemas.</param>
        protected SchemaCollection(BusinessCore inpBussinessCore, string inpName, TemplateSet Owner) : base(inpBussinessCore, inpName, Owner) { }
        #endregion
    }
}
