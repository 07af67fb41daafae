/*
 * HTML select that picks its selected option at render time: it uses the shop manager's page-cache
 * value stored under Name, and falls back to DefaultValue. Matching is case-insensitive and clears
 * every non-matching item, so several items end up selected only when their values match alike.
 * Just before base rendering, ID is set to Name, and UniqueID returns that ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:Select runat=server></{0}:Select>")]
    public class Select : System.Web.UI.HtmlControls.HtmlSelect
	{

		private Quaretix.InShop.ShopManager.ShopManager _SM = null;

		public Quaretix.InShop.ShopManager.ShopManager SM
		{
			get
			{
				// we must create instance of the ShopManager only when really used
				if (_SM == null)
				{
					// Requires HttpContext.Current; the ShopManager is created once and shared
					// with the page when the handler implements IInShopBasePage.
					if (HttpContext.Current.Handler is IInShopBasePage)
						_SM = (HttpContext.Current.Handler as IInShopBasePage).ShopManager;
					else
						_SM = new Quaretix.InShop.ShopManager.ShopManager();
				}
				return _SM;
			}
		}

		private string _name;

		private string _defaultValue = string.Empty;
		public override string UniqueID { get { return this.ID; }  }
		[Category("Data"), Bindable(true), ParsingType(ParseType.TEXT)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		[Bindable(true), Category("Data"), ParsingType(ParseType.TEXT)]
		public string DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}
		/// <summary>
		/// The items are marked by the page-cache value, else by DefaultValue; the select is written
		/// out in every case.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			object selItem = null;
			// A cached value wins even if it matches no item, in which case every item is
			// deselected. DefaultValue is used only when the cache returns null, and an empty
			// DefaultValue leaves selections untouched.
			if ((selItem = SM.LoadParamFromPageCache(Name)) != null)
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (string.Compare(Items[i].Value, selItem.ToString(), true) == 0){
						Items[i].Selected = true;
                    }
					else
						Items[i].Selected = false;
				}
			}
			else
				if (DefaultValue != string.Empty)
				{
					for (int i = 0; i < Items.Count; i++)
					{
						if (string.Compare(Items[i].Value, DefaultValue, true) == 0){
							Items[i].Selected = true;
                        }
						else
							Items[i].Selected = false;
					}
				}

			// Name is null unless set, which would leave ID null.
			this.ID = Name;
			base.Render(writer);
		}
	}
}
