using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    internal class StyleAttributeList : List<StyleAttribute>
    {
        /// <summary>
        /// Linear search that returns the first entry whose name matches when case is ignored, or
        /// null.
        /// </summary>
        public StyleAttribute find(string name)
        {
            foreach (StyleAttribute attrib in this)
            {
                if (attrib.name.ToLower() == name.ToLower())
                {
                    return attrib;
                }
            }
            return null;
        }
        public void setValue(string name, string values, bool important, bool overwrite)
        {
            bool added = false;
            // A name without a hyphen is treated as a shorthand whose -left, -top, -bottom and
            // -right entries are checked first; with overwrite set, any existing side entries are
            // removed.
            if (!name.Contains("-"))
            {
                string[] parts = new string[] {"left","top", "bottom", "right"};
                List<string> needs = new List<string>();
                foreach (string part in parts)
                {
                    string a_name = name + "-" + part;
                    StyleAttribute a = find(a_name);
                    if (a != null)
                    {
                        if (overwrite) Remove(a);
                    }
                    else needs.Add(part);
                    
                }
                // Without overwrite, if some side entries exist, only the missing sides get the
                // new value. For example, with margin-top present, setting "margin" to 5px adds
                // margin-left, margin-bottom and margin-right, and margin-top keeps its value.
                if (!overwrite && needs.Count < parts.Length)
                {
                    foreach (string part in needs)
                    {
                        string a_name = name + "-" + part;
                        StyleAttribute a = new StyleAttribute();
                        a.name = a_name;
                        a.values = values;
                        a.important = important;
                        Add(a);
                    }
                    added = true;
                }
            }
            // This branch is reached for hyphenated names, with overwrite, or when no side entries
            // exist. It updates the matching entry, or appends a new one.
            if (!added)
            {
                StyleAttribute attr = find(name);
                if (attr == null)
                {
                    attr = new StyleAttribute();
                    attr.name = name;
                    Add(attr);
                }
                attr.values = values;
                attr.important = important;
            }
        }

        public override string ToString()
        {
            string s = string.Empty;
            foreach (StyleAttribute attr in this)
            {
                if (!string.IsNullOrEmpty(s)) s += "; ";
                s += attr.name + ": " + attr.values;
                // The "!important" text is appended directly after the value, with no space.
                if (attr.important) s += "!important";
            }
            return s;
        }
    }
    internal class StyleRule
    {
        private StyleAttributeList _attributes;
        public StyleRule(string text)
        {
            _attributes = new StyleAttributeList();
            if (string.IsNullOrEmpty(text)) return;
            string txt = text;
            if (txt.Contains("/*"))
            {
                txt = string.Empty;
                int pos = text.IndexOf("/*");
                int normalTextPosStart = 0;
                while (pos >= 0)
                {
                    int end = text.IndexOf("*/", pos + 2);
                    int searchFrom = pos + 2;
                    if (end > pos)
                    {
                        txt += text.Substring(normalTextPosStart, pos - normalTextPosStart);
                        normalTextPosStart = end + 2;
                        searchFrom = normalTextPosStart;
                    }
                    pos = text.IndexOf("/*", searchFrom);
                }
                if (normalTextPosStart < text.Length)
                    txt += text.Substring(normalTextPosStart);
            }
            string[] a = txt.Split(';');
            foreach (string s in a)
            {
                StyleAttribute attr = new StyleAttribute(s);
                // Pieces whose parsed name is null or empty are dropped.
                if (!string.IsNullOrEmpty(attr.name))
                {
                    _attributes.Add(attr);
                }
                    
            }
        }
        public void setAttribute(string name, string values, bool important, bool overwrite)
        {
            _attributes.setValue(name, values, important, overwrite);
        }
        public StyleAttributeList Attributes { get {return _attributes;}

        }
        public override string ToString()
        {
            return _attributes.ToString();
        }

        /// <summary>
        /// With no match this returns an empty string, so a missing property looks the same as an
        /// empty value.
        /// </summary>
        internal string getAttribute(string name)
        {
            StyleAttribute attr = _attributes.find(name);
            if (attr != null)
            {
                return attr.values;
            }
            else return string.Empty;
        }
    }
}
