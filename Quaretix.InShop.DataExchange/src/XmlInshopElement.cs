/*
 * Defines an XmlElement that keeps its own outer XML as a string and can rebuild a detached node
 * from it. For documents of type XmlDocumentReader that are not standard documents, ChildNodes is
 * served without the base child list. The root element returns the reader's RecordNodes, and any
 * other element returns the children of a node freshly parsed from _outerXml. In every other case
 * the normal DOM children are used. AppendChild keeps _outerXml in line with the DOM after each
 * change.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
    internal class XmlInshopElement : XmlElement
    {
        private string _outerXml;

        public static XmlNode getNode(string xmlSource, XmlDocument document)
        { 
            // The XML is parsed inside a temporary "parent" element, and the first element child
            // is returned, or null when there is none.
            XmlNode parentNode = document.CreateElement("parent");
            parentNode.InnerXml = xmlSource;
            return MyXmlNodeList.GetChildElementNode(parentNode);
        }
        private XmlNode getNode(string xmlSource)
        {
            return getNode(xmlSource, this.OwnerDocument);
        }
        public XmlNode getNode()
        {
            return getNode(_outerXml);
        }

        public XmlInshopElement(string tagName, string outerXml, XmlDocument document)
            : base(String.Empty, tagName, String.Empty, document)
        {
            _outerXml = outerXml;
        }

        public override XmlNode AppendChild(XmlNode newChild)
        {
            XmlNode child = base.AppendChild(newChild);
            // After appending, the cached XML is refreshed from the real DOM content, so later
            // reads of ChildNodes through getNode see the new child.
            _outerXml = base.OuterXml;
            return child;
        }
        public override System.Xml.XmlNodeList ChildNodes
        {
            get
            {
              return getChildNodes();
            }
        }


        private XmlNodeList getChildNodes()
        {
            if (this.OwnerDocument is XmlDocumentReader)
            {
                XmlDocumentReader document = this.OwnerDocument as XmlDocumentReader;
                if (document.IsStandardDocument)
                    return base.ChildNodes;
                else
                {
                    if (this == document.DocumentElement)
                    {
                        return document.RecordNodes;
                    }
                    else
                    {
                        // Each access parses _outerXml again, so the returned list belongs to a
                        // new node, and changes to it do not reach this element.
                        XmlNode node = getNode();
                        return node.ChildNodes;
                    }
                }
            }
            else
                return base.ChildNodes;
        }
    }
}
