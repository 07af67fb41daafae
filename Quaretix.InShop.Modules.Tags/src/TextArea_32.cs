/*
 * A text area whose value persists through the ShopManager instead of ASP.NET's own postback
 * handling. BasicTextArea supplies the ShopManager, a settable Name and a UniqueID equal to ID. On
 * init, TextArea renames its ID to Name, then restores the value saved under ID + "_Value" or
 * falls back to DefaultText. On postback, OnLoad reads the posted value from the page cache under
 * ID and saves it only when it changed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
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
using BTTG = Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
    public class BasicTextArea : HtmlTextArea
    {
        private string _name = "";
        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    IHttpHandler handler = HttpContext.Current.Handler;
                    if (handler is IInShopBasePage)
                        _SM = (handler as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }

        /// <summary>
        /// UniqueID returns the plain ID, without any naming-container prefix, so lookups keyed by
        /// ID match this control.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                return ID;
            }
        }

        [ParsingType(ParseType.SHOPTAG)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Bindable(true)]
        public string DefaultText
        {
            get
            {
                return _defaultText;
            }
            set
            {
                _defaultText = value;
            }
        }

        [ParsingType(ParseType.SHOPTAG)]
        [DefaultValue("")]
        [Category("Data")]
        [Bindable(true)]
        public override string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private string _defaultText;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EnsureChildControls();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();
            base.Render(writer);
        }
    }

    [ToolboxData("<{0}:TextArea runat=server></{0}:TextArea>")]
    public class TextArea : BasicTextArea
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            LoadProperties();
        }

        /// <summary>
        /// Any exception while loading is swallowed, leaving Value at whatever it held before the
        /// failing step.
        /// </summary>
        protected virtual void LoadProperties()
        {
            try
            {
                InShopModuleParametersTable Params = SM.GetTagParams(this);

                // Renaming the ID comes first because both the view-state key and the page-cache
                // key below are built from ID.
                if (!string.IsNullOrEmpty(Name)) ID = Name;
                    
                object oTextAreaValue;
                // Saved view state wins over DefaultText. For example, a saved "abc" is restored
                // even when DefaultText is "xyz".
                if (EnableViewState && SM.TryLoadViewState(this.ID+"_Value", typeof(string), out oTextAreaValue))
                    this.Value = (string)oTextAreaValue;
                else
                   this.Value = !string.IsNullOrEmpty(DefaultText) ? DefaultText : string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// Returns true only when a posted value exists and differs from the current Value. For
        /// example, a stored "abc" and a posted "abcd" sets Value and returns true; a missing or
        /// equal value returns false and nothing is saved.
        /// </summary>
        private bool LoadPostedData()
        {
            object oValue;
            if ((oValue = SM.LoadParamFromPageCache(this.ID)) != null)
            {
                string sVal = oValue.ToString();
                if (this.Value != sVal)
                {
                    this.Value = sVal;
                    return true;
                }
            }
            return false;
        }

        private void SaveProperties()
        {
            SM.SaveViewState(this.ID + "_Value", Value);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Posted data is applied before base.OnLoad, so Value is already updated when the base
            // load runs.
            if (this.Page.IsPostBack && this.LoadPostedData()) this.SaveProperties();
            base.OnLoad(e);
        }
    }
}
