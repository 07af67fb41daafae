/*
 * A hyperlink whose text and URL are filled from shop tags. While parsing, literal content is
 * appended to Text and each nested control is set aside and replaced in Text by a numbered
 * placeholder such as {0}. CreateChildControls then processes each nested tag through the page's
 * ShopManager, scoped to the identity of the nearest enclosing collection provider when one is
 * found, and fills the placeholders with string.Format. The URL comes from Href when set,
 * otherwise from processing this control's own tag. OnInit and OnLoad both call
 * EnsureChildControls, and a flag stops the work from running twice.
 */
using System;
using System.Web.UI;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.ShopManager;
using System.Xml;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Collections;

namespace Quaretix.InShop.Modules {
    [ToolboxData("<{0}:Link runat=server></{0}:Link>")]
    [ParseChildren(false)]
    [DefaultProperty("Text")]
    [ControlBuilder(typeof(LinkControlBuilder))]
    public class Link : System.Web.UI.WebControls.HyperLink, INamingContainer {
		
        // new Property Text
        // v reálu je to <Pocet>{0}</Pocet>
        [NotParseable(true)]
        [Bindable(true)]
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty)]
        [DefaultValue("")]
        public override string Text {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private string _Href = null;

        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public string Href {
            get {
                return _Href;
            }
            set {
                _Href = value;
            }
        }

        /// <summary>
        /// Null means not looked up yet; an empty string means no enclosing collection provider was
        /// found.
        /// </summary>
        private string parentTagIdentity = null;

        protected override void OnLoad(EventArgs e) {
            // Also resolved in CreateChildControls, which can run earlier from OnInit.
            if (parentTagIdentity == null)
                parentTagIdentity = GetParentTagIdentity(this);
            EnsureChildControls();

            base.OnLoad(e);
        }

        /// <summary>
        /// Next placeholder number; only non-literal children advance it, starting at 0.
        /// </summary>
        private int subObjIdx = 0;

        /// <summary>
        /// Parsed child controls are kept here instead of in Controls, so they are processed into
        /// text rather than rendered.
        /// </summary>
        private ControlCollection _Controls = null;

        protected override void AddParsedSubObject(object obj) {
            if (obj is LiteralControl) {
                // Example: content "Items: <x:Tag/> found" leaves Text as "Items: {0} found" with
                // one control stored.
                Text = Text + ((LiteralControl)obj).Text;
            } else {
                if (_Controls == null)
                    _Controls = new ControlCollection(this);
                _Controls.Add((Control)obj);
                // The placeholder number equals the control's position in _Controls, which
                // string.Format relies on later.
                Text = Text + "{" + subObjIdx + "}";
                subObjIdx++;
            }
        }

        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            EnsureChildControls();
        }

        protected string GetParentTagIdentity(Control Ctrl) {
            Type t = typeof(InShopBaseCollectionTagProvider);
            // Climbs one level per call, to the parent of the current naming container.
            Control ctMain = Ctrl.NamingContainer == null ? null : Ctrl.NamingContainer.Parent;
            // Reaching the top without a provider yields an empty string, so tags are then
            // processed without a parent identity.
            if (ctMain == null)
                return string.Empty;
            Control ctBind = Ctrl.BindingContainer;

            // IsSubclassOf is false for InShopBaseCollectionTagProvider itself, so only derived
            // provider types match.
            if (ctMain.GetType().IsSubclassOf(t)) {
                InShopBaseCollectionTagProvider provider = (InShopBaseCollectionTagProvider)ctMain;
                return provider._TAGIDENT;
            } else if(ctBind.GetType().IsSubclassOf(t)) {
				InShopBaseCollectionTagProvider provider = (InShopBaseCollectionTagProvider)ctBind;
				return provider._TAGIDENT;
			} else
				return GetParentTagIdentity(ctMain);
        }

        protected object DoProcessTag(string tagName, InShopModuleParametersTable parameters) {
            object obj = null;
            // With no parent identity the tag is processed on its own; otherwise inside the
            // collection that identity names.
            if (string.IsNullOrEmpty(parentTagIdentity))
                obj = ((IInShopBasePage)this.Page).ShopManager.ProcessTag(tagName, parameters);
            else
                obj = ((IInShopBasePage)this.Page).ShopManager.ProcessTag(parentTagIdentity, tagName, parameters);

            return obj;
        }

        private bool _controlsCreated = false;

        protected override void CreateChildControls() {
            // Guards against the repeated calls from OnInit, OnLoad and EnsureChildControls.
            if (_controlsCreated)
                return;
            
            if (parentTagIdentity == null)
                parentTagIdentity = GetParentTagIdentity(this);

            ArrayList result = null;
            if (_Controls != null) {
                result = new ArrayList();
                // Each nested control is cast to InShopBaseTagProvider for its Type, and its
                // parameters come from ShopManager.GetTagParams.
                foreach (Control c in _Controls) {
                    if (string.IsNullOrEmpty(parentTagIdentity))
                        result.Add(((IInShopBasePage)this.Page).ShopManager.ProcessTag(((InShopBaseTagProvider)c).Type, ((IInShopBasePage)this.Page).ShopManager.GetTagParams(c)));
                    else
                        result.Add(((IInShopBasePage)this.Page).ShopManager.ProcessTag(parentTagIdentity, ((InShopBaseTagProvider)c).Type, ((IInShopBasePage)this.Page).ShopManager.GetTagParams(c)));
                }
                // Example: Text "Items: {0}" with result [12] becomes "Items: 12".
                if (result.Count > 0)
                    Text = string.Format(Text, result.ToArray());
            }

            if (Href != null) {
                // Paths starting with ~ or / are made application-absolute; any other value is
                // used as given.
                if (Href.StartsWith("~") || Href.StartsWith("/"))
                    Href = UrlPath.MakeVirtualPathAppAbsolute(Href);

                NavigateUrl = Href;
            } else {
                // The tag name is the runtime type's name, so a LevelUrl instance is processed as
                // LevelUrl; a null result leaves NavigateUrl unchanged.
                object obj = DoProcessTag(GetType().Name, ((IInShopBasePage)Page).ShopManager.GetTagParams(this));
                if (obj != null)
                    NavigateUrl = obj.ToString();
            }
            // Set only at the end, so an exception above lets a later call try again.
            _controlsCreated = true;
        }

        protected override void EnsureChildControls() {
            base.EnsureChildControls();
        }

        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);
        }

        protected override bool OnBubbleEvent(object source, EventArgs args) {
            return base.OnBubbleEvent(source, args);
        }
    }
}
