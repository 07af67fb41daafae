using System;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Quaretix.InShop.PohodaConnectors.Utils
{
    /// <summary>
    /// Obsahuje definice namespace schémat Pohody. Při volání XPath výrazu je nutno nadefinovat namespace prefix
    /// </summary>
    class PohodaXsltContext : XsltContext
    {
        private static PohodaXsltContext _default;


        /// <summary>
        /// Default is created once and shared by every query in ResponseParser.
        /// </summary>
        static PohodaXsltContext()
        {
            Default = new PohodaXsltContext();
        }

        /// <summary>
        /// Inicializuje novou instanci PohodaXsltContext
        /// </summary>
        public PohodaXsltContext()
        {
            AddNamespace("rsp", "http://www.stormware.cz/schema/version_2/response.xsd");
            AddNamespace("rdc", "http://www.stormware.cz/schema/version_2/documentresponse.xsd");
            AddNamespace("typ", "http://www.stormware.cz/schema/version_2/type.xsd");
            AddNamespace("lst", "http://www.stormware.cz/schema/version_2/list.xsd");
            AddNamespace("acu", "http://www.stormware.cz/schema/version_2/accountingunit.xsd");
            AddNamespace("inv", "http://www.stormware.cz/schema/version_2/invoice.xsd");
            AddNamespace("vch", "http://www.stormware.cz/schema/version_2/voucher.xsd");
            AddNamespace("int", "http://www.stormware.cz/schema/version_2/intDoc.xsd");
            AddNamespace("stk", "http://www.stormware.cz/schema/version_2/stock.xsd");
            AddNamespace("ord", "http://www.stormware.cz/schema/version_2/order.xsd");
            AddNamespace("ofr", "http://www.stormware.cz/schema/version_2/offer.xsd");
            AddNamespace("enq", "http://www.stormware.cz/schema/version_2/enquiry.xsd");
            AddNamespace("vyd", "http://www.stormware.cz/schema/version_2/vydejka.xsd");
            AddNamespace("pri", "http://www.stormware.cz/schema/version_2/prijemka.xsd");
            AddNamespace("bal", "http://www.stormware.cz/schema/version_2/balance.xsd");
            AddNamespace("pre", "http://www.stormware.cz/schema/version_2/prevodka.xsd");
            AddNamespace("vyr", "http://www.stormware.cz/schema/version_2/vyroba.xsd");
            AddNamespace("pro", "http://www.stormware.cz/schema/version_2/prodejka.xsd");
            AddNamespace("con", "http://www.stormware.cz/schema/version_2/contract.xsd");
            AddNamespace("adb", "http://www.stormware.cz/schema/version_2/addressbook.xsd");
            AddNamespace("prm", "http://www.stormware.cz/schema/version_2/parameter.xsd");
            AddNamespace("ftr", "http://www.stormware.cz/schema/version_2/filter.xsd");
            // lst2 maps to the same namespace as lst, so both prefixes match the same elements.
            AddNamespace("lst2", "http://www.stormware.cz/schema/version_2/list.xsd");
            AddNamespace("eStk", "http://www.stormware.cz/schema/version_2/List_stock.xsd");            
        }
        #region Public
        /// <summary>
        /// Vrací výchozí PohodaXsltContext
        /// </summary>
        public static PohodaXsltContext Default
        {
            get { return _default; }
            private set { _default = value; }
        }

        /// <summary>
        /// When overridden in a derived class, compares the current document to another document.
        /// </summary>
        /// <param name="baseUri">The base URI of the current document.</param>
        /// <param name="nextbaseUri">The base URI of the document to compare to.</param>
        /// <returns>
        /// Integer value indicating document order of the document being compared to the current document. 
        /// </returns>
        public override int CompareDocument(string baseUri, string nextbaseUri)
        {
            return 0;
        }
        

        /// <summary>
        /// Vrací informaci zda jsou bílé znaky v node zachovány
        /// </summary>
        /// Vrací hodnotu "true"
        public override bool PreserveWhitespace(XPathNavigator node)
        {
            return true;
        }
        

        /// <summary>
        /// Metodu nelze použít
        /// </summary>
        public override IXsltContextFunction ResolveFunction(string prefix, string name, XPathResultType[] ArgTypes)
        {
            // Any XPath function call with a prefix throws here. Only built-in XPath functions
            // work in queries.
            throw new NotImplementedException();
        }
        

        /// <summary>
        /// Metodu nelze použít
        /// </summary>
        public override IXsltContextVariable ResolveVariable(string prefix, string name)
        {
            throw new NotImplementedException();
        }
        

        /// <summary>
        /// Nelze použít.
        /// </summary>
        public override bool Whitespace
        {
            get { return true; }
        }
        #endregion
    }
}
