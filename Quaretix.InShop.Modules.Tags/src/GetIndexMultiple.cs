/*
 * Renders a tag whose inner markup mixes literal text with nested InShop tags. During parsing,
 * AddParsedSubObject builds a composite format string in Value, sets the nested controls aside,
 * and writes a numbered placeholder where each one stood. OnLoad forces CreateChildControls to
 * run. That method processes each set-aside control through the shop manager, passing an enclosing
 * collection tag's identity when one is found. It then fills the placeholders and processes this
 * tag itself into Text.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;

using Quaretix.InShop.Misc.General;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
    [ToolboxData("<{0}:GetIndexMultiple runat=server></{0}:GetIndexMultiple>"), DefaultProperty("Value"), ParseChildren(false), 
    ControlBuilder(typeof(IndexControlBuilder))]
    public class GetIndexMultiple : InShopBaseTagProvider
    {
        /// <summary>
        /// Holds the nested InShop controls in parse order. It stays null while the content is only
        /// text, and once it is non-null AddParsedSubObject starts escaping braces.
        /// </summary>
        System.Web.UI.ControlCollection _Controls = null;
        string parentTagIdentity = null;

        string _Index;
        [Category("Data"), NotParseable(true), Bindable(true)]
        public string Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        /// <summary>
        /// Holds the next placeholder number, which always equals the count of controls already in
        /// _Controls, so the processed results line up with {0}, {1} and so on.
        /// </summary>
        int subObjIdx = 0;
        string _Value;


        [Browsable(false), PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty), Bindable(true), DefaultValue(""),NotParseable(true)]
        public string Value
        {
            get { return _Value; }
            set { _Value = value;  }
        }

        protected override void OnLoad(EventArgs e)
        {
            EnsureChildControls();
            base.OnLoad(e);
        }

        /// <summary>
        /// Example: the literal "a{b", then a nested tag, then "}c" gives Value "a{{b{0}}}c", which
        /// formats with result R to "a{bR}c". Text read before the first nested tag is escaped only
        /// when that tag arrives. Content with no nested tag is never escaped or formatted.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is LiteralControl)
            {
                string text = ((LiteralControl)obj).Text;
                Value += _Controls == null ? text : text.Replace("{", "{{").Replace("}", "}}");
            }
            else
            {
                if (_Controls == null)
                {
                    _Controls = new ControlCollection(this);
                    if (Value != null)
                        Value = Value.Replace("{", "{{").Replace("}", "}}");
                }

                _Controls.Add((Control)obj);

                Value += "{" + subObjIdx + "}";
                subObjIdx++;
            }
        }

        /// <summary>
        /// Walks outward from a control, checking the parent of its naming container and then its
        /// binding container. It returns the _TAGIDENT of the first one that derives from
        /// InShopBaseCollectionTagProvider. It returns an empty string when the naming chain runs
        /// out. The base type itself does not match, because IsSubclassOf excludes it.
        /// </summary>
        protected string GetParentTagIdentity(Control Ctrl)
        {
            Type baseTagType = typeof(InShopBaseCollectionTagProvider);
            Control NamingOrBindingContainer = Ctrl.NamingContainer == null ? null : Ctrl.NamingContainer.Parent;
            Control BindingContainer = Ctrl.BindingContainer;

            if (NamingOrBindingContainer == null)
                return string.Empty;

            InShopBaseCollectionTagProvider col;
            if (NamingOrBindingContainer.GetType().IsSubclassOf(baseTagType))
            {
                col = (InShopBaseCollectionTagProvider)NamingOrBindingContainer;
                return col._TAGIDENT;
            }
            else if (BindingContainer.GetType().IsSubclassOf(baseTagType))
            {
                col = (InShopBaseCollectionTagProvider)BindingContainer;
                return col._TAGIDENT;
            }
            else
                return GetParentTagIdentity(NamingOrBindingContainer);
        }

        protected override void CreateChildControls()
        {
            ArrayList al =null;
            if (_Controls != null)
            {
                al = new ArrayList();
                parentTagIdentity = GetParentTagIdentity(this);
                foreach (Control ctr in _Controls)
                {
                    // With no enclosing collection tag, each child is processed by its type alone;
                    // otherwise the parent's identity is passed as well.
                    if (parentTagIdentity == string.Empty)
                        al.Add(SM.ProcessTag(((InShopBaseTagProvider)ctr).Type, SM.GetTagParams(ctr)));
                    else
                        al.Add(SM.ProcessTag(parentTagIdentity,((InShopBaseTagProvider)ctr).Type, SM.GetTagParams(ctr)));
                }

                // Uprava tagu
                Value = String.Format(Value, al.ToArray());
            }

            // Runs after the substitution above, so Value already holds the filled-in text when
            // this tag is processed.
            Text = Convert.ToString(SM.ProcessTag(this.GetType().Name, SM.GetTagParams(this)));

           
        }
    }
    
    
    /// <summary>
    /// Lets the parser place only untyped text or InShop tags inside GetIndexMultiple. Any other
    /// control type throws InvalidOperationException at parse time, and whitespace-only literals
    /// are dropped.
    /// </summary>
    public class IndexControlBuilder : ControlBuilder
    {
        public override void AppendSubBuilder(ControlBuilder subBuilder)
        {
            if ((subBuilder.ControlType == null) || (subBuilder.ControlType.IsSubclassOf(typeof(InShopBaseTagProvider))))
                base.AppendSubBuilder(subBuilder);
            else
                throw new InvalidOperationException(String.Format(
                    "Control {0} may not contain {1}", ControlType.FullName, subBuilder.ControlType.FullName));
        }

        public override bool AllowWhitespaceLiterals()
        {
            return false;
        }
    }

    public class ValueContent : System.Web.UI.WebControls.Literal
    {
    }
    
}
