namespace Quaretix.InShop.Designer.GUI.Components
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing.Design;
  using Quaretix.InShop.DatabaseLayer;
  using System.Data.SqlClient;

	/// <summary>
	/// Orders columns by DisplayIndex ascending. Equal indexes compare as equal, so their relative
	/// order after sorting is not fixed.
	/// </summary>
	internal class ColumnComparer : System.Collections.Generic.IComparer<GridColumn>
	{
		#region IComparer<GridColumn> Members

		public int Compare(GridColumn x, GridColumn y)
		{
			if (x.DisplayIndex == y.DisplayIndex) return 0;
			else if (x.DisplayIndex > y.DisplayIndex) return 1;
			else return -1;
		}

		#endregion
	}
	/// <summary>
	/// Arguments for event SortedColumnChanged. Holds information about
	/// changed Sort column parameters.
	/// </summary>
	public class SortedColumnChangedEventArgs : System.EventArgs
	{
		private int columnIndex;
		private SortDirection sortDirection;
    private string constraintName;

		public SortedColumnChangedEventArgs(int columnIndex,SortDirection sortDirection,
      string constraintName)
		{
			this.columnIndex = columnIndex;
			this.sortDirection = sortDirection;
      this.constraintName = constraintName;
		}

    public string ConstraintName
    {
      get{ return constraintName; }
      set{ constraintName=value; }
    }

		public SortDirection SortDirection
		{
			get{ return sortDirection; }
			set{ sortDirection=value; }
		}

		public int ColumnIndex
		{
			get{ return columnIndex; }
			set{ columnIndex=value;}
		}
	}

    /// <summary>
    /// Provides information about the state in a grid row
    /// </summary>
    public class PaintCellStateBitmapEventArgs
    {
        ///<summary>
        ///Index of painted row
        ///</summary>
        public int State = -1;
        ///<summary>
        ///ID of section for rowHeader
        ///</summary>
        public int RowID = -1;
    }

    /// <summary>
  /// Portion of image that will be drawn in cell is defined with parameters in this class
  /// </summary>
	public class PaintCellBitmapEventArgs : System.EventArgs
	{
		private int imageXPos;
		private int imageYPos;
		private System.Windows.Forms.ImageList imageList=null;
		private int imageIndex;
    private DataGridViewCellPaintingEventArgs e=null;
    private System.Drawing.Rectangle contentBounds;

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="e">DataGridViewCellPaintingEventArgs from standard cell paint</param>
    /// <param name="imageIndex">Index of image in ImageList</param>
    /// <param name="imageList">ImageList</param>
    /// <param name="imageXPos">Relative X position in the picture</param>
    /// <param name="imageYPos">Relative Y position in the picture</param>
		public PaintCellBitmapEventArgs(System.Windows.Forms.DataGridViewCellPaintingEventArgs e,
      int imageIndex,System.Windows.Forms.ImageList imageList,int imageXPos,int imageYPos)
		{
			this.e=e;
			this.imageIndex=imageIndex;
			this.imageXPos=imageXPos;
			this.imageYPos=imageYPos;
			this.imageList=imageList;
      // ContentBounds starts as the whole cell rectangle, and handlers may narrow it. The e
      // argument must be non-null here.
      this.contentBounds = e.CellBounds;
		}

		public int ImageXPos
		{
			get{ return imageXPos; }
			set{ imageXPos=value; }
		}

		public int ImageYPos
		{
      get{ return imageYPos; }
			set{ imageYPos=value; }
		}

		public int ImageIndex
		{
			get{ return imageIndex; }
			set{ imageIndex = value;}
		}
    public System.Windows.Forms.ImageList ImageList
		{
			get{ return imageList; }
			set{ imageList=value; }
		}
    public System.Drawing.Rectangle ContentBounds
    {
      get{ return contentBounds; }
      set{ contentBounds=value; }
    }
    public System.Windows.Forms.DataGridViewCellPaintingEventArgs GridViewCellPaintingEventArgs
    {
      get { return e; }
    }

	}
  /// <summary>
  /// Portion of image that will be drawn in cell is defined with parameters in this class,
  /// instead of Index to image list directly Bitmap image is provided here
  /// </summary>
	public class PaintHeaderCellBitmapEventArgs : System.EventArgs
	{
		private int imageXPos;
		private int imageYPos;
		private System.Windows.Forms.ImageList imageList=null;
    private System.Drawing.Image image;
		private int imageIndex;
    private DataGridViewCellPaintingEventArgs e=null;
    private System.Drawing.Rectangle contentBounds;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="e">DataGridViewCellPaintingEventArgs from standard cell paint</param>
		public PaintHeaderCellBitmapEventArgs(System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
		{
			this.e=e;
      // ContentBounds starts as the whole cell rectangle, and handlers may narrow it. The e
      // argument must be non-null here.
      this.contentBounds = e.CellBounds;
		}


		public int ImageXPos
		{
			get{ return imageXPos; }
			set{ imageXPos=value; }
		}

		public int ImageYPos
		{
      get{ return imageYPos; }
			set{ imageYPos=value; }
		}

		public int ImageIndex
		{
			get{ return imageIndex; }
			set{ imageIndex = value;}
		}
    public System.Windows.Forms.ImageList ImageList
		{
			get{ return imageList; }
			set{ imageList=value; }
		}

    /// <summary>
    /// Image to be drawned in the cell
    /// </summary>
    public System.Drawing.Image Image
    {
      get{ return image;}
      set{ image = value;}
    }

    public System.Drawing.Rectangle ContentBounds
    {
      get{ return contentBounds; }
      set{ contentBounds=value; }
    }
    public System.Windows.Forms.DataGridViewCellPaintingEventArgs GridViewCellPaintingEventArgs
    {
      get { return e; }
    }
	}

  /// <summary>
  /// Provides grid definition capabilities
  /// </summary>
  public class GridDefinition
  {
    private int id; //set this manualy
    private int accountID;//account ID
    private Type collectionClass,collectionItemClass;
    private List<GridColumn> columns;
    private DBEngine dbEngine;
    private AVDataGrid grid;
    private int descriptionTextID=0;
    private bool columnsChanged=false;
    private bool loaded = false;
    private int gridVariation=0;


    /// <summary>
    /// Object can be used as list of columns, then it does not represent AVDataGrid control.
    /// If object represent AVDataGrid control, property Grid must be set to AVDataGrid instance.
    /// </summary>
    /// <param name="grid">Instance of AVDataGrid</param>
    public GridDefinition(AVDataGrid grid)
    {
      this.accountID = -1;
      this.grid = grid;
      this.columns = new List<GridColumn>();
      // The id is the hash of the grid's Name at this moment. The save and load methods recompute
      // it, because Name is often set later.
      this.id = this.grid.Name.GetHashCode();
    }
    /// <summary>
    /// Object represent AVDataGrid control. Typicaly used in GridSetupDialog class
    /// </summary>
    /// <param name="accountID">User account ID</param>
    public GridDefinition(int accountID)
    {
      // No grid is attached here, so ID returns 0. SaveDefinition and RefreshColumns need a grid,
      // because they read its Name.
      this.accountID = accountID;
      this.columns = new List<GridColumn>();
    }

    public int GridVariation
    {
      get{return this.gridVariation;}
      set{this.gridVariation = value; }
    }

    public bool Loaded
    {
      get { return loaded; }
    }

    /// <summary>
    /// Get id. Returns 0 if <see cref="Grid"> property is not set otherwise will return hash of its name.
    /// </summary>
    public int ID
    {
      get
      {
        // This is recomputed on each read, so it follows later changes to the grid's Name. It
        // returns 0 when the definition has no grid.
        return grid != null ? grid.Name.GetHashCode() : 0 ;
      }
    }
    /// <summary>
    /// get or set collection class type
    /// </summary>
    /// <remarks>
    /// This property is not used in this component.
    /// </remarks>
    public Type CollectionClass
    {
      get{ return this.collectionClass;}
      set{ collectionClass = value;}
    }
    /// <summary>
    /// get or set collection item class type
    /// </summary>
    /// <remarks>
    /// This property is not used in this component.
    /// </remarks>
    public Type CollectionItemClass
    {
      get{ return collectionItemClass;}
      set{ collectionItemClass = value;}
    }
    /// <summary>
    /// Get or set text description for the grid.
    /// </summary>
    public int DescriptionTextID
    {
      get{ return descriptionTextID;}
      set{ descriptionTextID = value;}
    }
    /// <summary>
    /// Get or set user/role for this grid definition.
    /// </summary>
    public int AccountID
    {
      get{ return accountID; }
      set{ accountID = value;}
    }
    /// <summary>
    /// Provides list of columns in the grid.
    /// </summary>
    public List<GridColumn> Columns
    {
      get{return columns;}
    }
    /// <summary>
    /// Get or set database engine that will be used to save grid definition to the database.
    /// </summary>
    public DBEngine DBEngine
    {
      get{ return dbEngine; }
      set{ dbEngine = value;}
    }
    /// <summary>
    /// Determines if some column was changed.
    /// </summary>
    public bool ColumnsChanged
    {
      get{ return columnsChanged; }
      set{ columnsChanged = value; }
    }
    /// <summary>
    /// Search for a column with a given index.
    /// </summary>
    /// <param name="columnIndex">Column index</param>
    /// <returns>GridColumn instance or null if no column with that columnIndex was found</returns>
    public GridColumn GetColumnByIndex(int columnIndex)
    {
      // Returns the first column whose Index matches, or null. RefreshColumns never assigns Index,
      // so loaded columns keep Index 0.
      GridColumn col = null;
      if (columns != null)
      {
        foreach (GridColumn column in columns)
          if (column.Index == columnIndex)
          {
            col = column;
            break;
          }
      }
      return col;
    }

    /// <summary>
    /// Save all grid definitions to the database.
    /// </summary>
    /// <exception cref="System.Exception">Generic exception. You should have set property DBEngine before calling this method!</exception>
    /// <returns>True if changes were saved</returns>
    public bool SaveDefinition()
    {
      // A grid is required as well, since its Name and sort state are read here.
      if (dbEngine == null)
        throw new Exception("DBEngine is null! You must set DBEngine property first!");

      // The key is recomputed from the grid's Name on every save, because Name may be assigned
      // after construction. Renaming a grid therefore leaves its stored layouts under the old key.
      id = grid.Name.GetHashCode();//set it here, because you have to set name after call ctor

      // Delete and insert run in one transaction, so a failed insert never leaves the user with a
      // partial layout. Any exception rolls back and returns false instead of propagating.
      dbEngine.BeginTransaction();
      try
      {
        //remove all columns that are saved for this grid
        dbEngine.ExecuteNonQuery("DSG_GridColumnsToAccount_Delete", id, accountID, gridVariation);
        //add columns
        foreach (GridColumn column in columns)
        {
          // One row per column, in list order. The sort-enabled flag is true only for the column
          // whose Index equals the grid's SortedColumn. The direction is stored as "descending",
          // so every direction other than Ascending is saved as true.
          dbEngine.ExecuteNonQuery("DSG_GridColumnsToAccount_Insert",
          id, accountID, column.ID,column.Width, column.Visible, column.DisplayIndex,
          column.Index == grid.SortedColumn, !(grid.SortDirection == SortDirection.Ascending) , gridVariation);
        }

        dbEngine.CommitTransaction();
        return true;
      }
      catch
      {
        dbEngine.RollbackTransaction();
        return false;
      }
    }
    /// <summary>
    /// Load column support for grid.
    /// </summary>
    /// <returns>True if grid definition was updated form database.</returns>
    public bool RefreshColumns()
    {
      if (dbEngine == null)
        throw new Exception("DBEngine is null! You must set DBEngine property first!");
      // With the grid constructor, accountID starts at -1, so AccountID must be assigned before
      // loading or this throws.
      if (id == -1 || accountID == -1)
        throw new Exception("GridID or AccountID property is not set!");

      // The list is cleared before any database access. If loading fails, Columns is left empty or
      // holding only the rows read so far, and the method returns false.
      this.columns.Clear();
      this.id = grid.Name.GetHashCode();


      try
      {
        using (SqlDataReader dr = dbEngine.ExecuteReader("DSG_Grid_GetInfo", this.id))
        {
          // Only the first row is read. If there is no row, CollectionClass and
          // CollectionItemClass keep their previous values.
          if (dr.Read())//read base info
          {
            collectionClass = Type.GetType(Convert.ToString(dr["strCollectionClass"]));
            collectionItemClass = Type.GetType(Convert.ToString(dr["strCollectionItemClass"]));
          }
        }

        using (SqlDataReader dr = dbEngine.ExecuteReader("DSG_GridColumnsToAccount_Get",
         id, accountID, gridVariation))
        {
          // DisplayIndex comes from the order of the result rows, not from a stored value. For
          // example, three rows give 0, 1 and 2.
          int displayIndex = 0;
          while (dr.Read())
          {
            GridColumn column = new GridColumn(this);
            // The DisplayIndex setter raises ColumnsChanged. That is why the flag is reset after
            // the loop.
            column.DisplayIndex = displayIndex++;
            //column.Index is not used!!!
            column.Name = Convert.ToString(dr["strColumnName"]).ToLower();
            column.NameTextID = Convert.ToInt32(dr["intColumnNameTextID"]);
            if (dr["intColumnNameDescID"] == System.DBNull.Value)
              column.DescTextID = 0;
            else
              column.DescTextID = Convert.ToInt32(dr["intColumnNameDescID"]);

            // Stored codes are 0 for left, 1 for center and 2 for right. Any other code falls back
            // to MiddleLeft.
            switch (Convert.ToInt32(dr["intColumnAlignment"]))
            {
              case 0:
                column.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                break;
              case 1:
                column.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                break;
              case 2:
                column.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
                break;
              default:
                column.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
                break;
            }
            column.CanSort = Convert.ToBoolean(dr["bitCanSort"]);
            column.Visible = Convert.ToBoolean(dr["bitVisible"]);
            column.Width = Convert.ToInt32(dr["intWidth"]);
            column.ID = Convert.ToInt32(dr["intID"]);

            column.PropertyFullName = Convert.ToString(dr["strPropertyFullName"]);
            // throwOnError is true and the match ignores case. A type name that cannot be resolved
            // aborts the whole load through the catch below.
            column.PropertyType = Type.GetType(Convert.ToString(dr["strPropertyType"]), true, true);

            // A NULL value means mass replace stays enabled.
            column.MassReplaceDisabled = dr.IsDBNull(dr.GetOrdinal("bitMassReplaceDisabled")) ? false : Convert.ToBoolean(dr["bitMassReplaceDisabled"]);


            // If several rows carry the sort flag, the last one read wins. A true direction bit
            // maps to Descending, matching what SaveDefinition writes.
            if (Convert.ToBoolean(dr["bitSortEnabled"]))
            {
              grid.SortedColumn = column.DisplayIndex;
              grid.SortDirection = Convert.ToBoolean(dr["bitSortDirection"]) ? SortDirection.Descending : SortDirection.Ascending;
            }

            columns.Add(column);
          }
        }

        // This must follow the loop, because assigning DisplayIndex, Visible and Width while
        // loading sets the flag.
        this.columnsChanged = false;//we have just loaded it, so it's not changed yet.
        this.loaded = true;
        return true;
      }
      catch (Exception exc)
      {
        // Failures are only written to the console. Callers see nothing but the false return
        // value.
        System.Console.WriteLine(exc.ToString());
        return false;
      }
    }
  }
 
  /// <summary>
  /// Provides information about the grid column, such as caption, width, align, visible, sortable,...
  /// </summary>
  public class GridColumn
  {
    private int id;
    private int index;
    private int displayIndex;
    private int nameTextID;  // text ID for Column header
    private int nameDescID;
    private string name = string.Empty; 
    private DataGridViewContentAlignment alignment;
    private bool canSort;// if column can be used for sorting
    private string constraintName = string.Empty;
    private bool visible;
    private int width;
    private string propertyFullName = string.Empty;
    private Type propertyType;
    private GridDefinition gridDefinition;
    private bool _MassReplaceDisabled;

    public GridColumn(GridDefinition gridDefinition) 
    {
      this.gridDefinition = gridDefinition;
    }
    /// <summary>
    /// Get or set column index. This property is not used in the whole component!!! DisplayIndex is used instead!
    /// </summary>
    public int Index
    {
      get{return index;}
      set{index = value;}
    }

    /// <summary>
    /// Get or set display index.
    /// </summary>
    public int DisplayIndex
    {
      get{return displayIndex;}
      set
      {
        // The change flag is raised only on a real change, so assigning the same value leaves
        // ColumnsChanged untouched. The owning definition must be non-null whenever the value
        // actually changes.
        if (displayIndex != value)
        {
          displayIndex = value;
          gridDefinition.ColumnsChanged = true;
        }
      }
    }

	/// <summary>
	/// if column is not assigned its content on  massReplace operation.
	/// </summary>
    public bool MassReplaceDisabled
    {
	    get { return this._MassReplaceDisabled; }
	    set { _MassReplaceDisabled = value; }
    }
    
    /// <summary>
    /// Gets or sets text that will be presented in header cell.
    /// </summary>
    public string Name
    {
        get {return name;}
        set { name = value; }
    }
    /// <summary>
    /// Gets or sets text's ID that will be presented in header cell. 
    /// </summary>
    public int NameTextID
    {    
        get {return nameTextID;}
        set { nameTextID = value; }
    }
    /// <summary>
    /// Get or sets a text. This text will be presented in ToolTip for its column in the header when mouse pointer hovers the header cell
    /// </summary>
    public int DescTextID
    {    
      get {return nameDescID;}
      set { nameDescID = value; }
    }
    /// <summary>
    /// Gets or sets alifgnment in the column (both header and cell content)
    /// </summary>
    public DataGridViewContentAlignment Alignment
    {
      get{ return alignment;}
      set{ alignment = value;}
    }
    /// <summary>
    /// Gets or sets if this column will be used for cell content sorting. 
    /// This affects only UI, because this framework is not used for returning data as sorted.
    /// </summary>
    public bool CanSort
    {
      get{ return canSort;}
      set{ canSort = value;}
    }
    /// <summary>
    /// Get or set name of constraint that is associated to expression
    /// </summary>
    public string ConstraintName
    {
      get{ return constraintName;}
      set{ constraintName = value;}
    }
    /// <summary>
    /// Gets or sets visibility of the column.
    /// </summary>
    public bool Visible
    {
      get{return visible;}
      set
      {
        // Same rule as DisplayIndex: only a real change marks the definition as changed.
        if (visible != value)
        {
          visible = value;
          gridDefinition.ColumnsChanged = true;
        }
      }
    }
    /// <summary>
    /// Get or set unique integer ID for this column.
    /// </summary>
    public int ID
    {    
      get{return id;}
      set { id = value; }
    }
    /// <summary>
    /// Get or sets width of the column.
    /// </summary>
    public int Width
    {
      get{return width;}
      set
      {
        // Same rule as DisplayIndex: only a real change marks the definition as changed.
        if (width != value)
        {
          width = value;
          gridDefinition.ColumnsChanged = true;
        }
      }
    }
    /// <summary>
    /// Get or set property full name. It's used to bound column to the collection property.
    /// </summary>
    public string PropertyFullName
    {
      get{return propertyFullName;}
      set{ propertyFullName = value;}
    }
    /// <summary>
    /// Get or set property type. It's used to bound column to the collection property.
    /// </summary>
    public Type PropertyType
		{
      get{ return propertyType;}
      set{ propertyType = value;}
		}
   
  }

  /// <summary>
  /// NumericUpDow that will update its value even if textbox is changed and value is valid (i.e. primary key)
  /// </summary>
  public class PKNumericUpDown : NumericUpDown
  {
    private System.ComponentModel.IContainer components = null;

        public PKNumericUpDown()
        {
            InitializeComponent();            
        }
        public PKNumericUpDown(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        int val;
        // Text that parses as an integer within Minimum..Maximum is committed to Value on every
        // keystroke, not only on validation. Other text is left for the control's normal
        // validation.
        if (Int32.TryParse(this.Text, out val))
        {
            if (val >= this.Minimum && val <= this.Maximum)
            {
                // Setting Value to the number just parsed changes nothing further, so this does
                // not keep re-triggering itself.
                this.Value = val;
            }
        }
    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);

    }
  

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();

    }
  }
  /// <summary>
  /// Combobox shown in the ToolStrip that will properly show its drop down list
  /// </summary>
	public class PKToolStripComboBox : ToolStripComboBox
	{
		private ContextMenuStrip _contextMenuStrip;
		public ContextMenuStrip ContextMenuStrip
		{
			get{ return this._contextMenuStrip; }
			set{ _contextMenuStrip = value; }
			
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// The mouse location is relative to the hosted combo box, so it is converted
				// through that control. Without an assigned menu, a right click shows nothing.
				if( _contextMenuStrip != null)	_contextMenuStrip.Show(this.Control.PointToScreen(e.Location));
			}
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);
		}
    public PKToolStripComboBox() {

    }
	}

  /// <summary>
  /// TextBox that supports a transparent background color
  /// </summary>
  public class MKTransparentTextBox:TextBox
  {
    private System.ComponentModel.IContainer components = null;

    public MKTransparentTextBox()
    {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();  
      // Without this style, WinForms rejects a BackColor with an alpha below 255.
      this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    
  }
  /// <summary>
  /// Generic input query form
  /// </summary>
    public class InputQueryForm : Form
    {
    /// <summary>
    /// ThinPanel that is used to present UI
    /// </summary>
    private AVThinPanel thinPanel;
    /// <summary>
    /// Labeled edit that is used to present UI
    /// </summary>
    protected AVLabeledEdit labeledEdit;
    /// <summary>
    /// Gradient panel used to present UI
    /// </summary>
    protected AVGradientPanel avGradientPanel1;
    /// <summary>
    /// OK button used to present UI
    /// </summary>
    protected System.Windows.Forms.Button btnOK;
    /// <summary>
    /// Calcel button used to present UI
    /// </summary>
    protected System.Windows.Forms.Button btnCancel;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);

    }
    

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
      this.labeledEdit = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.thinPanel = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
      this.avGradientPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnOK
      // 
      this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Enabled = false;
      this.btnOK.Location = new System.Drawing.Point(90, 103);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(81, 22);
      this.btnOK.TabIndex = 1;
      this.btnOK.Text = "ok";
      this.btnOK.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(176, 103);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(81, 22);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // avGradientPanel1
      // 
      this.avGradientPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.avGradientPanel1.Controls.Add(this.labeledEdit);
      this.avGradientPanel1.Controls.Add(this.thinPanel);
      this.avGradientPanel1.DoubleBufferedEnabled = true;
      this.avGradientPanel1.DrawBottomLine = true;
      this.avGradientPanel1.DrawGradient = true;
      this.avGradientPanel1.DrawLeftLine = true;
      this.avGradientPanel1.DrawRightLine = true;
      this.avGradientPanel1.DrawTopLine = true;
      this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
      this.avGradientPanel1.GradientAngle = 90F;
      this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
      this.avGradientPanel1.Image = null;
      this.avGradientPanel1.ImageXPos = 4;
      this.avGradientPanel1.ImageYPos = 3;
      this.avGradientPanel1.Location = new System.Drawing.Point(3, 3);
      this.avGradientPanel1.Name = "avGradientPanel1";
      this.avGradientPanel1.Size = new System.Drawing.Size(255, 91);
      this.avGradientPanel1.TabIndex = 0;
      this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // labeledEdit
      // 
      this.labeledEdit.AcceptsReturn = true;
      this.labeledEdit.AcceptsTab = true;
      this.labeledEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labeledEdit.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.labeledEdit.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.labeledEdit.LabelSpacing = 0;
      this.labeledEdit.LabelText = "AVLabeledEdit";
      this.labeledEdit.Location = new System.Drawing.Point(9, 60);
      this.labeledEdit.MaxLength = 4000;
      this.labeledEdit.Name = "labeledEdit";
      this.labeledEdit.Size = new System.Drawing.Size(218, 21);
      this.labeledEdit.TabIndex = 2;
      this.labeledEdit.TextChanged += new System.EventHandler(this.LabeledEdit_TextChanged);
      this.labeledEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(labeledEdit_KeyDown);
      this.labeledEdit.Leave += new System.EventHandler(this.LabeledEdit_Leave);
      // 
      // thinPanel
      // 
      this.thinPanel.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
      this.thinPanel.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
      this.thinPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.thinPanel.DoubleBufferedEnabled = true;
      this.thinPanel.DrawBottomLine = true;
      this.thinPanel.DrawGradient = true;
      this.thinPanel.DrawLeftLine = true;
      this.thinPanel.DrawRightLine = true;
      this.thinPanel.DrawTopLine = true;
      this.thinPanel.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
      this.thinPanel.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
      this.thinPanel.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
      this.thinPanel.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
      this.thinPanel.GradientAngle = 90F;
      this.thinPanel.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
      this.thinPanel.Image = null;
      this.thinPanel.ImageXPos = 4;
      this.thinPanel.ImageYPos = 3;
      this.thinPanel.Location = new System.Drawing.Point(0, 0);
      this.thinPanel.Name = "thinPanel";
      this.thinPanel.Size = new System.Drawing.Size(255, 19);
      this.thinPanel.TabIndex = 1;
      this.thinPanel.Text = "ThinPanel";
      this.thinPanel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
      // 
      // InputQueryForm
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(259, 132);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.avGradientPanel1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "InputQueryForm";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "InputQueryForm";
      this.avGradientPanel1.ResumeLayout(false);
      this.avGradientPanel1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private System.ComponentModel.IContainer components = null;

    public InputQueryForm()
    {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();
        // Theming runs after InitializeComponent so that it reaches every control the designer
        // created.
        ThemeColorManager.ThemeForm(this);
    }

    private void LabeledEdit_Leave(object sender, EventArgs e)
    {
      // Trimming on Leave means the caller reads the text without surrounding spaces.
      labeledEdit.Text = labeledEdit.Text.Trim();
    }

    private void LabeledEdit_TextChanged(object sender, EventArgs e)
    {
      // OK stays disabled until the text contains at least one non-whitespace character.
      btnOK.Enabled = labeledEdit.Text.Trim()!= string.Empty;
      
    }

    /// <summary>
    /// ThinPanel used for UI
    /// </summary>
    public AVThinPanel ThinPanel
    {
      get{ return thinPanel; }
    }
    /// <summary>
    /// LabeledEdit used for UI
    /// </summary>
    public AVLabeledEdit LabeledEdit
    {
      get{ return labeledEdit; }
    }
    /// <summary>
    /// OK button used for UI
    /// </summary>
    public System.Windows.Forms.Button ButtonOK
    {
      get{ return btnOK; }
    }
    /// <summary>
    /// Cancel button used for UI
    /// </summary>
    public System.Windows.Forms.Button ButtonCancel
    {
      get { return btnCancel; }
    }

    private void labeledEdit_KeyDown(object sender, KeyEventArgs e)
    {
      // The edit accepts Return itself, so AcceptButton would not fire. Enter closes the dialog
      // with OK only when OK is enabled.
      if (e.KeyCode == Keys.Return && btnOK.Enabled)
        this.DialogResult = DialogResult.OK;
    }
  }
}
