/*
 * Pairs an InShop ID with an external ID and an optional update time. Only the two IDs map to XML
 * attributes; Updated is not serialized.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Relations
{
    public class Record
    {
        private string _inShopID;
        private string _externalID;
        private System.DateTime? _updated;

        /// <summary>
        /// Both IDs are trimmed here, so a null ID throws. Values set through the properties or by
        /// XmlSerializer are not trimmed.
        /// </summary>
        public Record(string inShopID, string externalID, System.DateTime? updated)
        {
            InShopID = inShopID.Trim();
            ExternalID = externalID.Trim();
            Updated = updated;
        }

        public Record(string inShopID, string externalID)
          : this(inShopID, externalID, null)
        {
            
        }


        /// <summary>
        /// Parameterless constructor that XmlSerializer needs.
        /// </summary>
        public Record()
        {
        }

        [XmlAttribute]
        public string InShopID
        {
            get { return this._inShopID; }
            set { this._inShopID = value; }
        }

        [XmlAttribute]
        public string ExternalID
        {
            get { return this._externalID; }
            set { this._externalID = value; }
        }

        [XmlIgnore]
        public System.DateTime? Updated
        {
            get { return this._updated; }
            set { this._updated = value; }
        }

    }
}
