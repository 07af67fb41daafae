/*
 * Lists products sold together with the current one as a sub-collection whose rows render through
 * GetLinkedItem. Tag attributes fill the private fields. CreateChildControls then runs ReadConfig,
 * which fills each value the tag left null or empty through GetConfigValue, before the base
 * provider builds children. SetCurrentItem and ResetCurrentItem set and clear the shop manager's
 * current product from the collection's current row.
 */
using System;
using Quaretix.InShop.Misc.General;
using System.Data.SqlClient;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Lists products bought together with the current product; every setting comes from the
    /// "SellingWithItem" config section.
    /// </summary>
    [ToolboxData("<{0}:SelledWithProduct runat=server></{0}:SelledWithProduct>")]
    public class SelledWithProduct : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// Section name for every lookup made through GetConfigValue; the inherited ordering in
        /// ReadConfig reads the Basic1 section instead.
        /// </summary>
        private const string CFG_SELLEDWITHPRODUCT = "SellingWithItem";

        /// <summary>
        /// Object-typed and null by default so ReadConfig can tell an unset tag value apart. After
        /// a config fill it may hold an int, e.g. 10, which MaxCount returns as "10".
        /// </summary>
        private object _MaxCount = null;
        private string _Ordering = String.Empty;
        private object _Random = null;
        /// <summary>
        /// No setter, so LevelID is always null.
        /// </summary>
        private object _LevelID = null;
        private object _Producer = null;
        /// <summary>
        /// Null until the tag sets it; null is what makes ReadConfig read SellingWithItemSaleRange.
        /// </summary>
        private object _SaleRange = null;
        /// <summary>
        /// No initializer, so it stays null until the tag or ReadConfig sets it; null triggers the
        /// config fallback.
        /// </summary>
        private object _Desceding;
        private string _Range = String.Empty;
        /// <summary>
        /// ReadConfig never touches this, so it stays false unless the tag sets it.
        /// </summary>
        private bool _ShowHidden = false;

        private int _PageSize = 100;


        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        public string MaxCount
        {
            get
            {
                // Convert.ToString returns an empty string for null, so an unset count reads as ""
                // before ReadConfig runs.
                return Convert.ToString(_MaxCount);
            }
            set
            {
                _MaxCount = value;
            }
        }
        [System.ComponentModel.Bindable(true)]
        [ParsingType(ParseType.TEXT)]
        public string Ordering
        {
            get
            {
                return _Ordering;
            }
            set
            {
                _Ordering = value;
            }
        }
        [System.ComponentModel.Bindable(true)]
        [ParsingType(ParseType.TEXT)]
        public string Random
        {
            get
            {
                return Convert.ToString(_Random);
            }
            set
            {
                _Random = value;
            }
        }
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        public object LevelID
        {
            get
            {
                return _LevelID;
            }
        }
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        public string Producer
        {
            get
            {
                return Convert.ToString(_Producer);
            }
            set
            {
                _Producer = value;
            }
        }
        [System.ComponentModel.Bindable(true)]
        [ParsingType(ParseType.TEXT)]
        public string Desceding
        {
            get
            {
                return Convert.ToString(_Desceding);
            }
            set
            {
                _Desceding = value;
            }
        }

        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        public string SaleRange // rozsah
        {
            get
            {
                return Convert.ToString(_SaleRange);
            }
            set
            {
                _SaleRange = value;
            }
        }
        [System.ComponentModel.Bindable(true)]
        public bool ShowHidden
        {
            get
            {
                return _ShowHidden;
            }
            set
            {
                _ShowHidden = value;
            }
        }
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        public string Range
        {
            get
            {
                return _Range;
            }
            set
            {
                _Range = value;
            }
        }


        /// <summary>
        /// Unlike SelectLinked, a value of the wrong type is converted through
        /// ShopManager.ConvertValue rather than discarded.
        /// </summary>
        private object GetConfigValue(string Property, System.Type Type, object DefaultValue)
        {
            // Raw lookup in the SellingWithItem section; null means the property is absent and
            // DefaultValue is returned unconverted.
            object val = (Page as IInShopBasePage).ShopManager.GetConfigValue(CFG_SELLEDWITHPRODUCT, Property);
            if (val != null)
            {
                // This is an exact runtime type comparison. An int asked for as int is returned as
                // is, while a string "5" asked for as int goes through ConvertValue with
                // DefaultValue passed along.
                if (val.GetType() != Type)
                {
                    val = ShopManager.ShopManager.ConvertValue(val, Type, DefaultValue);
                }

                // Whatever ConvertValue yields is returned; DefaultValue is reached directly only
                // when the lookup gave null.
                return val;

            }

            return DefaultValue;
        }

        /// <summary>
        /// Defaults to 100 rows per page.
        /// </summary>
        public override int PageSize { get => _PageSize; set => _PageSize = value; }

        /// <summary>
        /// Rows use the same item tag as SelectLinked.
        /// </summary>
        public override string CollectionItem
        {
            get
            {
                return "GetLinkedItem";
            }
        }

        public override string CollectionAction
        {
            get
            {
                return "";
            }
        }


        /// <summary>
        /// SetCurrentItem
        /// </summary>
        /// <param name="DataSource"></param>
        protected override void SetCurrentItem(IInShopCollection DataSource)
        {
            // A current item of any other type makes this cast throw InvalidCastException.
            SM.CurrentProductItem = (SelectedProduct)DataSource.CurrentItem();
        }
        /// <summary>
        /// ResetCurrentItem
        /// </summary>
        protected override void ResetCurrentItem()
        {
            // Clears the shared current product so later reads of CurrentProductItem do not return
            // this list's last row.
            SM.CurrentProductItem = null;
        }

        /// <summary>
        /// Zde se nacita konfigurace controlu
        /// </summary>
        private void ReadConfig()
        {
            // Defaults used when config is missing: 10 items, SaleRange 10, Range "all", Random
            // false.
            if (_MaxCount == null)
                _MaxCount = GetConfigValue("SellingWithItemCount", typeof(int), 10);
            // Each check runs only when the tag left the value unset, so tag attributes always win
            // over config.
            if (_SaleRange == null)
                _SaleRange = GetConfigValue("SellingWithItemSaleRange", typeof(int), 10);
            if (_Range == String.Empty)
                _Range = (string)GetConfigValue("SellingWithItemRange", typeof(string), "all");
            if (_Random == null)
                _Random = GetConfigValue("Random", typeof(bool), false);
            // An explicit Ordering attribute of "inherited" skips this config read but still
            // reaches the branch below.
            if (_Ordering == String.Empty)
                _Ordering = (string)GetConfigValue("Ordering", typeof(string), "false");
            // "inherited" takes the shop-wide ordering and descending flag; this must come before
            // the Desceding fallback below.
            if (_Ordering.ToLower() == "inherited")
            {
                // The Basic1 value is cast to string; the descending flag is requested as bool,
                // with false as the fallback.
                _Ordering  = (string)SM.GetConfigValue(EnumSM.ConfigSections.Basic1.ToString(), EnumSM.Basic1.ImplicitOrdering.ToString());
                _Desceding = SM.GetConfigValue(EnumSM.ConfigSections.Basic1.ToString(), EnumSM.Basic1.IsDescOrdering.ToString(), typeof(bool), false);
            }
            // A tag value "true" is kept as a string, while a config value becomes a bool.
            // Desceding then reads them as "true" and "True" respectively.
            if (_Desceding == null)
                _Desceding = GetConfigValue("Desceding", typeof(bool), false);
        }

        /// <summary>
        /// ReadConfig must run before base child creation so the resolved values are used.
        /// </summary>
        protected override void CreateChildControls()
        {
            ReadConfig();
            base.CreateChildControls();
        }
    }
}
