/*
 * Builds a tree of CSV-mapping nodes from an XML template, one node per XML child node plus some
 * added nodes, and ties nodes to CSV columns by matching header labels. Each constructor call
 * resolves the node's property type by reflection against the parent's SubType, builds its
 * children recursively, then binds a column and picks a refer node, so a parent must be fully
 * typed before its children are built. Most settings come from attributes on the template element
 * and are read lazily into private fields. CheckNode validates a finished tree against obligatory
 * flags and refer nodes. WriteXml writes the tree back as a new template that records the chosen
 * column names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Reflection;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
namespace Quaretix.InShop.DataExchange
    {
    /// <summary>
    /// A node knows both its parent and its children, so naming, binding and validation all walk
    /// the tree; subclasses can change child reading, type lookup, naming and column lookup through
    /// the virtual members.
    /// </summary>
    public class CSVNode
        {
        #region Constants
        /// <summary>
        /// Names of XML attributes on the template element; each is read by the matching lazy
        /// property, and WriteXml rewrites ImportField, ImportEnabled and SelectedReferField.
        /// </summary>
        public const string TREENAME_ATTR = "TreeName";
        public const string DESCRIPTION_ATTR = "Description";
        public const string DISABLED_ATTR = "TreeDisabled";
        public const string TREELANGSELECT_ATTR = "TreeLangSelect";
        public const string TREEQUICKNAME_ATTR = "TreeQuickName";
        public const string DEFAULTVALUE_ATTR = "DefaultValue";
        public const string FORMATDATA_ATTR = "FormatData";
        public const string IMPORTREFERFIELDS_ATTR = "ImportReferFields";
        public const string IMPORTFIELDFORDELETED_ATTR = "ImportFieldForDeleted";
        public const string IMPORTFIELD_ATTR = "ImportField";
        public const string IMPORTENABLED_ATTR = "ImportEnabled";
        public const string SELECTEDREFERFIELD_ATTR = "SelectedReferField";
        public const string ISOBJECTTYPE_ATTR = "IsObjectType";
        public const string TRANSFORMOPERATION_ATTR = "TransformOperation";
        public const string OBLIGATORY_ATTR = "Obligatory";
        public const string ALREADYIMPORT_ATTR = "AlreadyImport";
        public const string CONSTANTVALUE_ATTR = "csv:ConstantValue";
        /// <summary>
        /// ItemTypeEnum yields only NORMAL, ISOBJECTBASE or BASICCOLLECTION; BASEBUSINESSOBJECT
        /// comes only from SubTypeEnum.
        /// </summary>
        public enum EnumObjectType
            {
            NORMAL,
            BASEBUSINESSOBJECT,
            ISOBJECTBASE,
            BASICCOLLECTION
            }
        #endregion

        #region Variables
        /// <summary>
        /// Children in XML order; for ISObjectBase nodes ReadXml may insert a CSVUniqueIDNode at
        /// index 0 and, on a CSVRootNode, append a CSVDeletedRecordNode.
        /// </summary>
        public List<CSVNode> ChildNodes = new List<CSVNode>();       
        /// <summary>
        /// Declared type of the property that this element names on the parent's SubType, set by
        /// GetObjectType.
        /// </summary>
        public System.Type ItemType = null;
        /// <summary>
        /// Element type taken from the collection config when ItemType is a BasicCollection,
        /// otherwise the same as ItemType; children are resolved as properties of this type.
        /// </summary>
        public Type SubType = null;
        /// <summary>
        /// Set by ReadXml when a CSV header matched; for an ISObjectBase node the Bind goes on its
        /// unique-ID child instead of on this node.
        /// </summary>
        public Bind Bind = null;
        /// <summary>
        /// Child whose bound column identifies the referenced object; it is set only when that
        /// child has a Bind, and that Bind then gets IsRefer and ParentNode set.
        /// </summary>
        public CSVNode ReferNode = null;
        public CSVNode ParentNode = null;
        /// <summary>
        /// Null means not yet read; ReferField fills it from SelectedReferField.
        /// </summary>
        public string _referField = null;
        public string _bindDeletedColumn = null;

        /// <summary>
        /// Candidate refer nodes filled by ReadImportReferFields: the unique-ID child and, when the
        /// ImportReferFields path resolves, the node at its end.
        /// </summary>
        public List<CSVNode> ReferableNodes = new List<CSVNode>();

        protected string _displayName = string.Empty;
        protected string _CSVName = string.Empty;
        private string _bindColumn = null;
        private string _quickDisplayName = string.Empty;
        private bool? _bindEnabled = null;
        private bool? _treeDisabled = null;
        private string _transformOperation = string.Empty;
        private string _description = string.Empty;
        private string _formatData = string.Empty;
        private bool? _isObligatory = null;
        /// <summary>
        /// When true the tree is built for configuration: BindColumn defaults to CSVName, and the
        /// ReferField null check in ReadXml does not throw. Children inherit the flag.
        /// </summary>
        private bool configure = false;
        private string _defaultValue = null;
        private string _importReferFields = string.Empty;
        private bool? _alreadyImport = null;
        private string _constantValue = null;
        private XmlNode _xmlNode = null;
        /// <summary>
        /// Supplies the collection config used by GetObjectType; handed on to every child.
        /// </summary>
        protected BusinessCore _Core;
        #endregion

        #region Constructor
        /// <summary>
        /// XmlNode, ParentNode, _Core and configure must all be set before ReadXml, which reads the
        /// parent's SubType and the collection config and passes configure on to the children it
        /// creates.
        /// </summary>
        public CSVNode(XmlNode node, CSVNode parent, BusinessCore core, string[] csvLabels, bool configure)
            {
            this.configure = configure;
            XmlNode = node;
            ParentNode = parent;
            _Core = core;
            ReadXml(csvLabels);
            }

        /// <summary>
        /// Same as the full constructor with configure set to false.
        /// </summary>
        public CSVNode(XmlNode node, CSVNode parent, BusinessCore core, string[] csvLabels)
            : this(node, parent, core, csvLabels, false)
            {}
        #endregion

        #region Properties
        /// <summary>
        /// A subclass can return false to stop ReadXml from building children; then no UniqueID or
        /// DeletedRecord node is added either.
        /// </summary>
        protected virtual bool ReadChilds
            {
            get
                {
                return true;
                }
            }
        
        /// <summary>
        /// Built on first use from the ancestors' names. Example: Customer, then Address, then City
        /// under a CSVRootNode gives Customer_Address_City.
        /// </summary>
        public string CSVName
            {
            get
                {
                if (_CSVName == string.Empty)
                    GetCSVName(this);
                return _CSVName;
                }
            }

        public virtual string PropertyName
            {
            get
                {
                return XmlNode.Name;
                }
            }

        /// <summary>
        /// Read afresh on every call with no caching. A missing or non-integer attribute gives 1;
        /// the text is trimmed first, so " 3 " gives 3 and "abc" gives 1.
        /// </summary>
        public virtual int MaxCount
            {
            get
                {
                int result = 1;
                XmlNode MaxCountNode = XmlNode.SelectSingleNode("@MaxCount");
                if (MaxCountNode != null)
                    {
                    if (int.TryParse(MaxCountNode.InnerText.Trim(), out result))
                        return result;

                    }
                return 1;
                }
            }

        /// <summary>
        /// Accepts "1" or any text that bool.TryParse takes, such as "True" or "false"; anything
        /// else, or no attribute, gives false. Nothing is cached.
        /// </summary>
        public virtual bool FieldNameIsValue
            {
            get
                {
                bool result = false;
                XmlNode FieldNameIsValueNode = XmlNode.SelectSingleNode("@FieldNameIsValue");
                if (FieldNameIsValueNode != null)
                    {
                    if (FieldNameIsValueNode.InnerText.Trim() == "1")
                        return true;

                    if (bool.TryParse(FieldNameIsValueNode.InnerText.Trim(), out result))
                        return result;
                    }

                return false;



                }
            }

        /// <summary>
        /// Same parsing rules as FieldNameIsValue, applied to the SkipEmpty attribute.
        /// </summary>
        public virtual bool SkipEmpty
            {
            get
                {
                bool result = false;
                XmlNode SkipEmptyNode = XmlNode.SelectSingleNode("@SkipEmpty");
                if (SkipEmptyNode != null)
                    {
                    if (SkipEmptyNode.InnerText.Trim() == "1")
                        return true;

                    if (bool.TryParse(SkipEmptyNode.InnerText.Trim(), out result))
                        return result;
                    }
                return false;
                }
            }

        /// <summary>
        /// Checks ISObjectBase before BasicCollection, so a type deriving from both is reported as
        /// ISOBJECTBASE.
        /// </summary>
        public EnumObjectType ItemTypeEnum
            {
            get
                {
                if (StaticFunctions.IsAncestorType(ItemType, typeof(ISObjectBase)))
                    return EnumObjectType.ISOBJECTBASE;                              
                else
                    if (StaticFunctions.IsAncestorType(ItemType, typeof(BasicCollection)))
                        return EnumObjectType.BASICCOLLECTION;
                    else return EnumObjectType.NORMAL; 
                }
            }

        /// <summary>
        /// Unlike ItemTypeEnum this also tests BaseBusinessObject, but only after the other two, so
        /// an ISObjectBase or collection type wins over it.
        /// </summary>
        public EnumObjectType SubTypeEnum
            {
            get
                {
                if ( StaticFunctions.IsAncestorType(SubType, typeof(ISObjectBase)))
                    return EnumObjectType.ISOBJECTBASE;                   
                else
                    if (StaticFunctions.IsAncestorType(SubType, typeof(BasicCollection)))
                        return EnumObjectType.BASICCOLLECTION;
                    else
                        if (StaticFunctions.IsAncestorType(SubType, typeof(BaseBusinessObject)))
                            return EnumObjectType.BASEBUSINESSOBJECT;
                        else
                            return EnumObjectType.NORMAL;
                }
            }

        public bool IsISObjectBaseType
            {
            get
                {
                return StaticFunctions.IsAncestorType(ItemType, typeof(ISObjectBase));                
                }
            }

        public bool SubItemIsISObjectBaseType
            {
            get
                {
                return StaticFunctions.IsAncestorType(SubType, typeof(ISObjectBase));
                }
            }

        public bool IsCollectionType
            {
            get
                {
                return StaticFunctions.IsAncestorType(SubType, typeof(BasicCollection));
                }
            }

        public XmlNode XmlNode
            {
            get
                {
                return _xmlNode;
                }
            private set
                {
                _xmlNode = value;
                }
            }

        /// <summary>
        /// Cached after the first read, and the setter overrides the attribute. In ReadXml a true
        /// value lets a node bind even when its column is missing, falling back to column 0.
        /// </summary>
        public bool AlreadyImport
            {
            get
                {
                if(!_alreadyImport.HasValue)
                    _alreadyImport = (bool)StaticFunctions.GetAttributeValue(XmlNode, ALREADYIMPORT_ATTR, typeof(bool), false);
                return (bool)_alreadyImport;
                }
            set
                {
                _alreadyImport = value;
                }
            }

        /// <summary>
        /// Defaults to true when ImportEnabled is absent, so a node binds unless the template turns
        /// it off; WriteXml writes the current value back.
        /// </summary>
        public bool BindEnabled
            {
            get
                {
                if (!_bindEnabled.HasValue)
                    _bindEnabled = (bool)StaticFunctions.GetAttributeValue(XmlNode, IMPORTENABLED_ATTR, typeof(bool), true); 
                return (bool)_bindEnabled ;
                }
            set
                {
                _bindEnabled = value;
                }
            }
        public bool TreeDisabled
            {
            get
                {
                if (!_treeDisabled.HasValue)
                    _treeDisabled = (bool)StaticFunctions.GetAttributeValue(XmlNode, DISABLED_ATTR, typeof(bool), false); 
                return (bool)_treeDisabled;
                }
            set
                {
                _treeDisabled = value;
                }
            }

        /// <summary>
        /// Semicolon-separated path of child names that ReadXml follows from this node to the refer
        /// node, for example Address;Code. Once read it stays cached, even when empty.
        /// </summary>
        public string ReferField
            {
            get
                {
                if (_referField == null)
                    _referField = StaticFunctions.GetAttributeValue(XmlNode, SELECTEDREFERFIELD_ATTR, string.Empty); 
                return _referField;
                }
            set
                {
                _referField = value;
                }
            }

        /// <summary>
        /// Only a non-empty value is cached; an empty result makes the next call read the attribute
        /// again.
        /// </summary>
        public string TransformOperation
            {
            get
                {
                if (_transformOperation == string.Empty)
                    {
                    _transformOperation = (string)StaticFunctions.GetAttributeValue(XmlNode, TRANSFORMOPERATION_ATTR, typeof(string), string.Empty); 
                    }
                return _transformOperation;
                }
            set
                {
                _transformOperation = value;
                }
            }

        /// <summary>
        /// Falls back to the element name when there is no TreeName attribute; Description and
        /// QuickDisplayName fall back in turn to this value.
        /// </summary>
        public virtual string DisplayName
            {
            get
                {
                if (_displayName == string.Empty)
                    _displayName = (string)StaticFunctions.GetAttributeValue(XmlNode, CSVNode.TREENAME_ATTR, typeof(string), XmlNode.Name); 
                return _displayName;

                }
            }

        public bool IsObligatory
            {
            get
                {
                if (_isObligatory == null)
                    _isObligatory = new bool?((bool)StaticFunctions.GetAttributeValue(XmlNode, OBLIGATORY_ATTR, typeof(bool), false)); 
                return (bool)_isObligatory;
                }
            }

        public string Description
            {
            get
                {
                if (_description == string.Empty)
                    _description = (string)StaticFunctions.GetAttributeValue(XmlNode, DESCRIPTION_ATTR, typeof(string), DisplayName);
                return _description;
                }
            }
        /// <summary>
        /// Falls back to GetDefaultFormat, which depends on SubType.
        /// </summary>
        public string FormatData
            {
            get
                {
                if (_formatData == string.Empty)
                    _formatData = (string)StaticFunctions.GetAttributeValue(XmlNode, FORMATDATA_ATTR, typeof(string), this.GetDefaultFormat());
                return _formatData;
                }
            set
                {
                _formatData = value;
                }
            }

        /// <summary>
        /// Uses null rather than empty as the not-read marker, so an empty DefaultValue is cached
        /// too.
        /// </summary>
        public string DefaultValue
            {
            get
                {
                if (_defaultValue == null)
                    _defaultValue = (string)StaticFunctions.GetAttributeValue(XmlNode, DEFAULTVALUE_ATTR, typeof(string), string.Empty); 
                return _defaultValue;
                }
            set
                {
                _defaultValue = value;
                }
            }

        public string ImportReferFields
            {
            get
                {
                if (_importReferFields == null)
                    _importReferFields = (string)StaticFunctions.GetAttributeValue(XmlNode, IMPORTREFERFIELDS_ATTR, typeof(string), string.Empty); 
                return _importReferFields;
                }
            set
                {
                _importReferFields = value;
                }
            }

        public string QuickDisplayName
            {
            get
                {
                if(_quickDisplayName == string.Empty)
                    _quickDisplayName = (string)StaticFunctions.GetAttributeValue(XmlNode, CSVNode.TREEQUICKNAME_ATTR, typeof(string), DisplayName);
                return _quickDisplayName;
                }
            }

        /// <summary>
        /// Name of the CSV column that flags deleted records. The default passed is null, and a
        /// null or empty value makes GetBindDeletedColumnIndex return -1.
        /// </summary>
        public string BindDeletedColumn
            {
            get
                {
                if (_bindDeletedColumn == null)
                    _bindDeletedColumn = (string)StaticFunctions.GetAttributeValue(XmlNode, CSVNode.IMPORTFIELDFORDELETED_ATTR, typeof(string), null); 
                return _bindDeletedColumn;
                }
            set
                {
                _bindDeletedColumn = value;
                }
            }

        /// <summary>
        /// In configure mode a node without ImportField defaults to its CSVName, so a CSV whose
        /// headers use the generated names binds at once; otherwise the default is empty and
        /// findBindColumn finds no column.
        /// </summary>
        public string BindColumn
            {
            get
                {
                if (_bindColumn == null)
                    _bindColumn = (string)StaticFunctions.GetAttributeValue(XmlNode, IMPORTFIELD_ATTR, typeof(string), configure ? CSVName : string.Empty); 
                return _bindColumn;
                }
            set
                {
                _bindColumn = value;
                }
            }

        public string ConstantValue
            {
            get
                {
                if (_constantValue == null)
                    _constantValue = (string)StaticFunctions.GetAttributeValue(XmlNode, CONSTANTVALUE_ATTR, typeof(string), string.Empty); 
                return _constantValue;
                }
            }
        
        #endregion
        #region Methods

        /// <summary>
        /// Matches BindDeletedColumn against the headers ignoring case and returns the first
        /// matching index; for example Deleted against [ID, deleted] gives 1.
        /// </summary>
        public int GetBindDeletedColumnIndex(string[] CSVLabels)
            {
            if (!string.IsNullOrEmpty(BindDeletedColumn))
                for (int i = 0; i < CSVLabels.Length; i++)
                    if (BindDeletedColumn.ToLower() == CSVLabels[i].ToLower())
                        return i;
            return -1;
            }

        /// <summary>
        /// Returns a new element named Name in ParentNode's document but does not append it; the
        /// caller does that, as the child loop below does.
        /// </summary>
        public virtual XmlNode WriteXml(XmlNode ParentNode, string[] CSVFields, string Name)
            {
            XmlNode NewTemplateNode = ParentNode.OwnerDocument.CreateElement(Name);
            XmlAttribute attribute;
            // Each attribute is imported into the target document as a copy, because the template
            // node may belong to another document.
            for (int i = 0; i < this.XmlNode.Attributes.Count; i++)
                {
                attribute = (XmlAttribute)ParentNode.OwnerDocument.ImportNode(XmlNode.Attributes[i],false);
                NewTemplateNode.Attributes.Append(attribute);
                }

            // ImportField stores the header text at Bind.ListIndex, so loading the new template
            // matches by label again; an unbound node loses the attribute.
            if (Bind != null)
                {
                SetAttributeValue(NewTemplateNode, CSVNode.IMPORTFIELD_ATTR, CSVFields[Bind.ListIndex]);
                }
            else
                {
                SetAttributeValue(NewTemplateNode, CSVNode.IMPORTFIELD_ATTR, null);
                }

            SetAttributeValue(NewTemplateNode, CSVNode.IMPORTENABLED_ATTR, BindEnabled ? "true" : "false");  
            // For a referenced object the binding lives on its unique-ID child, so ImportField is
            // overwritten from that child. SelectedReferField names the refer child only when that
            // child is not the unique-ID node.
            if (IsISObjectBaseType)
                {
                if (ReferNode != null && !(ReferNode is CSVUniqueIDNode))
                    {
                    SetAttributeValue(NewTemplateNode, CSVNode.SELECTEDREFERFIELD_ATTR, ReferNode.XmlNode.Name);
                    }
                else
                    {
                    SetAttributeValue(NewTemplateNode, CSVNode.SELECTEDREFERFIELD_ATTR, null);
                    }

                CSVNode uniqNode = FindUniqChild();
                if (uniqNode != null)
                    {
                    if (uniqNode.Bind != null)
                        {
                        SetAttributeValue(NewTemplateNode, CSVNode.IMPORTFIELD_ATTR, CSVFields[uniqNode.Bind.ListIndex]);
                        }
                    else
                        {
                        // When the unique-ID child is unbound but a ReferNode was found elsewhere,
                        // the ImportField set above is kept.
                        if (ReferNode == null)
                            SetAttributeValue(NewTemplateNode, CSVNode.IMPORTFIELD_ATTR, null);
                        }
                    }
                else
                    {
                    SetAttributeValue(NewTemplateNode, CSVNode.IMPORTFIELD_ATTR, null);
                    }
                }
          
            // Children write themselves recursively under the new element; a child that returns
            // null is left out.
            for (int i = 0; i < ChildNodes.Count; i++)
                {

                XmlNode ChildNode = ChildNodes[i].WriteXml(NewTemplateNode, CSVFields, ChildNodes[i].XmlNode.Name);
                if (ChildNode != null)
                    NewTemplateNode.AppendChild(ChildNode);
                }
            return NewTemplateNode;
            }


        /// <summary>
        /// Validates the subtree and stops at the first problem, returning false with InValidNode
        /// set to the offending node; on success InValidNode is null.
        /// </summary>
        public bool CheckNode(out CSVNode InValidNode)
            {
            
            InValidNode = null;
            // A required node must have its own Bind, whatever its children hold.
            if (Bind == null && IsObligatory)
                {
                InValidNode = this;
                return false;
                }
            // A referenced object with any bound column in its subtree must also have resolved a
            // ReferNode before its children are checked.
            if (SubItemIsISObjectBaseType && ContainsBindColumn())
                {
                if (ReferNode == null)
                    {                    
                    InValidNode = this;
                    return false;
                    }

                for (int i = 0; i < ChildNodes.Count; i++)
                    {
                    if (!ChildNodes[i].CheckNode(out InValidNode))
                        return false;
                    }                    
                }
            else
                {
                if (ContainsBindColumn())
                    {
                    for (int i = 0; i < ChildNodes.Count; i++)
                        {
                        if (!ChildNodes[i].CheckNode(out InValidNode))
                            return false;
                        }                    
                    }
                else
                    {
                    // With no bound column anywhere below, the subtree passes only if none of its
                    // nodes is obligatory; for example, an unmapped Address with a required City
                    // reports City.
                    InValidNode = GetObligatoryColumn();
                    if (InValidNode != null)
                        return false;
                    }
                }
            return true;
            }

        /// <summary>
        /// Preorder search, this node first and then each child subtree in order; returns the first
        /// obligatory node, or null.
        /// </summary>
        public CSVNode GetObligatoryColumn()
            {
            CSVNode contains = null;
            if (IsObligatory)
                contains = this;
            if (contains == null)
                {
                for (int i = 0; i < ChildNodes.Count; i++)
                    {
                    contains = ChildNodes[i].GetObligatoryColumn();
                    if (contains != null)
                        return contains;
                    
                    }
                
                }
            return contains;
            }

        /// <summary>
        /// True when this node or any of its descendants has a Bind.
        /// </summary>
        public bool ContainsBindColumn()
            {
            if (Bind != null)
                return true;
            for (int i = 0; i < ChildNodes.Count; i++)
                {
                if (ChildNodes[i].ContainsBindColumn())
                    return true;
                }
            return false;
            }
       
        /// <summary>
        /// Virtual hook; by default it looks up BindColumn.
        /// </summary>
        protected virtual int FindBindColumn(string[] CSVLabels)
            {
            return findBindColumn(BindColumn, CSVLabels);
            }

        /// <summary>
        /// Matches ignoring case and uses only the first segment of a semicolon list; for example
        /// First;Last against [ID, first, last] gives 1. The emptiness test is made on BindColumn,
        /// not on field.
        /// </summary>
        protected virtual int findBindColumn(string field, string[] CSVLabels)
            {
            string upperBindColumn = field.ToLower();
            if (upperBindColumn.Contains(";"))
                {
                string[] fields = upperBindColumn.Split(';');
                upperBindColumn = fields[0];
                }
            if (!string.IsNullOrEmpty(BindColumn))
                for (int i = 0; i < CSVLabels.Length; i++)
                    if (upperBindColumn == CSVLabels[i].ToLower())
                        return i;
            return -1;
            }

        /// <summary>
        /// Resolves each segment on its own; for example First;Last against [ID, first, last] gives
        /// [1, 2]. An unmatched segment gives -1 in its slot, and a single column gives null.
        /// </summary>
        protected virtual int[] FindBindColumns(string[] CSVLabels)
            {
            if (IsMultiColumn)
                {
                string[] fields = BindColumn.Split(';');
                int[] binds = new int[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                    binds[i] = findBindColumn(fields[i], CSVLabels);
                return binds;
                }
            else
                return null;
            }

        /// <summary>
        /// Finds the property named by the element on the parent's SubType, ignoring case. For a
        /// collection the item type comes from the core's collection config, keyed by the
        /// upper-cased type name, from the configured assembly. Any failure, including a missing
        /// property, is rethrown with the element name as message and the original as inner
        /// exception.
        /// </summary>
        protected virtual void GetObjectType()
            {
            try
                {
                ItemType =
                ParentNode.SubType.GetProperty(XmlNode.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).PropertyType;
                if (StaticFunctions.IsAncestorType(ItemType, typeof(BasicCollection)))
                    {
                    BusinessCollectionConfig bcc = (BusinessCollectionConfig)(_Core.Config.Collections[ItemType.Name.ToUpper() ]);
                    System.Reflection.Assembly a = System.Reflection.Assembly.Load(bcc.Assembly);
                    SubType = a.GetType(bcc.SubItem);
                    }
                else
                    SubType = ItemType;
                }
            catch(Exception ex)
                {
                throw new Exception(XmlNode.Name, ex);
                }
            }

        /// <summary>
        /// Appends this element's name, joined by an underscore, to any prefix already in _CSVName.
        /// </summary>
        protected virtual string GetOwnCSVName()
            {
            if (_CSVName == string.Empty)
                return XmlNode.Name;
            else
                return _CSVName + "_" + XmlNode.Name;
            }

        /// <summary>
        /// A null Value removes the attribute; a non-null Value creates the attribute if needed and
        /// sets it. A null Value with no attribute changes nothing.
        /// </summary>
        protected void SetAttributeValue(System.Xml.XmlNode node, string Name, string Value)
            {
            System.Xml.XmlAttribute attribute = (System.Xml.XmlAttribute)node.Attributes.GetNamedItem(Name);

            if (attribute != null && Value == null)
                {
                node.Attributes.Remove(attribute);
                }

            if (attribute == null && Value != null)
                {
                attribute = node.OwnerDocument.CreateAttribute(Name);
                attribute.Value = Value;
                node.Attributes.Append(attribute);
                }
            if (attribute != null && Value != null)
                attribute.Value = Value;
            }
        #endregion

        #region Private methods

        /// <summary>
        /// Runs from the constructor in a fixed order: resolve types, build children (which need
        /// SubType), bind a column, then pick the refer node, which needs the children and their
        /// binds to exist.
        /// </summary>
        private void ReadXml(string[] csvLabels)
            {
            GetObjectType();

            if (ReadChilds)
                {
                for (int i = 0; i < XmlNode.ChildNodes.Count; i++)
                    {
                    ChildNodes.Add(new CSVNode(XmlNode.ChildNodes[i], this, _Core, csvLabels, configure));
                    }
                // A referenced object gets a unique-ID child whenever it has none named UniqueID,
                // so the bind step below always finds a child to hold the Bind; only a root also
                // gets a deleted-record child.
                if (IsISObjectBaseType)
                    {
                    if (FindChild("UniqueID") == null)
                        {
                        ChildNodes.Insert(0, new CSVUniqueIDNode(XmlNode, this, _Core, csvLabels, configure));
                        }
                    if (FindChild("DeletedRecord") == null && this is CSVRootNode)
                        {
                        ChildNodes.Add(new CSVDeletedRecordNode(XmlNode, this, _Core, csvLabels, configure));
                        }
                    }
                }

            // With AlreadyImport a missing column falls back to index 0, so BindColumn Code with
            // headers [ID, Name] binds column 0. Only the first semicolon segment decides whether
            // a bind is made at all.
            if (BindEnabled || AlreadyImport)
                {
                int bindIndex;
                bindIndex = FindBindColumn(csvLabels);
                if (bindIndex < 0 && AlreadyImport)
                    bindIndex = 0;
                if (bindIndex > -1)
                    {
                    if (!IsISObjectBaseType)
                        {
                        if (!IsMultiColumn)
                            Bind = new Bind(XmlNode, bindIndex);
                        else
                            Bind = new MultiBind(XmlNode, FindBindColumns(csvLabels));
                        }
                    else
                        {
                        // For a referenced object the column holds its identifier, so the Bind
                        // goes on the unique-ID child, which the refer step below then picks up.
                        CSVNode refer = FindUniqChild() ?? FindChild("UniqueID");
                        if (!IsMultiColumn)
                            refer.Bind = new Bind(XmlNode, bindIndex);
                        else
                            refer.Bind = new MultiBind(XmlNode, FindBindColumns(csvLabels));
                        }

                    }
                }

            // Tests SubType, so it covers both a single referenced object and a collection of
            // them.
            if (StaticFunctions.IsAncestorType(SubType, typeof(ISObjectBase)))
                {
                ReadImportReferFields();                               
                // A bound unique-ID child takes priority as the refer node; the ReferField path is
                // tried only when that child is missing or unbound.
                CSVNode uniqNode = FindUniqChild();
                if (uniqNode != null)
                    {
                    if (uniqNode.Bind != null)
                        {
                        ReferNode = uniqNode;
                        uniqNode.Bind.IsRefer = true;           
                        uniqNode.Bind.ParentNode = this;                        
                        }                   
                    }
                if (ReferNode == null)
                    {
                    if (ReferField != string.Empty)
                        {
                        // Each segment is looked up among the children of the previous match; for
                        // example Address;Code finds Address, then its child Code.
                        string[] childs = ReferField.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);                      
                        CSVNode myNode = this;
                        foreach (string child in childs)
                            {
                            if(myNode == null)
                                throw new ECSVReadConfig(string.Format("Refer Field not found for {0} node",ReferField, XmlNode.LocalName));
                            myNode = myNode.FindChild(child);
                            }
                        if (myNode.Bind != null)
                            {
                            ReferNode = myNode;
                            myNode.Bind.IsRefer = true;
                            myNode.Bind.ParentNode = this;
                            ReferNode = myNode;
                            }
                        }
                    }
                if(ReferField == null && !configure)
                    throw new ECSVReadConfig(string.Format("Refer Field not found for {0} node", XmlNode.LocalName));
                }
            }

        /// <summary>
        /// Adds the unique-ID child, or else a child named UniqueID, then the end of the
        /// comma-separated ImportReferFields path. After a step fails to match, refer stays null
        /// and nothing more is added.
        /// </summary>
        private void ReadImportReferFields()
            {

            CSVNode refer = FindUniqChild();
            if (refer != null)
                ReferableNodes.Add(refer);
            else
                {
                refer = FindChild("UniqueID");
                if (refer != null)
                    ReferableNodes.Add(refer);
                }

            string[] childs = ImportReferFields.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            refer = this;
            if (childs.Length > 0)
                {
                foreach (string child in childs)
                    {
                    if (refer != null)
                        refer = refer.FindChild(child);
                    }
                if (refer != null)
                    ReferableNodes.Add(refer);
                }
            }

        /// <summary>
        /// Searches direct children only, comparing element names ignoring case; returns the first
        /// match or null.
        /// </summary>
        private CSVNode FindChild(string name)
            {
            foreach (CSVNode node in ChildNodes)
                {
                if (node.XmlNode.Name.ToLower() == name.ToLower())
                    return node;

                }
            return null;
            }

        /// <summary>
        /// Returns the first child that is a CSVUniqueIDNode, or null.
        /// </summary>
        private CSVNode FindUniqChild()
            {
            foreach (CSVNode node in ChildNodes)
                {
                if (node is CSVUniqueIDNode)
                    return node;
                }

            return null;
            }

        /// <summary>
        /// Keyed on the lower-cased SubType name, so DateTime and Double match; any other type gets
        /// an empty format.
        /// </summary>
        private string GetDefaultFormat()
            {
            string result = string.Empty;            
            switch (SubType.Name.ToLower())
                {
                case "datetime": result = "yyyy-MM-dd'T'HH:mm:ss.fffffffZ"; break;
                // Grouped thousands with no decimal places.
                case "double": result = "#,##0"; break;
                default: break;
                }
            return result;
            }

        /// <summary>
        /// On the first call _CSVName is empty, so it takes the parent's full name, and
        /// GetOwnCSVName then appends this element's name; children of a CSVRootNode use only their
        /// own name. For example, Customer_Address plus City gives Customer_Address_City.
        /// </summary>
        private void GetCSVName(CSVNode node)
            {
            if (node.ParentNode != null && !(node.ParentNode is CSVRootNode))
                {                
                _CSVName = _CSVName == string.Empty ? node.ParentNode.CSVName : node.ParentNode.CSVName + "_" + _CSVName;
                _CSVName = GetOwnCSVName();
                }
            else
                _CSVName = GetOwnCSVName();
            }

        /// <summary>
        /// True when BindColumn holds a semicolon; ReadXml then builds a MultiBind over every
        /// listed column instead of a single Bind.
        /// </summary>
        public bool IsMultiColumn
            {
            get
                {
                string @field = this.BindColumn;
                if (@field.Contains(";"))
                    {
                    return true;
                    }
                return false;
                }
            }
        #endregion
        }
    }
