/*
 * Holds one XML-serializable name/value pair tagged with a MetadataTypes value, all three written
 * as XML attributes. The empty constructor is what XmlSerializer needs to create instances, and
 * the other one sets all three properties at once.
 */
using System;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Extra informace obsažené v datech.
    /// </summary>
    public class Metadata
    {
        private MetadataTypes _type;
        private string _name;
        private string _value;

        public Metadata() { }

        public Metadata(MetadataTypes type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        [XmlAttribute]
        public MetadataTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [XmlAttribute]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
