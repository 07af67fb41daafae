using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Reflection;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
	/// <summary>
	/// Class what responent Configuration file about all BusinessObjects. One configuration file include many
	/// section what define Select and Update command and connection string
	/// </summary>
	public class BusinessLayerConfig
	{
		/// <summary>
		/// File names have no extension. Loaders and savers add ".xml" and combine the name with
		/// ConfigDir.
		/// </summary>
		public const string BUSINESSOBJECT_CONFIG_FILENAME = "businessobject_cfg";
		public const string BUSINESSCOLLECTION_CONFIG_FILENAME = "businesscollections_cfg";
		public const string SQLQUERY_CONFIG_FILENAME = "sqlquery_cfg";
		public const string CONSTRAINT_CONFIG_FILENAME = "constraint_cfg";

		#region private definition of table member
		/// <summary>
		/// optimize PropertyInfo by collection property - from this => from table
		/// </summary>
		private static System.Collections.Hashtable _PropertyInfoTable;
		/// <summary>
		/// optimize Type structure - from type name => type 
		/// </summary>
		private static System.Collections.Hashtable _TypeTable;
		#endregion


		#region private def of BusinessCollection settings-attribute
		private Hashtable _Collections = new Hashtable();

		private Hashtable _BusinessObjects = new Hashtable();

		private Hashtable _Constraints = new Hashtable();

		/// <summary>
		/// Hashtable with source configration
		/// </summary>
		private Hashtable _SqlQueryConfigs = new Hashtable();

		private string _ConfigDir;
		#endregion

		#region public property on readonly basis
		public string ConfigDir
		{
			get {return _ConfigDir;}
		}
		#endregion

		#region GetConstraint, GetSqlQuert - Methods to find specific configuration
		/// <summary>
		/// Get the ConstraintDef from internal Hashtable
		/// </summary>
		/// <param name="Name">key name to get constraint</param>
		/// <returns>founded constraint or null</returns>
		public ConstraintDef GetConstraint(string Name)
		{
			// Constraint names are trimmed and upper-cased before lookup, to match how they are
			// stored in AddConstraint and LoadConstraints.
			if (_Constraints.ContainsKey(Name.Trim().ToUpper()))
				return (ConstraintDef)_Constraints[Name.Trim().ToUpper()];
			else
				return null;
		}

		/// <summary>
		/// Find configuration SqlCnofig
		/// </summary>
		public SqlReadQueryConfig GetSqlQuery(string Name)
		{
			// Query names are matched exactly as stored, because SQL query keys are not
			// upper-cased.
			if (_SqlQueryConfigs.ContainsKey(Name))
				return (SqlReadQueryConfig)_SqlQueryConfigs[Name];
			else
				return null;
		}
		#endregion

		#region public Hashtables property
		public Hashtable Collections
		{
			get {return _Collections;}
		}


		public Hashtable BusinessObjects
		{
			get {return _BusinessObjects;}
			// A table assigned here replaces the loaded one. Its keys should be upper-cased names
			// for GetConstraint and the Add methods to find entries.
			set {_BusinessObjects = value;}
		}

		public Hashtable Constraints
		{
			get {return _Constraints;}
			set {_Constraints = value;}
		}

		public Hashtable SqlQueryConfigs
		{
			get {return _SqlQueryConfigs;}
		}
		#endregion

		#region class - BusinessLayerConfig

		/// <summary>
		/// Constructor of COnfig objects
		/// </summary>
		public BusinessLayerConfig(string ConfigDir)
		{
			// Loading runs in a fixed order: constraints, business objects, collections, then SQL
			// queries. Each loader receives this instance, so entries loaded earlier are already
			// in their tables while later files are being read.
			_ConfigDir = ConfigDir;
			// preference order is vital
			LoadConstraints();
			LoadBusinessObject();
			LoadCollections();
			LoadSqlQueries();

			// clean temp structure
			if(_TypeTable != null)
				_TypeTable = null;
			if(_PropertyInfoTable!= null)
				_PropertyInfoTable = null;
		}
		#endregion

		#region save helpers writing config objects to xml
		/// <summary>
		/// using for BO and COL collections - read new to config
		/// </summary>
		private void SaveProperty(XmlDocument doc, XmlNode node, object objectValue)
		{
			XmlNode subelem;
			XmlAttribute attrib;

			System.Type t = objectValue.GetType();
			PropertyInfo [] pis = t.GetProperties();
			foreach(PropertyInfo pi in pis)
			{
				{
					// List properties become upper-cased child elements and tree nodes become
					// nested elements. Every other property becomes a lower-cased attribute
					// holding ToString(). A null value is still written, as an attribute with no
					// value.
					if(pi.PropertyType.GetInterface(typeof(IList).ToString()) != null)
					{
						subelem = doc.CreateElement(pi.Name.ToUpper());
						node.AppendChild(subelem);
						IList lstObjects = (IList)pi.GetValue(objectValue, null);
						SaveListToXml(lstObjects, subelem);
					}
					else if(pi.PropertyType.GetInterface(typeof(ITreeNode).ToString()) != null)
					{
						object o = pi.GetValue(objectValue, null);
						subelem = doc.CreateElement(pi.Name.ToUpper());
						node.AppendChild(subelem);
						SaveTreeNodeToXml((ITreeNode)o, subelem);
					}
					else
					{
						object argObj = pi.GetValue(objectValue, null);
						attrib = doc.CreateAttribute(pi.Name.ToLower());
						if(argObj != null)
						{
							attrib.Value = argObj.ToString();
						}
						node.Attributes.Append(attrib);
					}
				}
			}
		}

		/// <summary>
		/// SaveTreeNode to Xml
		/// </summary>
		private void SaveTreeNodeToXml(ITreeNode TreeNode, XmlNode ParentNode)
		{
			if(TreeNode!=null)
			{
				System.Type t = TreeNode.GetType();
				PropertyInfo [] pis = t.GetProperties();
				SaveProperty(ParentNode.OwnerDocument, ParentNode, TreeNode);
			}
		}


		/// <summary>
		/// SaveList to Xml
		/// </summary>
		private void SaveListToXml(IList tbl, XmlNode ParentNode)
		{
			System.Type t;
			PropertyInfo [] pis;
			XmlNode ChildNode;
			XmlNode ChildNode2;
			XmlAttribute attrib;

			foreach(object o in tbl)
			{
				t = o.GetType();
				// SubType is written once, from the first item, so every item in the list is read
				// back as that one type. An empty list gets no SubType.
				if(ParentNode.Attributes["SubType"]==null)
				{
					attrib = ParentNode.OwnerDocument.CreateAttribute("SubType");
					attrib.Value = t.ToString();
					ParentNode.Attributes.Append(attrib);
				}
				pis = t.GetProperties();
				// Each item element is named after its type's short name in lower case. The loader
				// does not use this name; it only requires the node to be an element.
				ChildNode = ParentNode.OwnerDocument.CreateElement(t.Name.ToLower());
				ParentNode.AppendChild(ChildNode);
				foreach(PropertyInfo pi in pis)
				{
					{
						if(pi.PropertyType.GetInterface(typeof(IList).ToString()) != null)
						{
							ChildNode2 = ParentNode.OwnerDocument.CreateElement(pi.Name.ToUpper());
							ChildNode.AppendChild(ChildNode2);
							IList lstObjects = (IList)pi.GetValue(o, null);
							SaveListToXml(lstObjects, ChildNode2);
						}
						else
						{
							object argObj = pi.GetValue(o, null);
							attrib = ParentNode.OwnerDocument.CreateAttribute(pi.Name.ToLower());
							if(argObj!= null)
							{
								attrib.Value = argObj.ToString();
							}
							ChildNode.Attributes.Append(attrib);
						}
					}
				}
			}
		}
		#endregion


		public static void LoadAttributesFromNode(object cfgObject, XmlNode node)
		{
			foreach(XmlAttribute attr in node.Attributes)
			{
				// This variant sets only attributes and does no caching. Child elements are not
				// read.
				PropertyInfo pi = cfgObject.GetType().GetProperty(attr.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
				if (pi != null)
					pi.SetValue(cfgObject, StaticFunctions.ConvertFromXmlValueType(attr.InnerText, pi.PropertyType), null);
			}
		}


		/// <summary>
		/// Load appropriate<br></br>
		/// cfgObject => atribute filled by value from Xml.<br></br>
		/// all ChildNodes are copied tu subitem of cfgObject.<br></br>
		/// Be careful, becouse when is used for Collections class, then
		/// it can cause appear huge amount of records....
		/// </summary>
		public static void LoadFromNode(object cfgObject, XmlNode node)
		{
			// A comment node passed in directly leaves cfgObject untouched.
			if ( node.NodeType == XmlNodeType.Comment )
				return;

			Type t = cfgObject.GetType();
			string strTypeName;
			Type tn;
			object [] param;
			object subObj;
			IList sList;
			PropertyInfo pi;

			// first internal values or attributes
			if (node.Attributes != null)
			{
				foreach(XmlAttribute attr in node.Attributes)
				{
					// there is a HasCache here
					pi = LoadFromPropertyInfoTable(t.FullName, attr.Name);
					if(pi == null)
					{
						pi = t.GetProperty(attr.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
						SaveToPropertyInfoTable(t.FullName, attr.Name, pi);
					}

					// Attributes that match no public instance property are ignored. Matching
					// ignores case, because the save methods write names in lower case.
					if (pi != null)
						pi.SetValue(cfgObject, StaticFunctions.ConvertFromXmlValueType(attr.InnerText, pi.PropertyType), null);
				}
			}

			// internal SubNode  
			foreach(XmlNode subNode in node.ChildNodes)
			{
				if ( subNode.NodeType == XmlNodeType.Comment )
				{
				}
				else
				{
					pi = LoadFromPropertyInfoTable(t.FullName, subNode.Name);
					if(pi == null)
					{
						pi = t.GetProperty(subNode.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
						SaveToPropertyInfoTable(t.FullName, subNode.Name, pi);
					}

					if(pi.PropertyType.GetInterface(typeof(IList).ToString()) != null)
					{
						// An empty list element leaves the list property unchanged, so its
						// existing contents stay.
						if(subNode.HasChildNodes == true)
						{
							sList = (IList)pi.GetValue(cfgObject, null);
							// A list element that has children must carry a SubType attribute
							// holding a type name that Type.GetType can resolve. Each child
							// element is then built through that type's constructor taking an
							// XmlNode.
							strTypeName = subNode.Attributes["SubType"].InnerText;
							tn = LoadFromTypeTable(strTypeName);
							if(tn == null)
							{
								tn = Type.GetType(strTypeName);
								SaveToTypeTable(strTypeName, tn);
							}
							foreach(XmlNode n in subNode.ChildNodes)
							{
								// Only element children become list items. Text, whitespace and
								// comment nodes between them are skipped.
								if(n.NodeType != XmlNodeType.Element)
									continue;

								param = new object[]{n};
								subObj = Activator.CreateInstance(tn, param);

								sList.Add(subObj);
							}
						}
					}
					else
					{
						// Any child that is not a list is built by the property type's constructor
						// taking the XmlNode, and that new object replaces the property value.
						param = new object[1];
						param[0] = subNode;

						subObj = Activator.CreateInstance(pi.PropertyType, param);
						pi.SetValue(cfgObject, subObj, null);
					}
				}
			}
		}

		/// <summary>
		/// Load PRopertyInfo object from cache table
		/// </summary>
		/// <param name="type">FullName of object type</param>
		/// <param name="child">name of property</param>
		/// <returns>PropertyInfo (if not found then null </returns>
		private static PropertyInfo LoadFromPropertyInfoTable(string type, string child)
		{
			string key;
			// The key is the type's full name and the child name, upper-cased and joined by "_",
			// so lookups ignore case. For example, "Shop.Item" and "price" give "SHOP.ITEM_PRICE".
			// This must produce the same string as the key built in SaveToPropertyInfoTable.
			key = type.ToUpper() + "_" + child.ToUpper();
			if(_PropertyInfoTable == null)
				_PropertyInfoTable = new Hashtable();

			// A missing key and a cached null both come back as null, and callers treat either one
			// as a cache miss.
			return _PropertyInfoTable[key] as PropertyInfo;
		}

		/// <summary>
		/// save PropertyInfo object to cache table
		/// </summary>
		/// <param name="type">FullName of object type</param>
		/// <param name="child">name of property</param>
		/// <param name="pInfo">PropertyInfo save PropertyInfo object to cache table</param>
		private static void SaveToPropertyInfoTable(string type, string child, PropertyInfo pInfo)
		{
			string key;
			// Formatting first and then upper-casing gives the same key as
			// LoadFromPropertyInfoTable. A null PropertyInfo can be stored here; a later lookup
			// returns null for it, so that name is reflected again each time.
			key = string.Format("{0}_{1}", type, child).ToUpper();
			if(_PropertyInfoTable == null)
				_PropertyInfoTable = new Hashtable();
			
			if (_PropertyInfoTable.ContainsKey(key))
				_PropertyInfoTable[key] = pInfo;
			else
			{
				_PropertyInfoTable.Add(key, pInfo);
			}
		}
		/// <summary>
		/// load Type object from cache table
		/// </summary>
		private static Type LoadFromTypeTable(string typeName)
		{
			if (_TypeTable == null)
				_TypeTable = new Hashtable();
			
			// The lookup is case-sensitive on the exact string written in the SubType attribute.
			return (Type)_TypeTable[typeName];
		}

		/// <summary>
		/// save Type object to cache table
		/// </summary>
		private static void SaveToTypeTable(string typeName, Type type)
		{
			if (_TypeTable == null)
				_TypeTable = new Hashtable();
			
			if (_TypeTable.ContainsKey(typeName))
				_TypeTable[typeName] = type;
			else
				_TypeTable.Add(typeName, type);
		}


		#region constraint_cfg loading routine
		/// <summary>
		/// Create interface to new ConstraintDef object
		/// </summary>
		/// <returns>new ConstraintDef object</returns>
		public ConstraintDef CreateNewConstraint()
		{
			return new ConstraintDef(this);
		}

		/// <summary>
		/// Add new constraint to collection
		/// </summary>
		/// <param name="constr">new constraint</param>
		public void AddConstraint(ConstraintDef constr)
		{
			// Constraint keys are upper-cased names, so two names that differ only in case count
			// as duplicates.
			if(!_Constraints.ContainsKey(constr.Name.ToUpper()))
			{
				_Constraints.Add(constr.Name.ToUpper(), constr);
			}
			else
				throw new Exception("Constraint " );
		}

		/// <summary>
		/// Save constraint collection to xml-defined file
		/// </summary>
		public void SaveConstraints()
		{
			XmlAttribute attrib;
			XmlNode constraintChildNode;

			XmlDocument doc = new XmlDocument();
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.CONSTRAINT_CONFIG_FILENAME + ".xml");
			doc.AppendChild(doc.CreateElement("CONSTRAINTS"));
			Type t = typeof(ConstraintDef);
			PropertyInfo [] pis;

			pis = t.GetProperties();

			// Every public property of ConstraintDef is written as a lower-cased attribute, in the
			// order that reflection returns them.
			foreach(object key in _Constraints.Keys)
			{
				ConstraintDef cDef = (ConstraintDef)_Constraints[key];
				constraintChildNode = doc.CreateElement("CONSTRAINT");
				doc.DocumentElement.AppendChild(constraintChildNode);
				foreach(PropertyInfo pi in pis)
				{
					object o = pi.GetValue(cDef, null);
					attrib = doc.CreateAttribute(pi.Name.ToLower());
					if(o != null)
					{
						attrib.Value = o.ToString();
					}
					constraintChildNode.Attributes.Append(attrib);
				}
			}
			// The whole file is rewritten from the table, so entries that are only on disk are
			// lost.
			doc.Save(strConfigFile);
		}


		/// <summary>
		/// Load constraints from xml file config to hashtable in object
		/// </summary>
		public void LoadConstraints()
		{
			XmlDocument doc = new XmlDocument();
			// No external entities or DTDs are resolved while these files are read.
			doc.XmlResolver = null;
			ConstraintDef cDef;
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.CONSTRAINT_CONFIG_FILENAME + ".xml");
			// A missing file leaves the table empty and raises no error.
			if(System.IO.File.Exists(strConfigFile))
			{
				doc.Load(strConfigFile);
				if(doc.DocumentElement != null)
				{
					foreach(XmlNode node in doc.DocumentElement.ChildNodes)
					{
						cDef = new ConstraintDef(this, node);
						// Hashtable.Add throws on a duplicate key, so two constraints whose names
						// differ only in case stop the load.
						_Constraints.Add(cDef.Name.ToUpper(), cDef);
					}
				}
			}
		}
		#endregion

		#region Load of BusinessCollection (provided by BusinessCollectionConfig class
		/// <summary>
		/// Save collections from hastable to file
		/// </summary>
		public void SaveCollections()
		{
			XmlAttribute attrib;

			XmlDocument doc = new XmlDocument();
			XmlNode CollectionChildNode;
			XmlNode CollectionChildNode2;
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.BUSINESSCOLLECTION_CONFIG_FILENAME + ".xml");
			doc.AppendChild(doc.CreateElement("COLLECTIONS"));
			Type t;
			PropertyInfo [] pis;

			// Each collection is written with the same layout that LoadFromNode reads: list
			// properties as elements and the rest as attributes.
			foreach(object key in _Collections.Keys)
			{
				CollectionChildNode = doc.CreateElement("COLLECTION");
				doc.DocumentElement.AppendChild(CollectionChildNode);
				t = _Collections[key].GetType();
				pis = t.GetProperties();
				foreach(PropertyInfo pi in pis)
				{
					{
						if(pi.PropertyType.GetInterface(typeof(IList).ToString()) != null)
						{
							CollectionChildNode2 = doc.CreateElement(pi.Name.ToUpper());
							CollectionChildNode.AppendChild(CollectionChildNode2);
							IList lstObjects = (IList)pi.GetValue(_Collections[key], null);
							SaveListToXml(lstObjects, CollectionChildNode2);
						}
						else
						{
							object argObj = pi.GetValue(_Collections[key], null);
							attrib = doc.CreateAttribute(pi.Name.ToLower());
							if(argObj!= null)
							{
								attrib.Value = argObj.ToString();
							}
							CollectionChildNode.Attributes.Append(attrib);
						}
					}
				}
			}
			doc.Save(strConfigFile);
		}


		/// <summary>
		/// Load collections from xml file config to hashtable in object
		/// </summary>
		public void LoadCollections()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			BusinessCollectionConfig cDef;
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.BUSINESSCOLLECTION_CONFIG_FILENAME + ".xml");
			if(System.IO.File.Exists(strConfigFile))
			{
				doc.Load(strConfigFile);
				if(doc.DocumentElement != null)
				{
					foreach(XmlNode node in doc.DocumentElement.ChildNodes)
					{
						cDef = new BusinessCollectionConfig(this, node);
						// Collection names are upper-cased as keys, so duplicates that differ only
						// in case make Add throw.
						_Collections.Add(cDef.Name.ToUpper(), cDef);
					}
				}
			}
		}


		/// <summary>
		/// Create interface to BOcfgObject 
		/// </summary>
		/// <returns>called BO config object for new collection</returns>
		public BusinessCollectionConfig CreateNewBusinessCollectionConfig()
		{
			return new BusinessCollectionConfig(this);
		}


		/// <summary>
		/// Add new Collection ot config object
		/// </summary>
		/// <param name="boCfg">new collection on BOcfgObject</param>
		public void AddCollectionObjCfg(BusinessCollectionConfig boCfg)
		{
			if(!_Collections.ContainsKey(boCfg.Name.ToUpper()))
			{
				_Collections.Add(boCfg.Name.ToUpper(), boCfg);
			}
			else
				throw new Exception("BusinessObject already exists");
		}
		#endregion

		#region on-fly query defintion load routine
		/// <summary>
		/// Load queries for business collection runtime selects.
		/// </summary>
		public void LoadSqlQueries()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			SqlReadQueryConfig cDef;
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.SQLQUERY_CONFIG_FILENAME + ".xml");
			if(System.IO.File.Exists(strConfigFile))
			{
				doc.Load(strConfigFile);
				if(doc.DocumentElement != null)
				{
					foreach(XmlNode node in doc.DocumentElement.ChildNodes)
					{
						// Only elements named SQLQUERY are read as dynamic SQL. Every other child,
						// including whitespace or comment nodes, is passed to
						// StoreProcedureConfig.
						if(node.Name == "SQLQUERY")
						{
							cDef = new DynSqlConfig(this, node);
							// Query keys keep their original case, so names that differ only in
							// case are stored as separate entries.
							_SqlQueryConfigs.Add(cDef.Name, cDef);
						}
						else
						{
							cDef = new StoreProcedureConfig(this, node);
							_SqlQueryConfigs.Add(cDef.Name, cDef);
						}
					}
				}
			}
		}


		/// <summary>
		/// Create interface to SqlQueryConfig-DynSql object
		/// </summary>
		/// <returns>new configuration SelectQuery object</returns>
		public DynSqlConfig CreateNewDynReadSqlConfig()
		{
			return new DynSqlConfig(this);
		}

		/// <summary>
		/// Add new query configuration to config object
		/// </summary>
		/// <param name="queryCfg">new SelectQuery config</param>
		public void AddSqlQueryConfigs(SqlReadQueryConfig queryCfg)
		{
			if(!_SqlQueryConfigs.ContainsKey(queryCfg.Name))
			{
				_SqlQueryConfigs.Add(queryCfg.Name, queryCfg);
			}
			else
				throw new Exception("BusinessObject already exists");
		}

		/// <summary>
		/// Create interface to SqlQueryConfig-StoreProcedure object
		/// </summary>
		/// <returns>new configuration SelectQuery object</returns>
		public StoreProcedureConfig CreateNewStoreProcedureReadConfig()
		{
			return new StoreProcedureConfig(this);
		}

		/// <summary>
		/// Save configuration of SelectQuery to set xml file.
		/// </summary>
		public void SaveSqlQueries()
		{
			XmlDocument doc = new XmlDocument();
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.SQLQUERY_CONFIG_FILENAME + ".xml");
			doc.AppendChild(doc.CreateElement("SQLQUERIES"));
			XmlNode rNode;
			foreach(object key in _SqlQueryConfigs.Keys)
			{
				// The element name written here decides which class LoadSqlQueries builds when the
				// file is read back.
				if(_SqlQueryConfigs[key] is DynSqlConfig)
					rNode = doc.CreateElement("SQLQUERY");
				else
					rNode = doc.CreateElement("SQLPROCEDURE");

				doc.DocumentElement.AppendChild(rNode);

				SaveProperty(doc, rNode, _SqlQueryConfigs[key]);
			}
			doc.Save(strConfigFile);
		}


		#endregion

		#region BusinessObject load config routine
		/// <summary>
		/// Load business objects from config-xml file to generic collection
		/// </summary>
		public void LoadBusinessObject()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			BusinessObjectConfig cDef;
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.BUSINESSOBJECT_CONFIG_FILENAME + ".xml");
			if(System.IO.File.Exists(strConfigFile))
			{
				doc.Load(strConfigFile);
				if(doc.DocumentElement != null)
				{
					foreach(XmlNode node in doc.DocumentElement.ChildNodes)
					{
						// Children of the root that are not BUSINESSOBJECT elements are skipped.
						if( node.Name == "BUSINESSOBJECT" )
						{
							cDef = new BusinessObjectConfig(this, node);
							// Business object keys are upper-cased names, so duplicates that
							// differ only in case make Add throw.
							_BusinessObjects.Add(cDef.Name.ToUpper(), cDef);
						}
					}
				}
			}
		}


		/// <summary>
		/// Create interface to BOcfgObject 
		/// </summary>
		/// <returns>called BO config object for new businessobject</returns>
		public BusinessObjectConfig CreateNewBusinessObjectConfig()
		{
			return new BusinessObjectConfig(this);
		}


		/// <summary>
		/// Add new BusinessObject to config object
		/// </summary>
		public void AddBusinessObjCfg(BusinessObjectConfig boCfg)
		{
			if(!_BusinessObjects.ContainsKey(boCfg.Name.ToUpper()))
			{
				_BusinessObjects.Add(boCfg.Name.ToUpper(), boCfg);
			}
			else
				throw new Exception("BusinessObject already exists");
		}

		/// <summary>
		/// SAve config-object to xml-file
		/// </summary>
		public void SaveBusinessObjects()
		{
			XmlAttribute attrib;

			XmlDocument doc = new XmlDocument();
			XmlNode BOChildNode;
			XmlNode BOChildNode2;
			string strConfigFile = Path.Combine(_ConfigDir, BusinessLayerConfig.BUSINESSOBJECT_CONFIG_FILENAME + ".xml");
			doc.AppendChild(doc.CreateElement("BUSINESSOBJECTS"));
			Type t;
			PropertyInfo [] pis;

			// Each business object is written with the same layout as collections.
			foreach(object key in _BusinessObjects.Keys)
			{
				BOChildNode = doc.CreateElement("BUSINESSOBJECT");
				doc.DocumentElement.AppendChild(BOChildNode);
				t = _BusinessObjects[key].GetType();
				pis = t.GetProperties();
				foreach(PropertyInfo pi in pis)
				{
					{
						if(pi.PropertyType.GetInterface(typeof(IList).ToString()) != null)
						{
							BOChildNode2 = doc.CreateElement(pi.Name.ToUpper());
							BOChildNode.AppendChild(BOChildNode2);
							IList lstObjects = (IList)pi.GetValue(_BusinessObjects[key], null);
							SaveListToXml(lstObjects, BOChildNode2);
						}
						else
						{
							object argObj = pi.GetValue(_BusinessObjects[key], null);
							attrib = doc.CreateAttribute(pi.Name.ToLower());
							if(argObj!= null)
							{
								attrib.Value = argObj.ToString();
							}
							BOChildNode.Attributes.Append(attrib);
						}
					}
				}
			}

			doc.Save(strConfigFile);
		}
		#endregion
	}
}
