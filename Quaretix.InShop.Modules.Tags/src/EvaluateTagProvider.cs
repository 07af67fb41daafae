/*
 * Renders text computed from shop tag parameters, with no wrapping element around it. Child
 * controls are built through EnsureChildControls, which is reached from OnInit, Render or the
 * Controls getter. CreateChildControls first lets ReadConfig fill in defaults, then asks the shop
 * manager for this tag's parameters, picks a result from them and passes it to ProcessTagResult,
 * which subclasses can override. Any exception instead renders the encoded message followed by the
 * expression text. A static cache, keyed by runtime type and shared by all instances, holds the
 * filtered list of public properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Quaretix.InShop.ShopManager;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// EvaluateControlBuilder decides which inner tags the markup of this control may contain.
    /// </summary>
    [ParseChildren(true)]
    [ControlBuilder(typeof(EvaluateControlBuilder))]
    public class EvaluateTagProvider : WebControl
    {
        private String _parameter1;

        [Bindable(true)]
        [Category("Data")]
        public String Parameter1
        {
            get { return _parameter1; }
            set { _parameter1 = value; }
        } 
        
        /// <summary>
        /// druhý parametr pro vyhodnocení
        /// </summary>
        private String _parameter2;
        [Bindable(true)]
        [Category("Data")]
        public String Parameter2
        {
            get { return _parameter2; }
            set { _parameter2 = value; }
        }

        private String _empty;

        [Category("Data")]
        [Bindable(true)]
        public String Empty
        {
            get
            {
                return _empty;
            }
            set 
            {
                _empty = value;
            }
        }

        /// <summary>
        /// operátor pro porovnání, pokud není definován nebo definován není je tagu "="
        /// </summary>
        private String _operator;
        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public String Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }


        /// <summary>
        /// obsahuje vyraz pro vyhodnoceni
        /// </summary>
        private String _expression;
        [Bindable(true),Category("Data"),ParsingType(ParseType.TEXT)]
        public String Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                _expression = value;
            }
        }

        private String _method;
        [Bindable(true)]
        [Category("Data")]
        [NotParseable(true)]
        public String Method
        {
            get
            {
                return _method;
            }
            set
            {
                _method = value;
            }
        }


        /// <summary>
        /// Maps each runtime type to its filtered property array. Because it is static, every
        /// instance and subclass shares it, so reads and writes both lock on the dictionary itself.
        /// </summary>
        protected static Dictionary<Type, System.Reflection.PropertyInfo[]> _propertiesList = new Dictionary<Type, System.Reflection.PropertyInfo[]>();

        /// <summary>
        /// Adds each property of arr to table, which is used for name lookup, and to list, which
        /// keeps the order. It skips names already in table, the Controls and SM properties, and
        /// any property whose first BrowsableAttribute says false. Because getProperties visits the
        /// most derived type first, a name redeclared in a subclass keeps the subclass property.
        /// </summary>
        private static void appendProperties(Dictionary<String, System.Reflection.PropertyInfo> table, List<System.Reflection.PropertyInfo> list, System.Reflection.PropertyInfo[] arr)
        {
            foreach (System.Reflection.PropertyInfo property in arr)
            {
                
                if (!table.ContainsKey(property.Name) && property.Name != "Controls" && property.Name != "SM")
                {
                    bool Browsable = true;
                    // A property without a BrowsableAttribute counts as browsable.
                    object[] attOject = property.GetCustomAttributes(typeof(BrowsableAttribute), true);
                    if (attOject != null && attOject.Length > 0)
                    {
                        BrowsableAttribute ba = attOject[0] as BrowsableAttribute;
                        Browsable = ba.Browsable;
                    }

                    if (Browsable && property.Name != "Controls" && property.Name != "SM")
                    {
                        table.Add(property.Name, property);
                        list.Add(property);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cached array for the runtime type, or null when getProperties has not stored
        /// one yet.
        /// </summary>
        private System.Reflection.PropertyInfo[] getPropertyInfoList()
        {
            System.Type testType = this.GetType();
            lock (_propertiesList)
            {
                System.Reflection.PropertyInfo[] cached;
                if (_propertiesList.TryGetValue(testType, out cached))
                    return cached;
            }
            return null;
        }

        /// <summary>
        /// On a cache miss, walks from the runtime type up the base chain and takes the public
        /// instance properties declared at each level, stopping after EvaluateTagProvider itself.
        /// For a subclass Sub, Sub's own properties come first, then EvaluateTagProvider's, and
        /// nothing declared on WebControl or above is included.
        /// </summary>
        public virtual System.Reflection.PropertyInfo[] getProperties()
        {
            System.Reflection.PropertyInfo[] arr = getPropertyInfoList();
            if (arr != null)
                return arr;
            //Has not been properties has been initialized => create them
            Dictionary<String, System.Reflection.PropertyInfo> table = new Dictionary<string, System.Reflection.PropertyInfo>();
            List<System.Reflection.PropertyInfo> list = new List<System.Reflection.PropertyInfo>();
            System.Reflection.PropertyInfo[] declaredProperties = null;

            Type type = this.GetType();
            // The runtime type is kept as the cache key here, because type is moved up the chain
            // by the loop.
            Type previousType = type;
            // The loop ends because this.GetType() is always EvaluateTagProvider or a type derived
            // from it.
            while (true)
            {
                declaredProperties = type.GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                appendProperties(table, list, declaredProperties);
                if (type == typeof(EvaluateTagProvider))
                {
                    break;
                }
                type = type.BaseType;
            }
            arr = list.ToArray();

            bool lockTaken = false;
            try
            {
                // The lock is on the shared cache dictionary while the cache entry is written.
                System.Threading.Monitor.Enter(_propertiesList, ref lockTaken);

                // Two threads can miss at the same time and both build the array. The later one
                // replaces the entry rather than adding a duplicate key.
                if (!_propertiesList.ContainsKey(previousType))
                    _propertiesList.Add(previousType, arr);
                else
                    _propertiesList[previousType] = arr;
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(_propertiesList);
            }
            return arr;
        }

        /// <summary>
        /// These empty overrides suppress the outer element that WebControl would otherwise write,
        /// so only the child literals reach the output.
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        { }

        public override void RenderEndTag(HtmlTextWriter writer)
        { }
    
        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
        }

        protected override void OnInit(EventArgs e)
        {
            // Building children during Init means the parameters are read and the result is
            // rendered into Controls before Load runs.
            this.EnsureChildControls();
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public override ControlCollection Controls
        {
            get
            {
                // Reading Controls from outside forces CreateChildControls to run first, so
                // callers never get the collection before it is built.
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.EnsureChildControls();
            base.Render(writer);

        }

        protected override void CreateChildControls() 
        {
            // Clearing first keeps a rebuilt control from showing its result twice.
            Controls.Clear();
            try
            {
                // ReadConfig runs before the parameters are fetched, so any defaults it sets are
                // already on the control.
                ReadConfig();
                InShopModuleParametersTable parameters = SM.GetTagParams(this);
                object result = null;
                // Only the first of these keys that is present decides the result, in this order.
                // For example, when both DefaultText and Expression are present, DefaultText wins
                // and is converted to a string. The Empty branch yields true when the value's text
                // is empty. When none of the keys is present, the shop manager processes the tag
                // under the runtime class name.
                if (parameters.Contains("DefaultText"))
                    result = SM.ConvertToSystemType(parameters["DefaultText"], typeof(String));
                else if (parameters.Contains("DefaultChecked"))
                    result = SM.ConvertToSystemType(parameters["DefaultChecked"], typeof(Boolean));
                else if (parameters.Contains("Expression"))
                    result = SM.ConvertToSystemType(parameters["Expression"], typeof(Boolean));
                else if (parameters.Contains("Empty"))
                    result = String.IsNullOrEmpty(parameters["Empty"].ToString());
                else
                    result = SM.ProcessTag(this.GetType().Name, parameters);
                this.ProcessTagResult(result);
            }
            catch (Exception ex)
            {
                // The message and the expression are both HTML-encoded and rendered in place of
                // the result, separated by a newline.
                LiteralControl text = new LiteralControl(HttpUtility.HtmlEncode(ex.Message) + "\n");
                this.Controls.Add(text);
                text = new LiteralControl(HttpUtility.HtmlEncode(this.Expression));
                this.Controls.Add(text);
            }
        }

        protected virtual void ProcessTagResult(Object tagResult)
        {
            // The default output is the HTML-encoded string form of the result, so true renders as
            // True and a null result renders as an empty string.
            LiteralControl text = new LiteralControl(HttpUtility.HtmlEncode(Convert.ToString(tagResult)));
            this.Controls.Add(text);
        }


        protected override void AddParsedSubObject(Object obj)
        {
            // Only an ExpressionContent child is kept, and only its text, which becomes
            // Expression. Every other parsed child is dropped, and none are added to Controls.
            if (obj is ExpressionContent)
                this._expression = ((ExpressionContent)obj).Text;
        }

        private ShopManager.ShopManager _SM = null;
        /// <summary>
        /// Resolved lazily once per control. It uses the page's ShopManager when the current
        /// handler implements IInShopBasePage and creates a new one otherwise, so it needs a
        /// current HTTP context.
        /// </summary>
        public ShopManager.ShopManager SM
        {
            get
            {
                if (_SM == null)
                    if (HttpContext.Current.Handler is IInShopBasePage)
                        _SM = (HttpContext.Current.Handler as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                return _SM;
            }
        }

        protected virtual void ReadConfig()
        {
            // Subclasses can override ReadConfig to set further defaults. The base version only
            // sets Operator to = when nothing was assigned.
            if (this._operator == null)
                this._operator = "=";
        }

        [Category("Data")]
        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        public String FileExists { get { return _fileexists; } set { _fileexists = value; } }

        private String _fileexists = null;

        [ParsingType(ParseType.SHOPTAG)]
        [Bindable(true)]
        [Category("Data")]
        public String Params
        {
            get
            {
                return _params;
            }
            set
            {
                _params = value;
            }
        }

        

        private String _params = null;
    }
}
