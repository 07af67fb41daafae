/*
 * Reads a large XML file record by record instead of loading it into one DOM. The root element's
 * name and attributes become a separate element with no children. Each child of the root is read
 * as outer XML, test-parsed, and stored as text in an XmlCopyStoreList created from the file name.
 * Records are parsed again one at a time through getNode, their slots can be cleared with
 * releaseNode, and Release deletes the store's file. Load must run before RecordNodes, getNode or
 * releaseNode; the constructor only builds the root element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Quaretix.InShop.DataConnectors;
using GotDotNet.XPath;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Keeps each string as UTF-8 bytes rather than as a .NET string.
    /// </summary>
    class XmlStoreList : System.Collections.Generic.List<byte[]>
    {
        public void Add(string value)
        {
            byte[] bytes = System.Text.UTF8Encoding.UTF8.GetBytes(value);
            base.Add(bytes);
        }

        public string getString(int index)
        {
            // A slot that has been set to null returns null here instead of failing in GetString.
            if (this[index] == null)
                return null;
            byte[] bytes = this[index];
            return System.Text.UTF8Encoding.UTF8.GetString(bytes);
        }
    }

    public class XmlDocumentReader : XmlDataDocument, IXmlInshopDocumentReader
    {
        private XmlElement _rootElement=null;
        private XmlDocument _doc = null;
        private Boolean _isStandardDocument = false;
        private XmlCopyStoreList _nodes = null;
        private int _loadedItems = 0;
        private string rootElementName;
        private string recordElementName;
        public XmlDocumentReader(string fileName)
        {
            _rootElement = this.loadRootNode(fileName) as XmlElement;
        }

        /// <summary>
        /// Reads the current element's attributes into detached XmlAttribute objects created by
        /// document, with names lower-cased. Two attributes whose names differ only in case make
        /// Dictionary.Add throw ArgumentException. The reader is left on an attribute, not on the
        /// element.
        /// </summary>
        static internal System.Collections.Generic.Dictionary<string, XmlAttribute> getAttributes(GotDotNet.XPath.XPathReader reader, XmlDocument document)
        {
            System.Collections.Generic.Dictionary<string, XmlAttribute> result = new System.Collections.Generic.Dictionary<string, XmlAttribute>();
            if (reader.HasAttributes)
            {
                reader.MoveToFirstAttribute();
                for (int i = 0; i < reader.AttributeCount; i++)
                {
                    string name = reader.Name.ToLower();
                    XmlAttribute attr = document.CreateAttribute(name);
                    attr.Value = reader.Value;
                    result.Add(name, attr);
                    reader.MoveToNextAttribute();
                }
            }
            return result;
        }
        private System.Collections.Generic.Dictionary<string, XmlAttribute> getAttributes(GotDotNet.XPath.XPathReader reader)
        {
            return getAttributes(reader, this);
        }

        private XmlNodeList getRecordNodes()
        {
            // Each call builds a new list over the same stored records, so it depends on Load
            // having filled _nodes.
            return new MyXmlNodeList(this.OwnerDocument, _nodes);
        }

        private XmlElement createEmptyElement(string name, System.Collections.Generic.Dictionary<string, XmlAttribute> attrs)
        {
            XmlInshopElement node = new XmlInshopElement(name, name, this.OwnerDocument);
            // Each dictionary attribute is attached with SetNamedItem, which replaces any earlier
            // attribute of the same name.
            foreach (string key in attrs.Keys)
            {
                XmlAttribute attr = attrs[key];
                node.Attributes.SetNamedItem(attr);
            }
            return node;
        }

        public bool IsStandardDocument
        {
            get
            {
                return _isStandardDocument;
            }
        }



        public override XmlDocument OwnerDocument
        {
            get
            {
                // Unless the document is standard, the reader is its own owner, so nodes made for
                // records belong to this instance.
                if (IsStandardDocument) 
                    return base.OwnerDocument;
                else
                {
                    return this;
                }
            }
        }

        public XmlNode loadRootNode(string fileName)
        {
            XPathReader reader = new XPathReader(fileName, "/*/*");
            try
            {
                reader.MoveToContent();
                string name = reader.Name;
                System.Collections.Generic.Dictionary<string, XmlAttribute> attrs = getAttributes(reader);
                return createEmptyElement(name, attrs);
            }
            finally
            {
                reader.Close();
            }
        }

        private bool _serverMode = false;

        public bool ServerMode
        {
            get { return _serverMode; }
            set { _serverMode = value; }
        }

        public event ProgressEventHandler OnProgress;

        public override void Load(string filename)
        {
            // With CheckCharacters off, characters that are invalid in XML are passed through
            // rather than raising an error.
            XmlReaderSettings sets = new XmlReaderSettings() { IgnoreComments=true, IgnoreWhitespace=true, CheckCharacters=false};
            using (GotDotNet.XPath.XPathReader reader = new GotDotNet.XPath.XPathReader(filename, "/*/*", sets))
            {
                reader.MoveToContent();
                rootElementName = reader.Name;
                System.Collections.Generic.Dictionary<string, XmlAttribute> attrs = getAttributes(reader);
                _rootElement = createEmptyElement(rootElementName, attrs);
                bool generateProgressEvent = false;

                try
                {
                    _nodes = new XmlCopyStoreList(filename, this.ServerMode);

                    // Each ReadUntilMatch stops at the next child of the root, and ReadOuterXml
                    // consumes that whole record.
                    while (reader.ReadUntilMatch(false))
                    {
                        try
                        {
                            string recordXml = reader.ReadOuterXml();
                            // Setting InnerXml on a wrapper element parses the record, so a
                            // malformed record throws and ends Load. The first record's element
                            // name is kept in recordElementName.
                            XmlElement element = this.CreateElement("data");
                            element.InnerXml = recordXml;
                            XmlNode node = element.ChildNodes[0];
                            if (string.IsNullOrEmpty(recordElementName)) recordElementName = node.Name;
                            if (node != null)
                            {
                                _nodes.Add(recordXml);
                            }
                        }
                        catch (Exception ex)
                        { 
                            throw ex;
                        }
                    }
                    // LockFile is called once, after the last record has been added.
                    _nodes.LockFile();
                }
                finally
                {
                    reader.Close();
                }

            }

        }

        public XmlElement DocumentElement
        {
            get
            {
                // In non-standard mode this is the childless root built from name and attributes;
                // records come only through RecordNodes or getNode.
                if (_isStandardDocument)
                    return base.DocumentElement;
                else
                    return _rootElement;
            }
        }

        public System.Xml.XmlNodeList RecordNodes
        {
            get
            {
                return getRecordNodes();
            }
        }

        public XmlNode getNode(int index)
        {
            // The stored text is parsed on every call, so repeated calls for one index return
            // separate node objects.
            string data = _nodes.getString(index);
            if (data != null)
            {
                return XmlInshopElement.getNode(data, this);
            }
            else
                return null;
        }

        public void releaseNode(int index)
        {
            // Clears the slot so that getNode, which checks for null data, returns null for that
            // index. Before Load this does nothing.
            if (_nodes != null)
                _nodes[index] = null;
        }

        public virtual void Release()
        {
            // Does nothing if Load never created the store.
            if (_nodes != null) _nodes.DeleteFile();
        }
    }
}
