using System;
using System.Collections.Generic;
using System.Xml;
using GotDotNet.XPath;
using System.IO;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Log.File
{
    /// <summary>
    /// Provides object for save log protocol
    /// </summary>
    [XmlRoot]
    public sealed class LogProtocol 
    {
        #region Fields
        private Header _header;
        private List<TransformSection> _transformSection;
        private DataProviderSection _dataProviderSection;
        #endregion

        #region Static context
        /// <summary>
        /// Nacte a vrati hlavičku protokolu bez nacitani zbytku
        /// </summary>
        /// <param name="fileName">Protokol</param>
        /// <returns></returns>
        public static Header LoadHeader(string fileName)
        {
            try
            {
                using (XPathReader xr = new XPathReader(fileName, "/LogProtocol/Header"))
                {
                    xr.MoveToContent();
                    if (xr.ReadUntilMatch(false))
                    {
                        string xml = xr.ReadOuterXml();
                        // The fragment is deserialized on its own, so Header must stay
                        // serializable as a root element named Header.
                        StringReader sr = new StringReader(xml);
                        XmlSerializer serializer = new XmlSerializer(typeof(Header));
                        Header header = (Header)serializer.Deserialize(sr);

                        return header;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return null;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize new instance of <see cref="LogProtocol"/> class.
        /// </summary>
        public LogProtocol()
        {
            // Every part is created up front, so HasWarnings and HasErrors can read the sections
            // without null checks, unless a setter later assigns null.
            this.Header = new Header();
            this.DataProviderSection = new DataProviderSection();
            this.TransformSection = new List<TransformSection>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get or set protocol operation header info
        /// </summary>
        /// <value>The header.</value>
        [XmlElement]
        public Header Header
        {
            get { return _header; }
            set { _header = value; }
        }

        /// <summary>
        /// Get or set log protocol section for data provider
        /// </summary>
        /// <value>The data provider section.</value>
        [XmlElement]
        public DataProviderSection DataProviderSection
        {
            get { return _dataProviderSection; }
            set { _dataProviderSection = value; }
        }

        /// <summary>
        /// Get or set log protocol section for transform
        /// </summary>
        /// <value>The transform section.</value>
        [XmlArray]
        public List<TransformSection> TransformSection
        {
            get { return _transformSection; }
            set { _transformSection = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has warnings.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has warnings; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool HasWarnings
        {
            // True if the data provider section or any transform section holds at least one
            // Warning message.
            get
            {
                if (_dataProviderSection.HasWarnings) return true;
                foreach (MessageSection ms in _transformSection) if (ms.HasWarnings) return true;

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value><c>true</c> if this instance has errors; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool HasErrors
        {
            // Same scan as HasWarnings, for Error messages.
            get
            {
                if (_dataProviderSection.HasErrors) return true;
                foreach (MessageSection ms in _transformSection) if (ms.HasErrors) return true;

                return false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Identifies the target database and shop; the parameterless constructor is there for
    /// XmlSerializer.
    /// </summary>
    public class DataStoreInfo
    {
        /// <summary>
        /// Jmeno DB serveru
        /// </summary>
        public string DBServerName;
        /// <summary>
        /// Jmeno DB
        /// </summary>
        public string DBName;
        /// <summary>
        /// Jmeno obchodu
        /// </summary>
        public string ShopName;

        public DataStoreInfo()
        {
        }
        public DataStoreInfo(string server, string db, string shopname)
        {
            DBServerName=server;
            DBName=db;
            ShopName=shopname;
        }
    }
}
