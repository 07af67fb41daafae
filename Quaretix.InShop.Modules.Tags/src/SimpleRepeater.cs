/*
 * Templated repeater that binds to no data source. It instantiates ItemTemplate a set number of
 * times, or once for each position listed in ItemSet, between optional header and footer
 * templates. Each copy sits in a SimpleRepeaterItem naming container that exposes a 1-based Index
 * and the Total for binding expressions inside the templates. Children are built on demand, for
 * example by DataBind, and neither control renders an outer tag.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    #region SimpleRepeater class 

    public class SimpleRepeater : WebControl, INamingContainer
    {
        private ShopManager.ShopManager _SM;

        public SimpleRepeater()
            : base()
        {
        }

        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    Page p = HttpContext.Current.CurrentHandler as Page;
                    if (p is IInShopBasePage)
                    {
                        _SM = (p as IInShopBasePage).ShopManager;
                    }
                    else
                    {
                        _SM = new ShopManager.ShopManager();
                    }
                }

                return _SM;
            }
        }

        /// <summary>
        /// Kept in view state as text and parsed only when the children are built; a missing or
        /// non-numeric value means 5 items.
        /// </summary>
        public string RepeatCount
        {
            get
            {
                return (string)this.ViewState["RepeatCount"];
            }
            set
            {
                this.ViewState["RepeatCount"] = value;
            }
        }

        /// <summary>
        /// Comma-separated 1-based positions such as "2,5"; when set, it replaces RepeatCount.
        /// </summary>
        public string ItemSet
        {
            get
            {
                return (string)this.ViewState["ItemSet"];
            }
            set
            {
                this.ViewState["ItemSet"] = value;
            }
        }

        ITemplate headerTemplate;
        [TemplateContainer(typeof(SimpleRepeaterItem))]
        public ITemplate HeaderTemplate
        {
            get { return headerTemplate; }
            set { headerTemplate = value; }
        }

        ITemplate itemTemplate;
        [TemplateContainer(typeof(SimpleRepeaterItem))]
        public ITemplate ItemTemplate
        {
            get { return itemTemplate; }
            set { itemTemplate = value; }
        }

        ITemplate alternatingItemTemplate;
        [TemplateContainer(typeof(SimpleRepeaterItem))]
        public ITemplate AlternatingItemTemplate
        {
            get { return alternatingItemTemplate; }
            set { alternatingItemTemplate = value; }
        }

        ITemplate footerTemplate;
        [TemplateContainer(typeof(SimpleRepeaterItem))]
        public ITemplate FooterTemplate
        {
            get { return footerTemplate; }
            set { footerTemplate = value; }
        }


        protected override ControlCollection CreateControlCollection()
        {
            return base.CreateControlCollection();
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        protected override void CreateChildControls()
        {
            InShopModuleParametersTable tblParams = this.SM.GetTagParams(this);
            int repeatCount = 0;
            if (!Int32.TryParse(this.RepeatCount, out repeatCount))
            {
                repeatCount = 5;
            }

            int[] itemSet = null;
            if (!string.IsNullOrEmpty(ItemSet))
            {
                // For example, "2,5" becomes {1,4} through StringToInt32, with repeatCount 2; an
                // entry that does not parse becomes -1.
                string[] splitItemSet = ItemSet.Trim().Split(',');
                itemSet = Array.ConvertAll<string, int>(splitItemSet, StringToInt32);
                repeatCount = itemSet.Length;
            }

            this.Controls.Clear();
            // With a zero or negative count, or no ItemTemplate, nothing is built, not even the
            // header or footer.
            if (repeatCount > 0 && itemTemplate != null)
            {
                if (headerTemplate != null)
                {
                    // The header always gets Index 0.
                    SimpleRepeaterItem headerItem = new SimpleRepeaterItem(0, repeatCount);
                    headerTemplate.InstantiateIn(headerItem);
                    this.Controls.Add(headerItem);
                }

                if (itemSet == null)
                {
                    for (int i = 0; i < repeatCount; ++i)
                    {
                        SimpleRepeaterItem item = new SimpleRepeaterItem(i + 1, repeatCount);
                        // Even zero-based positions, that is Index 1, 3, 5 and so on, use
                        // AlternatingItemTemplate when it is set; with 4 items, Index 1 and 3
                        // alternate, and Index 2 and 4 use ItemTemplate.
                        if (i % 2 == 0 && alternatingItemTemplate != null)
                        {
                            alternatingItemTemplate.InstantiateIn(item);
                        }
                        else
                        {
                            itemTemplate.InstantiateIn(item);
                        }
                        this.Controls.Add(item);
                    }
                }
                else
                {
                    foreach (int i in itemSet)
                    {
                        // Index is the listed position, not the place in the list: for "2,5" the
                        // items get Index 2 and 5, both with Total 2, and position 5 (i = 4) uses
                        // the alternating template. An entry that does not parse gives i = -1, so
                        // Index 0 and ItemTemplate, since -1 % 2 is -1 in C#.
                        SimpleRepeaterItem item = new SimpleRepeaterItem(i + 1, repeatCount);
                        if (i % 2 == 0 && alternatingItemTemplate != null)
                        {
                            alternatingItemTemplate.InstantiateIn(item);
                        }
                        else
                        {
                            itemTemplate.InstantiateIn(item);
                        }
                        this.Controls.Add(item);
                    }
                }

                if (footerTemplate != null)
                {
                    // The footer's Index equals Total, the same value the last item has when items
                    // are numbered in sequence.
                    SimpleRepeaterItem footerItem = new SimpleRepeaterItem(repeatCount, repeatCount);
                    footerTemplate.InstantiateIn(footerItem);
                    this.Controls.Add(footerItem);
                }
            }

            base.CreateChildControls();
        }

        /// <summary>
        /// Turns a 1-based position into a 0-based index: "3" gives 2, and text that does not parse
        /// counts as 0 and gives -1.
        /// </summary>
        public static int StringToInt32(string str)
        {
            int result = 0;
            if (!Int32.TryParse(str, out result))
                result = 0;

            return result - 1;
        }

        /// <summary>
        /// Builds the children first, so the controls in the instantiated templates exist when
        /// base.DataBind walks the control tree.
        /// </summary>
        public override void DataBind()
        {
            this.EnsureChildControls();
            base.DataBind();
        }
    }
    #endregion

    /// <summary>
    /// Holds one header, item or footer copy; as a naming container it keeps control IDs in
    /// different copies apart, and its empty tag methods add no wrapping markup.
    /// </summary>
    public class SimpleRepeaterItem : WebControl, INamingContainer
    {
        private int index;

        public int Index
        {
            get { return index; }
        }

        private int total;

        public int Total
        {
            get { return total; }
        }

        public SimpleRepeaterItem(int itemIndex, int totalCount)
            : base()
        {
            index = itemIndex;
            total = totalCount;
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }
    }
}
