/*
 * Turns HTML text into an HtmlDocument in two passes. First, createTagPositionList scans _source
 * for tag, remark and CDATA spans and records their offsets in order. Then createHtmlNodeTree and
 * createNodes call each other recursively to turn those positions into a node tree, and any text
 * between positions becomes a text or whitespace node. The passes share state in fields (_source,
 * _tagPositionList, the _openedTags stack and _doc), which parse sets in a fixed order before
 * building. The constructor loads tag definitions from an embedded XML resource and fills the
 * entity table. Byte input has its charset detected first, and HtmlToXhtml parses with whitespace
 * kept and then serializes the result.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;

namespace Quaretix.InShop.Modules.HtmlParser.Parser
{
    public class HtmlParser
    {
        private String _source;
        /// <summary>
        /// Holds the encoding of the current input; parse(String) resets it to Unicode, and
        /// decodeTextByEncoding returns text unchanged while it is Unicode.
        /// </summary>
        private System.Text.Encoding _encoding = System.Text.Encoding.Unicode;
        /// <summary>
        /// When false, text is cleaned by Functions.clearWhiteSpace and whitespace-only text is
        /// dropped; when true, text keeps its source form and whitespace-only runs become
        /// HtmlWhitespace nodes.
        /// </summary>
        private bool _preserveWhiteSpace = false;
        public bool PreserveWhiteSpace
        {
            get { return _preserveWhiteSpace; }
            set { _preserveWhiteSpace = value; }
        }
        /// <summary>
        /// Offsets of every tag, remark and CDATA span that createTagPositionList found, in source
        /// order; the tree builders address positions by index into this list.
        /// </summary>
        private TagPositionList _tagPositionList;
        /// <summary>
        /// Stack of the tags whose children are being built, innermost last; createHtmlNodeTree
        /// pushes and pops it around each child pass and passes it to findClosingTagIndex.
        /// </summary>
        private HtmlNodeList _openedTags;
        /// <summary>
        /// Tag definitions looked up by lowercased name, filled once by loadTagDefs and handed to
        /// every parsed document.
        /// </summary>
        private Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDefsTable _tagDefs;
        private Hashtable _boxingTags;
        private Hashtable _paragraphTags;
        private Hashtable _inlineTags;
        /// <summary>
        /// Maps entity names to characters for decodeEntity.
        /// </summary>
        private Hashtable _entities;
        /// <summary>
        /// The document being built; each tag with an id attribute registers itself here when it is
        /// created.
        /// </summary>
        private Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument _doc;

        /// <summary>
        /// Definitions and entities load once per instance, but every parse keeps its working state
        /// in fields, so one instance should run only one parse at a time.
        /// </summary>
        public HtmlParser()
        {
            loadTagDefs();
            loadEntities();
        }

        /// <summary>
        /// Order matters: _source must be set before the position scan, and _doc before node
        /// creation so that ids register on this document; top-level nodes are built before the
        /// tree, and both passes clear _openedTags before they start.
        /// </summary>
        public Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument parse(String source, Boolean CheckSimpleDocument)
        {
            _source = source;
            _openedTags = new HtmlNodeList();
            _encoding = System.Text.Encoding.Unicode;
            _tagPositionList = createTagPositionList();
            Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument doc = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument();
            doc.encoding = this._encoding;
            this._doc = doc;
            // Nodes that come before the html tag (or the body tag when there is no html), such as
            // a doctype; null when that tag is at position 0 or there is none.
            doc.TopLevelNodes = createTopLevelNodes();
            doc.rootNode = createHtmlTree();
            doc.TagDefs = this._tagDefs;
            // Runs only on request, after the tree and TagDefs are in place.
            if (CheckSimpleDocument) doc.CheckSimpleHtmlDocument();
            return doc;
        }


        public Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument parse(String source)
        {
            return parse(source, false);
        }

        /// <summary>
        /// Decodes the bytes twice: first as ASCII, only so that getEncoding can read an xml
        /// declaration or a meta charset from the markup, and then again with the encoding it found
        /// (UTF-8 when none is declared).
        /// </summary>
        public Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument parse(Byte[] source)
        {
            Byte[] unicodeBytes = System.Text.Encoding.Convert(System.Text.Encoding.ASCII,
                System.Text.Encoding.Unicode, source);
            this._source = System.Text.Encoding.Unicode.GetString(unicodeBytes);
            this._openedTags = new HtmlNodeList();
            // Cleared so that getEncoding builds the positions again for this ASCII text rather
            // than reusing the list from an earlier parse.
            this._tagPositionList = null;
            this._encoding = getEncoding();
            // The second decode runs on the original bytes, not on the ASCII text.
            unicodeBytes = System.Text.Encoding.Convert(this._encoding,
                System.Text.Encoding.Unicode, source);
            this._source = System.Text.Encoding.Unicode.GetString(unicodeBytes);
            return parse(this._source);
        }

        public String HtmlToXhtml(String source, Boolean CheckSimpleHtmlDocument)
        {
            return HtmlToXhtml(source,null,CheckSimpleHtmlDocument);
        }

        /// <summary>
        /// Sets PreserveWhiteSpace to true, and it stays true on this instance for any later parse
        /// calls.
        /// </summary>
        public String HtmlToXhtml(String source, XhtmlOptions options, Boolean CheckSimpleHtmlDocument)
        {
            this.PreserveWhiteSpace = true;
            Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument doc = this.parse(source, CheckSimpleHtmlDocument);
            // Read before serializing: the value is false when the root is a synthetic body
            // because the source had no html or body tag, and getOuterHtml receives it.
            Boolean wasInSource = doc.rootNode.wasInSource;
            _source = string.Empty;
            // Options passed in win; otherwise options already on the document are kept, and
            // defaults are created only when there are none.
            if (options != null)
                doc.XhtmlOptions = options;
            else
            {
                if (doc.XhtmlOptions == null)
                    doc.XhtmlOptions = new XhtmlOptions();
            }
            // A simple document yields only the formatted text of its body, or an empty string
            // when no body tag is found.
            if (doc.IsSimpleHtml)
            {
                HtmlTag body = doc.GetBodyTag();
                if (body != null)
                {
                    _source = body.GetFormatedText();
                }
            }
            else
            {
                // Serializes a copy made by Clone(true), not doc itself.
                Quaretix.InShop.Modules.HtmlParser.HtmlDoc.HtmlDocument docCopy = doc.Clone(true);
                _source = docCopy.getOuterHtml(wasInSource);
            }

            return _source;
        }

        /// <summary>
        /// Finds each '&lt;' in turn and classifies it as a remark, a CDATA section, a script
        /// opening tag or an ordinary tag, adding a TagPosition for each recognized span.
        /// maxLastPos is the last index consumed; the next search starts after it, and the loop
        /// ends once it reaches the final character. Prefix matching is case-sensitive, so
        /// "&lt;SCRIPT" is handled as an ordinary tag.
        /// </summary>
        internal TagPositionList createTagPositionList()
        {
            TagPositionList list = new TagPositionList();

            Int32 pos = _source.IndexOf('<');
            Int32 last;

            Int32 maxLastPos = -1;

            while (pos != -1)
            {
                TagPosition tag = null;

                // remarks - they are filtered first
                Boolean isRemark = _source.Length > pos + 3 && _source.Substring(pos, 4) == "<!--";
                if (isRemark)
                {
                    // maxLastPos lands on the '>' of "-->"; a remark with no end runs to the last
                    // character, and that stops the scan.
                    last = _source.IndexOf("-->", pos + 4);
                    maxLastPos = last + 2;
                    if (last == -1)
                    {
                        maxLastPos = _source.Length - 1;
                    }
                    tag = createRemarkTag(pos, maxLastPos, pos + 3, maxLastPos - 3);
                }
                else
                {
                    // Filtering CDATA
                    Boolean isCData = _source.Length > pos + 9 && _source.Substring(pos, 9) == "<![CDATA[";
                    if (isCData)
                    {
                        // Example: for "<![CDATA[ab]]>" at 0, "]]>" is found at 11, so maxLastPos
                        // is 13 and the inner span 9..10 is "ab".
                        last = _source.IndexOf("]]>", pos + 9);
                        maxLastPos = last + 2;
                        if (last == -1)
                        {
                            maxLastPos = _source.Length - 1;
                        }
                        tag = createCDataTag(pos, maxLastPos, pos + 9, maxLastPos - 3);
                    }
                    else
                    {

                        // javascript
                        Boolean isJavaScript = _source.Length > pos + 7 && _source.Substring(pos, 7) == "<script";
                        if (isJavaScript)
                        {
                            // Only the opening script tag is recorded. maxLastPos stops just
                            // before "</script>", so nothing in between is searched for tags, and
                            // the next search lands on the closing tag itself.
                            Int32 jsEndPos = _source.IndexOf('>', pos);
                            if (jsEndPos != -1)
                            {
                                last = _source.IndexOf("</script>", jsEndPos + 1);
                                tag = createTag(pos, jsEndPos);
                                maxLastPos = last - 1;
                                if (last == -1)
                                {
                                    maxLastPos = _source.Length - 1;
                                }
                            }
                            else
                            {
                                // With no '>' after "<script", the text falls through to ordinary
                                // tag handling.
                                isJavaScript = false;
                            }
                        }
                        if (!isJavaScript)
                        {
                            Boolean isTag = true;
                            // A '<' as the final character is no tag; maxLastPos = pos then ends
                            // the scan.
                            if (!(_source.Length > pos + 1))
                            {
                                isTag = false;
                                maxLastPos = pos;
                            }
                            else
                            {
                                Char NextChar = _source[pos + 1];
                                // <space> or < followed by special character means end of tag
                                if (Functions.isWhiteSpace(NextChar) || Functions.isInvalidFirstCharInTagName(NextChar))
                                {
                                    // Text such as "a < b" holds no tag, so scanning resumes after
                                    // this '<'.
                                    maxLastPos = pos;
                                }
                                else
                                {
                                    // Whichever of '<' or '>' comes first decides. Another '<'
                                    // first, as in "<a<b>", means this one opens no tag and the
                                    // scan resumes at that '<'; a '>' first closes the tag.
                                    last = this._source.IndexOfAny(new Char[] { '<', '>' }, pos + 1);
                                    if (last >= 0 && this._source[last] == '<')
                                    {
                                        maxLastPos = last - 1;
                                    }
                                    else
                                    {
                                        maxLastPos = last;
                                        if (last != -1)
                                        {
                                            tag = createTag(pos, maxLastPos);
                                        }
                                        else
                                        {
                                            tag = null;
                                            // With no '>' or '<' left, nothing is recorded, and
                                            // maxLastPos = Length ends the loop.
                                            maxLastPos = _source.Length;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (tag != null)
                {
                    list.Add(tag);
                }
                if (maxLastPos >= _source.Length - 1)
                {
                    break;
                }
                pos = _source.IndexOf('<', maxLastPos + 1);
            }
            return list;
        }

        /// <summary>
        /// Sets both opening and closing flags; because it becomes an HtmlRemark and not an
        /// HtmlTag, createHtmlNodeTree never gives it children.
        /// </summary>
        internal TagPosition createRemarkTag(Int32 startPos, Int32 endPos, Int32 internalStart, Int32 internalEnd)
        {
            TagPosition parsedTag = new TagPosition();
            parsedTag.startPos = startPos;
            parsedTag.endPos = endPos;
            parsedTag.innerStart = internalStart;
            parsedTag.innerEnd = internalEnd;
            parsedTag.nodeType = HtmlNodeTypeEnum.REMARK;
            parsedTag.isOpening = true;
            parsedTag.isClosing = true;
            return parsedTag;
        }

        /// <summary>
        /// Same flags as a remark; createHtmlNodeAtPosition turns the span into an HtmlText holding
        /// the section content.
        /// </summary>
        internal TagPosition createCDataTag(Int32 startPos, Int32 endPos, Int32 internalStart, Int32 internalEnd)
        {
            TagPosition parsedTag = new TagPosition();
            parsedTag.startPos = startPos;
            parsedTag.endPos = endPos;
            parsedTag.innerStart = internalStart;
            parsedTag.innerEnd = internalEnd;
            parsedTag.nodeType = HtmlNodeTypeEnum.CDATA;
            parsedTag.isOpening = true;
            parsedTag.isClosing = true;
            return parsedTag;
        }

        /// <summary>
        /// Decides opening or closing from the characters just after '&lt;' and just before '&gt;',
        /// then reads the name up to the first whitespace or '/'. Examples: "&lt;/div&gt;" is
        /// closing-only with name "div"; "&lt;br/&gt;" (endPos 4, '/' at 3) is opening and closing
        /// with name "br"; "&lt;img src=x&gt;" is opening with name "img". The name keeps its
        /// source case, and lookups lowercase it.
        /// </summary>
        internal TagPosition createTag(Int32 startPos, Int32 endPos)
        {
            TagPosition parsedTag = new TagPosition();
            parsedTag.startPos = startPos;
            parsedTag.endPos = endPos;
            parsedTag.nodeType = HtmlNodeTypeEnum.TAG;
            parsedTag.tagName = string.Empty;
            parsedTag.isOpening = true;
            // filtering tagname
            Int32 tagNameStart = parsedTag.startPos + 1;
            // begin of tag
            if (_source[tagNameStart] == '/')
            {
                parsedTag.isOpening = false;
                parsedTag.isClosing = true;
                tagNameStart++;
            }
            else
            {
                // endPos is the index of '>', so endPos - 1 is the character just before it.
                if (_source[endPos - 1] == '/')
                {
                    // e.g. <AAA/>
                    parsedTag.isOpening = true;
                    parsedTag.isClosing = true;
                }
            }
            for (Int32 i = tagNameStart; i < endPos; i++)
            {
                Char nChar = _source[i];
                if (!Functions.isWhiteSpace(nChar) && nChar != '/')
                {
                    parsedTag.tagName = parsedTag.tagName + nChar;
                }
                else
                {
                    break;
                }
            }
            // Unknown names get a fresh UNKNOWN definition, so every tag has a tagDef and a
            // tagType.
            parsedTag.tagDef = getTagDefByName(parsedTag.tagName);
            parsedTag.tagType = parsedTag.tagDef.type;
            return parsedTag;
        }

        /// <summary>
        /// Builds the siblings that come before the html or body tag from positions 0..index-1,
        /// with a null parent and DOCUMENT as the enclosing type for text cleaning.
        /// </summary>
        protected HtmlNodeList createTopLevelNodes()
        {
            HtmlNodeList topLevel = null;
            // find first <html or any first opening tag
            Int32 index = _tagPositionList.findTagByName("html");
            if (index == -1) index = _tagPositionList.findTagByName("body");
            if (index > 0)
            {
                topLevel = new HtmlNodeList();
                _openedTags.Clear();
                // Trailing text of this run stops just before the html or body tag.
                Int32 lastEndPos = _tagPositionList[index].startPos - 1;
                Int32 lastStartPos = _tagPositionList[index].startPos;
                Int32 internalNodeIndex = 0;
                Int32 internalLastEndPos = 0;
                topLevel = createNodes(0, lastEndPos, _tagPositionList, index - 1, lastStartPos,
                                    null, HtmlTagTypeEnum.DOCUMENT, ref internalNodeIndex, ref internalLastEndPos);
            }
            return topLevel;
        }

        /// <summary>
        /// With neither html nor body present, index -1 makes createHtmlNodeTree wrap the whole
        /// source in a synthetic body.
        /// </summary>
        protected HtmlNode createHtmlTree()
        {
            _openedTags.Clear();
            Int32 tempIndex, tempLastEndPos;
            Int32 index = _tagPositionList.findTagByName("html");
            if (index == -1) index = _tagPositionList.findTagByName("body");
            return createHtmlNodeTree(index, _tagPositionList.Count - 1, null,
                            out tempIndex, out tempLastEndPos);

        }

        /// <summary>
        /// Looks for a charset in two places, in this order: an xml declaration at the first
        /// position, then a content-type meta tag under head. The first non-empty name found is
        /// passed to Encoding.GetEncoding, which throws for names it does not know; if neither
        /// place names one, UTF-8 is returned.
        /// </summary>
        protected System.Text.Encoding getEncoding()
        {
            if (_tagPositionList == null) _tagPositionList = createTagPositionList();
            Int32 tempIndex, tempLastEndPos;
            // Only a declaration at the very first position counts; createTag reads "<?xml ..."
            // with the name "?xml".
            if (_tagPositionList.Count > 0 && _tagPositionList[0].tagName == "?xml")
            {
                //xml
                HtmlNode n = createHtmlNodeAtPosition(_tagPositionList[0], null);
                if (n is HtmlTag)
                {
                    HtmlTag t = (HtmlTag)n;
                    String enc = t.getAttribute("encoding");
                    if (!string.IsNullOrEmpty(enc))
                    {
                        return System.Text.Encoding.GetEncoding(enc);
                    }
                }
            }
            // head meta search
            Int32 indexHeadTag = _tagPositionList.findTagByName("head");
            if (indexHeadTag > -1)
            {
                // Builds a separate subtree from the head tag only in order to search its meta
                // tags.
                HtmlNode node = createHtmlNodeTree(indexHeadTag, _tagPositionList.Count - 1, null, out tempIndex, out tempLastEndPos);
                if (node != null)
                {
                    HtmlNodeList list = (node as HtmlTag).SelectNodesByName("meta");
                    foreach (HtmlNode metaNode in list)
                    {
                        HtmlTag t = metaNode as HtmlTag;
                        // Example: content "text/html; charset=ISO-8859-2" is lowercased, the text
                        // after "charset=" is cut at ';', and "iso-8859-2" is returned as the
                        // encoding.
                        if (t.getAttribute("http-equiv").ToLower() == "content-type")
                        {
                            String content = t.getAttribute("content").ToLower();
                            Int32 indexCharset = content.IndexOf("charset=");
                            if (indexCharset != -1)
                            {
                                String enc = content.Substring(indexCharset + 8, content.Length - indexCharset - 8);
                                Int32 indexSemicolon = enc.IndexOf(';');
                                if (indexSemicolon != -1) enc = enc.Substring(0, indexSemicolon);
                                if (!string.IsNullOrEmpty(enc))
                                {
                                    return System.Text.Encoding.GetEncoding(enc);
                                }
                            }
                        }
                    }
                }
            }
            return System.Text.Encoding.UTF8;
        }
        /// <summary>
        /// recursive function to create nodetree 
        /// </summary>
        /// <returns>nHtmlNode of the created nodeTree</returns>
        internal HtmlNode createHtmlNodeTree(Int32 startingIndex, Int32 lastIndex, TagCounters tagCounters,
                                            out Int32 nextIndex, out Int32 lastEndPosition)
        {
            // Builds the node at startingIndex and, for a paired tag, its children up to its
            // closing position. nextIndex returns the first position the caller should handle
            // next, and lastEndPosition the last source index this node covers.
            TagPositionList positions = _tagPositionList;
            TagPosition tempTag = null;
            HtmlNode newNode = null;
            // startingIndex -1 means there is no html or body tag. A body node is made that
            // reaches to the end of positions[lastIndex] (or of the whole source), with
            // wasInSource false and endPos -1, so child text starts at index 0.
            if (startingIndex == -1)
            {
                tempTag = new TagPosition();
                tempTag.innerStart = 0;
                if (lastIndex > -1) tempTag.innerEnd = positions[lastIndex].endPos;
                else tempTag.innerEnd = _source.Length - 1;
                tempTag.endPos = -1;
                tempTag.isClosing = false;
                tempTag.isOpening = true;
                tempTag.nodeType = HtmlNodeTypeEnum.TAG;
                tempTag.startPos = -1;
                tempTag.tagDef = _tagDefs.getBody();
                tempTag.tagName = "body";
                newNode = createHtmlNodeAtPosition(tempTag, tagCounters);
                newNode.wasInSource = false;
            }
            else
            {
                tempTag = positions[startingIndex];
                newNode = createHtmlNodeAtPosition(tempTag, tagCounters);
            }
            lastEndPosition = tempTag.endPos;
            nextIndex = startingIndex + 1;
            Int32 calculatedLastIndex = lastIndex;

            // findClosingTagIndex receives the stack of open ancestors; its result is stored on
            // the tag as its closing kind.
            ClosingTagPosition closingTagIndex = positions.findClosingTagIndex(startingIndex, calculatedLastIndex, this._openedTags);
            Int32 newLastIndex = closingTagIndex.index;
            if (newNode is HtmlTag)
            {
                HtmlTag t = newNode as HtmlTag;
                t.closing = (ClosingEnum)closingTagIndex.result;
            }
            // The closing search points back at this position, so the node is a leaf.
            if (newLastIndex == startingIndex && newLastIndex != -1)
            {
                // leaf
                return newNode;
            }
            else
            {
                // leaf or tag with childs
                Int32 childLastIndex = newLastIndex;
                Int32 startClosingPos;

                if (newLastIndex != -1)
                {
                    // tag
                    TagPosition closingPosition = positions[newLastIndex];
                    // For these results the found position is not used up by this node, so the
                    // node ends just before that position starts.
                    if (closingTagIndex.result == CloseTagResult.AUTO_CLOSED_WITHCHILDREN
                        || closingTagIndex.result == CloseTagResult.UNCLOSED)
                    {
                        lastEndPosition = closingPosition.startPos - 1;
                    }
                    else
                    {
                        lastEndPosition = closingPosition.endPos;
                    }

                    startClosingPos = closingPosition.startPos;
                    // When the found position is not this tag's own end tag (a different name, an
                    // opening tag, or an auto-close), nextIndex leaves it for the caller to
                    // process; otherwise nextIndex moves one past it, so the end tag is consumed.
                    // In both cases, children stop one position earlier.
                    if (newLastIndex != startingIndex
                        && (positions[newLastIndex].tagName.ToLower() != tempTag.tagName.ToLower()
                            || positions[newLastIndex].isOpening
                            || closingTagIndex.result == CloseTagResult.AUTO_CLOSED_WITHCHILDREN
                           )
                        )
                    {
                        // last index is in closing tag
                        childLastIndex = newLastIndex - 1;
                        nextIndex = newLastIndex;
                    }
                    else
                    {
                        childLastIndex = newLastIndex - 1;
                        nextIndex = newLastIndex + 1;
                    }
                }
                else
                {
                    // no closing tag
                    childLastIndex = lastIndex;
                    // No closing position: children run to lastIndex, and the node ends just
                    // before the next position, or at the last source character when no position
                    // follows.
                    nextIndex = lastIndex + 1;
                    if (lastIndex + 1 < positions.Count)
                    {
                        lastEndPosition = positions[lastIndex + 1].startPos - 1;
                        startClosingPos = positions[lastIndex + 1].startPos;
                    }
                    else
                    {
                        if (lastIndex > -1) lastEndPosition = positions[lastIndex].endPos;
                        else lastEndPosition = 0;
                        if (lastEndPosition < _source.Length - 1) lastEndPosition = _source.Length - 1;
                        startClosingPos = lastEndPosition + 1;
                    }
                }

                if (newNode == null)
                {
                    return null;
                }
                else
                {
                    if (newLastIndex == -1)
                    {
                        newLastIndex = calculatedLastIndex;
                    }
                    if (newNode is HtmlTag)
                    {
                        HtmlTag t = newNode as HtmlTag;
                        // Tags for which isUnpair is true return at once, with no children, and
                        // never enter the stack.
                        if (t.isUnpair()) return t; //end now

                        // Pushed so that nested closing searches see this tag as open; the finally
                        // pops it even if building the children throws.
                        _openedTags.Add(t);
                        //childs
                        Int32 internalChildLastIndex = childLastIndex;
                        // Self-closing positions (both flags set) and an empty position list skip
                        // child building.
                        try
                        {
                            // stop parse when its only opening unpair tag
                            if (tempTag.isOpening && !tempTag.isClosing && positions.Count > 0)
                            {
                                Int32 topLevelLastEndPos = -1;
                                // Child text starts right after this tag's '>'; for the synthetic
                                // body, endPos is -1, so it starts at 0.
                                topLevelLastEndPos = tempTag.endPos;
                                HtmlNodeList childNodes = createNodes(startingIndex + 1, lastEndPosition, positions,
                                                    childLastIndex, startClosingPos, t, t.tagDef.type,
                                                    ref internalChildLastIndex, ref topLevelLastEndPos);
                                t.ChildNodes.AddRange(childNodes);
                            }
                        }
                        finally
                        {
                            _openedTags.RemoveAt(_openedTags.Count - 1);

                        }
                    }
                    return newNode;
                }
            }
        }

        /// <summary>
        /// Walks positions startingIndex..maxChildIndex as siblings under mainTag and emits text
        /// for the gaps between them. lastEndPos tracks the last source index consumed and
        /// nextChildIndex the next position to visit; both are ref parameters, so the caller sees
        /// where the run stopped.
        /// </summary>
        internal HtmlNodeList createNodes(
                Int32 startingIndex, Int32 lastEndPosition,
                TagPositionList positions,
                Int32 maxChildIndex, Int32 startClosingPos,
                HtmlTag mainTag, HtmlTagTypeEnum mainTagType,
                ref Int32 nextChildIndex, ref Int32 lastEndPos)
        {
            HtmlNodeList childNodes = new HtmlNodeList();
            // Counters are created per call, so indexInParent numbers the same-named siblings of
            // one parent from 1: three li children get 1, 2 and 3.
            TagCounters tagCounters = new TagCounters();
            HtmlNode n;
            for (Int32 i = startingIndex; i <= maxChildIndex; i++)
            {
                TagPosition p = positions[i];
                n = null;
                Int32 posTagStart = p.startPos;
                // Example: with lastEndPos 10 and the next tag starting at 15, the text covers 11
                // to 14.
                if (posTagStart > lastEndPos + 1)
                {
                    // text between tags
                    n = createHtmlText(lastEndPos + 1, posTagStart - 1, mainTagType);
                    if (n != null)
                    {
                        childNodes.Add(n);
                    }
                }

                // A closing-only position reaching this point has no opener in scope, so it
                // becomes a node of its own, marked UNOPENED.
                if (!p.isOpening)
                {
                    n = createHtmlNodeAtPosition(positions[i], tagCounters);
                    nextChildIndex = i + 1;
                    lastEndPos = positions[i].endPos;
                }
                else
                {
                    // Opening positions recurse, and the recursion may consume many of the
                    // following positions as descendants.
                    n = createHtmlNodeTree(i, maxChildIndex, tagCounters, out nextChildIndex, out lastEndPos);
                }

                if (n != null)
                {
                    childNodes.Add(n);
                    n.parent = mainTag;
                }


                // Together with the loop's i++, continues at nextChildIndex and skips the
                // positions the recursion already used.
                i = nextChildIndex - 1;
            }
            // Text after the last child, ending just before the closing tag at startClosingPos.
            if (lastEndPos < lastEndPosition)
            {
                // last text
                n = createHtmlText(lastEndPos + 1, startClosingPos - 1, mainTagType);
                if (n != null) childNodes.Add(n);
            }

            return childNodes;
        }

        /// <summary>
        /// Searches only the executing assembly and returns the first manifest resource whose name
        /// ends with assemblyName + "." + fileName. Any failure, including no match, is rethrown as
        /// a new Exception whose message is the original one prefixed with assemblyName.
        /// </summary>
        protected static Stream GetEmbeddedFile(String assemblyName, String fileName)
        {
            try
            {
                Assembly thisExe;
                thisExe = System.Reflection.Assembly.GetExecutingAssembly();

                string[] names = thisExe.GetManifestResourceNames();
                string _assemblyPath = thisExe.GetName().Name;
                Stream file = null;

                foreach (string name in names)
                {
                    if (name.EndsWith(assemblyName + "." + fileName))
                    {
                        file = thisExe.GetManifestResourceStream(name);
                        if (file != null)
                        {
                            break;
                        }
                    }
                }
                if (file == null)
                    throw new Exception("Could not locate embedded resource '" + fileName + "' in assembly '" + thisExe.GetName().Name + "'");


                return file;
            }
            catch (Exception e)
            {
                throw new Exception(assemblyName + ": " + e.Message);
            }
        }

        /// <summary>
        /// The section of the embedded HtmlTags.xml that holds a tag sets its type: paragraph,
        /// boxing, document, inline and other map to PARAGRAPH, BOX, DOCUMENT, INLINE and UNKNOWN.
        /// The type is assigned after def.load, so it replaces whatever load set.
        /// </summary>
        private void loadTagDefs()
        {
            _tagDefs = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDefsTable();
            XmlDocument doc = new XmlDocument();
            Stream stream = GetEmbeddedFile("HtmlParser", "HtmlTags.xml");
            doc.Load(stream);
            Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef def;

            XmlNodeList nodeList = doc.SelectNodes("TAGS/paragraph/tag");

            foreach (Object o in nodeList)
            {
                XmlNode node = (XmlNode)o;
                def = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef();
                def.load(node);
                def.type = HtmlTagTypeEnum.PARAGRAPH;
                _tagDefs.Add(def);
            }

            XmlNodeList boxing = doc.SelectNodes("TAGS/boxing/tag");
            foreach (Object o in boxing)
            {
                XmlNode node = (XmlNode)o;
                def = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef();
                def.load(node);
                def.type = HtmlTagTypeEnum.BOX;
                _tagDefs.Add(def);
            }

            XmlNodeList document = doc.SelectNodes("TAGS/document/tag");
            foreach (Object o in document)
            {
                XmlNode node = (XmlNode)o;
                def = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef();
                def.load(node);
                def.type = HtmlTagTypeEnum.DOCUMENT;
                _tagDefs.Add(def);
            }


            XmlNodeList inline = doc.SelectNodes("TAGS/inline/tag");
            foreach (Object o in inline)
            {
                XmlNode node = (XmlNode)o;
                def = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef();
                def.load(node);
                def.type = HtmlTagTypeEnum.INLINE;
                _tagDefs.Add(def);
            }

            XmlNodeList other = doc.SelectNodes("TAGS/other/tag");
            foreach (Object o in other)
            {
                XmlNode node = (XmlNode)o;
                def = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef();
                def.load(node);
                def.type = HtmlTagTypeEnum.UNKNOWN;
                _tagDefs.Add(def);
            }
            // Runs only after every section has been added.
            _tagDefs.resolveGrouping();
        }

        private void loadEntities()
        {
            // Only these names are decoded. Lookups are lowercased, so "Aacute" can never match,
            // and "&Aacute;" decodes to the lowercase letter.
            _entities = new Hashtable();
            _entities.Add("amp", '&');
            _entities.Add("gt", '>');
            _entities.Add("lt", '<');
            _entities.Add("quot", '"');
            _entities.Add("nbsp", (char)0x00A0);
            _entities.Add("ndash", (char)0x2013);
            _entities.Add("mdash", (char)0x2014);
            _entities.Add("aacute", (char)0x00e1);
            _entities.Add("Aacute", (char)0x00c1);

        }
        /// <summary>
        /// inTag is the type of the enclosing tag, which Functions.clearWhiteSpace uses to decide
        /// how to clean the text.
        /// </summary>
        protected HtmlNode createHtmlText(Int32 startPos, Int32 endPos, HtmlTagTypeEnum inTag)
        {
            TagPosition position = new TagPosition();
            position.nodeType = HtmlNodeTypeEnum.TEXT;
            position.startPos = startPos;
            position.endPos = endPos;
            position.innerStart = startPos;
            position.innerEnd = endPos;
            return createHtmlNodeAtPosition(position, inTag, null);
        }

        /// <summary>
        /// Overload for tags, remarks and CDATA, which need no enclosing type.
        /// </summary>
        internal HtmlNode createHtmlNodeAtPosition(TagPosition position, TagCounters counters)
        {
            return createHtmlNodeAtPosition(position, null, counters);
        }

        /// <summary>
        /// CDATA spans produce a text node that holds the section's content.
        /// </summary>
        internal HtmlNode createHtmlNodeAtPosition(TagPosition position, HtmlTagTypeEnum? inTag, TagCounters counters)
        {
            HtmlNode thisNode = null;
            switch (position.nodeType)
            {
                case HtmlNodeTypeEnum.TAG:
                    HtmlTag tag = new HtmlTag(position.tagName, position.tagType);
                    tag.tagDef = position.tagDef;
                    tag.ownerDocument = _doc;

                    // A closing-only tag gets no attributes, counter value or id registration.
                    if (!position.isOpening)
                        tag.closing = ClosingEnum.UNOPENED;
                    else
                    {
                        // increment index
                        if (counters != null) counters.IncTag(position.tagName);

                        // The counter was incremented before this point, so indexInParent reads a
                        // count that includes this tag.
                        tag.parseAttributes(_source, position);
                        decodeEntitiesInAttributes(tag.attributes);
                        if (counters != null) tag.indexInParent = counters[position.tagName.ToLower()];
                        String id = tag.getAttribute("id");
                        if (!string.IsNullOrEmpty(id))
                        {
                            // add to ID table
                            if (_doc != null) _doc.AddId(id, tag);
                        }
                    }
                    thisNode = tag;
                    break;
                case HtmlNodeTypeEnum.REMARK:
                    // The inner span is inclusive at both ends, hence the + 1.
                    int length = position.innerEnd - position.innerStart + 1;
                    HtmlRemark remark = new HtmlRemark(_source.Substring(position.innerStart, length));
                    thisNode = remark;
                    break;
                // CDATA content is kept as written; entities are not decoded.
                case HtmlNodeTypeEnum.CDATA:
                    int cdataLength = position.innerEnd - position.innerStart + 1;
                    String stringValue = _source.Substring(position.innerStart, cdataLength);
                    HtmlText cdata = new HtmlText(stringValue);
                    thisNode = cdata;
                    break;
                case HtmlNodeTypeEnum.TEXT:
                    int textLength = position.innerEnd - position.innerStart + 1;
                    String text = _source.Substring(position.innerStart, textLength);
                    // Whitespace-only text cleans to empty; it is then dropped (thisNode stays
                    // null, which callers skip) unless whitespace is preserved, in which case it
                    // becomes an HtmlWhitespace node.
                    String valueTrim = Functions.clearWhiteSpace(text, inTag);
                    if (!string.IsNullOrEmpty(valueTrim))
                    {
                        if (_preserveWhiteSpace)
                        {
                            // Raw text replaces the cleaned text, but the cleaned result still
                            // decides whether the node is text or whitespace.
                            valueTrim = text;
                        }
                        valueTrim = decodeText(valueTrim);
                        HtmlText htmlText = new HtmlText(valueTrim);
                        thisNode = htmlText;
                    }
                    else
                    {
                        if (_preserveWhiteSpace)
                        {
                            text = decodeText(text);
                            HtmlWhitespace htmlWhitespace = new HtmlWhitespace(text);
                            thisNode = htmlWhitespace;
                        }
                    }
                    break;
            }
            return thisNode;
        }


        /// <summary>
        /// Unknown names are not added to _tagDefs, so each call for one builds a new definition.
        /// </summary>
        private Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef getTagDefByName(string tagName)
        {
            if (_tagDefs.ContainsKey(tagName.ToLower()))
                return _tagDefs[tagName.ToLower()];
            else
            {
                Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef def = new Quaretix.InShop.Modules.HtmlParser.HtmlDoc.TagDef();
                def.name = tagName.ToLower();
                def.type = HtmlTagTypeEnum.UNKNOWN;
                return def;
            }
        }
        /// <summary>
        /// Replaces each attribute value with its entity-decoded form.
        /// </summary>
        private void decodeEntitiesInAttributes(AttributeList attributeList)
        {
            foreach (Quaretix.InShop.Modules.HtmlParser.HtmlDoc.Attribute a in attributeList.Values)
            {
                a.value = decodeEntities(a.value);
            }
        }
        private String decodeText(String value)
        {
            return decodeEntities(value);
        }
        /// <summary>
        /// Round-trips value through the bytes of the current encoding; characters that encoding
        /// cannot represent may not survive.
        /// </summary>
        private String decodeTextByEncoding(String value)
        {


            if (this._encoding == System.Text.Encoding.Unicode || string.IsNullOrEmpty(value))
            {
                return value;
            }
            String res = value;
            String newValue;
            Byte[] bytes = this._encoding.GetBytes(res);
            Byte[] unicodeBytes = System.Text.Encoding.Convert(this._encoding, System.Text.Encoding.Unicode, bytes);
            newValue = System.Text.Encoding.Unicode.GetString(unicodeBytes);
            return newValue;
        }
        /// <summary>
        /// Makes a single pass. An '&amp;' starts collecting a name, and ';' ends it and looks it
        /// up. Unknown names, and names broken by whitespace, '=', '-', '&lt;', '&gt;' or by going
        /// over 10 characters, are written back literally. Examples: "a &amp;amp; b" gives "a &amp;
        /// b", "&amp;foo;" stays "&amp;foo;", and in "AT&amp;T x" the space breaks the name, so
        /// "&amp;T " is kept.
        /// </summary>
        private String decodeEntities(String value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            Int32 entityPos = value.IndexOf('&');
            if (entityPos == -1) return value;
            Boolean inEntity = false;
            // compare entities
            String entity = string.Empty;
            Int32 entityLength = 0;
            String result = string.Empty;
            for (Int32 i = 0; i < value.Length; i++)
            {
                Char c = value[i];
                if (c == '&')
                {
                    // possibly begin of entity
                    if (!inEntity)
                    {
                        // restart
                        inEntity = true;
                        entity = string.Empty;
                        entityLength = 0;
                    }
                }
                else
                {
                    if (inEntity)
                    {
                        // already in entity
                        if (c != ';')
                        {
                            entity = entity + c;
                            entityLength++;
                            // not found
                            if (entityLength > 10 || Functions.isWhiteSpace(c) || c == '=' || c == '-' || c == '<' || c == '>')
                            {
                                // skip
                                result = result + '&' + entity;
                                inEntity = false;
                                entity = string.Empty;
                                entityLength = 0;
                            }
                        }
                        else
                        {
                            Char decoded = decodeEntity(entity);
                            // decodeEntity returns 0 for an unknown name.
                            if (decoded != 0)
                            {
                                result = result + decoded;
                            }
                            else
                            {
                                // skip
                                result = result + '&' + entity + ';';
                            }
                            inEntity = false;
                        }
                    }
                    else
                    {
                        result = result + c;
                    }
                }
            }
            // A name still open at the end of the input is kept as literal text: "&amp" stays
            // "&amp".
            if (inEntity && !string.IsNullOrEmpty(entity)) result = result + '&' + entity;
            return result;
        }
        private Char decodeEntity(String entity)
        {
            // The name is lowercased before lookup, so "AMP" matches "amp".
            if (_entities.ContainsKey(entity.ToLower()))
            {
                return (Char)_entities[entity.ToLower()];
            }
            else
            {
                return (Char)0;
            }
        }
    }
}
