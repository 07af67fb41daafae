/*
 * Declares two mail tags. MailSubject is an Html tag, so its inner markup is flattened into text
 * and nested InShop tags are processed during parsing. SetMailData is a plain tag provider that
 * adds a Value property markup can set.
 */
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.General;
using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:MailSubject runat=server></{0}:MailSubject>")]
    public class MailSubject : Html
    {               
    }

    [ToolboxData("<{0}:SetMailData runat=server></{0}:SetMailData>")]
    public class SetMailData : InShopBaseTagProvider
    {
        string _Value;

        [Bindable(true), Category("Data"), ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

    }
}
