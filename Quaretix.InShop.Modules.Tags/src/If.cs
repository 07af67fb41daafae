/*
 * A tag derived from Evaluate that adds two string attributes, SuccessResult and
 * AlternativeResult. This class has no logic of its own and does not choose between the two
 * strings itself.
 */
using System.Web;
using System.ComponentModel;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Evaluate-based tag with success and alternative result strings; the toolbox prefix is
    /// Evaluate, not If.
    /// </summary>
    [ToolboxData("<{0}:Evaluate runat=server></{0}:Evaluate>")]
    public class If : Evaluate
    {
        /// <summary>
        /// Unlike the matching fields in Test, which start as empty strings, both fields here start
        /// as null.
        /// </summary>
        private string _SuccessResult;
        private string _AlternativeResult;

        [Bindable(true), Category("Data"), ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public string SuccessResult
        {
            get { return _SuccessResult; }
            set { _SuccessResult = value; }
        }

        [Bindable(true), Category("Data"), ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public string AlternativeResult
        {
            get { return _AlternativeResult; }
            set { _AlternativeResult = value; }
        }
    }
}
