/*
 * Describes one replaceable identifier in a query text, serialized as XML attributes: the
 * identifier to match, the name and value written in its place, a type string, a usage rule and
 * the mode it applies to.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class QueryParameter
    {
        /// <summary>
        /// DataProvider.ParseQueryString inserts a parameter when its rule is Always or its value
        /// is non-empty. For IfNotNull it also inserts an empty-string value.
        /// </summary>
        public enum UsageRules
        {
            Always,
            IfNotNull,
            IfHasValue
        }

        string _identifier;
        string _name;
        string _value;
        string _type;

        /// <summary>
        /// Defaults to Always, the first enum member, when the attribute is absent.
        /// </summary>
        UsageRules _usageRule;
        Mode _mode;

        [XmlAttribute]
        public string Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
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

        [XmlAttribute]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [XmlAttribute]
        public UsageRules UsageRule
        {
            get { return _usageRule; }
            set { _usageRule = value; }
        }

        [XmlAttribute]
        public Mode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
    }
}
