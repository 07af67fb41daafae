namespace Quaretix.InShop.Xml
{
    /// <summary>
    /// Kind of value an XmlParameter writes to its target.
    /// </summary>
    public enum XmlParameterValueType
    {
        /// <summary>
        /// Plain text, written as a text node.
        /// </summary>
        Text,

        /// <summary>
        /// An XML fragment.
        /// </summary>
        XML
    }
}
