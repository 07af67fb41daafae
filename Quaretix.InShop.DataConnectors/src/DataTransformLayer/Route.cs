/*
 * Describes one transform route as XML-serializable settings. These cover the stylesheet, given
 * either as a file name or as inline text, the target file and its encoding, a default relation
 * table, and switches for enabled, copy-only, discarding the target file and auto-creating the
 * transfer table. RouteElement derives from Route and re-declares some of these properties with
 * new. Each one passes straight to the base member, so reading or writing through either type
 * touches the same fields.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public class Route
    {
        #region Fields

        private string _id;
        private bool _isEnable;
        private bool _justCopy;

        private string _stylesheetFile;
        private string _stylesheet;
        private string _targetDataFile;

        private string _targetEncoding;

        private string _defaultRelationTable;

        private bool _discardTargetDataFile;

        private bool _autoCreateTransferTable;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every field at its default: strings null and switches false.
        /// </summary>
        public Route()
        {
        }

        public Route(string targetDataFile)
        {
            TargetDataFile = targetDataFile;
        }

        /// <summary>
        /// Chains to the target-file constructor first, then sets the stylesheet file.
        /// </summary>
        public Route(string stylesheetFile, string targetDataFile)
            : this(targetDataFile)
        {
            StylesheetFile = stylesheetFile;
        }

        #endregion

        #region Properties

        #region ID

        [XmlAttribute]
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region IsEnable

        [XmlAttribute]
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }

        #endregion

        #region JustCopy

        [XmlAttribute]
        public bool JustCopy
        {
            get { return _justCopy; }
            set { _justCopy = value; }
        }

        #endregion

        #region DiscardTargetDataFile

        [XmlAttribute]
        public bool DiscardTargetDataFile
        {
            get { return _discardTargetDataFile; }
            set { _discardTargetDataFile = value; }
        }

        #endregion

        #region AutoCreateTransferTable

        [XmlAttribute]
        public bool AutoCreateTransferTable
        {
            get { return _autoCreateTransferTable; }
            set { _autoCreateTransferTable = value; }
        }

        #endregion

        #region StylesheetFile

        [XmlAttribute]
        public string StylesheetFile
        {
            get { return _stylesheetFile; }
            set { _stylesheetFile = value; }
        }

        #endregion

        #region Stylesheet

        /// <summary>
        /// Serialized as an element rather than an attribute, so inline stylesheet text is kept as
        /// element content.
        /// </summary>
        [XmlElement]
        public string Stylesheet
        {
            get { return _stylesheet; }
            set { _stylesheet = value; }
        }

        #endregion

        #region TargetDataFile

        [XmlAttribute]
        public string TargetDataFile
        {
            get { return _targetDataFile; }
            set { _targetDataFile = value; }
        }

        #endregion

        #region TargetEncoding

        [XmlAttribute]
        public string TargetEncoding
        {
            get { return _targetEncoding; }
            set { _targetEncoding = value; }
        }

        #endregion

        #region DefaultRelationTable

        [XmlAttribute]
        public string DefaultRelationTable
        {
            get { return _defaultRelationTable; }
            set { _defaultRelationTable = value; }
        }

        #endregion

        #endregion
    }

    public class RouteElement : Route
    {
        #region Constructor

        public RouteElement()
            : base()
        {
        }

        /// <summary>
        /// Doesn't chain to the target-file constructor, so TargetDataFile stays null.
        /// </summary>
        public RouteElement(string stylesheetFile)
        { 
            StylesheetFile = stylesheetFile;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Hides Route.ID but reads and writes the same field, so the value is the same whether the
        /// object is seen as a Route or a RouteElement.
        /// </summary>
        [XmlAttribute]
        public new string ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }

        [XmlAttribute]
        public new bool IsEnable
        {
            get { return base.IsEnable; }
            set { base.IsEnable = value; }
        }

        [XmlAttribute]
        public new bool AutoCreateTransferTable
        {
            get { return base.AutoCreateTransferTable; }
            set { base.AutoCreateTransferTable = value; }
        }

        [XmlAttribute]
        public new string StylesheetFile
        {
            get { return base.StylesheetFile; }
            set { base.StylesheetFile = value; }
        }

        [XmlElement]
        public new string Stylesheet
        {
            get { return base.Stylesheet; }
            set { base.Stylesheet = value; }
        }

        [XmlAttribute]
        public new string DefaultRelationTable
        {
            get { return base.DefaultRelationTable; }
            set { base.DefaultRelationTable = value; }
        }

        #endregion
    }

}
