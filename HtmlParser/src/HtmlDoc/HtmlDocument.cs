/*
 * Holds a parsed HTML tree: a root node, optional top-level nodes written before it, an index from
 * id to tag, tag definitions and XHTML output settings. SelectNodes uses the id index as a
 * shortcut when the XPath has a last id and no id has been registered twice; otherwise it walks
 * the tree from the root. getSource and getOuterHtml build markup from the tree and can put an XML
 * declaration and an XHTML Strict doctype in front of it. IsSimpleHtml is set only by
 * CheckSimpleHtmlDocument, so that method must run before getSource can take the simple-body path.
 * Clone builds a new document from cloned nodes.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class HtmlDocument
    {
        private HtmlNode _rootNode; // koren obsahuje Document node
        private HtmlNodeList _topLevelNodes;
        /// <summary>
        /// Set once AddId sees an id that is already indexed. When set, SelectNodes no longer uses
        /// the id shortcut.
        /// </summary>
        private bool _areDuplicatesId = false;

        /// <summary>
        /// Maps each id to the first tag registered with it. Later tags with the same id are not
        /// stored; they only set the duplicate flag.
        /// </summary>
        private Dictionary<string, HtmlTag> _tagsById;

        private bool _XhtmlStrict = false;
        private XhtmlOptions _xhtmlOptions = new XhtmlOptions();

        /// <summary>
        /// May be null. In that case getTagDefByName returns null instead of an UNKNOWN definition.
        /// </summary>
        private TagDefsTable _tagDefs;

        /// <summary>
        /// Stays null until a caller sets it, or until getOuterHtml writes the UTF-8 XML
        /// declaration.
        /// </summary>
        private System.Text.Encoding _encoding = null;

        public HtmlDocument()
        {
            _tagsById = new Dictionary<string, HtmlTag>();
        }

        public HtmlNode rootNode
        {
            get { return _rootNode; }
            set { _rootNode = value; }
        }

        public HtmlNodeList TopLevelNodes
        {
            get { return _topLevelNodes; }
            set { _topLevelNodes = value; }
        }

        public bool XhtmlStrict
        {
            get { return _XhtmlStrict; }
            set { _XhtmlStrict = value; }
        }

        public XhtmlOptions XhtmlOptions
        {
            get { return _xhtmlOptions; }
            set { _xhtmlOptions = value; }
        }

        public System.Text.Encoding encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        internal bool areDuplicatesId
        {
            get { return _areDuplicatesId; }
        }

        public HtmlNodeList SelectNodes(string xpath)
        {
            HtmlNodeList l = new HtmlNodeList();
            XPath xp = new XPath(xpath);

            // The id shortcut runs only while ids are unique, because the index keeps just the
            // first tag for each id.
            if (!string.IsNullOrEmpty(xp.lastId) && !_areDuplicatesId)
            {
                // hledame od id tagu
                //
                // 1. ziskat XPath od rootu k tagu s id
                XPath xpId;
                HtmlNode idNode = getTagById(xp.lastId);
                // An unknown id gives an empty list, not null.
                if (idNode == null)
                    return l;
                // The depth of the id node is the index from which getTail keeps the rest of the
                // XPath steps. Those steps are then matched below the id node.
                int nesting = idNode.getNesting();

                // 2. ziskat tail orig XPath od indexu nesting nahoru
                xpId = xp.getTail(nesting);

                // 3. jednoduse hledat pod uzel s id
                idNode.addNodesByXPath(xpId, l);
            }
            else
            {
                // Without the id shortcut, the first step must match the root. A root that is not
                // an HtmlTag reaches match as null.
                if (xp[0].match(rootNode as HtmlTag))
                {
                    rootNode.addNodesByXPath(xp, l);
                }
            }

            return l;
        }

        public HtmlTag SelectSingleTag(string xPath)
        {
            XPath xp = new XPath(xPath);

            // Unlike SelectNodes, this never uses the id index. Once the first step matches the
            // root, the tail from index 1 is resolved below the root, and a mismatch returns null.
            if (xp[0].match(rootNode as HtmlTag))
                return rootNode.getNodeByXPath(xp.getTail(1)) as HtmlTag;
            else
                return null;
        }

        public bool IsSimpleHtml
        {
            get;
            private set;
        }

        public void CheckSimpleHtmlDocument()
        {
            // najit body rekurzivne
            HtmlTag bodyNode = GetBodyTag();
            if (bodyNode != null)
            {
                // Sets the flag that getSource reads. It is recomputed on every call.
                IsSimpleHtml = bodyNode.ExistOnlySimpleTags();
            }
            else
            {
                IsSimpleHtml = false;
            }
        }

        public HtmlTag GetBodyTag()
        {
            HtmlTag bodyTag = null;
            // A tag root is returned only if it is itself body, compared case-insensitively, and
            // nothing below it is searched. A root of any other node type is searched with
            // SelectSingleNode.
            if (rootNode is HtmlTag)
            {
                if ((rootNode as HtmlTag).name.ToLower() == "body")
                    bodyTag = rootNode as HtmlTag;
            }
            else
            {
                bodyTag = rootNode.SelectSingleNode("body") as HtmlTag;
            }

            return bodyTag;
        }

        public string getSource(bool onlyBody)
        {
            if (rootNode == null)
                return null;

            // Whether the root appeared in the source decides whether getOuterHtml writes the root
            // together with the declaration, doctype and top-level nodes.
            bool wasIn = rootNode.wasInSource;

            // IsSimpleHtml wins over onlyBody: the formatted body text is returned whatever was
            // asked. If there is no body, the root's outer HTML is returned.
            if (IsSimpleHtml)
            {
                var bodyTag = GetBodyTag();
                if (bodyTag != null)
                {
                    return bodyTag.GetFormatedText();
                }
                else
                    return rootNode.outerHtml;
            }

            if (onlyBody)
            {
                HtmlTag bodyTag = GetBodyTag();
                if (bodyTag != null)
                {
                    // Returns only the content of the body, without the body tag itself.
                    return bodyTag.innerHtml;
                }
                else
                    return rootNode.outerHtml;
            }
            else
            {
                return getOuterHtml(wasIn);
            }

        }

        public string getOuterHtml(bool withRoot)
        {
            string outerHtml = string.Empty;
            bool withDeclaration = false;

            // The declaration and the doctype are written only for XHTML Strict output that
            // includes the root, and each has its own option.
            if (_XhtmlStrict && _xhtmlOptions.IncludeXmlDeclaration && withRoot)
            {
                outerHtml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
                withDeclaration = true;
                encoding = System.Text.Encoding.UTF8; // musi byt encoding na utf8, protoze je v deklaraci utf8
            }

            if (_XhtmlStrict && _xhtmlOptions.IncludeDoctype && withRoot)
            {
                outerHtml += "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">\r\n";
            }

            // nejprve nodes na top level urovni (nejspis nejake nody pred startem vyvoje (root)
            if (_topLevelNodes != null && _topLevelNodes.Count > 0 && withRoot)
            {
                // Top-level nodes are written before the root, and they are left out when withRoot
                // is false.
                foreach (HtmlNode node in _topLevelNodes)
                {
                    outerHtml += node.outerHtml;
                }
            }

            if (rootNode != null)
            {
                if (withRoot)
                {
                    // A tag root is written through getOuterHtml(false); other root node types use
                    // outerHtml.
                    if (rootNode is HtmlTag)
                        outerHtml += (rootNode as HtmlTag).getOuterHtml(false);
                    else
                        outerHtml += rootNode.outerHtml;
                }
                else
                {
                    // Without the root, only its child nodes are joined, so the root's own start
                    // and end tags are dropped. This path casts the root to HtmlTag.
                    foreach (HtmlNode node in (rootNode as HtmlTag).ChildNodes)
                    {
                        outerHtml += node.outerHtml;
                    }
                }
            }

            return outerHtml;
        }

        public HtmlDocument Clone(bool asXhtmlStrict)
        {
            HtmlDocument newDoc = new HtmlDocument();
            // The field is set directly, so the clone's strict mode comes from the argument and
            // not from this document.
            newDoc._XhtmlStrict = asXhtmlStrict;

            if(this.XhtmlOptions != null)
                newDoc.XhtmlOptions = this.XhtmlOptions;
            if(newDoc.XhtmlOptions == null)
                newDoc.XhtmlOptions = new XhtmlOptions();

            if (TopLevelNodes != null)
                newDoc.TopLevelNodes = TopLevelNodes.Clone(asXhtmlStrict, newDoc, null);

            newDoc.rootNode = rootNode.Clone(asXhtmlStrict, newDoc, null);

            return newDoc;
        }

        internal TagDefsTable TagDefs
        {
            get { return _tagDefs; }
            set { _tagDefs = value; }
        }

        internal string getXPath(HtmlNode htmlNode)
        {
            // The path is built by searching from the root with an empty starting prefix.
            return rootNode.getXPath(htmlNode, string.Empty);
        }

        internal HtmlNode getTagById(string id)
        {
            if (_tagsById != null && _tagsById.ContainsKey(id))
            {
                return _tagsById[id] as HtmlNode;
            }

            return null;
        }

        internal void AddId(string id, HtmlTag tag)
        {
            // A repeated id keeps the first tag in the index and sets the duplicate flag, which
            // nothing here ever clears.
            if (_tagsById.ContainsKey(id))
            {
                _areDuplicatesId = true;
            }
            else
            {
                _tagsById.Add(id, tag);
            }
        }

        internal TagDef getTagDefByName(string tagName)
        {
            if (_tagDefs == null)
                return null;

            // The lookup lower-cases the name, so "DIV" finds the "div" entry. An unknown name
            // gets a new UNKNOWN definition, and that definition is not added to the table.
            if(_tagDefs.ContainsKey(tagName.ToLower()))
                return _tagDefs[tagName.ToLower()];
            else
            {
                TagDef d = new TagDef();
                d.name = tagName.ToLower();
                d.type = HtmlTagTypeEnum.UNKNOWN;
                return d;
            }
        }

        public HtmlNodeList SelectTags(string tagName)
        {
            // Hands the search to the root, which is cast to HtmlTag here.
            return (rootNode as HtmlTag).SelectTags(tagName );
        }
    }
}
