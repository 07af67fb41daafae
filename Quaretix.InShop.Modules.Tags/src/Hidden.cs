/*
 * Implements a hidden input field used as an InShop tag. It keeps Name in its own field, can take
 * its ID from that Name, and identifies itself by its plain ID. Its SM property lazily obtains a
 * shop manager, either from the current page or newly built. OnLoad asks that manager for this
 * control's tag parameters before base loading runs.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.Modules;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:Hidden runat=server />")]
	public class Hidden : System.Web.UI.HtmlControls.HtmlInputHidden
	{
        ShopManager.ShopManager _SM;

        /// <summary>
        /// Returning ID instead of a container-qualified value means the unique identifier carries
        /// no naming-container prefix; it equals whatever ID holds after OnInit.
        /// </summary>
        public override string UniqueID
        {
            get { return this.ID; }
        }

        /// <summary>
        /// ID is replaced by Name only when IDFromName is set and Name is non-empty, and only after
        /// base initialization; otherwise the ID from markup stays.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.IDFromName)
            {
                if (!String.IsNullOrEmpty(this.Name))
                    this.ID = this.Name;
            }
        }

        string _Name = "";

        [Bindable(true),
        DefaultValue(false)]
        public Boolean IDFromName
        { get; set; }

        [Category("Appearance"),
        Bindable(true),
        DefaultValue(""),
        ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public override string Name
        {
            // Name is stored here rather than in the base control and starts as an empty string,
            // which OnInit treats as having no name.
            get { return _Name; }
            set { _Name = value; }
        }

        [Category("Data"),
        Bindable(true),
        ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
            }
        }

        // Property SM
        public ShopManager.ShopManager SM
        {
            get
            {

                // The shop manager is resolved once and cached; when the handler is an
                // IInShopBasePage it gives the manager, and otherwise a new ShopManager is created.
                if (_SM == null)
                {
                    object ctrl = this;
                    System.Web.IHttpHandler temp = HttpContext.Current.Handler;

                    if (temp is IInShopBasePage)
                        _SM = (temp as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }

                return _SM;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            InShopModuleParametersTable parsRenderCTC = SM.GetTagParams(this);
            base.OnLoad(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
    }
}
