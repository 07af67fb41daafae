/*
 * Merges two CSS texts into one editable view. One is an original stylesheet and the other an own
 * stylesheet, and each is held by its own CSSParser. Assigning OriginalCss, OwnCss or a new
 * SplitMoreSelectors value runs Parse, which clears and rebuilds the merged at-rules, the styles,
 * the name-keyed style and element tables and the variables, loading original content first and
 * then laying own content over it. Edit methods such as CreateElement, SetElementData,
 * ApplyChanges and the Delete methods update the merged lists and the lookup tables together.
 * GetInnerText writes CSS text back out, and DifCss, GetDifStyles and GetDifRules limit that
 * output to what differs from the original. Handlers of OnGetIsChangedImage decide whether a
 * background image with an unchanged ident should still count as changed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
    /// <summary>
    /// Provides parsing css.
    /// </summary>
    public class EnhCSSParser
    {

        /// <summary>
        /// Event arguments for OnGetIsChangedImage
        /// </summary>
        public class IsChangedImageEventArgs : EventArgs
        {
            /// <summary>
            /// Image URL taken from a background or background-image value when getIsChangedImage
            /// raises the event.
            /// </summary>
            public string Url;
            /// <summary>
            /// Value of the style's matching -ident element. It may be empty, and
            /// appendChangedImages then includes the element whatever the handler answers.
            /// </summary>
            public string ImageIdent;
            public bool IsChanged;
            public IsChangedImageEventArgs()
            {
                // Starts false, so the image counts as unchanged unless a handler sets this to
                // true.
                IsChanged = false;
            }
        }
        /// <summary>
        /// Backing delegate for the event. It is null while nothing is subscribed, and
        /// getIsChangedImage checks for that before raising.
        /// </summary>
        private EventHandler<IsChangedImageEventArgs> _onGetIsChangedImage;
        
        /// <summary>
        /// Called when background image was changed but image identificator is still the same
        /// </summary>
        public event EventHandler<IsChangedImageEventArgs> OnGetIsChangedImage
        {
            add
            {
                // Combine appends to the invocation list. Every handler then gets the same args
                // object, so the last handler to write IsChanged decides the result.
                _onGetIsChangedImage = (EventHandler<IsChangedImageEventArgs>)System.Delegate.Combine(_onGetIsChangedImage, value);
            }
            remove
            {
                // Remove drops the last matching occurrence from the invocation list. The field
                // becomes null once the list is empty.
                _onGetIsChangedImage = (EventHandler<IsChangedImageEventArgs>)System.Delegate.Remove(_onGetIsChangedImage, value);
            }
        }

        /// <summary>
        /// Parser with all styles and elements.
        /// For c3 templates it is the part of css surounded with comments like '/* parsed part */'
        /// </summary>
        private CSSParser _OriginalCSSParser = null;
        /// <summary>
        /// Parser with others styles and elements
        /// For c3 templates it is the part of css surounded with comments like '/* othes css part */'
        /// </summary>
        private CSSParser _OwnCSSParser = null;

        /// <summary>
        /// Table to make access to styles faster
        /// </summary>
        private Dictionary<string, BaseStyle> stylesTable = new Dictionary<string, BaseStyle>();
        /// <summary>
        /// Table to make access to Elements faster
        /// Key is combination styleName + '$$' + elementName
        /// </summary>
        private Dictionary<string, BaseElement> elementsTable = new Dictionary<string, BaseElement>();

        /// <summary>
        /// Merged at-rules
        /// </summary>
        private List<BaseAtRule> atRules = new List<BaseAtRule>();
        /// <summary>
        /// Merged styles
        /// </summary>
        private List<BaseStyle> styles = new List<BaseStyle>();

        /// <summary>
        /// Indicates if selctors are to split by separator ','
        /// </summary>
        private bool _splitMoreSelectors = true;
        /// <summary>
        /// Provide splitting MoreSelectors (separated by ',')
        /// </summary>
        public bool SplitMoreSelectors { get { return _splitMoreSelectors; } set { if (_splitMoreSelectors != value) { _splitMoreSelectors = value; Reparse(); } } }

        /// <summary>
        /// Hands each existing parser the new split flag and then its text again. The flag is
        /// assigned before InnerText so the text is taken under the new setting. Parse then
        /// rebuilds the merged view from both parsers.
        /// </summary>
        private void Reparse()
        {
            if (_OriginalCSSParser != null)
            {
                _OriginalCSSParser.SplitMoreSelectors = _splitMoreSelectors;
                // Prefers the text stored when OriginalCss was last assigned. If that is null or
                // empty, it falls back to the parser's current InnerText.
                if (!string.IsNullOrEmpty(_originalCSS)) _OriginalCSSParser.InnerText = _originalCSS; else _OriginalCSSParser.InnerText = OriginalCss;
            }
            if (_OwnCSSParser != null)
            {
                _OwnCSSParser.SplitMoreSelectors = _splitMoreSelectors;
                if (!string.IsNullOrEmpty(_ownCSS)) _OwnCSSParser.InnerText = _ownCSS; else _OwnCSSParser.InnerText = OwnCss;
            }
            // Runs even when neither parser exists, and then leaves the merged lists and tables
            // empty.
            Parse();
        }

        /// <summary>
        /// Text last assigned to OriginalCss, kept so Reparse can give it to the parser again
        /// unchanged.
        /// </summary>
        private string _originalCSS;
        /// <summary>
        /// Loads original css. The part of css surounded with comments like 'parsed part' and set SplitMoreSelectors see:OriginalCSS 
        /// Parses it. 
        /// </summary>
        /// <param name="css">css source</param>
        public string OriginalCss
        {
            get
            {
                // Empty whenever no original parser exists, for example after an empty string has
                // been assigned.
                if (_OriginalCSSParser == null) return string.Empty; else return _OriginalCSSParser.InnerText;
            }
            set
            {
                _originalCSS = value;
                // Only string.Empty discards the original parser. The merge then runs in own-only
                // mode, and DifCss, GetDifRules and GetDifStyles take their no-original branches.
                // A null value is not equal to string.Empty here, so it goes through the else
                // branch.
                if (value == string.Empty) _OriginalCSSParser = null;
                else
                {
                    if (_OriginalCSSParser == null)
                    {
                        _OriginalCSSParser = new CSSParser();
                    }
                    _OriginalCSSParser.SplitMoreSelectors = SplitMoreSelectors;
                    _OriginalCSSParser.InnerText = value;
                    // If the parser reports splitting off after taking the text, the local flag
                    // follows it. The field is written directly, so no Reparse is triggered.
                    if (!_OriginalCSSParser.SplitMoreSelectors) _splitMoreSelectors = false;
                }
                // Rebuilds the merged view whether the parser was discarded or reloaded.
                Parse();
            }
        }


        /// <summary>
        /// Text last assigned to OwnCss, kept so Reparse can give it to the own parser again.
        /// </summary>
        private string _ownCSS;
        /// <summary>
        /// Loads own css. The part of css avaiable for editing. Surounded with comments '/* othes css part */'
        /// </summary>
        /// <param name="css">css source</param>
        public string OwnCss
        {
            get
            {
                if (_OwnCSSParser == null) return string.Empty; else return _OwnCSSParser.InnerText;
            }
            set
            {
                _ownCSS = value;

                // Unlike OriginalCss, this creates the own parser for any value, including an
                // empty one, and never discards it. OptionsXMLInnerText reads from it, and
                // GetInnerText takes ConfigXMLElementName from it directly.
                if (_OwnCSSParser == null)
                {
                    _OwnCSSParser = new CSSParser();
                }
                _OwnCSSParser.SplitMoreSelectors = SplitMoreSelectors;
                _OwnCSSParser.InnerText = value;
                Parse();
            }
        }

        /// <summary>
        /// Determines If style with given name exists/// 
        /// </summary>
        /// <param name="name">name of style (not case sensitive)</param>
        /// <returns></returns>
        public bool StyleExists(string name)
        {
            // First tries an exact key in stylesTable. If that fails, scans the merged list
            // case-insensitively, so "Header" still finds a style stored as "header". The scan
            // does not filter by element type.
            bool result = false;
            if (stylesTable.ContainsKey(name)) return true;
                    
            foreach (BaseStyle style in styles)
                if (style.Name.ToLower().CompareTo(name.ToLower()) == 0)
                {
                    result = true;
                    break;
                }


            return result;
        }

        /// <summary>
        /// Get style by name
        /// </summary>
        /// <param name="name">name of style</param>
        /// <returns>Existing Style on succes, othervice null</returns>
        public BaseStyle GetStyle(string name)
        {
            // Dictionary hit first. Otherwise a case-sensitive string.Compare scan that accepts
            // only StyleType.Style entries, so comment entries are never returned. Returns null
            // when nothing matches.
            BaseStyle result = null;
            if (stylesTable.ContainsKey(name)) return stylesTable[name];

            foreach (BaseStyle style in styles)
                if (string.Compare(style.Name, name) == 0 && style.ElementType == StyleType.Style)
                {
                    result = style;
                    break;
                }

            return result;
        }

        /// <summary>
        /// Returns the first merged at-rule whose name, prelude (RawData) and block all equal the
        /// source's. ApplyAtRuleChanges uses this to skip rules that already exist. Returns null
        /// when there is none.
        /// </summary>
        public BaseAtRule GetAtRule(BaseAtRule source)
        {
            foreach (BaseAtRule rule in this.atRules)
            {
                if (rule.Name == source.Name && rule.RawData == source.RawData && rule.BlockData == source.BlockData) return rule;
            }
            return null;
        }

        /// <summary>
        /// Gets Key for styles and elements hashtables
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        /// <returns>styleName + '$$' + ElementName</returns>
        private string getElementKey(string styleName, string elementName)
        {
            // Both parts are lowercased, so ("Body", "Color") gives "body$$color". DeleteStyle
            // passes an empty element name to get the prefix "body$$".
            return styleName.ToLower() + "$$" + elementName.ToLower();
        }



        /// <summary>
        /// Determines If element with given name and style exists in css
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public bool ElementExists(string styleName, string elementName)
        {
            // Tries the element table first. It then falls back to a case-insensitive scan of the
            // style found by GetStyle, which can find elements that were never entered in the
            // table.
            bool result = false;

            string key = getElementKey(styleName, elementName);

            if (elementsTable.ContainsKey(key)) return true;

            
            BaseStyle e = GetStyle(styleName);
            if (e != null)
            {
                foreach (BaseElement element in e.Elements)
                    if (element.Name.ToLower().CompareTo(elementName.ToLower()) == 0)
                    {
                        result = true;
                        break;
                    }
            }
            return result;
        }


        /// <summary>
        /// Get element with given name and style name/// 
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        /// <returns>existing BaseElement on succes, othervice null</returns>
        public BaseElement GetElement(string styleName, string elementName)
        {
            // Unlike ElementExists, this consults only elementsTable, so an element missing from
            // the table yields null. The table holds one element per style and name pair, the last
            // one registered.
            string key = getElementKey(styleName, elementName);

            if (elementsTable.ContainsKey(key)) return elementsTable[key]; else return null;
        }

        /// <summary>
        /// Get Element Data from stylesheet, use source element data (if SourceValue is not empty)
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public string GetElementData(string styleName, string elementName)
        {
            return GetElementData(styleName, elementName, String.Empty, false);
        }

        /// <summary>
        /// Returns RawValue, or SourceValue when useSource is set and the source is non-empty. For
        /// a missing element it returns defValue, or an empty string if defValue is null. For
        /// example, a missing element with defValue "red" gives "red".
        /// </summary>
        public string GetElementData(string styleName, string elementName, string defValue, bool useSource)
        {
            string result = String.Empty;
            BaseElement element = GetElement(styleName, elementName);
            if (element != null)
            {

                result = element.RawValue;
                if (useSource && !string.IsNullOrEmpty(element.SourceValue)) result = element.SourceValue;

            } else if (defValue != null) result = defValue;


            return result;
        }

        /// <summary>
        /// Prefers the original parser's config XML, then the own parser's. An empty result becomes
        /// the well-formed "&lt;CSS&gt;&lt;/CSS&gt;" that getCssParserOptions can load.
        /// </summary>
        public string ConfigXMLInnerText
        {
            get
            {
                string result = string.Empty;
                if (_OriginalCSSParser != null) result = _OriginalCSSParser.ConfigXMLInnerText; else if (_OwnCSSParser != null) result = _OwnCSSParser.ConfigXMLInnerText;
                if (result == string.Empty) result = "<CSS></CSS>";
                return result;
            }
            set
            {
                // The loop below takes the config element name from whichever parser is loaded.
                if (_OriginalCSSParser != null) _OriginalCSSParser.ConfigXMLInnerText = value; else if (_OwnCSSParser != null) _OwnCSSParser.ConfigXMLInnerText = value;

                // Replaces the first merged comment holding both the opening and closing config
                // tags with the new XML, then stops. If no such comment exists, the merged styles
                // are left as they are.
                for (int s = 0; s < styles.Count; s++)
                {
                    if (styles[s].ElementType == StyleType.Comment)
                    {
                        if (styles[s].RawData.Contains("<" + (_OriginalCSSParser ?? _OwnCSSParser).ConfigXMLElementName + ">") && styles[s].RawData.Contains("</" + (_OriginalCSSParser ?? _OwnCSSParser).ConfigXMLElementName + ">"))
                        {
                            styles[s].RawData = value;
                            return;
                        }
                    }
                }
                
            }
        }

        public string OptionsXMLInnerText
        {
            get
            {
                // An empty result, including when the own parser is missing, becomes
                // "<OPTIONS></OPTIONS>".
                string result = string.Empty;
                //get from _OwnCSSParser because it's loaded always
                if (_OwnCSSParser != null)
                {
                    result = _OwnCSSParser.OptionsXMLInnerText;
                }
                if (string.IsNullOrEmpty(result)) result = "<OPTIONS></OPTIONS>";
                return result;
            }
            set
            {
                //store in _OwnCSSParser because it's loaded always
                if (_OwnCSSParser != null)
                {
                    _OwnCSSParser.OptionsXMLInnerText = value;
                }

                // The scan replaces the first comment containing both OPTIONS tags. Until then it
                // records the index of each comment that opens the config element, so configIndex
                // ends at the last one seen. If nothing is replaced, the new comment goes just
                // after that config comment. With a config comment at index 2 it is inserted at 3,
                // and with none it goes in at 0.
                bool replaced = false;
                int configIndex = -1;
                for (int s = 0; s < styles.Count; s++)
                {
                    if (styles[s].ElementType == StyleType.Comment)
                    {
                        if (styles[s].RawData.Contains("<OPTIONS>") && styles[s].RawData.Contains("</OPTIONS>"))
                        {
                            styles[s].RawData = value;
                            replaced = true;
                            break;
                        }
                        else if (styles[s].RawData.Contains("<" + (_OriginalCSSParser ?? _OwnCSSParser).ConfigXMLElementName + ">"))
                        {
                            configIndex = s;
                        }
                    }
                }

                //if options does'n exist, create one
                if (!replaced)
                {
                    BaseStyle style = new BaseStyle();
                    style.ElementType = StyleType.Comment;
                    style.RawData = value;
                    styles.Insert(configIndex + 1, style);
                }
            }
        }


        /// <summary>
        /// Merged CSS variables. Parse clears and refills the dictionary instance held here,
        /// including one assigned through the setter, and own-css variables override original ones
        /// of the same name. GetInnerText passes it to Evaluate when evaluate is set.
        /// </summary>
        private Dictionary<string, CssVariable> _variables;
        public Dictionary<string, CssVariable> Variables
        {
            get 
            {
                return _variables;
            } 
            set
            {
                _variables = value;
            }
        }

        public CSSParser.CssParserOptions ParserOptions 
        { get
            {
                // Rebuilt from the config XML on every read with no caching, so each GetInnerText
                // call parses the XML again.
                return getCssParserOptions();
            }
        }

        private CSSParser.CssParserOptions getCssParserOptions()
        {

            // Leading and trailing whitespace is trimmed before LoadXml.
            string xmlData = ConfigXMLInnerText.Trim();

            XmlDocument doc = new XmlDocument();
            // Any exception, from LoadXml on malformed XML or from the options constructor, is
            // swallowed, so a broken config never stops output.
            try
            {
                doc.LoadXml(xmlData);
                return new CSSParser.CssParserOptions(doc);
            }
            catch
            {
                //create bad config, take defaults
            }
            return new CSSParser.CssParserOptions();
        }


        #region ApplyChanges

        /// <summary>
        /// Delets all elements from old style which are not present in new style. Adds Elements form new style which are not present in old style, replaces others values.
        /// </summary>
        /// <param name="newStyle">new Style with changed Element values.(see CSSParser.GetDifStyles(), etc...)</param>
        /// <param name="oldStyle">old Style</param>
        /// <param name="markUnsavedChanges">if true then SavedValue is not updated and unsaved changes persists. (It allows to call MarkAllAsSaved)</param>
        /// <returns>false if nothing was changed</returns>
        private bool AppendToStyle(BaseStyle newStyle, BaseStyle oldStyle, bool markUnsavedChanges)
        {
            // Pairs elements by name and position. For each distinct name, the i-th new element
            // updates the i-th old one, extra new ones are appended and surplus old ones are
            // removed. For example, with old background x2 and new background x1, the first is
            // updated and the second removed. Returns true only when a value or source differs or
            // an element is added or removed; a change to Comment or IsOverriden alone does not
            // count.
            bool result = false;

            bool exists = false;

            // Each name is handled once, because GetElements returns all same-named entries
            // together. The keys are case-sensitive.
            Dictionary<string, bool> existingNames = new Dictionary<string, bool>();

            foreach (BaseElement element in newStyle.Elements)
            {
                exists = false;
                if (!existingNames.ContainsKey(element.Name))
                {
                    existingNames.Add(element.Name, true);
                    List<BaseElement> oldElements = oldStyle.GetElements(element.Name);
                    List<BaseElement> newElements = newStyle.GetElements(element.Name);

                    BaseElement lastElement = null;
                    for (int i = 0; i < newElements.Count; i++)
                    {
                        BaseElement newElement = newElements[i];
                        BaseElement oldElement = null;
                        if (i < oldElements.Count)
                        {
                            oldElement = oldElements[i];
                            // Only RawValue and SourceValue differences mark the style as changed.
                            if (oldElement.RawValue != newElement.RawValue || oldElement.SourceValue != newElement.SourceValue) result = true;

                            oldElement.RawValue = newElement.RawValue;
                            oldElement.SourceValue = newElement.SourceValue;

                            oldElement.Comment = newElement.Comment;
                            oldElement.IsOverriden = newElement.IsOverriden;
                            // With markUnsavedChanges the old SavedValue stays as it was, so
                            // RawValue and SavedValue keep differing until MarkAllAsSaved.
                            if (!markUnsavedChanges) oldElement.SavedValue = newElement.SavedValue;
                            lastElement = oldElement;

                        }
                        else
                        {
                            BaseElement el = new BaseElement();
                            el.Comment = newElement.Comment;
                            el.Name = element.Name;
                            el.RawValue = newElement.RawValue;
                            el.SourceValue = newElement.SourceValue;
                            el.IsOverriden = newElement.IsOverriden;
                            // An appended element takes its saved value from the new RawValue, not
                            // from the new element's SavedValue.
                            if (!markUnsavedChanges) el.SavedValue = newElement.RawValue;
                            oldStyle.Elements.Add(el);
                            lastElement = el;
                            result = true;
                        }
                    }

                    //remove all which are not present in new style
                    for (int i = oldElements.Count - 1; i >= newElements.Count; i--)
                    {
                        BaseElement e = oldElements[i];
                        oldStyle.Elements.Remove(e);
                        result = true;

                    }

                    // The table entry for this name, under the new style's lowercased name, points
                    // at the last element paired or appended.
                    addElementToTable(newStyle.Name, lastElement);
                }
            }

            return result;
        }

        /// <summary>
        /// Insert element into elementsTable
        /// </summary>
        /// <param name="styleName">key part1</param>
        /// <param name="el">element</param>
        private void addElementToTable(string styleName, BaseElement el)
        {
            // Inserts or overwrites, so the most recently registered element of a given name wins
            // the lookup.
            string key = getElementKey(styleName, el.Name);
            if (!elementsTable.ContainsKey(key)) elementsTable.Add(key, el); else elementsTable[key] = el;
        }

        /// <summary>
        /// Sets data of element in style. If style or element does not exists then create ones.
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        /// <param name="value">raw data</param>
        /// <returns>element.</returns>
        public BaseElement SetElementData(string styleName, string elementName, string value)
        {
            // Keeps the element's current !important setting rather than taking it from the value.
            return SetElementData(styleName, elementName, value, false);
        }

        /// <summary>
        /// Sets data of element in style. If style or element does not exists then create ones.
        /// </summary>
        /// <param name="styleName">StyleName of element to set Data if doesn't exist</param>
        /// <param name="elementName">Name of element to set Data if doesn't exist</param>
        /// <param name="value">raw data</param>
        /// <param name="overrideImportant">override the original element (!important) priority setting by the setting of passed value</param>
        /// <returns>element.</returns>
        public BaseElement SetElementData(string styleName, string elementName, string value, bool overrideImportant)
        {
            // CreateElement returns the existing element or creates the style and element as
            // needed.
            BaseElement result = CreateElement(styleName, elementName);
            if (result != null)
            {
                result.RawValue = value;
                // With overrideImportant, IsImportant follows whether the new value contains
                // "!important".
                if (overrideImportant)
                {
                    if (value.Contains("!important"))
                    {
                        result.IsImportant = true;
                    }
                    else
                    {
                        result.IsImportant = false;
                    }
                }
                else
                {
                    // Otherwise the element's existing flag governs the text. If IsImportant is
                    // true and the value is "red", the result is "red !important". If it is false
                    // and the value is "red !important", Replace leaves "red " with its trailing
                    // space.
                    if (!result.IsImportant && result.RawValue.Contains("!important")) result.RawValue = result.RawValue.Replace("!important", "");
                    else if (result.IsImportant && !result.RawValue.Contains("!important")) result.RawValue += " !important";
                }
            }
            return result;
        }

        /// <summary>
        /// Set by ImportData when it catches an exception and reset at the start of each ImportData
        /// call.
        /// </summary>
        private Exception _LastError;
        public Exception LastError { get { return _LastError; } }

        /// <summary>
        /// With an original loaded, a temporary parser is built using the full current export as
        /// its original and the data as its own css. If that gives any difference, the original is
        /// dropped and the data becomes own css, returning true. If there is no difference, nothing
        /// changes and false is returned. Without an original, the data simply becomes own css.
        /// Exceptions are stored in LastError and give false.
        /// </summary>
        public bool ImportData(string data)
        {
            try
            {
                _LastError = null;
                EnhCSSParser cssParser = new EnhCSSParser();
                if (_OriginalCSSParser != null)
                {
                    cssParser.OriginalCss = this.ExportCss();
                    cssParser.OwnCss = data;
                    if (cssParser.DifCss != string.Empty)
                    {
                        // Clearing the original first means the following OwnCss assignment
                        // rebuilds the view from own css alone.
                        this.OriginalCss = string.Empty;
                        this.OwnCss = data;
                        return true;
                    }

                    return false;
                }
                else
                {
                    this.OwnCss = data;
                    return true;
                }
            }
            catch (Exception e)
            {
                _LastError = e;
                return false;
            }
        }

        /// <summary>
        /// Create element. If style or element does not exists then create ones.
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        /// <returns>element.</returns>
        public BaseElement CreateElement(string styleName, string elementName)
        {
            // The lookup goes through the element table only. A new element is flagged IsAdded,
            // and GetInnerText skips IsAdded elements whose RawValue is empty, so a created but
            // unset element is not written.
            BaseElement result = GetElement(styleName, elementName);
            if (result == null)
            {

                BaseStyle style = CreateStyle(styleName);

                BaseElement element = new BaseElement();
                element.IsAdded = true;
                element.Name = elementName;

                style.Elements.Add(element);
                result = element;
                addElementToTable(styleName, element);
            }

            return result;
        }

        #endregion

        #region Deleting
        /// <summary>
        /// Delete style with given name/// 
        /// </summary>
        /// <param name="styleName"></param>
        public void DeleteStyle(string styleName)
        {
            // GetStyle returns only Style entries, so comments cannot be deleted through this. The
            // table cleanup runs only when the exact name is a stylesTable key.
            BaseStyle style = GetStyle(styleName);
            if (style != null)
            {
                styles.Remove(style);
                if (style.ElementType == StyleType.Style && stylesTable.ContainsKey(styleName))
                {
                    stylesTable.Remove(styleName);
                    //delete elements if were added to elementsTable
                    List<string> removeKeys = new List<string>();
                    foreach (String key in elementsTable.Keys)
                    {
                        string checkKey = key;
                        // The prefix ends with "$$", so deleting "body" removes "body$$color" but
                        // not "bodytext$$color".
                        string styleKey = getElementKey(style.Name, String.Empty);
                        if (checkKey.StartsWith(styleKey))
                        {
                            removeKeys.Add(checkKey);
                        }
                    }
                    // Keys are collected first and removed afterwards, because a Dictionary cannot
                    // be changed while its Keys are being enumerated.
                    foreach (string key in removeKeys)
                    {
                        string tempKey = key;
                        elementsTable.Remove(tempKey);
                    }
                }
            }
        }

        /// <summary>
        /// Delete element with given name and style name/// 
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        public void DeleteElement(string styleName, string elementName)
        {
            // Removes only the element the table points to, the last registered of that name.
            // Other same-named entries stay in the style's list.
            BaseStyle style = GetStyle(styleName);
            if (style != null)
            {
                BaseElement element = GetElement(styleName, elementName);
                if (element != null)
                {
                    style.Elements.Remove(element);
                    removeElementFromTable(styleName, elementName);
                }
            }
        }
        #endregion Deleting

        public void AddImportUrl(string url)
        {
            if (isGoogleFontUrl(url))
            {
                BaseAtRule rule = new BaseAtRule();
                rule.Name = "@import";
                rule.RawData = "url(\"" + url + "\")";
                GoogleImportRule googleFontsRule = new GoogleImportRule(rule);
                BaseAtRule googleImportRule = getGoogleFontsImportRule();
                if (googleImportRule != null)
                {
                    GoogleImportRule mergedRule = new GoogleImportRule(googleImportRule);
                    mergedRule.Merge(googleFontsRule);
                    googleImportRule.RawData = mergedRule.RawData;
                }
                else
                {
                    atRules.Add(googleFontsRule);
                }
            }
        }

        private BaseAtRule getGoogleFontsImportRule()
        {
            // Returns the first import rule, named either "@import" or "import", whose RawData
            // contains the Google Fonts path.
            if (atRules == null || atRules.Count == 0) return null;
            List<BaseAtRule> importRules = this.getImportRules();
            foreach (BaseAtRule atRule in importRules)
            {
                if (isGoogleFontUrl(atRule.RawData)) return atRule;
            }
            return null;
        }

        /// <summary>
        /// The index returned is a position in atRules, as RemoveGoogleImportRules expects.
        /// </summary>
        private int findGoogleFontsImportRule()
        {
            if (atRules == null || atRules.Count == 0) return -1;
            List<BaseAtRule> importRules = atRules;
            for(int i = 0; i < importRules.Count; i++)
            {
                BaseAtRule atRule = importRules[i];
                // Only the name "@import" is matched here, while getImportRules also accepts
                // "import".
                if (atRule.Name == "@import" && isGoogleFontUrl(atRule.RawData)) return i;
            }
            return -1;
        }

        private bool isGoogleFontUrl(string url)
        {
            // A case-insensitive substring test, so it also matches RawData that wraps the URL in
            // url(...). A null argument gives false.
            if (url != null && url.ToLower().Contains("fonts.googleapis.com/css?family=")) return true;
            return false;
        }

        /// <summary>
        /// Delete element from elementsTable
        /// </summary>
        /// <param name="styleName">key part1</param>
        /// <param name="elementName">key part2</param>
        private void removeElementFromTable(string styleName, string elementName)
        {
            string key = getElementKey(styleName, elementName);
            // Does nothing when the key is absent.
            if (elementsTable.ContainsKey(key)) elementsTable.Remove(key);
        }


        /// <summary>
        /// Create Style. If style exists then just return this style/// 
        /// </summary>
        /// <param name="styleName">name of style</param>
        /// <returns>BaseStyle with given styleName</returns>
        public BaseStyle CreateStyle(string styleName)
        {
            // GetStyle checks the table first, so the Add below only runs for a key the table does
            // not already hold. A new style is added to both the merged list and the table.
            BaseStyle result = GetStyle(styleName);
            if (result == null)
            {
                result = new BaseStyle();
                result.Name = styleName;
                styles.Add(result);
                stylesTable.Add(styleName, result);
            }
            return result;
        }



        /// <summary>
        /// Gets Differencies in styles and atRules.
        /// Returns original rules and styles if ParserOwn.Styles is empty.
        /// Returns CSS as string.
        /// </summary>
        public string DifCss
        {
            get
            {
                // With an original loaded, only changed at-rules and styles are written.
                if (_OriginalCSSParser != null)
                {
                    return GetDifText(false);
                }
                else
                {
                    // Parse copies only Style entries from the own parser, so its comments are not
                    // in styles. The first own comment containing "<css>" is put back in front.
                    // newStyles is a fresh list, so GetInnerText's reordering does not touch the
                    // merged list.
                    List<BaseStyle> newStyles = new List<BaseStyle>();
                    foreach (BaseStyle style in _OwnCSSParser.Styles)
                    {
                        if (style.ElementType == StyleType.Comment && style.RawData.Contains("<css>"))
                        {
                            newStyles.Add(style);
                            break;
                        }
                    }
                    newStyles.AddRange(styles);
                    return GetInnerText(atRules, newStyles, false);
                }
            }
        }

        public List<BaseAtRule> getImportRules()
        {
            // Returns the merged list itself, not a copy, when it is null or empty. Otherwise it
            // returns a new filtered list.
            if (atRules == null || atRules.Count == 0) return atRules;
            List<BaseAtRule> result = new List<BaseAtRule>();
            foreach (BaseAtRule atRule in atRules)
            {
                if (atRule.Name == "@import" || atRule.Name == "import") result.Add(atRule);
            }
            return result;
        }

        public void RemoveGoogleImportRules(bool leaveFirst)
        {
            // Removes every Google @import, keeping the first when leaveFirst is set. Iterating
            // downward means each RemoveAt only affects higher indices, so firstGoogleImportIndex
            // still points at the first rule when the loop reaches it.
            int firstGoogleImportIndex = this.findGoogleFontsImportRule();
            if (firstGoogleImportIndex == -1) return;
            for (int i = atRules.Count - 1; i >= 0; i--)
            {
                BaseAtRule atRule = atRules[i];
                if (atRule.Name == "@import" && isGoogleFontUrl(atRule.RawData))
                {
                    if (i != firstGoogleImportIndex || !leaveFirst) atRules.RemoveAt(i);
                }
            }
        }


        private string GetDifText(bool evaluate)
        {
            // evaluate is passed through to GetInnerText.
            List<BaseAtRule> newAtRules = GetDifRules();
            List<BaseStyle> newStyles = GetDifStyles();

            return GetInnerText(newAtRules, newStyles, evaluate);

        }



        /// <summary>
        /// Gets css as string.
        /// </summary>
        /// <param name="newAtRules">set of atrules to be used (default is current atRules)</param>
        /// <param name="newstyles">set of styles to be used (default is current styles)</param>
        /// <returns>css as string</returns>
        public string GetInnerText(List<BaseAtRule> newAtRules, List<BaseStyle> newstyles, bool evaluate)
        {
            // Writes remarks and -zi-source declarations but does not rewrite picture paths.
            return GetInnerText(newAtRules, newstyles, true, false, string.Empty, evaluate, true);
        }

        public string GetInnerText(bool includeRemarks, bool setPicturesDir, string picturesDir, bool evaluate, bool includeSourceElements)
        {
            // Passes the live merged lists, so the config comment may be moved to the front of the
            // merged styles.
            return GetInnerText(atRules, this.Styles, includeRemarks, setPicturesDir, picturesDir, evaluate, includeSourceElements);
        }

        public string GetInnerText(List<BaseAtRule> newAtRules, List<BaseStyle> newstyles, bool includeRemarks, bool setPicturesDir, string picturesDir, bool evaluate, bool includeSourceElements)
        {
            // Output order: the config comment, then the at-rules, then the remaining comments and
            // styles in list order. With no config comment, the at-rules come first.
            StringBuilder sb = new StringBuilder();

            CSSParser.CssParserOptions co = ParserOptions;

            string seperator = " ";
            string tab = "";
            // One-row style joins parts with spaces. Otherwise parts go on separate CRLF lines and
            // declarations are indented with a tab.
            if (!co.OneRowStyle)
            {
                seperator = "\r\n";
                tab = "\t";
            }

            int cfgInd = -1;

            // Looks for the first comment holding both config tags, with the element name taken
            // from the own parser.
            for (int i = 0; i <= newstyles.Count - 1; i++)
                if (newstyles[i].ElementType == StyleType.Comment)
                    if (newstyles[i].RawData.IndexOf("<" + this._OwnCSSParser.ConfigXMLElementName + ">") > -1 && newstyles[i].RawData.IndexOf("</" + this._OwnCSSParser.ConfigXMLElementName + ">") > -1)
                    {
                        cfgInd = i;
                        break;
                    }
            //Config comment must be the first rule of css file - move it to first position
            if (cfgInd > -1)
            {
                // This reorders the list passed in, not a copy.
                BaseStyle configCssStyle = newstyles[cfgInd];
                newstyles.Remove(configCssStyle);
                newstyles.Insert(0, configCssStyle);
                cfgInd = 0;
            }


            if (cfgInd == -1)
            {
                if (newAtRules != null)
                {
                    WriteAtRules(newAtRules, sb);
                }
            }

            for (int i = 0; i <= newstyles.Count - 1; i++)
            {
                // With a config comment at index 0, the at-rules are written just before index 1
                // so they follow it.
                if (cfgInd >= 0 && i == cfgInd + 1 && newAtRules != null)
                {
                    WriteAtRules(newAtRules, sb);
                }

                if (newstyles[i].ElementType == StyleType.Comment)
                {
                    // Comment text is split on CRLF with empty lines dropped. Comments are written
                    // only when includeRemarks is set, but they are always skipped as style
                    // blocks.
                    if (includeRemarks)
                        WriteComments(sb, true, newstyles[i].RawData.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                    continue;
                }
                sb.Append(newstyles[i].Name + seperator);
                sb.Append("{" + seperator);
                for (int j = 0; j <= newstyles[i].Elements.Count - 1; j++)
                {
                    BaseElement ele = newstyles[i].Elements[j];
                    if (newstyles[i].Elements[j].Comment != string.Empty && includeRemarks)
                    {
                        WriteComments(sb, false, newstyles[i].Elements[j].Comment.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
                    }

                    // Skips placeholders created by CreateElement that never received a value.
                    if (ele.IsAdded && string.IsNullOrEmpty(ele.RawValue)) continue;

                    string valueResult = ele.RawValue;
                    // With evaluate, the value comes from Evaluate using the merged variables.
                    // Otherwise RawValue is written as is.
                    if (evaluate) valueResult = ele.Evaluate(_variables);

                    // Image URLs that contain "/" and are not data URIs are reduced to a bare file
                    // name, with picturesDir prepended. For example, "images/a/bg.png" with
                    // picturesDir "pics" becomes "pics/bg.png". The slashes are turned into
                    // backslashes before Path.GetFileName takes the last segment.
                    if (setPicturesDir && (ele.Name == "background" || ele.Name == "background-image"))
                    {
                        BackgroundElement element = new BackgroundElement();
                        element.RawValue = valueResult;
                        if (!string.IsNullOrEmpty(element.ImageUrl) && element.ImageUrl.Contains("/") && !element.ImageUrl.StartsWith("data:"))
                        {
                            string imageName = Path.GetFileName(element.ImageUrl.Replace('/', '\\'));
                            // For example, "svggradient.aspx?c=1" becomes
                            // "svggradient.svg&c=1.svg".
                            if (imageName.StartsWith("svggradient.aspx?")) imageName = imageName.Replace(".aspx?", ".svg&") + ".svg";

                            if (!string.IsNullOrEmpty(picturesDir)) imageName = addSlash(picturesDir) + imageName;
                            element.ImageUrl = imageName;
                            valueResult = element.RawValue;
                        }
                    }

                    // Property names are lowercased on output, and values are written unchanged
                    // apart from the steps above.
                    sb.Append(tab + ele.Name.ToLower() + ": " + valueResult + ";");
                    // The source expression is written as an extra "-zi-source-<name>" declaration
                    // on the same line, so it is kept next to the computed value.
                    if (includeSourceElements && !string.IsNullOrEmpty(ele.SourceValue))
                        sb.Append(" -zi-source-" + ele.Name.ToLower() + ": " + ele.SourceValue + ";");
                    sb.Append(seperator);
                }
                // AppendLine adds a line break after the separator.
                sb.AppendLine("}" + seperator);
            }

            return sb.ToString();
        }

        private static string addSlash(string url)
        {
            // Null or empty input is returned unchanged; otherwise a single trailing "/" is
            // ensured.
            if (!String.IsNullOrEmpty(url) && !url.EndsWith("/")) return url + "/";

            return url;
        }

        private static void WriteAtRules(List<BaseAtRule> newAtRules, StringBuilder result)
        {
            // Always written on separate lines whatever OneRowStyle says. A rule without block
            // data ends with ";", and a rule with block data puts the block on a tab-indented line
            // between braces.
            for (int j = 0; j < newAtRules.Count; j++)
            {
                BaseAtRule rule = newAtRules[j];
                result.Append(rule.Name);
                result.Append(" ");
                result.Append(rule.RawData);
                if (string.IsNullOrEmpty(rule.BlockData))
                    result.AppendLine(";");
                else
                {
                    result.AppendLine("{");
                    result.AppendLine("\t" + rule.BlockData);
                    result.AppendLine("}");
                }
            }
        }

        private void WriteComments(StringBuilder sb, bool isRoot, string[] comments)
        {

            int max = 0;
            if (comments.Length > 0)
            {
                string addToStart;
                string addToEnd;

                // && binds tighter than ||, so this reads as (first line is "<?xml" and second
                // starts "<css>") or first line contains "<css>". An empty trim array trims
                // whitespace.
                bool browserMask = comments[0].TrimStart(new char[] { }).StartsWith("<?xml") && comments.Length > 1 && comments[1].Trim().StartsWith("<css>") || comments[0].Contains("<css>");

                if (!isRoot)
                {
                    addToStart = "\t/* ";
                    addToEnd = "";
                }
                else
                {
                    addToStart = "/* ";
                    addToEnd = "";
                }

                // Ordinary comments get a blank line before them. Config-XML comments do not.
                if (!browserMask) addToStart = "\r\n" + addToStart;

                // Finds the longest trimmed line so every line can be padded to the same width.
                for (int i = 0; i <= comments.Length - 1; i++)
                {
                    string trimmed = comments[i].Trim();
                    if (trimmed.Length > max) max = trimmed.Length;
                }



                for (int i = 0; i <= comments.Length - 1; i++)
                {
                    if (!browserMask)
                    {
                        if (i >= 1)
                        {
                            if (!isRoot)
                                addToStart = "\t   ";
                            else
                                addToStart = "   ";
                        }
                    }
                    else
                    {
                        if (i >= 1) addToStart = "";
                    }
                    if (i == comments.Length - 1) addToEnd = " */";

                    if (!browserMask)
                    {
                        string trimmed = comments[i].Trim();
                        sb.AppendLine(addToStart + trimmed + new string(' ', max - trimmed.Length) + addToEnd);
                    }
                    else sb.AppendLine(addToStart + comments[i].TrimEnd(new char[] { }) + addToEnd);
                }
            }
        }

        /// <summary>
        /// Get List of styles with changed values
        /// </summary>
        /// <returns></returns>
        public List<BaseStyle> GetDifStyles()
        {
            // No name filters, and background elements reported by GetDiff are passed through
            // appendChangedImages.
            return GetDifStyles(null, null, true);
        }

        public List<BaseStyle> GetDifStyles(string[] elementsOnly, string[] disabledElements, bool includeAllUrls)
        {
            List<BaseStyle> result = new List<BaseStyle>();

            BaseElement elementOld = null;
            BaseElement elementNew = null;

            BaseStyle styleResult = null;
            // Forces the background file name to be read again from the current config XML.
            _definedBackgroundFile = null;

            foreach (BaseStyle style in this.styles)
            {
                if (style.ElementType == StyleType.Comment)
                {
                    // The options comment is always carried into the result.
                    if(style.RawData.Contains("<OPTIONS>") && style.RawData.Contains("</OPTIONS>"))
                    {
                        result.Add(style);
                    }
                }
                if (style.ElementType == StyleType.Style)
                {
                    if (_OriginalCSSParser != null)
                    {
                        // For a style present in the original, a new style is built holding only
                        // the elements GetDiff returns. A style absent from the original, or any
                        // style when no original is loaded, is taken whole.
                        BaseStyle oldStyle = _OriginalCSSParser.GetStyle(style.Name);
                        if (oldStyle != null)
                        {
                            styleResult = new BaseStyle();
                            styleResult.Name = style.Name;
                            styleResult.ElementType = StyleType.Style;
                            List<BaseElement> urlElements = new List<BaseElement> ();
                            // GetDiff fills urlElements. With includeAllUrls, appendChangedImages
                            // decides which of those are also added to listElements.
                            List<BaseElement> listElements = style.GetDiff(oldStyle, ref urlElements);
                            if (includeAllUrls && urlElements.Count > 0)
                                appendChangedImages(style.Name, listElements, urlElements);
                            styleResult.Elements.AddRange(listElements);

                        }
                        else styleResult = style;
                    }
                    else
                    {
                        styleResult = style;
                    }

                    // Styles ending with no elements are left out.
                    if (styleResult != null && styleResult.Elements.Count > 0)
                    {
                        result.Add(styleResult);
                        styleResult = null;
                    }
                }
            }
            return result;
        }

        private void appendChangedImages(string styleName, List<BaseElement> list, List<BaseElement> urlElements)
        {
            // Throws only for null lists. Empty lists just add nothing.
            if (list == null || urlElements == null) throw new ArgumentNullException("elements list is empty");
            bool add;
            foreach (BaseElement element in urlElements)
            {
                add = false;
                // Overridden (own-css) elements are always added. Non-background elements are too,
                // but a background without an image URL is not.
                if (element.IsOverriden) add = true;
                else if (element.Name == "background" || element.Name == "background-image")
                {
                    BackgroundElement bgEl = new BackgroundElement();
                    bgEl.RawValue = element.RawValue;
                    if (!string.IsNullOrEmpty(bgEl.ImageUrl))
                    {
                        // Root-relative URLs starting with "/" are never added by this check.
                        if (bgEl.ImageUrl.StartsWith("/"))
                        {
                        }
                        else if (isDefinedBackgroundUrl(bgEl.ImageUrl))
                        {
                            add = true;
                        }
                        else
                        {
                            // For "background" the code looks for "background-ident" first. Both
                            // names fall back to "background-image-ident", and an empty ident
                            // means the element is added.
                            string identURL = GetElementData(styleName, element.Name + "-ident");
                            if (String.IsNullOrEmpty(identURL)) identURL = GetElementData(styleName, "background-image-ident");
                            if (getIsChangedImage(bgEl.ImageUrl, identURL) || string.IsNullOrEmpty(identURL))
                            {
                                add = true;
                            }
                        }
                    }
                } else add = true;

                if (add)
                {
                    list.Add(element);
                }
            }
        }

        private bool getIsChangedImage(string url, string imgIdent)
        {
            // With no handlers, the image counts as unchanged.
            if (_onGetIsChangedImage != null)
            {
                IsChangedImageEventArgs e = new IsChangedImageEventArgs();
                e.Url = url;
                e.ImageIdent = imgIdent;
                _onGetIsChangedImage(this, e);
                return e.IsChanged;
            }
            else return false;
        }

        /// <summary>
        /// Cached background file name. Null means not read yet, and GetDifStyles resets it on each
        /// call.
        /// </summary>
        private string _definedBackgroundFile;

        private string getDefinedBackgroundFile()
        {
            if (_definedBackgroundFile != null) return _definedBackgroundFile;
            if (!string.IsNullOrEmpty(ConfigXMLInnerText))
            {
                string result = string.Empty;
                XmlDocument doc = new XmlDocument();
                try
                {
                    // The root's background child gives the file name from its trimmed filename
                    // attribute, or "background.jpg" when the attribute is missing. With no
                    // background node the result is empty. Only a successful load is cached, so a
                    // parse failure returns empty and is retried on the next call.
                    doc.LoadXml(ConfigXMLInnerText.TrimStart(new char[] { }));
                    XmlNode backgroundNode = doc.DocumentElement.SelectSingleNode("background");
                    if (backgroundNode != null)
                    {
                        XmlNode fileName = backgroundNode.SelectSingleNode("@filename");
                        if (fileName != null)
                        {
                            result = fileName.InnerText.Trim();
                        }
                        else result = "background.jpg";
                    }
                    _definedBackgroundFile = result;
                    return result;
                }
                catch (Exception)
                {
                }
            }
            return string.Empty;
        }

        private bool isDefinedBackgroundUrl(string url)
        {
            string bgUrl = this.getDefinedBackgroundFile();
            // Matches the file name exactly, or "images/" plus it case-insensitively. For example,
            // with "Back.jpg" the URL "images/back.jpg" matches.
            if (url == bgUrl || url.ToLower() == ("images/" + bgUrl.ToLower())) return true;
            return false;
        }

        /// <summary>
        /// Get List of AtRules with changed values
        /// </summary>
        /// <returns></returns>
        public List<BaseAtRule> GetDifRules()
        {
            // Without an original, this returns the live merged list.
            if (_OriginalCSSParser == null) return atRules;

            List<BaseAtRule> result = new List<BaseAtRule>();

            Dictionary<string, BaseAtRule> originalRules = new Dictionary<string, BaseAtRule>();

            foreach (BaseAtRule oRule in _OriginalCSSParser.AtRules)
            {
                // Duplicate keys in the original keep the first rule.
                BaseAtRule rule = oRule;
                // Rules are compared by name, prelude and block.
                string key = rule.Name + "$$" + rule.RawData + "$$" + rule.BlockData;
                if (!originalRules.ContainsKey(key)) originalRules.Add(key, rule);
            }

            foreach (BaseAtRule nRule in atRules)
            {
                BaseAtRule rule = nRule;
                string key = rule.Name + "$$" + rule.RawData + "$$" + rule.BlockData;
                // Original rules are copied into atRules by Parse and match here. So only rules
                // added from own css, by AddImportUrl or by ApplyChanges, or rules whose text was
                // changed in place such as a merged Google import, come out as differences.
                if (!originalRules.ContainsKey(key))
                {
                    BaseAtRule difRule = new BaseAtRule();
                    difRule.Name = rule.Name;
                    difRule.RawData = rule.RawData;
                    difRule.BlockData = rule.BlockData;
                    result.Add(difRule);
                }
            }
            return result;
        }

        public string ExportCss()
        {
            // The full merged CSS with remarks and source declarations, not evaluated. The live
            // styles list is passed, so the config comment is moved to the front of it.
            return GetInnerText(atRules, styles, false);
        }


        /// <summary>
        /// Parse properties atRules and styles.
        /// Call this to produce atRules and styles according to originalCssParser and ownCSSParser
        /// </summary>
        private void Parse()
        {
            // Every derived structure is rebuilt from the parsers. Styles or elements added
            // through CreateStyle or ApplyChanges that are not in the parsers' text are lost.
            atRules.Clear();
            styles.Clear();

            stylesTable.Clear();
            elementsTable.Clear();

            // The dictionary is created on first use and then cleared in place.
            if (_variables == null) _variables = new Dictionary<string, CssVariable>();

            _variables.Clear();


            //1) load original styles 
            if (_OriginalCSSParser != null)
            {
                appendVariables(this._OriginalCSSParser.Variables);
                // At-rules are copied, so edits to merged rules do not reach the parser's objects.
                foreach (BaseAtRule rule in this._OriginalCSSParser.AtRules)
                {
                    BaseAtRule origRule = rule;
                    BaseAtRule myRule = new BaseAtRule();
                    myRule.Name = origRule.Name;
                    myRule.RawData = origRule.RawData;
                    myRule.BlockData = origRule.BlockData;
                    atRules.Add(myRule);
                }

                foreach (BaseStyle oStyle in _OriginalCSSParser.Styles)
                {

                    BaseStyle myStyle = new BaseStyle();
                    myStyle.RawData = oStyle.RawData;
                    myStyle.ElementType = oStyle.ElementType;
                    myStyle.Name = oStyle.Name;
                    bool isStyleNew = true;
                    if (myStyle.ElementType == StyleType.Style)
                    {
                        // The first original style with a given name is registered. A later one
                        // with the exact same name is merged into it instead of being listed
                        // again. Comment entries are always appended.
                        if (!stylesTable.ContainsKey(myStyle.Name)) stylesTable.Add(myStyle.Name, myStyle); else
                        {
                            //style with the same name already loaded, merge into it
                            BaseStyle existingStyle = this.GetStyle(oStyle.Name);
                            if (existingStyle != null)
                            {
                                isStyleNew = false;
                                myStyle = existingStyle;
                            }
                        }
                    }
                    foreach (BaseElement oElement in oStyle.Elements)
                    {
                        BaseElement myElement = new BaseElement();
                        myElement.Comment = oElement.Comment;
                        myElement.Name = oElement.Name;
                        myElement.RawValue = oElement.RawValue;
                        myElement.SourceValue = oElement.SourceValue;
                        // The original value is recorded as saved and inherited, so later edits
                        // can be compared against it.
                        myElement.SavedValue = myElement.RawValue;
                        myElement.InheritedValue = myElement.RawValue;
                        myElement.InheritedSource = myElement.SourceValue;
                        myElement.IsImportant = oElement.IsImportant;

                        bool appendElement = true;

                        if(!isStyleNew)
                        {
                            bool elementExist = false;
                            foreach(BaseElement existingElement in myStyle.Elements)
                            {
                                // Element names are compared case-sensitively here, unlike the
                                // lookup tables.
                                if (existingElement.Name == oElement.Name)
                                {
                                    elementExist = true;
                                    existingElement.RawValue = oElement.RawValue;
                                    existingElement.SavedValue = oElement.RawValue;
                                    existingElement.SourceValue = oElement.SourceValue;
                                    existingElement.InheritedValue = oElement.RawValue;
                                    existingElement.InheritedSource = oElement.SourceValue;
                                    existingElement.IsImportant = oElement.IsImportant;
                                    break;
                                }
                            }
                            appendElement = !elementExist;
                        }

                        if (appendElement)
                        {
                            myStyle.Elements.Add(myElement);
                            addElementToTable(myStyle.Name, myElement);
                        }
                    }
                    // A merged duplicate is already in the list and is not added again.
                    if (isStyleNew)
                    {
                        styles.Add(myStyle);
                    }
                }

            }

            //2) now add addionals/custom styles and elements.
            if (_OwnCSSParser != null)
            {
                // Own variables are added after the original ones and override them by name.
                appendVariables(this._OwnCSSParser.Variables);
                foreach (BaseAtRule rule in this._OwnCSSParser.AtRules)
                {
                    BaseAtRule origRule = rule;
                    BaseAtRule myRule = new BaseAtRule();
                    myRule.Name = origRule.Name;
                    myRule.RawData = origRule.RawData;
                    myRule.BlockData = origRule.BlockData;
                    atRules.Add(myRule);
                }
                bool exists; 
                int i;
                BaseStyle currOwnStyle;
                for (i = 0; i < _OwnCSSParser.Styles.Count; i++)
                {
                    // Own comments and other non-Style entries are not copied into the merged
                    // list.
                    currOwnStyle = _OwnCSSParser.Styles[i];
                    if (currOwnStyle.ElementType == StyleType.Style)
                    {
                        foreach (BaseElement elem in currOwnStyle.Elements)
                        {
                            // These are the own parser's objects, changed in place. IsOverriden
                            // makes appendChangedImages always include them.
                            elem.SavedValue = elem.RawValue;
                            elem.IsOverriden = true;
                        }

                        exists = false;
                        foreach (BaseStyle stl in styles)
                        {
                            // Matched against the merged styles by name case-insensitively and by
                            // type, then merged with saved values taken from the own css.
                            if (stl.Name.ToLower() == _OwnCSSParser.Styles[i].Name.ToLower() && stl.ElementType == _OwnCSSParser.Styles[i].ElementType)
                            {
                                AppendToStyle(currOwnStyle, stl, false);
                                exists = true;
                                break;
                            }
                        }

                        if (!exists)
                        {
                            // The own parser's style object itself goes into the list and the
                            // tables. The scan above also sees own styles added earlier, so a
                            // repeated own name merges instead of reaching Add.
                            styles.Add(currOwnStyle);

                            if (currOwnStyle.ElementType == StyleType.Style)
                            {
                                stylesTable.Add(currOwnStyle.Name, currOwnStyle);
                                foreach (BaseElement elem in currOwnStyle.Elements)
                                    addElementToTable(currOwnStyle.Name, elem);
                            }
                        }
                    }
                }
            }



        }






        private void appendVariables(Dictionary<string, CssVariable> source)
        {
            // Later sources override earlier entries with the same key.
            foreach (string vname in source.Keys)
            {
                if (_variables.ContainsKey(vname)) _variables[vname] = source[vname];
                else _variables.Add(vname, source[vname]);
            }
        }

        public void UpdateBackgroundImage(string ImageId, string fileName)
        {
            bool checkBackgroundProp;
            string AcctualImageId;
            BaseElement elBackgroundIdent;
            foreach (BaseStyle style in this.styles)
            {
                foreach (BaseElement element in style.Elements)
                {
                    if (element.Name == "background-image" || element.Name == "background")
                    {

                        checkBackgroundProp = true;
                        if (element.Name == "background")
                            checkBackgroundProp = element.RawValue.Contains("url(");
                        if (checkBackgroundProp)
                        {
                            // Only the style's "background-image-ident" element is consulted, for
                            // both property names.
                            elBackgroundIdent = style.GetElement("background-image-ident");
                            if (elBackgroundIdent != null)
                            {
                                AcctualImageId = elBackgroundIdent.RawValue;

                                if (ImageId == AcctualImageId)
                                {
                                    BackgroundElement el = new BackgroundElement();
                                    el.RawValue = element.RawValue;
                                    // The URL is rewritten to "images/" plus fileName, and the
                                    // rest of the value is kept through BackgroundElement.
                                    el.ImageUrl = BackgroundElement.urlToString("images/" + fileName);
                                    element.RawValue = el.RawValue;
                                }
                            }
                        }
                    }
                }
            }
        }

        public void MarkAllAsSaved()
        {
            foreach (BaseStyle style in this.styles)
            {
                foreach (BaseElement element in style.Elements)
                {
                    // Clears pending changes, after which RawValue equals SavedValue for every
                    // element.
                    element.SavedValue = element.RawValue;
                }
            }
        }


        /// <summary>
        /// Updates parse object by changed atRules and styles.
        /// </summary>
        /// <param name="changedAtRules"></param>
        /// <param name="changedStyles"></param>
        /// <param name="markUnsavedChanges"></param>
        /// <returns>false if nothing was changed</returns>
        public bool ApplyChanges(List<BaseAtRule> changedAtRules, List<BaseStyle> changedStyles, bool markUnsavedChanges)
        {
            bool changed = false;

            if (changedAtRules != null)
            {
                changed = ApplyAtRuleChanges(changedAtRules);
            }

            bool styleChanged = false;

            // Styles are applied even when the at-rules already changed. The result is true if
            // either part changed.
            if (changedStyles != null) styleChanged = ApplyStyleChanges(changedStyles, markUnsavedChanges);

            return changed ? true : styleChanged;

        }

        /// <summary>
        /// Updates parse object by changed styles.
        /// </summary>
        /// <param name="changedStyles"></param>
        /// <param name="markUnsavedChanges"></param>
        /// <returns>false if nothing was changed</returns>
        private bool ApplyStyleChanges(List<BaseStyle> changedStyles, bool markUnsavedChanges)
        {
            bool result = false;

            BaseStyle currStyle;
            foreach (BaseStyle changedStyle in changedStyles)
            {
                // Styles that do not exist yet are created and registered, and that alone counts
                // as a change. AppendToStyle then copies the elements in.
                currStyle = GetStyle(changedStyle.Name);
                if (currStyle == null)
                {
                    currStyle = new BaseStyle();
                    currStyle.Name = changedStyle.Name;
                    styles.Add(currStyle);
                    if (!stylesTable.ContainsKey(currStyle.Name)) stylesTable.Add(currStyle.Name, currStyle);
                    result = true;
                }

                if (AppendToStyle(changedStyle, currStyle, markUnsavedChanges)) result = true;
            }

            return result;
        }

        /// <summary>
        /// Updates parse object by changed atRules.
        /// </summary>
        /// <param name="changedAtRules"></param>
        /// <returns>false if nothing was changed</returns>
        private bool ApplyAtRuleChanges(List<BaseAtRule> changedAtRules)
        {
            bool result = false;
            foreach (BaseAtRule newRule in changedAtRules)
            {
                bool add = false;
                // A Google Fonts import is merged into the existing one, and it counts as a change
                // only when the merged URL differs. With no existing Google import, it is added.
                if (newRule.Name == "@import" && this.isGoogleFontUrl(newRule.RawData))
                {
                    BaseAtRule existingRule = getGoogleFontsImportRule();
                    if (existingRule != null)
                    {

                        GoogleImportRule existingImport = new GoogleImportRule(existingRule);
                        GoogleImportRule newImport = new GoogleImportRule(newRule);
                        string oldImport = existingImport.Url;
                        existingImport.Merge(newImport);
                        if (oldImport != existingImport.Url)
                        {
                            existingRule.RawData = existingImport.RawData;
                            result = true;
                        }
                    }
                    else
                    {
                        add = true;
                    }
                }
                else
                {
                    // Any other rule is added only when no rule with identical name, prelude and
                    // block exists.
                    BaseAtRule oldRule = this.GetAtRule(newRule);
                    if (oldRule == null)
                    {
                        add = true;
                    }
                }
                if (add)
                {
                    BaseAtRule currAtRule = new BaseAtRule(newRule);
                    atRules.Add(currAtRule);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets List of styles
        /// </summary>
        public List<BaseStyle> Styles
        {
            get
            {
                // The live merged list. Callers that change it bypass the lookup tables.
                return this.styles;
            }
        }

        /// <summary>
        /// Gets list of styles by their Names.
        /// Only existing styles are added to result list.
        /// </summary>
        /// <param name="styleNames">list of style names</param>
        /// <returns>list of styles</returns>
        public List<BaseStyle> GetStyles(List<string> styleNames)
        {
            // Order follows the input names, and names with no matching style are skipped.
            List<BaseStyle> result = new List<BaseStyle>();
            foreach (string styleName in styleNames)
            {
                BaseStyle style = GetStyle(styleName);
                if (style != null) result.Add(style);
            }
            return result;
        }

        public void SetElement(string styleName, BaseElement element)
        {
            // Only the lookup table is updated. The element is not added to any style's list.
            addElementToTable(styleName, element);
        }

        /// <summary>
        /// Recomputes RawValue from SourceValue for every element that has a source, using the
        /// dictionary passed in rather than the merged variables. Returns true if any value
        /// changed.
        /// </summary>
        public bool UpdateValuesByVariables(Dictionary<string, CssVariable> variables)
        {
            bool result = false;
            string newValue;
            foreach (BaseStyle style in styles)
            {
                foreach (BaseElement element in style.Elements)
                {
                    if (!string.IsNullOrEmpty(element.SourceValue))
                    {
                        newValue = BaseElement.ReplaceVariables(element.SourceValue, variables);
                        if (element.RawValue != newValue)
                        {
                            element.RawValue = newValue;
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        public string FileName { get; set; }
    }

}
