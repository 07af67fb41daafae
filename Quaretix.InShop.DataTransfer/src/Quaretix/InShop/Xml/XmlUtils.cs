using System;
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml;
using System.Xml.XPath;

namespace Quaretix.InShop.Xml
{
    /// <summary>
    /// Exception thrown if some XML operation with Parameters fails.
    /// </summary>
    public class XmlParameterException : Exception
    {
        //Default constructor. Calls base Exception.
        public XmlParameterException() { }

        //Constructor with explicit message. Calls base Exception.
        public XmlParameterException(string Message)
            : base(Message)
        { }

        //Constructor with explicit message and inner exception. Calls base Exception.
        public XmlParameterException(string Message, Exception InnerException)
            : base(Message, InnerException)
        { }
    }

    /// <summary>
    /// Utility methods to simplify some errorruned tasks with XMLs.
    /// </summary>
    public static class XmlUtils
    {
        /// <summary>
        /// Method tries to read an XML attribute by its name.
        /// XML standard - this function skips instances with multiple attribute names (not allowed in stardard XML).
        /// </summary>
        /// <param name="AttributeName">XML attribute name (case sensitive).</param>
        /// <param name="DefaultValue">If attribute is not found, return this value as default.</param>
        /// <returns>Returns string with XML attribute value or DefaultValue.</returns>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        public static string ReadAttribute(XmlElement Element, string AttributeName, string DefaultValue)
        {
            // Element is checked before AttributeName, so when both are invalid the caller always
            // sees the error about Element.
            if (Element == null) { throw new ArgumentNullException("Element"); }
            // Null and empty names are split so that each gets its own exception type,
            // ArgumentNullException or ArgumentException.
            if (string.IsNullOrEmpty(AttributeName))
            {
                if (AttributeName == null) { throw new ArgumentNullException("AttributeName cannot be null.", "AttributeName"); }
                throw new ArgumentException("AttributeName cannot be empty.", "AttributeName");
            }
            return ReadAttributeInternal(Element, AttributeName, DefaultValue);
        }

        /// <summary>
        /// Arguments are not checked here; only the public ReadAttribute overload validates them
        /// before calling in.
        /// </summary>
        private static string ReadAttributeInternal(XmlElement Element, string AttributeName, string DefaultValue)
        {
            // Reads value of attribute
            XmlAttribute Attribute = Element.Attributes[AttributeName];
            // DefaultValue is used only when the attribute is absent. An attribute that is present
            // with an empty value returns an empty string, not DefaultValue.
            if (Attribute == null) { return DefaultValue; }
            return Attribute.Value;
        }

        /// <summary>
        /// Tries to read an XML attribute by its name.
        /// XML standard - this function skips instances with multiple attribute names (not allowed in stardard XML).
        /// As a DefaultValue uses null (not Quaretix.InShop.Xml.XmlUtils.ReadAttribute(XmlElement, string, string) = null).
        /// </summary>
        /// <param name="AttributeName">XML attribute name (case sensitive).</param>
        /// <returns>Returns string with XML attribute value or null (DefaultValue).</returns>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        public static string ReadAttribute(XmlElement Element, string AttributeName) { return ReadAttribute(Element, AttributeName, null); }

        /// <summary>
        /// Tries to read an XML attribute by its name.
        /// XML standard - this function skips instances with multiple attribute names (not allowed in stardard XML).
        /// If the attribute is not set it math throw Quaretix.InShop.Xml.XmlParameterException.
        /// </summary>
        /// <param name="AttributeName">XML attribute name (case sensitive).</param>
        /// <returns>Returns string with XML attribute value.</returns>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="Quaretix.InShop.Xml.XmlParameterException"/>
        public static string ReadObligatoryAttribute(XmlElement Element, string AttributeName)
        {
            // These checks match ReadAttribute, so both methods reject bad arguments the same way.
            if (Element == null) { throw new ArgumentNullException("Element"); }
            if (string.IsNullOrEmpty(AttributeName))
            {
                if (AttributeName == null) { throw new ArgumentNullException("AttributeName cannot be null.", "AttributeName"); }
                throw new ArgumentException("AttributeName cannot be empty.", "AttributeName");
            }
            // Attributes are looked up by exact, case-sensitive name. A name with a namespace
            // prefix has to be passed with that prefix.
            XmlAttribute Attribute = Element.Attributes[AttributeName];
            // The element path goes into the message so a missing attribute can be found in a
            // large file, for example "Missing attribute "Name" of element "/Params/Param"."
            if (Attribute == null) { throw new XmlParameterException("Missing attribute \"" + AttributeName + "\" of element \"" + GetElementPath(Element) + "\"."); }
            return Attribute.Value;
        }

        /// <summary>
        /// Tries to read an XML attribute by its name.
        /// XML standard - this function skips instances with multiple attribute names (not allowed in stardard XML).
        /// If the attribute is not set it math throw Quaretix.InShop.Xml.XmlParameterException.
        /// If it is empty it will also throw Quaretix.InShop.Xml.XmlParameterException.
        /// </summary>
        /// <param name="AttributeName">XML attribute name (case sensitive).</param>
        /// <returns>Returns string with XML attribute value.</returns>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="Quaretix.InShop.Xml.XmlParameterException"/>
        public static string ReadFilledAttribute(XmlElement Element, string AttributeName)
        {
            // Argument validation and the missing-attribute error both come from
            // ReadObligatoryAttribute. This method only adds the rule that the value must not be
            // empty.
            string Value = ReadObligatoryAttribute(Element, AttributeName);
            // Only an empty value is rejected here. A value made of whitespace still passes.
            if (string.IsNullOrEmpty(Value)) { throw new XmlParameterException("Attribute \"" + AttributeName + "\" of element \"" + GetElementPath(Element) + "\" cannot be empty."); }
            return Value;
        }

        /// <summary>
        /// Reads element path to FIRST element that is child of XmlNode that is not XmlElement.
        /// (That is best way to represent information where element is.)
        /// </summary>
        /// <param name="Element">XmlElement where to start.</param>
        /// <returns>Returns XmlElement path string.</returns>
        /// <exception cref="System.ArgumentNullException"/>
        public static string GetElementPath(XmlElement Element)
        {
            // Only the starting element has to be non-null. Null parents are the normal end of the
            // walk.
            if (Element == null) { throw new ArgumentNullException("Element"); }
            var Path = new StringBuilder();
            GetElementPathRecursion(Element, Path);
            return Path.ToString();
        }

        /// <summary>
        /// Ancestors are appended before the current element, so the path reads from the outermost
        /// element inward. For &lt;a&gt;&lt;b&gt;&lt;c/&gt;&lt;/b&gt;&lt;/a&gt;, starting at c
        /// gives "/a/b/c".
        /// </summary>
        private static void GetElementPathRecursion(XmlElement Element, StringBuilder Path)
        {
            // Recursion exit condition.
            if (Element == null) { return; }
            // Recursion
            GetElementPathRecursion(Element.ParentNode as XmlElement, Path);
            // The walk stops at the first parent that is not an XmlElement, such as the
            // XmlDocument or no parent at all. A detached element therefore gives just "/name".
            Path.Append("/");
            Path.Append(Element.Name);
        }
    }

    /// <summary>
    /// Parametrized XML document.
    /// </summary>
    public sealed class ParametricXmlDocument : XmlDocument
    {
        /// <summary>
        /// Create new instance of this class.
        /// </summary>
        public ParametricXmlDocument()
        { }
    }

    /// <summary>
    /// Parameter that can be used to modify Parametrized XML file.
    /// </summary>
    public sealed class XmlParameter
    {
        /// <summary>
        /// Name of parameter.
        /// </summary>
        public string Name;
        
        /// <summary>
        /// Type of values this parameter takes.
        /// </summary>
        public XmlParameterValueType ValueType;
        
        /// <summary>
        /// Target of parameter that says where to write its value. Must be XPath to XmlElement.
        /// </summary>
        public XPathExpression Target;
        
        /// <summary>
        /// Description of value.
        /// </summary>
        public string Value;

        /// <summary>
        /// Create new instance of this class using specific values.
        /// </summary>
        /// <param name="Name">Name of parameter.</param>
        /// <param name="ValueType">Type of values this parameter takes.</param>
        /// <param name="Target">XPath of object this parameter can target.</param>
        /// <param name="Value">Description of value.</param>
        public XmlParameter(string Name, XmlParameterValueType ValueType, XPathExpression Target, string Value)
        {
            this.Name = Name;
            this.ValueType = ValueType;
            this.Target = Target;
            this.Value = Value;
        }

        /// <summary>
        /// Create new instance of this class using data from XmlNode.
        /// </summary>
        public XmlParameter(XmlNode Node)
        {
        }

        /// <summary>
        /// Stores data from XML file into parameter.
        /// </summary>
        /// <param name="Element">XmlElement to parse.</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        /// <exception cref="Quaretix.InShop.Xml.XmlParameterException"/>
        public void LoadFromXml(XmlElement Element)
        {
            if (Element == null) { throw new ArgumentNullException("Element"); }
            // Name and Target must be present and non-empty, otherwise XmlParameterException is
            // thrown. Name is assigned before Target is read, so a failure on Target leaves the
            // new Name already stored.
            this.Name = XmlUtils.ReadFilledAttribute(Element, "Name");
            // XPathExpression.Compile throws an XPathException when the Target text is not a valid
            // XPath expression.
            this.Target = XPathExpression.Compile(XmlUtils.ReadFilledAttribute(Element, "Target"));
            string Flags = XmlUtils.ReadAttribute(Element, "DefaultValue");
        }

        /// <summary>
        /// Converts value from string to XmlNode acording to desired ValueType.
        /// </summary>
        /// <param name="StringValue">Textvalue that should be something.</param>
        /// <param name="ValueType">Desired ValueType.</param>
        /// <param name="Parent">An parent where to attach created XmlNode.</param>
        /// <returns>XmlNode containing data from StringValue.</returns>
        /// <exception cref="System.NotImplementedException"/>
        private static XmlNode GetValueFromString(string StringValue, XmlParameterValueType ValueType, XmlDocument Parent)
        {
            // Only Text values can be turned into nodes. Every other value type throws
            // NotImplementedException.
            switch(ValueType) {
            case XmlParameterValueType.Text:
                // The text node is created by the given document but not attached to it. The
                // caller has to insert it.
                return Parent.CreateTextNode(StringValue);
            case XmlParameterValueType.XML:
                throw new System.NotImplementedException("This version doesn't support value " + ValueType.ToString() + " of type " + typeof(XmlParameterValueType).FullName);
            default:
                throw new System.NotImplementedException("This version doesn't support value " + ValueType.ToString() + " of type " + typeof(XmlParameterValueType).FullName);
            }
        }
	}
}
