/*
 * A Label tag that hands all of its own non-null public property values, Text included, to the
 * ShopManager under the tag name "Label" and writes whatever string comes back. The ShopManager is
 * the hosting shop page's instance when there is one, otherwise a new one, cached per control.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Reflection;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;

using Quaretix.InShop;
using Quaretix.InShop.ShopManager;
using BTP = Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:Label runat=server></{0}:Label>")]
    [ParseChildren(true, "Text")]
    [DefaultProperty("Text")]
    public class Label : Control
    {
        private ShopManager.ShopManager _SM;
        
        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    IHttpHandler handler = HttpContext.Current.Handler;
                    // Both checks must pass; a handler implementing IInShopBasePage that is not a
                    // Page gets a fresh ShopManager instead.
                    if (handler is System.Web.UI.Page && handler is IInShopBasePage)
                        _SM = (handler as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }

        [ParsingType(ParseType.SHOPTAG)]
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Bindable(true)]
        [Localizable(true)]
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            InShopModuleParametersTable Params = null;
            object oProperty;
            // Reflection picks up every public property, including those inherited from Control,
            // so the table holds more than Text. Properties whose value is null are left out.
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                oProperty = pi.GetValue(this, null);
                if (oProperty != null)
                {
                    // The table is created only when the first non-null value is found, so
                    // ProcessTag can receive null.
                    if (Params == null) Params = new InShopModuleParametersTable();
                    Params.Add(pi.Name, oProperty);
                }
            }
            // Convert.ToString turns a null result into an empty string, so a null result writes
            // nothing.
            writer.Write(Convert.ToString(SM.ProcessTag(this.GetType().Name, Params)));
        }

        private string _text;
    }
}
