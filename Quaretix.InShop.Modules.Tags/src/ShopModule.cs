/*
 * Renders shop-managed images and buttons as ASP.NET controls that take their image path, size and
 * defaults from the shop manager. Each tag gets a ShopManager from the current page, or creates
 * one. CheckProperties loads the tag's parameter table with GetTagParams, and CreateChildControls
 * passes the tag name and that table to ProcessTag and reads back an ImageInfo.
 * EnsureChildControls is called from OnLoad, Render and the Controls getter, so this work runs
 * once, at whichever of these comes first. Precompile lets a caller supply the manager and table
 * directly, sync properties with the table through AssignParams, and capture the rendered HTML as
 * a string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Quaretix.InShop.ShopManager;


namespace Quaretix.InShop.Modules {
    /// <summary>
    /// A hyperlink whose picture path and pixel size come from the ImageInfo that ProcessTag
    /// returns, and whose target is NavigateUrl with OtherQueryParams appended.
    /// </summary>
    [
        ToolboxData("<{0}:IncludeLinkedImage runat=server></{0}:IncludeLinkedImage>")
    ]
    public class IncludeLinkedImage : HyperLink, IInShopPrecompilableTag {

        /// <summary>
        /// Null until SM is first read; after that the same manager is returned for this control.
        /// </summary>
        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM {
            get {
                // The manager is taken from the current page when the handler is a shop page
                // (IInShopBasePage), and created otherwise. It is cached for the life of the control.
                if (_SM == null) {
                    System.Web.IHttpHandler page = HttpContext.Current.Handler;
                    if (page is IInShopBasePage)
                        _SM = (page as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }


        private string _imageIdentifier;

        [Category("Data"),
        Bindable(true),
          ParsingType(ParseType.TEXT)]
        public string ImageIdentifier {
            get { return _imageIdentifier; }
            set { _imageIdentifier = value; }
        }

               private string _AltImageIdentifier;

        [Category("Data"),
        Bindable(true),
         ParsingType(ParseType.TEXT)]
        public string AltImageIdentifier {
            get { return _AltImageIdentifier; }
            set { _AltImageIdentifier = value; }
        }


        /// <summary>
        /// Backed by its own field rather than the base HyperLink storage, so the href is written
        /// by AddAttributesToRender from this value.
        /// </summary>
        private string _navigateUrl;
        [Bindable(true), 
         Category("Data"),
         DefaultValue(""),
         Editor("System.Web.UI.Design.UrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
          ParsingType(ParseType.TEXT),
         UrlProperty()]
        public string NavigateUrl {
            get { return _navigateUrl; }
            set { _navigateUrl = value; }
        }

        /// <summary>
        /// Overridden only to attach ParsingType; the value is still stored by the base HyperLink.
        /// </summary>
        [ParsingType(ParseType.TEXT)]
        public override string ImageUrl {
            get {
                return base.ImageUrl;
            }
            set {
                base.ImageUrl = value;
            }
        }

        [ParsingType(ParseType.TEXT)]
        public override string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
            }
        }

        private string _SuccImg = string.Empty;
        [Category("Data"),
        Bindable(true),
        NotParseable(true)]
        public string SuccImg {
            get { return _SuccImg; }
            set { _SuccImg = value; }
        }

        private string _AltImg = string.Empty;
        [Category("Data"),
        Bindable(true),
        NotParseable(true)]
        public string AltImg {
            get { return _AltImg; }
            set { _AltImg = value; }
        }



        /// <summary>
        /// When true, AddAttributesToRender writes no href, so the anchor renders without a link
        /// target.
        /// </summary>
        private bool _Disabled = false;
        [Category("Data"),
        Bindable(true),
        NotParseable(true)]
        public bool Disabled {
            get { return _Disabled; }
            set { _Disabled = value; }
        }

        private bool _UseAlt = false;
        [NotParseable(true)]
        public bool UseAlt {
            get { return _UseAlt; }
            set { _UseAlt = value; }
        }

        /// <summary>
        /// Appended to NavigateUrl in CreateChildControls, and only when both are non-empty.
        /// </summary>
        private string _OtherQueryParams;

        [Category("Data"),
        Bindable(true),
        NotParseable(true)]
        public string OtherQueryParams {
            get { return _OtherQueryParams; }
            set { _OtherQueryParams = value; }
        }

        /// <summary>
        /// Children are built before base.OnLoad raises Load, so Load handlers already see the
        /// image path and size from ProcessTag.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            this.EnsureChildControls();
            base.OnLoad(e);
        }

        protected override void Render(HtmlTextWriter writer) {
            this.EnsureChildControls();
            base.Render(writer);
        }

        /// <summary>
        /// Reading Controls triggers CreateChildControls, so even code that only inspects the
        /// collection causes the ProcessTag call.
        /// </summary>
        public override ControlCollection Controls {
            get {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Applies the ImageInfo without overwriting values set in markup. For example, with Height
        /// unset and a record height of 40, Height becomes Unit.Pixel(40); an explicit Height, or a
        /// record height of 0, leaves Height unchanged. ImageUrl is replaced only when the record
        /// has a non-empty path.
        /// </summary>
        protected override void CreateChildControls() {

            CheckProperties();

            // Uses the manager and table from CheckProperties, or the ones Precompile set, since
            // CheckProperties skips loading when the table already exists.
            ImageInfo pImg = (ImageInfo)shopManager.ProcessTag( 
                this.GetType().Name,
                parameters
                );
            if (!string.IsNullOrEmpty(pImg.Path))
                this.ImageUrl = pImg.Path;
            if (this.Height == Unit.Empty && pImg.Height > 0)
                this.Height = Unit.Pixel(pImg.Height);
            if (this.Width == Unit.Empty && pImg.Width > 0)
                this.Width = Unit.Pixel(pImg.Width);

            if (!string.IsNullOrEmpty(this.OtherQueryParams) && !string.IsNullOrEmpty(NavigateUrl)) {
                // Picks the separator from whether a query already exists. For example,
                // "shop.aspx?id=5" with "x=1" gives "shop.aspx?id=5&x=1", and "shop.aspx" gives
                // "shop.aspx?x=1".
                NavigateUrl += (NavigateUrl.IndexOf('?') < 0 ? "?" : "&") + this.OtherQueryParams;
            }
        }

        /// <summary>
        /// Does not call the base, so href is the only attribute added here; NavigateUrl is the
        /// field above, not HyperLink's own property.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer) {
            if (!Disabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Href, NavigateUrl);
        }

        /// <summary>
        /// Set either by CheckProperties from SM or by Precompile from its argument; a null
        /// parameters field means neither has run yet.
        /// </summary>
        IBaseShopManager shopManager;
        private InShopModuleParametersTable parameters;

        /// <summary>
        /// Loads the table only once. A table already supplied by Precompile is kept, along with
        /// its manager.
        /// </summary>
        public void CheckProperties() {
            if (parameters == null) {
                shopManager = SM;
                parameters = shopManager.GetTagParams(this);
            }
        }

        /// <summary>
        /// Makes the table and the public properties agree. A key present in the table overwrites
        /// the property, through ConvertToSystemType and SetPropertyValue. A missing key is added
        /// with the property's current value. For example, a table holding Text="Buy" sets Text,
        /// and a table lacking ImageUrl gains the current ImageUrl.
        /// </summary>
        public void AssignParams() {
            foreach (System.Reflection.PropertyInfo pInfo in this.GetType().GetProperties()) {
                // Only TargetInvocationException, thrown when a getter or setter throws, is
                // caught, and that property is skipped; any other exception leaves the loop and
                // reaches the caller.
                try {
                    if (pInfo.Name != "Controls") {
                        object objProVal = pInfo.GetValue(this, null);
                        Type propType = pInfo.PropertyType;
                        if (parameters.Contains(pInfo.Name)) {
                            // A Height or Width entry of 0 is not copied, so a size set on the
                            // control survives. These two entries are unboxed as int at this
                            // point.
                            if (!((pInfo.Name == "Height") && (int)parameters[pInfo.Name] == 0) && !((pInfo.Name == "Width") && (int)parameters[pInfo.Name] == 0)) {
                                shopManager.SetPropertyValue(this, pInfo.Name,
                                   shopManager.ConvertToSystemType(parameters[pInfo.Name], propType));
                            }
                        } else {
                            parameters.Add(pInfo.Name, shopManager.ConvertToSystemType(objProVal, propType));
                        }
                    }
                } catch (System.Reflection.TargetInvocationException) {
                    continue;
                }
            }
        }

        /// <summary>
        /// Renders the control into an in-memory StringBuilder with the given manager and table,
        /// after AssignParams has pushed the table into the properties. RenderControl reaches
        /// Render, which reaches CreateChildControls, and CheckProperties then keeps the supplied
        /// table.
        /// </summary>
        public object Precompile(IBaseShopManager sm, InShopModuleParametersTable pars) {
            string result = null;
            StringBuilder sb = new StringBuilder();
            System.IO.StringWriter writerMemory = new System.IO.StringWriter(sb);
            System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(writerMemory);
            this.shopManager = sm;
            this.parameters = pars;

            try {
                // Rendering is done only when IsDefined reports no ImageIdentifier (checked
                // against an empty string), or when the manager reports IsOneSchema; otherwise the
                // result stays null.
                if (!parameters.IsDefined("ImageIdentifier", string.Empty)
                || shopManager.IsOneSchema()) {
                    this.AssignParams();
                    this.RenderControl(writer);
                    result = sb.ToString();
                }
            } catch {
            }

            // Null both when rendering was skipped and when any step threw, because the catch
            // above swallows every exception.
            return result;
        }
    }


    /// <summary>
    /// An img tag whose src, alt and size come from ProcessTag; when no path is found, it writes
    /// the Alt text instead of an img element.
    /// </summary>
    [ToolboxData("<{0}:IncludeImage runat=server />")]
    public class IncludeImage : HtmlImage, IInShopPrecompilableTag {
        /// <summary>
        /// Same page-or-new lookup and caching as IncludeLinkedImage.SM.
        /// </summary>
        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM {
            get {
                if (_SM == null) {
                    System.Web.IHttpHandler page = HttpContext.Current.Handler;
                    if (page is IInShopBasePage)
                        _SM = (page as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }

        private string _imageIdentifier;

        [ParsingType(ParseType.TEXT),
         Category("Data"),
         Bindable(true)]
        public string ImageIdentifier {
            get { return _imageIdentifier; }
            set { _imageIdentifier = value; }
        }

        public IncludeImage() 
            : base() {
        }

        /// <summary>
        /// Sets only the identifier and this class's own Src field; base.Src stays unset until
        /// CreateChildControls.
        /// </summary>
        public IncludeImage(string imgIdent, string src) 
            : base() {
                _imageIdentifier = imgIdent;
                _src = src;
        }

        /// <summary>
        /// Kept apart from HtmlImage.Src. The src that gets rendered, and that Render checks, is
        /// base.Src, which is set only from the record path.
        /// </summary>
        private string _src;

        [ParsingType(ParseType.TEXT),
         Bindable(true), 
         Category("Data")]
        public string Src {
            get { return _src; }
            set { _src = value; }
        }

        /// <summary>
        /// Text form of the width, parsed in CreateChildControls; only a positive integer overrides
        /// the record's width.
        /// </summary>
        private string _width;

        [ParsingType(ParseType.TEXT),
         Category("Appearence"),
         Bindable(true)]
        public string PictureWidth {
            get { return _width; }
            set { _width = value; }
        }

        private string _height;

        [ParsingType(ParseType.TEXT),
         Category("Appearence"),
         Bindable(true)]
        public string PictureHeight {
            get { return _height; }
            set { _height = value; }
        }

        private string _title;

        [ParsingType(ParseType.TEXT),
         Category("Data"),
         Bindable(true)]
        public string Title {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Declared with new to attach the parsing attributes; the value is still stored by the
        /// base HtmlImage.
        /// </summary>
        [ParsingType(ParseType.TEXT),
         Category("Data"),
         Bindable(true)]
        public new string Alt {
            get {
                return base.Alt;
            }
            set {
                base.Alt = value;
            }
        }

        private string _pathsForSchemata;
        [Category("Data"),
        Bindable(true)]
        public string PathsForSchemata {
            get { return _pathsForSchemata; }
            set { _pathsForSchemata = value; }
        }

        public override ControlCollection Controls {
            get {
                this.EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Fills src, alt, height and width from the ImageInfo, with explicit PictureHeight and
        /// PictureWidth taking priority.
        /// </summary>
        protected override void CreateChildControls() {

            CheckProperties();

            ImageInfo pImg = (ImageInfo)shopManager.ProcessTag(
                this.GetType().Name,
                parameters
                );
            // An empty record path leaves base.Src empty, which makes Render write the Alt text
            // instead of an img.
            if(!string.IsNullOrEmpty(pImg.Path))
                base.Src = pImg.Path;                
            // Defaults Alt to the file name of the path; for example, "/img/logo.gif" gives
            // "logo.gif".
            if (string.IsNullOrEmpty(this.Alt))
                this.Alt = !string.IsNullOrEmpty(pImg.Path) ? System.IO.Path.GetFileName(pImg.Path) : string.Empty;

            int tmpHeight;
            // PictureHeight wins when it parses to a positive number. Otherwise the record's
            // height is used, but only if Height is still unset or 0. Text such as "abc" or "0" falls
            // through to the record.
            bool isGrThanZero = Int32.TryParse(this.PictureHeight, out tmpHeight);
            if (!(tmpHeight > 0)) {
                if (this.Height <= 0 && pImg.Height > 0)
                    this.Height = pImg.Height;
            } else
                this.Height = tmpHeight;

            int tmpWidth;
            isGrThanZero = Int32.TryParse(this.PictureWidth, out tmpWidth);
            // Unlike height, an existing Width is replaced here. For example, PictureWidth "120"
            // gives 120; an empty PictureWidth with a record width of 80 gives 80; with neither,
            // -1, the value HtmlImage reports when width is unset.
            if (!(tmpWidth > 0)) {
                if (pImg.Width > 0)
                    this.Width = pImg.Width;
                else
                    this.Width = -1;
            } else
                this.Width = tmpWidth;

        }

        /// <summary>
        /// Writes title first and then the base attributes, so title appears before src and alt.
        /// </summary>
        protected override void RenderAttributes(HtmlTextWriter writer) {
            if (!string.IsNullOrEmpty(this.Title))
                writer.WriteAttribute("title", this.Title);

            base.RenderAttributes(writer);
        }

        protected override void OnLoad(EventArgs e) {
            this.EnsureChildControls();
            base.OnLoad(e);
        }

        /// <summary>
        /// With no src, only the Alt text is written, without an img tag.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) {
            this.EnsureChildControls();
            if (string.IsNullOrEmpty(base.Src))
                writer.Write(this.Alt);
            else
                base.Render(writer);
        }

        IBaseShopManager shopManager;
        private InShopModuleParametersTable parameters;

        /// <summary>
        /// Loads the table once, as in IncludeLinkedImage; a table set by Precompile is kept.
        /// </summary>
        public void CheckProperties() {
            if (parameters == null) {
                shopManager = SM;
                parameters = shopManager.GetTagParams(this);
            }
        }

        /// <summary>
        /// Same table-to-property sync as IncludeLinkedImage.AssignParams, including the rule that
        /// Height or Width entries of 0 are skipped.
        /// </summary>
        public void AssignParams() {
            foreach (System.Reflection.PropertyInfo pInfo in this.GetType().GetProperties()){
                try {
                    if (pInfo.Name != "Controls") {
                        object objProVal = pInfo.GetValue(this, null);
                        Type propType = pInfo.PropertyType;
                        if (parameters.Contains(pInfo.Name)) {
                            if (!((pInfo.Name == "Height") && (int)parameters[pInfo.Name] == 0) && !((pInfo.Name == "Width") && (int)parameters[pInfo.Name] == 0)) {
                                shopManager.SetPropertyValue(this, pInfo.Name,
                                   shopManager.ConvertToSystemType(parameters[pInfo.Name], propType));
                            }
                        } else {
                            parameters.Add(pInfo.Name, shopManager.ConvertToSystemType(objProVal, propType));
                        }
                    }
                } catch (System.Reflection.TargetInvocationException) {
                    continue;
                }
            }
        }

        /// <summary>
        /// Same conditional render-to-string as IncludeLinkedImage.Precompile; it returns null when
        /// skipped or on any exception.
        /// </summary>
        public object Precompile(IBaseShopManager sm, InShopModuleParametersTable pars) {
            string result = null;
            StringBuilder sb = new StringBuilder();
            System.IO.StringWriter writerMemory = new System.IO.StringWriter(sb);
            System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(writerMemory);
            this.shopManager = sm;
            this.parameters = pars;

            try {
                if (!parameters.IsDefined("ImageIdentifier", string.Empty)
                   || shopManager.IsOneSchema()) {
                    this.AssignParams();
                    this.RenderControl(writer);
                    result = sb.ToString();
                }
            } catch {
            }

            return result;
        }

        private string _Inheritance;

        public string Inheritance {
            get { return _Inheritance;  }
            set { _Inheritance = value; }
        }
    }

    /// <summary>
    /// A naming container that renders either a text HtmlButton or an image input, optionally
    /// followed by hidden action fields. It then replaces its children with that HTML, wrapped in
    /// an anchor when Url is set.
    /// </summary>
    [ToolboxData("<{0}:IncludeButton runat=server />")]
    public class IncludeButton : System.Web.UI.Control, System.Web.UI.INamingContainer, IInShopPrecompilableTag {

        /// <summary>
        /// Raised only through ButtonClicked.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Built in CreateChildControls. Once it finishes, none of them remain in Controls; only
        /// their rendered HTML does.
        /// </summary>
        HtmlInputImage buttonImage;
        HiddenAction hiddenAction; 
        HtmlInputButton inputButton;
        HtmlButton button;
        HtmlGenericControl anchor;

        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM {
            get {
                if (_SM == null) {
                    System.Web.IHttpHandler page = HttpContext.Current.Handler;
                    if (page is IInShopBasePage)
                        _SM = (page as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }

        /// <summary>
        /// These fields start as empty strings, and CreateChildControls tests them against
        /// string.Empty, so a null value counts as set.
        /// </summary>
        private string _ImageIdentifier = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string ImageIdentifier {
            get { return _ImageIdentifier; }
            set { _ImageIdentifier = value; }
        }

        private string _Action = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string Action {
            get { return _Action; }
            set { _Action = value; }
        }

        /// <summary>
        /// Extra postback arguments separated by semicolons. CreateChildControls rewrites this
        /// field so that it starts with "Action=&lt;Action&gt;".
        /// </summary>
        private string _ActionParams = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string ActionParams {
            get { return _ActionParams; }
            set { _ActionParams = value; }
        }

        private string _Alt = string.Empty;

        [NotParseable(true), Bindable(true), Category("Data")]
        public string Alt {
            get { return _Alt; }
            set { _Alt = value; }
        }

        private string _Src = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string Src {
            get { return _Src; }
            set { _Src = value; }
        }

        private string _Text = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string Text {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// Copied to the HtmlButton type attribute. "button" or "reset" also stop the hidden action
        /// field from being emitted.
        /// </summary>
        private string _Type = string.Empty;

        [NotParseable(true), Bindable(true), Category("Data")]
        public string Type {
            get { return _Type; }
            set { _Type = value; }
        }

        private string _Params = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string Params {
            get { return _Params; }
            set { _Params = value; }
        }

        /// <summary>
        /// When non-empty, the whole output is wrapped in a link to this URL; with a text button,
        /// IE browsers also get an onclick that navigates there.
        /// </summary>
        private string _Url = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string Url {
            get { return _Url; }
            set { _Url = value; }
        }

        private string _cssClass = string.Empty;

        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public string CssClass {
            get { return _cssClass; }
            set { _cssClass = value; }
        }

        public override ControlCollection Controls {
            get {
                EnsureChildControls();
                return base.Controls;
            }
        }

        protected override void OnLoad(EventArgs e) {
            EnsureChildControls();
            base.OnLoad(e);
        }

        protected override void Render(HtmlTextWriter writer) {
            EnsureChildControls();
            base.Render(writer);
        }

        /// <summary>
        /// Script run before any generated click script; its statements are joined to that script
        /// with a semicolon.
        /// </summary>
        public String OnClick {
            get {
                return this._onClick;
            }
            set {
                this._onClick = value;
            }
        }

        private String _onClick;


        /// <summary>
        /// True unless Type is "button" or "reset", ignoring case; an empty Type counts as submit.
        /// </summary>
        private bool IsSubmitButton() {
            bool result = true;

            if (!string.IsNullOrEmpty(this._Type)) {
                if (this._Type.ToLower() == "button" || this._Type.ToLower() == "reset")
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// Each built control is rendered into the buffer sb, and at the end Controls holds a
        /// single literal or anchor with that markup.
        /// </summary>
        protected override void CreateChildControls() {

            CheckProperties();

            // Removes anything added earlier, so the output holds only what this call builds.
            this.Controls.Clear();

            // Predpripravime si buffer pro buttony 
            StringBuilder sb = new StringBuilder();
            System.IO.StringWriter writerMemory = new System.IO.StringWriter(sb);
            System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(writerMemory);

            // Non-empty Text selects the HtmlButton branch; otherwise an image input is built from
            // the record path.
            if (this._Text != string.Empty) {
                this.button = new HtmlButton();                
                this.button.InnerHtml = this._Text;
                this.button.ID = GetButtonName(parameters);
                if (this._Url == string.Empty) {
                    if (this._Action != string.Empty) {

                        // For example, Action "Buy" with ActionParams "qty=2" becomes
                        // "Action=Buy;qty=2", and with no ActionParams it becomes "Action=Buy".
                        this._ActionParams = 
                            string.IsNullOrEmpty(this._ActionParams) 
                                ? "Action=" + this._Action
                                : "Action=" + this._Action + ";" + this._ActionParams;

                        string postBackScript =
                            this.Page.ClientScript.GetPostBackEventReference(
                                this.button,
                                this._ActionParams);
                        // Appended to the postback call so the click does not also run the
                        // button's default form submit.
                        postBackScript += "; return false";
                            
                        if(!String.IsNullOrEmpty(this.OnClick))
                            postBackScript = this.OnClick + ";" + postBackScript;
                        button.Attributes.Add("onclick", postBackScript);
                    }
                } else {
                    //проверяем к какому браузеру обращается пользователь
                    if (HttpContext.Current.Request.Browser.Browser.ToUpper() == "IE") {
                        string strTempUrl = Convert.ToString(parameters["Url"]).Trim();
                        if (!strTempUrl.Contains(".aspx") && !strTempUrl.StartsWith("http://",StringComparison.OrdinalIgnoreCase))
                            strTempUrl = "~/scripts/shop.aspx?" + strTempUrl;

                        strTempUrl = UrlPath.GetAbsoluteUrl(strTempUrl);

                        string strScript = "self.location.href='" + strTempUrl + "'";
                        if (!String.IsNullOrEmpty(this.OnClick))
                            strScript = this.OnClick + ";" + strScript;

                        button.Attributes.Add("onclick", strScript);
                    }
                }

                if (this._cssClass != string.Empty) button.Attributes.Add("class", CssClass);
                // Overwrites the type attribute only when Type is given.
                if (!string.IsNullOrEmpty(_Type)) {
                    button.Attributes["type"] = _Type;
                }

                // Added to Controls before it is rendered into the buffer.
                this.Controls.Add(button);
                button.RenderControl(writer);
            } else {
                this.buttonImage = new HtmlInputImage();
                this.Controls.Add(this.buttonImage);
                this.buttonImage.ID = GetButtonName(parameters);

                if (this._Action != string.Empty) {                    

                    this._ActionParams =
                        string.IsNullOrEmpty(this._ActionParams)
                            ? "Action=" + this._Action
                            : "Action=" + this._Action + ";" + this._ActionParams;

                    // Same "Action=" prefix and "; return false" suffix as in the text branch, but
                    // with the image input as the postback target.
                    string postBackScript =
                        this.Page.ClientScript.GetPostBackEventReference(
                            this.buttonImage,
                            this._ActionParams);
                    postBackScript += "; return false";

                    if (!String.IsNullOrEmpty(this.OnClick))
                        postBackScript = this.OnClick + ";" + postBackScript;
                    this.buttonImage.Attributes.Add("onclick", postBackScript);
                }


                // Uses GetTagName, so a subclass can change the tag name sent to ProcessTag.
                ImageInfo pImg = (ImageInfo)
                    this.SM.ProcessTag(this.GetTagName(), parameters);
                if (!string.IsNullOrEmpty(pImg.Path))
                    this.buttonImage.Src = pImg.Path;        

                // An explicit Alt wins; otherwise it falls back to the file name of the record
                // path, or to empty text.
                if (!string.IsNullOrEmpty(this._Alt))
                    this.buttonImage.Alt = this._Alt;
                else
                    this.buttonImage.Alt = 
                        !string.IsNullOrEmpty(pImg.Path) ? System.IO.Path.GetFileName(pImg.Path) : string.Empty;

                    // Without an Action, OnClick becomes the whole onclick script.
                    if (buttonImage.Attributes["onclick"] == null && !string.IsNullOrEmpty(this.OnClick))
                        buttonImage.Attributes["onclick"] = this.OnClick;

                if (this._cssClass != string.Empty)
                    buttonImage.Attributes["class"] = CssClass;

                this.buttonImage.RenderControl(writer);
            }

            // The hidden field carries the action name in the posted form; "button" and "reset"
            // types do not submit, so they get none.
            if (this._Action != string.Empty && this.IsSubmitButton()) {
                this.hiddenAction = new HiddenAction();
                this.Controls.Add(this.hiddenAction);
                // HiddenAction overrides Name, so the field renders under this fixed name instead
                // of the generated unique one.
                this.hiddenAction.Name = "action";
                this.hiddenAction.Value = this._Action;
                this.hiddenAction.RenderControl(writer);

                // For the "addconfigurableassemblytocart" action (matched ignoring case), the
                // selected product's ID is posted as well.
                if(this._SM.Infrastructure.BaseShopManager.ActualSelectedProduct != null
                && _Action.ToLower() == "addconfigurableassemblytocart") {
                    Hidden hid = new Hidden();
                    hid.Name = "ProductID";
                    hid.Value = 
                        this._SM.Infrastructure.BaseShopManager.ActualSelectedProduct.IDProduct.ToString();
                    this.Controls.Add(hid);
                    hid.RenderControl(writer);
                }
            }

            if (this._Url != string.Empty) {
                this.Controls.Clear();
                this.anchor = new HtmlGenericControl("a");
                string strTempUrl = this._Url;
                if (!strTempUrl.Contains(".aspx") && !strTempUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                    strTempUrl = "~/scripts/shop.aspx?" + strTempUrl;

                strTempUrl = UrlPath.GetAbsoluteUrl(strTempUrl);

                this.anchor.Attributes["href"] = strTempUrl;
                this.anchor.Attributes["style"] = "TEXT-DECORATION: none;";
                this.anchor.InnerHtml = sb.ToString();

                this.Controls.Add(anchor);
            } else {
                // Without a Url, the buffered HTML becomes the only child.
                LiteralControl literalText = new LiteralControl(sb.ToString());
                this.Controls.Clear();
                this.Controls.Add(literalText);
            }
        }

        /// <summary>
        /// Default tag name sent to ProcessTag is the runtime type name, so subclasses get their
        /// own name unless they override this.
        /// </summary>
        protected virtual string GetTagName() {
            return this.GetType().Name;
        }

        /// <summary>
        /// The default ignores the table and uses the control's ID, which becomes the ID of the
        /// built button.
        /// </summary>
        protected virtual string GetButtonName(InShopModuleParametersTable parameters) {
            return this.ID;
        }

        /// <summary>
        /// Raises Click with this control as the sender and empty event args, not the original
        /// sender and args.
        /// </summary>
        protected void ButtonClicked(object sender, EventArgs e) {
            if (this.Click != null) {
                Click(this, EventArgs.Empty);
            }
        }

        IBaseShopManager shopManager;
        private InShopModuleParametersTable parameters;

        /// <summary>
        /// Unlike the image tags, this fails fast when the page does not implement IInShopBasePage.
        /// A null Page passes the check, and the manager then comes from SM.
        /// </summary>
        public void CheckProperties() {

            if (parameters == null) {
                if (this.Page != null)
                    if (this.Page.GetType().GetInterface(typeof(IInShopBasePage).FullName) == null)
                        throw new Exception("Control must be placed on IInShopBasePage control!");
                shopManager = SM;
                parameters = shopManager.GetTagParams(this);
            }
        }

        /// <summary>
        /// Same table-to-property sync as in the image tags.
        /// </summary>
        public void AssignParams() {
            foreach (System.Reflection.PropertyInfo pInfo in this.GetType().GetProperties()) {
                try {
                    if (pInfo.Name != "Controls") {
                        object objProVal = pInfo.GetValue(this, null);
                        Type propType = pInfo.PropertyType;
                        if (parameters.Contains(pInfo.Name)) {
                            if (!((pInfo.Name == "Height") && (int)parameters[pInfo.Name] == 0) && !((pInfo.Name == "Width") && (int)parameters[pInfo.Name] == 0)) {
                                shopManager.SetPropertyValue(this, pInfo.Name,
                                   shopManager.ConvertToSystemType(parameters[pInfo.Name], propType));
                            }
                        } else {
                            parameters.Add(pInfo.Name, shopManager.ConvertToSystemType(objProVal, propType));
                        }
                    }
                } catch (System.Reflection.TargetInvocationException) {
                    continue;
                }
            }
        }

        /// <summary>
        /// Same conditional render-to-string as the image tags; it returns null when skipped or on
        /// any exception.
        /// </summary>
        public object Precompile(IBaseShopManager sm, InShopModuleParametersTable pars) {
            string result = null;
            StringBuilder sb = new StringBuilder();
            System.IO.StringWriter writerMemory = new System.IO.StringWriter(sb);
            System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(writerMemory);
            this.shopManager = sm;
            this.parameters = pars;

            try {
                if (!parameters.IsDefined("ImageIdentifier", string.Empty)
                   || shopManager.IsOneSchema()) {
                    this.AssignParams();
                    this.RenderControl(writer);
                    result = sb.ToString();
                }
            } catch {
            }

            return result;
        }
    }

    /// <summary>
    /// A hidden input whose posted name is exactly the value assigned to Name.
    /// </summary>
    public class HiddenAction : HtmlInputHidden {

        private String _name;

        /// <summary>
        /// Keeps its own name field in place of the base Name, so the rendered name is the one
        /// assigned.
        /// </summary>
        public override String Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }
    }

    public class ButtonImage : System.Web.UI.HtmlControls.HtmlInputImage {
    }

    /// <summary>
    /// Mezidefinice webového výstupu pro button s akcí
    /// </summary>
    public class Button : System.Web.UI.WebControls.Button {

        /// <summary>
        /// Resolved and cached the same way as in the other tags.
        /// </summary>
        private ShopManager.ShopManager _SM;
        public ShopManager.ShopManager SM {
            get {
                if (_SM == null) {
                    System.Web.IHttpHandler page = HttpContext.Current.Handler;
                    if (page is IInShopBasePage)
                        _SM = (page as IInShopBasePage).ShopManager;
                    else
                        _SM = new ShopManager.ShopManager();
                }
                return _SM;
            }
        }

        private String _Action;
        [ParsingType(ParseType.TEXT), Bindable(true), Category("Data")]
        public String Action {
            get { return _Action; }
            set { _Action = value; }
        }

        /// <summary>
        /// Loads the tag parameters through the manager before base.OnLoad; the table is held only
        /// in this local.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            InShopModuleParametersTable parameters =
                SM.GetTagParams(this);
            base.OnLoad(e);
        }

        /// <summary>
        /// Writes the base button first and then a hidden input named "Action" that holds the
        /// Action value.
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer) {

            base.RenderControl(writer);

            HiddenAction hidAction = new HiddenAction();
            hidAction.Name = "Action";
            hidAction.Value = Action;
            hidAction.RenderControl(writer);
        }
    }
}
