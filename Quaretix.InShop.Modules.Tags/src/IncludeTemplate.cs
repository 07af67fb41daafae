/*
 * Wraps the output of IncludeTagProvider's child-control creation in HTML comment markers when the
 * request carries showtemplates=1. CreateChildControls reads that flag first and times the base
 * call. It then inserts an opening comment naming UsedTemplatePath at index 0 and appends a
 * closing comment with the elapsed TimeSpan, for example "00:00:00.0123456". Without the flag, the
 * output is unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:IncludeTemplate runat=server />")]
	public class IncludeTemplate : IncludeTagProvider, IPropertyListProvider
	{
        protected override void CreateChildControls()
        {
            bool showMargins = canShowMargins();

            DateTime now = DateTime.Now;
            base.CreateChildControls();
            if (showMargins)
            {
                Literal penultimate = new Literal();
                penultimate.Text = "<!-- including template \"" + UsedTemplatePath + "\" -->";
                Controls.AddAt(0, penultimate);

                Literal ultimate = new Literal();
                TimeSpan timeDiff = DateTime.Now - now;
                ultimate.Text = "<!-- end template \"" + UsedTemplatePath + "\", duration: " + timeDiff.ToString() + " -->";
                Controls.Add(ultimate);
            }
        }


        private bool canShowMargins()
        {
            // A missing ShopManager, Page or Request counts as off, and so does any query value
            // other than exactly "1".
            if (SM != null && SM.Page != null && SM.Page.Request != null)
            {
                return (SM.Page.Request.QueryString["showtemplates"] == "1");
            }
            return false;
        }

    }

}
