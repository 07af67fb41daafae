/*
 * Draws paging links for a product collection. It resolves an .ascx layout through the ShopManager
 * and instantiates it into a LayoutContainer. It then finds the IncludeLinkedImage controls with
 * IDs First, Previous, Next, Last and Up, and sets their target URLs and images. Each link is
 * built in one of three modes: stepping through products in detail view, friendly "dochangelevel"
 * URLs for unfiltered category paging, or plain query-string URLs with action and pageindex. Page
 * indexes are 1-based. The action names come from the nearest ancestor
 * InShopBaseCollectionTagProvider, so the Pager must sit inside one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using IO = System.IO;

using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using UrlPath = Quaretix.InShop.Modules.UrlPath;

namespace Quaretix.InShop.Modules {
	/// <summary>
	/// Summary description for Pager.
	/// </summary>
	public class Pager : WebControl, INamingContainer {
		/// <summary>
		/// Holds the instantiated template; AddLinks searches it for the link controls.
		/// </summary>
		LayoutContainer container;

		/// <summary>
		/// These stay null when the template has no control with the matching ID, and the link is
		/// then skipped.
		/// </summary>
		protected IncludeLinkedImage First;
		protected IncludeLinkedImage Previous;
		protected IncludeLinkedImage Next;
		protected IncludeLinkedImage Last;
		protected IncludeLinkedImage Up;

		/// <summary>
		/// Captured in OnInit and again in CreateChildControls. PageIdx and GetParentCollPageIdx
		/// cast it to IInShopBasePage, so the handling page must implement that interface.
		/// </summary>
		private Page page;
		private ShopManager.ShopManager _SM;
		private ITemplate layout;

		/// <summary>
		/// A relative name at first; CreateChildControls replaces it with the path returned by
		/// GetTemplatePath.
		/// </summary>
		private string _templatePath = "Pager.ascx";
		/// <summary>
		/// Appended after an added "&amp;" exactly as given, with no encoding, so it must already
		/// be a valid query fragment such as "a=1&amp;b=2".
		/// </summary>
		private string _ParamsToUrl = string.Empty;

		public Pager()
			: base() {
		}

		#region ShopManager

		/// <summary>
		/// Lazily taken from the current page when it is a shop page; otherwise a fresh ShopManager is
		/// created, so state set on the page's manager is not seen there.
		/// </summary>
		public ShopManager.ShopManager SM {
			get {
				if (_SM == null) {
					if (HttpContext.Current.Handler is IInShopBasePage) _SM = ((Page)HttpContext.Current.Handler as IInShopBasePage).ShopManager;
					else _SM = new ShopManager.ShopManager();
				}
				return _SM;
			}
		}

		#endregion

		#region Controls templates

		[Category("Appearance")]
		[DefaultValue("Pager.ascx")]
		[Bindable(true)]
		public string TemplatePath {
			get { return _templatePath; }
			set {
				_templatePath = value;
			}
		}

		[TemplateContainer(typeof(LayoutContainer))]
		public ITemplate Layout {
			set { layout = value; }
			get { return layout; }
		}

		/// <summary>
		/// Any access to Controls, including from Render, builds the template and its links first.
		/// </summary>
		public override ControlCollection Controls {
			get {
				EnsureChildControls();
				return base.Controls;
			}
		}

		#endregion

		public int PageCount {
			get { return SM.ActualCollectionPageCount; }
		}

		/// <summary>
		/// Read through the page's own ShopManager, unlike PageCount which uses SM.
		/// </summary>
		public int PageIdx {
			get { return ((IInShopBasePage)page).ShopManager.ActualCollectionPageIndex; }
		}

		/// <summary>
		/// Left empty so no wrapper element is written around the template's markup.
		/// </summary>
		public override void RenderBeginTag(HtmlTextWriter writer) {

		}

		public override void RenderEndTag(HtmlTextWriter writer) {

		}

		#region Parameters In Url

		public string ParamsToUrl {
			get { return _ParamsToUrl; }
			set { _ParamsToUrl = value; }
		}
		#endregion

		/// <summary>
		/// Children are built before base.OnInit, so the template's controls exist as early as
		/// initialisation.
		/// </summary>
		protected override void OnInit(EventArgs e) {
			page = HttpContext.Current.CurrentHandler as Page;

			EnsureChildControls();
			base.OnInit(e);
		}

		protected override void CreateChildControls() {
			// The current template is saved here and restored in finally, so the temporary switch
			// below never outlasts this method, even if loading throws.
			string curTempl = SM.CurrentTemplate;
			try {
				if (page == null) page = HttpContext.Current.CurrentHandler as Page;
				Controls.Clear();

				container = new LayoutContainer();

				// The resolved path overwrites TemplatePath, so a later call passes the resolved
				// path back into GetTemplatePath.
				TemplatePath = SM.GetTemplatePath(TemplatePath, GlobalConstants.TemplatePosition.MAINBAR, SM.ActualTemplateSetDirectory);

				// When the file is missing, any Layout set from markup is used instead. With
				// neither, nothing is rendered and no links are set.
				if (IO.File.Exists(page.Server.MapPath(TemplatePath))) {
					SM.CurrentTemplate = TemplatePath;
					Layout = page.LoadTemplate(TemplatePath);
				}
				if (Layout != null) {
					Layout.InstantiateIn(container);
					Controls.Add(container);

					// добавим ссылки
					AddLinks(container);
				}

			} finally {
				SM.CurrentTemplate = curTempl;
			}
		}

		protected override void Render(HtmlTextWriter writer) {
			EnsureChildControls();
			base.Render(writer);
		}

		/// <summary>
		/// A depth-first search: each child's ID is checked before the search descends into it, and
		/// the first match in that order wins. It returns null when no control matches.
		/// </summary>
		private Control FindControlRecursiveDown(Control container, string id) {
			if (container.ID == id) return container;

			foreach (Control ctl in container.Controls) {
				if (ctl.ID == id) return ctl;
				else if (ctl.HasControls()) {
					Control foundCtl = FindControlRecursiveDown(ctl, id);
					if (foundCtl != null && foundCtl.ID == id) return foundCtl;
				}
			}
			return null;
		}

		/// <summary>
		/// IsSubclassOf is strict, so a control whose type is exactly RequestedBaseType does not
		/// match. If no ancestor matches, the walk reaches a null Parent and throws.
		/// </summary>
		protected Control FindControlRecursiveUp(Control ctrl, Type RequestedBaseType) {
			Control ctrlParent = null;
			if (ctrl.GetType().IsSubclassOf(RequestedBaseType)) return ctrl;
			ctrlParent = FindControlRecursiveUp(ctrl.Parent, RequestedBaseType);
			return ctrlParent;
		}

		private void AddLinks(Control container) {

			InShopBaseCollectionTagProvider collectionProvider = (InShopBaseCollectionTagProvider)FindControlRecursiveUp(this, typeof(InShopBaseCollectionTagProvider));

			string actionname = collectionProvider.CollectionAction;
			string parentaction = collectionProvider.ParentCollectionAction;

			First = (IncludeLinkedImage)FindControlRecursiveDown(container, "First");
			Previous = (IncludeLinkedImage)FindControlRecursiveDown(container, "Previous");
			Next = (IncludeLinkedImage)FindControlRecursiveDown(container, "Next");
			Last = (IncludeLinkedImage)FindControlRecursiveDown(container, "Last");
			Up = (IncludeLinkedImage)FindControlRecursiveDown(container, "Up");

			string tmpltStr = string.Empty;
			string viewStr = string.Empty;

			// Template takes precedence over ViewType, so at most one of the two is carried over
			// into the links. Both are URL-encoded.
			if (HttpContext.Current.Request.QueryString["Template"] != null) tmpltStr = "&template=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["Template"]);
			else if (HttpContext.Current.Request.QueryString["ViewType"] != null) viewStr = "&viewtype=" + HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["ViewType"]);

			string cleanUrl = CleanUrl();

			string paramsStr = string.Empty;
			if (!string.IsNullOrEmpty(_ParamsToUrl)) paramsStr = "&" + _ParamsToUrl;

			// This call may rewrite actionname: "dochangelevel" with active search filters becomes
			// "dosearch" and uses query-string paging.
			bool levelpaging = IsLevelPaging(SM, ref actionname);
			// isDetail is computed before the empty-action fallback below. The detail branches
			// inside the query-string paths are therefore reached only when actionname was empty
			// and CurrectAction is "doviewproductdetail".
			bool isDetail = actionname.ToLower() == "doviewproductdetail";

			if (string.IsNullOrEmpty(actionname)) actionname = SM.CurrectAction;

			// A single table is shared by all five links. Entries such as pageindex and itemIdx
			// written for one link remain when the next link's URL is built, and each link
			// overwrites them.
			Hashtable param = SM.BasicSearchQueryForListing;

			// first
			if (First != null) {
				// First is enabled on every page except page 1.
				if (PageIdx != 1) {
					if (isDetail) {
						// detail projiten coupled coll
						string identOfColl = SM.GetCollectionIdentity("getproduct");
						SelectedProductCollection collDetailedProduct = SM.GetCollectionByKey(identOfColl) as SelectedProductCollection;

						if (collDetailedProduct != null) {
							// In detail view, "page" means item position. The first link always
							// targets item 0 of the coupled "getproduct" collection.
							int newIndex = 0;
							param["itemIdx"] = 0;
							First.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, collDetailedProduct[newIndex], "doviewproductdetail", param);
							First.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(First.SuccImg);
						}
					} else if (!levelpaging) {
						if (actionname.ToLower() != "doviewproductdetail") First.NavigateUrl = cleanUrl + "?action=" + actionname + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=1" + tmpltStr + viewStr + paramsStr;
						else {
							param["pageindex"] = 1;
							First.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.ActualDetailedProduct, "doviewproductdetail", param);
						}
					} else {
						// In level paging the ordering entries are copied into param so the
						// friendly URL keeps the sort order. The template, view and extra
						// parameters are appended after the friendly URL.
						param["pageindex"] = 1;
						// _SM can be read directly because SM was already read above and has set
						// the field.
						if (_SM.OrderingQueryString != null) {
							foreach (string p in _SM.OrderingQueryString.Keys) {
								param[p] = _SM.OrderingQueryString[p];
							}
						}
						if (_SM.OrderingTypeQueryString != null) {
							foreach (string p in _SM.OrderingTypeQueryString.Keys) {
								param[p] = _SM.OrderingTypeQueryString[p];
							}
						}
						First.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", param) + tmpltStr + viewStr + paramsStr;
					}

					First.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(First.SuccImg);
				} else {
					// On a boundary page the link is disabled and shows its alternate image.
					First.Disabled = true;
					First.UseAlt = true;
					First.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(First.AltImg);
				}
			}

			// previous
			if (Previous != null) {
				if (PageIdx != 1) {
					if (isDetail) {
						// detail projiten coupled coll
						string identOfColl = SM.GetCollectionIdentity("getproduct");
						SelectedProductCollection collDetailedProduct = SM.GetCollectionByKey(identOfColl) as SelectedProductCollection;

						if (collDetailedProduct != null) {
							// PageIdx is never 1 here, so newIndex is PageIdx - 1. For PageIdx 3,
							// newIndex is 2 and itemIdx is 1, which selects
							// collDetailedProduct[1], the item shown before the current one.
							int newIndex = PageIdx != 1 ? PageIdx - 1 : 1;
							param["itemIdx"] = newIndex - 1;
							Previous.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, collDetailedProduct[newIndex - 1], "doviewproductdetail", param);
							Previous.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Previous.SuccImg);
						}
					} else if (!levelpaging) {
						if (actionname.ToLower() != "doviewproductdetail") Previous.NavigateUrl = cleanUrl + "?action=" + actionname + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + Convert.ToString(PageIdx != 1 ? PageIdx - 1 : 1) + tmpltStr + viewStr + paramsStr;
						else {
							param["pageindex"] = PageIdx != 1 ? PageIdx - 1 : 1;
							Previous.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.ActualDetailedProduct, "doviewproductdetail", param);
						}

						Previous.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Previous.SuccImg);
					} else {
						if (_SM.OrderingQueryString != null) {
							foreach (string p in _SM.OrderingQueryString.Keys) {
								param[p] = _SM.OrderingQueryString[p];
							}
						}
						if (_SM.OrderingTypeQueryString != null) {
							foreach (string p in _SM.OrderingTypeQueryString.Keys) {
								param[p] = _SM.OrderingTypeQueryString[p];
							}
						}
						param["pageindex"] = PageIdx != 1 ? PageIdx - 1 : 1;
						Previous.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", param) + tmpltStr + viewStr + paramsStr;
					}

				} else {
					Previous.Disabled = true;
					Previous.UseAlt = true;
					Previous.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Previous.AltImg);
				}
			}

			// next
			if (Next != null) {
				// Next and Last are disabled only when PageIdx equals PageCount.
				if (PageIdx != PageCount) {
					if (isDetail) {
						// detail projiten coupled coll
						string identOfColl = SM.GetCollectionIdentity("getproduct");
						SelectedProductCollection collDetailedProduct = SM.GetCollectionByKey(identOfColl) as SelectedProductCollection;

						if (collDetailedProduct != null) {
							// PageIdx is below PageCount here, so for PageIdx 3 newIndex is 4 and
							// itemIdx is 3, the zero-based index of the following item.
							int newIndex = PageIdx != PageCount ? PageIdx + 1 : PageCount;
							param["itemIdx"] = newIndex - 1;
							Next.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, collDetailedProduct[newIndex - 1], "doviewproductdetail", param);
							Next.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Next.SuccImg);
						}
					} else if (!levelpaging) {
						if (actionname.ToLower() != "doviewproductdetail") Next.NavigateUrl = cleanUrl + "?action=" + actionname + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + Convert.ToString(PageIdx != PageCount ? PageIdx + 1 : PageCount) + tmpltStr + viewStr + paramsStr;
						else {
							param["pageindex"] = PageIdx != PageCount ? PageIdx + 1 : PageCount;
							Next.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.ActualDetailedProduct, "doviewproductdetail", param);
						}
						Next.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Next.SuccImg);
					} else {
						if (_SM.OrderingQueryString != null) {
							foreach (string p in _SM.OrderingQueryString.Keys) {
								param[p] = _SM.OrderingQueryString[p];
							}
						}
						if (_SM.OrderingTypeQueryString != null) {
							foreach (string p in _SM.OrderingTypeQueryString.Keys) {
								param[p] = _SM.OrderingTypeQueryString[p];
							}
						}
						param["pageindex"] = PageIdx != PageCount ? PageIdx + 1 : PageCount;
						Next.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", param) + tmpltStr + viewStr + paramsStr;
					}
				} else {
					Next.Disabled = true;
					Next.UseAlt = true;
					Next.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Next.AltImg);
				}
			}

			// last
			if (Last != null) {
				if (PageIdx != PageCount) {
					if (isDetail) {
						// detail projiten coupled coll
						string identOfColl = SM.GetCollectionIdentity("getproduct");
						SelectedProductCollection collDetailedProduct = SM.GetCollectionByKey(identOfColl) as SelectedProductCollection;

						if (collDetailedProduct != null) {
							// With PageCount 10, itemIdx is 9, the last item of the coupled
							// collection.
							int newIndex = PageCount;
							param["itemIdx"] = newIndex - 1;
							Last.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, collDetailedProduct[newIndex - 1], "doviewproductdetail", param);
							Last.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Last.SuccImg);
						}
					} else if (!levelpaging) {
						if (actionname.ToLower() != "doviewproductdetail") Last.NavigateUrl = cleanUrl + "?action=" + actionname + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + PageCount.ToString() + tmpltStr + viewStr + paramsStr;
						else {
							param["pageindex"] = PageCount;
							Last.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.ActualDetailedProduct, "doviewproductdetail", param);
						}
						Last.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Last.SuccImg);
					} else {
						if (_SM.OrderingQueryString != null) {
							foreach (string p in _SM.OrderingQueryString.Keys) {
								param[p] = _SM.OrderingQueryString[p];
							}
						}
						if (_SM.OrderingTypeQueryString != null) {
							foreach (string p in _SM.OrderingTypeQueryString.Keys) {
								param[p] = _SM.OrderingTypeQueryString[p];
							}
						}
						param["pageindex"] = PageCount;
						Last.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", param) + tmpltStr + viewStr + paramsStr;
					}

				} else {
					Last.Disabled = true;
					Last.UseAlt = true;
					Last.ImageUrl = UrlPath.MakeVirtualPathAppAbsolute(Last.AltImg);
				}
			}

			// up
			if (Up != null && parentaction != "") {
				// Up repeats the level-paging test for the parent action. Unlike IsLevelPaging, it
				// never rewrites the parent action to "dosearch".
				levelpaging = parentaction.ToLower() == "dochangelevel" && !SM.SearchFilters.HasConstraints && !SM.SearchFilters.HasParamsConstraints;
				if (levelpaging) {
					// The table is cleared so the friendly URL back to the level carries only the
					// parent's page index and no state left by the other links.
					param.Clear();
					param["pageindex"] = GetParentCollPageIdx().ToString();
					Up.NavigateUrl = ShopManager.ShopManager.CreateFriendlyUrl(SM, SM.SelectedLevel, "dochangelevel", param) + tmpltStr + viewStr + paramsStr;
				}
				else Up.NavigateUrl = cleanUrl + "?action=" + parentaction + SM.BasicSearchQueryForListingAsString + SM.OrderingQueryStringAsString + SM.OrderingTypeQueryStringAsString + "&pageindex=" + GetParentCollPageIdx().ToString() + tmpltStr + viewStr + paramsStr;
			}

		}

		/// <summary>
		/// An example: "DoChangeLevel" with no filter constraints returns true and leaves action
		/// unchanged. The same action with constraints returns false and sets action to "dosearch".
		/// Any other action returns false unchanged.
		/// </summary>
		public static bool IsLevelPaging(IBaseShopManager SM, ref string action) {
			bool levelpaging = action.ToLower() == "dochangelevel" && !SM.SearchFilters.HasConstraints && !SM.SearchFilters.HasParamsConstraints;
            if (!levelpaging && action.ToLower() == "dochangelevel") action = "dosearch";
			return levelpaging;
		}

		/// <summary>
		/// This strips the query string from the request URL. Without a query, Query is empty,
		/// IndexOf returns 0, and the URL is kept whole because pos must be positive.
		/// </summary>
		private string CleanUrl() {
			Uri url = HttpContext.Current.Request.Url;

			string u = url.AbsoluteUri;
			string q = url.Query;
			int pos = u.IndexOf(q);
			if (pos > 0) u = u.Remove(pos); // clean url (bez query string)

			Uri newUrl = new Uri(u);
			return newUrl.ToString();
		}

		/// <summary>
		/// vrati index master stranky odpovidajici stranku detail projitu
		/// </summary>
		/// <returns>index stranky</returns>
		private int GetParentCollPageIdx() {
			// This maps the current detail item to its page in the parent list. For example,
			// itemIdx 24 with pageSize 10 gives ceil(25 / 10) = 3. A page size of 0 or less
			// returns 0.
			int pageidx = 0;
			int itemIdx = ((IInShopBasePage)page).ShopManager.ActualCollectionItemIndex;
			int pageSize = ((IInShopBasePage)page).ShopManager.ActualCollectionPageSize;
			if (pageSize > 0) {
				double pageIdxD = Math.Ceiling((((double)itemIdx) + 1) / ((double)pageSize));
				pageidx = Convert.ToInt32(pageIdxD);
			}
			return pageidx;
		}
	}

	public class PageListing {

		public PageListing()
			: base() {

		}
	}
}
