/*
 * Keeps a list of font stacks and moves them to and from an XML node, where each "font" child
 * element holds the first family in its family attribute, the family's URL in its url attribute
 * and the comma-separated fallback names in its alternatives attribute. LoadFromXml rebuilds the
 * list from the node. It resolves each fallback name through a dictionary of predefined fonts
 * keyed by lower-case name, then clears HasChanges. SaveToXml replaces everything under the node
 * with the current entries. ContainsName and Contains search the entries by title, by first family
 * name or by the full rendered name list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    public class ListWebFontFamilyList : List<WebFontFamilyList>
    {
        private static String getXmlValue(XmlNode node, String path, String defValue)
        {
            XmlNode child = node.SelectSingleNode(path);
            if (child != null) {
                return child.InnerText.Trim();
            }
            else return defValue;
        }

        private static String getXmlValue(XmlNode node, String path)
        {
            return getXmlValue(node, path, String.Empty);
        }

        /// <summary>
        /// Updates the node that name selects. If there is none, it creates an attribute when name
        /// starts with "@" (the prefix is stripped for the attribute's name) and a child element
        /// otherwise.
        /// </summary>
        private static void setXmlValue(XmlNode node, string name, string value)
        {
            XmlNode child = node.SelectSingleNode(name);
            if (child == null)
            {
                if (name.StartsWith("@"))
                {
                    string attrName = name.Substring(1);
                    child = node.OwnerDocument.CreateAttribute(attrName);
                    child.InnerText = value;
                    node.Attributes.SetNamedItem(child);
                    // The attribute already has its value and is attached, so the element branch
                    // below must not run.
                    return;
                }
                child = node.OwnerDocument.CreateElement(name);
                node.AppendChild(child);
            }
            child.InnerText = value;
        }

        internal void LoadFromXml(XmlNode fontsNode, Dictionary<String, WebFontFamily> predefinedFonts)
        {
            // Loading replaces the current entries rather than appending to them.
            Clear();
            XmlNodeList families = fontsNode.SelectNodes("font");
            foreach (XmlNode familyNode in families)
            {
                String title = getXmlValue(familyNode, "@family");
                // A font element without a family attribute is skipped entirely.
                if (!String.IsNullOrEmpty(title))
                {
                    WebFontFamilyList li = new WebFontFamilyList();
                    // The constructor strips surrounding quotes from the name, and the title is
                    // taken from that stripped name.
                    WebFontFamily heap = new WebFontFamily(title);
                    heap.Url = getXmlValue(familyNode, "@url");
                    li.Title = heap.Name;
                    String alternatives = getXmlValue(familyNode, "@alternatives");
                    li.Families.Add(heap);
                    // Splitting an empty alternatives string gives one empty item, so that case
                    // still adds one family with an empty name. For example, "'Open Sans', Arial"
                    // gives the fallbacks Open Sans and Arial.
                    foreach (String variant in alternatives.Split(','))
                    {
                        String varianted = WebFontFamily.removeQuotes(variant.Trim());
                        WebFontFamily variantItem = getFont(varianted, predefinedFonts);
                        li.Families.Add(variantItem);
                    }
                    this.Add(li);
                }
            }
            // Loaded data counts as unchanged, so the flag is reset after the rebuild.
            hasChanges = false;
        }

        private bool hasChanges = false;
        public bool HasChanges
        {
            get
            {
                return hasChanges;
            }
            set
            {
                hasChanges = value;
            }
        }

        /// <summary>
        /// Dictionary keys are matched in lower case. A hit returns the shared predefined instance,
        /// with its descriptions and URL. A miss creates a bare family that has only a name.
        /// </summary>
        private WebFontFamily getFont(String familyName, Dictionary<String, WebFontFamily> predefinedFonts)
        {
            if (predefinedFonts != null)
            {
                if (predefinedFonts.ContainsKey(familyName.ToLower())) return predefinedFonts[familyName.ToLower()];
            }

            return new WebFontFamily(familyName);
        }

        internal void SaveToXml(XmlNode fontsNode)
        {
            // On an element, RemoveAll drops its attributes as well as its child nodes, so the
            // node ends up holding only what this loop writes.
            fontsNode.RemoveAll();
            foreach (WebFontFamilyList item in this)
            {
                // Entries without any family cannot supply a family attribute, so they are not
                // written.
                if (item.Families.Count > 0)
                {
                    XmlNode node = fontsNode.OwnerDocument.CreateElement("font");
                    setXmlValue(node, "@family", item.Families[0].Name);
                    setXmlValue(node, "@url", item.Families[0].Url);
                    // AlternativeNames quotes names that contain spaces. LoadFromXml strips those
                    // quotes again, so names survive a save and load round trip.
                    setXmlValue(node, "@alternatives", item.AlternativeNames);
                    fontsNode.AppendChild(node);
                }
            }
        }

        /// <summary>
        /// Kontroluje jestli objekt WebFontFamilyList obsahuje zadane jmeno
        /// Kontrolu provádí na zaklade jmena Title nebo jmena prvni rodiny
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        internal bool ContainsName(string name)
        {
            foreach (WebFontFamilyList item in this)
            {
                // The comparison is exact and case-sensitive. A match on either the title or the
                // first family's name is enough.
                if((item.Title == name) || (item.Families.Count > 0 && item.Families[0].Name == name)){
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Kontroluje jestli objekt WebFontFamilyList (family) obsahuje stejný Title a FontFamilyList nezalezí 
        /// na tom jestli tam jsou nebo pomají uvozovky z plné nebo zkrácené podoby
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public bool Contains(WebFontFamilyList family)
        {
            //zkousam kontrolovat na stejny title, familylist (jmena fontfamily ulozene bez uvozovek)

            foreach (WebFontFamilyList item in this)
            {
                // Names is rebuilt from unquoted stored names. A stack built from "'Arial'" and
                // one built from "Arial" therefore render the same and compare equal.
                if ((item.Title == family.Title) && (item.Names == family.Names)) return true;
            }

            return false;
        }
    }
}
