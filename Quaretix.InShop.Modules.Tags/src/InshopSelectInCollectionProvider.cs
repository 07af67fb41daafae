using System;
using System.Web.UI;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	/// <summary>
	/// Select whose items are produced in the context of the enclosing collection tag.
	/// </summary>
	public class InshopSelectInCollectionProvider:InshopSelectProvider
	{
		protected override void OnLoad(EventArgs e)
		{
			parentTagIdentity = GetParentTagIdentity(this);
			base.OnLoad(e);
		}

		/// <summary>
		/// Parent Tag Identity
		/// </summary>
		private string parentTagIdentity = null;

		/// <summary>
		/// Získá TAGIDENT nadřízeného kolekčního tagu
		/// </summary>
		/// <param name="Ctrl"></param>
		/// <returns></returns>
		protected string GetParentTagIdentity(Control Ctrl)
        {
            Type tp1 = typeof(InShopBaseCollectionTagProvider);
            Type tp2 = typeof(InshopBaseSubCollectionProvider);

            // Starts at the naming container's parent, not the control's own parent.
            Control c = Ctrl.NamingContainer == null ? null : Ctrl.NamingContainer.Parent;
            if (c == null)
                return string.Empty;
            if (c.GetType().IsSubclassOf(tp1))
            {
                InShopBaseCollectionTagProvider t = (InShopBaseCollectionTagProvider)c;
                return t._TAGIDENT;
            }
            // Otherwise continue the search from the next level up.
            return GetParentTagIdentity(c);
        }

		protected override void DoProcessTag()
		{
			try
			{
				// just get TAGIDENT when was not get by GetParentTagIdentity
				if (parentTagIdentity == null)
					parentTagIdentity = GetParentTagIdentity(this);
				InshopSelectTable tbl = null;
				tbl = (InshopSelectTable)SM.ProcessTag(parentTagIdentity, GetType().Name, SM.GetTagParams(this));

				this.DataSource = tbl;
				this.DataTextField = "name";
				this.DataValueField = "value";
				this.DataBind();
			}
			catch (Exception e)
			{
				SM.SetLastError(e);
			}
		}
	}
}
