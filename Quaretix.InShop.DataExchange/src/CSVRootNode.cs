/*
 * Builds the top of an import template tree and reads the file-level settings that only the root
 * carries. The base constructor builds the whole tree first: type resolution, children, column
 * binding and reference resolution. During that call it dispatches to the GetObjectType override
 * here. The root then reads its own Bind and ImportModeForInShop3Emulation attributes. The other
 * root attributes are read on first access through the public static helpers and cached in
 * nullable fields. WriteXml adds IsObjectType on top of the base output, and
 * FindPictureColumnNames searches the finished tree for picture columns.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.DataTransfer;
namespace Quaretix.InShop.DataExchange
    {
    /// <summary>
    /// Top of a template tree. The type comes from the IsObjectType attribute rather than from a
    /// parent property, and the root also carries file-level settings.
    /// </summary>
    public class CSVRootNode : CSVNode
        {
        #region Constants
        /// <summary>
        /// Attribute names read by the static helpers at the end of the class; the helpers are
        /// public so callers can read them from a bare XmlNode without building a tree.
        /// </summary>
        public const string IMPORTFILE_ATTR = "ImportFile";
        public const string INPUTFILE_ATTR = "csv:InputFile";
        public const string DEFAULTFILENAME_ATTR = "DefaultFileName";
        public const string DEFAULTFILECONTENT_ATTR = "DefaultFileContent";
        public const string ENABLEDEFAULTFILEUSAGE_ATTR = "EnableDefaultFileUsage";
        public const string TRANSFORMOBJECTTYPE_ATTR = "csv:TransformObjectType";
        public const string SHARETRANSFORMOBJECT_ATTR = "csv:ShareTransformObject";
        #endregion
        #region Variables
        /// <summary>
        /// Taken from the root's "Bind" attribute in ReadXml, false when the attribute is absent.
        /// </summary>
        public bool SetBindImportMode = false;
        /// <summary>
        /// Stays null unless the template gives a non-empty ImportModeForInShop3Emulation
        /// attribute.
        /// </summary>
        public EnumExchangeMode? ImportModeForInShop3Emulation = null;
        /// <summary>
        /// These backing fields use null to mean "not read yet"; _defaultFileName and
        /// _defaultFileContent get that null as the default for an uninitialised field.
        /// </summary>
        private string _defaultFileName;
        private string _defaultFileContent;
        private string _importFile = null;
        private string _inputFile = null;
        private bool? _enableDefaultFileUsage = null;
        private string _transformObjectType = null;
        private bool? _shareTransformObject = null;
        #endregion
        #region Constructor
        public CSVRootNode(XmlNode node, BusinessCore Core, string[] CSVLabels)
            : base(node, null, Core, CSVLabels)
            {
            // Runs after the base constructor, so the whole tree is already built when the root's
            // own attributes are read.
            ReadXml(node);
            }
        /// <summary>
        /// Passes Configure down to every node, so nodes without ImportField bind to their
        /// generated CSVName. It also means the base ReadXml skips its missing-refer-field
        /// exception.
        /// </summary>
        public CSVRootNode(XmlNode node, BusinessCore Core, string[] CSVLabels, bool Configure)
            : base(node, null, Core, CSVLabels, Configure)
            {
            ReadXml(node);
            }
        #endregion

        #region Properties
        public string ImportFile
            {
            get
                {
                if (_importFile == null)
                    _importFile = GetAttributeImportFile(XmlNode);
                return _importFile;
                }
            }
        public string InputFile
            {
            get
                {
                if (_inputFile == null)
                    _inputFile = GetAttributeInputFile(XmlNode);
                return _inputFile;
                }
            }


        public string DefaultFileName
            {
            get
                {
                if (_defaultFileName == null)
                    _defaultFileName = GetAttributeDefaultFileName(XmlNode);
                return _defaultFileName;
                }
            }

        public string DefaultFileContent
            {
            get
                {
                if (_defaultFileContent == null)
                    _defaultFileContent = GetAttributeDefaultFileContent(XmlNode);
                return _defaultFileContent;
                }
            }

        public bool EnableDefaultFileUsage
            {
            get
                {
                if(!_enableDefaultFileUsage.HasValue)
                    _enableDefaultFileUsage = GetAttributeEnableDefaultFileUsage(XmlNode);
                return (bool)_enableDefaultFileUsage;
                }
            }

        public string TransformObjectType
            {
            get
                {
                if (_transformObjectType == null)
                    _transformObjectType = GetAttributeTransformObjectType(XmlNode);
                return _transformObjectType;
                }
            }

        public bool ShareTransformObject
            {
            get
                {
                // For a bool? this null test is the same as !HasValue; the helper supplies true
                // when the attribute is missing.
                if (_shareTransformObject == null)
                    _shareTransformObject = GetAttributeShareTransformObject(XmlNode);
                return (bool)_shareTransformObject;
                }
            }

        public override string PropertyName
            {
            get
                {
                // The root is not a property of any parent, so the resolved class name stands in
                // where child nodes return their element name.
                return ItemType.Name;
                }
            }
        #endregion
        #region Protected methods
        /// <summary>
        /// Overrides the parent-property lookup, because the root has no parent. The object type
        /// name defaults to the element name.
        /// </summary>
        protected override void GetObjectType()
            {
           
            List<DefaultProps> defaultProps = null;
            // The type key is the IsObjectType attribute, or the element name when it is absent.
            // StaticFuncs.GetIsObjectType turns it into an ISObjectType, whose ConfigName selects
            // the configuration entry.
            ISObjectType isot =
                StaticFuncs.GetIsObjectType(_Core, (string)StaticFunctions.GetAttributeValue(XmlNode, ISOBJECTTYPE_ATTR, typeof(string), XmlNode.Name), out defaultProps);

            // Keys are looked up upper-cased, the same pattern the base class uses for collection
            // configs.
            BusinessObjectConfig boc = (BusinessObjectConfig)(_Core.Config.BusinessObjects[isot.ConfigName.ToUpper() ]);
            System.Reflection.Assembly a = System.Reflection.Assembly.Load(boc.Assembly);
            // SubType equals ItemType at the root. As a result, SubTypeEnum and the ISObjectBase
            // tests in the base ReadXml judge the root's own type, which decides whether UniqueID
            // and DeletedRecord helpers are added.
            ItemType = a.GetType(boc.ItemType);
            SubType = ItemType;


            }
        #endregion

        #region Public methods
        /// <summary>
        /// Writes IsObjectType explicitly, falling back to the element name, so a template written
        /// back resolves to the same type even without the attribute.
        /// </summary>
        public override XmlNode WriteXml(XmlNode ParentNode, string[] CSVFields, string name )
            {
            // The base call copies attributes, rewrites the binding attributes and writes all
            // children before IsObjectType is stamped onto the new root element.
            XmlNode root = base.WriteXml(ParentNode,CSVFields,name);
            StaticFunctions.SetAttributeValue(root, ISOBJECTTYPE_ATTR, (string)StaticFunctions.GetAttributeValue(XmlNode, ISOBJECTTYPE_ATTR, typeof(string), XmlNode.Name));
            return root;
            }

        public XmlNode WriteXml(XmlNode ParentNode, string[] CSVFields, string name, string Description)
            {
            // Goes through the virtual WriteXml above, so the result carries IsObjectType as well
            // as the given Description.
            XmlNode root = WriteXml(ParentNode, CSVFields, name);
            StaticFunctions.SetAttributeValue(root, DESCRIPTION_ATTR, Description);
            return root;
            }

        private void ReadXml(XmlNode XmlNode)
            {
            // Read here rather than lazily, because the constructor sets both public fields once
            // after the tree is built.
            SetBindImportMode = (bool)StaticFunctions.GetAttributeValue(XmlNode, "Bind", typeof(bool), false);
            // A missing or empty value leaves the mode null. An unknown name makes Enum.Parse
            // throw, which aborts construction.
            ImportModeForInShop3Emulation = ParseExchangeMode((string)StaticFunctions.GetAttributeValue(XmlNode, "ImportModeForInShop3Emulation", typeof(string), null));
            }

        public void FindPictureColumnNames(ref string PictureColumnName, ref string BigPictureColumnName)
            {
            // Starting at this node makes every node of the template part of the search.
            FindPictureColumnNames(this, ref PictureColumnName, ref BigPictureColumnName);
            }


        #endregion 
        #region Private methods
        /// <summary>
        /// Walks the whole tree. A later THUMBNAIL or PICTURE node in pre-order overwrites an
        /// earlier one; when none exists, the ref values are left untouched.
        /// </summary>
        protected static void FindPictureColumnNames(CSVNode Node, ref string PictureColumnName, ref string BigPictureColumnName)
            {
            // The name is compared upper-cased, so "Thumbnail" and "THUMBNAIL" both match. The
            // value stored is BindColumn, which in configure mode may be a generated CSVName
            // rather than a header from the file.
            if (Node.XmlNode.Name.ToUpper() == "THUMBNAIL")
                PictureColumnName = Node.BindColumn;
            if (Node.XmlNode.Name.ToUpper() == "PICTURE")
                BigPictureColumnName = Node.BindColumn;

            if (Node.ChildNodes != null)
                {
                foreach (CSVNode childNode in Node.ChildNodes)
                    {
                    FindPictureColumnNames(childNode, ref PictureColumnName, ref BigPictureColumnName);
                    }
                }
            }

        /// <summary>
        /// Parse text to EnumExchangeMode
        /// </summary>
        private EnumExchangeMode? ParseExchangeMode(string ModeStr)
            {
            // An empty attribute is treated the same as a missing one.
            if (string.IsNullOrEmpty(ModeStr))
                return null;
            
            // Parsing ignores case, and Enum.Parse also accepts a numeric string, even one that
            // names no defined member.
            return (EnumExchangeMode)Enum.Parse(typeof(EnumExchangeMode), ModeStr, true);
            }

        #endregion 
        #region static methods
        public static string GetAttributeImportFile(XmlNode node)
            {
            // Without the attribute, the file name is the element name plus ".csv", for example
            // "Product.csv".
            return (string)StaticFunctions.GetAttributeValue(node, IMPORTFILE_ATTR, typeof(string), node.Name + ".csv");
            }


        /// <summary>
        /// Defaults to an empty string when the attribute is absent, as do the default-file and
        /// transform-type helpers below.
        /// </summary>
        public static string GetAttributeInputFile(XmlNode node)
            {
            return (string)StaticFunctions.GetAttributeValue(node, INPUTFILE_ATTR, typeof(string), string.Empty);
            }

        public static bool GetAttributeEnableDefaultFileUsage(XmlNode node)
            {
            // Defaults to false, so a template must opt in to default file usage.
            return (bool)StaticFunctions.GetAttributeValue(node, ENABLEDEFAULTFILEUSAGE_ATTR, typeof(bool), false);
            }
        public static string GetAttributeDefaultFileName(XmlNode node)
            {
            return (string)StaticFunctions.GetAttributeValue(node, DEFAULTFILENAME_ATTR, typeof(string), string.Empty);
            }

        public static string GetAttributeDefaultFileContent(XmlNode node)
            {
            return (string)StaticFunctions.GetAttributeValue(node, DEFAULTFILECONTENT_ATTR, typeof(string), string.Empty);
            }

        public static string GetAttributeTransformObjectType(XmlNode node)
            {
            return (string)StaticFunctions.GetAttributeValue(node, TRANSFORMOBJECTTYPE_ATTR, typeof(string), string.Empty);
            }

        public static bool GetAttributeShareTransformObject(XmlNode node)
            {
            // Defaults to true when the attribute is absent.
            return (bool)StaticFunctions.GetAttributeValue(node, SHARETRANSFORMOBJECT_ATTR, typeof(bool), true);
            }
        #endregion
        }
    }
