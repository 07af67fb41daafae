/*
 * Describes one XSLT extension entry from the transform configuration as a namespace URI and a
 * type name, both read from XML attributes. GetXslExtensionsInstance walks
 * Runtime.TransformConfiguration.XslExtensionTypes in order, resolves each type name by
 * reflection, creates an instance, and pairs it with its namespace URI. An entry that cannot be
 * resolved or created stops the whole build with a DataConnectorConfigurationException, so the
 * caller gets either an item for every entry or an exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    public class XslExtensionType
    {
        #region Fields
        private string _namespaceUri;
        private string _type;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the namespace URI.
        /// </summary>
        /// <value>The namespace URI.</value>
        [XmlAttribute]
        public string NamespaceUri
        {
            get { return _namespaceUri; }
            set { _namespaceUri = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Vrati seznam vsech instanci xslt rozsireni definovanych v konfiguraci
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="relationDatabase"></param>
        /// <returns></returns>
        internal static List<XslExtensionItem> GetXslExtensionsInstance(Configuration configuration, IRelationDatabase relationDatabase)
        {
            List<XslExtensionItem> xslExtensions = new List<XslExtensionItem>();

            foreach (XslExtensionType item in configuration.Runtime.TransformConfiguration.XslExtensionTypes)
            {
                object instance = null;
                Type type = null;

                if (String.IsNullOrEmpty(item.Type)) throw new DataConnectorConfigurationException(ExceptionsMessages.XslExtensionTypeNotSetType);
                // Type.GetType returns null instead of throwing when the name is not found. A name
                // without an assembly qualifier is searched only in the calling assembly and the
                // core library. The check below turns a null into a configuration error.
                type = System.Type.GetType(item.Type);
                if (type == null) throw new DataConnectorConfigurationException(String.Format(ExceptionsMessages.XslExtensionTypeSetUknowType, item.Type));


                // Constructors are tried in this order: (Configuration, IRelationDatabase), then
                // (Configuration), then the parameterless one through Activator. An exception from
                // any of them, including a missing parameterless constructor, is caught and passed
                // as the inner exception below.
                ConstructorInfo ci = type.GetConstructor(new Type[] { typeof(Configuration), typeof(IRelationDatabase) });
                Exception innerEx = null;

                try
                {
                    if (ci != null) instance = ci.Invoke(new object[] { configuration, relationDatabase });
                    else
                    {
                        ci = type.GetConstructor(new Type[] { typeof(Configuration) });
                        if (ci != null) instance = ci.Invoke(new object[] { configuration });
                        else instance = Activator.CreateInstance(type);
                    }
                }
                catch (Exception ex)
                {
                    instance = null;
                    innerEx = ex;
                }
                if (instance == null) throw new DataConnectorConfigurationException(String.Format(ExceptionsMessages.XslExtensionTypeCreateFail, type), innerEx);

                // The namespace URI is passed on without checks, so an entry without NamespaceUri
                // still yields an item.
                xslExtensions.Add(new XslExtensionItem(item.NamespaceUri, instance));
            }

            return xslExtensions;
        }
        #endregion
        
    }
}
