/*
 * Declares the InsertBlock server tag. It adds only a BlockName property that markup can set, and
 * the rest of its behaviour comes from InShopBaseTagProvider.
 */
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:InsertBlock runat=server />")]
	public class InsertBlock : InShopBaseTagProvider
	{
        string _BlockName;

        [NotParseable(true), Bindable(true), Category("Data")]
        public string BlockName
        {
            get { return _BlockName; }
            set { _BlockName = value; }
        }
	}
}
