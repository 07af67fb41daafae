/*
 * Implements a parse-time builder that lets only untyped text or InShop tags sit inside the
 * control it is applied to. Any other control type throws InvalidOperationException naming both
 * types, and whitespace-only literals are dropped. LinkContent is an empty Literal subclass.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
    public class LinkControlBuilder : ControlBuilder
    {
        public override void AppendSubBuilder(ControlBuilder subBuilder)
        {
            if ((subBuilder.ControlType == null) || (subBuilder.ControlType.IsSubclassOf(typeof(InShopBaseTagProvider))))
                base.AppendSubBuilder(subBuilder);
            else
                throw new InvalidOperationException(String.Format(
                    "Control {0} may not contain {1}", ControlType.FullName, subBuilder.ControlType.FullName));
        }

        public override bool AllowWhitespaceLiterals()
        {
            return false;
        }
    }

    public class LinkContent : System.Web.UI.WebControls.Literal
    {
    }
}
