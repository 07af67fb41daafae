/*
 * Declares a collection tag that names GetSubAccount as the tag rendered for each item and
 * DoGetSubAccounts as its collection action. Both are plain strings returned to
 * InShopBaseCollectionTagProvider.
 */
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetSubAccounts runat=server></{0}:GetSubAccounts>")]
    public class GetSubAccounts : InShopBaseCollectionTagProvider {

        /// <summary>
        /// Defaults to 0 when markup sets no ParentAccountID. This class only stores the value and
        /// never reads it itself.
        /// </summary>
        private int _parentAccountID = 0;
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Appearance")]
        public int ParentAccountID
        {
            get
            {
                return _parentAccountID;
            }
            set
            {
                _parentAccountID = value;
            }
        }

        public override string CollectionItem
        {
            get
            {
                return "GetSubAccount";
            }
        }
        public override string CollectionAction
        {
            get
            {
                return "DoGetSubAccounts";
            }
        }

    }
}
