/*
 * Implements a file input used as an InShop tag. It keeps Name in its own field, can take both its
 * server ID and its client ID from that Name, and identifies itself by its plain ID. Its SM
 * property lazily obtains a shop manager from the current page or builds a new one. OnLoad asks
 * that manager for this control's tag parameters before base loading runs.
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
    [ToolboxData("<{0}:InputFile runat=server />")]
    public class InputFile : System.Web.UI.HtmlControls.HtmlInputFile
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

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // When IDFromName is set, ClientIDMode becomes Static even if Name is empty, so the
            // rendered id is the ID unchanged. ID is replaced by Name only when Name is non-empty.
            if (this.IDFromName)
            {
                this.ClientIDMode = ClientIDMode.Static;
                if (!String.IsNullOrEmpty(this.Name))
                    this.ID = this.Name;
            }
        }

        string _Name = "";

        [Category("Appearance"),
        Bindable(true),
        DefaultValue(false)]
        public Boolean IDFromName
        { get; set; }

        [Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        ParsingTypeAttribute(ParseType.NOTPARSEABLE)]
        public override string Name
        {
            // Name is held here, starting as an empty string, instead of in the base control.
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

                // Cached shop manager: taken from the page when the handler is a shop page, otherwise a
                // new ShopManager is created.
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
