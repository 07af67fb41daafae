/*
 * Hosts a WebBrowser in editable mode beside a plain TextBox, so the same HTML body can be edited
 * either visually (design mode) or as source (text mode). Content enters through HtmlBodyCode or
 * XhtmlBodyCode. On the way in, local image paths get the LocalImagesRoot prefix and border styles
 * are copied into border attributes; on the way out, the prefix is stripped again. switchMode
 * moves the text between the TextBox and the browser, and compares lengths to warn when the
 * browser dropped markup. Toolbar handlers run MSHTML commands on the shared doc field and raise
 * CodeChanged.
 */
using mshtml;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Components.Properties;
using Quaretix.InShop.Modules.HtmlParser.Parser;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;
using Quaretix.InShop.Misc.General;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using HtmlDocument = Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Public surface: HtmlBodyCode and XhtmlBodyCode for content, SwitchMode for the mode, and the
    /// CodeChanged, OnWarning, OnSwitchMode and OnImageInserted events.
    /// </summary>
    public class WYSIWYGEditor : UserControl
    {
        /// <summary>
        /// DOM of the browser's current document. It is taken on DocumentCompleted or in the
        /// HtmlBodyCode setter, and toolbar commands dereference it, so they need a loaded
        /// document.
        /// </summary>
        private IHTMLDocument2 doc;
        /// <summary>
        /// Value that could not be placed into the browser synchronously;
        /// webBrowser_DocumentCompleted applies it once loading finishes and then clears it.
        /// </summary>
        private string laterSetValue;
        private LanguageManager languageManager;
        /// <summary>
        /// Last value given to HtmlBodyCode; the getter returns it instead of the browser's
        /// serialized body while _htmlBodyCodeValid is set outside design mode.
        /// </summary>
        private string _htmlBodyCode;

        #region enumerace
        /// <summary>
        /// Each entry is a CSS font-family list; the part before the first comma becomes the menu
        /// caption, and the whole list is sent to the FontName command.
        /// </summary>
        private static string[] SafeWebFamilies = new string[]{
"Arial, Helvetica, sans-serif",
"Arial Black, Gadget, sans-serif",
"Bookman Old Style, serif",
"Comic Sans MS, cursive",
"Courier, monospace",
"Courier New, Courier, monospace",
"Garamond, serif",
"Georgia, serif",
"Impact, Charcoal, sans-serif",
"Lucida Console, Monaco, monospace",
"Lucida Sans Unicode, Lucida Grande, sans-serif",
"MS Sans Serif, Geneva, sans-serif",
"MS Serif, 'New York', sans-serif",
"Palatino Linotype, 'Book Antiqua', Palatino, serif",
"Symbol, sans-serif",
"Tahoma, Geneva, sans-serif",
"Times New Roman, Times, serif",
"Trebuchet MS, Helvetica, sans-serif",
"Verdana, Geneva, sans-serif",
"Webdings, sans-serif",
"Wingdings, Zapf Dingbats, sans-serif"};
        /// <summary>
        /// Declaration order matters: the font size menu shows these in enum order, so a menu index
        /// equals the numeric value passed to the FontSize command (Default = 0 through xxLarge =
        /// 7).
        /// </summary>
        private enum FontSize
        {
            Default = 0,
            xxSmall = 1,
            xSmall,
            Small,
            Medium,
            Large,
            xLarge,
            xxLarge
        }
        #endregion
        #region Warnings
        /// <summary>
        /// Payload of OnWarning, telling listeners which of the two WarningEnum situations
        /// occurred.
        /// </summary>
        public class WarningEventArgs : EventArgs
        {
            public WarningEnum warning;

            public WarningEventArgs(WarningEnum warning)
            {
                this.warning = warning;
            }
        }
        public event EventHandler<WarningEventArgs> OnWarning;
        /// <summary>
        /// TextModeSetToPreventDataLost is raised when setXhtmlBodyCode forces text mode; DataLost
        /// when the user accepts a lossy switch to design mode, or when warnings are off.
        /// </summary>
        public enum WarningEnum
        {
            TextModeSetToPreventDataLost,
            DataLost
        }
        #endregion

        /// <summary>
        /// Combo box entry: ToString supplies the visible Text, and Data holds the tag name that
        /// tscbTagInsert_SelectedIndexChanged wraps around the selection.
        /// </summary>
        public class ItemObject
        {
            public string Text;
            public string Data;

            public ItemObject(string text, string data)
            {
                Text = text;
                Data = data;
            }

            public override string ToString()
            {
                return Text;
            }
        }

        #region Konstruktory
        public WYSIWYGEditor()
        {
            InitializeComponent();
            webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            // Index 0 is a placeholder with empty Data; the selection handler ignores index 0 and
            // resets to it after every insert, so choosing the same heading twice still fires.
            tscbTagInsert.Items.Add(new ItemObject("vložit tag", ""));
            // Adds h1 to h6; for i = 2 the entry reads "Nadpis 2 <h2>" with Data "h2".
            for (int i = 1; i < 7; i++)
            {
                tscbTagInsert.Items.Add(new ItemObject(string.Format("Nadpis {0} <h{0}>", i), string.Format("h{0}", i)));
            }
            // Removes the image button from the toolbar until a caller enables it.
            InsertImageEnabled = false;
            tscbTagInsert.SelectedIndex = 0;
            // Starts in design mode without a data-loss check; txbSource is still empty, so this
            // loads an empty document into the browser.
            switchMode(true, false);

            txbSource.Click += new EventHandler(txbSource_Click);
        }

        /// <summary>
        /// After the full-screen form has closed, the first click on the source box moves focus and
        /// puts the caret just before the last character; the flag is then cleared on every click.
        /// </summary>
        private void txbSource_Click(object sender, EventArgs e)
        {
            if (txbSource.Visible && _WasShowForm)
            {
                txbSource.Parent.Focus();
                txbSource.Focus();
                if (txbSource.Text.Length > 0)
                    txbSource.Select(txbSource.Text.Length - 1, 0);
            }
            _WasShowForm = false;
        }

        private bool _insertImageEnabled = false;
        /// <summary>
        /// The button is removed from the toolbar rather than only hidden, and is re-inserted
        /// directly after btnCreateLink. While removed, showDesignModeOnControls does not touch it.
        /// </summary>
        private void setInsertImageEnabled(bool value)
        {
            _insertImageEnabled = value;
            if (value)
            {
                btnInsertImage.Visible = true;
                // The Contains guard keeps repeated enabling from inserting the button twice.
                if (!toolStrip1.Items.Contains(btnInsertImage))
                {
                    int index = toolStrip1.Items.IndexOf(btnCreateLink);
                    index++;
                    toolStrip1.Items.Insert(index, btnInsertImage);
                }
            }
            else
            {
                btnInsertImage.Visible = false;
                toolStrip1.Items.Remove(btnInsertImage);
            }
        }
        public bool InsertImageEnabled
        {
            get { return _insertImageEnabled; }
            set { setInsertImageEnabled(value); }
        }

        //výchozí je, že je WysiwygMode povolen
        private bool _WysiwygModeDisabled = false;
        /// <summary>
        /// Setting true forces text mode immediately; switchMode also refuses design mode while the
        /// flag is on, and the mode buttons stay disabled.
        /// </summary>
        public bool WysiwygModeDisabled
        {
            get
            {
                return _WysiwygModeDisabled;
            }
            set
            {
                _WysiwygModeDisabled = value;
                if (_WysiwygModeDisabled)
                    switchMode(false, false);
            }
        }

        //v režimu Source mode jsou po odeslání formuláře modifikovány URL adresy v href i src atributech
        //true = source mode zůstanou zachovány (zůstanou původní href a src)
        //false = všechny href a src budou projety XmlHtml parserem
        private bool _keepSourceInTextMode = true;
        public bool KeepSourceInTextMode
        {
            get { return _keepSourceInTextMode; }
            set { _keepSourceInTextMode = value; }
        }
        //pokud by došlo při vkládání obsahu editoru do režimu WYSIWYG ke ztrátě data, zobrazí se varování
        private bool _warnOnDataLost = true;
        /// <summary>
        /// Read by switchMode only when the user switches with checkDataLost set; when false, a
        /// lossy switch goes ahead and only DataLost is raised.
        /// </summary>
        public bool WarnOnDataLost
        {
            get { return _warnOnDataLost; }
            set { _warnOnDataLost = value; }
        }

        #endregion
        #region Form properties
        /// <summary>
        /// Sets captions for three buttons and keeps the manager for getText; before this is
        /// called, getText returns bare keys.
        /// </summary>
        public void UpdateGui(LanguageManager langManager)
        {
            btnFontSize.Text = langManager.GetString(4351);
            btnFontFamily.Text = langManager.GetString(4352);
            btnStrikeOut.Text = langManager.GetString(4350);

            languageManager = langManager;
        }
        #endregion
        #region Event handlery
        /// <summary>
        /// Raised at the end of every switchMode call; the event args receive the checkDataLost
        /// flag of that call.
        /// </summary>
        public event EventHandler<UIChangedEventArgs> OnSwitchMode;
        #endregion
        #region autoBaseTag
        private string _domain;
        public string Domain { get => _domain; set => _domain = value; }
        /// <summary>
        /// Builds an http URL from Domain with the /inshop/ path, used as the document's BASE href
        /// and removed again by ParseAsXmlHtml. It is empty when Domain is not set.
        /// </summary>
        public string BaseDomain
        {
            get
            {
                if (!String.IsNullOrEmpty(Domain))
                {
                    return String.Format("http://{0}/inshop/", Domain);
                }
                else
                    return String.Empty;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set by the HtmlBodyCode setter and cleared at the start of every switchMode call; while
        /// set outside design mode, the getters return exactly the text that was assigned.
        /// </summary>
        private bool _htmlBodyCodeValid = false;
        /// <summary>
        /// Set by switchMode when the source box held non-HTML text that was filtered before
        /// entering design mode.
        /// </summary>
        private bool InputHtmlIsPlainText = false;
        public string HtmlBodyCode
        {
            // With a loaded body, text mode returns the cached assignment and design mode
            // serializes the live body; without a body, the whole DocumentText is returned. Both
            // serialized paths strip the local image root.
            get
            {
                String localString;
                if (doc != null && doc.body != null)
                {
                    // The cache is bypassed in design mode because user edits in the browser
                    // change the body after assignment.
                    if (!DesignMode && _htmlBodyCodeValid)
                        return _htmlBodyCode;

                    localString = doc.body.innerHTML;
                    localString = removeLocalImagesRoot(localString);
                    return localString;
                }
                else
                {
                    // Fallback when no document or body exists yet, for example before the first
                    // DocumentCompleted.
                    localString = removeLocalImagesRoot(webBrowser.DocumentText);
                    return localString;
                }
            }
            set
            {
                // Each new content load resets the image-inserted flag, so WasImageInserted covers
                // only edits since the last assignment.
                WasImageInserted = false;
                if (doc != null && doc.body != null)
                {
                    // The BASE element is refreshed before the body changes, so relative URLs in
                    // the new markup resolve against BaseDomain.
                    if (!String.IsNullOrEmpty(Domain))
                        SetBaseTag();

                    _htmlBodyCode = value;
                    _htmlBodyCodeValid = true;
                    string localValue = value;
                    // Order matters: local image paths are made absolute first, then border
                    // attributes are restored from styles, and the result goes into the body.
                    doc.body.innerHTML = restoreImgBorderAttributes(setLocalImagesRoot(localValue));
                }
                else
                {//při vkládání prázdné hodnoty se nenačte dokument a webBrowser.Document je null
                    // No body is loaded yet, so the full text is written as the document, and the
                    // method blocks until the browser reports Complete.
                    string valueToSet = restoreImgBorderAttributes(setLocalImagesRoot(value));
                    webBrowser.DocumentText = valueToSet;
                    // Pumps the message loop; other UI events can run re-entrantly during this
                    // wait.
                    waitForDocument();
                    if (webBrowser.Document != null)
                    {
                        doc = (IHTMLDocument2)webBrowser.Document.DomDocument;
                        if (!String.IsNullOrEmpty(Domain))
                            SetBaseTag();

                        if (doc.body != null)
                            doc.body.innerHTML = valueToSet;
                    }
                    // If the browser re-serialized the text, the value is kept for
                    // webBrowser_DocumentCompleted to apply again.
                    if (webBrowser.DocumentText != valueToSet)
                        laterSetValue = valueToSet;
                }
            }
        }
        /// <summary>
        /// For each img without a border attribute but with a border inside its style, copies the
        /// width into border. Example: style "border: 2px solid" gives border="2px". The source is
        /// re-serialized only when a tag changed; otherwise it comes back untouched.
        /// </summary>
        string restoreImgBorderAttributes(string source)
        {
            if (String.IsNullOrEmpty(source))
                return source;

            bool changed = false;

            HtmlParser parser = new HtmlParser();
            HtmlDocument doc = parser.parse(source);
            HtmlNodeList imgTags = doc.SelectTags("img");
            foreach (HtmlNode tag in imgTags)
            {
                if (tag is HtmlTag)
                {
                    HtmlTag imgTag = tag as HtmlTag;
                    string borderValue = imgTag.getAttribute("border");
                    if (String.IsNullOrEmpty(borderValue))
                    {
                        string styleValue = imgTag.getAttribute("style");
                        // HtmlTag.getStyleAttribute picks the border entry out of the style
                        // string; when it is empty, the tag is left as it is.
                        borderValue = HtmlTag.getStyleAttribute(styleValue, "border");
                        if (!String.IsNullOrEmpty(borderValue))
                        {
                            borderValue = getBorderWidth(borderValue);
                            imgTag.setAttribute("border", borderValue);
                            changed = true;
                        }
                    }
                }
            }

            // Unchanged input is returned as given, which avoids the parser reformatting markup
            // that needed no edit.
            if (changed)
                return doc.getSource(true);
            else
                return source;
        }

        /// <summary>
        /// Returns the first space-separated token of a CSS border shorthand: "1px solid red" gives
        /// "1px", and "thin" stays "thin". A value that starts with a space (pos 0) is returned
        /// whole.
        /// </summary>
        string getBorderWidth(string borderCssValue)
        {
            if (!String.IsNullOrEmpty(borderCssValue))
            {
                int pos = borderCssValue.IndexOf(' ');
                if (pos > 0)
                {
                    return borderCssValue.Substring(0, pos);
                }
            }
            return borderCssValue;
        }


        //prace s BaseTag
        void SetBaseTag()
        {
            // Updates the href of the first BASE child of HEAD to BaseDomain, or appends a new
            // BASE element when none exists; nothing happens without a document or a HEAD.
            if (webBrowser.Document != null)
            {
                HtmlElementCollection head = webBrowser.Document.GetElementsByTagName("HEAD");
                if (head.Count > 0)
                {
                    HtmlElement hElement = head[0];
                    bool found = false;
                    foreach (HtmlElement el in hElement.Children)
                    {
                        if (el.TagName.ToLower() == "base")
                        {
                            el.SetAttribute("href", BaseDomain);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        HtmlElement baseElement = webBrowser.Document.CreateElement("BASE");
                        baseElement.SetAttribute("href", BaseDomain);
                        hElement.AppendChild(baseElement);
                    }
                }
            }
        }

        /// <summary>
        /// Busy-waits with DoEvents until the browser's ReadyState is Complete, so the HtmlBodyCode
        /// setter can read webBrowser.Document synchronously.
        /// </summary>
        private void waitForDocument()
        {
            while (webBrowser.ReadyState != WebBrowserReadyState.Complete)
                System.Windows.Forms.Application.DoEvents();

            IHTMLDocument2 content = webBrowser.Document.DomDocument as IHTMLDocument2;
        }

        /// <summary>
        /// The getter returns raw text only in text mode with a valid cache and
        /// KeepSourceInTextMode on; in every other case the body is run through the XHTML
        /// conversion. The setter takes the data-loss-guarded path.
        /// </summary>
        public string XhtmlBodyCode
        {
            get
            {
                if (!DesignMode && _htmlBodyCodeValid && _keepSourceInTextMode)
                    return HtmlBodyCode;
                else
                    return ParseAsXmlHtml(HtmlBodyCode);
            }
            set
            {
                setXhtmlBodyCode(value, true);
            }
        }
        /// <summary>
        /// Assigns the body and then keeps the source box in step. With preventDataLost in design
        /// mode, markup that the browser would lose forces text mode instead.
        /// </summary>
        private void setXhtmlBodyCode(string value, bool preventDataLost)
        {
            HtmlBodyCode = value;

            // The check runs only for non-empty values in design mode. It triggers when the body
            // reads back null for non-empty input, or when isDataLost finds the browser output
            // shorter after normalization.
            if ((DesignMode && preventDataLost) && !String.IsNullOrEmpty(value)
                && (HtmlBodyCode == null && !isEmptyCode(value) || isDataLost(value)))
            {
                // After switching to text mode, the value is assigned again so the cache holds it
                // verbatim.
                switchMode(false, false);
                HtmlBodyCode = value;

                raiseWarningEvent(WarningEnum.TextModeSetToPreventDataLost);
            }
            // Writing txbSource.Text fires txbSource_TextChanged, which assigns HtmlBodyCode again
            // and raises CodeChanged.
            if (!DesignMode)
            {
                if (!_keepSourceInTextMode)
                    txbSource.Text = ParseAsXmlHtml(value);
                else
                    txbSource.Text = value;
            }
        }

        private void raiseWarningEvent(WarningEnum warning)
        {
            if (OnWarning != null)
            {
                OnWarning(this, new WarningEventArgs(warning));
            }
        }
        /// <summary>
        /// Converts markup to XHTML and removes BaseDomain from URLs; null or whitespace-only input
        /// gives an empty string.
        /// </summary>
        private string ParseAsXmlHtml(string htmltext)
        {
            if (String.IsNullOrEmpty(htmltext) || htmltext.Trim() == string.Empty)
                return string.Empty;

            XhtmlOptions options = new XhtmlOptions();
            options.RemoveBaseDomain = true;
            options.BaseDomain = this.BaseDomain;

            HtmlParser parser = new HtmlParser();

            //pokud je vkládaná hodnota prostý text, doplní se span
            string source = htmltext;
            // Text with no '>' is treated as plain and wrapped: "hello" becomes
            // "<span>hello</span>" before parsing.
            if (!htmltext.Contains(">"))
                source = string.Format("<span>{0}</span>", htmltext);

            // The last argument is whether SafeHtml judges the original, unwrapped text not to be
            // HTML.
            return parser.HtmlToXhtml(source, options, !SafeHtml.IsHtml(htmltext));
        }

        private bool _fullScreenEnabled = true;
        /// <summary>
        /// The getter reports the button's current Enabled state. _fullScreenEnabled keeps the
        /// requested value so switchMode can restore it after showDesignModeOnControls toggled
        /// every toolbar item.
        /// </summary>
        public bool IsFullScreenEnabled
        {
            get
            {
                return btnOpenFullScreen.Enabled;
            }
            set
            {
                this.btnOpenFullScreen.Enabled = value;
                _fullScreenEnabled = value;
            }
        }
        #endregion
        #region change code event
        public event EventHandler CodeChanged;

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call does not cause a null dereference.
        /// </summary>
        protected void OnCodeChanged(EventArgs e)
        {
            EventHandler handler = CodeChanged;

            if (handler != null)
                handler(this, e);
        }
        #endregion
        #region zbytek
        /// <summary>
        /// Every completed load turns on designMode on the new document, making its body editable,
        /// and then applies any value the HtmlBodyCode setter could not place.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            doc = (IHTMLDocument2)webBrowser.Document.DomDocument;
            doc.designMode = "On";

            // The pending value goes into the body when one exists; only without a body is the
            // whole document text replaced.
            if (!String.IsNullOrEmpty(laterSetValue))
            {
                bool documentStreamOpened = true;
                if (webBrowser.Document.DomDocument != null)
                {
                    doc = (IHTMLDocument2)webBrowser.Document.DomDocument;
                    if (doc.body != null)
                    {
                        documentStreamOpened = false;
                        if (doc.body.innerHTML != laterSetValue)
                            doc.body.innerHTML = laterSetValue;
                    }
                }
                // Assigning DocumentText starts another load, so laterSetValue is cleared below to
                // keep the next DocumentCompleted from applying it again.
                if (documentStreamOpened && webBrowser.DocumentText != laterSetValue)
                    webBrowser.DocumentText = laterSetValue;

                laterSetValue = null;
            }
        }

        /// <summary>
        /// Navigating also ends in DocumentCompleted, which makes the loaded page editable.
        /// </summary>
        public void LoadHTMLFile(string uri)
        {
            webBrowser.Navigate(uri);
        }
        /// <summary>
        /// Writes the whole DocumentText, including head and BASE, not just the body code.
        /// </summary>
        public void SaveToHTMLFile(string path)
        {
            File.WriteAllText(path, webBrowser.DocumentText);
        }

        private bool _DesignMode;



        /// <summary>
        /// True while the browser is the active editor; switchMode sets it. It hides the inherited
        /// Component.DesignMode, so code in this class reads this flag.
        /// </summary>
        public bool DesignMode { get => _DesignMode; set => _DesignMode = value; }

        private bool _WasShowForm = false;
        /// <summary>
        /// Public switch, always with the data-loss check and its confirmation dialog.
        /// </summary>
        public void SwitchMode(bool designMode)
        {
            switchMode(designMode, true);
        }
        /// <summary>
        /// Looks up a localized string under the runtime type name plus key, for example
        /// "WYSIWYGEditor.captionDataLostWarning"; without a language manager, the key itself is
        /// returned.
        /// </summary>
        private string getText(string key)
        {
            if (languageManager != null)
            {
                string type = this.GetType().Name;
                return languageManager.GetString(type + "." + key);
            }
            else
            {
                return key;
            }
        }
        /// <summary>
        /// Moves content between the source box and the browser. Going to design mode, text is
        /// loaded into the browser and checked for loss; going to text mode, the XHTML of the
        /// browser body is written into the box.
        /// </summary>
        private void switchMode(bool designMode, bool checkDataLost)
        {
            // Invalidates the cache so getters read from the active editor after the switch.
            _htmlBodyCodeValid = false;

            //zabrani zmene rezimu, je-li to potreba
            if (_WysiwygModeDisabled)
                designMode = false;

            if (designMode)
            {
                InputHtmlIsPlainText = false;

                // Controls are flipped before the value is loaded so the browser is visible when
                // it receives content.
                showDesignModeOnControls(designMode);
                string htmlToSet = txbSource.Text;
                if (!String.IsNullOrEmpty(htmlToSet) && !SafeHtml.IsHtml(htmlToSet))
                {
                    // Text that SafeHtml does not consider HTML is filtered before it goes into
                    // the browser.
                    htmlToSet = SafeHtml.SimpleFilter(htmlToSet, false);
                    InputHtmlIsPlainText = true;
                }

                // DesignMode must be true before setXhtmlBodyCode, so the setter skips writing
                // back to the source box and the data-loss comparison reads the browser body.
                DesignMode = designMode;
                setXhtmlBodyCode(htmlToSet, false);

                // Compares the browser output against the text that was just loaded; when it is
                // shorter, the user chooses between keeping design mode and going back.
                if (checkDataLost && isDataLost(htmlToSet))
                {
                    if (_warnOnDataLost)
                    {
                        bool restore = false;

                        string msg = getText("querySetWysiwygModeWithDataLost");
                        string caption = getText("captionDataLostWarning");

                        // Any answer other than Yes, including closing the dialog, restores text
                        // mode with the original text.
                        if (MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                            restore = true;
                        if (restore)
                        {
                            DesignMode = false;
                            showDesignModeOnControls(false);
                            setXhtmlBodyCode(htmlToSet, false);
                        }
                        else
                            raiseWarningEvent(WarningEnum.DataLost);
                    }
                    else
                        raiseWarningEvent(WarningEnum.DataLost);
                }
            }
            else//only editor to plain text
            {
                // XhtmlBodyCode is read below while DesignMode is still true and the cache is
                // invalid, so it is converted from the live browser body.
                showDesignModeOnControls(designMode);
                txbSource.Text = XhtmlBodyCode;
                DesignMode = designMode;
            }
            // showDesignModeOnControls disables every toolbar item in text mode; these two are
            // re-enabled here, with full screen following the requested setting.
            btnOpenFile.Enabled = true;
            btnOpenFullScreen.Enabled = _fullScreenEnabled;
            if (OnSwitchMode != null)
            {
                UIChangedEventArgs args = new UIChangedEventArgs(checkDataLost);
                OnSwitchMode(this, args);
            }



        }
        /// <summary>
        /// Counts as empty only for null, "", or exactly the bare html/body skeleton string, with
        /// no whitespace variants.
        /// </summary>
        private bool isEmptyCode(string s)
        {
            if (String.IsNullOrEmpty(s))
                return true;
            else if (s == "<html><body></body></html>")
                return true;
            else
                return false;

        }
        /// <summary>
        /// Returns true when the current XhtmlBodyCode is empty for non-empty input, or when it
        /// stays shorter than the input even after both are normalized. Example: input
        /// "&lt;p&gt;a&lt;/p&gt;" with an empty result is loss.
        /// </summary>
        private bool isDataLost(string originalHtmlCode)
        {
            if (String.IsNullOrEmpty(originalHtmlCode))
                return false;

            string resultHtml = XhtmlBodyCode;

            // Null or empty input never counts as loss, and both sides being empty means nothing
            // was lost.
            if (!isEmptyCode(originalHtmlCode) && isEmptyCode(resultHtml))
                return true;
            else if (isEmptyCode(originalHtmlCode) && isEmptyCode(resultHtml))
                return false;

            // Output at least as long as the input is accepted without normalizing.
            if (resultHtml.Length < originalHtmlCode.Length)
            {
                //normalizace
                string normInputHtml = originalHtmlCode;
                // In design mode, or when source is not kept, the input is converted to XHTML like
                // the output so both sides are compared in the same form.
                if (DesignMode || !_keepSourceInTextMode)
                    normInputHtml = ParseAsXmlHtml(originalHtmlCode);
                normInputHtml = normalizeHtml(normInputHtml);

                string normResultHtml = normalizeHtml(resultHtml);

                if (normResultHtml.Length < normInputHtml.Length)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Collapses whitespace, unifies line breaks to "&lt;br /&gt;", normalizes style
        /// attributes, then trims and lower-cases, so only a real drop in content shortens the
        /// string.
        /// </summary>
        private static string normalizeHtml(string htmlCode)
        {
            string result = normalizeWhitespace(htmlCode);

            // "<br>" and "<br /> " both end up as "<br />".
            result = result.Replace("<br>", "<br />").Replace("<br /> ", "<br />");
            result = normalizeStyle(result);

            return result.Trim().ToLower();
        }

        private static string normalizeStyle(string htmlCode)
        {
            // Drops a trailing semicolon when style is the first attribute: <p style="color: red;"
            // becomes <p style="color: red".
            Regex reg = new Regex(@"<(\w+) style=""([^""]+);""");
            string tmp = reg.Replace(htmlCode, @"<$1 style=""$2""");

            // Removes the spaces inside rgb() in a style color: "color: rgb(1, 2, 3)" becomes
            // "color: rgb(1,2,3)"; one match per tag is rewritten.
            Regex reg2 = new Regex(@"(<\w+ style=""[^""]*color: rgb[(])(\d+), (\d+), (\d+)([)][^""]*"")");
            tmp = reg2.Replace(tmp, @"$1$2,$3,$4$5");

            return tmp;
        }

        /// <summary>
        /// Turns &amp;nbsp; into a space and every whitespace run into one space. A run right after
        /// '&gt;' is held back and written only if text follows, and dropped if the next tag
        /// starts. Example: "&lt;b&gt;  x&lt;/b&gt;\n&lt;i&gt;" gives "&lt;b&gt;
        /// x&lt;/b&gt;&lt;i&gt;".
        /// </summary>
        private static string normalizeWhitespace(string htmlCode)
        {
            string result = string.Empty;
            int whiteSpaceCounter = 0;
            char prevChar = '\0';
            string whiteSpaceToAdd = string.Empty;
            string tmpHtmlCode = htmlCode.Replace("&nbsp;", " ");
            bool beginClosingTag = false;
            for (int i = 0; i < tmpHtmlCode.Length; i++)
            {
                char c = tmpHtmlCode[i];
                char nextChar = '\0';
                if (i < tmpHtmlCode.Length - 1)
                    nextChar = tmpHtmlCode[i + 1];

                bool writeChar = true;

                if (isWhitespace(c))
                {
                    if (whiteSpaceCounter > 0)
                        writeChar = false;
                    else
                    {
                        // A space after '>' is deferred in whiteSpaceToAdd instead of written.
                        if (prevChar == '>')
                        {
                            writeChar = false;
                            whiteSpaceToAdd = " ";
                        }
                    }
                    c = ' ';
                    whiteSpaceCounter++;
                }
                else
                {
                    if (whiteSpaceCounter > 0)
                    {
                        if (c != '<')
                        {
                            // Text follows the run, so the deferred space is emitted; a run ending
                            // at '<' discards it.
                            if (whiteSpaceToAdd != string.Empty) result += whiteSpaceToAdd;

                            if (prevChar == '>')
                                beginClosingTag = false;
                        }
                        else
                        {
                            if (nextChar != '/')
                                beginClosingTag = true;
                            else
                                beginClosingTag = false;
                        }

                        whiteSpaceToAdd = string.Empty;
                        whiteSpaceCounter = 0;
                    }
                }

                if (writeChar)
                {
                    result += c;
                    prevChar = c;
                }

            }
            return result;
        }
        /// <summary>
        /// Only these four characters count as whitespace here; other Unicode spaces pass through
        /// unchanged.
        /// </summary>
        private static char[] cWhitespaceChars = new char[] { ' ', '\t', '\n', '\r' };
        private static bool isWhitespace(char c)
        {
            int index = Array.IndexOf(cWhitespaceChars, c);
            return !(index == -1);
        }


        /// <summary>
        /// Enables or disables every toolbar item by mode, sets the two mode buttons, and shows or
        /// hides the source box. The box covers the browser at the same location.
        /// </summary>
        private void showDesignModeOnControls(bool designMode)
        {

            foreach (ToolStripItem item in toolStrip1.Items)
            {
                item.Enabled = designMode;
            }
            // Both mode buttons stay disabled while design mode is turned off.
            btnEditDesign.Enabled = !designMode && !_WysiwygModeDisabled;
            btnEditSource.Enabled = designMode && !_WysiwygModeDisabled;

            if (designMode)
            {
                txbSource.Visible = false;
            }
            else
            {
                txbSource.Visible = true;
                txbSource.BringToFront();
            }
        }

        /// <summary>
        /// Like the other toolbar handlers, this runs an MSHTML command on the current selection of
        /// doc and then raises CodeChanged.
        /// </summary>
        private void btnBold_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.Bold, false, null);
            OnCodeChanged(new EventArgs());
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.Undo, false, null);
            OnCodeChanged(new EventArgs());
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.Redo, false, null);
            OnCodeChanged(new EventArgs());
        }

        private void btnItalic_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.Italic, false, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnUnderline_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.Underline, false, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnFontColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen color is sent as a hex string: R=255, G=128, B=0 gives "#FF8000".
                doc.execCommand(HTMLDocumentCommandIdentifiers.ForeColor, false, string.Format("#{0:X2}{1:X2}{2:X2}", colorDialog.Color.R, colorDialog.Color.G, colorDialog.Color.B));
                OnCodeChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Applies each property of the dialog's font through separate commands, with the size sent
        /// in points, for example "12pt".
        /// </summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                doc.execCommand(HTMLDocumentCommandIdentifiers.FontName, false, fontDialog.Font.Name);
                doc.execCommand(HTMLDocumentCommandIdentifiers.FontSize, false, string.Format("{0}pt", fontDialog.Font.SizeInPoints));
                doc.execCommand(HTMLDocumentCommandIdentifiers.Italic, false, true);
                doc.execCommand(HTMLDocumentCommandIdentifiers.Bold, false, fontDialog.Font.Bold);
                doc.execCommand(HTMLDocumentCommandIdentifiers.Underline, false, fontDialog.Font.Underline);
                doc.execCommand(HTMLDocumentCommandIdentifiers.StrikeThrough, false, fontDialog.Font.Strikeout);

                OnCodeChanged(new EventArgs());
            }
        }

        private void linkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The second argument true asks MSHTML to show its own link dialog.
            doc.execCommand(HTMLDocumentCommandIdentifiers.CreateLink, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.SelectAll, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnJustifyCenter_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.JustifyCenter, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnJustifyLeft_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.JustifyLeft, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnJustifyRight_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.JustifyRight, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnIndent_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.Indent, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnOutdent_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.Outdent, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnCreateLink_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.CreateLink, true, true);
            OnCodeChanged(new EventArgs());
        }

        private void btnEditSource_Click(object sender, EventArgs e)
        {
            SwitchMode(false);
        }

        private void btnEditDesign_Click(object sender, EventArgs e)
        {
            SwitchMode(true);
        }

        /// <summary>
        /// Reads the file with the system default encoding; btnEditDesign is enabled only in text
        /// mode, so there the text goes to the source box, otherwise into the browser body.
        /// </summary>
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string code = System.IO.File.ReadAllText(openFileDialog.FileName, System.Text.Encoding.Default);
                if (btnEditDesign.Enabled)
                    txbSource.Text = code;
                else
                    HtmlBodyCode = code;
                OnCodeChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Every key press in the browser counts as a change, including keys that do not edit
        /// anything.
        /// </summary>
        private void webBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnCodeChanged(new EventArgs());
        }

        private void btnInsertOrderedList_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.InsertOrderedList, true, null);
            OnCodeChanged(new EventArgs());

        }

        private void btnInsertUnorderedList_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.InsertUnorderedList, true, null);
            OnCodeChanged(new EventArgs());

        }

        /// <summary>
        /// Every edit in the source box replaces the body, so HtmlBodyCode stays current in text
        /// mode.
        /// </summary>
        private void txbSource_TextChanged(object sender, EventArgs e)
        {
            HtmlBodyCode = txbSource.Text;

            OnCodeChanged(new EventArgs());
        }

        /// <summary>
        /// Wraps the selected text in the chosen tag: selecting "Title" with h2 pastes
        /// "&lt;h2&gt;Title&lt;/h2&gt;". Only range.text is used, so formatting inside the
        /// selection is replaced by plain text.
        /// </summary>
        private void tscbTagInsert_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tscbTagInsert.SelectedIndex > 0)
            {
                IHTMLSelectionObject elem = doc.selection;
                if (elem != null)
                {
                    string tag = ((ItemObject)tscbTagInsert.SelectedItem).Data;
                    IHTMLTxtRange range = elem.createRange() as IHTMLTxtRange;
                    range.pasteHTML(string.Format("<{0}>{1}</{0}>", tag, range.text));
                    OnCodeChanged(new EventArgs());
                }
                // Resetting to the placeholder fires this handler again, and the index 0 guard
                // stops it there.
                tscbTagInsert.SelectedIndex = 0;
            }
        }
        #endregion

        #region full screen
        /// <summary>
        /// Opens a non-modal copy of the editor seeded with this editor's local image settings,
        /// content and image option; the content is copied back only when the form closes with OK.
        /// </summary>
        private void btnOpenFullScreen_Click(object sender, EventArgs e)
        {
            WYSIWYGEditorForm editor = new WYSIWYGEditorForm(languageManager, this.FormPlacementManager);
            editor.Editor.LocalImages = LocalImages;
            editor.Editor.LocalImagesRoot = LocalImagesRoot;
            editor.XhtmlBodyCode = XhtmlBodyCode;
            editor.InsertImageEnabled = InsertImageEnabled;

            // Images inserted in the full-screen editor also set WasImageInserted here.
            editor.Editor.OnImageInserted += new EventHandler<EventArgs>(Editor_OnImageInserted);
            editor.Show();
            editor.FormClosed += new FormClosedEventHandler(editor_FormClosed);
        }

        void Editor_OnImageInserted(object sender, EventArgs e)
        {
            WasImageInserted = true;
        }

        void editor_FormClosed(object sender, FormClosedEventArgs e)
        {
            WYSIWYGEditorForm editor = (WYSIWYGEditorForm)sender;

            // Writing back goes through the data-loss-guarded setter, and _WasShowForm makes the
            // next click on the source box place the caret.
            if (editor.DialogResult == DialogResult.OK)
                XhtmlBodyCode = editor.XhtmlBodyCode;
            _WasShowForm = true;
        }
        #endregion

        private void btnFontFamily_Click(object sender, EventArgs e)
        {
            if (btnFontFamily.DropDownItems.Count == 0)
                LoadSystemFonts();
        }

        /// <summary>
        /// Builds the family menu: the caption is the first family, and Tag holds the full list.
        /// "Courier New, Courier, monospace" shows as "Courier New".
        /// </summary>
        private void LoadSystemFonts()
        {
            btnFontFamily.DropDownItems.Clear();
            foreach (string fam in SafeWebFamilies)
            {
                string d = GetDefaultFontName(fam);
                ToolStripButton btn = new ToolStripButton(d);
                btn.Tag = fam;
                btn.Click += item_Click;
                btnFontFamily.DropDownItems.Add(btn);
            }
        }
        /// <summary>
        /// Returns the text before the first comma, or the whole string when there is none.
        /// </summary>
        private static string GetDefaultFontName(string fam)
        {
            string defFamily = string.Empty;
            int simicolonPos = fam.IndexOf(",");
            if (simicolonPos > -1) defFamily = fam.Substring(0, simicolonPos); else defFamily = fam;
            return defFamily;
        }
        private void item_Click(object sender, EventArgs e)
        {
            // The full family list from Tag is applied, not just the caption.
            if (sender is ToolStripButton && (sender as ToolStripButton).Tag != null)
            {
                doc.execCommand(HTMLDocumentCommandIdentifiers.FontName, true, (sender as ToolStripButton).Tag.ToString());
                OnCodeChanged(new EventArgs());
            }
        }
        private void btnFontSize_ButtonClick(object sender, EventArgs e)
        {
            if (btnFontSize.DropDownItems.Count == 0)
            {
                LoadFontSizes();
            }
        }
        /// <summary>
        /// Adds one checkable item per FontSize value, in enum order.
        /// </summary>
        private void LoadFontSizes()
        {
            foreach (FontSize size in Enum.GetValues(typeof(FontSize)))
            {
                ToolStripButton btn = new ToolStripButton(size.ToString());
                btn.CheckOnClick = true;
                btnFontSize.DropDownItems.Add(btn);
            }
        }
        private void btnFontSize_DropDownOpening(object sender, EventArgs e)
        {
            if (btnFontSize.DropDownItems.Count == 0)
            {
                LoadFontSizes();
            }
            // The command value is treated as a menu index: 3 checks the item at index 3, "Small".
            // Values outside the item range leave nothing checked.
            object value = doc.queryCommandValue(HTMLDocumentCommandIdentifiers.FontSize);
            foreach (ToolStripButton item in btnFontSize.DropDownItems)
            {
                item.Checked = false;
            }
            if (value is int)
            {
                int index = (int)value;
                if (index > -1 && index < btnFontSize.DropDownItems.Count)
                {
                    (btnFontSize.DropDownItems[index] as ToolStripButton).Checked = true;
                }
            }
        }
        /// <summary>
        /// Fills the menu on first use, then checks the item whose caption matches the first family
        /// of the selection's font, ignoring case.
        /// </summary>
        private void btnFontFamily_DropDownOpening(object sender, EventArgs e)
        {
            if (btnFontFamily.DropDownItems.Count == 0)
                LoadSystemFonts();
            object value = doc.queryCommandValue(HTMLDocumentCommandIdentifiers.FontName);
            foreach (ToolStripButton item in btnFontFamily.DropDownItems)
            {
                item.Checked = false;
            }
            if (value is string)
            {
                string displayName = GetDefaultFontName((string)value);
                if (!string.IsNullOrEmpty(displayName))
                    foreach (ToolStripButton item in btnFontFamily.DropDownItems)
                    {
                        if (item.Text.ToLower() == displayName.ToLower())
                        {
                            item.Checked = true;
                            break;
                        }

                    }
            }
        }
        /// <summary>
        /// The caption is parsed back to the enum: "xLarge" sends size 6 to the FontSize command.
        /// </summary>
        private void btnFontSize_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripButton btn = e.ClickedItem as ToolStripButton;
            if (btn != null)
            {
                FontSize clicked = (FontSize)Enum.Parse(typeof(FontSize), btn.Text);
                doc.execCommand(HTMLDocumentCommandIdentifiers.FontSize, false, (int)clicked);
                OnCodeChanged(new EventArgs());
            }
        }

        private void btnStrikeOut_Click(object sender, EventArgs e)
        {
            doc.execCommand(HTMLDocumentCommandIdentifiers.StrikeThrough, true, null);
            OnCodeChanged(new EventArgs());
        }

        private FormPlacementManager _FormPlacementManager;


        /// <summary>
        /// Handed to the full-screen editor form when it is created.
        /// </summary>
        public FormPlacementManager FormPlacementManager { get => _FormPlacementManager; set => _FormPlacementManager = value; }

        public event EventHandler<EventArgs> OnImageInserted;
        /// <summary>
        /// The browser shows its own image dialog; change and image events are raised only when
        /// execCommand reports success.
        /// </summary>
        private void btnInsertImage_Click(object sender, EventArgs e)
        {
            if (doc.execCommand(HTMLDocumentCommandIdentifiers.InsertImage, true, null))
            {
                OnCodeChanged(new EventArgs());
                if (OnImageInserted != null)
                {
                    OnImageInserted(this, EventArgs.Empty);
                }
                WasImageInserted = true;
            }
        }

        #region LocalImages - automaticke volani metody setLocalImagesRoot
        /// <summary>
        /// Immutable carrier for a local path, URL and pixel size; all values are set once through
        /// the constructor.
        /// </summary>
        public class ImageInsertEventArgs : EventArgs
        {
            string _localPath;
            string _url;
            int _width, _height;

            public string LocalPath { get => _localPath; private set => _localPath = value; }
            public string Url { get => _url; private set => _url = value; }
            public int Width { get => _width; private set => _width = value; }
            public int Height { get => _height; private set => _height = value; }

            public ImageInsertEventArgs(string localPath, string url, int width, int height)
            {
                LocalPath = localPath;
                Url = url;
                Width = width;
                Height = height;
            }
        }
        /// <summary>
        /// Relative paths of local images, using the Windows separator, matched exactly and
        /// case-sensitively against converted src values; LocalImagesRoot is the folder they are
        /// resolved against.
        /// </summary>
        private List<string> _localImages;
        private string _localImagesRoot;

        public List<string> LocalImages { get => _localImages; set => _localImages = value; }
        public string LocalImagesRoot { get => _localImagesRoot; set => _localImagesRoot = value; }

        /// <summary>
        /// Prefixes LocalImagesRoot to each img src listed in LocalImages. With root "C:\data\img"
        /// and entry "a\b.png", src "a/b.png" becomes "C:\data\img\a\b.png". Input comes back
        /// unchanged when nothing matches or settings are missing.
        /// </summary>
        private string setLocalImagesRoot(string htmlCode)
        {
            if (htmlCode == null || LocalImages == null || LocalImages.Count == 0 || String.IsNullOrEmpty(LocalImagesRoot))
                return htmlCode;

            HtmlParser parser = new HtmlParser();
            HtmlDocument doc = parser.parse(htmlCode);
            HtmlNodeList imgTags = doc.SelectTags("img");
            bool changed = false;
            foreach (HtmlTag tag in imgTags)
            {
                string srcValue = tag.getAttribute("src");
                if (!string.IsNullOrEmpty(srcValue) && isLocalImage(srcValue))
                {
                    string newValue = appendLocalImageRoot(srcValue);
                    // The attribute value is overwritten in place, and the document is serialized
                    // only if something changed.
                    tag.attributes["src"].value = newValue;
                    changed = true;
                }
            }
            if (changed)
            {
                return doc.getSource(true);
            }
            else return htmlCode;
        }
        /// <summary>
        /// Reverse of setLocalImagesRoot for output: src values under LocalImagesRoot that name a
        /// listed image are turned back into relative forward-slash paths.
        /// </summary>
        private string removeLocalImagesRoot(string htmlCode)
        {
            if (LocalImages == null || LocalImages.Count == 0 || String.IsNullOrEmpty(LocalImagesRoot))
                return htmlCode;

            HtmlParser parser = new HtmlParser();
            HtmlDocument doc = parser.parse(htmlCode);
            HtmlNodeList imgTags = doc.SelectTags("img");
            bool changed = false;
            foreach (HtmlTag tag in imgTags)
            {
                string srcValue = tag.getAttribute("src");
                if (!string.IsNullOrEmpty(srcValue) && isLocalImageWithRoot(srcValue))
                {
                    string newValue = removeLocalImageRoot(srcValue);
                    tag.attributes["src"].value = newValue;
                    changed = true;
                }
            }
            if (changed)
            {
                return doc.getSource(true);
            }
            else
                return htmlCode;
        }


        private string urlToLocalPath(string url)
        {
            // A leading "about:" prefix is removed before classification.
            if (url.StartsWith("about:"))
                url = url.Substring(6);

            if (!url.StartsWith("/") && !url.StartsWith("file:") && !url.StartsWith("http"))
                return url.Replace('/', Path.DirectorySeparatorChar);
            else if (url.StartsWith("file:"))
            {
                url = url.Substring(5);
                //odebrani vsech lomitek zacatku URL
                while (url.StartsWith("/"))
                {
                    url = url.Substring(1);
                }
                return url.Replace('/', Path.DirectorySeparatorChar);
            }
            return url;
        }
        /// <summary>
        /// True only when the converted path is an exact entry of LocalImages.
        /// </summary>
        private bool isLocalImage(string url)
        {
            if (LocalImages != null)
            {
                string localPath = urlToLocalPath(url);
                return LocalImages.IndexOf(localPath) >= 0;
            }
            else return false;
        }
        /// <summary>
        /// Strips LocalImagesRoot and one leading backslash, then looks up the rest.
        /// "C:\data\img\a\b.png" with root "C:\data\img" checks "a\b.png".
        /// </summary>
        private bool isLocalImageWithRoot(string url)
        {
            if (LocalImages != null && !string.IsNullOrEmpty(LocalImagesRoot))
            {
                string path = urlToLocalPath(url);
                if (path.StartsWith(LocalImagesRoot))
                {
                    string relativePath = path.Substring(LocalImagesRoot.Length);
                    if (relativePath.StartsWith("\\"))
                        relativePath = relativePath.Substring(1);
                    return LocalImages.IndexOf(relativePath) >= 0;
                }
            }
            return false;
        }
        /// <summary>
        /// Path.Combine returns localPath alone when it is already rooted.
        /// </summary>
        private string appendLocalImageRoot(string url)
        {
            string localPath = urlToLocalPath(url);

            return Path.Combine(LocalImagesRoot, localPath);
        }
        private string removeLocalImageRoot(string url)
        {
            string localPath = urlToLocalPath(url);

            if (localPath.StartsWith(LocalImagesRoot))
            {
                string relativePath = localPath.Substring(LocalImagesRoot.Length);
                if (relativePath.StartsWith("\\"))
                    relativePath = relativePath.Substring(1);
                return relativePath.Replace("\\", "/");
            }
            return url;

        }
        #endregion

        private bool _wasImageInserted = false;


        /// <summary>
        /// Set when an image is inserted in this editor or the full-screen one; each HtmlBodyCode
        /// assignment resets it.
        /// </summary>
        public bool WasImageInserted { get => _wasImageInserted; set => _wasImageInserted = value; }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        private TextBox txbSource;
        private WebBrowser webBrowser;
        private Panel panel1;
        private ColorDialog colorDialog;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem linkToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private FontDialog fontDialog;
        private OpenFileDialog openFileDialog;
        private ToolStrip toolStrip1;
        private ToolStripButton btnOpenFile;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnUndo;
        private ToolStripButton btnRedo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnBold;
        private ToolStripButton btnItalic;
        private ToolStripButton btnUnderline;
        private ToolStripButton btnFont;
        private ToolStripButton btnFontColor;
        private ToolStripButton btnJustifyLeft;
        private ToolStripButton btnJustifyCenter;
        private ToolStripButton btnJustifyRight;
        private ToolStripButton btnIndent;
        private ToolStripButton btnOutdent;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnInsertOrderedList;
        private ToolStripButton btnInsertUnorderedList;
        private ToolStripButton btnCreateLink;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton btnEditDesign;
        private ToolStripButton btnEditSource;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnOpenFullScreen;
        private ToolStripComboBox tscbTagInsert;
        private ToolStripDropDownButton btnFontFamily;
        private ToolStripDropDownButton btnFontSize;
        private ToolStripButton btnStrikeOut;
        private ToolStripButton btnInsertImage;

        /// <summary>
        /// Disposes the designer's component container, which holds the context menu, before base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar in a fixed order; setInsertImageEnabled relies on btnCreateLink's
        /// position. It places txbSource, hidden, over the browser at the same location, and wires
        /// the TextChanged and PreviewKeyDown handlers that raise CodeChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WYSIWYGEditor));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOpenFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnUndo = new System.Windows.Forms.ToolStripButton();
            this.btnRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tscbTagInsert = new System.Windows.Forms.ToolStripComboBox();
            this.btnBold = new System.Windows.Forms.ToolStripButton();
            this.btnItalic = new System.Windows.Forms.ToolStripButton();
            this.btnUnderline = new System.Windows.Forms.ToolStripButton();
            this.btnStrikeOut = new System.Windows.Forms.ToolStripButton();
            this.btnFont = new System.Windows.Forms.ToolStripButton();
            this.btnFontFamily = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnFontColor = new System.Windows.Forms.ToolStripButton();
            this.btnFontSize = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnJustifyLeft = new System.Windows.Forms.ToolStripButton();
            this.btnJustifyCenter = new System.Windows.Forms.ToolStripButton();
            this.btnJustifyRight = new System.Windows.Forms.ToolStripButton();
            this.btnIndent = new System.Windows.Forms.ToolStripButton();
            this.btnOutdent = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnInsertOrderedList = new System.Windows.Forms.ToolStripButton();
            this.btnInsertUnorderedList = new System.Windows.Forms.ToolStripButton();
            this.btnCreateLink = new System.Windows.Forms.ToolStripButton();
            this.btnInsertImage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEditDesign = new System.Windows.Forms.ToolStripButton();
            this.btnEditSource = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOpenFullScreen = new System.Windows.Forms.ToolStripButton();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.txbSource = new System.Windows.Forms.TextBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.linkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.webBrowser);
            this.panel1.Controls.Add(this.txbSource);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(750, 328);
            this.panel1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOpenFile,
            this.toolStripSeparator1,
            this.btnUndo,
            this.btnRedo,
            this.toolStripSeparator2,
            this.tscbTagInsert,
            this.btnBold,
            this.btnItalic,
            this.btnUnderline,
            this.btnStrikeOut,
            this.btnFont,
            this.btnFontFamily,
            this.btnFontColor,
            this.btnFontSize,
            this.btnJustifyLeft,
            this.btnJustifyCenter,
            this.btnJustifyRight,
            this.btnIndent,
            this.btnOutdent,
            this.toolStripSeparator3,
            this.btnInsertOrderedList,
            this.btnInsertUnorderedList,
            this.btnCreateLink,
            this.btnInsertImage,
            this.toolStripSeparator4,
            this.btnEditDesign,
            this.btnEditSource,
            this.toolStripSeparator5,
            this.btnOpenFullScreen});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(748, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpenFile.Image = Resources.OpenFile;
            this.btnOpenFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(23, 22);
            this.btnOpenFile.Text = "Otevřít dokument";
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnUndo
            // 
            this.btnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
            this.btnUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(23, 22);
            this.btnUndo.Text = "Zpět";
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
            this.btnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(23, 22);
            this.btnRedo.Text = "Opakovat";
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tscbTagInsert
            // 
            this.tscbTagInsert.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.tscbTagInsert.Name = "tscbTagInsert";
            this.tscbTagInsert.Size = new System.Drawing.Size(121, 25);
            this.tscbTagInsert.ToolTipText = "Vložit tag";
            this.tscbTagInsert.SelectedIndexChanged += new System.EventHandler(this.tscbTagInsert_SelectedIndexChanged);
            // 
            // btnBold
            // 
            this.btnBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBold.Image = Resources.Bold;
            this.btnBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new System.Drawing.Size(23, 22);
            this.btnBold.Text = "Tučné";
            this.btnBold.Click += new System.EventHandler(this.btnBold_Click);
            // 
            // btnItalic
            // 
            this.btnItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItalic.Image = Resources.Italic;
            this.btnItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new System.Drawing.Size(23, 22);
            this.btnItalic.Text = "Kurzíva";
            this.btnItalic.Click += new System.EventHandler(this.btnItalic_Click);
            // 
            // btnUnderline
            // 
            this.btnUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUnderline.Image = Resources.Undeline;
            this.btnUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new System.Drawing.Size(23, 22);
            this.btnUnderline.Text = "Podtržení";
            this.btnUnderline.Click += new System.EventHandler(this.btnUnderline_Click);
            // 
            // btnStrikeOut
            // 
            this.btnStrikeOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnStrikeOut.Image = Resources.text_strikethrough;
            this.btnStrikeOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnStrikeOut.Name = "btnStrikeOut";
            this.btnStrikeOut.Size = new System.Drawing.Size(23, 22);
            this.btnStrikeOut.Text = "btnStrikeout";
            this.btnStrikeOut.Click += new System.EventHandler(this.btnStrikeOut_Click);
            // 
            // btnFont
            // 
            this.btnFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFont.Image = Resources.FontDialog;
            this.btnFont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(23, 22);
            this.btnFont.Text = "Písmo";
            this.btnFont.Visible = false;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnFontFamily
            // 
            this.btnFontFamily.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFontFamily.Image = Resources.FontDialog;
            this.btnFontFamily.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFontFamily.Name = "btnFontFamily";
            this.btnFontFamily.Size = new System.Drawing.Size(29, 22);
            this.btnFontFamily.Text = "toolStripDropDownButton1";
            this.btnFontFamily.DropDownOpening += new System.EventHandler(this.btnFontFamily_DropDownOpening);
            this.btnFontFamily.Click += new System.EventHandler(this.btnFontFamily_Click);
            // 
            // btnFontColor
            // 
            this.btnFontColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFontColor.Image = Resources.ColorFont;
            this.btnFontColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFontColor.Name = "btnFontColor";
            this.btnFontColor.Size = new System.Drawing.Size(23, 22);
            this.btnFontColor.Text = "Barva písma";
            this.btnFontColor.Click += new System.EventHandler(this.btnFontColor_Click);
            // 
            // btnFontSize
            // 
            this.btnFontSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFontSize.Image = Resources.icon_font_size1;
            this.btnFontSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFontSize.Name = "btnFontSize";
            this.btnFontSize.Size = new System.Drawing.Size(29, 22);
            this.btnFontSize.Text = "toolStripDropDownButton1";
            this.btnFontSize.DropDownOpening += new System.EventHandler(this.btnFontSize_DropDownOpening);
            this.btnFontSize.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.btnFontSize_DropDownItemClicked);
            this.btnFontSize.Click += new System.EventHandler(this.btnFontSize_ButtonClick);
            // 
            // btnJustifyLeft
            // 
            this.btnJustifyLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnJustifyLeft.Image = Resources.AlignMiddleLeft;
            this.btnJustifyLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnJustifyLeft.Name = "btnJustifyLeft";
            this.btnJustifyLeft.Size = new System.Drawing.Size(23, 22);
            this.btnJustifyLeft.Text = "Zarovnat vlevo";
            this.btnJustifyLeft.Click += new System.EventHandler(this.btnJustifyLeft_Click);
            // 
            // btnJustifyCenter
            // 
            this.btnJustifyCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnJustifyCenter.Image = Resources.AlignMiddleCenter;
            this.btnJustifyCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnJustifyCenter.Name = "btnJustifyCenter";
            this.btnJustifyCenter.Size = new System.Drawing.Size(23, 22);
            this.btnJustifyCenter.Text = "Zarovnat na střed";
            this.btnJustifyCenter.Click += new System.EventHandler(this.btnJustifyCenter_Click);
            // 
            // btnJustifyRight
            // 
            this.btnJustifyRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnJustifyRight.Image = Resources.AlignMiddleRight;
            this.btnJustifyRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnJustifyRight.Name = "btnJustifyRight";
            this.btnJustifyRight.Size = new System.Drawing.Size(23, 22);
            this.btnJustifyRight.Text = "Zarovnat vpravo";
            this.btnJustifyRight.Click += new System.EventHandler(this.btnJustifyRight_Click);
            // 
            // btnIndent
            // 
            this.btnIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnIndent.Image = Resources.Indent;
            this.btnIndent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnIndent.Name = "btnIndent";
            this.btnIndent.Size = new System.Drawing.Size(23, 22);
            this.btnIndent.Text = "Zvětšit odsazení";
            this.btnIndent.Click += new System.EventHandler(this.btnIndent_Click);
            // 
            // btnOutdent
            // 
            this.btnOutdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOutdent.Image = Resources.Outdent;
            this.btnOutdent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOutdent.Name = "btnOutdent";
            this.btnOutdent.Size = new System.Drawing.Size(23, 22);
            this.btnOutdent.Text = "Změnšit odsazení";
            this.btnOutdent.Click += new System.EventHandler(this.btnOutdent_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // btnInsertOrderedList
            // 
            this.btnInsertOrderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsertOrderedList.Image = Resources.InsertOrderedList;
            this.btnInsertOrderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsertOrderedList.Name = "btnInsertOrderedList";
            this.btnInsertOrderedList.Size = new System.Drawing.Size(23, 22);
            this.btnInsertOrderedList.Text = "Číslování";
            this.btnInsertOrderedList.Click += new System.EventHandler(this.btnInsertOrderedList_Click);
            // 
            // btnInsertUnorderedList
            // 
            this.btnInsertUnorderedList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsertUnorderedList.Image = Resources.InsertUnorderedList;
            this.btnInsertUnorderedList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsertUnorderedList.Name = "btnInsertUnorderedList";
            this.btnInsertUnorderedList.Size = new System.Drawing.Size(23, 22);
            this.btnInsertUnorderedList.Text = "Odrážky";
            this.btnInsertUnorderedList.Click += new System.EventHandler(this.btnInsertUnorderedList_Click);
            // 
            // btnCreateLink
            // 
            this.btnCreateLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCreateLink.Image = Resources.InsertHyperlink;
            this.btnCreateLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCreateLink.Name = "btnCreateLink";
            this.btnCreateLink.Size = new System.Drawing.Size(23, 22);
            this.btnCreateLink.Text = "Vložit hypertextový odkaz";
            this.btnCreateLink.Click += new System.EventHandler(this.btnCreateLink_Click);
            // 
            // btnInsertImage
            // 
            this.btnInsertImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsertImage.Image = ((System.Drawing.Image)(resources.GetObject("btnInsertImage.Image")));
            this.btnInsertImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsertImage.Name = "btnInsertImage";
            this.btnInsertImage.Size = new System.Drawing.Size(23, 22);
            this.btnInsertImage.ToolTipText = "Vložit obrázek...";
            this.btnInsertImage.Click += new System.EventHandler(this.btnInsertImage_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // btnEditDesign
            // 
            this.btnEditDesign.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditDesign.Image = ((System.Drawing.Image)(resources.GetObject("btnEditDesign.Image")));
            this.btnEditDesign.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditDesign.Name = "btnEditDesign";
            this.btnEditDesign.Size = new System.Drawing.Size(23, 22);
            this.btnEditDesign.Text = "Přepnout do návrhového módu";
            this.btnEditDesign.Click += new System.EventHandler(this.btnEditDesign_Click);
            // 
            // btnEditSource
            // 
            this.btnEditSource.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditSource.Image = ((System.Drawing.Image)(resources.GetObject("btnEditSource.Image")));
            this.btnEditSource.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditSource.Name = "btnEditSource";
            this.btnEditSource.Size = new System.Drawing.Size(23, 22);
            this.btnEditSource.Text = "Přepnout do textového módu";
            this.btnEditSource.Click += new System.EventHandler(this.btnEditSource_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // btnOpenFullScreen
            // 
            this.btnOpenFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpenFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenFullScreen.Image")));
            this.btnOpenFullScreen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpenFullScreen.Name = "btnOpenFullScreen";
            this.btnOpenFullScreen.Size = new System.Drawing.Size(23, 22);
            this.btnOpenFullScreen.Text = "Otevřít ve vlastním editačním okně";
            this.btnOpenFullScreen.Click += new System.EventHandler(this.btnOpenFullScreen_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 32);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(749, 294);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser_PreviewKeyDown);
            // 
            // txbSource
            // 
            this.txbSource.AcceptsReturn = true;
            this.txbSource.AcceptsTab = true;
            this.txbSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbSource.BackColor = System.Drawing.Color.Gainsboro;
            this.txbSource.Location = new System.Drawing.Point(0, 32);
            this.txbSource.Multiline = true;
            this.txbSource.Name = "txbSource";
            this.txbSource.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txbSource.Size = new System.Drawing.Size(748, 294);
            this.txbSource.TabIndex = 0;
            this.txbSource.Visible = false;
            this.txbSource.TextChanged += new System.EventHandler(this.txbSource_TextChanged);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linkToolStripMenuItem,
            this.selectAllToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(121, 48);
            // 
            // linkToolStripMenuItem
            // 
            this.linkToolStripMenuItem.Name = "linkToolStripMenuItem";
            this.linkToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.linkToolStripMenuItem.Text = "Link";
            this.linkToolStripMenuItem.Click += new System.EventHandler(this.linkToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(120, 22);
            this.selectAllToolStripMenuItem.Text = "Select all";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // colorDialog
            // 
            this.colorDialog.FullOpen = true;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.Filter = "(*.txt,*.htm,*.html)|*.txt;*.htm;*.html";
            this.openFileDialog.RestoreDirectory = true;
            // 
            // WYSIWYGEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "WYSIWYGEditor";
            this.Size = new System.Drawing.Size(750, 328);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
