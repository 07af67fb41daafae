/*
 * Models one parsed HTML element: it reads its attributes out of the raw source text, keeps its
 * child nodes, and writes itself back out as HTML or strict XHTML. The parser calls
 * parseAttributes with the tag's TagPosition, and assignTagDef then looks up the tag's definition
 * in the owner document. Serialization and cloning read ownerDocument and tagDef directly, so both
 * must be set before getOuterHtml or Clone runs. Clone builds a copy inside a target document and
 * rewrites only that copy using the target's XhtmlOptions. The query methods (SelectNodes,
 * SelectTags, getNodeValue) walk the same child list, and the attribute list is shared mutable
 * state that is changed by setAttribute, addToInlineStyle and the meta rewrite in getOuterHtml.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Modules.HtmlParser.Parser;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    /// <summary>
    /// Element node with its attributes, children and owning document. Serializes back to HTML or
    /// strict XHTML.
    /// </summary>
    public class HtmlTag : HtmlTagNode
    {
        /// <summary>
        /// Null after the parameterless constructor until Clone assigns a cloned list; the
        /// two-argument constructor creates it empty.
        /// </summary>
        private HtmlNodeList _childNodes;
        private string _name;
        private HtmlTagTypeEnum _type;
        /// <summary>
        /// Only stored and copied here; this class never computes it, so whoever inserts the tag
        /// must keep it correct.
        /// </summary>
        private int _indexInParent;
        private HtmlDocument _ownerDoc;
        /// <summary>
        /// Records how the tag was closed in the source. getOuterHtml uses it to decide whether to
        /// write a closing tag, a self-closing " /&gt;" or nothing at all (UNOPENED).
        /// </summary>
        private ClosingEnum _closing;
        /// <summary>
        /// Filled by assignTagDef or copied in Clone. IsTag, Clone, isUnpair and getOuterHtml read
        /// its name, type and flags.
        /// </summary>
        public TagDef tagDef;
        internal ClosingEnum closing { get { return _closing; } set { _closing = value; } }
        /// <summary>
        /// Keys are normally attribute names, but parseAttributes also stores some entries under a
        /// running index string such as "2", for nameless quoted values or a name that is pending
        /// when '/' or '&gt;' is reached.
        /// </summary>
        private AttributeList _attributes = new AttributeList();
        /// <summary>
        /// Used by getNew when cloning; name, children and node type are left unset until Clone
        /// copies them in.
        /// </summary>
        public HtmlTag() { }
        public HtmlTag(string name, HtmlTagTypeEnum type)
        {
            _name = name;
            _type = type;
            _childNodes = new HtmlNodeList();
            // Marks the node as a tag so that code working on the base node type can tell it from
            // text nodes.
            _nodeType = HtmlNodeTypeEnum.TAG;
        }

        public string name { get { return _name; } set { _name = value; } }
        public AttributeList attributes { 
            get { return _attributes; } 
            set { 
                // A null assignment is replaced with an empty list, so code that goes through the
                // setter never sees null attributes.
                if (value == null) _attributes = new AttributeList(); 
                else _attributes = value; 
            } 
        }
        public HtmlNodeList ChildNodes { get { return _childNodes; } }
        public HtmlDocument ownerDocument {get { return _ownerDoc; } set {_ownerDoc = value;}}
        public string innerText { get { return getInnerText(); } }
        public string innerHtml { get { return getInnerHtml(); } }
        public int indexInParent { get { return _indexInParent; } set { _indexInParent = value; } }
        /// <summary>
        /// Joins only direct text children; text inside nested tags is not included.
        /// </summary>
        protected override string getInnerText() {
            // Example: for <p>a<b>b</b>c</p> the result is "ac", because the "b" inside the nested
            // tag is skipped.
            string s = string.Empty;
            foreach (HtmlNode node in ChildNodes)
            {
                if (node is HtmlText)
                {
                    s += (node as HtmlText).value;
                }
            }
            return s;
        }
        /// <summary>
        /// Recursive text that puts a line break before each child tag's text.
        /// </summary>
        public string GetFormatedText()
        {
            // Example: <p>a<b>b</b>c</p> gives "a\r\nbc". The break comes before the nested tag's
            // text, and nothing is added after it.
            string s = string.Empty;
            foreach (HtmlNode node in ChildNodes)
            {
                if (node is HtmlText)
                {
                    s += (node as HtmlText).value;
                }
                else if (node is HtmlTag)
                {
                    s += "\r\n";
                    s += (node as HtmlTag).GetFormatedText();
                }
            }
            return s;
        }

        /// <summary>
        /// Treats a null list the same as an empty one, so tags built by the parameterless
        /// constructor count as childless here.
        /// </summary>
        private bool hasChildren() {
            if (ChildNodes == null || ChildNodes.Count == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Factory hook that lets the base Clone create a node of the right type, which Clone below
        /// then casts to HtmlTag.
        /// </summary>
        protected override HtmlNode getNew()
        {
            return new HtmlTag();
        }

        /// <summary>
        /// Checks src, href and action in that order. The break at the end of the loop body means
        /// only the first of these that has a non-empty value is looked at; any later ones are left
        /// as they are. The prefix is matched ignoring case, using the current culture.
        /// </summary>
        private void RemoveBaseDomainFromLink(HtmlTag tag, XhtmlOptions options)
        {
            string[] tagAttributesWithUrl = new string[] {"src","href","action"};
            foreach (string attrName in tagAttributesWithUrl)
            {
                string url = tag.getAttribute(attrName);
                if (string.IsNullOrEmpty(url)) continue;
                // Example: with BaseDomain "X" and href "X/page", the first Length characters are
                // cut off and href becomes "/page". Host is tried only when the base domain does
                // not match and HostDifferBaseDomain is set.
                if (url.StartsWith(options.BaseDomain, StringComparison.CurrentCultureIgnoreCase))
                {
                    tag.setAttribute(attrName, url.Remove(0,options.BaseDomain.Length)); 
                }
                else if (options.HostDifferBaseDomain) {
                    if (url.StartsWith(options.Host, StringComparison.CurrentCultureIgnoreCase))
                    {
                        tag.setAttribute(attrName, url.Remove(0,options.Host.Length));
                    }
                }
                // Reached once a non-empty URL attribute has been handled, even when no prefix
                // matched.
                break;
            }
        }

        /// <summary>
        /// Copies this tag into targetDoc and applies the XHTML cleanup options to the copy only;
        /// the source tree is left unchanged. Children are cloned last, so they see the already
        /// rewritten parent.
        /// </summary>
        internal override HtmlNode Clone(bool asXhtmlStrict, HtmlDocument targetDoc, HtmlNode parentNode)
        {
            // The base class builds the copy through getNew, so the cast to HtmlTag below works.
            HtmlNode node = base.Clone(asXhtmlStrict, targetDoc, parentNode);
            HtmlTag newTag = node as HtmlTag;
            newTag.tagDef = this.tagDef;
            newTag._name = this._name;
            newTag._closing = this._closing;
            newTag._indexInParent = this._indexInParent;
            newTag._nodeType = this._nodeType;
            // Points the copy at the target document, so its later serialization uses the target's
            // XhtmlStrict flag, encoding and options instead of the source document's.
            newTag._ownerDoc = targetDoc;
            newTag.parent = parentNode;
            // Clones the attribute list so the rewrites below change only the copy. If the source
            // has no attributes, the copy keeps the fresh empty list it was built with.
            if (attributes != null) newTag._attributes = attributes.Clone(asXhtmlStrict);
            if (asXhtmlStrict)
            {

                // Doctype names keep their case; all other names are lowercased for XHTML.
                if (!newTag.tagDef.isDoctype) newTag._name = newTag._name.ToLower();
                // The options always come from the target document, so one source tree can be
                // cloned under different cleanup settings.
                XhtmlOptions opt = targetDoc.XhtmlOptions;
                if (opt.ReplaceOldFormattingTags)
                {
                    XhtmlTag.ReplaceOldFormattingTags(newTag);
                    XhtmlTag.ReplaceSpanFormatting(newTag);
                }
                // These img rules, like the others below, match on tagDef.name rather than the
                // tag's own name, so a tag without a definition would fail here.
                if (opt.RemoveImgBorder && newTag.tagDef.name == "img")
                    XhtmlTag.RemoveBorder(newTag,opt.UseInlineStyles);
                if (opt.RemoveImgName && newTag.tagDef.name == "img") 
                    XhtmlTag.RemoveAttribute(newTag, "name");
                // IsTag lowercases tagDef.name before comparing, so "P" and "DIV" definitions also
                // qualify.
                bool removePAlign = opt.RemovePAlign && 
                    newTag.IsTag(new string[] { "p", "div" });
                if (removePAlign)
                {
                    XhtmlTag.RemoveAlign(newTag,opt.UseInlineStyles);
                }
                // Without inline styles, table and img width and height are moved out of the style
                // before the style attribute is dropped, so those sizes survive.
                if (!opt.UseInlineStyles)
                {
                    if (newTag.tagDef.name == "table" || newTag.tagDef.name == "img")
                    {
                        XhtmlTag.SetWidthHeightAttributesByStyle(newTag);
                    }
                    XhtmlTag.RemoveAttribute(newTag, "style");
                }
                if (opt.AddAltToImg && newTag.tagDef.name == "img")
                {
                    // An empty alt is written, giving img the alt attribute that strict XHTML
                    // requires.
                    if (string.IsNullOrEmpty(newTag.getAttribute("alt")))
                        newTag.setAttribute("alt","");
                }
                // Runs after every other rewrite, so attributes that earlier steps added or kept
                // still go through this filter.
                if (opt.RemoveInvalidAttributes)
                {
                    XhtmlTag.RemoveInvalidAttributes(newTag,opt.UseInlineStyles);
                }
            }
            
            // Runs in both HTML and strict mode, whenever the base domain is set.
            if (targetDoc.XhtmlOptions.RemoveBaseDomain && !string.IsNullOrEmpty(targetDoc.XhtmlOptions.BaseDomain))
            {
                RemoveBaseDomainFromLink(newTag,targetDoc.XhtmlOptions);
            }
            if (this.ChildNodes != null)
                newTag._childNodes = this.ChildNodes.Clone(asXhtmlStrict,targetDoc, newTag);
            return newTag;
        }

        private bool IsTag(string[] tagList)
        {
            // Compares against the definition's name, not the raw tag name, so the list entries
            // must be lowercase.
            int idx = Functions.IndexInArray(tagList, tagDef.name.ToLower());
            return idx >= 0;
        }

        /// <summary>
        /// Lookup is case-sensitive, so "HREF" and "href" can become two separate entries.
        /// </summary>
        public void setAttribute(string name, string value)
        {
            // A safeguard, since the attributes setter never stores null.
            if (attributes == null) attributes = new AttributeList();
            if (!attributes.ContainsKey(name))
            {
                attributes.Add(name, new Attribute(name, value));
            }
            else
            {
                // Updates the existing Attribute object in place, so any other reference to that
                // object sees the new value as well.
                Attribute attr = attributes[name];
                attr.value = value;
            }
        }

        protected override string getOuterHtml()
        {
            // Default serialization leaves never-closed tags open unless the document is in strict
            // mode.
            return getOuterHtml(false);
        }

        /// <summary>
        /// The only tags ExistOnlySimpleTags accepts as descendants; names are compared in
        /// lowercase.
        /// </summary>
        private static string[] simpletags = new string[] {"p", "br"};

        private string encodeAttribute(string value)
        {
            return encodeEntities(value, true);
        }

        /// <summary>
        /// Example: "text/html; charset=iso-8859-1" with UTF-8 splits into "text/html" and
        /// "charset=iso-8859-1" and comes back as "text/html; charset=utf-8". Parts are rejoined
        /// with "; ", so the original spacing is normalized. Any part without exactly one '=' is
        /// copied unchanged.
        /// </summary>
        private string ReplaceEncodingInContentType(string contentType, Encoding encoding)
        {
            string ct = contentType;
            string[] parts = ct.Split(new char[] {';',' '}, StringSplitOptions.RemoveEmptyEntries);
            string s = string.Empty;
            foreach (string part in parts)
            {
                if (!string.IsNullOrEmpty(s)) s += "; ";
                string[] subpart = part.Split(new char[] { '=' });
                if (subpart != null && subpart.Length == 2)
                {
                    string newPart = part;
                    // Only the charset key is matched, ignoring case. The key keeps its original
                    // spelling and the value is replaced by the encoding's WebName.
                    if (subpart[0].ToLower() == "charset")
                    {
                        newPart = subpart[0] + "=" + encoding.WebName;
                    }
                    s += newPart;
                }
                else
                {
                    s += part;
                }

            }
            return s;
        }
        /// <summary>
        /// Serializes the tag. closeUnclosed forces a closing tag on tags that were never closed in
        /// the source. In strict mode, closing tags are also always written and empty elements
        /// self-close.
        /// </summary>
        public string getOuterHtml(bool closeUnclosed)
        {
            // A closing tag found in the source without a matching opening tag is dropped entirely
            // when strict output asks for that.
            if (this.closing == ClosingEnum.UNOPENED && ownerDocument.XhtmlStrict 
                && ownerDocument.XhtmlOptions.OmitUnopenedClosingTags)
                return string.Empty;
            string output = "<";
            string strTagName;
            // The tag name is lowercased in strict mode, while a doctype keeps the case it was
            // written in.
            if (ownerDocument.XhtmlStrict && !tagDef.isDoctype)
                strTagName = name.ToLower();
            else
                strTagName = name;
            output += strTagName;
            string content;
            // A meta content-type is rewritten to the document's encoding as a side effect of
            // serialization, so the tag's own attribute changes too.
            if (name.ToLower() == "meta")
            {
                //do something for meta
                string http_equiv = getAttribute("http-equiv");
                // getAttribute returns an empty string for a missing attribute, so ToLower is safe
                // on a meta tag that has no http-equiv.
                if (http_equiv.ToLower() == "content-type")
                {
                    //change charset to utf
                    content = getAttribute("content");
                    // A content-type meta with an empty content value gets a full UTF-8 content
                    // type, whatever the document's encoding is.
                    if (string.IsNullOrEmpty(content)) 
                        content = "text/html; charset=utf-8";
                    else {
                        content = ReplaceEncodingInContentType(content, ownerDocument.encoding);
                    }
                    // Writes the rewritten value back into the tag's own attribute list before the
                    // attributes are written out, so both the output and the tag hold the new
                    // charset.
                    setAttribute("content", content);
                }
            }
            if (attributes != null && attributes.Count > 0)
            {
                // Attributes are written in the order the list's Values yield them.
                foreach (Attribute attr in attributes.Values)
                {
                    output += " ";
                    string strAttrName;
                    if (ownerDocument.XhtmlStrict && !tagDef.isDoctype)
                        strAttrName = attr.name.ToLower();
                    else
                        strAttrName = attr.name;
                    // The bare attribute form is allowed in HTML, or where the tag definition
                    // permits it. Otherwise XHTML needs the form selected="selected".
                    if (attr.empty && (tagDef.emptyAttributesAllowed || !ownerDocument.XhtmlStrict))
                    {
                        output += strAttrName;
                    }
                    else
                    {
                        // Attributes stored without a name, i.e. index-keyed quoted strings, are
                        // written as a quoted value only.
                        if (!string.IsNullOrEmpty(attr.name)) output += strAttrName + "=";    
                        // In strict mode a valueless attribute repeats its name as the value, e.g.
                        // selected becomes selected="selected".
                        if (attr.empty) output += "\"" + strAttrName + "\"";
                        else output += "\"" + encodeAttribute(attr.value) + "\"";
                    }
                }
            }
            // Void tags from the definition get no content and no closing tag, only ">" or " />".
            if (!isUnpair())
            {
                if (hasChildren())
                {
                    output += ">";
                    output += getInnerHtml();
                    // A closing tag is written when the source closed the tag normally, when the
                    // caller forces it, or whenever strict XHTML output is on.
                    if (closing == ClosingEnum.NORMAL_CLOSED || closeUnclosed
                        || ownerDocument.XhtmlStrict)
                    {
                        // The last child decides where a closing tag goes when the source never
                        // closed the tag itself.
                        HtmlNode lastNode = ChildNodes[ChildNodes.Count - 1];
                        // Decides whether the element ends in inline content: non-comment,
                        // non-whitespace text, or an inline last child tag.
                        bool inlineBeforeClose = (lastNode is HtmlText) &&
                            !(lastNode is HtmlRemark) && !(lastNode is HtmlWhitespace);
                        if (lastNode is HtmlTag)
                        {
                            HtmlTag lastTag = lastNode as HtmlTag;
                            inlineBeforeClose = lastTag.tagDef.type == HtmlTagTypeEnum.INLINE;
                        }
                        // Example: an unclosed <p> whose output is "<p>text\r\n" becomes
                        // "<p>text</p>\r\n". The close is inserted just after the last
                        // non-whitespace character, so trailing whitespace stays outside the
                        // element. The scan always stops, at the latest at the opening '<'.
                        if (closing == ClosingEnum.NORMAL_CLOSED ||  !inlineBeforeClose)
                            output += "</" + strTagName + ">";
                        else
                        {
                            for (int i = output.Length - 1; i >= 0; i--)
                            {
                                if (!Functions.isWhiteSpace(output[i]))
                                {
                                    output = output.Insert(i + 1, "</" + strTagName + ">");
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // AUTO_CLOSED_SINGLE self-closes only in strict mode; in plain HTML it is left
                    // open as it was found unless closeUnclosed is set.
                    if (closing == ClosingEnum.SINGLE || 
                        (ownerDocument.XhtmlStrict && closing==ClosingEnum.AUTO_CLOSED_SINGLE)) output += " />";
                    else output += ">";
                    // Example: an empty NORMAL_CLOSED div always gives "<div></div>", while one
                    // closed some other way gives "<div></div>" only when closing is forced or
                    // strict output is on. A self-closed form never gets a second closing tag.
                    if (closing == ClosingEnum.NORMAL_CLOSED
                        || ((closeUnclosed || ownerDocument.XhtmlStrict)
                            && !(closing == ClosingEnum.SINGLE
                                || (ownerDocument.XhtmlStrict && closing == ClosingEnum.AUTO_CLOSED_SINGLE))))
                    {
                        output += "</" + strTagName + ">";
                    }
                }
            }
            else
            {
                // Void tags become "<br />" in strict mode and stay "<br>" in HTML mode.
                if (ownerDocument.XhtmlStrict) output += " /";
                output += ">";
            }
            return output;
        }

        /// <summary>
        /// Concatenates each child's outerHtml, so serialization recurses through the whole subtree
        /// and each child applies its own closing rules.
        /// </summary>
        private string getInnerHtml()
        {
            string output = string.Empty;
            foreach (HtmlNode node in ChildNodes)
            {
                output += node.outerHtml;
            }
            return output;
        }


        /// <summary>
        /// Hand-written state machine over the source text from just after the tag name up to
        /// position.endPos. Parsing only starts if a whitespace character follows the name.
        /// inAttrNameEquals means a name is being read, inAttrValueEquals means the '=' has been
        /// seen, and inAttrValue means a value is being read. Quoted values end at the same quote
        /// char; unquoted values end at whitespace, '/' or '&gt;'.
        /// </summary>
        internal void parseAttributes(string source, TagPosition position)
        {
            // The list is rebuilt on every call, so attributes from any earlier parse or
            // setAttribute call are thrown away.
            _attributes = new AttributeList();
            if (string.IsNullOrEmpty(source)) return;
            // Assumes startPos points at '<'. Example: in "<a href" startPos 0 and name "a" give
            // attrStart 2, which is the space; the loop then starts at index 3, the 'h'.
            int attrStart = position.startPos + position.tagName.Length + 1;
            // A tag name that reaches the end of the source has no attribute text to read.
            if (attrStart > source.Length - 1) return;
            char ch = source[attrStart];
            // A tag such as "<br/>", where the name is not followed by whitespace, is left with no
            // attributes.
            if (Functions.isWhiteSpace(ch))
            {
                bool inAttrValue = false;
                bool inAttrNameEquals = false;
                bool inAttrValueEquals = false;
                bool wsAfterAttrName = false;
                char attrValueQuote = '\0';
                string attrName = string.Empty;
                string attrValue = string.Empty;
                // Key for entries stored by index. It is raised after each stored attribute so
                // that index keys do not collide.
                int attribIndex = 1;
                // The range is inclusive, so the closing '>' at endPos is read and triggers the
                // final store.
                for (int i = attrStart + 1; i <= position.endPos; i++) {
                    // Example trace for <input type="text" checked>: "type" is stored under its
                    // name when its closing quote is read. "checked" is still pending at '>' and
                    // is stored under key "2".
                    ch = source[i];
                    if (!inAttrValue)
                    {
                        // For tags that allow empty attributes, a quote where a name is expected
                        // starts a nameless quoted value. A pending bare name is stored first.
                        if((ch == '"' || ch=='\'') && tagDef.emptyAttributesAllowed)
                        {
                            if (wsAfterAttrName && attrName != string.Empty)
                            {
                                wsAfterAttrName = false;   
                                _attributes.Add(attrName, new Attribute(attrName));
                                attrName = string.Empty;
                                attribIndex++;
                            }
                            inAttrValue = true;
                            attrName = string.Empty;
                            attrValueQuote = ch;
                            attrValue = string.Empty;
                        }
                        else if (!Functions.isWhiteSpace(ch) && ch != '/'
                            && ch != '>')
                        { 
                            //beginning of attrname or within write attribute like attrXXX= 
                            //or attrauto idx
                            if (inAttrNameEquals)
                            {
                                if (ch != '=')
                                {
                                    // Whitespace after a name followed by another name character
                                    // means the previous name was a valueless attribute.
                                    if (wsAfterAttrName && attrName != string.Empty)
                                    {
                                        wsAfterAttrName = false;
                                        if (!_attributes.ContainsKey(attrName))
                                            _attributes.Add(attrName, new Attribute(attrName));
                                        attrName = string.Empty;
                                        attribIndex++;
                                    }
                                    attrName += ch;
                                }
                                else
                                {
                                    // '=' turns the collected name into one waiting for a value;
                                    // the next non-whitespace character decides whether the value
                                    // is quoted.
                                    wsAfterAttrName = false;
                                    inAttrNameEquals = false;
                                    inAttrValueEquals = true;
                                    attrValue = string.Empty;
                                }
                            }
                            else
                            {
                                if (inAttrValueEquals)
                                {
                                    if (ch == '\'' || ch == '"')
                                    {
                                        attrValueQuote = ch;
                                        inAttrValue = true;
                                    }
                                    else
                                    {
                                        // Unquoted value: the first character is already part of
                                        // the value, and reading continues in the value branch
                                        // below.
                                        attrValueQuote = '\0';
                                        inAttrValue = true;
                                        attrValue = ch + "";
                                    }
                                }
                                else
                                {
                                    // Starting a new name clears any leftover whitespace flag from
                                    // earlier input.
                                    inAttrNameEquals = true;
                                    wsAfterAttrName = false;
                                    attrName = ch + "";
                                }
                            }
                        }
                        else
                        {
                            if (Functions.isWhiteSpace(ch))
                            {
                                if (inAttrNameEquals)
                                {
                                    // Whitespace after a name is only noted here; whether the name
                                    // was valueless is decided by the next character. Clearing
                                    // inAttrValueEquals means no value is expected after the
                                    // space.
                                    wsAfterAttrName = true;
                                    inAttrValueEquals = false;
                                }
                            }
                            else
                            {
                                // On '/' or '>', a pending name or value is stored under the
                                // running index, not under its name.
                                if (attrName != string.Empty && inAttrNameEquals)
                                {
                                    _attributes.Add(attribIndex.ToString(), new Attribute(attrName));
                                    attribIndex++;
                                }
                                else if (attrValue != string.Empty && inAttrValueEquals)
                                {
                                    _attributes.Add(attribIndex.ToString(), new Attribute(attrName, attrValue));
                                }

                                attrValue = string.Empty;
                                attrName = string.Empty;
                                inAttrValueEquals = false;
                                inAttrNameEquals = false;
                                inAttrValue = false;
                            }
                        }
                    }
                    else {
                        // A quoted value ends only at the same quote character, so '>', '/' and
                        // whitespace inside it are kept, e.g. title="a > b".
                        if (attrValueQuote != '\0')
                        {
                            if (ch != attrValueQuote)
                            {
                                attrValue += ch;
                            }
                            else
                            {
                                // A quoted value with no name is keyed by index. A repeated name
                                // keeps the last value.
                                if (attrName == string.Empty)
                                {
                                    _attributes.Add(attribIndex.ToString(), new Attribute(attrName, attrValue));
                                }
                                else
                                {
                                    if (_attributes.ContainsKey(attrName))
                                    {
                                        _attributes[attrName] = new Attribute(attrName, attrValue);
                                    }
                                    else
                                    {
                                        _attributes.Add(attrName, new Attribute(attrName, attrValue));
                                    }
                                }
                                // The index is raised even for named entries, so later index keys
                                // skip numbers.
                                attribIndex++;
                                inAttrValue = false;
                                inAttrValueEquals = false;
                                inAttrNameEquals = false;
                                attrName = string.Empty;
                                attrValue = string.Empty;
                            }
                        }
                        else
                        {
                            // An unquoted value ends at whitespace, '/' or '>'. Example: width=10>
                            // stores "10" under "width" when '>' is read.
                            if (ch == '>' || ch == '/'
                                || Functions.isWhiteSpace(ch))
                            {
                                //Attribute e.g. selected
                                //WhiteSpace remove inAttrValue
                                if (!inAttrValueEquals)
                                {
                                    if (attrName != string.Empty)
                                    {
                                        if (!_attributes.ContainsKey(attrName))
                                            _attributes.Add(attrName, new Attribute(attrName));
                                    }
                                }
                                else
                                {
                                    // Unlike the quoted case, a named unquoted value is assigned
                                    // through the indexer, which also covers a repeated name.
                                    if (attrName == string.Empty)
                                        _attributes.Add(attribIndex.ToString(), 
                                            new Attribute(attrName, attrValue));
                                    else
                                        _attributes[attrName] = new Attribute(attrName, attrValue);
                                }
                                inAttrValue = false;
                                inAttrValueEquals = false;
                                attrName = string.Empty;
                                attrValue = string.Empty;
                                attribIndex++;
                            }
                            else
                            {
                                attrValue += ch;
                            }
                        }
                    }
                }
                //tag terminated by space -> and next byte missing
                if (inAttrNameEquals && attrName != string.Empty)
                {
                    _attributes.Add(attribIndex.ToString(), new Attribute(attrName));
                }
                else if (inAttrValueEquals && (attrValue != string.Empty || attrName != string.Empty))
                {
                    if (attrName == string.Empty)
                        _attributes.Add(attribIndex.ToString(), new Attribute(attrName, attrValue));
                    else
                    {
                        if (_attributes.ContainsKey(attrName))
                        {
                            _attributes[attrName] = new Attribute(attrName, attrValue);
                        }
                        else {
                            _attributes.Add(attrName, new Attribute(attrName, attrValue));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Tag definitions mark void elements such as br; with no definition the tag is treated as
        /// paired.
        /// </summary>
        internal bool isUnpair()
        {
            // A tag without a definition counts as paired, so it can receive a closing tag.
            return tagDef != null && tagDef.isUnpair;
        }
        
        private string getAttrNameValue(string name)
        {
            // The value is inserted as it is, with no entity encoding, which is enough for debug
            // text only.
            string value = getAttribute(name);
            if (!string.IsNullOrEmpty(value))
                return name + "=\"" + value + "\"";
            else return string.Empty;
        }

        /// <summary>
        /// Debug text showing the tag with a few telling attributes: href, src, action or type
        /// first, then id, then alt, class or name. Unopened closing tags are prefixed "ERR".
        /// </summary>
        public override string ToString()
        {
            string attributesInfo = string.Empty;
            string f_attr = string.Empty;
            string s_attr = string.Empty;
            string text_info = getAttrNameValue("id");
            // The match is case-sensitive, so only lowercase names such as "a" or "img" get their
            // extra attributes.
            switch (_name)
            {
                case "a":
                    f_attr = "href";
                    break;
                case "img":
                    f_attr = "src";
                    s_attr = "alt";
                    break;
                case "div":
                case "span":
                case "p":
                    s_attr = "class";
                    break;
                case "form":
                    f_attr = "action";
                    s_attr = "name";
                    break;
                case "input":
                    f_attr = "type";
                    s_attr = "name";
                    break;
            }
            // Example: <a href="x" id="y">go</a> gives "TAG: <a href="x" id="y">go". Attributes
            // that are missing or empty are left out along with their separator.
            if (!string.IsNullOrEmpty(f_attr)
                || !string.IsNullOrEmpty(text_info)
                || !string.IsNullOrEmpty(s_attr))
            {
                if (!string.IsNullOrEmpty(f_attr))
                {
                    if (!string.IsNullOrEmpty(attributesInfo))
                        attributesInfo += " ";
                    attributesInfo += getAttrNameValue(f_attr);
                }
                if (!string.IsNullOrEmpty(text_info))
                {
                    if (!string.IsNullOrEmpty(attributesInfo))
                        attributesInfo += " ";
                    attributesInfo += text_info;
                }
                if (!string.IsNullOrEmpty(s_attr))
                {
                    if (!string.IsNullOrEmpty(attributesInfo))
                        attributesInfo += " ";
                    attributesInfo += getAttrNameValue(s_attr);
                }
                if (!string.IsNullOrEmpty(attributesInfo))
                    attributesInfo = " " + attributesInfo;
            }
            // UNOPENED tags are shown as closing tags so that stray end tags stand out in debug
            // output.
            if (closing != ClosingEnum.UNOPENED)
                return "TAG: <" + name + attributesInfo + ">"+innerText;
            else
                return "ERR TAG: </" + name + attributesInfo + ">" + innerText;
        }

        /// <summary>
        /// Direct children only; a child's name must already be lowercase to match, since only the
        /// query is lowercased.
        /// </summary>
        internal HtmlNodeList SelectNodesByName(string aName)
        {
            HtmlNodeList nodes = new HtmlNodeList();
            // The child's own name is not lowercased, so a child named "DIV" is not found by a
            // query for "div".
            string tname = aName.ToLower();
            foreach (HtmlNode node in ChildNodes)
            {
                if (node is HtmlTag)
                {
                    HtmlTag tag = node as HtmlTag;
                    if (tag.name == tname)
                    {
                        nodes.Add(tag as HtmlNode);
                    }
                }
            }
            return nodes;
        }

        internal void addSubNodesByXPath(XPath xPath, HtmlNodeList list)
        {
            // Each child gets the whole path and decides for itself whether it matches.
            for (int i = 0; i < ChildNodes.Count; i++)
            {
                HtmlNode child = ChildNodes[i];
                child.addNodesByXPath(xPath, list);
            }
            // For a single-step path, this tag's own attributes named by "@" entries in that step
            // are also added to the result.
            if (xPath.Count == 1)
            {
                addAttributesByName(xPath[0], list);
            }
        }
        /// <summary>
        /// When the path has an id step and ids are unique in the document, the search starts at
        /// that tag and uses only the path part below it. Otherwise an absolute path starts at the
        /// document root, and a relative one starts at this tag or its children.
        /// </summary>
        public HtmlNodeList SelectNodes(string xpath)
        {
            HtmlNodeList list = new HtmlNodeList();

            // "." returns this tag alone, with no path parsing.
            if (xpath == ".")
            {
                list.Add(this);
                return list;
            }

            XPath xPath = new XPath(xpath);
            // The id shortcut is used only when the document reports no duplicate ids, because
            // getTagById has to identify a single tag.
            if (!string.IsNullOrEmpty(xPath.lastId) && !ownerDocument.areDuplicatesId)
            {
                HtmlNode node = ownerDocument.getTagById(xPath.lastId);
                // The id tag's nesting depth is passed to getTail, which gives the path part that
                // is matched below that tag.
                int nesting = node.getNesting();
                XPath tail = xPath.getTail(nesting);
                node.addNodesByXPath(tail, list);
            }
            else
            {
                if (!xPath.isRelative)
                {
                    ownerDocument.rootNode.addNodesByXPath(xPath, list);
                }
                else
                {
                    // A path whose first step is the current node matches against this tag itself;
                    // otherwise matching starts at its children.
                    if (xPath[0].IsCurrent())
                        addNodesByXPath(xPath, list, false);
                    else
                    {
                        addSubNodesByXPath(xPath, list);
                    }
                }
           }
                
            return list;
        }

        public string getAttribute(string attribName)
        {
            // The key is matched exactly, case included. Missing and empty attributes both return
            // an empty string, so callers cannot tell them apart.
            if (attributes != null && attributes.ContainsKey(attribName))
                return attributes[attribName].value;
            else
                return string.Empty;
        }
        /// <summary>
        /// Returns the first real text child. Unless skipTags is set, a child tag seen first stops
        /// the search and null is returned.
        /// </summary>
        internal HtmlNode getFirstTextNode(bool skipTags)
        {
            foreach (HtmlNode node in this.ChildNodes)
            {
                // Comments and whitespace-only nodes are text nodes too, so they are skipped
                // explicitly here.
                if (node is HtmlText && !(node is HtmlRemark) && !(node is HtmlWhitespace))
                { 
                    return node;
                }
                else if (node is HtmlTag && !skipTags)
                {
                    break;
                }
            }
            return null;
        }

        internal override string getNodeValue(string nodeName)
        {
            // "." gives the first real text before any child tag, "@name" gives an attribute, and
            // any other name gives the innerText of the first direct child tag with exactly that
            // name.
            if (nodeName == ".")
            {
                if (hasChildren())
                {
                    // Passing false means text that appears after a leading child tag is not
                    // found. Example: <p><b>x</b>y</p> gives an empty string.
                    HtmlNode node = getFirstTextNode(false);
                    if (node != null && node is HtmlText)
                        return (node as HtmlText).value;
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            else if (nodeName.StartsWith("@"))
            {
                string attribName = nodeName.Substring(1);
                return getAttribute(attribName);
            }
            else
            {
                if (this != null)
                {
                    foreach (HtmlNode node in this.ChildNodes)
                    {
                        if (node is HtmlTag)
                        {
                            HtmlTag tag = (node as HtmlTag);
                            if (tag.name == nodeName)
                            {
                                return (tag as HtmlTag).innerText;
                            }
                        }
                    }
                }
                return string.Empty;
            }
        }

        internal void assignTagDef()
        {
            // Without an owner document, or when the lookup finds nothing, the current tagDef is
            // kept.
            if (ownerDocument != null)
            {
                TagDef tagDef = ownerDocument.getTagDefByName(name);
                if (tagDef != null) this.tagDef = tagDef;
            }
        }


        /// <summary>
        /// Re-parses the current style value, merges one property using the shorthand rules of
        /// StyleAttributeList.setValue, and writes it back. A style that ends up empty is flagged
        /// as a valueless attribute.
        /// </summary>
        internal void addToInlineStyle(string name, string value, bool overwrite)
        {
            Attribute style = null;
            if (attributes.ContainsKey("style"))
                style = attributes["style"];
            else
            {
                // A missing style attribute is added first, so the merge below always has an
                // attribute to write into.
                style = new Attribute("style");
                attributes.Add("style", style);
            }
            StyleRule rule = new StyleRule(style.value);
            rule.setAttribute(name, value, false, overwrite);
            style.value = rule.ToString();
            // An empty style is marked as valueless, so getOuterHtml writes it as a bare name in
            // HTML, or as style="style" in strict mode where the definition forbids empty
            // attributes.
            style.empty = string.IsNullOrEmpty(style.value);
        }

        /// <summary>
        /// True when all descendant tags are attribute-less p or br elements.
        /// </summary>
        public bool ExistOnlySimpleTags()
        {
            // Text children are ignored, and a tag with no child tags returns true. Example:
            // <div>a<br>b</div> is true, while <div><p class="x">a</p></div> is false because the
            // p has an attribute.
            bool result = true;
            foreach (HtmlNode node in this._childNodes)
            {
                if (node is HtmlTag)
                {
                    HtmlTag tag = node as HtmlTag;
                    // Each tag resets result, but the break below stops at the first failure, so
                    // true is returned only when every child tag passes.
                    if (Array.IndexOf(simpletags,tag.name.ToLower()) < 0)
                        result = false;
                    else
                        result = tag.attributes.Count == 0;
                    // Recursion checks the nested levels, so a br inside an allowed p still has to
                    // be attribute-less.
                    if (result) result = tag.ExistOnlySimpleTags();
                    if (!result) break;
                }
            }
            return result;
        }

        internal void addAttributesByName(XPathItem xPathItem, HtmlNodeList list)
        {
            foreach (XPathNode child in xPathItem)
            {
                if (child.name.StartsWith("@"))
                {
                    // Both the step name and the stored names are lowercased, so attribute
                    // matching here ignores case, unlike getAttribute.
                    string aName = child.name.Substring(1).ToLower();
                    foreach (Attribute attrib in attributes.Values)
                    {
                        if (attrib.name.ToLower() == aName)
                        {
                            // Each attribute is added only if it also meets the step's conditions,
                            // which are checked per attribute.
                            if (child.conditions.match(attrib))
                            {
                                list.Add(attrib);
                            }
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Pre-order search including this tag itself; names are compared ignoring case.
        /// </summary>
        internal HtmlNodeList SelectTags(string tagName)
        {
            HtmlNodeList nodeList = new HtmlNodeList();
            // This tag is added before its descendants, so results come out in document order.
            if (name.ToLower() == tagName.ToLower())
                nodeList.Add(this);
            foreach (HtmlNode node in _childNodes)
            {
                if (node is HtmlTag)
                {
                    HtmlTag tag = node as HtmlTag;
                    HtmlNodeList lst = tag.SelectTags(tagName);
                    nodeList.AddRange(lst);
                }
            }
            return nodeList;
        }
        /// <summary>
        /// For a shorthand name with no exact entry, the "-left" longhand is returned as a
        /// representative, e.g. "margin" gives the value of margin-left.
        /// </summary>
        public static string getStyleAttribute(string styleLine, string attrName)
        {
            if (string.IsNullOrEmpty(styleLine)) return string.Empty;
            StyleRule rule = new StyleRule(styleLine);
            if (rule.Attributes.Count == 0) return string.Empty;

            // Names that contain '-' never fall back, so "border-top" with no entry of its own
            // returns an empty string.
            StyleAttribute attr = rule.Attributes.find(attrName);
            if (attr == null && !attrName.Contains("-"))
            {
                attr = rule.Attributes.find(attrName + "-left");
            }
            // Returns the stored value text of the property that was found.
            if (attr != null)
                return attr.values;
            return string.Empty;
        }

    }

}
