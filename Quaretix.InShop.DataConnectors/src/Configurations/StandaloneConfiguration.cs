/*
 * XML-serialized pair of attributes naming a property path and a file. Both are plain strings with
 * no validation, and they stay null when absent from the XML.
 */
using System.Xml.Serialization;


namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class StandaloneConfiguration
    {


        private string _propertyPath;
        private string _file;

        [XmlAttribute]
        public string PropertyPath
        {
            get { return _propertyPath; }
            set { _propertyPath = value; }
        }

        [XmlAttribute]
        public string File
        {
            get { return _file; }
            set { _file = value; }
        }

        public StandaloneConfiguration()
        {
        }

    }
}
