/*
 * Holds the path strings for one channel, read and written through XML serialization. BaseSetuper
 * exposes one instance for import and one for export. Every property is a plain get/set over its
 * own field, with no checks or defaults, so a path the configuration leaves out stays null.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors
{
    public class Locations
    {
        #region fields
        /// <summary>
        /// Backing fields for the properties below. All start as null, and none is read or written
        /// anywhere but its own property.
        /// </summary>
        private string _stylesheetLocation;
        private string _templateLocation;
        private string _requestLocation;
        private string _sourceDataLocation;
        private string _sourceFileLocation;
        private string _sourceDataLocationCopy;
        private string _targetDataLocation;
        private string _targetFileLocation;

        private string _sourceFileLocationImgCategory;
        private string _sourceFileLocationImgProduct;

        private string _sourceFileLocationFromDB;

        private string _sourceFileCustomerData;
        private string _sourceFileOrderData;
        private string _sourceFileProductData;

        private string _esConnectorTemplatePath;

        #endregion

        #region properties

        /// <summary>
        /// XmlElement without a name uses the property name as the element name. Renaming any
        /// property here would leave existing configuration files with elements that no longer load
        /// into it.
        /// </summary>
        [XmlElement]
        public string StylesheetLocation
        {
            get { return _stylesheetLocation; }
            set { _stylesheetLocation = value; }
        }

        [XmlElement]
        public string RequestLocation
        {
            get { return _requestLocation; }
            set { _requestLocation = value; }
        }

        [XmlElement]
        public string TemplateLocation
        {
            get { return _templateLocation; }
            set { _templateLocation = value; }
        }

        [XmlElement]
        public string SourceDataLocation
        {
            get { return _sourceDataLocation; }
            set { _sourceDataLocation = value; }
        }

        /// <summary>
        /// Nothing here links the data and file locations to each other. Each value is stored
        /// exactly as set or as read from XML.
        /// </summary>
        [XmlElement]
        public string SourceFileLocation
        {
            get { return _sourceFileLocation; }
            set { _sourceFileLocation = value; }
        }

        [XmlElement]
        public string SourceDataLocationCopy
        {
            get { return _sourceDataLocationCopy; }
            set { _sourceDataLocationCopy = value; }
        }

        [XmlElement]
        public string TargetDataLocation
        {
            get { return _targetDataLocation; }
            set { _targetDataLocation = value; }
        }

        [XmlElement]
        public string TargetFileLocation
        {
            get { return _targetFileLocation; }
            set { _targetFileLocation = value; }
        }

        [XmlElement]
        public string SourceFileLocationImgCategory
        {
            get { return _sourceFileLocationImgCategory; }
            set { _sourceFileLocationImgCategory = value; }
        }

        [XmlElement]
        public string SourceFileLocationImgProduct
        {
            get { return _sourceFileLocationImgProduct; }
            set { _sourceFileLocationImgProduct = value; }
        }

        /// <summary>
        /// XmlSerializer leaves out elements whose value is null. A configuration saved with this
        /// path unset has no element for it, and loads back as null.
        /// </summary>
        [XmlElement]
        public string SourceFileLocationFromDB
        {
            get { return _sourceFileLocationFromDB; }
            set { _sourceFileLocationFromDB = value; }
        }

        [XmlElement]
        public string SourceFileCustomerData
        {
            get { return _sourceFileCustomerData; }
            set { _sourceFileCustomerData = value; }
        }

        [XmlElement]
        public string SourceFileOrderData
        {
            get { return _sourceFileOrderData; }
            set { _sourceFileOrderData = value; }
        }

        [XmlElement]
        public string SourceFileProductData
        {
            get { return _sourceFileProductData; }
            set { _sourceFileProductData = value; }
        }

        /// <summary>
        /// Like every other location here, the value is stored as given. Nothing in this class
        /// checks that the path exists or has a particular form.
        /// </summary>
        [XmlElement]
        public string ESConnectorTemplatePath
        {
            get { return _esConnectorTemplatePath; }
            set { _esConnectorTemplatePath = value; }
        }

        #endregion
    }
}
