/*
 * Gives callers one set of members for the document element, root node, record list and single
 * nodes, whether the data sits in the in-memory XmlDataDocument or is served by an
 * IXmlInshopDocumentReader. Each member checks _isStandardDocument and either uses the base
 * document or delegates to the reader. Progress from a reader passed to the second constructor is
 * re-raised as OnProgress.
 */
using Quaretix.InShop.DataConnectors;
using System.Xml;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Represent the main XML instance. If ImplementedDocumentReader set to false then the standard xmldocument instance is used
    /// otherwise the ImplementedDocumentReader is used to chop up datastream specific way and produce a custom xmlstream.
    /// The product xmlstream is treated as main xml document.
    /// ImplementedDocumentReader can be reused always;
    /// </summary>
    public class XmlDocumentHolder : XmlDataDocument
    {
        /// <summary>
        /// Null in standard mode, where releaseNode then does nothing.
        /// </summary>
        private IXmlInshopDocumentReader _document = null;

        private string _fileName;
        private bool _isStandardDocument = true;

        /// <summary>
        /// Cached by the first constructor; the second leaves it null, so RootNode asks the reader
        /// each time.
        /// </summary>
        private System.Xml.XmlNode _rootNode;
        private bool serverMode = false;

        private XmlDocumentHolder() : base() { }

        public event ProgressEventHandler OnProgress;

        /// <summary>
        /// With useReader the file goes to an XmlDocumentReader at once and its document element is
        /// cached; otherwise nothing is loaded until Load is called. This constructor does not
        /// subscribe to reader progress.
        /// </summary>
        public XmlDocumentHolder(string fileName, bool useReader, bool serverMode)
        {
            _fileName = fileName;
            this.serverMode = serverMode;
            if (useReader)
            {
                _isStandardDocument = false;
                _document = new XmlDocumentReader(fileName);
                (_document as XmlDocumentReader).ServerMode = serverMode;
                _rootNode = _document.DocumentElement;
            }
            else
            {
                _isStandardDocument = true;
                _document = null;
            }
        }

        /// <summary>
        /// The server-mode flag is only stored here; it is not passed on to the reader.
        /// </summary>
        public XmlDocumentHolder(IXmlInshopDocumentReader document,bool serverMode) 
        {
            _document = document;
            _isStandardDocument = false;
            ServerMode = serverMode;
            document.OnProgress += this.document_OnProgress;
        }

        public bool ServerMode { get => serverMode; set => serverMode = value; }

        void document_OnProgress(object sender, ProgressEventArgs e)
        {
            if (OnProgress != null)
                OnProgress(sender, e);
        }

        /// <summary>
        /// Standard mode treats every child of the document element as a record.
        /// </summary>
        private XmlNodeList getRecordNodes()
        {
            if (IsStandardDocument)
                return this.DocumentElement.ChildNodes;
            else
                return _document.RecordNodes;
        }

        public bool IsStandardDocument { get { return _isStandardDocument; } }

        public override void Load(string filename)
        {
            if (IsStandardDocument)
                base.Load(filename);
            else
                _document.Load(filename);
        }
        /// <summary>
        /// Declared with new rather than override, so code holding this object as XmlDocument gets
        /// the base element, not the reader's.
        /// </summary>
        public new XmlElement DocumentElement
        {
            get
            {
                if (_isStandardDocument)
                    return base.DocumentElement;
                else
                {
                    return _document.DocumentElement;
                }
            }
        }

        /// <summary>
        /// Reader mode prefers the cached root and falls back to the reader's document element.
        /// </summary>
        public XmlNode RootNode
        {
            get
            {
                if (IsStandardDocument)
                    return this.DocumentElement;
                else
                    if (_rootNode != null)
                    return _rootNode;
                else
                    return _document.DocumentElement;
            }
        }

        public XmlNodeList RecordNodes {
            get {
                return getRecordNodes();
            }        
        }

        public void releaseNode(int index)
        {
            if (_document != null)
                _document.releaseNode(index);
        }
        /// <summary>
        /// Standard mode indexes the in-memory record list; reader mode asks the reader.
        /// </summary>
        public XmlNode getNode(int index)
        {
            if (IsStandardDocument)
            {
                return RecordNodes[index];
            }
            else
            {
                if (_document != null)
                    return _document.getNode(index);
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Only reader mode has anything to release; a standard document is left as it is.
        /// </summary>
        public void Release()
        {
            if (!IsStandardDocument)
            {
                _document.Release();
            }
        }
    }
}
