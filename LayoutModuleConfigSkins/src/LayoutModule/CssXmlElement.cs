/*
 * Holds one node of a tree of CSS setting definitions read from XML: a level, a group or an
 * element, with its style and element names, default and allowed values, preview code and display
 * data. The XML constructor reads one node's attributes and links itself into its parent's
 * Children. For a group, it also builds the group's element children recursively. SaveToXml writes
 * the node back, optionally with its descendants and preview code, putting child nodes under
 * elements and levels wrappers that it creates as needed. The lookup methods walk up through
 * Parent or down through Children.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Container pro data jednoho elementu
    /// </summary>
    public class CssXmlElement
    {
        /// <summary>
        /// Field initializers give empty strings, so an element built with the parameterless
        /// constructor has empty names and values rather than null.
        /// </summary>
        private string name = string.Empty;
        private string description = string.Empty;
        private string styleName = string.Empty;
        private string elementName = string.Empty;
        private string defaultValue = string.Empty;
        private List<string> namesChain = new List<string>();

        /// <summary>
        /// Stays "0" only for the parameterless constructor. The XML constructor overwrites it with
        /// the mode attribute, which becomes an empty string when the attribute is missing.
        /// </summary>
        private string _Mode = "0";

        private bool isLevel;
        private string levelPath = string.Empty;
        /// <summary>
        /// Stays null unless the XML has an allowedvalues attribute. A null value is kept as it is,
        /// not replaced by an empty array.
        /// </summary>
        private string[] allowedValues;
        private bool autoEnabled = false;
        private XmlNode xmlNode;

        /// <summary>
        /// Jmeno zalozky
        /// </summary>
        private string tabName = string.Empty;

        /// <summary>
        /// Prijima zda se jedna o grupovaci nastaveni
        /// </summary>
        private bool isGroupSetting;

        /// <summary>
        /// Kolekce pro gorupovaci nastaveni
        /// </summary>
        private List<CssXmlElement> groupedElements;
        /// <summary>
        /// Null with the parameterless constructor until set. After XML loading it is an empty
        /// string when the node has no previewcode child.
        /// </summary>
        private string previewCode;
        private string previewCommonStyles;

        /// <summary>
        /// Prazdny konstruktor
        /// </summary>
        public CssXmlElement() { }

        /// <summary>
        /// Konstruktor pro nacitani informaci o elementu z XML
        /// </summary>
        /// <param name="elementNode"></param>
        public CssXmlElement(XmlNode elementNode, CssXmlElement parent)
        {
            // The level test lowercases the node name, so Level or GROUP also count. The later
            // group and element checks compare the name exactly.
            this.isLevel = (elementNode.Name.ToLower() == "level" || elementNode.Name.ToLower() == "group");
            this.Name = getAttr(elementNode, "name");
            // Registering in the parent here puts every child, grouped elements included, into
            // Parent.Children in XML order.
            this.parent = parent;
            if (parent != null) parent.children.Add(this);
            // The path joins the parent's path, the parent's name and this name with slashes. For
            // a parent named Root with an empty path and a child named Font, it gives /Root/Font.
            // An element without a parent keeps an empty path.
            if (parent != null) this.LevelPath = parent.LevelPath + "/" + parent.Name + "/" + Name;
            {
                var current = this;
                current.XmlNode = elementNode;
                // This replaces the list made by the field initializer. The element's own children
                // are only added afterwards, by constructors that receive it as parent.
                children = new List<CssXmlElement>();
                // An attribute that is present but empty still wins over the fallback to the name,
                // which gives an empty description.
                if (elementNode.Attributes["description"] != null)
                {
                    current.Description = getAttr(elementNode, "description");
                }
                else
                {
                    current.Description = current.Name;
                }
                current.Mode = getAttr(elementNode, "mode");
                // A group node is always a group setting. Any other node becomes one only when
                // editgroup reads as true through asBool.
                current.IsGroupSetting = getBoolAttr(elementNode, "editgroup", false) ||
                                        elementNode.Name == "group";
                if (current.IsGroupSetting) current.GroupedElements = new List<CssXmlElement>();
                if (elementNode.Name == "element")
                {
                    current.StyleName = getAttr(elementNode, "stylename");
                    current.ElementName = getAttr(elementNode, "elementname");
                    current.DefaultValue = getAttr(elementNode, "defaultvalue");
                    if (elementNode.Attributes["allowedvalues"] != null)
                    {
                        // Each entry is trimmed, so "static, fixed" yields static and fixed.
                        current.AllowedValues = getArrAttr(elementNode, "allowedvalues", ',');
                    }
                    current.AutoEnabled = getBoolAttr(elementNode, "autoenabled", false);
                    // The tab name is stored in this object's field directly; current refers to
                    // the same object.
                    tabName = getAttr(elementNode, "tab");
                    current.Inherit = getAttr(elementNode, "inherit");
                    current.Warning = getAttr(elementNode, "warning");

                    {
                        // getArrAttr returns an empty array for a missing attribute, so the chain
                        // stays empty. An empty attribute value adds one empty string.
                        var chain = getArrAttr(elementNode, "stylenamechain", ',');
                        if (chain != null) current.NamesChain.AddRange(chain);
                    }
                }
                if (elementNode.Name == "group")
                {
                    // Only direct element children of the group are read. Each recursive
                    // constructor also adds the new element to this.Children, so it ends up in
                    // both Children and GroupedElements.
                    XmlNodeList list = elementNode.SelectNodes("element");
                    if (list != null)
                    {
                        if (current.GroupedElements == null) current.GroupedElements = new List<CssXmlElement>();
                    };
                    foreach (XmlNode node in list)
                    {
                        var el = new CssXmlElement(node, this);
                        current.GroupedElements.Add(el);
                    }; // end foreach
                }
                // Both read the trimmed inner text of a child node found by XPath, or an empty
                // string when that node is absent. The common styles are looked up inside a
                // preview child.
                current.PreviewCode = getNodeValue(elementNode, "previewcode");
                current.PreviewCommonStyles = getNodeValue(elementNode, "preview/commonstyles");
            }
        } // konstruktor



        /// <summary>
        /// Zde XML uložit
        /// </summary>
        /// <param name="node"></param>
        public void SaveToXml(XmlNode node, bool withChildren, bool withPreviewCode)
        {
            // Attributes are set through SetNamedItem, so saving onto a node that already has them
            // replaces the values instead of adding duplicates. Name and description are always
            // written, even when empty.
            setAttr(node, "name", this.name);
            setAttr(node, "description", this.description);
            if (!this.IsLevel)
            {
                // Element and style names are written even when empty. The optional attributes
                // below are written only when non-empty, and autoenabled only when true, as 1,
                // which getBoolAttr reads back as true.
                setAttr(node, "elementname", this.elementName);
                setAttr(node, "stylename", this.styleName);
                if (!string.IsNullOrEmpty(Inherit)) setAttr(node, "inherit", Inherit);

                if (!string.IsNullOrEmpty(this.defaultValue)) setAttr(node, "defaultvalue", this.defaultValue);
                if (this.autoEnabled) setAttr(node, "autoenabled", "1");
                if (!string.IsNullOrEmpty(Mode)) setAttr(node, "mode", Mode);
                if (!string.IsNullOrEmpty(this.tabName)) setAttr(node, "tab", this.tabName);

                if (!string.IsNullOrEmpty(Warning)) setAttr(node, "warning", Warning);
            }//!isLevel


            // The preview code goes into a previewcode child element, the same node name the XML
            // constructor reads it from.
            if (withPreviewCode && !string.IsNullOrEmpty(this.PreviewCode))
            {
                var xmlPreviewCode = node.OwnerDocument.CreateElement("previewcode");
                node.AppendChild(xmlPreviewCode);
                xmlPreviewCode.InnerText = this.PreviewCode;
            }//if previewcode

            // Grouped elements are written as element children directly under this node.
            // withChildren is false, so their own children are skipped, while preview code still
            // follows the caller's flag.
            if (IsGroupSetting)
            {
                foreach (var el in this.GroupedElements)
                {
                    var xmlElement = node.OwnerDocument.CreateElement("element");
                    node.AppendChild(xmlElement);
                    el.SaveToXml(xmlElement, false, withPreviewCode);
                }
            }//if IsGroupSetting

            // The remark attribute is written here, but the XML constructor does not read it back.
            if (!string.IsNullOrEmpty(ProcessingRemark)) setAttr(node, "remark", ProcessingRemark);
            if (withChildren)
            {
                // The elements and levels wrappers are created on the first child that needs them,
                // so a node with only levels gets no empty elements wrapper.
                XmlNode elements = null;
                XmlNode levels = null;
                foreach (CssXmlElement el in this.Children)
                {
                    string nodeName = "element";
                    // The group test comes before the level test, so an element with editgroup set
                    // is saved as group.
                    if (el.IsGroupSetting) nodeName = "group";
                    else if (el.IsLevel) nodeName = "level";

                    XmlNode xmlChildNode = node.OwnerDocument.CreateElement(nodeName);
                    if (nodeName == "group" || nodeName == "element")
                    {
                        if (elements == null)
                        {
                            elements = node.OwnerDocument.CreateElement("elements");
                            node.AppendChild(elements);
                        }
                        elements.AppendChild(xmlChildNode);
                    }
                    else
                    {
                        if (levels == null)
                        {
                            levels = node.OwnerDocument.CreateElement("levels");
                            node.AppendChild(levels);
                        }
                        levels.AppendChild(xmlChildNode);
                    }
                    // The recursion always passes withChildren true, so everything below this node
                    // is written.
                    el.SaveToXml(xmlChildNode, true, withPreviewCode);
                }//foreach params
            }
        }

        private static void setAttr(XmlNode node, string name, string value)
        {
            var xa = node.OwnerDocument.CreateAttribute(name);
            xa.Value = value;
            node.Attributes.SetNamedItem(xa);
        }

        /// <summary>
        /// A null node or a missing attribute gives defValue.
        /// </summary>
        private static bool getBoolAttr(XmlNode node, string name, bool defValue)
        {
            if (node != null)
            {
                if (node.Attributes[name] != null)
                {
                    return asBool(node.Attributes[name].Value, defValue);
                }
            }
            return defValue;
        }

        private static string getAttr(XmlNode node, string name)
        {
            if (node.Attributes[name] != null)
            {
                return node.Attributes[name].Value.ToString().Trim();
            };
            return string.Empty;
        }

        private static string getNodeValue(XmlNode node, string name)
        {
            XmlNode xmlNode = node.SelectSingleNode(name);
            if (xmlNode != null)
            {
                return xmlNode.InnerText.Trim();
            };
            return string.Empty;
        }


        /// <summary>
        /// Missing attributes give an empty array, never null.
        /// </summary>
        private static string[] getArrAttr(XmlNode node, string name, char separator)
        {
            if (node.Attributes[name] != null)
            {
                string text = node.Attributes[name].Value.ToString().Trim();
                // Split keeps empty entries, so "a,,b" gives three items with an empty middle one,
                // and an empty attribute gives one empty string.
                string[] arr = text.Split(separator);
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i] = arr[i].Trim();
                };
                return arr;
            }
            return new string[0];
        }

        private static bool asBool(object value)
        {
            return asBool(value, false);
        } // asBool

        /// <summary>
        /// Accepts a bool as it is, or the strings 0, 1, false and true in any case. Anything else,
        /// such as yes or an empty string, gives defValue.
        /// </summary>
        private static bool asBool(object value, bool defValue)
        {
            if (value == null) return defValue;
            if (value is bool) return ((bool)value);
            string str = value.ToString().ToLower();
            if (str == "0" || str == "false") return false;
            if (str == "1" || str == "true") return true;
            return defValue;
        } // asBool

        /// <summary>
        /// The property has no setter, so callers fill the list in place, as the XML constructor
        /// does with stylenamechain.
        /// </summary>
        public List<string> NamesChain
        {
            get { return namesChain; }
        }

        /// <summary>
        /// Pokud je 1 zadane styleName a elementName elementu se prekresli
        /// </summary>
        public string Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        public string TabName
        {
            get { return tabName; }
            set { tabName = value; }
        }

        /// <summary>
        /// Atribut nazev
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Atribut description
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Atribut stylename
        /// </summary>
        public string StyleName
        {
            get { return styleName; }
            set { styleName = value; }
        }

        /// <summary>
        /// Atribut elementname
        /// </summary>
        public string ElementName
        {
            get { return elementName; }
            set { elementName = value; }
        }

        /// <summary>
        /// Atribut defaultValue
        /// </summary>
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Prijima zda se jedna o element a nebo o uroven
        /// </summary>
        public bool IsLevel
        {
            get { return isLevel; }
            set { isLevel = value; }
        }

        /// <summary>
        /// Cesta k uzlu.
        /// </summary>
        public string LevelPath
        {
            get { return levelPath; }
            set { levelPath = value; }
        }

        /// <summary>
        /// Povolene hodnoty
        /// </summary>
        public string[] AllowedValues
        {
            get { return allowedValues; }
            set { allowedValues = value; }
        }

        /// <summary>
        /// Jestli se ma automaticky tickribocx zapnout pri zadani custom hodnoty
        /// </summary>
        public bool AutoEnabled
        {
            get { return autoEnabled; }
            set { autoEnabled = value; }
        }

        /// <summary>
        /// XML uzel, ze ktereho byl element nacten
        /// </summary>
        public System.Xml.XmlNode XmlNode
        {
            get { return xmlNode; }
            set { xmlNode = value; }
        }

        /// <summary>
        /// Prijima zda se jedna o grupovaci nastaveni
        /// </summary>
        public bool IsGroupSetting
        {
            get { return isGroupSetting; }
            set { isGroupSetting = value; }
        }

        /// <summary>
        /// Grupovane elemnty, pokud je record grupovaci
        /// </summary>
        public List<CssXmlElement> GroupedElements
        {
            get { return groupedElements; }
            set { groupedElements = value; }
        }

        /// <summary>
        /// Elementovy preview Code
        /// </summary>
        public string PreviewCode
        {
            get { return previewCode; }
            set { previewCode = value; }
        }

        /// <summary>
        /// Commonstyly pro preview
        /// </summary>
        public string PreviewCommonStyles
        {
            get { return previewCommonStyles; }
            set { previewCommonStyles = value; }
        }

        /// <summary>
        /// Set only by the XML constructor, so a tree built with the parameterless constructor has
        /// no parent links.
        /// </summary>
        private CssXmlElement parent;

        public CssXmlElement Parent
        {
            get { return parent; }
        }


        /// <summary>
        /// Filled by child constructors through their parent reference, not by this element's own
        /// code.
        /// </summary>
        protected List<CssXmlElement> children = new List<CssXmlElement>();

        public List<CssXmlElement> Children
        {
            get { return children; }
        }

        /// <summary>
        /// Walks up through Parent until an element has non-empty preview code, so a child without
        /// its own code shows its nearest ancestor's. Returns an empty string when no ancestor has
        /// any.
        /// </summary>
        public string GetPreviewCode()
        {
            if (!string.IsNullOrEmpty(this.PreviewCode))
            {
                return PreviewCode;
            };
            if (parent != null)
            {
                return parent.GetPreviewCode();
            };
            return string.Empty;
        }

        /// <summary>
        /// Vrati nejblizsi parent se zadanym previewcode
        /// </summary>
        /// <returns></returns>
        internal CssXmlElement GetParentWithPreviewCode()
        {
            // Same upward walk as GetPreviewCode, but returns the element that holds the code, or
            // null when none does.
            if (!string.IsNullOrEmpty(this.PreviewCode)) return this;
            if (parent != null) return parent.GetParentWithPreviewCode();
            return null;
        }

        /// <summary>
        /// Vrati nejblizsi parent se zadanymi commonstyles
        /// </summary>
        /// <returns></returns>
        internal CssXmlElement GetParentWithPreviewCommonStyle()
        {
            // Checks only PreviewCommonStyles, so the element it returns can differ from the one
            // found by GetParentWithPreviewCode.
            if (!string.IsNullOrEmpty(this.PreviewCommonStyles)) return this;
            if (parent != null) return parent.GetParentWithPreviewCommonStyle();
            return null;
        }

        /// <summary>
        /// Hleda korenovy element
        /// </summary>
        /// <returns></returns>
        internal CssXmlElement GetRoot()
        {
            // Follows Parent links up to the element that was built without a parent.
            if (this.Parent == null) return this;
            return this.Parent.GetRoot();
        }

        /// <summary>
        /// Vrati element podle nazvu stylu a nazvu elementu
        /// </summary>
        /// <param name="styleName"></param>
        /// <param name="elementName"></param>
        /// <returns></returns>
        internal CssXmlElement FindElement(string styleName, string elementName)
        {
            // A depth-first, pre-order search through Children with ordinal, case-sensitive
            // comparison. The first match wins, so later duplicates are never returned. Level
            // nodes keep empty style and element names, so searching with two empty strings finds
            // the first of them.
            if (this.StyleName == styleName && this.ElementName == elementName) return this;
            foreach (CssXmlElement el in this.Children)
            {
                var res = el.FindElement(styleName, elementName);
                if (res != null) return res;
            }
            return null;
        }

        /// <summary>
        /// Prijima zda se elementu dedi hodnota z jineho elementu
        /// </summary>
        private string inherit;

        /// <summary>
        /// Prijima zda se elementu dedi hodnota z jineho elementu
        /// </summary>
        public string Inherit
        {
            get { return inherit; }
            set { inherit = value; }
        }

        /// <summary>
        /// Info o zpracovani nastaveni
        /// </summary>
        private string processingRemark;

        /// <summary>
        /// Info o zpracovani nastaveni
        /// </summary>
        public string ProcessingRemark
        {
            get { return processingRemark; }
            set { processingRemark = value; }
        }

        /// <summary>
        /// Prijima zda je treba ukazat upozorneni u parametru
        /// </summary>
        private string warning;

        /// <summary>
        /// Prijima zda je treba ukazat upozorneni u parametru
        /// </summary>
        public string Warning
        {
            get { return warning; }
            set { warning = value; }
        }
    }//class CssXmlElement
}
