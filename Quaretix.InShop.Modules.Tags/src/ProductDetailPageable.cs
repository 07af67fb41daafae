/*
 * Shows a single product detail that can page through a product list. CreateChildControls first
 * builds ordering settings from the current display configuration, then processes the collection
 * tag once, taking the page index from SM and keeping the collection and page count. If page
 * listing is off in the Detail configuration, the collection is empty, or the selected product
 * differs from the collection's current item, the collection is removed from SM and only the tag
 * body is rendered; otherwise the base class builds the paged view. SetCurrentItem and
 * ResetCurrentItem publish or clear the current product on SM.
 */
using System;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using System.ComponentModel;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:ProductDetailPageable runat=server></{0}:ProductList>")]
    public class ProductDetailPageable : InShopBaseCollectionTagProvider {

        /// <summary>
        /// Set after the first DoProcessCollectionTag call, so later calls do nothing.
        /// </summary>
        private bool isProcessed = false;   // je první tag navázán na stránkovatelný seznam
        private string _Ordering = string.Empty;
        private string _PreOrdering = string.Empty;
        private string _Descending;

        private string _Config = string.Empty;

        public override int PageSize {
            get {
                return 1; // na detailu produktu je vždy 1 produkt
            }
            set {
                //nic se tím neprovádí
            }
        }

        public override string CollectionItem {
            get { return "GetProduct"; }
        }

        public override string CollectionAction {
            get { return "DoViewProductDetail"; }
        }

        public override string ParentCollectionAction {
            get { return "DoChangeLevel"; }
        }

        protected override void DoProcessCollectionTag() {
            InshopCollectionItem colEntry = null;

            if (!isProcessed) {
                // PageIdx is set before processing, so the tag is processed at the product detail
                // page index SM keeps.
                PageIdx = SM.ProductDetailPageIndex;
                identity = SM.ProcessCollectionTag(this.GetType().Name, CollectionItem,
                    string.Empty, SM.GetTagParams(this), out colEntry);
                if (colEntry != null) {
                    DataSource = colEntry.Collection;
                    PageCount = colEntry.PageCount;
                    // Fills ActualSelectedProduct only when it is empty; an existing selection is
                    // kept and compared with the current item below.
                    if (SM.ActualSelectedProduct == null)
                        SM.ActualSelectedProduct = (SelectedProduct)DataSource.CurrentItem();
                }
                // Marked processed even when colEntry is null, so a lookup that found nothing is
                // not repeated.
                isProcessed = true;
            }
         }

        private object GetConfigValue(string Property, Type Type, object DefaultValue) {
            return SM.GetConfigValue(_Config, Property, Type, DefaultValue);
        }

        protected override void CreateChildControls() {
            ReadConfig();	//nastaveni hodnot
            DoProcessCollectionTag();

            // A missing Detail PageListing value counts as false and takes the fallback branch.
            bool pageListing = (bool)SM.GetConfigValue("Detail", "PageListing", typeof(bool), false);
            if (
					// pokud je v InSHOPu definováno podle čeho se má tento výpis stránkovat 
					// a položka není z pozadovaného seznamu položek

					!pageListing 
					|| DataSource == null 
					|| DataSource.Count == 0 
					|| (SM.ActualSelectedProduct != null 
						&& SM.ActualSelectedProduct.IDProduct != ((SelectedProduct)DataSource.CurrentItem()).IDProduct)
				)
			{
				// Drops the collection registered under identity so SM keeps no paged list for
				// this tag.
				SM.RemoveCollectionFromTable(identity);
				if (TagBody != null) {
					// The tag body is instantiated in a plain container, without the paging of the
					// base class.
					Container container = new Container();
					TagBody.InstantiateIn(container);
					Controls.Add(container);
				}
            } else {
                base.CreateChildControls();
            }
        }

        public string Ordering {
            get { return _Ordering; }
            set { _Ordering = value; }
        }

        public string Descending {
            get { return _Descending; }
            set { _Descending = value; }
        }

        private void ReadConfig() {
            _Config = string.Empty;
            if (_Config == string.Empty)
                _Config = (((IInShopBasePage)this.Page).ShopManager.ActualProductListDisplayType);

            // With no display type, all ordering values keep what the tag set.
            if (_Config != string.Empty) {
                bool defaultOrdering = false;
				
                _PreOrdering = (string)GetConfigValue("PreOrdering", typeof(string), "none");
                // "inherited" in any case is resolved from the Basic1 configuration, defaulting to
                // "none".
                if (_PreOrdering.ToLower() == "inherited") {
                    _PreOrdering = (string)SM.GetConfigValue("Basic1", "PreOrdering", typeof(string), "none");
                }

                // Only an empty Ordering is read from configuration; a tag value is kept and
                // counts as non-default unless it is "inherited".
                if (_Ordering == string.Empty) {
                    _Ordering = (string)GetConfigValue("Ordering", typeof(string), string.Empty);
                    defaultOrdering = true;
                }
                if (_Ordering.ToLower() == "inherited") {
                    // Inherited ordering takes Basic1 ImplicitOrdering and Basic1 IsDescOrdering,
                    // replacing any Descending set on the tag.
                    _Ordering = (string)SM.GetConfigValue("Basic1", "ImplicitOrdering");
                    defaultOrdering = true;
                    _Descending = (string)SM.GetConfigValue("Basic1", "IsDescOrdering", typeof(string), "false");

                }

                if (string.IsNullOrEmpty(_Descending)) {
                    // Read from the display configuration only when no direction is known yet.
                    _Descending = (string)GetConfigValue("Desceding", typeof(string), string.Empty);
                }
                if (defaultOrdering) {
                    // Example: PreOrdering "stock", Ordering "price" and Descending "false" give
                    // Ordering "stock;price" and Descending "true;false", so pre-ordering is the
                    // first, descending key.
                    if (_PreOrdering != string.Empty && _PreOrdering.ToLower() != "none") {
                        _Ordering = _PreOrdering + ";" + _Ordering;
                        _Descending = "true;" + _Descending;
                    }
                }
            }
        }

        protected override void SetCurrentItem(IInShopCollection DataSource) {
            // The current item is cast to SelectedProduct; an item of another type throws.
            SM.CurrentProductItem = (SelectedProduct)DataSource.CurrentItem();
        }

        protected override void ResetCurrentItem() {
            SM.CurrentProductItem = null;
        }
    }
}
