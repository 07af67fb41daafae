/*
 * Lists items linked to a product as a sub-collection tag, rendering each with the GetLinkedItem
 * item tag. Several markup attributes are held as object so that null means not given.
 * CreateChildControls runs ReadConfig first, which fills each unset value from the configuration
 * section named SelectLinked plus the Type number, falling back to fixed defaults. SetCurrentItem
 * and ResetCurrentItem set and clear the shop manager's current product while items render.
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
    /// Definice modulu SelectLinked
    /// </summary>
    [ToolboxData("<{0}:SelectLinked runat=server></{0}:SelectLinked>")]
    public class SelectLinked : InshopBaseSubCollectionProvider
    {
        /// <summary>
        /// Defaults to 100 items per page; markup may override it.
        /// </summary>
        private int _PageSize = 100;

        public override int PageSize { get => _PageSize; set => _PageSize = value; }

        private string _IDProduct;
        /// <summary>
        /// Null means not given in markup, which lets ReadConfig fill it. The string getters turn
        /// null into an empty string through Convert.ToString.
        /// </summary>
        private object _MaxCount = null;
        private string _Ordering = String.Empty;
        private object _Random = null;
        private string _LevelID = null;
        private object _Producer = null;
        /// <summary>
        /// Also null until markup or ReadConfig sets it. It may end up holding a string from markup
        /// or a bool from configuration.
        /// </summary>
        private object _Desceding;
        private bool _ShowHidden = false;
        private string _range = String.Empty;

        /// <summary>
        /// Selects the configuration section. Example: Type 2 makes GetConfigValue read section
        /// "SelectLinked2".
        /// </summary>
        private int _Type;
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
        public string IDProduct
        {
            get { return _IDProduct; }
            set { _IDProduct = value; }
        }
        [System.ComponentModel.Bindable(true)]
        [ParsingType(ParseType.TEXT)]
        public string MaxCount
        {
            get
            {
                return Convert.ToString(_MaxCount);
            }
            set
            {
                _MaxCount = value;
            }
        }
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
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
        [ParsingType(ParseType.TEXT)]
        [System.ComponentModel.Bindable(true)]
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
        public string IDLevel
        {
            get
            {
                return _LevelID;
            }
            set
            {
                _LevelID = value;
            }
        }
        [System.ComponentModel.Bindable(true)]
        [ParsingType(ParseType.TEXT)]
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
        [System.ComponentModel.Bindable(true)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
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
                return _range;
            }
            set
            {
                _range = value;
            } 
        }

        public override string CollectionItem
        {
            get
            {
                return "GetLinkedItem";
            }
        }

        private object GetConfigValue(string Property, System.Type Type, object DefaultValue) {
            // Returns the configured value only when its runtime type is exactly Type. A missing
            // value, or one of another type, yields DefaultValue. Example: a Count stored as int 5
            // gives 5, while one stored as the string "5" gives the default 10.
            object val = (Page as IInShopBasePage).ShopManager.GetConfigValue("SelectLinked" + _Type.ToString(), Property);

            if (val != null && val.GetType() == Type)
                return val;

            return DefaultValue;
        }
        /// <summary>
        /// Zde se nacita konfigurace controlu
        /// </summary>
        private void ReadConfig()
        {
            // Count defaults to 10 when neither markup nor configuration supplies an int.
            if (_MaxCount == null)
                _MaxCount = GetConfigValue("Count", typeof(int), 10);
            // The default here is the string "false", while a configured value must be a bool. The
            // Random getter therefore returns "True" or "False" from configuration, or "false"
            // from the default.
            if (_Random == null)
                _Random = GetConfigValue("Random", typeof(bool), "false");
            if (_Ordering == String.Empty)
                _Ordering = (string)GetConfigValue("Ordering", typeof(string), string.Empty);
            // "inherited" in any case takes ordering and descending from the Basic1 section and
            // overwrites any Desceding given in markup.
            if (_Ordering.ToLower() == "inherited")
            {
                _Ordering  = (string)SM.GetConfigValue(EnumSM.ConfigSections.Basic1.ToString(), EnumSM.Basic1.ImplicitOrdering.ToString());
                _Desceding = SM.GetConfigValue(EnumSM.ConfigSections.Basic1.ToString(), EnumSM.Basic1.IsDescOrdering.ToString(), typeof(bool), false);
            }
            // Configuration is consulted only if neither markup nor the inherited branch supplied
            // a value.
            if (_Desceding == null)
                _Desceding = GetConfigValue("Desceding", typeof(bool), false);

            if (_range == String.Empty)
                _range = (string)GetConfigValue("Range", typeof(string), "all");
            // GetConfigValue already defaults to "all", so this second check covers a configured
            // value that is an empty string.
            if (_range == String.Empty)
                _range = "all";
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
            // The cast throws for items that are not SelectedProduct.
            SM.CurrentProductItem = (SelectedProduct)DataSource.CurrentItem();
        }
        /// <summary>
        /// ResetCurrentItem
        /// </summary>
        protected override void ResetCurrentItem()
        {
            // Clears the current product so it does not stay set after this list.
            SM.CurrentProductItem = null;
        }


        protected override void CreateChildControls()
        {
            // ReadConfig runs before the base call, so every default is filled before
            // base.CreateChildControls runs.
            ReadConfig();
            base.CreateChildControls();
        }
    }
}
