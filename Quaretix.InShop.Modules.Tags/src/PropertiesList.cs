/*
 * Base for property list tags: a sub-collection provider whose page size defaults to 100 and can
 * be set from markup. It names GetProperty as the per-item tag and has an empty collection action.
 * Its Ordering string is only stored here.
 */
using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    public class PropertiesList : InshopBaseSubCollectionProvider, IPropertyListProvider {
        private int _PageSize = 100;

        public override int PageSize {
            get => _PageSize;
            set => _PageSize = value;
        }

        public string Ordering { get; set; }

        public override string CollectionItem {
            get => "GetProperty";
        }

        public override string CollectionAction => string.Empty;
    }// class PropertiesList
}
