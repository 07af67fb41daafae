/*
 * Represents one tag attribute as a node holding a name and a value, with a flag that marks an
 * attribute which has no value.
 */
using System;

namespace Quaretix.InShop.Modules.HtmlParser.HtmlDoc
{
    public class Attribute : HtmlTagNode
    {
        internal Attribute() { }
        public Attribute(string name, string value)
        {
            this.name = name;
            this.value = value;
            _nodeType = HtmlNodeTypeEnum.TAGATTRIBUTE;
        }
        /// <summary>
        /// In the valueless form, value is null and empty is true, so callers can tell it apart
        /// from an attribute whose value is an empty string.
        /// </summary>
        public Attribute(string name)
        {
            this.name = name;
            value = null;
            empty = true;
            _nodeType = HtmlNodeTypeEnum.TAGATTRIBUTE;
        }

        public string name;
        public string value;
        public bool empty = false;
        internal override string getNodeValue(string nodeName)
        {
            // Only the self path "." or a null or empty name yields the value; any other name
            // gives an empty string.
            if (nodeName == "." || string.IsNullOrEmpty(nodeName))
                return value;
            else
                return string.Empty;
        }

        protected override string getInnerText()
        {
            return value;
        }
    }
}
