/*
 * Declares a sub-collection tag with the same overrides and values as ComponentsList: each row
 * goes to the GetComponent item tag, the action name is empty and the page size is settable with a
 * default of 1000. CreateChildControls only forwards to the base, so child creation is exactly
 * that of the base provider.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Sub-collection of a group's components, rendered by GetComponent; the page size of 1000
    /// effectively shows them all on one page.
    /// </summary>
    [ToolboxData("<{0}:GetGroupComponents runat=server></{0}:GetGroupComponents>")]
    public class GetGroupComponents : InshopBaseSubCollectionProvider
    {
        private int _PageSize = 1000;

        /// <summary>
        /// The setter stores into _PageSize, so a tag attribute replaces the default before the
        /// base reads PageSize.
        /// </summary>
        public override int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public override string CollectionItem
        {
            get
            {
                return "GetComponent";
            }
        }
        /// <summary>
        /// Empty string, so the base provider gets no action of its own for this list.
        /// </summary>
        public override string CollectionAction
        {
            get
            {
                return String.Empty;
            }
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
    }
}
