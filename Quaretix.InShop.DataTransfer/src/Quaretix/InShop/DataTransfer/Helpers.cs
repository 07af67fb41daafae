/*
 * Builds the inputs of XSL transformations and counts import outcomes. XsltParamsList.Create and
 * XsltExtensionObjectsList.Create split parallel delimited strings and turn each position into a
 * typed XsltParam or a reflected XsltExtensionObject, loading assemblies first through
 * ExtensionObjectAssemblyLoader. XslTransformationData bundles such lists with input, template and
 * output file names. RecordCounts holds counters that threads can increment concurrently, and
 * RecordCountsByObjectType keeps one RecordCounts per integer object type, created on first
 * lookup.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Reflection;

namespace Quaretix.InShop.DataTransfer
{
 /// <summary>
 /// Options for a text export; by default columns are separated by a semicolon, column labels are
 /// written and the idiom separator is an empty string rather than null.
 /// </summary>
 public class TxtExportAttrs
 {
  public string IdiomSeparator { get { return _IdiomSeparator; } set { _IdiomSeparator = value; } } private string _IdiomSeparator = string.Empty;
  public string ColumnSeparator { get { return _ColumnSeparator; } set { _ColumnSeparator = value; } } private string _ColumnSeparator = ";";
  public bool ColumnLabelsEnabled { get { return _ColumnLabelsEnabled; } set { _ColumnLabelsEnabled = value; } } private bool _ColumnLabelsEnabled = true;
 }

 public static class ExtensionObjectAssemblyLoader
 {
  /// <summary>
  /// A name ending in .dll is loaded as a file from the application base directory, e.g. " Ext.DLL"
  /// becomes BaseDirectory\ext.dll; any other string goes to AppDomain.Load as an assembly name.
  /// </summary>
  public static void LoadAssembly(string AssemblyName)
  {
   if (AssemblyName == null)
    throw new ArgumentNullException("Assembly");

   // Lowercasing happens before both branches, so a name passed to AppDomain.Load is lowercased
   // too.
   AssemblyName = AssemblyName.Trim().ToLower();
   if (AssemblyName.EndsWith(".dll"))
   {
    AssemblyName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AssemblyName);
    Assembly.LoadFrom(AssemblyName);
   }
   else
    AppDomain.CurrentDomain.Load(AssemblyName);
  }
 }

 public struct XsltExtensionObject
 {
  /// <summary>
  /// The optional assembly is loaded before the lookup so its types can be found; the type name is
  /// required, and the new instance is paired with the given namespace.
  /// </summary>
  public static XsltExtensionObject Create(string Assembly, string ExtensionObjectType, string ExtensionObjectNamespace)
  {
   if (!string.IsNullOrEmpty(Assembly))
   {
    ExtensionObjectAssemblyLoader.LoadAssembly(Assembly);
   }
   if (string.IsNullOrEmpty(ExtensionObjectType))
   {
    //couldn't be empty
    throw new Exception("Empty Extension object type!");
   }

   XsltExtensionObject res = new XsltExtensionObject();
   // Type.GetType without an assembly-qualified name only searches the calling and core assemblies,
   // so the assemblies loaded into the domain (including those loaded above) are searched as well.
   Type extObjType = Type.GetType(ExtensionObjectType.Trim(), false);
   if (extObjType == null)
    foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
     if ((extObjType = a.GetType(ExtensionObjectType.Trim(), false)) != null)
      break;
   if (extObjType == null)
    throw new Exception("Invalid Extension object type: " + ExtensionObjectType);
   // Passing true lets a non-public parameterless constructor be used; a type with no
   // parameterless constructor makes CreateInstance throw.
   res.ExtensionObject = Activator.CreateInstance(extObjType, true);
   res.Namespace = ExtensionObjectNamespace;
   return res;
  }
  
  public string Namespace;
  public object ExtensionObject;
 }

 public struct XsltParam
 {
  /// <summary>
  /// XsltParamType must be a name Type.GetType resolves, such as System.Int32; the text is
  /// converted with Convert.ChangeType under the current culture, so "42" becomes the int 42 and
  /// text that doesn't parse makes the conversion throw.
  /// </summary>
  public static XsltParam Create(string XsltParamName, string XsltParamNamespace, string XsltParamValue, string XsltParamType)
  {
   XsltParam res = new XsltParam();
   res.Name = XsltParamName;
   res.Namespace = XsltParamNamespace;
   Type paramType = Type.GetType(XsltParamType, false);
   if (paramType == null)
    throw new Exception("Invalid XSLT parameter type: " + XsltParamType);
   res.Value = Convert.ChangeType(XsltParamValue, paramType);
   return res;
  }
  
  public string Name;
  public string Namespace;
  public object Value;
 }

 public class XsltParamsList : List<XsltParam>
 {
  public XsltParamsList()
    : base()
  {
  }
  public XsltParamsList(XsltParam[] Params)
    : base(Params)
  {
  }

  /// <summary>
  /// All four strings are split with the same separators keeping empty entries, so positions line
  /// up: names "a;b", namespaces ";", values "1;x", types "System.Int32;System.String" give a = 1
  /// and b = "x", both with an empty namespace. A null namespaces, values or types string counts as
  /// one empty entry, so it only passes the count checks with a single name.
  /// </summary>
  public static XsltParamsList Create(string ParameterNames, string ParameterNamespaces, string ParameterValues, string ParameterTypes,  char[] SplitCharacters)
  {
   XsltParamsList Result = new XsltParamsList();
   if (!string.IsNullOrEmpty(ParameterNames))
   {
    string[] ParamNames = ParameterNames.Split(SplitCharacters, StringSplitOptions.None);
    string[] ParamNamespaces = (ParameterNamespaces ?? string.Empty).Split(SplitCharacters, StringSplitOptions.None);
    string[] ParamValues = (ParameterValues ?? string.Empty).Split(SplitCharacters, StringSplitOptions.None);
    string[] ParamTypes = (ParameterTypes ?? string.Empty).Split(SplitCharacters, StringSplitOptions.None);
    if (ParamNames.Length != ParamNamespaces.Length)
     throw new Exception("Parameter's names and namespaces count is not equal.");
    if (ParamNames.Length != ParamValues.Length)
     throw new Exception("Parameter's names and values count is not equal.");
    if (ParamNames.Length != ParamTypes.Length)
     throw new Exception("Parameter's names and types count is not equal.");
    for (int i = 0; i < ParamNames.Length; i++)
    {
     // Each entry is trimmed, so spaces around separators are ignored.
     XsltParam p = XsltParam.Create(ParamNames[i].Trim(), ParamNamespaces[i].Trim(), ParamValues[i].Trim(), ParamTypes[i].Trim());
     Result.Add(p);
    }
   }
   return Result;
  }
 }

 public class XsltExtensionObjectsList : List<XsltExtensionObject>
 {
  public XsltExtensionObjectsList()
    : base()
  {
  }
  public XsltExtensionObjectsList(XsltExtensionObject[] Objects)
    : base(Objects)
  {
  }

  /// <summary>
  /// Assemblies are split dropping empty entries and all loaded before any type is resolved, so a
  /// listed type may come from any of them; types and namespaces keep empty entries and must match
  /// in count.
  /// </summary>
  public static XsltExtensionObjectsList Create(string Assembly, string ExtensionObjectType, string ExtensionObjectNamespace, char[] SplitCharacters)
  {
   if (!string.IsNullOrEmpty(Assembly))
   {
    string[] Assemblies = Assembly.Split(SplitCharacters, StringSplitOptions.RemoveEmptyEntries);
    foreach (string s in Assemblies)
    {
     ExtensionObjectAssemblyLoader.LoadAssembly(s);
    }
   }
   XsltExtensionObjectsList Result = new XsltExtensionObjectsList();
   if (!string.IsNullOrEmpty(ExtensionObjectType))
   {
    string[] ExtOjTypes = ExtensionObjectType.Split(SplitCharacters, StringSplitOptions.None);
    string[] extObjNamespaces = (ExtensionObjectNamespace ?? string.Empty).Split(SplitCharacters, StringSplitOptions.None);
    if (ExtOjTypes.Length != extObjNamespaces.Length)
     throw new Exception("extension object's types and namespaces count is not equal.");
    for (int i = 0; i < ExtOjTypes.Length; i++)
    {
     // Null is passed because the assemblies were loaded above; Create trims the type entry but
     // stores the namespace untrimmed.
     XsltExtensionObject p = XsltExtensionObject.Create(null, ExtOjTypes[i], extObjNamespaces[i]);
     Result.Add(p);
    }
   }
   return Result;
  }
 }

 public class XslTransformationData
 {
  public XslTransformationData()
  {
  }
  /// <summary>
  /// This and the parameterless constructor leave TemplateParams and ExtensionObjects null; both
  /// are readonly, so only the longer constructors can set them.
  /// </summary>
  public XslTransformationData(string Name, string Description, string InputFile, string TransformationTemplate, string OutputFile)
    : this()
  {
   this.Name = Name;
   this.Description = Description;
   this.InputFile = InputFile;
   this.TransformationTemplate = TransformationTemplate;
   this.OutputFile = OutputFile;
  }
  /// <summary>
  /// A null array becomes an empty list, otherwise its elements are copied into a new list;
  /// ExtensionObjects stays null with this overload.
  /// </summary>
  public XslTransformationData(string Name, string Description, string InputFile, string TransformationTemplate, string OutputFile, XsltParam[] TemplateParams)
    : this(Name, Description, InputFile, TransformationTemplate, OutputFile)
  {
   if (TemplateParams == null)
    this.TemplateParams = new XsltParamsList();
   else
    this.TemplateParams = new XsltParamsList(TemplateParams);
  }
  /// <summary>
  /// Unlike the array overload, a given list is stored as is, so the caller and this object share
  /// it.
  /// </summary>
  public XslTransformationData(string Name, string Description, string InputFile, string TransformationTemplate, string OutputFile, XsltParamsList TemplateParams)
    : this(Name, Description, InputFile, TransformationTemplate, OutputFile)
  {
   if (TemplateParams == null)
    this.TemplateParams = new XsltParamsList();
   else
    this.TemplateParams = TemplateParams;
  }
  public XslTransformationData(string Name, string Description, string InputFile, string TransformationTemplate, string OutputFile, XsltParam[] TemplateParams, XsltExtensionObject[] ExtensionObjects)
    : this(Name, Description, InputFile, TransformationTemplate, OutputFile, TemplateParams)
  {
   if (ExtensionObjects == null)
    this.ExtensionObjects = new XsltExtensionObjectsList();
   else
    this.ExtensionObjects = new XsltExtensionObjectsList(ExtensionObjects);
  }
  public XslTransformationData(string Name, string Description, string InputFile, string TransformationTemplate, string OutputFile, XsltParamsList TemplateParams, XsltExtensionObjectsList ExtensionObjects)
    : this(Name, Description, InputFile, TransformationTemplate, OutputFile, TemplateParams)
  {
   if (ExtensionObjects == null)
    this.ExtensionObjects = new XsltExtensionObjectsList();
   else
    this.ExtensionObjects = ExtensionObjects;
  }

  /// <summary>
  /// Reads pair i from a flat key, value, key, value array at positions 2i and 2i+1. With five
  /// elements, i = 1 reads elements 2 and 3 and returns true, while i = 2 would need element 5, so
  /// it returns false with both outputs null. A key that isn't a string makes the cast throw.
  /// </summary>
  private static bool ReadKeyValue(object[] Params, int i, out string Key, out object Value)
  {
   if (Params.Length > 2 * i + 1)
   {
    Key = (string)Params[2 * i];
    Value = Params[2 * i + 1];
    return true;
   }
   else
   {
    Key = null;
    Value = null;
    return false;
   }
  }

  public string Name;
  public string Description;
  public string InputFile;
  public string TransformationTemplate;
  public string OutputFile;
  public readonly XsltParamsList TemplateParams;
  public readonly XsltExtensionObjectsList ExtensionObjects;
 }

 public class XslTransformationList : List<XslTransformationData>
 {
  public XslTransformationList()
  {
  }
 }

 /// <summary>
 /// Each counter changes only through Interlocked.Increment, so several threads can count into one
 /// instance without losing updates; TotalCountInFile and OriginalCountInDB are plain fields
 /// written directly.
 /// </summary>
 public class RecordCounts
 {
  public int NewCount { get { return newCount; } }
  public int AddedCount { get { return addedCount; } }
  public int IgnoredNewCount { get { return ignoredNewCount; } }
  public int FailedAddCount { get { return failedAddCount; } }
  public int ExistingCount { get { return existingCount; } }
  public int EditedCount { get { return editedCount; } }
  public int UnchangedCount { get { return unchangedCount; } }
  public int FailedEditCount { get { return failedEditCount; } }
  public int DeletedCount { get { return deletedCount; } }
  public int FailedDeleteCount { get { return failedDeleteCount; } }
  public int IgnoredEditingCount { get { return ignoredEditingCount; } }
  public int IgnoredDeletingCount { get { return ignoredDeletingCount; } }

  public void IncExistingCount()
  {
   System.Threading.Interlocked.Increment(ref existingCount);
  }

  public void IncDeletedCount()
  {
   System.Threading.Interlocked.Increment(ref deletedCount);
  }
  public void IncEditedCount()
  {
   System.Threading.Interlocked.Increment(ref editedCount);
  }
  public void IncAddedCount()
  {
   System.Threading.Interlocked.Increment(ref addedCount);
  }
  public void IncUnchangedCount()
  {
   System.Threading.Interlocked.Increment(ref unchangedCount);
  }
  public void IncFailedEditCount()
  {
   System.Threading.Interlocked.Increment(ref failedEditCount);
  }
  public void IncIgnoredEditingCount()
  {
   System.Threading.Interlocked.Increment(ref ignoredEditingCount);
  }
  public void IncFailedDeleteCount()
  {
   System.Threading.Interlocked.Increment(ref failedDeleteCount);
  }
  public void IncFailedAddCount()
  {
   System.Threading.Interlocked.Increment(ref failedAddCount);
  }
  public void IncIgnoredNewCount()
  {
   System.Threading.Interlocked.Increment(ref ignoredNewCount);
  }
  public void IncIgnoredDeletingCount()
  {
   System.Threading.Interlocked.Increment(ref ignoredDeletingCount);
  }
  public void IncNewCount()
  { System.Threading.Interlocked.Increment(ref newCount); }

  private int addedCount = 0;
  private int newCount = 0;
  private int ignoredNewCount = 0;
  private int existingCount = 0;
  private int editedCount = 0;
  private int deletedCount = 0;
  private int unchangedCount = 0;
  private int failedEditCount = 0;
  private int ignoredEditingCount = 0;
  private int failedDeleteCount = 0;
  private int failedAddCount = 0;
  private int ignoredDeletingCount = 0;
  public int TotalCountInFile = 0;
  public int OriginalCountInDB = 0;
 }

 /// <summary>
 /// The indexer declared here only reads and adds a missing entry on first access, e.g. this[5] on
 /// an empty map adds and returns new counters for 5; through a Dictionary&lt;int, RecordCounts&gt;
 /// reference the base indexer is used instead, which throws for a missing key.
 /// </summary>
 public class RecordCountsByObjectType : Dictionary<int, RecordCounts>
 {
  private RecordCounts getByType(int type)
  {
   if (this.ContainsKey(type))
    return base[type];
   else
   {
    RecordCounts Result = new RecordCounts();
    this.Add(type, Result);
    return Result;
   }
  }

  /// <summary>
  /// Adds an all-zero entry without returning it, so the type appears when enumerating even if
  /// nothing was counted for it.
  /// </summary>
  public void EnsureObjectType(int IDISObjectType)
  {
   if (!ContainsKey(IDISObjectType))
   {
    RecordCounts Result = new RecordCounts();
    this.Add(IDISObjectType, Result);
   }
  }

  public RecordCounts this[int IDISObjectType] { get { return getByType(IDISObjectType); } }
 }
}
