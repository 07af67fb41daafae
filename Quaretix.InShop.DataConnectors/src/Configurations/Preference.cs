/*
 * Holds one named, XML-serializable preference whose effective value falls back to a default.
 */
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class Preference
    {
        #region Fields

        private string _name;
        private string _defaultValue;
        private string _value;

        #endregion

        #region Constructor

        public Preference()
        {
            // DefaultValue starts empty rather than null, so an unset preference reads as an empty
            // string.
            DefaultValue = string.Empty;
        }

        public Preference(string name)
            : this()
        {
            Name = name;
        }

        #endregion

        #region Properties

        #region Name

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion

        #region DefaultValue

        [XmlAttribute]
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        #endregion

        #region Value

        [XmlAttribute]
        public string Value
        {
            // Null and empty both count as unset. For example, with Value "" and DefaultValue "x"
            // the getter returns "x", so an empty string can't be stored apart from the default.
            get { return string.IsNullOrEmpty(_value) ? DefaultValue : _value; }
            set { _value = value; }
        }

        #endregion

        #endregion
    }
}
