/*
 * Holds a table of SQL parameter values that is read from or written to XML, and runs one SQL
 * command for each set of values. Columns form one parameter set, and each entry in Rows is a
 * further set held as a SQLObjectColumns list. Load deserializes through a shared XmlSerializer.
 * When SerializeObject is true, it also rebuilds each column's typed Value from its Type and Value
 * strings. SaveToDB then executes CommandText once for Columns and once per row, binding every
 * column as an @Name parameter with its string value. SQLObjectColumns writes its own XML so that
 * a row's Name and Type attributes and its nested Column elements round-trip.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Quaretix.InShop.DatabaseLayer;
using System.Data;
using System.Data.SqlClient;
using System;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer.SQLObjects
{
  /// <summary>
  /// Summary description for Table.  
  /// </summary>
  [XmlRoot(ElementName = "Table")]
  public class SQLObjectTable
  {
    #region Atributes
    private string _table;
    private bool _serializeObject;
    private string _commandText;
    private List<SQLObjectInterface> _input;
    private List<SQLObjectInterface> _output;
    private List<Column> _columns;

    /// <summary>
    /// Created on first use by GetSerializer and shared by every instance. It is also given
    /// SQLObjectColumns, SQLObjectColumn and Column, so rows and columns deserialize as those
    /// types.
    /// </summary>
    private static XmlSerializer _serializer;

    /// <summary>
    /// Each row is a separate parameter set, and SaveToDB runs CommandText once per row.
    /// </summary>
    private List<SQLObjectColumns> _rows;

    /// <summary>
    /// Cache filled by the first call to GetSqlParameters(list) and returned by every later call;
    /// it is null until then.
    /// </summary>
    private List<SqlParameter> _sqlParams;
    #endregion Atributes

    #region Constructors
    /// <summary>
    /// Constructor for SQLObject
    /// </summary>
    public SQLObjectTable()
    {
      this._serializeObject = false;
      this.InputObj = new List<SQLObjectInterface>();
      this.OutputObj = new List<SQLObjectInterface>();
      this.Columns = new List<Column>();
      this.Rows = new List<SQLObjectColumns>();
      this._sqlParams = null;
    }
    /// <summary>
    /// Constructor for SQLObject
    /// </summary>
    public SQLObjectTable(bool serializeObject)
    {
      this._serializeObject = serializeObject;
      this.InputObj = new List<SQLObjectInterface>();
      this.OutputObj = new List<SQLObjectInterface>();
      this.Columns = new List<Column>();
      this._sqlParams = null;
    }
    #endregion Constructors

    #region Preoperties
    [XmlAttribute(AttributeName = "Name")]
    public string TableName
    {
      get { return this._table; }
      set { this._table = value; }
    }
    /// <summary>
    /// Drives Load: when true, each column's Type and Value strings are converted back into typed
    /// values after deserialization.
    /// </summary>
    [XmlAttribute(AttributeName = "SerializeObject")]
    public bool serializeObject
    {
      get { return this._serializeObject; }
      set { this._serializeObject = value; }
    }
    [XmlArray(ElementName = "Input")]
    public List<SQLObjectInterface> InputObj
    {
      get { return this._input; }
      set { this._input = value; }
    }
    [XmlArray(ElementName = "Output")]
    public List<SQLObjectInterface> OutputObj
    {
      get { return this._output; }
      set { this._output = value; }
    }
    /// <summary>
    /// Executed by SaveToDB for Columns and for every row; it refers to its parameters by the
    /// column names prefixed with @.
    /// </summary>
    [XmlElement(ElementName = "Command")]
    public string CommandText
    {
      get { return this._commandText; }
      set { this._commandText = value; }
    }
    [XmlArrayItem(ElementName = "Column")]
    [XmlArray]
    public List<Column> Columns
    {
      get { return this._columns; }
      set { this._columns = value; }
    }
    [XmlArrayItem(ElementName = "Columns", Type = typeof(SQLObjectColumns))]
    [XmlArray(ElementName = "Rows")]
    public List<SQLObjectColumns> Rows
    {
      get { return this._rows; }
      set { this._rows = value; }
    }
    #endregion Properties 

    #region Methods
    /// <summary>
    /// Load stream and return new SQL object
    /// </summary>
    public static SQLObjectTable Load(MemoryStream stream)
    {
      SQLObjectTable l_obj = (SQLObjectTable)GetSerializer().Deserialize(stream);
      // Deserialization reads from the stream's current position; rewinding afterwards lets the
      // caller read the same stream again.
      stream.Seek(0, SeekOrigin.Begin);
      if (l_obj.serializeObject)
      {
        System.Type l_type;
        // Columns is a List<Column>, and Column derives from SQLObjectColumn, so each item can be
        // used through its base type here.
        foreach (SQLObjectColumn l_row in l_obj.Columns)
        {
          if (!string.IsNullOrEmpty(l_row.TypeXML))
          {
            // Example: TypeXML System.Int32 with ValueXML 42 gives a typed Value of the Int32 42.
            // Type.GetType returns null for a name it cannot resolve, and Convert.ChangeType then
            // throws.
            l_type = System.Type.GetType(l_row.TypeXML);
            // setType and setValue fill only the typed fields and keep the strings as read; the
            // Type and Value property setters would rewrite TypeXML and ValueXML.
            l_row.setType(l_type);
            if (!string.IsNullOrEmpty(l_row.ValueXML))
            {
              l_row.setValue(Convert.ChangeType(l_row.ValueXML, l_type));
            }
          }
        }
        // Each row is a SQLObjectColumns, which is a List<Column>, and its columns get the same
        // conversion as Columns.
        foreach (List<Column> l_row in l_obj.Rows)
        {
          foreach (Column l_column in l_row)
          {
            if (!string.IsNullOrEmpty(l_column.TypeXML))
            {
              l_type = System.Type.GetType(l_column.TypeXML);
              l_column.setType(l_type);
              if (!string.IsNullOrEmpty(l_column.ValueXML))
              {
                l_column.setValue(Convert.ChangeType(l_column.ValueXML, l_type));
              }
            }
          }
        }
      }
      return l_obj;
    }
    private static XmlSerializer GetSerializer()
    {
      if (_serializer == null)
        _serializer = new XmlSerializer(typeof(SQLObjectTable), new System.Type[]{typeof(SQLObjectColumns),typeof(SQLObjectColumn), typeof(Column)});
      return _serializer;
    }
    public MemoryStream Save()
    {
      MemoryStream l_stream = new MemoryStream();
      GetSerializer().Serialize(l_stream, this);
      // Rewound so the returned stream reads from the start of the XML.
      l_stream.Seek(0, SeekOrigin.Begin);
      return l_stream;
    }
    public void SaveToFile(string FilePath)
    {
      MemoryStream l_stream = Save();
      // Loading the serialized XML into an XmlDocument lets it be written straight to FilePath.
      XmlDocument l_doc = new XmlDocument();
      l_doc.Load(l_stream);
      l_doc.Save(FilePath);
      l_stream.Seek(0, SeekOrigin.Begin);
    }
    public SqlParameter[] GetSqlParameters(List<SqlParameter> sqlOptionParams)
    {
      if (_sqlParams == null)
      {
        _sqlParams = new List<SqlParameter>();
        if (sqlOptionParams != null)
        {
          foreach (SqlParameter item in sqlOptionParams)
          {
            _sqlParams.Add(new SqlParameter(item.ParameterName, item.Value));
          }
        }
        foreach (SQLObjectColumn item in this.Columns)
        {
          // Example: a column named Id with ValueXML 7 yields parameter @Id with the string value
          // 7; the value stays a string whatever TypeXML says.
          _sqlParams.Add(new SqlParameter("@" + item.Name, item.ValueXML));
        }
      }
      return _sqlParams.ToArray();
    } 
    public SqlParameter[] GetSqlParameters(List<SqlParameter> sqlOptionParams, List<Column> row)
    {
      List<SqlParameter> l_sqlParams;
      if (sqlOptionParams != null)
        l_sqlParams = new List<SqlParameter>(sqlOptionParams);
      else
        l_sqlParams = new List<SqlParameter>();
      foreach (SQLObjectColumn l_column in row)
      {
        l_sqlParams.Add(new SqlParameter("@" + l_column.Name, l_column.ValueXML));
      }
      return l_sqlParams.ToArray();
    } 
    /// <summary>
    /// Runs CommandText once with the Columns set if it has any columns, then once for each row.
    /// Example: two columns and three rows give four ExecuteScalar calls, while no columns and no
    /// rows give none. The results of ExecuteScalar are not used.
    /// </summary>
    internal void SaveToDB(DBEngine dbEngine, List<SqlParameter> sqlOptionParams)
    {
      if (this.Columns != null && this.Columns.Count > 0)
        dbEngine.ExecuteScalar(CommandType.Text, this.CommandText, GetSqlParameters(sqlOptionParams));
      if (this.Rows != null)
      {
        SqlParameter[] l_params;
        foreach (List<Column> item in this.Rows)
        {
          l_params = GetSqlParameters(sqlOptionParams, item);
          dbEngine.ExecuteScalar(CommandType.Text, this.CommandText, l_params);
        }
      }
    }
    /// <summary>
    /// True only when Columns and Rows are both null or empty; a table that has rows but no columns
    /// is not empty.
    /// </summary>
    public bool IsEmpty()
    {
      return (this.Columns == null || this.Columns.Count == 0) && (this.Rows == null || this.Rows.Count == 0);
    }
    #endregion Methods
  }

  /// <summary>
  /// One row of columns that also carries Name and Type. It implements IXmlSerializable because
  /// XmlSerializer writes a collection type only as its items and would drop these two properties.
  /// </summary>
  public class SQLObjectColumns : List<Column>, IXmlSerializable
  {
    #region Atributes
    private string _type;
    private string _name;

    private static XmlSerializer _serializer; 
    #endregion Atributes

    /// <summary>
    /// Constructor for ColumnClass
    /// </summary>
    public SQLObjectColumns()
    {
    }

    #region Properties
    [XmlAttribute(AttributeName = "Name")]
    public string Name
    {
      get { return this._name; }
      set { this._name = value; }
    }
    [XmlAttribute(AttributeName = "Type")]
    public string Type
    {
      get { return this._type; }
      set { this._type = value; }
    } 
    #endregion Properties

    #region Methods
    /// <summary>
    /// Lazily creates a serializer for single Column elements and shares it across all rows.
    /// </summary>
    private XmlSerializer GetSerializer()
    {
      if (_serializer == null)
        _serializer = new XmlSerializer(typeof(Column), new System.Type[] { typeof(SQLObjectColumn) });
      return _serializer;
    }
    public XmlSchema GetSchema()
    {
      return null;
    }
    public void ReadXml(XmlReader reader)
    {
      // Attributes are read by position, not by name: the first becomes Name and the second Type,
      // matching the order in which WriteXml writes them. With fewer than two attributes, both are
      // set to empty strings.
      if (reader.AttributeCount >= 2)
      {
        this.Name = reader[0];
        this.Type = reader[1];
      }
      else
      {
        this.Name = string.Empty;
        this.Type = string.Empty;
      }
      // Only a Columns element is read further; for any other element name, nothing beyond the
      // attributes is consumed.
      if (reader.Name == "Columns")
      {
        // Captured before Read moves the reader, because an empty Columns element has neither
        // children nor an end tag.
        bool l_isEmpty = reader.IsEmptyElement;
        if (reader.Read() && !l_isEmpty)
        {
          // Each Deserialize call consumes one Column element and leaves the reader on the
          // following node, so the loop ends at the first node not named Column, normally the end
          // tag.
          while (reader.Name == "Column")
          {
            Column l_column = (Column)GetSerializer().Deserialize(reader);
            this.Add(l_column);
          }
        }
        // Steps past the closing Columns tag so the outer serializer continues with the next
        // sibling.
        if (!l_isEmpty && reader.NodeType == XmlNodeType.EndElement)
          reader.Read();
      }
    }
    /// <summary>
    /// Writes Name and then Type so that ReadXml's positional reads find them in that order, then
    /// writes each column as a nested Column element.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
      writer.WriteAttributeString("Name", this.Name);
      writer.WriteAttributeString("Type", this.Type);
      foreach (Column l_column in this)
      {
        GetSerializer().Serialize(writer, l_column);
      }
    } 
    #endregion Methods
  }

  /// <summary>
  /// Holds one named value in two forms: the typed Type and Value used in code, and the TypeXML and
  /// ValueXML strings used in XML.
  /// </summary>
  public class SQLObjectColumn
  {
    #region Atributes
    private string _name;
    private System.Type _type;
    private string _typeXML;
    private object _value;
    private string _valueXML;
    #endregion Atributes

    #region Constructors
    /// <summary>
    /// Constructor for SQLObjectColumn
    /// </summary>
    public SQLObjectColumn()
    {
    } 
    #endregion Constructors

    #region Properties
    [XmlAttribute]
    public string Name
    {
      get { return this._name; }
      set { this._name = value; }
    }
    [XmlIgnore]
    public System.Type Type
    {
      get { return this._type; }
      set 
      {
        // Setting Type also refreshes TypeXML with the type's full name, for example System.Int32;
        // a null value throws at ToString.
        this._type = value;
        this._typeXML = this._type.ToString();
      }
    }
    [XmlAttribute(AttributeName = "Type")]
    public string TypeXML
    {
      get { return this._typeXML; }
      set 
      {
        this._typeXML = value; 
      }
    }
    [XmlIgnore]
    public object Value
    {
      get { return this._value; }
      set
      {
        // Setting Value updates ValueXML through ToString and Type through GetType, which in turn
        // updates TypeXML, so null throws. Example: 42 gives ValueXML 42, Type Int32 and TypeXML
        // System.Int32.
        this._value = value;
        this._valueXML = this._value.ToString();
        this.Type = _value.GetType();
      }
    }
    [XmlAttribute(AttributeName = "Value")]
    public string ValueXML
    {
      get { return this._valueXML; }
      set
      {
        this._valueXML = value;
      }
    } 
    #endregion Properties

    #region Methods
    /// <summary>
    /// Sets only the typed field and leaves TypeXML untouched, so Load can restore the type without
    /// rewriting the string read from XML.
    /// </summary>
    public void setType(System.Type Type)
    {
        this._type = Type;
    }
    /// <summary>
    /// Sets only the typed field and leaves ValueXML as read.
    /// </summary>
    public void setValue(object Value)
    {
        this._value = Value;
    }
    #endregion Methods
  }

  /// <summary>
  /// Adds nothing to SQLObjectColumn; it is the type that the Column element mappings name.
  /// </summary>
  public class Column : SQLObjectColumn
  {
    #region Constructors
    /// <summary>
    /// Constructor for Column
    /// </summary>
    public Column()
    {
    } 
    #endregion Constructors
  }
}
