/*
 * A shop tag with three plain string properties, Message, Exception and Row, set from tag
 * attributes. It adds no processing of its own, so its output comes from InShopBaseTagProvider.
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
using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules
{
    // Tag pouzivany v Simpletext pre renderovanie Parametra Exception objektov
    [ToolboxData("<{0}:ErrorMessages runat=server />")]
    public class ErrorMessages : InShopBaseTagProvider
    {
        string _Message;

        [Category("Data"), Bindable(true), NotParseable(true)]
        public String Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        /// <summary>
        /// Holds text only, not a System.Exception object, even though the property is named
        /// Exception.
        /// </summary>
        string _Exception;

        [Bindable(true), Category("Data"), NotParseable(true)]
        public String Exception
        {
            get { return _Exception; }
            set { _Exception = value; }
        }

        /// <summary>
        /// Null until set from markup.
        /// </summary>
        string _Row;

        /// <summary>
        /// Unlike Message and Exception, Row carries no NotParseable attribute.
        /// </summary>
        [Category("Data"), Bindable(true)]
        public String Row
        {
            get { return _Row; }
            set { _Row = value; }
        }
    }
}
