/*
 * Finds where each tag ends within a flat list of scanned tags. Each TagPosition records one tag,
 * remark or text run with its positions and definition. findClosingTagIndex walks forward from an
 * opening tag and returns a ClosingTagPosition pairing an index with the way the tag was closed.
 * The search counts nested same-name openings, auto-closes PARAGRAPH and INLINE tags when BOX or
 * PARAGRAPH content starts, and lets a repeated self-closing tag end the previous one unless a
 * grouping tag opened in between. When no end is found, tags defined as unpair-and-pair are
 * treated as single.
 */
using System;
using System.Collections.Generic;

using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;

namespace Quaretix.InShop.Modules.HtmlParser.Parser
{
    /// <summary>
    /// struct for cumulation of tagname char
    /// </summary>
    class TagPosition
    {
        public Int32 startPos;
        public Int32 endPos;
        public Int32 innerStart;
        public Int32 innerEnd;
        public String tagName;
        public bool isOpening = false;
        public bool isClosing = false;
        public HtmlNodeTypeEnum nodeType;
        public HtmlTagTypeEnum tagType;
        public TagDef tagDef;

        /// <summary>
        /// True for every PARAGRAPH-type tag and for tags whose definition sets isSelfClosing.
        /// findClosingTagIndex then lets a second opening of the same name end the first, as in
        /// "&lt;p&gt;a&lt;p&gt;b".
        /// </summary>
        internal bool isSelfClosing()
        {
            if (tagType == HtmlTagTypeEnum.PARAGRAPH)
            {
                return true;
            }
            if (tagDef != null && tagDef.isSelfClosing) return true;

            return false;
        }

        /// <summary>
        /// Debug text only: shows the tag in markup-like form, with "&lt;x /&gt;" for a tag flagged
        /// both opening and closing.
        /// </summary>
        public override string ToString()
        {
            switch (nodeType)
            {
                case HtmlNodeTypeEnum.REMARK:
                    return base.ToString() + " <!-- -->";
                case HtmlNodeTypeEnum.TAG:
                    if (isClosing == false)
                        return base.ToString() + " <" + tagName + ">";
                    else
                        if (isClosing == true && isOpening == true)
                            return base.ToString() + " <" + tagName + " />";
                        else
                            return base.ToString() + " </" + tagName + ">";
                case HtmlNodeTypeEnum.TEXT:
                case HtmlNodeTypeEnum.CDATA:
                    return base.ToString() + " TEXT";
                default:
                    return base.ToString() + " ???";
            }
        }
    }

    /// <summary>
    /// Pairs a tag index with the CloseTagResult that explains it; the index is -1 when no end was
    /// found.
    /// </summary>
    class ClosingTagPosition
    {
        public Int32 index;
        public CloseTagResult result;

        public ClosingTagPosition(Int32 index, CloseTagResult res)
        {
            this.index = index;
            this.result = res;
        }
    }

    class TagPositionList : List<TagPosition>
    {
        #region Search end of tag

        /// <summary>
        /// Prepocitat pri probihajicim nacitani, hlefda current node tagu
        /// </summary>
        /// <param name="openingTag"></param>
        /// <param name="currentTag"></param>
        /// <param name="hierarchicTags"></param>
        /// <returns></returns>
        private CloseTagResult getCanCloseTagByCurrentTag(
            TagPosition openingTag, TagPosition currentTag, HtmlNodeList openedParents, 
            TagPositionList openedChildren)
        {
            // An open PARAGRAPH or INLINE tag ends as soon as a BOX or PARAGRAPH tag opens after
            // it, and a BOX tag flagged neither opening nor closing ends it too; closing tags
            // never trigger this rule.
            if (currentTag.isOpening)
            {
                switch (openingTag.tagType)
                {
                    case HtmlTagTypeEnum.PARAGRAPH:
                    case HtmlTagTypeEnum.INLINE:
                        if (currentTag.tagType == HtmlTagTypeEnum.BOX)
                        {
                            return CloseTagResult.AUTO_CLOSED_WITHCHILDREN;
                        }
                        if (currentTag.tagType == HtmlTagTypeEnum.PARAGRAPH)
                        {
                            return CloseTagResult.AUTO_CLOSED_WITHCHILDREN;
                        }
                        break;
                }
                
            }
            if (!currentTag.isOpening && !currentTag.isClosing)
            {
                switch (openingTag.tagType)
                {
                    case HtmlTagTypeEnum.PARAGRAPH:
                    case HtmlTagTypeEnum.INLINE:
                        if (currentTag.tagType == HtmlTagTypeEnum.BOX)
                        {
                            return CloseTagResult.AUTO_CLOSED_WITHCHILDREN;
                        }
                        break;
                }
            }

            if (openingTag.tagName == currentTag.tagName && currentTag.isOpening)
            {
                if (openingTag.tagDef != null && openingTag.tagDef.groupedByTags != null)
                {
                }
            }

            // Any other combination leaves the opening tag open.
            return CloseTagResult.UNCLOSED;
        }

        /// <summary>
        /// najde koncovy tag pro tag z daneho indexu, a vrati jeho index
        /// </summary>
        /// <param name="tmpTag"></param>
        /// <returns></returns>
        public ClosingTagPosition findClosingTagIndex(Int32 tagIndex, Int32 maxTagIndex, HtmlNodeList openedParents)
        {
            // Index -1 is answered as auto-closed with children at -1, not treated as an error.
            if (tagIndex == -1) return new ClosingTagPosition(-1, CloseTagResult.AUTO_CLOSED_WITHCHILDREN);
            TagPosition start = this[tagIndex];
            if (start.isOpening && start.isClosing)
            {
                //je to prazdne ohraniceni napr <div />
                return new ClosingTagPosition(tagIndex, CloseTagResult.SINGLE);
            }
            //hledani spravneho konce
            if (start.isOpening)
            {
                // Tags defined as unpair never have content, so they end at their own index.
                if (start.tagDef != null && start.tagDef.isUnpair) return new ClosingTagPosition(tagIndex, CloseTagResult.SINGLE);

                TagPositionList localChildren = new TagPositionList();

                //je to ohraniceni pro tag
                Int32 level = 0;
                // Scans up to maxTagIndex inclusive, looking only at TAG nodes and matching names
                // case-insensitively. For a recursive, non-self-closing tag x, "<x><x></x></x>"
                // from index 0 raises level at index 1, lowers it at index 2 and returns index 3
                // as NORMAL_CLOSED.
                for (Int32 registeredTagIndex = tagIndex + 1; registeredTagIndex <= maxTagIndex; registeredTagIndex++)
                {
                    if (this[registeredTagIndex].nodeType == HtmlNodeTypeEnum.TAG)
                    {
                        if (this[registeredTagIndex].tagName.ToLower() == start.tagName.ToLower())
                        {
                            if (this[registeredTagIndex].isClosing)
                            {
                                if (level == 0) return new ClosingTagPosition(registeredTagIndex, CloseTagResult.NORMAL_CLOSED);
                                level--;
                            }
                            else
                            {
                                //vyjimka pro otevreny a zaroven uzavreny tag (teoreticky by nemel nastat)
                                if (start.isSelfClosing()) 
                                {
                                    bool valid = true;
                                    // start.tagDef may be null here, since isSelfClosing for
                                    // a paragraph tag does not require a definition.
                                    if (start.tagDef != null && start.tagDef.groupedByTags != null)
                                    {
                                        // localChildren holds the tags opened since start, not yet
                                        // the current one. A grouping tag opened in between means
                                        // the repeat is nested inside that tag, so it must not
                                        // close start.
                                        if (localChildren.ContainsSomeTagDef(start.tagDef.groupedByTags))
                                        {
                                            valid = false;
                                        }
                                    }
                                    if (valid)
                                    {
                                        return new ClosingTagPosition(registeredTagIndex, CloseTagResult.AUTO_CLOSED_WITHCHILDREN);
                                    }
                                }
                                // A non-recursive tag ignores nested openings of its own name, so
                                // the first closing tag of that name ends it.
                                if (start.tagDef != null && start.tagDef.isRecursive) level++;
                            }
                        }

                        //v pripade ze je otevory tag, pridavame jej
                        if (this[registeredTagIndex].isOpening)
                        {
                            localChildren.Add(this[registeredTagIndex]);
                        }

                        // Runs for every TAG node after the same-name checks, so a same-name
                        // closing tag at level 0 is found before these rules apply.
                        CloseTagResult can = getCanCloseTagByCurrentTag(start, this[registeredTagIndex], openedParents, localChildren);
                        if (can != CloseTagResult.UNCLOSED)
                        {
                            switch (can)
                            {
                                case CloseTagResult.AUTO_CLOSED_SINGLE:
                                    // AUTO_CLOSED_SINGLE points back at start itself, while
                                    // AUTO_CLOSED_WITHCHILDREN points at the tag that forced the
                                    // close.
                                    return new ClosingTagPosition(tagIndex, can);
                                case CloseTagResult.AUTO_CLOSED_WITHCHILDREN:
                                    return new ClosingTagPosition(registeredTagIndex, can);
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached when the tag at tagIndex is not flagged as opening, such as a closing
                // tag or a text node.
                throw new Exception("Assert: hledani konce koncoveho tagu, tohle by nemelo nikdy nastat!");
            }

            // When no end is found, a tag allowed to be both paired and unpaired is treated as
            // single at its own index; any other tag reports UNCLOSED with index -1.
            if (start.tagDef != null && start.tagDef.isUnpairAndPair)
            {
                return new ClosingTagPosition(tagIndex, CloseTagResult.AUTO_CLOSED_SINGLE);
            }
            else
                return new ClosingTagPosition(-1, CloseTagResult.UNCLOSED);
        }

        /// <summary>
        /// True when any tag in this list carries one of the given definitions, compared by
        /// reference.
        /// </summary>
        private bool ContainsSomeTagDef(List<TagDef> tagDefs)
        {
            foreach (TagPosition registeredTagIndex in this)
            {
                if (tagDefs.IndexOf(registeredTagIndex.tagDef) != -1) return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Uses an exact, case-sensitive name comparison and returns the first matching index or
        /// -1.
        /// </summary>
        internal int findTagByName(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].tagName == name) return i;
            }
            return -1;
        }
    }
}
