/*
 * Maps an XML schema file onto a tree of SchemaSetuperItem objects and moves their DisplayValue
 * settings between that tree, an SQLConfig store and an XmlDocument copy of the file. Load reads
 * the file once and builds items keyed by a lowercase dotted element path. It fills properties
 * marked with SchemaSetuperItemAttribute from attributes in the class namespace, and an element
 * without such an attribute takes its parent's value. The instance methods read or write each
 * item's DisplayValue in the store, with the file name as section and the path as key.
 * SaveToXmlDocument reloads the file, indexes its elements by the same path format and writes each
 * DisplayValue into them.
 */
using Quaretix.InShop.DatabaseLayer;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Xml;
using System.IO;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes
{
    public sealed class SchemaSetuper
    {
        /// <summary>
        /// Load reads mapped attributes in this namespace, but the "{:name:}" form reads an
        /// attribute with no namespace.
        /// </summary>
        public const string Namespace = "http://quaretix.cz/InShop4/SchemaSetuper";
        private SQLConfig sqlConfig;

        public SchemaSetuper(SQLConfig sqlConfig)
        {
            if (sqlConfig == null) throw new ArgumentNullException("sqlConfig");
            this.sqlConfig = sqlConfig;
        }

        /// <summary>
        /// Returns the root item with DisplayValue filled from the store for every descendant whose
        /// path has a stored key; the root's own value is not read.
        /// </summary>
        public SchemaSetuperItem GeSchemaWithDBValues(string xmlSchemaPath)
        {
            if (!File.Exists(xmlSchemaPath)) throw new System.IO.FileNotFoundException(xmlSchemaPath);
            SchemaSetuperItem schemaItem = Load(xmlSchemaPath);
            // Section is the bare file name with extension, so equally named files in different
            // folders share one section.
            ReadSchemaDatabaseValues(schemaItem.Items, new FileInfo(xmlSchemaPath).Name);
            return schemaItem;
        }

        public XmlDocument GetXmlSchemaWithDBValues(string xmlSchemaPath)
        {
            if (!File.Exists(xmlSchemaPath)) throw new System.IO.FileNotFoundException(xmlSchemaPath);
            SchemaSetuperItem schemaItem = GeSchemaWithDBValues(xmlSchemaPath);
            return SaveToXmlDocument(schemaItem, xmlSchemaPath);
        }

        /// <summary>
        /// The file is only checked to exist and its name taken for the section; it is not parsed,
        /// so item must already carry the paths.
        /// </summary>
        public void SaveSchemaValuesToDb(string xmlSchemaPath, SchemaSetuperItem item)
        {
            if (!File.Exists(xmlSchemaPath)) throw new System.IO.FileNotFoundException(xmlSchemaPath);
            SaveSchemaDatabaseValues(item.Items, new FileInfo(xmlSchemaPath).Name);
        }

        public static SchemaSetuperItem Load(string xmlSchemaPath)
        {
            // Maps depth to the item of the most recently opened element at that depth; because
            // the reader moves forward only, the entry at Depth - 1 is the current element's
            // parent.
            Dictionary<int, SchemaSetuperItem> tree = new Dictionary<int, SchemaSetuperItem>();
            SchemaSetuperItem itemX = null;
            SchemaSetuperItem itemParent = null;

            using (XmlReader xmlReader = XmlReader.Create(xmlSchemaPath))
            {
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType != XmlNodeType.Element) continue;
                    itemX = new SchemaSetuperItem();

                    if (tree.ContainsKey(xmlReader.Depth - 1))
                    {
                        itemParent = tree[xmlReader.Depth - 1];
                        itemParent.Items.Add(itemX);
                    }

                    tree[xmlReader.Depth] = itemX;
                    // E.g. root <Shop> with child <Item> gives "shop.item", the same key shape
                    // CreateTree builds.
                    itemX.Path = (itemParent == null ? xmlReader.Name : string.Format("{0}.{1}", itemParent.Path, xmlReader.Name)).ToLower();


                    foreach (PropertyInfo property in itemX.GetType().GetProperties())
                    {
                        object[] attributes = property.GetCustomAttributes(typeof(SchemaSetuperItemAttribute), false);
                        if (attributes.Length != 1) continue;

                        SchemaSetuperItemAttribute schemaProperty = (SchemaSetuperItemAttribute)attributes[0];
                        if (string.IsNullOrEmpty(schemaProperty.AttributeName)) schemaProperty.AttributeName = property.Name;

                        string xmlAttributeValue = xmlReader.GetAttribute(schemaProperty.AttributeName, Namespace);
                        // The attribute is absent or empty here, so the parent's stored raw value
                        // is used and settings cascade down the tree.
                        if (string.IsNullOrEmpty(xmlAttributeValue) && itemParent != null) xmlAttributeValue = itemParent.XmlAtributes[schemaProperty.AttributeName];

                        // The raw value is stored before "{:...:}" resolution, so children inherit
                        // the marker itself and resolve it against their own attributes.
                        itemX.XmlAtributes[schemaProperty.AttributeName] = xmlAttributeValue;

                        if (!string.IsNullOrEmpty(xmlAttributeValue))
                        {
                            if (xmlAttributeValue.StartsWith("{:") && xmlAttributeValue.EndsWith(":}"))
                            {
                                // "{:title:}" has length 9, so Substring(2, 5) gives "title", and
                                // the value becomes this element's attribute title with no
                                // namespace, which may be null.
                                string xmlAttributeName = xmlAttributeValue.Substring(2, xmlAttributeValue.Length - 4);
                                xmlAttributeValue = xmlReader.GetAttribute(xmlAttributeName);
                            }

                            if (property.PropertyType == typeof(bool))
                            {
                                // bool.Parse accepts only "true" or "false" in any case and throws
                                // FormatException for anything else.
                                property.SetValue(itemX, bool.Parse(xmlAttributeValue), null);
                            }
                            else if (property.PropertyType == typeof(string))
                            {
                                property.SetValue(itemX, xmlAttributeValue, null);
                            }
                            else if (property.PropertyType == typeof(List<string>))
                            {
                                property.SetValue(itemX, new List<string>(xmlAttributeValue.Split(schemaProperty.CollectionSpliter)), null);
                            }
                            else
                            {
                                // Any other property type stops loading, and Data carries the
                                // property, its type, the value and the attribute name.
                                UnsupportedPropertyTypeException unsupportedPropertyTypeException = new UnsupportedPropertyTypeException();
                                unsupportedPropertyTypeException.Data["PropertyName"] = property.Name;
                                unsupportedPropertyTypeException.Data["PropertyType"] = property.PropertyType.FullName;
                                unsupportedPropertyTypeException.Data["XmlAttributeValue"] = xmlAttributeValue;
                                unsupportedPropertyTypeException.Data["AttributeName"] = schemaProperty.AttributeName;
                                throw unsupportedPropertyTypeException;
                            }
                        }

                    }
                }
            }

            // Depth 0 holds the document element's item; null is returned if no element was read.
            return tree.ContainsKey(0) ? tree[0] : null;
        }

        public static XmlDocument SaveToXmlDocument(SchemaSetuperItem item, string xmlSchemaPath)
        {
            Dictionary<string, XmlElement> tree = new Dictionary<string, XmlElement>();

            XmlDocument document = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            document.XmlResolver = null;
            document.Load(xmlSchemaPath);
            // Only descendants of the document element are indexed, and the root item is skipped
            // too because WriteXmlValues starts from item.Items.
            CreateTree(document.DocumentElement, tree, document.DocumentElement.Name);
            WriteXmlValues(tree, item.Items);

            return document;
        }

        private static void WriteXmlValues(Dictionary<string, XmlElement> tree, List<SchemaSetuperItem> items)
        {
            foreach (SchemaSetuperItem item in items)
            {
                // Children are written before their parent, and items with no matching element in
                // this file are skipped.
                WriteXmlValues(tree, item.Items);
                if (!tree.ContainsKey(item.Path)) continue;
                tree[item.Path].SetAttribute(item.SetupAttribute, item.DisplayValue);
            }
        }

        private static void CreateTree(XmlElement root, Dictionary<string, XmlElement> tree, string path)
        {
            string hashPath;

            foreach (XmlElement element in root.SelectNodes("*"))
            {
                hashPath = string.Format("{0}.{1}", path, element.Name).ToLower();
                // Sibling elements whose names match, even only in case, give the same path and
                // stop indexing with this exception.
                if (tree.ContainsKey(hashPath)) throw new Exception(string.Format(@"Chyba v definici Xml importního souboru. Cesta {0} byla nalezena vícekrát.", hashPath));

                tree.Add(hashPath, element);
                CreateTree(element, tree, hashPath);
            }
        }

        private void ReadSchemaDatabaseValues(IEnumerable<SchemaSetuperItem> collection, string section)
        {
            foreach (SchemaSetuperItem item in collection)
            {
                // Only existing keys are read, so other items keep the DisplayValue Load left
                // them.
                if (sqlConfig.ValueExists(section, item.Path)) item.DisplayValue = sqlConfig.ReadString(section, item.Path);
                ReadSchemaDatabaseValues(item.Items, section);
            }
        }

        private void SaveSchemaDatabaseValues(IEnumerable<SchemaSetuperItem> collection, string section)
        {
            foreach (SchemaSetuperItem item in collection)
            {
                // Null values are skipped and leave any stored entry as it was; an empty string is
                // still written.
                if (item.DisplayValue != null) sqlConfig.WriteValue(section, item.Path, item.DisplayValue);
                SaveSchemaDatabaseValues(item.Items, section);
            }
        }

    }
}
