/*
 * Base tag for product selections driven by a named configuration section; its items are produced
 * by the GetProduct tag. Most attribute values are stored as objects or nullable values so that
 * null means the tag did not set them. Before the base builds its child controls, ReadConfig fills
 * unset values from the section named by Config, falling back to fixed defaults, and copies a
 * numeric MaxCount into PageSize. SetCurrentItem and ResetCurrentItem publish or clear the current
 * product on SM.
 */
using System;
using Quaretix.InShop.ShopManager;
using System.ComponentModel;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.Modules {
	/// <summary>
	/// Základní třída pro výběr dle uživatelských preferencí
	/// </summary>
    public class UserSelection : InshopBaseSubCollectionProvider {
        /// <summary>
        /// Object fields stay null until set by the tag or ReadConfig; their getters turn null into
        /// an empty string through Convert.ToString.
        /// </summary>
        private object _SaleRange = null;
        /// <summary>
        /// An empty Config makes ReadConfig do nothing, leaving every unset value null or empty.
        /// </summary>
        private string _Config = string.Empty;
        private string _Type = string.Empty;
        private string _Range = string.Empty;
        private object _LevelID = null;
        private object _Random = null;
        private object _MaxOld = null;
        private object _WithPicture = null;
        private object _ShowHidden = null;
        private object _MaxCount = null;
        private string _Ordering;
        /// <summary>
        /// Null means no direction was given; the Descending getter then reports false.
        /// </summary>
        private bool? _Descending;
        private object _ProducerID;

        public override string CollectionItem {
            get { return "GetProduct"; }
        }

        [Bindable(true)]
        public string Config {
            get { return _Config; }
            set { _Config = value; }
        }

        [Bindable(true)]
        public string SaleRange {
            get { return Convert.ToString(_SaleRange); }
            set { _SaleRange = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string Type {
            get { return _Type; }
            set { _Type = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string Range {
            get { return _Range; }
            set { _Range = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string Level {
            get { return Convert.ToString(_LevelID); }
            set { _LevelID = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string Ordering {
            get { return _Ordering; }
            set { _Ordering = value; }
        }

        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public bool Descending {
            get {
                // Null gives false; any other value is returned unchanged after the round trip
                // through text.
                return _Descending == null ? Boolean.Parse("false") : Boolean.Parse(_Descending.ToString());
            }
            set { _Descending = value; }
        }
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string ProducerID {
            get { return Convert.ToString(_ProducerID); }
            set { _ProducerID = value; }
        }
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string Random {
            get { return Convert.ToString(_Random); }
            set { _Random = value; }
        }
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string MaxOld {
            get { return Convert.ToString(_MaxOld); }
            set { _MaxOld = value; }
        }
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string WithPicture {
            get { return Convert.ToString(_WithPicture); }
            set { _WithPicture = value; }
        }
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string ShowHidden {
            get { return Convert.ToString(_ShowHidden); }
            set { _ShowHidden = value; }
        }
        [Bindable(true)]
        [ParsingType(ParseType.SHOPTAG)]
        public string MaxCount {
            get { return Convert.ToString(_MaxCount); }
            set {
                _MaxCount = value;
                int v;
                // A numeric value also sets PageSize at once: "5" gives PageSize 5, while "abc" is
                // stored but leaves PageSize as it was.
                if (int.TryParse(_MaxCount.ToString(), out v))
                    this.PageSize = v;
            }
        }

        protected override void CreateChildControls() {
            // Configuration values must be in place before the base builds the list.
            ReadConfig();
            base.CreateChildControls();
        }

        private object GetConfigValue(string Property, Type Type, object DefaultValue) {
            object o = SM.GetConfigValue(_Config, Property);
            // Only a value of exactly the requested type is used; if ItemsCount came back as the
            // text "5", it is not an int and the default 10 applies.
            if (o != null && o.GetType() == Type)
                return o;
            else
                return DefaultValue;
        }

        private void ReadConfig() {
            if (_Config != string.Empty) {
                // Type falls back to the section's Mark, then to "new".
                if (string.IsNullOrEmpty(_Type))
                    _Type = (string)GetConfigValue("Mark", typeof(string), "new");
                // MaxCount falls back to ItemsCount, default 10.
                if (_MaxCount == null)
                    _MaxCount = GetConfigValue("ItemsCount", typeof(int), 10);
                int v;
                // The getter turns the stored value into text, so both a tag string and a
                // configured int reach PageSize here; int 10 becomes "10" and PageSize 10.
                if (int.TryParse(MaxCount, out v))
                    this.PageSize = v;
                if (_WithPicture == null)
                    _WithPicture = (bool)GetConfigValue("WithPicture", typeof(bool), false);
                // Range falls back to "all"; Random below falls back to false.
                if (string.IsNullOrEmpty(_Range))
                    _Range = (string)GetConfigValue("Range", typeof(string), "all");
                if (_Random == null)
                    _Random = (bool)GetConfigValue("Random", typeof(bool), false);
                // An empty ordering falls back to the section's "ordering" key, then to the text
                // "ordering".
                if (string.IsNullOrEmpty(_Ordering))
                    _Ordering = (string)GetConfigValue("ordering", typeof(string), "ordering");
                // For "inherited" in any case, a topsale type gets no ordering; other types take
                // Basic1 ImplicitOrdering and IsDescOrdering.
                if (_Ordering == null || _Ordering.Equals("inherited", StringComparison.OrdinalIgnoreCase)) {
                    if (_Type.ToLower() == "topsale") {
                        _Ordering = string.Empty;
                    } else {
                        _Ordering = (string)SM.GetConfigValue("Basic1", "ImplicitOrdering");
                        // A missing Basic1 IsDescOrdering means ascending.
                        _Descending = Convert.ToBoolean(SM.GetConfigValue("Basic1", "IsDescOrdering"));
                    }
                }
                // Runs after the inherited branch, so the section's own Descending is used only
                // when neither the tag nor Basic1 supplied a direction.
                if (_Descending == null)
                    _Descending = (bool)GetConfigValue("Descending", typeof(bool), false);
                // MaxOld defaults to 0 and SaleRange to 100 when the section holds no int value
                // for them.
                if (_MaxOld == null)
                    _MaxOld = GetConfigValue("MaxOld", typeof(int), 0);
                if (_SaleRange == null)
                    _SaleRange = GetConfigValue("SaleRange", typeof(int), 100);
            }
        }

        protected override void SetCurrentItem(IInShopCollection DataSource) {
            // The current item is cast to SelectedProduct; an item of another type throws.
            SM.CurrentProductItem = (BusinessLayer.SelectedProduct)DataSource.CurrentItem();
        }

        protected override void ResetCurrentItem() {
            SM.CurrentProductItem = null;
        }
    }
}
