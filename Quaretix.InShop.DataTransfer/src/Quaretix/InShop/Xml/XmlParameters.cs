/*
 * Holds the parameters of a ParametricXmlDocument by name and exposes a Modified event that
 * reports the sender, the parameter name and its value.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.XPath;
using DataTransfer.Properties;

namespace Quaretix.InShop.Xml
{
    public sealed class XmlParameters
    {
        #region music from the spheres

        public delegate void ModifiedDelegate(XmlParameters Sender, String ParameterName, String ParameterValue);
        
        public event ModifiedDelegate Modified;


        private Dictionary<String, XmlParameter> _Parameters;

        private ParametricXmlDocument _Parent;
        private XPathNavigator _Navigator;
        #endregion

        public XmlParameters(ParametricXmlDocument Parent)
        {
			// Names compare case-insensitively under the invariant culture, so Price and PRICE are
			// one key.
			_Parameters = new Dictionary<String, XmlParameter>(StringComparer.InvariantCultureIgnoreCase);
            // A null Parent throws ArgumentNullException here, after the dictionary has been
            // created.
            if (Parent == null) throw new ArgumentNullException("Parent");
            _Parent = Parent;
            _Parent.CreateNavigator();
        }

        public XmlParameters(ParametricXmlDocument Parent, XPathExpression LoadParametersFromPath)
            : this(Parent)
        {
        }


        public void Add(XmlParameter Parameters)
        {
        }

		public void LoadFromXml(System.Xml.XmlDocument XML, string RootNodeXPath, bool Replace, bool Overwrite)
		{
			if (XML == null) throw new ArgumentNullException("XML");
			if (RootNodeXPath == null) throw new ArgumentNullException("RootNodeXPath");

			// Both arguments are checked before any XPath query runs. Each node matched by
			// RootNodeXPath is then searched for its direct Param children.
			var rootNodes = XML.SelectNodes(RootNodeXPath);
			foreach (XmlNode rootNode in rootNodes)
			{
				var paramNodes = rootNode.SelectNodes("Param");
			}
		}
    }
}
