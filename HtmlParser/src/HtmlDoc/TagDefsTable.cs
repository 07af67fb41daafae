/*
 * Tag definitions are loaded from XML. Each TagDef reads one element whose text is the tag name
 * and whose attributes set the pairing, recursion and grouping flags, and TagDefsTable indexes the
 * definitions by lower-cased name. Once all definitions are added, resolveGrouping turns each
 * textual groupingFor reference into a link on the referenced tag, which the closing-tag search
 * then consults.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class TagDef
    {
        public String name;
        public HtmlTagTypeEnum type;
        public bool isUnpair = false;
        public bool isUnpairAndPair = false;
        public String groupingFor;
        public List<TagDef> groupedByTags;
        public bool isRecursive = true;
        public bool isSelfClosing = false;
        public bool emptyAttributesAllowed = false;
        public bool isDoctype = false;

        public void load(XmlNode node)
        {
            name = node.InnerText.Trim().ToLower();
            // The camel-case attribute wins when it is present and non-empty; otherwise the
            // all-lower-case spelling decides, and with neither attribute the flag is false.
            isUnpair = Functions.AsBoolDef(Functions.getNodeValue(node, "@isUnpair"), Functions.AsBool(Functions.getNodeValue(node, "@isunpair")));
            isUnpairAndPair = Functions.AsBoolDef(Functions.getNodeValue(node, "@isUnpairAndPair"), Functions.AsBool(Functions.getNodeValue(node, "@isunpairandpair")));
            groupingFor = Functions.getNodeValue(node, "@groupingfor");
            // Tags are recursive unless the attribute says otherwise, because a missing attribute
            // is read as "true".
            isRecursive = Functions.AsBool(Functions.getNodeValue(node, "@recursive", "true"));
            isSelfClosing = Functions.AsBool(Functions.getNodeValue(node, "@isselfclosing"));
            emptyAttributesAllowed = Functions.AsBool(Functions.getNodeValue(node, "@emptyattributes", "false"));

            if (name == "!doctype") isDoctype = true;
        }

        public void addGroupedBy(TagDef groupingTag)
        {
            if (groupedByTags == null) groupedByTags = new List<TagDef>();
            if (groupedByTags.IndexOf(groupingTag) == -1) groupedByTags.Add(groupingTag);
        }

        internal bool isGroupedBy(TagDef tagDef)
        {
            if (groupedByTags != null)
            {
                if (groupedByTags.IndexOf(tagDef) != -1) return true;
            }
            return false;
        }

        public override string ToString()
        {
            return base.ToString() + " <" + name + ">";
        }
    }

    class TagDefsTable : Dictionary<String, TagDef>
    {
        /// <summary>
        /// A later definition with the same name replaces the earlier one instead of throwing as
        /// Dictionary.Add would.
        /// </summary>
        public void Add(TagDef def)
        {
            if (this.ContainsKey(def.name))
            {
                this[def.name] = def;
            }
            else
            {
                base.Add(def.name, def);
            }
        }

        internal void resolveGrouping()
        {
            // Run this after every definition is added. groupingFor must equal a stored
            // lower-cased name, and references to unknown names are ignored.
            foreach (TagDef def in this.Values)
            {
                if (!String.IsNullOrEmpty(def.groupingFor))
                {
                    if (this.ContainsKey(def.groupingFor))
                    {
                        TagDef groupedTag = this[def.groupingFor];
                        groupedTag.addGroupedBy(def);
                    }
                }
            }
        }

        internal TagDef getBody()
        {
            if (ContainsKey("body")) return this["body"];
            return null;
        }
    }
}
