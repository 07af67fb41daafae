/*
 * Reads one named entry of an XML data-exchange configuration into an ExchConfig with its import
 * options and a tree of ExchConfigItem objects. A constructor finds the entry node under the
 * document root and copies its attributes into fields. It then hands the node to ExchConfigItem,
 * which walks every child node recursively to build the item tree. ImportModeEnum combines the
 * ItemImportMode attribute with ImportEnabled and ImportType to give one import mode. Any failure
 * while reading is rethrown as EXmlReadExchangeConfig.
 */
namespace Quaretix.InShop.BusinessLayer.DataExchangeConfig
{
  using System;
  using System.Xml;
  using Quaretix.InShop.DatabaseLayer;
  using Quaretix.InShop.Misc.General;
  using Quaretix.InShop.Misc.Xml;

  /// <summary>
  /// Holds the settings of one configuration entry, meaning its flags, pre-import hook names and
  /// transformation settings, plus RootItem, the item tree built from that entry's node.
  /// </summary>
  public class ExchConfig
  {
    #region ITEM'S XML EVALUATED FIELDS

    String _ISObjectType;
    Boolean _IsDisabled;
    Boolean _Bind;
    String _PreImportAssembly;
    Boolean _PreImport;
    String _PreImportClass;
    String _PreImportMethod;

    ExchConfigItem _RootItem;
    ExchConfigItem[] _ChildItems;

    /// <summary>
    /// Holds the IMPORTFile attribute, or the entry node's own name when that attribute is absent.
    /// </summary>
    private String m_XmlFile;
    private bool m_bSkipIfSourceFileMissing;
    private bool m_bImportEnabled;
    private bool m_bExportFilesDisabled;
    private String m_strImportType;

    private bool m_bTransformation;
    private String m_strTransformationFile;
    private String m_strTransformationSchema;
    private String m_strTransformationAssembly;
    private String m_strTransformationExtensionObjectType;
    private String m_strTransformationExtensionObjectNamespace;

    private String m_strTransformationParameterName;
    private String m_strTransformationParameterNamespace;
    private String m_strTransformationParameterValue;
    private String m_strTransformationParameterType;

    /// <summary>
    /// Holds the raw ItemImportMode attribute text, which ImportModeEnum reads; it stays null when
    /// the file-name constructor is used.
    /// </summary>
    private String strItemImportMode = null;


    #endregion

    #region CONSTRUCTORS

    /// <summary>
    /// Loads the XML file and builds only RootItem; every attribute-backed field keeps its default
    /// (null or false), so ImportEnabled is false and ImportModeEnum returns NONE for an object
    /// built this way.
    /// </summary>
    public ExchConfig(String FileName, string ItemName)
    {
      try
      {
        XmlDocument xD = new XmlDocument();
        xD.Load(FileName);

        // The entry is looked up directly below the document element; a missing entry becomes an
        // exception that names both the item and the file.
        XmlNode pNode = StaticFunctions.GetNode(xD.DocumentElement, ItemName);
        if (pNode == null) throw new Exception(String.Format("Node {0} does not exists in Config file {1}", ItemName, FileName));


        _RootItem = new ExchConfigItem(pNode);
      }
      catch (Exception exc)
      {
        // Every failure, including a missing file, malformed XML or a bad ItemImportMode further
        // down the tree, reaches the caller as EXmlReadExchangeConfig with the original exception
        // inside.
        throw new EXmlReadExchangeConfig(exc);
      }
    }

    //pridane kvuli podpore Profilu importu
    //*****************************************************
    public ExchConfigItem.EnumItemImportMode ImportModeEnum
    {
      get
      {
        // NONE is the result when ItemImportMode is absent or not a member name and import is
        // disabled.
        ExchConfigItem.EnumItemImportMode eMode = ExchConfigItem.EnumItemImportMode.NONE;

        // The attribute wins when it names a member; the check upper-cases it because member names
        // are upper case, so "onlynew" passes and then parses case-insensitively to ONLYNEW, while
        // a numeric text such as "1" is not a member name and falls through.
        if (!string.IsNullOrEmpty(strItemImportMode)
            && Enum.IsDefined(typeof(ExchConfigItem.EnumItemImportMode),strItemImportMode.ToUpper()))
        {
          eMode = (ExchConfigItem.EnumItemImportMode)Enum.Parse(typeof(ExchConfigItem.EnumItemImportMode), strItemImportMode, true);
        }
        else
        {
          // Without a usable attribute, an enabled import maps ImportType "OnlyInsert" (any case)
          // to ONLYNEW and every other type, empty included, to ALWAYS.
          if(ImportEnabled)
            eMode = this.ImportType.ToLower() == "onlyinsert" ?
                                  ExchConfigItem.EnumItemImportMode.ONLYNEW :
                                  ExchConfigItem.EnumItemImportMode.ALWAYS;
        }
        // Example: ItemImportMode empty, ImportEnabled true and ImportType "onlyinsert" give
        // ONLYNEW; the same with ImportEnabled false gives NONE.
        return eMode;
      }
    }
    //*****************************************************

    public ExchConfig(XmlDocument document, string ItemName)
    {
      // Unlike the file-name constructor, this one reads all entry attributes before building the
      // tree, so every property is populated.
      try
      {
        //***pridane kvuli podpore Profilu importu
        //*****************************************************
        XmlNode pNode = StaticFunctions.GetNode(document.DocumentElement, ItemName);

        // The message carries no file name because only an in-memory document is given.
        if (pNode == null) throw new Exception(String.Format("Node {0} does not exists in Config file ", ItemName));

        // Stored raw and validated only when ImportModeEnum is read; the ExchConfigItem built
        // below separately rejects a value that is not a member name.
        strItemImportMode = (String)StaticFunctions.GetAttributeValue(pNode,"ItemImportMode", typeof(string), string.Empty);
        //*****************************************************


        _ISObjectType = (String)StaticFunctions.GetAttributeValue(pNode, "ISobjectType", typeof(String), ItemName);
        _IsDisabled = (Boolean)StaticFunctions.GetAttributeValue(pNode, "IsDisabled", typeof(Boolean), false);
        _Bind = (Boolean)StaticFunctions.GetAttributeValue(pNode, "Bind", typeof(Boolean), false);
        _PreImport = (Boolean)StaticFunctions.GetAttributeValue(pNode, "PreImport", typeof(Boolean), false);
        _PreImportAssembly = (String)StaticFunctions.GetAttributeValue(pNode, "PreImportAssembly", typeof(String), String.Empty);
        _PreImportClass = (String)StaticFunctions.GetAttributeValue(pNode, "PreImportClass", typeof(String), String.Empty);
        _PreImportMethod = (String)StaticFunctions.GetAttributeValue(pNode, "PreImportMethod", typeof(String), String.Empty);
        this.m_bSkipIfSourceFileMissing = (Boolean)StaticFunctions.GetAttributeValue(pNode, "SkipIfSourceFileMissing", typeof(Boolean), false);
        // Import defaults to enabled when the attribute is absent, unlike the other flags, which
        // default to false.
        this.m_bImportEnabled = (Boolean)StaticFunctions.GetAttributeValue(pNode, "ImportEnabled", typeof(Boolean), true);
        this.m_bExportFilesDisabled = (Boolean)StaticFunctions.GetAttributeValue(pNode, "ExportFilesDisabled", typeof(Boolean), false);
        this.m_strImportType = (String)StaticFunctions.GetAttributeValue(pNode, "ImportType", typeof(String), String.Empty);
        this.m_bTransformation = (Boolean)StaticFunctions.GetAttributeValue(pNode, "Transformation", typeof(Boolean), false);
        this.m_strTransformationFile = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationFile", typeof(String), String.Empty);
        this.m_strTransformationSchema = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationSchema", typeof(String), String.Empty);
        this.m_strTransformationAssembly = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationAssembly", typeof(String), String.Empty);
        this.m_strTransformationExtensionObjectType = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationExtensionObjectType", typeof(String), String.Empty);
        this.m_strTransformationExtensionObjectNamespace = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationExtensionObjectNamespace", typeof(String), String.Empty);
        this.m_strTransformationParameterName = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationParameterName", typeof(String), String.Empty);
        this.m_strTransformationParameterNamespace = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationParameterNamespace", typeof(String), String.Empty);
        this.m_strTransformationParameterValue = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationParameterValue", typeof(String), String.Empty);
        this.m_strTransformationParameterType = (String)StaticFunctions.GetAttributeValue(pNode, "TransformationParameterType", typeof(String), String.Empty);
        // With no IMPORTFile attribute, the entry's node name doubles as the import file name.
        this.m_XmlFile = (String)StaticFunctions.GetAttributeValue(pNode, "IMPORTFile", typeof(string), pNode.Name);
        // The root item is built from the same node, so the entry's own attributes are read again
        // there as item attributes.
        _RootItem = new ExchConfigItem(pNode);
      }
      catch (Exception exc)
      {
        throw new EXmlReadExchangeConfig(exc);
      }
    }

    public String XmlFile
    {
      get { return this.m_XmlFile; }
      set { this.m_XmlFile = value; }
    }

    public bool SkipIfSourceFileMissing
    {
      get { return this.m_bSkipIfSourceFileMissing; }
      set { this.m_bSkipIfSourceFileMissing = value; }
    }

    public bool ImportEnabled
    {
      get { return this.m_bImportEnabled; }
      set { this.m_bImportEnabled = value; }
    }

    public bool ExportFilesDisabled
    {
      get { return this.m_bExportFilesDisabled; }
      set { this.m_bExportFilesDisabled = value; }
    }

    /// <summary>
    /// Compared case-insensitively with "onlyinsert" in ImportModeEnum; other values have no effect
    /// there.
    /// </summary>
    public String ImportType
    {
      get { return this.m_strImportType; }
      set { this.m_strImportType = value; }
    }

    public bool Transformation
    {
      get { return this.m_bTransformation; }
      set { this.m_bTransformation = value; }
    }

    public String TransformationFile
    {
      get { return this.m_strTransformationFile; }
      set { this.m_strTransformationFile = value; }
    }

    public String TransformationSchema
    {
      get { return this.m_strTransformationSchema; }
      set { this.m_strTransformationSchema = value; }
    }

    public String TransformationAssembly
    {
      get { return this.m_strTransformationAssembly; }
      set { this.m_strTransformationAssembly = value; }
    }

    public String TransformationExtensionObjectType
    {
      get { return this.m_strTransformationExtensionObjectType; }
      set { this.m_strTransformationExtensionObjectType = value; }
    }

    public String TransformationExtensionObjectNamespace
    {
      get { return this.m_strTransformationExtensionObjectNamespace; }
      set { this.m_strTransformationExtensionObjectNamespace = value; }
    }

    public String TransformationParameterName
    {
      get { return this.m_strTransformationParameterName; }
      set { this.m_strTransformationParameterName = value; }
    }

    public String TransformationParameterNamespace
    {
      get { return this.m_strTransformationParameterNamespace; }
      set { this.m_strTransformationParameterNamespace = value; }
    }

    public String TransformationParameterValue
    {
      get { return this.m_strTransformationParameterValue; }
      set { this.m_strTransformationParameterValue = value; }
    }

    public String TransformationParameterType
    {
      get { return this.m_strTransformationParameterType; }
      set { this.m_strTransformationParameterType = value; }
    }

    #endregion

    #region PROPERTIES
    /// <summary>
    /// Read-only, so it is set only from the Bind attribute in the XmlDocument constructor.
    /// </summary>
    public Boolean Bind
    {
      get
      {
        return _Bind;
      }
    }

    public Boolean IsDisabled
    {
      get
      {
        return _IsDisabled;
      }
    }

    public String ISObjectType
    {
      get
      {
        return _ISObjectType;
      }
    }

    public String PreImportAssembly
    {
      get
      {
        return _PreImportAssembly;
      }
      set
      {
        _PreImportAssembly = value;
      }
    }

    public Boolean PreImport
    {
      get
      {
        return _PreImport;
      }
      set
      {
        _PreImport = value;
      }
    }


    public String PreImportClass
    {
      get
      {
        return _PreImportClass;
      }
      set
      {
        _PreImportClass = value;
      }
    }

    public String PreImportMethod
    {
      get
      {
        return _PreImportMethod;
      }
      set
      {
        _PreImportMethod = value;
      }
    }

    public ExchConfigItem RootItem
    {
      get
      {
        return _RootItem;
      }
    }

    public ExchConfigItem[] ChildItems
    {
      get
      {
        return _ChildItems;
      }
    }

    #endregion
  }

  /// <summary>
  /// One node of the configuration tree, with the node's name as Property, its item-level
  /// attributes, its own import mode and one child item per XML child node.
  /// </summary>
  public class ExchConfigItem
  {
    

    /// <summary>
    /// Member names, not numbers, are what both classes accept from the ItemImportMode attribute.
    /// </summary>
    public enum EnumItemImportMode
    {
      NONE = 0,
      ONLYNEW = 1,
      ALWAYS = 2
    }

    #region ITEM'S XML EVALUATED FIELDS

    String _OwnerProperty;
    String _Description;
    String _BindCollection;
    String _ObjectAsProperty;
    ExchConfigItem[] _ChildItems;
    /// <summary>
    /// Defaults to ALWAYS when the node carries no ItemImportMode attribute.
    /// </summary>
    private EnumItemImportMode m_ImportModeEnum;

    #endregion

    #region PROPERTIES


    
    //**************************************
    public EnumItemImportMode ImportMode
    {
      get { return this.m_ImportModeEnum; }
      set { this.m_ImportModeEnum = value; }
    }
    //**************************************


    public string OwnerProperty
    {
      get
      {
        return _OwnerProperty;
      }
      set
      {
        _OwnerProperty = value;
      }
    }

    public string Description
    {
      get
      {
        return _Description;
      }
      set
      {
        _Description = value;
      }
    }

    public string BindCollection
    {
      get
      {
        return _BindCollection;
      }
      set
      {
        _BindCollection = value;
      }
    }

    /// <summary>
    /// Read-only; taken from the ObjectAsProperty attribute, empty when absent.
    /// </summary>
    public string ObjectAsProperty
    {
      get
      {
        return _ObjectAsProperty;
      }
    }

    String _Property;
    /// <summary>
    /// The XML element name of the node, which FindSubItem matches against.
    /// </summary>
    public string Property
    {
      get
      {
        return _Property;
      }
    }

    public ExchConfigItem[] ChildItems
    {
      get
      {
        return _ChildItems;
      }
    }

    #endregion

    #region CONSTRUCTORS

    /// <summary>
    /// Builds the item and then its whole subtree depth-first; because each level catches and
    /// wraps, an error in a deep node reaches the caller as EXmlReadExchangeConfig nested once per
    /// level.
    /// </summary>
    internal ExchConfigItem(XmlNode Node)
    {
      try
      {
        _Property = Node.Name;

        //**************************************
        String tempImportMode = ((String)StaticFunctions.GetAttributeValue(Node, "ItemImportMode", typeof(String), string.Empty)).ToUpper();

        // A non-empty value that is not a member name, such as "SOMETIMES", throws here instead of
        // being silently defaulted.
        if (!string.IsNullOrEmpty(tempImportMode)
          && !Enum.IsDefined(typeof(EnumItemImportMode), tempImportMode))
        {
          throw new Exception(string.Format("Hodnotu {0} nelze použít jako hodnotu atributu ItemImportMode.",tempImportMode));
        }

        // Empty means ALWAYS, so an item without the attribute is always imported at item level
        // even when the entry-level ImportModeEnum gives NONE.
        this.ImportMode = string.IsNullOrEmpty(tempImportMode) ? EnumItemImportMode.ALWAYS : (EnumItemImportMode)Enum.Parse(typeof(EnumItemImportMode), tempImportMode, true);
        //**************************************
        
        _Description = (String)StaticFunctions.GetAttributeValue(Node, "Description", typeof(String), _Property);
        // Sized from ChildNodes, which counts every child node type, so each child node gets its
        // own item slot.
        _ChildItems = new ExchConfigItem[Node.ChildNodes.Count];

        _BindCollection = (String)StaticFunctions.GetAttributeValue(Node, "BindCollection", typeof(String), String.Empty);
        _ObjectAsProperty = (String)StaticFunctions.GetAttributeValue(Node, "ObjectAsProperty", typeof(String), String.Empty);
        // The Property attribute goes to OwnerProperty, not to Property, which stays the element
        // name.
        OwnerProperty = (String)StaticFunctions.GetAttributeValue(Node, "Property", typeof(String), String.Empty);

        // recursive call in order to populate child items
        for (int i = 0; i < Node.ChildNodes.Count; i++)
          _ChildItems[i] = new ExchConfigItem(Node.ChildNodes[i]);

      }
      catch (Exception exc)
      {
        // Wrapping here rather than at the top only lets the nested structure mirror the depth of
        // the failing node.
        throw new EXmlReadExchangeConfig(exc);
      }
    }

    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// Returns the first direct child whose element name equals the argument ignoring case, for
    /// example "Address" finds a child named "ADDRESS"; grandchildren are not searched.
    /// </summary>
    public ExchConfigItem FindSubItem(String Property)
    {
      foreach (ExchConfigItem Item in ChildItems)
        if (Item.Property.ToLower().CompareTo(Property.ToLower()) == 0)
          return Item;

      // Null signals no match, so callers need to check the result.
      return null;
    }

    #endregion
  }
}
