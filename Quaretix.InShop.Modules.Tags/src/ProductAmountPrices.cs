/*
 * Declares two sub-collection tags, ProductAmountPrices and ProductPrices, that differ only in tag
 * name. Each stores a ProductID string and names GetProductPrice as the item tag rendered for each
 * entry. GetProductPrice adds nothing to InshopBaseCollectionItemProvider.
 */
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:ProductAmountPrices runat=server></{0}:ProductAmountPrices>")]
    public class ProductAmountPrices : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// Kept as a raw string, with no parsing or validation in this class.
        /// </summary>
        private string _ProductID;
        public string ProductID
        {
            get
            {
                return _ProductID;
            }
            set
            {
                _ProductID = value;
            }
        }

        /// <summary>
        /// Both list tags return the same item tag name, so one GetProductPrice item tag serves
        /// either list.
        /// </summary>
        public override string CollectionItem
        {
            get
            {
                return "GetProductPrice";
            }
        }
    }

    [ToolboxData("<{0}:ProductPrices runat=server></{0}:ProductPrices>")]
    public class ProductPrices : InshopBaseSubCollectionProvider
    {
        private string _ProductID;
        public string ProductID
        {
            get
            {
                return _ProductID;
            }
            set
            {
                _ProductID = value;
            }
        }

        public override string CollectionItem
        {
            get
            {
                return "GetProductPrice";
            }
        }
    }

    [ToolboxData("<{0}:GetProductPrice runat=server />")]
    public class GetProductPrice : InshopBaseCollectionItemProvider
    {
    }
}
