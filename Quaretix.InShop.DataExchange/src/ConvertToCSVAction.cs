/*
 * Turns exported business-object XML into delimited text files by generating XSLT stylesheets from
 * the exchange configuration and running them. ProcessAction fixes the order: it points
 * prexlstfile at PreCSV.xslt, WritePreXsl builds one stylesheet per configured object, and
 * SetTransformFile writes the rule files with the separators filled in. ConvertFiles then applies
 * every stylesheet recorded in dicts. WritePreXsl works through WriteNodes, which writes a
 * separate stylesheet for each collection property it meets. Each stylesheet reads
 * OutputDir/<object>.xml, and its intermediate result is passed through ToCSV_General.xslt into
 * DestDir.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Xml.Xsl;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Logging;
using System.Xml;
using Quaretix.InShop.DataExchange;
using System.Collections;
using System.Reflection;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Per-run state lives in dicts and the two path fields, so Load must reset it before a reused
    /// instance runs again.
    /// </summary>
    internal class ConvertToCSVAction : BaseExchangeAction
    {
        private UserData _UserData = null;
        private BusinessCore _Core = null;
        private ExchangeConfig _ExchCfg = null;
        /// <summary>
        /// Maps each generated stylesheet path to the name of the root object whose XML file it is
        /// applied to; several stylesheets can share one root name. Adding the same path twice
        /// throws, so two configuration nodes with the same name fail.
        /// </summary>
        private Dictionary<string, string> dicts = new Dictionary<string, string>();
        /// <summary>
        /// Placeholder tokens in the rule templates; they are replaced by the user's column
        /// separator, the quote text and a 1/0 column-label flag.
        /// </summary>
        private const string XML_SEPARATOR_VALUE = "SEP_VALUE";
        private const string XML_QUOTE_VALUE = "QUOTE_VALUE";
        private const string XML_LABELSENABLED_VALUE = "LE_VALUE";
        /// <summary>
        /// Protocol directory, set at the start of WritePreXsl; WriteCollectionProperty writes
        /// there, so it depends on WritePreXsl having begun.
        /// </summary>
        private string stylesheetDir;
        /// <summary>
        /// Path of PreCSV.xslt; its directory also supplies PreCSVColl.xslt, so ProcessAction must
        /// set it before WritePreXsl.
        /// </summary>
        private string prexlstfile;

        public ConvertToCSVAction(UserData UserData, ExchangeConfig ExchCfg, BusinessCore Core)
        {
            _UserData = UserData;
            _Core = Core;
            _ExchCfg = ExchCfg;
        }

        protected override void Load()
        {
            // Clearing dicts first stops a repeated run from adding duplicate keys.
            _Count = 0;
            dicts.Clear();
            base.Load();
        }

        /// <summary>
        /// Emits the XSLT fragment for one configuration node by finding a public instance property
        /// of that name on type, ignoring case; a node with no matching property emits nothing.
        /// Business-object properties nest further, collection properties become a separate
        /// stylesheet instead of text in sb, and anything else becomes a single value column.
        /// </summary>
        private void WriteNodes(StringBuilder sb, XmlNode node, Type type, string prop, string ObjectName)
        {
            PropertyInfo prIs = type.GetProperty(node.Name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
            if (prIs != null)
            {
                if (StaticFunctions.IsAncestorType(prIs.PropertyType, typeof(BaseBusinessObject)))
                {
                    WriteISObjectProperty(sb, node, prop, prIs.PropertyType, ObjectName);
                }
                else if (StaticFunctions.IsAncestorType(prIs.PropertyType, typeof(BasicCollection)))
                {
                    WriteCollectionProperty(node, prop, prIs.PropertyType, ObjectName);
                }
                else
                {
                    WriteSimpleProperty(sb, node, prop);
                }
            }
        }

        /// <summary>
        /// Builds a stand-alone stylesheet with two templates. One matches any element and applies
        /// templates to the item path. The other wraps each item's parent UniqueID columns and
        /// fields in an element named after the collection. For node Lines holding OrderLine items,
        /// path is LINES/ORDERLINE.
        /// </summary>
        private void WriteCollectionProperty(XmlNode node, string prop, Type type, string nodeObject)
        {
            StringBuilder sb = new StringBuilder();
            Type subType = GetCollSubType(type);
            string path = node.Name.ToUpper() + "/" + subType.Name.ToUpper();
            sb.AppendLine("<xsl:template match='//*'>");
            sb.AppendLine("<xsl:apply-templates select ='" + path + "'/>");
            sb.AppendLine("</xsl:template>");
            sb.AppendLine(string.Empty);
            sb.AppendLine("<xsl:template match='//" + path + "'>");
            sb.AppendLine("<" + node.Name.ToUpper() + ">");
            sb.Append(WriteCollectionHeader(node));
            foreach (XmlNode nde in node.ChildNodes)
            {
                // Item fields are mapped against the item type with an empty path, so their
                // selects are relative to the matched item.
                WriteNodes(sb, nde, subType, string.Empty, nodeObject);
            }
            sb.AppendLine("</" + node.Name.ToUpper() + ">");
            sb.AppendLine("</xsl:template>");
            StringBuilder sbLoad = new StringBuilder();
            // The generated templates and the path are inserted into PreCSVColl.xslt at its
            // <innertext/> and <path/> markers.
            string prexlstcollfile = Path.Combine(Path.GetDirectoryName(prexlstfile), "PreCSVColl.xslt");
            sbLoad.Append(File.ReadAllText(prexlstcollfile));
            sbLoad = sbLoad.Replace("<innertext/>", sb.ToString());
            sbLoad = sbLoad.Replace("<path/>", path);
            // Deleting first turns the append into an overwrite. Registering under nodeObject
            // makes ConvertFiles apply this stylesheet to the root object's XML, producing an
            // output file named after the collection node.
            string s = Path.Combine(stylesheetDir, node.Name + ".xslt");
            File.Delete(s);
            File.AppendAllText(s, sbLoad.ToString());
            dicts.Add(s, nodeObject);
        }

        /// <summary>
        /// Looks up the collection configuration by the upper-case collection type name, loads the
        /// assembly named there and returns its item type.
        /// </summary>
        private Type GetCollSubType(Type type)
        {
            BusinessCollectionConfig cc = (BusinessCollectionConfig)_Core.Config.Collections[type.Name.ToUpper()];
            Assembly asemb = Assembly.Load(cc.Assembly);
            return asemb.GetType(cc.SubItem);
        }


        private void WriteISObjectProperty(StringBuilder sb, XmlNode node, string prop, Type type, string ObjectName)
        {
            sb.AppendLine("<" + node.Name.ToUpper() + ">");
            prop = prop == string.Empty ? node.Name : prop + "/" + node.Name.ToUpper();
            sb.AppendLine("<xsl:attribute name='UniqueID'>");
            sb.AppendLine("<xsl:value-of select='" + prop.ToUpper() + "/@UniqueID'/>");
            sb.AppendLine("</xsl:attribute>");

            foreach (XmlNode nde in node.ChildNodes)
            {
                WriteNodes(sb, nde, type, prop, ObjectName);
            }
            sb.AppendLine("</" + node.Name.ToUpper() + ">");
        }

        /// <summary>
        /// An empty prop stays empty, so UniqueID is read from the context node itself and children
        /// are selected relative to it; a non-empty prop is extended by the upper-case node name.
        /// </summary>
        private void WriteISObject(StringBuilder sb, XmlNode node, string prop, Type type, string ObjectName)
        {
            sb.AppendLine("<" + node.Name.ToUpper() + ">");
            prop = prop == string.Empty ? string.Empty : prop + "/" + node.Name.ToUpper();
            sb.AppendLine("<xsl:attribute name='UniqueID'>");
            if (prop == string.Empty)
                sb.AppendLine("<xsl:value-of select='@UniqueID'/>");
            else
                sb.AppendLine("<xsl:value-of select='" + prop + "/@UniqueID'/>");
            sb.AppendLine("</xsl:attribute>");
            foreach (XmlNode nde in node.ChildNodes)
            {
                WriteNodes(sb, nde, type, prop, ObjectName);
            }
            sb.AppendLine("</" + node.Name.ToUpper() + ">");
        }

        /// <summary>
        /// Adds a &lt;NAME&gt;_UniqueID column read from the ancestor reached by prop, but only for
        /// types derived from ISObjectBase; other types add nothing.
        /// </summary>
        private void WriteHeader(StringBuilder sb, XmlNode node, string prop, Type type)
        {
            if (StaticFunctions.IsAncestorType(type, typeof(ISObjectBase)))
            {
                sb.AppendLine("<" + node.Name.ToUpper() + "_UniqueID>");
                sb.AppendLine("<xsl:value-of select='" + prop + "/@UniqueID'/>");
                sb.AppendLine("</" + node.Name.ToUpper() + "_UniqueID>");
            }
        }

        /// <summary>
        /// Builds the ancestor UniqueID columns for a collection item template. It collects
        /// configuration ancestors from the direct parent (index 0) up to the topmost one below the
        /// document element, then resolves the topmost as the export object. It then walks back
        /// down through property types.
        /// </summary>
        private string WriteCollectionHeader(XmlNode node)
        {
            List<XmlNode> HighLevelNodes = new List<XmlNode>();
            XmlNode myNode = node.ParentNode;
            // The document element is skipped because its parent is the document; the document is
            // skipped because its ParentNode and OwnerDocument are both null.
            while (myNode != null)
            {
                if (myNode.ParentNode != myNode.OwnerDocument)
                {
                    HighLevelNodes.Add(myNode);
                }
                myNode = myNode.ParentNode;
            }
            Type type = GetExportObject(HighLevelNodes[HighLevelNodes.Count - 1]);
            Type[] list = new Type[HighLevelNodes.Count];
            list[HighLevelNodes.Count - 1] = type;
            // The loop runs down to index 0, so the direct parent's slot is filled too.
            for (int i = HighLevelNodes.Count - 2; i >= 0; i--)
            {
                PropertyInfo prIs = type.GetProperty(HighLevelNodes[i].Name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                type = prIs.PropertyType;
                list[i] = type;
            }
            StringBuilder sb = new StringBuilder();
            string prop = "";
            // Each level climbs further from the matched item. The first level needs two
            // parent::node() steps (item, collection element, owner), each later level adds one,
            // and a collection level adds one more for its wrapper. Example: two plain object
            // levels give two steps, then three; a collection at level 0 gets three at once.
            for (int j = 0; j < list.Length; j++)
            {
                if (StaticFunctions.IsAncestorType(list[j], typeof(BasicCollection)))
                {
                    // A collection level takes its header from its item type.
                    type = GetCollSubType(list[j]);
                    prop = prop == string.Empty ? "parent::node()/parent::node()" : prop + "/parent::node()";
                } else
                    type = list[j];
                prop = prop == string.Empty ? "parent::node()/parent::node()" : prop + "/parent::node()";
                WriteHeader(sb, HighLevelNodes[j], prop, type);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits one value column; the select path is upper-cased, so with an empty prop node Price
        /// selects PRICE.
        /// </summary>
        private static void WriteSimpleProperty(System.Text.StringBuilder sb, XmlNode node, string prop)
        {

            prop = prop == string.Empty ? node.Name : prop + "/" + node.Name.ToUpper();
            sb.AppendLine("<" + node.Name.ToUpper() + ">");
            sb.AppendLine("<xsl:value-of select='" + prop.ToUpper() + "'/>");
            sb.AppendLine("</" + node.Name.ToUpper() + ">");
        }

        /// <summary>
        /// Runs each registered stylesheet in two passes: first over OutputDir/&lt;root&gt;.xml
        /// into ~&lt;stylesheet name&gt;.xml, then the shared rules over that intermediate into
        /// DestDir. Example: Order.xslt registered for Order reads Order.xml and writes ~Order.xml.
        /// It then writes Order.csv when ExportFileType is 1, otherwise Order.txt.
        /// </summary>
        private void ConvertFiles()
        {
            XslCompiledTransform transR = new XslCompiledTransform();
            // Loaded from the protocol directory, where SetTransformFile writes the
            // separator-filled copy, so SetTransformFile must run first.
            string csvrules = Path.Combine(Path.GetDirectoryName(_UserData.ProtocolPath), "ToCSV_General.xslt");
            transR.Load(csvrules);
            foreach (object s in dicts.Keys)
            {
                string k = (string)s;
                XslCompiledTransform trans = new XslCompiledTransform();
                trans.Load(k);
                string rootxml = Path.Combine(_UserData.OutputDir, dicts[k] + ".xml");
                string filename = Path.GetFileNameWithoutExtension(k);
                string output = Path.Combine(_UserData.OutputDir, "~" + filename + ".xml");
                trans.Transform(rootxml, output);
                string fext = ".txt";
                if (_UserData.ExportFileType == 1)
                    fext = ".csv";
                // Written with the system default encoding; finally closes the file even when the
                // transform throws.
                TextWriter srr = new StreamWriter(Path.Combine(_UserData.DestDir, filename + fext),false, Encoding.Default);
                try
                {
                    transR.Transform(output, null, srr);
                }
                finally
                {
                    srr.Close();
                }
                File.Delete(output);

            }
            // Root XML files are removed only after all passes, because a collection stylesheet
            // reads the same root file as its object stylesheet. A root shared by several entries
            // is deleted repeatedly, which File.Delete tolerates for a missing file.
            foreach (object s in dicts.Keys)
            {
                string k = (string)s;
                string rootxml = Path.Combine(_UserData.OutputDir, dicts[k] + ".xml");
                File.Delete(rootxml);
            }
        }

        /// <summary>
        /// Creates one stylesheet per configuration node by inserting the WriteISObject output into
        /// PreCSV.xslt at &lt;innertext/&gt;. It registers the stylesheet under the node's own
        /// name, which is also the root XML file name ConvertFiles reads.
        /// </summary>
        private void WritePreXsl(string cfgdir)
        {
            string result=string.Empty;
            stylesheetDir = Path.GetDirectoryName(_UserData.ProtocolPath);
            foreach (XmlNode node in _ExchCfg.Configuration)
            {
                Type type = GetExportObject(node);
                StringBuilder sb = new StringBuilder();
                string s = Path.Combine(stylesheetDir, node.Name + ".xslt");
                WriteISObject(sb, node, string.Empty, type, node.Name);
                File.Delete(s);
                StringBuilder sbLoad = new StringBuilder();
                sbLoad.Append(File.ReadAllText(prexlstfile));
                sbLoad = sbLoad.Replace("<innertext/>", sb.ToString());
                File.AppendAllText(s, sbLoad.ToString());
                dicts.Add(s, node.Name);
            }
        }

        /// <summary>
        /// The ISOBJECTTYPE attribute, with node.Name passed as fallback, selects an object type.
        /// That type's config name keys the business object configuration, and the item type is
        /// loaded from the assembly named there.
        /// </summary>
        private Type GetExportObject(XmlNode node)
        {
            List<DefaultProps> list = null;
            ISObjectType myObjType = StaticFuncs.GetIsObjectType(_Core, StaticFunctions.GetAttributeValue(node, "ISOBJECTTYPE", typeof(string), node.Name) as string, out list);
            BusinessObjectConfig boc = (BusinessObjectConfig)_Core.Config.BusinessObjects[myObjType.ConfigName.ToUpper()];
            Assembly asemb = Assembly.Load(boc.Assembly);
            return asemb.GetType(boc.ItemType);
        }

        /// <summary>
        /// Reads CSVDefinitions.xml from cfgDir with no resolver, so external references are not
        /// fetched. It returns name/config pairs from the CSV children of the node found for name,
        /// and the DEPEND children through DependEntry. An unknown name yields one
        /// ToCSV_General.xslt entry and one CSVrules.xslt dependency; a node without such children
        /// yields empty arrays.
        /// </summary>
        private DictionaryEntry[] GetConfigFiles(string cfgDir, string name, out DictionaryEntry[] DependEntry)
        {
            DictionaryEntry[] result = null;
            XmlDocument cfgDoc = new XmlDocument();
            cfgDoc.XmlResolver = null;
            cfgDoc.Load(Path.Combine(cfgDir, "CSVDefinitions.xml"));
            XmlNode objnode = Quaretix.InShop.Misc.General.StaticFunctions.GetNode((System.Xml.XmlNode)cfgDoc.DocumentElement, name);
            if (objnode == null)
            {
                result = new DictionaryEntry[1];
                result[0] = new DictionaryEntry(name, "ToCSV_General.xslt");
                DependEntry = new DictionaryEntry[1];
                DependEntry[0] = new DictionaryEntry(name, "CSVrules.xslt");
            }
            else
            {
                XmlNodeList CSVList = objnode.SelectNodes("CSV");
                result = new DictionaryEntry[CSVList.Count];
                for (int i = 0; i < CSVList.Count; i++)
                {
                    string csvName = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(CSVList[i], "name");
                    string csvCfg = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(CSVList[i], "config");
                    result[i] = new DictionaryEntry(csvName, csvCfg);
                }
                XmlNodeList dependCSVList = objnode.SelectNodes("DEPEND");
                DependEntry = new DictionaryEntry[dependCSVList.Count];
                for (int i = 0; i < dependCSVList.Count; i++)
                {
                    string csvName = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(dependCSVList[i], "name");
                    string csvCfg = Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(dependCSVList[i], "config");
                    DependEntry[i] = new DictionaryEntry(csvName, csvCfg);
                }
            }
            return result;
        }

        /// <summary>
        /// Order matters: prexlstfile before WritePreXsl, and both rule files before ConvertFiles
        /// loads ToCSV_General.xslt. SUCCESS is returned whenever no exception escapes.
        /// </summary>
        protected override EnumFinishState ProcessAction()
        {
            string pth = Path.Combine(InshopInstaller.GetRoot(), "ExchangeClient");

            prexlstfile = System.IO.Path.Combine(pth, "PreCSV.xslt");
            WritePreXsl(pth);
            SetTransformFile(pth, "ToCSV_General.xslt");
            SetTransformFile(pth, "CSVrules.xslt");
            ConvertFiles();
            return EnumFinishState.SUCCESS;
        }

        /// <summary>
        /// Copies a rule template from cfgDir into the protocol directory, replacing every
        /// occurrence of the three placeholders; an existing copy is overwritten.
        /// </summary>
        private void SetTransformFile(string cfgDir, string file)
        {
            string dest = System.IO.Path.GetDirectoryName(_UserData.ProtocolPath);

            string templatePath = System.IO.Path.Combine(cfgDir, file);
            StringBuilder sb = new StringBuilder(System.IO.File.ReadAllText(templatePath));
            sb.Replace(XML_SEPARATOR_VALUE, _UserData.TxtExportAttribs.ColumnSeparator);
            sb.Replace(XML_QUOTE_VALUE, _UserData.TxtExportAttribs.IdiomSeparator);
            if (_UserData.TxtExportAttribs.ColumnLabelsEnabled)
                sb.Replace(XML_LABELSENABLED_VALUE, "1");
            else
                sb.Replace(XML_LABELSENABLED_VALUE, "0");
            string outputPath = System.IO.Path.Combine(dest, file);
            StreamWriter writer = System.IO.File.CreateText(outputPath);
            try 
            {
                writer.Write(sb.ToString());
            }
            finally
            {
                writer.Close();
            }
            
        }

        /// <summary>
        /// Applies the same substitution to the template named by de.Value and writes it to tmpDir
        /// under that name; the caller also receives the substituted text through sb.
        /// </summary>
        private void SetTransformFile(string cfgDir, ref StringBuilder sb, string tmpDir, DictionaryEntry de)
        {
            string templatePath = System.IO.Path.Combine(cfgDir, de.Value.ToString());
            sb = new StringBuilder(System.IO.File.ReadAllText(templatePath));
            sb.Replace(XML_SEPARATOR_VALUE, _UserData.TxtExportAttribs.ColumnSeparator);
            sb.Replace(XML_QUOTE_VALUE, _UserData.TxtExportAttribs.IdiomSeparator);
            if (_UserData.TxtExportAttribs.ColumnLabelsEnabled)
                sb.Replace(XML_LABELSENABLED_VALUE, "1");
            else
                sb.Replace(XML_LABELSENABLED_VALUE, "0");
            string outputPath = System.IO.Path.Combine(tmpDir, de.Value.ToString());
            StreamWriter writer = System.IO.File.CreateText(outputPath);
            try
            {
                writer.Write(sb.ToString());
            }
            finally
            {
                writer.Close();
            }

        }
    }
}
