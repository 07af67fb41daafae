/*
 * Supplies the base sub-collection provider with three overridden values: the item tag name for
 * each row, an empty action name and a page size that a tag attribute can change.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Lists product components through GetComponent; page size 1000 keeps them on one page unless
    /// overridden.
    /// </summary>
    [ToolboxData("<{0}:ComponentsList runat=server></{0}:ComponentsList>")]
    public class ComponentsList : InshopBaseSubCollectionProvider
    {
        private int _PageSize = 1000;

        /// <summary>
        /// Writable so a tag attribute can replace the 1000-row default held in _PageSize; the base
        /// provider reads this override and not the field.
        /// </summary>
        public override int PageSize
        {
            get
            {
                return _PageSize;
            }
            set
            {
                _PageSize = value;
            }
        }

        public override string CollectionItem
        {
            get
            {
                return "GetComponent";
            }
        }
        /// <summary>
        /// The base provider receives an empty action name from this tag.
        /// </summary>
        public override string CollectionAction
        {
            get
            {
                return String.Empty;
            }
        }
    }
}
