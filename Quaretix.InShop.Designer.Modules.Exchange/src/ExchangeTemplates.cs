/*
 * Builds the list of data-exchange templates offered for one exchange type, and lets the user's
 * edited template set be stored and reloaded. A merged XmlDocument is assembled from three
 * sources: the built-in file at BuiltSchemaPath, a set stored in the SQL configuration under a
 * section and key chosen by import versus export and by file type, and an optional file in a
 * "user" subfolder. The root's children are then filtered by Data.ExchangeName into Entries and,
 * when set, into Combo. Data and BuiltSchemaPath must be set before OnlyForOneLang is assigned or
 * ReadXmlConfig is called, because both trigger the load.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
  public class ExchangeTemplates
  {

    const string SCHEMA_EXPORT_XML = "SCHEMA_EXPORT_XML";
    const string SCHEMA_EXPORT_CSV = "SCHEMA_EXPORT_CSV";
    /// <summary>
    /// Configuration section and key names. CSV and TXT map to the same CSV key in each section, so
    /// the two file types share one stored schema.
    /// </summary>
    const string SCHEMA_EXPORT = "SCHEMA_EXPORT";

    const string SCHEMA_IMPORT_XML = "SCHEMA_EXPORT_XML";
    const string SCHEMA_IMPORT_CSV = "SCHEMA_IMPORT_CSV";
    const string SCHEMA_IMPORT = "SCHEMA_IMPORT";

    private IExchangeData _Data = null;
    public IExchangeData Data
    {
      get { return _Data; }
      set { _Data = value; }
    }
 
    private List<MyDictEntry> _Entries = new List<MyDictEntry>();
    public List<MyDictEntry> Entries
    {
      get { return _Entries; }
    }

    /// <summary>
    /// Replaced by a new document on every ReadTemplates call, so a reference taken earlier keeps
    /// pointing at the old merged tree.
    /// </summary>
    private XmlDocument document = null;
    public XmlDocument Document
    {
      get { return document; }
      set { document = value; }
    }

    /// <summary>
    /// Must name an existing built-in template file, because ReadXmlConfig checks that it exists
    /// and ReadTemplates loads it.
    /// </summary>
    private string _BuildSchemaPath = null;
    public string BuiltSchemaPath
    {
      get { return _BuildSchemaPath; }
      set { _BuildSchemaPath = value; }
    }

    private bool? _OnlyForOneLang = null;
    public bool? OnlyForOneLang
    {
      get { return _OnlyForOneLang; }
      set 
      {
        // ReadXmlConfig runs before the field is assigned, so it compares the new value against
        // the old one and reloads only on a change. ReadXmlConfig also stores the value itself.
        this.ReadXmlConfig((bool)value);
        _OnlyForOneLang = value;
      }
    }

    private ComboBox _Combo = null;
    public ComboBox Combo
    {
      get { return _Combo; }
      set { this._Combo = value; }
    }

    /// <summary>
    /// Reloads only when the flag differs from the stored one or Force is true. While
    /// _OnlyForOneLang is still null, a comparison with true or false yields false, so the first
    /// call always reloads. Passing string.Empty leaves the selection to a DefTemp attribute or to
    /// the first entry.
    /// </summary>
    public void ReadXmlConfig(bool OnlyForOneLang, bool Force)
    {
      if (!(this._OnlyForOneLang == OnlyForOneLang) || Force)
      {
        this._OnlyForOneLang = OnlyForOneLang;
        if (File.Exists(this.BuiltSchemaPath))
          ReadTemplates(string.Empty);
        else
          throw new IOException(this.BuiltSchemaPath + " not found!");
      };
    }

    public void ReadXmlConfig(bool OnlyForOneLang)
    {
      ReadXmlConfig(OnlyForOneLang, false);
    }

    /// <summary>
    /// Picks the stored XML by the runtime type of Data and by ExchangeFileType. If nothing is
    /// stored, or Data is neither ExportData nor ImportData, sSchema stays empty. LoadXml then
    /// throws, the exception is swallowed, and an empty document with a null DocumentElement is
    /// returned, which ReadTemplates reads as having no stored templates.
    /// </summary>
    public XmlDocument ReadOwnSchemas()
    {
      XmlDocument document = new XmlDocument();
      string sSchema = string.Empty;
      if (Data is ExportData)
        switch (Data.ExchangeFileType)
        {
          case EnumExchangeFile.CSV:
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SCHEMA_EXPORT, SCHEMA_EXPORT_CSV))
              sSchema = InstanceInfo.Infrastructure.SQLConfig.ReadString(SCHEMA_EXPORT, SCHEMA_EXPORT_CSV);
            break;
          case EnumExchangeFile.TXT:
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SCHEMA_EXPORT, SCHEMA_EXPORT_CSV))
              sSchema = InstanceInfo.Infrastructure.SQLConfig.ReadString(SCHEMA_EXPORT, SCHEMA_EXPORT_CSV);
            break;
          case EnumExchangeFile.XML:
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SCHEMA_EXPORT, SCHEMA_EXPORT_XML))
              sSchema = InstanceInfo.Infrastructure.SQLConfig.ReadString(SCHEMA_EXPORT, SCHEMA_EXPORT_XML);
            break;
        }
      else
        if (Data is ImportData)
          switch (Data.ExchangeFileType)
          {
            case EnumExchangeFile.CSV:
              if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SCHEMA_IMPORT, SCHEMA_IMPORT_CSV))
                sSchema = InstanceInfo.Infrastructure.SQLConfig.ReadString(SCHEMA_IMPORT, SCHEMA_IMPORT_CSV);
              break;
            case EnumExchangeFile.TXT:
              if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SCHEMA_IMPORT, SCHEMA_IMPORT_CSV))
                sSchema = InstanceInfo.Infrastructure.SQLConfig.ReadString(SCHEMA_IMPORT, SCHEMA_IMPORT_CSV);
              break;
            case EnumExchangeFile.XML:
              if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SCHEMA_IMPORT, SCHEMA_EXPORT_XML))
                sSchema = InstanceInfo.Infrastructure.SQLConfig.ReadString(SCHEMA_IMPORT, SCHEMA_EXPORT_XML);
              break;
          }
      try
      {
        document.LoadXml(sSchema);
      }
      catch (Exception)
      {
      }

      return document;
    }

    /// <summary>
    /// Replaces the whole stored set for the current direction and file type with document's XML
    /// and commits it. It then rebuilds Entries and Combo with name preselected. The write must
    /// come first, because ReadTemplates reads the stored value back. If Data matches neither type,
    /// nothing is written, but the commit and the reload still run.
    /// </summary>
    public void WriteOwnSchemas(XmlDocument document, string name)
    {
      string sSchema = document.OuterXml;
      if (Data is ExportData)
        switch (Data.ExchangeFileType)
        {
          case EnumExchangeFile.CSV:
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SCHEMA_EXPORT, SCHEMA_EXPORT_CSV, sSchema);
            break;
          case EnumExchangeFile.TXT:
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SCHEMA_EXPORT, SCHEMA_EXPORT_CSV, sSchema);
            break;
          case EnumExchangeFile.XML:
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(SCHEMA_EXPORT, SCHEMA_EXPORT_XML, sSchema);
            break;
        }
      else
        if (Data is ImportData)
          switch (Data.ExchangeFileType)
          {
            case EnumExchangeFile.CSV:
              InstanceInfo.Infrastructure.SQLConfig.WriteValue(SCHEMA_IMPORT, SCHEMA_IMPORT_CSV, sSchema);
              break;
            case EnumExchangeFile.TXT:
              InstanceInfo.Infrastructure.SQLConfig.WriteValue(SCHEMA_IMPORT, SCHEMA_IMPORT_CSV, sSchema);
              break;
            case EnumExchangeFile.XML:
              InstanceInfo.Infrastructure.SQLConfig.WriteValue(SCHEMA_IMPORT, SCHEMA_EXPORT_XML, sSchema);
              break;
          }
      InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();

      ReadTemplates(name);
    }

    /// <summary>
    /// Key is the template element name and Value is its description. BuiltIn is false for
    /// templates taken from configuration or from the user file. Because this is a struct, Combo
    /// holds boxed copies, so editing an item in Entries does not change the combo item.
    /// </summary>
    public struct MyDictEntry
    {
      private string _Value;
      private string _Key;

      public bool BuiltIn;

      public string Value
      {
        get { return _Value; }
        set { _Value = value; }
      }

      public string Key
      {
        get { return _Key; }
        set { _Key = value; }
      }
    }

    /// <summary>
    /// Clears Entries and the combo, merges the three template sources into document, and lists the
    /// root children whose type matches Data.ExchangeName. It returns the selected template name,
    /// or string.Empty when nothing was chosen.
    /// </summary>
    private string ReadTemplates(string selected)
    {
      _Entries.Clear();
      if (Combo != null)
        Combo.Items.Clear();
      bool selected_used = false;
      XmlDocument builded = new XmlDocument();
      // A missing or malformed built-in file throws here. It is not caught, so the exception
      // reaches ReadXmlConfig's or WriteOwnSchemas' caller.
      builded.Load(this._BuildSchemaPath);
      document = new XmlDocument();
      // The root is deep-copied into a fresh document, so the templates appended later go into
      // that copy.
      XmlNode node = document.ImportNode(builded.DocumentElement, true);
      document.AppendChild(node);
      XmlDocument document_own = ReadOwnSchemas();
      if (document_own.DocumentElement != null)
      {
        XmlAttribute xmlbuiltIn;
        foreach (XmlNode n in document_own.DocumentElement.ChildNodes)
        {
          node = document.ImportNode(n, true);
          // Any BuiltIn attribute in the stored XML is replaced with "false", so stored templates
          // are never marked built-in.
          if (node.Attributes["BuiltIn"] != null)
            node.Attributes.RemoveNamedItem("BuiltIn");
          xmlbuiltIn = document.CreateAttribute("BuiltIn");
          xmlbuiltIn.Value = "false";
          node.Attributes.Append(xmlbuiltIn);
          document.DocumentElement.AppendChild(node);
        }
      };

      // The user file sits in a "user" folder beside the built-in file with the same file name;
      // for example, templates/exchange.xml becomes templates/user/exchange.xml.
      string fileOwn = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this._BuildSchemaPath), "user");
      fileOwn = System.IO.Path.Combine(fileOwn, System.IO.Path.GetFileName(this._BuildSchemaPath));
      if (File.Exists(fileOwn))
      {
        try
        {
          XmlDocument document_own_file = new XmlDocument();
          document_own_file.Load(fileOwn);
          if (document_own_file.DocumentElement != null)
          {
            XmlAttribute xmlbuiltIn;
            foreach (XmlNode n in document_own_file.DocumentElement.ChildNodes)
            {
              node = document.ImportNode(n, true);
              if (node.Attributes["BuiltIn"] != null)
                node.Attributes.RemoveNamedItem("BuiltIn");
              xmlbuiltIn = document.CreateAttribute("BuiltIn");
              xmlbuiltIn.Value = "false";
              node.Attributes.Append(xmlbuiltIn);
              document.DocumentElement.AppendChild(node);
            }
          }
        }
        catch { };
      };

      // Children come in the order built-in, then configuration, then user file, and Entries and
      // the combo follow that order.
      foreach (XmlNode n in document.DocumentElement.ChildNodes)
      {
        // ISObjectType defaults to the element name and is compared case-insensitively. For
        // example, an element "Product" without the attribute matches ExchangeName "product".
        string nodeType = (string)Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(n, "ISObjectType", typeof(string), n.Name);
        if (nodeType.ToLower() == Data.ExchangeName.ToLower())
        {
          string nodeName = (string)Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(n, "Description", typeof(string), n.Name);
          MyDictEntry item = new MyDictEntry();
          item.Key = n.Name;
          item.Value = nodeName;
          // Defaults to true, so built-in-file elements without the attribute count as built-in.
          item.BuiltIn = (bool)Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(n, "BuiltIn", typeof(bool), true);
          int index = -1;
          if (Combo != null)
            index = Combo.Items.Add(item);
          this._Entries.Add(item);
          bool defTemp = (bool)Quaretix.InShop.Misc.General.StaticFunctions.GetAttributeValue(n, "DefTemp", typeof(bool), false);
          // With no requested selection, the first DefTemp template becomes the selection. Later
          // DefTemp flags are ignored because selected is no longer empty.
          if ((selected == string.Empty) && defTemp)
            selected = n.Name.ToLower();
          if (Combo != null)
          {
            // SelectedIndex is set at every name match, so when two templates share a name, the
            // later one stays selected.
            if (selected.ToLower() == n.Name.ToLower())
              Combo.SelectedIndex = index;
          };
        }
      };
      if (Combo != null)
      {
        // Falls back to the first item. The key returned on this path keeps its original case,
        // while the DefTemp path returns it in lower case.
        if ((selected == string.Empty) && (Combo.Items.Count > 0))
        {          
          selected = ((ExchangeTemplates.MyDictEntry)Combo.Items[0]).Key.ToString();
          Combo.SelectedIndex = 0;
        };
        Combo.DisplayMember = "Value";
        Combo.ValueMember = "Key";
      };     
      return selected;
    }

  }
}
