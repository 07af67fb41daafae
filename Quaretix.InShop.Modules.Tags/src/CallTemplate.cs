/*
 * Includes another template into this control's child tree and passes it a set of parameters. On
 * child creation, the parameters are built from the enclosing call's set, read from the page-cache
 * slot "CallTemplateParameters", overlaid with this tag's own attributes, and put in that slot
 * while the children are built. doCreateChildControls resolves the template path from the tag
 * parameters and checks that the file exists. It then counts ancestors already tagged with the
 * same path to limit recursion, and adds content by file extension: a loaded .ascx template, its
 * tag-stripped text, parsed HTML or text, or an image. SM.CurrentTemplate and the parameter slot
 * are both swapped during inclusion and restored in finally blocks. With the query string
 * showtemplates=1, HTML comments mark where each template starts, ends or fails.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Includes another template, passing its attributes as parameters that inherit the caller's
    /// ones.
    /// </summary>
    [ToolboxData("<{0}:CallTemplate runat=server Param1=Value1 />")]
    public class CallTemplate : Evaluate, ICalledTemplate, IIncludedTemplate, IPropertyListProvider
    {
        /// <summary>
        /// getTemplatePath overwrites this field from the tag parameters on every build, so a value
        /// set only through the property does not survive child creation.
        /// </summary>
        string _templatePath;
        [ParsingType(ParseType.TEXT)]
        [Bindable(true), Category("Data")]
        public virtual string TemplatePath
        {
            // Throws when the path was never set, since ToLower runs on a null field.
            get { return _templatePath.ToLower(); }
            set { _templatePath = value; }
        }
        /// <summary>
        /// Affects only .ascx files: when true, the file is read as text, rendered through
        /// SM.RenderFromString and stripped of tags, instead of being loaded as a control.
        /// </summary>
        private bool _Truncate = false;
        [Bindable(true), Category("Data"), NotParseable(true)]
        public bool Truncate
        {
            get { return _Truncate; }
            set { _Truncate = value; }
        }

        /// <summary>
        /// Reading Controls forces child creation, so children exist before any access.
        /// </summary>
        public override ControlCollection Controls
        {
            get
            {
                EnsureChildControls();
                return base.Controls;
            }
        }

        /// <summary>
        /// Zero or less means 3; values above 100 are clamped to 100 when used.
        /// </summary>
        private int _maxNestingLevel = 3;

        /// <summary>
        /// Used by MaxIncludedCountExceeded after clamping; for example, with 3, three matching
        /// ancestors up the chain block the include, while two still allow it.
        /// </summary>
        public int MaxNestingLevel
        {
            get { return _maxNestingLevel; }
            set { _maxNestingLevel = value; }
        }


        /// <summary>
        /// Builds the included content already at Init; since EnsureChildControls marks children as
        /// created, later reads of Controls do not rebuild them.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            EnsureChildControls();
        }


        /// <summary>
        /// The collection found in the page-cache slot when this control first initialises, i.e.
        /// the enclosing call's parameters, or null when no call encloses it.
        /// </summary>
        private System.Web.UI.AttributeCollection _parentParameters;
        /// <summary>
        /// Merged parameters for this call; null until InitParameters runs during child creation or
        /// event bubbling.
        /// </summary>
        private System.Web.UI.AttributeCollection _currentParameters;

        [Browsable(false)]
        public System.Web.UI.AttributeCollection CurrentParameters
        {
            get { return _currentParameters; }
        }

        [Browsable(false)]
        public System.Web.UI.AttributeCollection ParentParameters
        {
            get { return _parentParameters; }
        }


        /// <summary>
        /// Margin comments are shown only when the query string value is exactly "1"; any exception
        /// while reaching the request yields false.
        /// </summary>
        private bool canShowMargins()
        {
            try
            {
                if (SM != null && SM.Page != null && SM.Page.Request != null)
                {
                    return (SM.Page.Request.QueryString["showtemplates"] == "1");
                }
                return false;
            }
            catch
            {
                return false;
            }
        }


        protected override void CreateChildControls()
        {
            // Clears any children from an earlier build so included content is not added twice.
            Controls.Clear();
            bool showMargins = canShowMargins();
            DateTime now = DateTime.Now;
            // Must run before the slot is overwritten, since it reads the enclosing call's
            // parameters from that same slot.
            InitParameters();
            // The shared page-cache slot holds this call's parameters while children are built, so
            // nested calls see them as their parent.
            SM.SaveDataToPageCache("CallTemplateParameters", _currentParameters);
            try
            {
                doCreateChildControls();
            }
            finally
            {
                // Restores the caller's parameters even when child creation throws.
                SM.SaveDataToPageCache("CallTemplateParameters", _parentParameters);
            }
        }

        private void InitParameters()
        {
            // Parameters are computed once; later calls reuse the first result.
            if (_currentParameters == null)
            {
                // The "as" cast yields null when the slot is empty or holds another type, so the
                // call then inherits nothing.
                _parentParameters = SM.LoadDataFromPageCache("CallTemplateParameters") as System.Web.UI.AttributeCollection;
                _currentParameters = getCurrentParameters();
            }
        }

        /// <summary>
        /// Republishes this call's parameters while an event bubbles up from the included content,
        /// so handlers running during bubbling read this call's set.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            InitParameters();
            SM.SaveDataToPageCache("CallTemplateParameters", _currentParameters);
            try
            {
                return base.OnBubbleEvent(source, args);
            }
            finally
            {
                // Restores the current parameters, not the parent ones as CreateChildControls
                // does.
                SM.SaveDataToPageCache("CallTemplateParameters", _currentParameters);
            }
        }

        /// <summary>
        /// Example: parent {color=red, size=1} and attribute Size="2" give {color=red, size=2},
        /// because parent keys are copied first and local keys, lower-cased, replace them.
        /// </summary>
        private System.Web.UI.AttributeCollection getCurrentParameters()
        {
            // Backed by a fresh StateBag, so adding entries here does not alter this tag's own
            // Attributes.
            System.Web.UI.AttributeCollection newCollection = new System.Web.UI.AttributeCollection(new System.Web.UI.StateBag());
            // With no attributes the result is empty and parent parameters are not inherited.
            if (Attributes != null && Attributes.Count > 0)
            {
                System.Web.UI.AttributeCollection localAttributes = Attributes;
                string element;
                if (_parentParameters != null)
                {
                    foreach (object elementObject in _parentParameters.Keys)
                    {
                        element = (string)elementObject;
                        // Keys are lower-cased, so parameter names are case-insensitive.
                        newCollection.Add(element.ToLower(), _parentParameters[element.ToLower()]);
                    }
                }

                if (localAttributes != null)
                {


                    foreach (object elementObject in localAttributes.Keys)
                    {
                        element = (string)elementObject;
                        string value = localAttributes[element.ToLower()];
                        // Each local value is evaluated before storing; inherited values are
                        // copied as already evaluated by the enclosing call.
                        value = evaluateParameter(value);
                        // Local attributes override inherited parameters of the same name.
                        newCollection[element.ToLower()] = value;
                    }
                }
            }
            return newCollection;
        }

        /// <summary>
        /// For example, "blue" is returned as is, while a value containing "SHOP:" goes to a new
        /// Parser; a null parse result gives null and a non-string result gives its ToString().
        /// </summary>
        private string evaluateParameter(string value)
        {
            // Only values containing "shop:", in any case, are run through the parser; others pass
            // unchanged.
            if ((value != null) && (value.IndexOf("shop:", StringComparison.OrdinalIgnoreCase) > -1))
            {
                Parser parser = new Parser(SM.Infrastructure);
                object parsed = parser.Parse(value);
                if (parsed == null)
                    return null;
                if (parsed is string)
                    return (string)parsed;
                return parsed.ToString();

            }
            return value;
        }

        /// <summary>
        /// Empty so the tag result is not added to the output.
        /// </summary>
        protected override void ProcessTagResult(object tagResult)
        { }
        /// <summary>
        /// Returns path to template to include and evaluates it against tag parameters.
        /// </summary>
        /// <returns></returns>
        protected string getTemplatePath()
        {
            // Stays empty when the path parameter is missing or resolution throws; in the latter
            // case the error is recorded on the page's ShopManager, so the caller includes
            // nothing.
            string pathToTemplate = string.Empty;
            InShopModuleParametersTable tagParams = SM.GetTagParams(this);
            try
            {
                _templatePath = string.Empty;
                // The path comes from tag parameters, overwriting any value set through the
                // property.
                if (tagParams.Contains("TemplatePath"))
                    _templatePath = (string)tagParams["TemplatePath"];
                if (_templatePath.Length > 0)
                {
                    // The path is resolved with position NONE against the current template-set
                    // directory; the result is a virtual path, later passed to MapPath and
                    // LoadTemplate.
                    pathToTemplate = SM.GetTemplatePath(_templatePath, GlobalConstants.TemplatePosition.NONE, SM.ActualTemplateSetDirectory);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception exept)
            {
                ((ShopBasePage)(Page)).ShopManager.SetLastError(exept);
            }
            return pathToTemplate;
        }


        protected void doCreateChildControls()
        {
            // Saved so the finally block can restore the caller's current template after
            // inclusion.
            string currentTemplatePath = SM.CurrentTemplate;
            string tempPathToTemplate = string.Empty;

            try
            {
                #region execute Action
                // Start time for the duration shown in the closing margin comment.
                DateTime dt = DateTime.Now;
                tempPathToTemplate = getTemplatePath();
                // CurrentTemplate points at the called template during inclusion and is restored
                // in finally.
                SM.CurrentTemplate = tempPathToTemplate;
                // An empty path adds nothing, not even a margin comment.
                if (!string.IsNullOrEmpty(tempPathToTemplate))
                {
                    // The physical path is used only for the existence check and extension;
                    // loading uses the virtual path.
                    string absPathToTemplate = this.Page.Server.MapPath(tempPathToTemplate);

                    // Clamping examples: 0 or -5 become 3, 250 becomes 100, 5 stays 5.
                    int maxNesting = _maxNestingLevel;
                    if (maxNesting <= 0)
                        maxNesting = 3;
                    maxNesting = Math.Min(maxNesting, 100);
                    bool showMargins = canShowMargins();
                    if (showMargins)
                    {
                        Literal first = new Literal();
                        first.Text = "<!-- calling template \"" + tempPathToTemplate + "\" -->";
                        Controls.Add(first);
                    }

                    if (System.IO.File.Exists(absPathToTemplate))
                    {
                        // Recursion guard: a template already open too many times up the control
                        // chain is skipped.
                        if (!MaxIncludedCountExceeded(tempPathToTemplate, maxNesting))
                        {
                            // The extension is lower-cased, so ".ASCX" also matches; other
                            // extensions add nothing but still get the closing margin comment.
                            switch (System.IO.Path.GetExtension(absPathToTemplate).ToLower())
                            {
                                case ".ascx":
                                    if (!this.Truncate)
                                    {
                                        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                                        // The timed span covers LoadTemplate only, including any
                                        // compilation it triggers.
                                        ITemplate template = this.Page.LoadTemplate(tempPathToTemplate);
                                        // Loads slower than 200 ms are logged to the database.
                                        if (watch.ElapsedMilliseconds > 200)
                                        {
                                            SM.LogToDB(string.Format("Templates compilated, time: {0}, template: {1}", watch.Elapsed, tempPathToTemplate));
                                        }
                                        if (template != null)
                                        {
                                            // The instantiated template goes into a Container,
                                            // which IncludeContainer tags with the path so nested
                                            // calls can count it.
                                            Container tempContainer = new Container();
                                            template.InstantiateIn(tempContainer);
                                            IncludeContainer(tempContainer, tempPathToTemplate);
                                        }

                                    }
                                    else
                                    {
                                        // Read as UTF-8 straight from disk; tags in the file are
                                        // executed by RenderFromString before stripping.
                                        string content = System.IO.File.ReadAllText(this.Page.Server.MapPath(tempPathToTemplate), Encoding.UTF8);
                                        // Truncate mode renders the template as one line of text
                                        // with all HTML tags stripped.
                                        content = content.Replace("\r\n", string.Empty);
                                        content = SM.RenderFromString(content);
                                        System.Text.RegularExpressions.Regex reHTMLTags = new System.Text.RegularExpressions.Regex(@"<[^>]*>",
                                                                                System.Text.RegularExpressions.RegexOptions.Compiled);
                                        // Example: rendered text "<b>Hi</b> " becomes "Hi" after
                                        // the tag regex and Trim.
                                        content = reHTMLTags.Replace(content, string.Empty).Trim();
                                        LiteralContainer litContainer = new LiteralContainer();
                                        litContainer.Text = content;
                                        IncludeContainer(litContainer, tempPathToTemplate);
                                    }
                                    break;
                                case ".html":
                                case ".htm":
                                case ".txt":
                                    // File content is trimmed before parsing, so leading
                                    // whitespace does not produce an extra literal control.
                                    string htmlcontent = StaticFunctions.GetHtml(this.Page.Server.MapPath(tempPathToTemplate));
                                    htmlcontent = htmlcontent.Trim();
                                    // A parsed Container is tagged with the path so nesting checks
                                    // can find it.
                                    Control c = this.Page.ParseControl(htmlcontent);
                                    if (c is Container)
                                    {
                                        IncludeContainer(c as Container, tempPathToTemplate);
                                    }
                                    else
                                    {
                                        // A non-Container result is added without a path tag, so
                                        // nesting checks cannot see it.
                                        Controls.Add(c);
                                    }

                                    break;
                                case ".gif":
                                case ".jpg":
                                case ".jpeg":
                                case ".bmp":
                                case ".tiff":

                                    // Image files are not read; an Image control points at the
                                    // virtual path, with the file name as alt text and tooltip.
                                    System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
                                    img.ImageUrl = tempPathToTemplate;
                                    img.AlternateText = System.IO.Path.GetFileName(tempPathToTemplate);
                                    img.ToolTip = System.IO.Path.GetFileName(tempPathToTemplate);
                                    Controls.Add(img);

                                    break;
                                default:
                                    break;
                            }

                            if (showMargins)
                            {
                                Literal last = new Literal();
                                TimeSpan timeDiff = DateTime.Now - dt;
                                last.Text = "<!-- end template \"" + tempPathToTemplate + "\", duration: " + timeDiff.ToString() + " -->";
                                Controls.Add(last);
                            }
                        }
                        else
                        {
                            // Over the nesting limit nothing is included, and the marker appears
                            // only in margin mode.
                            if (showMargins)
                            {
                                Literal last = new Literal();
                                // TemplatePath here is the lower-cased requested path, not the
                                // resolved one.
                                last.Text = "<!-- cannot include template \"" + TemplatePath + "\", max nesting level=" + maxNesting + " exceeded -->"; ;
                                Controls.Add(last);
                            }
                        }
                    }
                    else
                    {
                        if (showMargins)
                        {
                            Literal last = new Literal();
                            last.Text = "<!-- template not found: \"" + TemplatePath + "\" -->"; ;
                            Controls.Add(last);
                        }
                    }

                }
                #endregion
            }
            catch (Exception eTemplateErr)
            {
                // Errors render as page text; the message is HTML-encoded but the path is not.
                StringBuilder exceptionMsg = new StringBuilder();
                exceptionMsg.AppendFormat("Error in template {0}:<br />", tempPathToTemplate);
                exceptionMsg.AppendLine(HttpUtility.HtmlEncode(eTemplateErr.Message));
                LiteralControl msg = new LiteralControl(exceptionMsg.ToString());
                // The error text replaces the template output; exceptions stop here and do not
                // reach CreateChildControls.
                Controls.Add(msg);
            }
            finally
            {
                // Restored even after an error, so sibling tags see the caller's template again.
                SM.CurrentTemplate = currentTemplatePath;
            }
        }

        /// <summary>
        /// Returns true if max inlude depth exceeded this template; scans parent registered templates for same template path
        /// </summary>
        /// <param name="strTemplatePath"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        bool MaxIncludedCountExceeded(string strTemplatePath, int maxCount)
        {
            // The search starts at this control itself, so a CallTemplate whose own TemplatePath
            // equals the path counts as a match.
            Control containerctrl = this;
            int nestingCount = 0;
            while (true)
            {
                Control parentControl = FindParentContainerByTemplatePath(containerctrl, strTemplatePath);
                if (parentControl == null)
                    return false;
                // Each matching ancestor adds one; the search resumes above it so the same control
                // is not counted twice.
                nestingCount++;
                if (nestingCount >= maxCount)
                    return true;
                containerctrl = parentControl.Parent;
            }
        }

        /// <summary>
        /// Walks up through Parent recursively and returns the nearest control, itself included,
        /// that implements IIncludedTemplate with an equal path, or null at the root.
        /// </summary>
        public static Control FindParentContainerByTemplatePath(Control control, string templatePath)
        {

            if (control == null)
                return control;

            IIncludedTemplate IncludedTemplate = control as IIncludedTemplate;

            // Paths compare ordinal, case-insensitively.
            if (IncludedTemplate != null && (IncludedTemplate.TemplatePath != null) && IncludedTemplate.TemplatePath.Equals(templatePath, StringComparison.OrdinalIgnoreCase))
            {
                return control;
            }
            return FindParentContainerByTemplatePath(control.Parent, templatePath);
        }

        /// <summary>
        /// The container must implement IIncludedTemplate or the cast throws.
        /// </summary>
        private void IncludeContainer(Control container, string path)
        {
            ((IIncludedTemplate)container).TemplatePath = path;
            // Tagged before it is added, so nesting checks by nested calls already find the path.
            Controls.Add(container);
        }

    }
}
