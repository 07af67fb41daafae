/*
 * Pairs an XSLT extension object with the namespace URI it is registered under. An empty URI makes
 * DataTransformator use its default namespace.
 */
namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    public class XslExtensionItem
    {
        public XslExtensionItem() { }

        /// <summary>
        /// Registers the object with an empty URI, so it falls under the default namespace.
        /// </summary>
        public XslExtensionItem(object xslExtensionObject) : this(string.Empty, xslExtensionObject) { }

        public XslExtensionItem(string namespaceUri, object xslExtensionObject)
        {
            NamespaceUri = namespaceUri;
            XslExtensionObject = xslExtensionObject;
        }

        public string NamespaceUri { get; set; }

        public object XslExtensionObject { get; set; }
    
    }
}
