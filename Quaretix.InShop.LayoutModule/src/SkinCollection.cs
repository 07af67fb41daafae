using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Implements collection class for Skins.
    /// </summary>
    public class SkinCollection : BasicCollection
    {
        #region public SkinCollection(BusinessCore inpBussinessCore, string inpName)
        /// <summary>
        /// Skin collection constructor. All skins will be selected.
        /// </summary>
        /// <param name="inpBussinessCore">Instance of BusinessCore.</param>
        /// <param name="inpName">Name of procedure to invoke.</param>
        public SkinCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
        #endregion
    }
}
