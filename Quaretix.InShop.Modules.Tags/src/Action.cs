/*
 * A shop tag with one property of its own, Name, backed by a private field; everything else it
 * does comes from InShopBaseTagProvider.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using static Quaretix.InShop.Misc.GlobalConstants;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Name is read-only and is always "action".
    /// </summary>
    [ToolboxData("<{0}:Action runat=server />")]
    public class Action : InShopBaseTagProvider
    {
        private string _name = "action";

        /// <summary>
        /// Name has no setter, so neither code nor a markup attribute can assign it.
        /// </summary>
        [NotParseable(true), Bindable(true), Category("Data")]
        public string Name
        {
            get { return _name; }
        }
               
    }
}
