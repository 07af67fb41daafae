using System;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// Allows you to reconcile the value of the corporate code list (InShopCode) with the value of the code list external system (ExternalCode).
    /// <para>
    /// Compared with the element Mapping, DefaultMapping allows expression of a string to specify value of text selected corporate code from InShop.
    /// Instead of specifying a specific value (as Mapping), you can set "~Variable~"."~Property~", where Variable represents a defined DataAccessProvider Components and Property an accessible property there. 
    /// This simplifies the configuration, if it is not possible to anticipate what value will be transmitted in the individual attributes in advance.
    /// </para>
    /// <para>
    /// Works only of the following components:
    /// </para>
    /// <list type="bullet">
    /// <item>InShop.DataConnectors.DataProviding.SnapDatabaseProvider</item>
    /// <item>InShop.DataConnectors.DataProviding.InShopDatabaseProvider</item>
    /// </list>
    /// </summary>
    public class DefaultMapping : Mapping
    {

        /// <summary>
        /// These values hold "~Variable~"."~Property~" expressions, resolved elsewhere, and not
        /// literal codes as in Mapping.
        /// </summary>
        private string _defaultInShopCode;
        private string _defaultExternalCode;

        /// <summary>
        /// Specifies a string that supposed to “translate” to index into the "positive" list of InShop.
        /// For example: "~ODATA~". Customer ID will be promptly translated only if the configuration contains the following element:
        /// <code>
        ///&lt;Component Name="ODATA" Type="Quaretix.InShop.DataConnectors.DataProviding.InShopDatabaseProvider"&gt;
        ///	&lt;Property Name="ID" Value="701" /&gt; 
        ///&lt;/Component&gt;
        /// </code>
        /// </summary>
        [XmlAttribute]
        public string DefaultInShopCode
        {
            get { return this._defaultInShopCode; }
            set { this._defaultInShopCode = value; }
        }

        /// <summary>
        /// Specifies a string that is supposed to translate to exchange code from external system. 
        /// Syntax is equal to attribute DefaultInShopCode.
        /// </summary>
        [XmlAttribute]
        public string DefaultExternalCode
        {
            get { return this._defaultExternalCode; }
            set { this._defaultExternalCode = value; }
        }

        public DefaultMapping() { }

        /// <summary>
        /// The base constructor still runs, so Parameters is initialized. The inherited InShopCode
        /// and ExternalCode stay null.
        /// </summary>
        public DefaultMapping(string defaultInShopCode, string defaultExternalCode)
        {
            this.DefaultInShopCode = defaultInShopCode;
            this.DefaultExternalCode = defaultExternalCode;
        }

    }
}
