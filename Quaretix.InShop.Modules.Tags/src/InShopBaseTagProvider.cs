/*
 * Base control for shop tags that renders the result of processing a tag as plain text. OnInit
 * calls EnsureChildControls, which runs CreateChildControls: first the ReadConfig hook, then the
 * parameters are fetched from the shop manager unless they are already set, then DoProcessTag runs
 * with the runtime class name as the tag name. The result becomes Text, and any exception is
 * handed to SM.SetLastError. Render writes only Text, with no enclosing element. Helpers read
 * typed values from Config, search the control tree, and list a subclass's public properties
 * through a cache kept per type.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Collections.Generic;
using System.Web;
using System.Reflection;

using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    public class InShopBaseTagProvider : System.Web.UI.WebControls.Label
    {
        public InShopBaseTagProvider()
        {
        }

        private ShopManager.ShopManager _SM;

        private string _property;

        /// <summary>
        /// Parameters assigned before the child controls are created are used as given; only a null
        /// table is filled from SM.GetTagParams.
        /// </summary>
        InShopModuleParametersTable _Parameters = null;

        /// <summary>
        /// Created on first use: taken from the current page when the handler implements
        /// IInShopBasePage, otherwise a new ShopManager is built.
        /// </summary>
        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                {
                    Page p = HttpContext.Current.Handler as Page;
                    if (p is IInShopBasePage)
                    {
                        _SM = (p as IInShopBasePage).ShopManager;
                    }
                    else
                    {
                        _SM = new ShopManager.ShopManager();
                    }
                }

                return _SM;
            }
        }

        /// <summary>
        /// Reports the runtime class name, the same string CreateChildControls passes to
        /// DoProcessTag as the tag name.
        /// </summary>
        [Category("Data"), NotParseable(true), Bindable(false)]
        public string Type
        {
            get
            {
                return this.GetType().Name;
            }
        }

        [Category("Data"), Bindable(true),  ParsingType(ParseType.SHOPTAG)]
        public string Property
        {
            set
            {
                _property = value;
            }
            get
            {
                return _property;
            }
        }
        
        [NotParseable(true), Bindable(true)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        private string _Config = String.Empty;

        [Bindable(true)]
        public string Config
        {
            get
            {
                return _Config;
            }
            set
            {
                _Config = value;
            }
        }

        [Bindable(true)]
        public InShopModuleParametersTable Parameters
        {
            get
            {
                return _Parameters;
            }
            set
            {
                _Parameters = value;
            }
        }

        private bool _autoPostBack = false;

        [Bindable(true)]
        public virtual bool AutoPostBack
        {
            get
            {
                return _autoPostBack;
            }
            set
            {
                _autoPostBack = value;
            }
        }

        /// <summary>
        /// Static, so one cache keyed by runtime type is shared by every instance of every
        /// subclass; the reads and writes in this class lock the dictionary itself.
        /// </summary>
        protected static Dictionary<Type, PropertyInfo[]> _propertiesList = new Dictionary<Type, PropertyInfo[]>();

        /// <summary>
        /// Exceptions are not rethrown: SetLastError records them, and Text keeps whatever value it
        /// already had, such as one set in markup. A null tag result becomes an empty string
        /// through Convert.ToString, and Render then writes nothing.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                ReadConfig();
                if (_Parameters == null)
                {
                    _Parameters = SM.GetTagParams(this);
                }
                object Val = DoProcessTag(this.GetType().Name, _Parameters);
                this.Text = Convert.ToString(Val);

            }
            catch (Exception e)
            {
                this.SM.SetLastError(e);
            }

        }



        /// <summary>
        /// Both tag methods write nothing, and Render below does not call the base Label rendering,
        /// so no span or style attributes are produced.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {

        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {

        }


        /// <summary>
        /// The tag is processed here, before base.OnInit raises Init, so Text is already set when
        /// the Init and Load handlers run.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.EnsureChildControls();
            base.OnInit(e);
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void Render(HtmlTextWriter output)
        {
            this.EnsureChildControls();

            // Null or empty Text renders nothing; otherwise Text is written as is, without HTML
            // encoding, so markup returned by a tag stays markup.
            if ((this.Text == null) || (this.Text == String.Empty))
            {
                return;
            }
           
            output.Write(this.Text);
                    
        }

        protected virtual object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ProcessTag(tagName, parameters);
        }

        protected virtual void ReadConfig()
        {

        }

        /// <summary>
        /// Looks up Property inside the Config string through the shop manager. For example,
        /// GetConfigValue("Count", typeof(int), 10) returns the looked-up value only if it is a
        /// boxed int, and otherwise 10.
        /// </summary>
        protected object GetConfigValue(string Property, Type Type, object DefaultValue)
        {
            object result = SM.GetConfigValue(this._Config, Property);
            // The configured value is used only when its runtime type is exactly the requested
            // type; a subclass or a convertible value such as an int when a long was asked for
            // falls back to DefaultValue, and so does the empty string the layout module gives
            // for a value that is not configured.
            return (result != null) && !"".Equals(result) && (result.GetType() == Type) ? result : DefaultValue;
        }

        /// <summary>
        /// Checks ctrl itself first, then each parent in turn, and returns the first control whose
        /// ID equals id, or null once it passes the root.
        /// </summary>
        protected System.Web.UI.Control FindControlRecursiveUp(System.Web.UI.Control ctrl, string id)
        {
            if (ctrl == null)
            {
                return null;
            }
            if (ctrl.ID == id)
            {
                return ctrl;
            }
            else
            {
                return FindControlRecursiveUp(ctrl.Parent, id);
            }
        }

        protected System.Web.UI.Control FindControlRecursiveUp(System.Web.UI.Control ctrl, Type RequestedBaseType)
        {
            if (ctrl == null)
            {
                return null;
            }
            // IsSubclassOf is strict: a control whose type is exactly RequestedBaseType does not
            // match, only types derived from it.
            if (ctrl.GetType().IsSubclassOf(RequestedBaseType) == true)
            {
                return ctrl;
            }
            else
            {
                return FindControlRecursiveUp(ctrl.Parent, RequestedBaseType);
            }
        }

        /// <summary>
        /// Depth-first search in tree order that starts with container itself, which must not be
        /// null; it returns the first control whose ID equals id, or null.
        /// </summary>
        protected System.Web.UI.Control FindControlRecursiveDown(System.Web.UI.Control container, string id)
        {
            if (container.ID == id)
            {
                return container;
            }

            foreach (System.Web.UI.Control ctrl in container.Controls)
            {
                if (ctrl.ID == id)
                {
                    return ctrl;
                }

                if (ctrl.HasControls())
                {
                    System.Web.UI.Control found = FindControlRecursiveDown(ctrl, id);
                    if ((found != null) && (found.ID == id))
                    {
                        return found;
                    }
                }
            }

            return null;

        }

        private static void appendProperties(Dictionary<string, PropertyInfo> table, List<PropertyInfo> list, PropertyInfo[] arr)
        {
            foreach (PropertyInfo pi in arr)
            {
                // The first property seen with a given name wins; since getProperties starts at
                // the runtime type, a property redeclared in a subclass hides the one in its base.
                if (!table.ContainsKey(pi.Name))
                {
                    table.Add(pi.Name, pi);
                    list.Add(pi);
                }
            }
        }

        /// <summary>
        /// Returns the cached array for the runtime type, or null when it has not been built yet.
        /// </summary>
        private PropertyInfo[] getPropertyInfoList() { Type runtyp = this.GetType(); lock (_propertiesList) { if (_propertiesList.ContainsKey(runtyp)) return _propertiesList[runtyp]; } return null; }

        /// <summary>
        /// Walks from the runtime type up to and including InShopBaseTagProvider, taking only the
        /// properties declared at each level, so Label and WebControl members are left out and the
        /// most derived type's properties come first. Two threads may both build the list; the
        /// later one replaces the earlier entry with the same content.
        /// </summary>
        public virtual PropertyInfo[] getProperties()
        {
            PropertyInfo[] result = getPropertyInfoList();
            if (result != null) return result;

            Dictionary<string, PropertyInfo> table = new Dictionary<string, PropertyInfo>();
            List<PropertyInfo> list = new List<PropertyInfo>();

            PropertyInfo[] props = null;
            Type start = this.GetType();
            for (Type cur = start; ; )
            {
                props = cur.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                appendProperties(table, list, props);
                // The walk always reaches this type, because the runtime type of any instance
                // derives from InShopBaseTagProvider.
                if (cur == typeof(InShopBaseTagProvider)) { break; }
                cur = cur.BaseType;
            }

            result = list.ToArray();

            // Locks on the shared cache; the read in getPropertyInfoList takes the same lock.
            lock (_propertiesList)
            {
                if (!_propertiesList.ContainsKey(start)) _propertiesList.Add(start, result); else _propertiesList[start] = result;                
            }

            return result;
        }

    }

    /// <summary>
    /// Collection item variant: a naming container whose tags are processed against the collection
    /// identity the shop manager reports for the tag name.
    /// </summary>
    public class InshopBaseCollectionItemProvider : InShopBaseTagProvider, INamingContainer
    {
        private string parentCollectionType;

        public virtual string ParentCollectionType
        {
            get { return parentCollectionType; }
            set { parentCollectionType = value; }
        }

        protected string GetCollectionIdentity(string tagName)
        {
            return this.SM.GetCollectionIdentity(tagName);
        }

        /// <summary>
        /// Children are normally created in the inherited OnInit; EnsureChildControls here builds
        /// them only if that has not happened.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.EnsureChildControls();
            base.OnLoad(e);
        }

        protected override object DoProcessTag(string tagName, InShopModuleParametersTable parameters)
        {
            return SM.ProcessTag(GetCollectionIdentity(tagName), tagName, parameters);
        }

    }

}
