/*
 * Maps keys to attributes and can build a copy in which each attribute is a new object, optionally
 * with lowercased names.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class AttributeList : Dictionary<string, Attribute>
    {
        internal AttributeList Clone(bool asXhtmlStrict)
        {
            AttributeList attribList = new AttributeList();
            foreach (string key in this.Keys)
            {
                Attribute origAttr = this[key];
                Attribute attr = new Attribute();
                attr.name = origAttr.name;
                if (asXhtmlStrict && attr.name != null) attr.name = attr.name.ToLower();
                attr.value = origAttr.value;
                attr.empty = origAttr.empty;
                // The copy is keyed by the possibly lowercased name, falling back to the old key
                // when the name is null or empty; with asXhtmlStrict, "ID" and "id" map to one
                // key, so Add throws on the second.
                attribList.Add(string.IsNullOrEmpty(attr.name) ? key : attr.name, attr);
            }
            return attribList;
        }
    }
}
