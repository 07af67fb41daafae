/*
 * Runs a wizard page that maps the columns of an import file onto the fields of a business object
 * template. LoadConfig reads the file's column names into CSVFields, adds one grid row per column
 * and loads the stored import templates. Choosing a template in the combo builds RootNode, a tree
 * of CSVNode objects whose Bind entries point back to column indexes. RefreshBindsEx copies those
 * binds into each CSVField's Nodes, and the grid, in virtual mode, takes its cell values from
 * CSVFields through CellValueNeeded. ValidateForm checks the tree, and FillData writes it as the
 * XML schema stored in ImportData, adding or removing an extra wizard page when the template asks
 * for one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using LumenWorks.Framework.IO.Csv;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.BusinessLayer;
using System.Collections;
using System.Reflection;
using Quaretix.InShop.Misc.General;
using System.Xml;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
  public partial class csvmapping :UserControl , IWizzardItem
  {
    /// <summary>
    /// ke konfiguraci
    /// </summary>
    private const string CONFIG_IMPORT_SECTION_NAME = "Modules.GUI.Codebooks.{0}";
    /// <summary>
    /// Key formats for the persisted size of the column edit dialog. The two placeholders are
    /// filled with the machine name and the user name, so each user on each computer keeps a
    /// separate value.
    /// </summary>
    private const string CONFIG_IMPORT_SIZE_COMPUTER_USER = "ImportSizeKey.{0}.{1}";
    /// <summary>
    /// Same key scheme as the size key above, but this one holds the dialog's screen position as
    /// "X;Y".
    /// </summary>
    private const string CONFIG_IMPORT_LOCATION_COMPUTER_USER = "ImportLocationKey.{0}.{1}";
    /// <summary>
    /// File name of the built-in template set for XML exchange files. LoadConfig combines it with
    /// the installer root and the ExchangeClient folder.
    /// </summary>
    public const string XML_IMPORT_XML = "exchange_templates_xml.xml";
    /// <summary>
    /// File name of the built-in template set used for CSV files and for any other exchange file
    /// type.
    /// </summary>
    public const string XML_IMPORT_CSV = "exchange_templates.xml";
    /// <summary>
    /// Format strings for the grid's context menu. Each takes one argument: a source column's
    /// display name or the display name of a parent node.
    /// </summary>
    string importToParameterText = "Importovat do parametru...";
    string sourceFieldFormat = "Zdrojové pole {0}";
    string useAsReferenceFieldFormat = "Použít jako referenční pole pro objekt {0}...";
    string compareByParameterFormat = "Porovnávat podle parametru {0}";
    /// <summary>
    /// Keeps the built-in and user template sets. It fills cbTemplates and reads and writes the
    /// user's own schemas.
    /// </summary>
    ExchangeTemplates exchangeTemplates = new ExchangeTemplates();

    /// <summary>
    /// Flat list of column binds. The grid-row RefreshBinds, ShowTreeForm and FindDefaultReferBind
    /// use it, separately from the binds held on RootNode's CSVNode tree.
    /// </summary>
    List<Bind> Binds = new List<Bind>();
    

    public Type ImportType
    {
      get { return _ImportType; }
      set { _ImportType = value; }
    }

    bool CloseDisabled = false;
    /// <summary>
    /// Always returns true, so this page never blocks the wizard's cancel action.
    /// </summary>
    public bool CancelAction()
    {
      return true;
    }

    /// <summary>
    /// Import settings handed in by LoadConfig: file path, separators, header flag, exchange name
    /// and the schema output.
    /// </summary>
    private ImportData _Data;
    /// <summary>
    /// Business object type the template properties are resolved against. LoadConfig loads it from
    /// the business object configuration.
    /// </summary>
    Type _ImportType = null;
    /// <summary>
    /// One entry per source column, in file order. The array index is also the grid row index and
    /// the ListIndex used by binds.
    /// </summary>
    public CSVField[] CSVFields = null;
    /// <summary>
    /// Starts true so the first template selection reads the template configuration. A save sets it
    /// again, forcing the next selection to read it again.
    /// </summary>
    private bool DataChanged = true;
    /// <summary>
    /// Column names from the file's header row, or "Column0", "Column1", … when the file has no
    /// header labels.
    /// </summary>
    private string[] _Source = null;
    /// <summary>
    /// Set by CellContentClick on the checkbox column and consumed by the next CellValueChanged, so
    /// only changes made by a click open the tree form.
    /// </summary>
    private bool isClick = false;
    /// <summary>
    /// Set to true while the grid-row RefreshBinds rewrites cell values, and reset in its finally
    /// block.
    /// </summary>
    private bool eventsdisabled = false;

    /// <summary>
    /// Root of the template tree for the selected template. It is replaced on template selection
    /// and when the edit dialog is confirmed.
    /// </summary>
    public CSVRootNode RootNode
    {
      get { return _RootNode; }
      set { _RootNode = value; }
    }
    CSVRootNode _RootNode = null;

    /// <summary>
    /// Konstruktor control
    /// </summary>
    public csvmapping()
    {
      // InitializeComponent must run first, because the template store is handed the combo box
      // that it creates.
      InitializeComponent();
      exchangeTemplates.Combo = cbTemplates;
    }

    /// <summary>
    /// načtení názvů sloupců
    /// </summary>
    /// <returns></returns>
    private String[] ReadColumnNames()
    {
      // Returns the header row of the import file. Only the first character of each separator
      // setting is used. Without a column separator ';' is used, and without a quote setting the
      // double quote is used.
      char seperator;
      char idiomseperator = '\"';
      // Character code 34 is the double quote, the same value as the literal assigned just above.
      int i = 34;
      idiomseperator = (char)i;
      idiomseperator = (char)i;
      if (_Data.ColumnSeparator.Length > 0)
        seperator = _Data.ColumnSeparator.ToCharArray(0, 1)[0];
      else seperator = ';';
      if (_Data.IdiomSeparator.Length > 0)
        idiomseperator = _Data.IdiomSeparator.ToCharArray(0, 1)[0];

      // The encoding is detected from the file itself before the reader is opened.
      Encoding encoding = StaticFunctions.GetFileEncoding(_Data.ImportFile);
      StreamReader reader = GetStreamReader(_Data.ImportFile, encoding);

      if (reader == null)
        ((WizzForm)this.ParentForm).ShowPage(0);

      // The reader is opened with headers on, so GetFieldHeaders returns the file's first row.
      CsvReader csv = new CsvReader(
          reader,
          true, seperator, idiomseperator, QuoteHandlingMethod.FieldsWithoutQuotes);
      return csv.GetFieldHeaders();
    }

    private void csvmapping_Load(object sender, EventArgs e)
    {
      ((WizzForm)this.ParentForm).PictureVisible = false;
    }

    /// <summary>
    /// Opens the file for reading and turns a failure into a message box instead of an exception. A
    /// missing directory, a missing file or a path that is too long shows an error and returns
    /// null. Any other IOException, such as a file held by another program, offers Retry, which
    /// calls this method again until it succeeds or the user cancels.
    /// </summary>
    private StreamReader GetStreamReader(string FileName, Encoding encoding)
    {
      StreamReader result;
      try
      {
        result = new StreamReader(FileName, encoding);
      }
      catch (DirectoryNotFoundException)
      {
        StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2992), FileName),
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        result = null;
      }
      catch (FileNotFoundException)
      {
        StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2992), FileName),
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        result = null;
      }
      catch (PathTooLongException)
      {
        StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2992), FileName),
          MessageBoxButtons.OK, MessageBoxIcon.Error);
        result = null;
      }
      catch (IOException)
      {
        DialogResult r = StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2993), FileName),
          MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
        if (r == DialogResult.Retry)
          result = GetStreamReader(FileName, encoding);
        else result = null;
      }
      return result;
    }

    /// <summary>
    /// načtení názvů sloupců opět pomocí csvrozhraní a vytvoření CSVsField poli
    /// </summary>
    /// <returns></returns>
    private bool ReadColumnNamesEx()
    {
      char seperator;
      char idiomseperator = '\0';
      if (_Data.ColumnSeparator.Length > 0)
        seperator = _Data.ColumnSeparator.ToCharArray(0, 1)[0];
      else seperator = ';';
      if (_Data.IdiomSeparator.Length > 0)
        idiomseperator = _Data.IdiomSeparator.ToCharArray(0, 1)[0];

      Encoding encoding = StaticFunctions.GetFileEncoding(_Data.ImportFile);
      bool t = false;
      StreamReader reader = GetStreamReader(_Data.ImportFile, encoding);
      if (reader == null)
      {
        return false;
      }

      CsvReader csv = new CsvReader(
          reader,
          true, seperator, idiomseperator, QuoteHandlingMethod.FieldsWithoutQuotes);
      // With header labels the first row gives the names. Without them, three columns give the
      // names Column0, Column1 and Column2, and the display names use the localized format with
      // the numbers 1, 2 and 3. The column count comes from the reader, which was still opened
      // with headers on.
      if (_Data.ColumnLabelsEnabled)
        _Source = csv.GetFieldHeaders();
      else
      {
        _Source = new string[csv.FieldCount];
        t = true;
        for (int i = 0; i < _Source.Length; i++)
        {
          _Source[i] = "Column" + i.ToString();
        }
      }

      // Each field gets its position as FieldIndex. That position is the row index the grid and
      // the binds use for it.
      CSVFields = new CSVField[_Source.Length];
      for (int i = 0; i < CSVFields.Length; i++)
      {
        CSVFields[i] = new CSVField();
        CSVFields[i].FieldIndex = i;
        CSVFields[i].ColumnName = _Source[i];
        if (t)
          CSVFields[i].DisplayName = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2822), i + 1);
        else
          CSVFields[i].DisplayName = _Source[i];
      }
      return true;
    }


    /// <summary>
    /// čte jak jméno s kombinací nadřízených jmen, ale z nich už nedělá ID_sloupců
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="node"></param>
    /// <returns></returns>
    public static String GetCSVName(String Name, XmlNode node)
    {
      if ((node.ParentNode != null) && (node.ParentNode != node.OwnerDocument) &&
        (node.ParentNode.ParentNode != node.OwnerDocument))
      {
        Name = Name == String.Empty ? node.Name : node.Name + "_" + Name;
        Name = GetCSVName(Name, node.ParentNode);
      }
      return Name;
    }
    /// <summary>
    /// Same walk as GetCSVName but joins the names with dots. For EXPORT/T/ADDRESS/CITY it returns
    /// "ADDRESS.CITY", which GetPropertyType resolves against the import type.
    /// </summary>
    public static String GetPropertyName(String Name, XmlNode node)
    {
      if ((node.ParentNode != null) && (node.ParentNode != node.OwnerDocument) &&
        (node.ParentNode.ParentNode != node.OwnerDocument))
      {
        Name = Name == String.Empty ? node.Name : node.Name + "." + Name;
        Name = GetPropertyName(Name, node.ParentNode);
      }
      return Name;
    }

    /// <summary>
    /// Returns true when the property at this dotted path is derived from ISObjectBase. An empty
    /// path tests the import type itself.
    /// </summary>
    private Boolean IsISObjectType(String Property)
    {
      Type type = null;
      if (Property == String.Empty)
        type = _ImportType;
      else
        type = GetPropertyType(_ImportType, Property);
      return StaticFunctions.IsAncestorType(type, typeof(ISObjectBase));
    }

    /// <summary>
    /// Follows a dotted property path one segment at a time, matching property names without regard
    /// to case. When a segment's type is a BasicCollection, its item type is loaded from the
    /// collection configuration and becomes the parent type for the next segment. For
    /// "Addresses.City", City is looked up on the collection's item type, not on the collection. An
    /// empty path returns parentType.
    /// </summary>
    public static Type GetPropertyType(Type parentType, String Name)
    {
      Type type = null;
      if (Name == String.Empty)
        type = parentType;
      else
      {
        Char[] separator = new char[] { '.' };
        String[] items = Name.Split(separator, StringSplitOptions.RemoveEmptyEntries);
        String item = String.Empty;
        for (int i = 0; i < items.Length; i++)
        {
          item = items[i].Trim();
          type = GetPropertyTypeIn(parentType, item);
          if (type == null)
            break;
          if (StaticFunctions.IsAncestorType(type, typeof(BasicCollection)))
          {
            // The collection is looked up by its type name in upper case. The configuration names
            // the assembly and the item type to load.
            BusinessCollectionConfig config = (BusinessCollectionConfig)InstanceInfo.Infrastructure.BusinessCore.Config.Collections[type.Name.ToUpper()];
            Assembly ass = Assembly.Load(config.Assembly);
            parentType = ass.GetType(config.SubItem);
          }
          else
            parentType = type;
        }
      }
      return type;
    }

    /// <summary>
    /// Returns the type of a public instance property found without regard to case. It throws
    /// EPropertyNotFound when no property matches, so callers get an exception rather than null for
    /// a bad path segment.
    /// </summary>
    private static Type GetPropertyTypeIn(Type ParentType, String Name)
    {
      Type result = null;
      PropertyInfo pi = ParentType.GetProperty(Name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
      if (pi != null)
        result = pi.PropertyType;
      else
        throw new EPropertyNotFound();
      return result;
    }

    /// <summary>
    /// Gives the CSV column name(s) a template node maps to. The ImportField attribute wins when it
    /// is set. Otherwise the name comes from the node's path, with "_ID" appended for business
    /// object properties. At the template root the path is empty, so with the exchange name PRODUCT
    /// the result is "PRODUCT_ID".
    /// </summary>
    private String GetCSVFields(XmlNode node)
    {
      String CSVFields = (String)StaticFunctions.GetAttributeValue(node, IMPORTFIELD, typeof(String), String.Empty);
      if (CSVFields == String.Empty)
      {
        if (IsISObjectType(GetPropertyName(String.Empty, node)))
        {
          CSVFields = GetCSVName(String.Empty, node);
          CSVFields = CSVFields == String.Empty ? _Data.ExchangeName + "_ID" : CSVFields + "_ID";
        }
        else
        {
          CSVFields = GetCSVName(String.Empty, node);
        }
      }
      return CSVFields;
    }

    /// <summary>
    /// Grid column positions. They must match the order the designer adds the columns: checkbox,
    /// refer image, source, destination, button.
    /// </summary>
    public const int IMPORTENABLED_COLUMN = 0;
    public const int SOURCE_COLUMN = 2;
    public const int DEST_COLUMN = 3;
    public const int BUTTON_COLUMN = 4;
    public const int REFER_COLUMN = 1; 
    /// <summary>
    /// Attribute names read from template XML nodes. SelectedReferField holds a dotted path
    /// relative to a parent node, and ImportField holds ';'-separated column names.
    /// </summary>
    public const string IMPORTREFERENABLED = "ImportReferEnabled";
    public const string SELECTEDREFERFIELD = "SelectedReferField";
    public const string IMPORTFIELD = "ImportField";
    public const String IMPORTENABLED = "ImportEnabled";
    public const String ALREADYIMPORTED = "AlreeadyImported";
    public const string ACTIVEIMPORT_CSV = "activeimport_csv.xml";

    /// <summary>
    /// Case-insensitive linear search of the source column names. Returns the column index, or -1
    /// when no column matches.
    /// </summary>
    private int FindColumn(String Name)
    {
      for (int i = 0; i < _Source.Length; i++)
        if (_Source[i].ToUpper() == Name.ToUpper())
          return i;
      return -1;
    }

    /// <summary>
    /// Adds a Bind for each column listed for this node that exists in the file, unless
    /// ImportEnabled is false on the node. It then walks the children through AssignTreeToCSVList,
    /// which applies the TreeDisabled and language filters before calling back here.
    /// </summary>
    private void CheckMappedColumns(XmlNode node)
    {
      String csvFields = GetCSVFields(node);
      // An ImportField value of "EAN;CODE" tries both names, so one node can get a bind for each
      // matching column.
      String[] asCSVFields = csvFields.Split(';');
      String TreeName = (String)StaticFunctions.GetAttributeValue(node, "TreeName", typeof(String), node.Name);
      Boolean ImportEnabled = (Boolean)StaticFunctions.GetAttributeValue(node, IMPORTENABLED, typeof(Boolean), true);
      int index;
      for (Int32 i = 0; i < asCSVFields.Length; i++)
      {
        //kontrola, jestli node se má importovat a jestli je nalezeno odpovídající pole v CSVfile
        if ((ImportEnabled) && ((index = FindColumn(asCSVFields[i])) > -1))
        {
          Bind bind = new Bind(node, index);
          bind.XmlName = TreeName;
          AssignParentToBind(bind);
          Binds.Add(bind);
        }
      }
      foreach (XmlNode child in node)
      {
        AssignTreeToCSVList(child);
      }
    }

    /// <summary>
    /// Reads the TreeLangSelect attribute. "all" keeps the node only when OnlyForOneLang is false,
    /// and "one" only when it is true. A missing or other value always keeps it. Both named cases
    /// read .Value, which throws if OnlyForOneLang holds no value.
    /// </summary>
    private Boolean NodeIsEnabledForLang(XmlNode node)
    {
      String val = (String)StaticFunctions.GetAttributeValue(node, "TreeLangSelect", typeof(String), String.Empty);
      switch (val.ToLower())
      {
        case "all":
          return !exchangeTemplates.OnlyForOneLang.Value;
        case "one":
          return exchangeTemplates.OnlyForOneLang.Value;
        default:
          return true;
      }
    }

    /// <summary>
    /// Replaces RootNode with a tree built from the template node, with the source column names
    /// handed over for matching.
    /// </summary>
    private void AssignTreeToCSVListEx(XmlNode node)
    {
      RootNode = new CSVRootNode(node, InstanceInfo.Infrastructure.BusinessCore, _Source, true);
    }

    /// <summary>
    /// Empties the Nodes list of every field so the next RefreshBinds(CSVNode) can rebuild them
    /// without duplicates.
    /// </summary>
    private void ClearBinds(CSVNode node)
    {
      for (int i = 0; i < CSVFields.Length; i++)
      {
        CSVFields[i].Nodes.Clear();
      }
    }

    /// <summary>
    /// Walks the tree depth-first and adds each bound node to the CSVField at its bind's ListIndex.
    /// A node bound to column 2 ends up in CSVFields[2].Nodes.
    /// </summary>
    private void RefreshBinds(CSVNode node)
    {
      if (node.Bind != null)
      {
        CSVFields[node.Bind.ListIndex].Nodes.Add(node);
      }
      foreach (CSVNode child in node.ChildNodes)
        RefreshBinds(child);
    }

    /// <summary>
    /// A TreeDisabled node is skipped together with its whole subtree, because CheckMappedColumns,
    /// which visits the children, is never reached.
    /// </summary>
    private void AssignTreeToCSVList(XmlNode node)
    {
      //pokud je tento atribut nastaven tak prvek nic nepredstavuje a muze se proste ignorovat
      Boolean isTreeDisabled = (Boolean)StaticFunctions.GetAttributeValue(node, "TreeDisabled", typeof(Boolean), false);
      if (!isTreeDisabled)
      {
        if (this.NodeIsEnabledForLang(node))
        {
          CheckMappedColumns(node);
        }
      }
    }

    /// <summary>
    /// Adds the node and all of its descendants, depth-first, as items of the combo box column.
    /// </summary>
    private void AssignNode(CSVNode node, DataGridViewComboBoxColumn column)
    {
      column.Items.Add(node);
      for (int i = 0; i < node.ChildNodes.Count; i++)
      {
        AssignNode(node.ChildNodes[i], column);
      }
    }

    /// <summary>
    /// Clearing must come before rebuilding. Otherwise each call would add every bound node to its
    /// field again. The repaint then makes the virtual grid ask for fresh cell values.
    /// </summary>
    private void RefreshBindsEx()
    {
      ClearBinds(RootNode);
      RefreshBinds((CSVNode)RootNode);
      dgwCSVImport.Refresh();
    }

    /// <summary>
    /// Rebuilds the grid's checkbox, destination and refer cells from the flat Binds list. All rows
    /// are reset first, then each bind whose parent is not already imported is written to its row.
    /// </summary>
    private void RefreshBinds()
    {
      //VP: tady se nasetuji vsechny vazby
      eventsdisabled = true;
      try
      {
        for (int i = 0; i < dgwCSVImport.Rows.Count; i++)
        {
          dgwCSVImport.Rows[i].Cells[DEST_COLUMN].Value = string.Empty;
          dgwCSVImport.Rows[i].Cells[0].Value = false;
          ((DataGridViewImageCell)dgwCSVImport.Rows[i].Cells[REFER_COLUMN]).Value = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.trensparent;
        }
        for (int i = 0; i < Binds.Count; i++)
        {
          if (!Binds[i].ParentNode.AlreadyImport)
          {
            // Several binds on one row are joined. Binds named Name and Title on row 2 give the
            // text "Name, Title".
            string Destination = dgwCSVImport.Rows[Binds[i].ListIndex].Cells[DEST_COLUMN].Value.ToString();
            if (Destination != null && Destination != String.Empty)
              Destination = Destination + ", " + Binds[i].XmlName;
            else Destination = Binds[i].XmlName;
            dgwCSVImport.Rows[Binds[i].ListIndex].Cells[DEST_COLUMN].Value = Destination;
            dgwCSVImport.Rows[Binds[i].ListIndex].Cells[0].Value = true;
            if (Binds[i].IsRefer)
            {
              ((DataGridViewImageCell)dgwCSVImport.Rows[Binds[i].ListIndex].Cells[REFER_COLUMN]).Value = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.link;
            }
          }
        }
      }
      finally
      {
        eventsdisabled = false;
      }
    }


    /// <summary>
    /// Removes every bind on the given row. Matches are collected first and then removed, so
    /// removing items does not shift the list while it is being scanned.
    /// </summary>
    private void DeleteBinds(int RowIndex)
    {
      List<Bind> orig = new List<Bind>();
      for (int i = 0; i < Binds.Count; i++)
      {
        if (Binds[i].ListIndex == RowIndex)
          orig.Add(Binds[i]);
      }
      for (int i = 0; i < orig.Count; i++)
        Binds.Remove(orig[i]);
    }


    /// <summary>
    /// Opens the schema dialog for one source row with the current binds, templates and import
    /// type. Only OK replaces Binds with the dialog's saved list and redraws the rows.
    /// </summary>
    private void ShowTreeForm(int RowID)
    {
      ImportSchemaForm form = new ImportSchemaForm();
      form.ExchangeTemplates = exchangeTemplates;
      form.SelectedEntry = (ExchangeTemplates.MyDictEntry)cbTemplates.SelectedItem;
      form.SelSourceIndx = RowID;
      form.SelSourceLabel = dgwCSVImport.Rows[RowID].Cells[SOURCE_COLUMN].Value.ToString();
      form.Binds = Binds;
      form.SourceCSV = _Source;
      form.ImportType = _ImportType;
      if (form.ShowDialog(this.ParentForm) == DialogResult.OK)
      {
        Binds = form.SavedBinds;
        RefreshBinds();
      }
    }

    bool CheckBinds(out XmlNode ParentNode)
    {
      ParentNode = null;
      return true;
    }

    List<XmlNode> _ParentNodes = new List<XmlNode>();

    public List<XmlNode> ParentNodes
    {
      get { return _ParentNodes; }
    }

    /// <summary>
    /// Recursively collects every descendant whose property type derives from ISObjectBase, adding
    /// to any nodes already in ParentNodes. The list is not cleared here.
    /// </summary>
    void ReadParentNodes(XmlNode ParentElement)
    {
      foreach (XmlNode child in ParentElement.ChildNodes)
      {
        Type type = GetPropertyType(ImportType, GetPropertyName(String.Empty, child));
        if (StaticFunctions.IsAncestorType(type, typeof(ISObjectBase)))
        {
          _ParentNodes.Add(child);
        }
        ReadParentNodes(child);
      }
    }

    void AssignParentToBind(Bind bind)
    {
    }

    void AssignParentToBind(Bind bind, XmlNode ParentNode)
    {
    }


    /// <summary>
    /// For each parent node, finds the node named by its SelectedReferField attribute, or the
    /// parent itself when the attribute is empty. The first bind on that node is then marked as the
    /// reference field.
    /// </summary>
    void FindDefaultReferBind()
    {
      string ReferName = string.Empty;
      XmlNode ReferNode;
      for (int i = 0; i < _ParentNodes.Count; i++)
      {
        ReferName = (string)StaticFunctions.GetAttributeValue(_ParentNodes[i], SELECTEDREFERFIELD, typeof(String), String.Empty);
        if (ReferName == String.Empty)
          ReferNode = _ParentNodes[i];
        else
        {
          // The stored path is dotted. Replacing the dots turns "ADDRESS.CITY" into the relative
          // XPath "ADDRESS/CITY".
          ReferName = ReferName.Replace(".", "/");
          ReferNode = _ParentNodes[i].SelectSingleNode(ReferName);
        }
        if (ReferNode != null)
        {
          for (int j = 0; j < Binds.Count; j++)
          {
            if (Binds[j].Node == ReferNode)
            {
              Binds[j].IsRefer = true;
              break;
            }
          }
        }
      }
    }

    string UpdateTemplete(XmlDocument doc, string name)
    {
      return name;
    }

    string CreateNewTemplete(XmlDocument doc, string name)
    {
      XmlNode node = null;
      return CreateNewTemplete(doc, name, out node);
    }

    /// <summary>
    /// Creates an element named "A" plus the 32 hex digits of a new GUID and returns that name. The
    /// letter prefix matters because a GUID can start with a digit, which XML element names may not
    /// do. The element is not added to the document, and OutNode is returned as null.
    /// </summary>
    string CreateNewTemplete(XmlDocument doc, string name, out XmlNode OutNode)
    {
      XmlNode element = doc.CreateElement("A" + Guid.NewGuid().ToString("N"));
      string result = element.Name;
      OutNode = null;
      return result;
    }

    /// <summary>
    /// Returns the first bind whose Node is this same XmlNode instance, or null when there is none.
    /// </summary>
    Bind FindBind(XmlNode node)
    {
      for (int i = 0; i < Binds.Count; i++)
      {
        if (Binds[i].Node == node)
          return Binds[i];
      }
      return null;
    }

    Bind FindParentBind(XmlNode ParentNode)
    {
      return null;
    }

    /// <summary>
    /// Builds a dotted name from the child node upward, ending with ParentNode itself. The result
    /// is child-first: CITY under ADDRESS under T, with T as ParentNode, gives "CITY.ADDRESS.T".
    /// </summary>
    void GetPropertyNameFromXml(XmlNode childNode, XmlNode ParentNode, ref string Result)
    {
      Result = Result == String.Empty ? childNode.Name : Result + "." + childNode.Name;
      if ((childNode != ParentNode) && (childNode.ParentNode != null))
        GetPropertyNameFromXml(childNode.ParentNode, ParentNode, ref Result);
    }

    void AddChildNodes(XmlNode ParentNode, XmlNode ParentOriginalNode)
    {
    }

    /// <summary>
    /// A null value removes the attribute. A missing attribute is created, and an existing one gets
    /// the new value.
    /// </summary>
    void SetAttributeValue(XmlNode node, String Name, String Value)
    {
      XmlAttribute attr = (XmlAttribute)node.Attributes.GetNamedItem(Name);
      if ((attr != null) && (Value == null))
      {
        node.Attributes.Remove(attr);
      }

      if ((attr == null) && (Value != null))
      {
        attr = node.OwnerDocument.CreateAttribute(Name);
        attr.Value = Value;
        node.Attributes.Append(attr);
      }

      if ((attr != null) && (Value != null))
        attr.Value = Value;
    }

    void EditdNodes(XmlNode ParentNode)
    {
    }

    /// <summary>
    /// Writes the current tree as the schema document stored in _Data.ImportCSVSchema. It needs a
    /// selected template and does nothing without one. It also keeps an extra wizard page after the
    /// current one in step with the template's SpecialConditions and SpecialForm attributes.
    /// </summary>
    public void FillData()
    {
      //VP: tady se naformatuji data do souborku se kterym potom pracuje DataExchanger
      if (cbTemplates.SelectedItem != null)
      {
        ExchangeTemplates.MyDictEntry entry = (ExchangeTemplates.MyDictEntry)cbTemplates.SelectedItem;
        XmlDocument doc = new XmlDocument();
        // The schema is a document with a windows-1250 declaration and an EXPORT root, with the
        // tree written under it using the template key as its element name.
        XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "windows-1250", null);
        doc.AppendChild(doc.CreateElement("EXPORT"));
        doc.InsertBefore(declaration, doc.DocumentElement);
        XmlNode node = RootNode.WriteXml(doc.DocumentElement, _Source, entry.Key);
        doc.DocumentElement.AppendChild(node);
        StaticFunctions.SetAttributeValue(node, "ImportFile", _Data.ImportFile);
        _Data.ImportCSVSchema = doc;

        bool specialConditions = (bool)StaticFunctions.GetAttributeValue(node, "SpecialConditions", typeof(bool), false);
        string tmp_specialForm = (string)StaticFunctions.GetAttributeValue(node, "SpecialForm", typeof(string), String.Empty);

        if (specialConditions)
        {
          // Only the PRODUCT exchange gets the extra page. SpecialForm < 0 means none has been
          // inserted yet.
          if (_Data.ExchangeName == "PRODUCT")
          {
            if (SpecialForm < 0)
            {
              // With no SpecialForm name, a ProductImport page is inserted just after the current
              // wizard position. A name is looked up as a type in this assembly's Exchange
              // namespace without regard to case, and it is inserted only if it implements
              // IWizzardItem.
              if (tmp_specialForm == String.Empty)
              {
                ((WizzForm)this.ParentForm).wizList.Insert(((WizzForm)this.ParentForm).Cursor + 1, new ProductImport());
                SpecialForm = ((WizzForm)this.ParentForm).Cursor + 1;
              }
              else
              {
                Type spTp = this.GetType().Assembly.GetType("Quaretix.InShop.Designer.Modules.Exchange." + tmp_specialForm, false, true);
                if (spTp != null)
                {
                  object oo = Activator.CreateInstance(spTp);
                  if (oo is IWizzardItem)
                  {
                    ((WizzForm)this.ParentForm).wizList.Insert(((WizzForm)this.ParentForm).Cursor + 1, oo as IWizzardItem);
                    SpecialForm = ((WizzForm)this.ParentForm).Cursor + 1;
                  }
                }
              }
              // Keeps the name that was applied so a later call can tell when the template asks
              // for a different page.
              _specialFormName = tmp_specialForm;
            }
            else
            {
              // A different page name removes the page inserted earlier at the stored index before
              // a new one is inserted.
              if (_specialFormName != tmp_specialForm)
              {
                ((WizzForm)this.ParentForm).wizList.RemoveAt(SpecialForm);
                SpecialForm = -1;

                if (tmp_specialForm == String.Empty)
                {
                  ((WizzForm)this.ParentForm).wizList.Insert(((WizzForm)this.ParentForm).Cursor + 1, new ProductImport());
                  SpecialForm = ((WizzForm)this.ParentForm).Cursor + 1;
                }
                else
                {
                  Type spTp = this.GetType().Assembly.GetType("Quaretix.InShop.Designer.Modules.Exchange." + tmp_specialForm, false, true);
                  if (spTp != null)
                  {
                    object oo = Activator.CreateInstance(spTp);
                    if (oo is IWizzardItem)
                    {
                      ((WizzForm)this.ParentForm).wizList.Insert(((WizzForm)this.ParentForm).Cursor + 1, oo as IWizzardItem);
                      SpecialForm = ((WizzForm)this.ParentForm).Cursor + 1;
                    }
                  }
                }

                _specialFormName = tmp_specialForm;
              }
            }           

          }
        }
        else
        {
          // Without SpecialConditions, any page inserted earlier is removed and the index reset to
          // -1.
          if (SpecialForm > -1)
          {
            ((WizzForm)this.ParentForm).wizList.RemoveAt(SpecialForm);
            SpecialForm = -1;
          }
        }
      }
    }

    /// <summary>
    /// Returns true when stringID is non-empty and matches no existing template name, compared
    /// without regard to case. On a clash or an empty name it asks for another name and checks
    /// again recursively, writing the accepted name back through ref. Cancel returns false.
    /// </summary>
    bool CheckDuplicityName(ref string stringID)
    {
#pragma warning disable 162, 219

      bool result = true;
      for (int i = 0; i < cbTemplates.Items.Count; i++)
      {
        if (((ExchangeTemplates.MyDictEntry)cbTemplates.Items[i]).Value.ToLower() == stringID.ToLower()
          || (stringID == String.Empty))
        {
          InputQueryForm form = new InputQueryForm();
          form.ThinPanel.Text = form.Text = "Uložení nové šablony importu";
          form.TopMost = true;
          form.LabeledEdit.Text = stringID;
          form.LabeledEdit.Tag = "nova šablona";
          form.LabeledEdit.LabelText = "Šablona s vybraným názvem existuje!\nNázev šablony";
          form.ButtonOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
          form.ButtonCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
          if (form.ShowDialog() == DialogResult.OK)
          {
            stringID = form.LabeledEdit.Text;
            result = CheckDuplicityName(ref stringID);
          }
          else
            result = false;
          return result;
        }
      }
      return result;

#pragma warning restore
    }

    /// <summary>
    /// Gives the edit dialog its own copy of the tree, so cancelling leaves _RootNode untouched.
    /// The tree is written to a scratch document under a random name and rebuilt from it.
    /// </summary>
    private CSVRootNode CloneCSVNode()
    {
      XmlDocument Doc = new XmlDocument();
      XmlDeclaration declaration = Doc.CreateXmlDeclaration("1.0", "windows-1250", null);
      Doc.AppendChild(Doc.CreateElement("EXPORT"));
      Doc.InsertBefore(declaration, Doc.DocumentElement);

      XmlNode Node = _RootNode.WriteXml(Doc.DocumentElement, _Source, "A" + Guid.NewGuid().ToString("N"));
      Doc.DocumentElement.AppendChild(Node);

      CSVRootNode result = new CSVRootNode(Node, InstanceInfo.Infrastructure.BusinessCore, _Source, false);

      //doplnění bindu u nodů
      foreach (CSVNode itm in result.ChildNodes)
      {
        foreach (CSVNode srcItm in _RootNode.ChildNodes)
        {
          if (itm.CSVName == srcItm.CSVName)
          {
            if ((itm.Bind == null) && (srcItm.Bind != null))
            {
              itm.Bind = srcItm.Bind;
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Opens the column definition dialog for one source column on a copy of the tree. It restores
    /// the dialog's saved size and position first. Only OK replaces _RootNode and returns true, but
    /// the binds are refreshed either way.
    /// </summary>
    private bool ShowEditForm(int index)
    {
      bool result = false;
      ImportColumnDef form = new ImportColumnDef();
      form.Owner = ParentForm;
      form.SelCSVField = CSVFields[index];
      form.RootNode = CloneCSVNode();
      form.CSVFields = CSVFields;

      form.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3518);
      
      //nastaveni pozice a velikosti okna z konfigurace
      try
      {
        object o = InstanceInfo.Infrastructure.SQLConfig.ReadValue(string.Format(CONFIG_IMPORT_SECTION_NAME, this.GetType().Name), string.Format(CONFIG_IMPORT_SIZE_COMPUTER_USER, System.Environment.MachineName, System.Environment.UserName));
        if (o != null)
        {
          // The stored value is "width;height", such as "800;600". A part that does not parse
          // leaves 0. A value with no ';' throws on parts[1], and the catch below logs it.
          string[] parts = o.ToString().Split(';');
          int x = 0, y = 0;
          int.TryParse(parts[0], out x);
          int.TryParse(parts[1], out y);
          form.Width = x;
          form.Height = y;
        }
        o = InstanceInfo.Infrastructure.SQLConfig.ReadValue(string.Format(CONFIG_IMPORT_SECTION_NAME, this.GetType().Name), string.Format(CONFIG_IMPORT_LOCATION_COMPUTER_USER, System.Environment.MachineName, System.Environment.UserName));
        if (o != null)
        {
          form.StartPosition = FormStartPosition.Manual;
          string[] parts = o.ToString().Split(';');
          int x = 0, y = 0;
          int.TryParse(parts[0], out x);
          int.TryParse(parts[1], out y);
          form.Left = x;
          form.Top = y;
        }
        // The handlers are attached only when reading the settings did not throw, so only then are
        // later moves and resizes saved.
        form.SizeChanged += new EventHandler(form_SizeChanged);
        form.LocationChanged += new EventHandler(form_LocationChanged);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "LOG - nelze nasatvit velikost nebo pozici okna");
      }
      
      if (form.ShowDialog(this.ParentForm) == DialogResult.OK)
      {
        _RootNode = form.RootNode;
        result = true;
      }
      RefreshBindsEx();
      return result;
    }
    /// <summary>
    /// Makes selNode the reference node of its parent. The parent's ReferField gets the column name
    /// of the row stored in cmdGridFields.Tag, and IsRefer is cleared on the previous reference
    /// node. This leaves at most one reference per parent. selNode.Bind must not be null.
    /// </summary>
    private void CheckAsReferField(CSVNode selNode)
    {
      selNode.ParentNode.ReferField = CSVFields[(int)cmdGridFields.Tag].ColumnName;
      if (selNode.ParentNode.ReferNode != null)
      {
        selNode.ParentNode.ReferNode.Bind.IsRefer = false;
      }
      selNode.ParentNode.ReferNode =  selNode;
      selNode.Bind.IsRefer = true;
    }

    /// <summary>
    /// Clears the parent's reference field and node, and the IsRefer flag on both the previous
    /// reference node and selNode.
    /// </summary>
    private void UnCheckAsReferField(CSVNode selNode)
    {
      selNode.ParentNode.ReferField = null;
      if (selNode.ParentNode.ReferNode != null)
        selNode.ParentNode.ReferNode.Bind.IsRefer = false;
      selNode.ParentNode.ReferNode = null;
      selNode.Bind.IsRefer = false;
    }

    /// <summary>
    /// Adds one checkable menu item per distinct parent of the nodes bound to this field. Parents
    /// are told apart by lower-case XML name. An item is checked when any of its nodes is the
    /// reference. disabledcmsGrid stays set so that setting Checked here does not run
    /// item_CheckStateChanged.
    /// </summary>
    private void AddReferenced(CSVField SelectedField)
    {
      disabledcmsGrid = true;
      Hashtable itms = new Hashtable();
      foreach (CSVNode Node in SelectedField.Nodes)
      {
        ToolStripMenuItem item = null;
        if (!itms.ContainsKey(Node.ParentNode.XmlNode.Name.ToLower()))
        {

          item = new ToolStripMenuItem();
          item.CheckOnClick = true;
          item.CheckedChanged += new EventHandler(item_CheckStateChanged);
          item.Text = string.Format(useAsReferenceFieldFormat, Node.ParentNode.DisplayName);
          item.Tag = Node.ParentNode;
          cmsGrid.Items.Add(item);
          itms.Add(Node.ParentNode.XmlNode.Name.ToLower(), item);
          cmsGrid.Invalidate();
        }
        else
        {
          item = (ToolStripMenuItem)itms[Node.ParentNode.XmlNode.Name.ToLower()];
        }
        if (Node.Bind.IsRefer)
          item.Checked = true;
      }
      disabledcmsGrid = false;
    }

    /// <summary>
    /// Fills a menu with the tree. With ShowNode false the node itself is skipped and only its
    /// children are listed, which is how the root is handled. NORMAL nodes become checkable leaves,
    /// checked when bound to the selected field. Other nodes become submenus holding their
    /// children. TreeDisabled nodes are left out together with their subtree.
    /// </summary>
    private void AddNodeToList(CSVNode Node, ToolStripDropDownItem item, bool ShowNode, CSVField SelectedField)
    {
      if (!ShowNode)
      {
        for (int i = 0; i < Node.ChildNodes.Count; i++)
          AddNodeToList(Node.ChildNodes[i], item, true, SelectedField);
      }
      else
      {
        if (Node.ItemTypeEnum == CSVNode.EnumObjectType.NORMAL)
        {
          if (!Node.TreeDisabled)
          {
            ToolStripMenuItem itm = new ToolStripMenuItem();
            itm.CheckOnClick = true;
            itm.CheckedChanged += new EventHandler(itm_CheckedChanged);
            itm.Text = Node.DisplayName;
            item.DropDownItems.Add(itm);
            // The flag keeps itm_CheckedChanged from treating this programmatic check as a user's
            // choice.
            disabledcmsGrid = true;
            if ((SelectedField != null) && (Node.Bind != null))
              itm.Checked = Node.Bind.ListIndex == SelectedField.FieldIndex;
            disabledcmsGrid = false;
            itm.Tag = Node;
          }
        }
        else
        {
          if (!Node.TreeDisabled)
          {
            ToolStripMenuItem itm = new ToolStripMenuItem();
            itm.Text = Node.DisplayName;
            itm.Overflow = ToolStripItemOverflow.AsNeeded;
            itm.Tag = Node;
            item.DropDownItems.Add(itm);
            for (int i = 0; i < Node.ChildNodes.Count; i++)
              AddNodeToList(Node.ChildNodes[i], itm, true, SelectedField);
          }
        }
      }
    }

    /// <summary>
    /// Applies the chosen template. The template file is read again only when DataChanged is set.
    /// The template node is found as a child of the document element named by the entry key, and
    /// the tree and grid are rebuilt. Built-in templates cannot be saved over or deleted, so both
    /// buttons are disabled for them.
    /// </summary>
    private void cbTemplates_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (cbTemplates.SelectedItem != null)
      {
        ExchangeTemplates.MyDictEntry entry = (ExchangeTemplates.MyDictEntry)cbTemplates.SelectedItem;
        if (DataChanged)
        {
          exchangeTemplates.ReadXmlConfig(false);
          DataChanged = false;
        }
        XmlNode node = exchangeTemplates.Document.DocumentElement.SelectSingleNode(entry.Key.ToString());
        if (node != null)
        {
          AssignTreeToCSVListEx(node);
        }
        RefreshBindsEx();
        dgwCSVImport.Refresh();
        btnDeleteSchema.Enabled = !entry.BuiltIn;
        btnSaveSchema.Enabled = !entry.BuiltIn;
      }
    }

    /// <summary>
    /// Opens the tree form when the button column is clicked.
    /// </summary>
    private void dgwCSVImport_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      bool isButton = false;
      switch (e.ColumnIndex)
      {
        case IMPORTENABLED_COLUMN:
          break;
        case BUTTON_COLUMN:
          isButton = true;
          break;
      }
      if (isButton)
      {
        ShowTreeForm(e.RowIndex);
      }
    }

    /// <summary>
    /// A click on the checkbox commits it at once, so CellValueChanged fires now rather than when
    /// the cell is left. isClick marks that change as coming from the user.
    /// </summary>
    private void dgwCSVImport_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      bool isButton = false;
      switch (e.ColumnIndex)
      {
        case IMPORTENABLED_COLUMN:
          isClick = true;
          dgwCSVImport.CommitEdit(DataGridViewDataErrorContexts.Commit);
          break;
      }
      if (isButton)
      {
        ShowTreeForm(e.RowIndex);
      }
    }

    /// <summary>
    /// When the user ticks a row, the tree form opens for it. Unticking deletes that row's binds
    /// and redraws. A null cell value counts as unticked.
    /// </summary>
    private void dgwCSVImport_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      switch (e.ColumnIndex)
      {
        case IMPORTENABLED_COLUMN:
          if (isClick)
          {
            bool result = (dgwCSVImport.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null) ? ((bool)dgwCSVImport.Rows[e.RowIndex].Cells[e.ColumnIndex].Value) : false;
            isClick = false;
            if (result)
              ShowTreeForm(e.RowIndex);
            else
            {
              DeleteBinds(e.RowIndex);
              RefreshBinds();
            }
          }
          break;
      }
    }

    /// <summary>
    /// Removes the selected user template from the user's own schema file and writes the file back.
    /// Built-in templates are left alone.
    /// </summary>
    private void btnDeleteSchema_Click(object sender, EventArgs e)
    {
      if (cbTemplates.SelectedItem != null)
      {
        ExchangeTemplates.MyDictEntry entry = (ExchangeTemplates.MyDictEntry)cbTemplates.SelectedItem;
        if (!entry.BuiltIn)
        {
          XmlDocument doc = exchangeTemplates.ReadOwnSchemas();
          foreach (XmlNode node in doc.DocumentElement.ChildNodes)
          {
            if (entry.Key == node.Name)
            {
              doc.DocumentElement.RemoveChild(node);
            }
          }
          exchangeTemplates.WriteOwnSchemas(doc, string.Empty);
        }
      }
    }

    /// <summary>
    /// Writes the current tree as a new element with a random name and the entry's display name. It
    /// removes the old element with the entry's key, appends the new one and saves with the new
    /// name. DataChanged makes the next selection read the file again.
    /// </summary>
    private void btnSaveSchema_Click(object sender, EventArgs e)
    {
      if (cbTemplates.SelectedItem != null)
      {
        ExchangeTemplates.MyDictEntry entry = (ExchangeTemplates.MyDictEntry)cbTemplates.SelectedItem;
        XmlDocument doc = exchangeTemplates.ReadOwnSchemas();
        if (!entry.BuiltIn)
        {
          XmlNode node = RootNode.WriteXml(doc.DocumentElement, _Source, "A" + Guid.NewGuid().ToString("N"), entry.Value);
          foreach (XmlNode childNode in doc.DocumentElement.ChildNodes)
          {
            if (entry.Key == childNode.Name)
            {
              doc.DocumentElement.RemoveChild(childNode);
              break;
            }
          }
          doc.DocumentElement.AppendChild(node);
          exchangeTemplates.WriteOwnSchemas(doc, node.Name);
        }
        DataChanged = true;
      }

    }

    /// <summary>
    /// Supplies cell values in virtual mode from CSVFields by row. The refer column shows the link
    /// image when any bound node is a reference. The checkbox is ticked when at least one bound
    /// node is not already imported, so a column with no nodes shows unticked. Nothing is supplied
    /// before CSVFields exists.
    /// </summary>
    private void dgwCSVImport_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
      if (CSVFields != null)
      {
        switch (e.ColumnIndex)
        {
          case REFER_COLUMN:
            {
              bool v = false;
              for (int i = 0; i < CSVFields[e.RowIndex].Nodes.Count; i++)
              {
                if ((CSVFields[e.RowIndex].Nodes[i].Bind != null) && CSVFields[e.RowIndex].Nodes[i].Bind.IsRefer)
                {
                  v = true;
                  break;
                }
              }
              e.Value = v ? global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.link : global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.trensparent;
              break;
            }
          case SOURCE_COLUMN:
            e.Value = CSVFields[e.RowIndex].DisplayName;
            break;
          case DEST_COLUMN:
            e.Value = CSVFields[e.RowIndex].DisplayDestinationText;
            break;
          case IMPORTENABLED_COLUMN:
            {
              bool v = false;
              for (int i = 0; i < CSVFields[e.RowIndex].Nodes.Count; i++)
              {
                if (!(CSVFields[e.RowIndex].Nodes[i].AlreadyImport))
                {
                  v = true;
                  break;
                }
              }
              e.Value = v;
              break;
            }
          case BUTTON_COLUMN:
            e.Value = ">>";
            break;
        }
      }
    }

    /// <summary>
    /// novy uzivatelsky nastaveni tree
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button1_Click(object sender, EventArgs e)
    {
      // Saves the current tree as a new user template under a name the user enters and that
      // CheckDuplicityName accepts. An empty schema file gets a declaration and EXPORT root first.
      // The element gets a random "A"+GUID name and keeps the entered text as its display name.
      InputQueryForm form = new InputQueryForm();
      form.ThinPanel.Text = form.Text = "Uložení nové šablony importu";
      form.LabeledEdit.Text = "nova šablona";
      form.LabeledEdit.Tag = "nova šablona";
      form.TopMost = true;
      form.LabeledEdit.LabelText = "zadejte název nové šablony";
      form.ButtonOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
      form.ButtonCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
      if (form.ShowDialog() == DialogResult.OK)
      {
        var stringID = form.LabeledEdit.Text;
        if (CheckDuplicityName(ref stringID))
        {
          XmlDocument doc = exchangeTemplates.ReadOwnSchemas();
          if (doc.DocumentElement == null)
          {
            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "windows-1250", null);
            doc.AppendChild(doc.CreateElement("EXPORT"));
            doc.InsertBefore(declaration, doc.DocumentElement);
          }
          XmlNode node = RootNode.WriteXml(doc.DocumentElement, _Source, "A" + Guid.NewGuid().ToString("N"), stringID);
          doc.DocumentElement.AppendChild(node);
          exchangeTemplates.WriteOwnSchemas(doc, node.Name);
        }
      }
    }

    /// <summary>
    /// Saves the dialog position as "X;Y" under the per-machine, per-user key. A failure is logged
    /// and not passed on.
    /// </summary>
    void form_LocationChanged(object sender, EventArgs e)
    {
      try
      {
        string tmp = (sender as ImportColumnDef).Location.X + ";" + (sender as ImportColumnDef).Location.Y;
        InstanceInfo.Infrastructure.SQLConfig.WriteValue(String.Format(CONFIG_IMPORT_SECTION_NAME, this.GetType().Name), String.Format(CONFIG_IMPORT_LOCATION_COMPUTER_USER, System.Environment.MachineName, System.Environment.UserName), tmp);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Saves the dialog size as "width;height" under the per-machine, per-user key. A failure is
    /// logged only.
    /// </summary>
    void form_SizeChanged(object sender, EventArgs e)
    {
      try
      {
        string tmp = (sender as ImportColumnDef).Size.Width + ";" + (sender as ImportColumnDef).Size.Height;
        InstanceInfo.Infrastructure.SQLConfig.WriteValue(String.Format(CONFIG_IMPORT_SECTION_NAME, this.GetType().Name), String.Format(CONFIG_IMPORT_SIZE_COMPUTER_USER, System.Environment.MachineName, System.Environment.UserName), tmp);
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void dgwCSVImport_CellValueChanged_1(object sender, DataGridViewCellEventArgs e)
    {

    }

    private void dgwCSVImport_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Leaving an edit of the checkbox column rebuilds the field binds and repaints.
    /// </summary>
    private void dgwCSVImport_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex == IMPORTENABLED_COLUMN)
      {
        RefreshBindsEx();
      }
    }

    private void dgwCSVImport_CurrentCellChanged(object sender, EventArgs e)
    {
    }

    private void dgwCSVImport_CellClick_1(object sender, DataGridViewCellEventArgs e)
    {

    }
    
    /// <summary>
    /// Sets or clears the chosen node as its parent's reference from a "compare by parameter"
    /// submenu item. It does nothing while disabledcmsGrid is set.
    /// </summary>
    private void subitem_CheckedChanged(object sender, EventArgs e)
    {
      if (!disabledcmsGrid)
      {
        if (sender is ToolStripMenuItem)
        {
          CSVNode selNode = (sender as ToolStripMenuItem).Tag as CSVNode;
          if ((sender as ToolStripMenuItem).Checked)
          {
            CheckAsReferField(selNode);
          }
          else
          {
            UnCheckAsReferField(selNode);
          }
        }
        RefreshBindsEx();
      }
    }
    
    /// <summary>
    /// Handles a parent item from AddReferenced. It gathers the nodes of the current field that sit
    /// under that parent. If there is exactly one, it is checked or unchecked as the reference
    /// directly. Otherwise the item gets a submenu with one "compare by" entry per node so the user
    /// can choose. With no matching nodes, the submenu is just cleared.
    /// </summary>
    private void item_CheckStateChanged(object sender, EventArgs e)
    {
      try
      {
        if (!disabledcmsGrid)
        {
          if (sender is ToolStripMenuItem)
          {
            List<CSVNode> tmpItems = new List<CSVNode>();
            // cmdGridFields.Tag holds the row index set by cmsGrid_Opening, so this is the field
            // the menu was opened for.
            CSVField field = CSVFields[(int)cmdGridFields.Tag];
            if (((sender as ToolStripMenuItem).Tag != null) && (((sender as ToolStripMenuItem).Tag) is CSVNode))
            {
              if ((sender as ToolStripMenuItem).Checked)
              {
                for (int i = 0; i < field.Nodes.Count; i++)
                {
                  if (field.Nodes[i].ParentNode == ((sender as ToolStripMenuItem).Tag as CSVNode))
                  {
                    tmpItems.Add(field.Nodes[i]);
                  }
                }
                if (tmpItems.Count == 1)
                {
                  CheckAsReferField(tmpItems[0]);
                }
                else
                {
                  (sender as ToolStripMenuItem).DropDownItems.Clear(); 
                  (sender as ToolStripMenuItem).DropDownDirection = ToolStripDropDownDirection.BelowRight;
                  for (int i = 0; i < tmpItems.Count; i++)
                  {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = string.Format(compareByParameterFormat,  tmpItems[i].DisplayName);
                    item.Tag = tmpItems[i];
                    item.CheckOnClick = true;
                    (sender as ToolStripMenuItem).DropDownItems.Add(item);
                    item.CheckedChanged += new EventHandler(subitem_CheckedChanged);
                    (sender as ToolStripMenuItem).ShowDropDown();
                  }
                }
              }
              else
              {
                for (int i = 0; i < field.Nodes.Count; i++)
                {
                  if (field.Nodes[i].ParentNode == ((sender as ToolStripMenuItem).Tag as CSVNode))
                  {
                    tmpItems.Add(field.Nodes[i]);
                  }
                }
                if (tmpItems.Count == 1)
                {
                  UnCheckAsReferField(tmpItems[0]);
                }
                else
                {
                  (sender as ToolStripMenuItem).DropDownItems.Clear(); 
                  (sender as ToolStripMenuItem).DropDownDirection = ToolStripDropDownDirection.BelowRight;
                  for (int i = 0; i < tmpItems.Count; i++)
                  {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = string.Format(compareByParameterFormat,  tmpItems[i].DisplayName);
                    item.Tag = tmpItems[i];
                    // When unchecking, each entry shows whether its node is currently the
                    // reference.
                    item.Checked = tmpItems[i].Bind.IsRefer;
                    item.CheckOnClick = true;
                    (sender as ToolStripMenuItem).DropDownItems.Add(item);
                    item.CheckedChanged += new EventHandler(subitem_CheckedChanged);
                    (sender as ToolStripMenuItem).ShowDropDown();
                  }
                }
              }
            }
          }
        } 
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// The button opens the edit dialog. On the checkbox, a field with no bound nodes opens the
    /// edit dialog. Otherwise every bind of the field is removed, and any reference set on a parent
    /// through one of those nodes is cleared too.
    /// </summary>
    private void dgwCSVImport_CellContentClick_1(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex > -1)
      {
        switch (e.ColumnIndex)
        {
          case BUTTON_COLUMN:
            ShowEditForm(e.RowIndex);
            break;
          case IMPORTENABLED_COLUMN:
            CSVField selField = CSVFields[e.RowIndex];
            bool noThereNode = selField.Nodes.Count == 0;
            if (noThereNode)
            {
              ShowEditForm(e.RowIndex);
              RefreshBindsEx();
              // Moving the current cell off the checkbox and back ends the pending edit on that
              // cell, so its value is read again from CellValueNeeded.
              dgwCSVImport.CurrentCell = dgwCSVImport[REFER_COLUMN, e.RowIndex];
              dgwCSVImport.CurrentCell = dgwCSVImport[IMPORTENABLED_COLUMN, e.RowIndex];
            }
            else
            {
              for (int i = 0; i < selField.Nodes.Count; i++)
              {
                if ((selField.Nodes[i].Bind != null) && selField.Nodes[i].Bind.IsRefer)
                {
                  selField.Nodes[i].ParentNode.ReferField = null;
                  selField.Nodes[i].ParentNode.ReferNode = null;
                }
                selField.Nodes[i].Bind = null;
              }
              RefreshBindsEx();
            }
            break;
        }
      }
    }
    
    /// <summary>
    /// Binds or unbinds a tree node to the field the menu was opened for. A CSVUniqueIDNode is also
    /// made its parent's reference as soon as it is bound. Unbinding a reference node clears the
    /// parent's reference first. The method does nothing while disabledcmsGrid is set.
    /// </summary>
    private void itm_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (!disabledcmsGrid)
        {
          DisableCloseMenu = true;
          if (sender is ToolStripMenuItem)
          {
            if (((sender as ToolStripMenuItem).Tag != null) && (((sender as ToolStripMenuItem).Tag) is CSVNode))
            {
              CSVNode tmpNode = (sender as ToolStripMenuItem).Tag as CSVNode;
              if ((sender as ToolStripMenuItem).Checked)
              {
                tmpNode.Bind = new Bind(tmpNode.XmlNode, (int)cmdGridFields.Tag);
                if (tmpNode is CSVUniqueIDNode)
                {
                  CheckAsReferField(tmpNode);
                }
              }
              else
              {
                if (tmpNode.Bind != null)
                {
                  if (tmpNode.Bind.IsRefer)
                  {
                    tmpNode.ParentNode.ReferField = null;
                    tmpNode.ParentNode.ReferNode = null;
                  }
                }
                tmpNode.Bind = null;
              }
            }
            RefreshBindsEx();
          }
          DisableCloseMenu = false;
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void dgwCSVImport_CellLeave(object sender, DataGridViewCellEventArgs e)
    {
    }

    /// <summary>
    /// Removes the selected user template's element and writes the schema file with a newly
    /// generated element name. CreateNewTemplete does not add that element to the document.
    /// </summary>
    private void button1_Click_1(object sender, EventArgs e)
    {
      try
      {
        if (cbTemplates.SelectedItem != null)
        {
          ExchangeTemplates.MyDictEntry entry = (ExchangeTemplates.MyDictEntry)cbTemplates.SelectedItem;
          XmlDocument doc = exchangeTemplates.ReadOwnSchemas();
          if (!entry.BuiltIn)
          {
            foreach (XmlNode childNode in doc.DocumentElement.ChildNodes)
            {
              if (entry.Key == childNode.Name)
              {
                doc.DocumentElement.RemoveChild(childNode);
                break;
              }
            }
          }
          string node = CreateNewTemplete(doc, entry.Value);
          exchangeTemplates.WriteOwnSchemas(doc, node);
          DataChanged = true;
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Closes the menu whenever it becomes hidden. Any error is logged.
    /// </summary>
    private void cmsGrid_VisibleChanged(object sender, EventArgs e)
    {
      try
      {
        if (cmsGrid.Visible)
        {

        }
        else
        {
          cmsGrid.Close();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    /// <summary>
    /// Makes the cell under the mouse current, including on right-click. The context menu reads its
    /// row from CurrentCell when it opens. Header cells (index -1) are skipped. On failure the
    /// indexes and grid size are logged.
    /// </summary>
    private void dgwCSVImport_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
    {
      try
      {
        if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0))
          dgwCSVImport.CurrentCell = dgwCSVImport[e.ColumnIndex, e.RowIndex];
      }
      catch (Exception ex)
      {
        String tmpMsg = String.Empty;
        if (e != null)
        {
          tmpMsg = tmpMsg + " e.ColumnIndex: " + e.ColumnIndex + ", ";
          tmpMsg = tmpMsg + " e.RowIndex: " + e.RowIndex + ", ";
        }
        else
          tmpMsg += " 'e' bylo null, ";
        if (dgwCSVImport != null)
        {
          tmpMsg = tmpMsg + " dgwCSVImport.ColumnCount: " + dgwCSVImport.ColumnCount + ", ";
          tmpMsg = tmpMsg + " dgwCSVImport.RowCount: " + dgwCSVImport.RowCount + ". ";
        }
        else
          tmpMsg += " 'dgwCSVImport' bylo null, ";

        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, tmpMsg);
      }
    }

    private void cmsGrid_Opened(object sender, EventArgs e)
    {

    }

    private void cmsLabel_EnabledChanged(object sender, EventArgs e)
    {

    }
    private void cmsLabel_Paint(object sender, PaintEventArgs e)
    {

    }

    private void cmsLabel_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }

    private void cmsGrid_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }

    /// <summary>
    /// A click on an item cancels the close, so several nodes can be ticked in one visit to the
    /// menu. Any other close reason refreshes the binds.
    /// </summary>
    private void cmsGrid_Closing(object sender, ToolStripDropDownClosingEventArgs e)
    {
      try
      {
        if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
        {
          e.Cancel = true;
        }
        else
          RefreshBindsEx();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }
    /// <summary>
    /// Gives the grid focus when the mouse rests over it.
    /// </summary>
    private void dgwCSVImport_MouseHover(object sender, EventArgs e)
    {
      try
      {
        (sender as DataGridView).Focus();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void cmdGridFields_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Rebuilds the menu for the current row each time it opens. The dynamic items after the
    /// separator are removed, and the row index goes into cmdGridFields.Tag for the item handlers
    /// to read. Then the node tree and reference items are added and the label is set.
    /// </summary>
    private void cmsGrid_Opening(object sender, CancelEventArgs e)
    {
      try
      {
        disabledcmsGrid = true;
        cmdGridFields.DropDownItems.Clear();
        if (dgwCSVImport.CurrentCell.RowIndex > -1)
        {
          int itmCount = cmsGrid.Items.Count;
          // Items are removed from the end back to just after the separator, so removing one does
          // not shift the items still to be removed.
          for (int i = itmCount - 1; i > cmsGrid.Items.IndexOf(tsSep1); i--)
            cmsGrid.Items.RemoveAt(i);
          cmdGridFields.Tag = dgwCSVImport.CurrentCell.RowIndex;
          cmdGridFields.Text = string.Format(importToParameterText, CSVFields[dgwCSVImport.CurrentCell.RowIndex].DisplayName);
          AddNodeToList(_RootNode, cmdGridFields, false, CSVFields[dgwCSVImport.CurrentCell.RowIndex]);
          AddReferenced(CSVFields[dgwCSVImport.CurrentCell.RowIndex]);
          cmsLabel.Text = string.Format(sourceFieldFormat, CSVFields[dgwCSVImport.CurrentCell.RowIndex].DisplayName);
        }
        else
          e.Cancel = true;
        disabledcmsGrid = false;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void cmsGrid_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {

    }

    private void cmdGridFields_DoubleClick(object sender, EventArgs e)
    {
    }
    #region properties

    /// <summary>
    /// Called by the wizard before it moves on. CheckNode returns the offending node when the tree
    /// is not complete, and its name is shown in a warning. Only a valid tree gets written by
    /// FillData.
    /// </summary>
    bool IWizzardItem.ValidateForm()
    {
      CSVNode error = null;
      if ((_RootNode as CSVNode).CheckNode(out error))
      {
        FillData();
        return true;
      }
      else
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2300), String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2299), error.QuickDisplayName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
    }

    #endregion

    /// <summary>
    /// Set while menu items are checked in code, so the CheckedChanged handlers ignore those
    /// changes.
    /// </summary>
    private bool disabledcmsGrid = false;
    private bool FirstRun = true;
    /// <summary>
    /// Lower-case path of the last file loaded. LoadConfig reloads only when it differs.
    /// </summary>
    string fileName = String.Empty;
    private string _specialFormName = String.Empty;
    /// <summary>
    /// Wizard index of the extra page FillData inserted, or -1 when none is present.
    /// </summary>
    private int SpecialForm = -1;
    private bool DisableCloseMenu = false;

    /// <summary>
    /// Sets up the page for the current file. It runs the full load on the first call and
    /// afterwards only when the file path changes, compared without regard to case. On the first
    /// call the FirstRun check short-circuits before _Data, which is still null, is read.
    /// </summary>
    public void LoadConfig(IExchangeData ExchangeData)
    {
      ((WizzForm)this.ParentForm).PictureVisible = false;
      if (FirstRun || (_Data.ImportFile.ToLower() != fileName))
      {
        _Data = (ImportData)ExchangeData;
        fileName = _Data.ImportFile.ToLower();
        List<DefaultProps> DefaultData = null;
        // The exchange name, in upper case, selects the business object type. Its configuration
        // gives the assembly and item type used to resolve template properties.
        ISObjectType type = StaticFuncs.GetIsObjectType(InstanceInfo.Infrastructure.BusinessCore, _Data.ExchangeName.ToUpper(), out DefaultData);
        BusinessObjectConfig config = (BusinessObjectConfig)InstanceInfo.Infrastructure.BusinessCore.Config.BusinessObjects[type.ConfigName.ToUpper()];
        Assembly ass = Assembly.Load(config.Assembly);

        _ImportType = ass.GetType(config.ItemType);
        exchangeTemplates.Data = _Data;
        string s = String.Empty;
        // XML files use the XML template set. CSV and every other file type use the CSV set.
        switch (_Data.ExchangeFileType)
        {
          case Quaretix.InShop.DataExchange.EnumExchangeFile.XML:
            s = XML_IMPORT_XML;
            break;
          default:
            s = XML_IMPORT_CSV;
            break;
          case Quaretix.InShop.DataExchange.EnumExchangeFile.CSV:
            s = XML_IMPORT_CSV;
            break;
        }
        FileInfo fi = new FileInfo(fileName);
        // An empty file is rejected with a localized exception. FileInfo.Length throws
        // FileNotFoundException if the file does not exist.
        if (fi.Length == 0)
          throw new Exception(InstanceInfo.Infrastructure.LanguageManager.GetString(3036));
        if (ReadColumnNamesEx())
        {
          // The rows are added before VirtualMode is switched on. From then on their values come
          // from CellValueNeeded.
          dgwCSVImport.Rows.Clear();
          foreach (CSVField item in CSVFields)
          {
            int i = dgwCSVImport.Rows.Add();
            DataGridViewRow row = dgwCSVImport.Rows[i];
            row.Cells[SOURCE_COLUMN].Value = item.DisplayName;
          }
          dgwCSVImport.VirtualMode = true;
          exchangeTemplates.BuiltSchemaPath = System.IO.Path.Combine(InshopInstaller.GetRoot(), "ExchangeClient\\" + s);
          exchangeTemplates.ReadXmlConfig(false);
          // If the combo already has a template selected after reading the configuration, it is
          // applied at once by calling the selection handler directly.
          if (cbTemplates.SelectedItem != null)
          {
            cbTemplates_SelectedIndexChanged(this, EventArgs.Empty);
          }
          FirstRun = false;
        }
        else
          ((WizzForm)this.ParentForm).ShowPage(0);
      }
    }

    /// <summary>
    /// One source column. It holds its position, header name, display name and the tree nodes
    /// currently bound to it. RefreshBinds(CSVNode) fills Nodes, and ClearBinds empties it.
    /// </summary>
    public class CSVField
    {
      public List<CSVNode> Nodes
      {
        get { return _Nodes; }
        set { _Nodes = value; }
      }
      private List<CSVNode> _Nodes = new List<CSVNode>();

      public int FieldIndex;
      public String ColumnName;
      public String DisplayName;

      /// <summary>
      /// Joins the display names of the bound nodes with ", ". Nodes named Name and Title give
      /// "Name, Title", and no nodes give an empty string.
      /// </summary>
      public String DisplayDestinationText
      {
        get
        {
          String result = String.Empty;
          for (int i = 0; i < _Nodes.Count; i++)
          {
            result += result == String.Empty ? _Nodes[i].DisplayName : ", " + _Nodes[i].DisplayName;
          }
          return result;
        }
      }
    }
  }
}
