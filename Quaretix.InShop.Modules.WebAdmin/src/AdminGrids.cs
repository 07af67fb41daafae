using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Linq.Expressions;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Data.SqlClient;

using Quaretix.InShop;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Drawing.Design;

namespace Quaretix.InShop.Modules.WebAdmin
{
    using ShopManager = Quaretix.InShop.ShopManager.ShopManager;

    internal class ExtendedWebGrid
    {
        /// <summary>
        /// Runs a fixed query on the discussion table, ordered by ID. The query's results come
        /// before the empty table appended afterwards, so they keep their table indexes.
        /// </summary>
        public DataSet FillGrid(int IDParentItem)
        {
            DataTable myDataTable = new DataTable();
            DataMining dMining = new DataMining();
            // The cast requires the current handler to implement IInShopBasePage; any other
            // handler throws InvalidCastException.
            ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
            string sql = @"SELECT intIDDiscItem AS ID, intIDParentItem AS ParentID, strSubject AS Subject, strAuthor AS Author FROM DISC_Discussion ORDER BY intIDDiscItem ASC";
            DataSet data = sm.DBEngine.ExecuteDataset(CommandType.Text, sql);
            data.Tables.Add(myDataTable);
            return data;
        }
    }
    [ToolboxData("<{0}:ExtendedGridView runat=server />")]
    public class ExtendedGridView : GridView
    {
        /// <summary>
        /// Paging and the data source are set at render time, so they override whatever the markup
        /// declared. The page size of 7 matches the one used by the enquiry grid.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
            this.AutoGenerateColumns = false;
            this.AllowPaging = true;
            this.PageSize = 7;
            ExtendedWebGrid WebGrid = new ExtendedWebGrid();
            this.DataSource = WebGrid.FillGrid(1);
            base.Render(writer);
        }
    }
    [ToolboxData("<{0}:Panel runat=server />")]
    public class Panel : System.Web.UI.WebControls.Panel {

        protected override void Render(System.Web.UI.HtmlTextWriter writer){
            // A new grid is rendered before the panel's own output, so it always appears first.
            ExtendedGridView WebGrid = new ExtendedGridView();
            WebGrid.RenderControl(writer);
            this.CreateChildControls();
            base.Render(writer);
        }
    }



	/// <summary>
	/// Argument for event OnCellFillingArgs, procahazi pri tvorbe datove tabulky pro grid
	/// </summary> 
	public class OnCellFillingArgs : EventArgs
	{
		/// <summary>
		/// A CellFilling handler sets Value and ValueAssigned = true to supply the cell itself.
		/// Otherwise the business object's own value is used.
		/// </summary>
		public BaseBusinessObject Item;
		public object Value;
		public bool ValueAssigned;
		public string ColumnName;
	}

	
	public class MyDataTable : DataTable {
		/// <summary>
		/// konstruktor
		/// </summary>
		public MyDataTable() {
		}
	}

	/// <summary>
	/// Trida pro ziskani dat z kolekci do datove tabulky
	/// </summary>
	public class DataMining
	{
		private CellFilling _OnCellFilling;
		/// <summary>
		/// Event notifikuje o tvorbe dat pro datovou tabulku, a umoznuje pridat custom field do vystupo
		/// </summary>
		public event CellFilling OnCellFilling {
			// Lock-free subscribe. If another thread replaced the delegate between the read and
			// the exchange, the loop retries with the new value, so concurrent subscriptions are
			// not lost.
			add
			{
				CellFilling _cellFilling = _OnCellFilling;
				CellFilling _foundedcellFilling;
				CellFilling _compval; ;

				do {
					_foundedcellFilling = _cellFilling;
					_compval = (CellFilling)Delegate.Combine(_foundedcellFilling, value);
					_cellFilling = Interlocked.CompareExchange(ref _OnCellFilling, _compval, _foundedcellFilling);
				}
				while ((object)_cellFilling != (object)_foundedcellFilling);
			}
			// Same retry loop for unsubscribing. Removing a handler that was never added leaves
			// the list unchanged.
			remove
			{
				CellFilling _cellFilling = _OnCellFilling;
				CellFilling _foundedcellFilling;
				CellFilling _compval; ;
				
				do {
					_foundedcellFilling = _cellFilling;
					_compval =  (CellFilling)Delegate.Remove(_foundedcellFilling, value); 
					_cellFilling = Interlocked.CompareExchange(ref _OnCellFilling, _compval, _foundedcellFilling);
				}
				while ((object)_cellFilling != (object)_foundedcellFilling);
			}
		}

		/// <summary>
		/// Metoda @PrepareData - Vypocte a pripravi datovou tabulku v DataMineru
		/// </summary>
		/// <param name="myDataTable">Datova tabulka soucasne objektu webgridu</param>
		/// <param name="IsObjectType">Typ pozadovane kolekce pro naplneni gridu jenz je v prohlizeni</param>
		/// <param name="DataField">Pole z kolekce IsObjectType pozadovane pro prohlizeni</param>
		/// <param name="strFilterData">kriteria pro filtrovani</param>
		/// <returns>Datova tabulka</returns>
		public DataTable PrepareData(DataTable myDataTable, int IsObjectType, string DataField, string strFilterData) {
			// The cast requires the current handler to implement IInShopBasePage.
			ShopManager sm = ((IInShopBasePage)HttpContext.Current.CurrentHandler).ShopManager;
			BasicCollection collection =  sm.BusinessCore.GetCollectionByISObjectType(IsObjectType);
			// No row handler and no paging: every item of the collection is filled.
			return (PrepareData(myDataTable, collection, DataField, strFilterData, null));
		}
		public DataTable PrepareData(DataTable myDataTable, BasicCollection collection, string DataField, string strFilterData, DataRowAssigned rowHandler) {
			// PageSize 0 makes SetRows treat the whole collection as one page.
			return (PrepareData(myDataTable, collection, DataField, strFilterData, rowHandler, 0, 0));
		}
		public DataTable PrepareData(DataTable myDataTable, BasicCollection collection, string DataField, string strFilterData, DataRowAssigned rowHandler, int PageIndex, int PageSize) 
		{
			// Columns must exist before SetRows, because cells are written by column position.
			SetColumn(myDataTable, DataField);
			SetRows(myDataTable, collection, DataField, rowHandler, PageSize, PageIndex);
			if (strFilterData != string.Empty) myDataTable = HelperMethods.FilterDataTable(myDataTable, strFilterData);
			return (myDataTable);
		}
        /// <summary>
        /// Metoda SetColumn pro mod bez pouziti sql dotazu, pro nastaveni datove tabulky pomoci kolekci
        /// </summary>
        /// <param name="myDataTable">Datova tabulka soucasne objektu webgridu</param>
        /// <param name="DataField">Pole, schovana v kolekci vybrana pro zobrazeni jako cell</param>
        /// <returns>Vrati DataTable</returns>
        public DataTable SetColumn(DataTable myDataTable, string DataField)
        {
            myDataTable.Columns.Clear();
            List<string> ColumnName = new List<string>(DataField.Split(','));
            DataColumn column = new DataColumn();
            // A failure such as a duplicate name is swallowed. The columns added before it stay,
            // and the remaining names are skipped.
            try
            {
                for (int col = 0; col < ColumnName.Count; col++)
                {
                    column.ColumnName = ColumnName[col].ToString();
                    myDataTable.Columns.Add(ColumnName[col].ToString());
                }
            }
            catch (Exception e)
            {
                string result = e.ToString();
            }
            return myDataTable;
        }
        /// <summary>
        /// Metoda SetRows pro mod bez pouziti sql dotazu, pro nastaveni datove tabulky pomoci kolekci
        /// </summary>
        /// <param name="myDataTable">Datova tabulka soucasne objektu webgridu</param>
        /// <param name="collection">Kolekce objektu</param>
        /// <param name="DataField">Pole, schovana v kolekci vybrana pro zobrazeni jako cell</param>
        /// <returns>Vrati DataTable</returns>
        public DataTable SetRows(DataTable myDataTable, BasicCollection collection, string DataField) {
			return (SetRows(myDataTable, collection, DataField, null));
		}
        /// <summary>
        /// Metoda SetRows pro mod bez pouziti sql dotazu, pro nastaveni datove tabulky pomoci kolekci
        /// </summary>
        /// <param name="myDataTable">Datova tabulka soucasne objektu webgridu</param>
        /// <param name="collection">Kolekce objektu</param>
        /// <param name="DataField">Pole, schovana v kolekci vybrana pro zobrazeni jako cell</param>
        /// <param name="rowHandler">Delegate pro pretizeni nebo rozsireni logiky DoDataRowAssigement</param>
        /// <returns>Vrati DataTable</returns>
        public DataTable SetRows(DataTable myDataTable, BasicCollection collection, string DataField, DataRowAssigned rowHandler) {
			return (SetRows(myDataTable, collection, DataField, rowHandler, 0, 0));
		}
        
        /// <summary>
        /// Metoda SetRows pro mod bez pouziti sql dotazu, pro nastaveni datove tabulky pomoci kolekci
        /// </summary>
        /// <param name="myDataTable">Datova tabulka soucasne objektu webgridu</param>
        /// <param name="collection">Kolekce objektu</param>
        /// <param name="DataField">Pole, schovana v kolekci vybrana pro zobrazeni jako cell</param>
        /// <param name="rowHandler">Delegate pro pretizeni nebo rozsireni logiky DoDataRowAssigement</param>
        /// <param name="PageSize">velikost stranky z originalniho gridu</param>
        /// <param name="PageIndex">Cislo n-te stranky</param>
        /// <returns>Vrati DataTable</returns>
        public DataTable SetRows(DataTable myDataTable, BasicCollection collection, string DataField, DataRowAssigned rowHandler, int PageSize, int PageIndex) {
			int collectionCount = collection.Count;
			int startRow = 0;
			int endRow = collectionCount - 1;
			myDataTable.Rows.Clear();
			if (PageIndex >= 0 && PageSize>0) {
				startRow = PageIndex * PageSize;
				endRow = ((PageIndex+1)*PageSize)-1;
				if (endRow > (collectionCount-1))
					endRow = (collectionCount - 1);
				if (startRow > (collectionCount - 1))
					startRow = (collectionCount - 1);
			}

            List<string> OP;//object propertys
            string error = string.Empty;
            List<string> DataColum = new List<string>(DataField.Split(','));
            
            string dbg;
            
			collection.First();
			try      {
				// Every item produces a row, and rows outside the page stay blank. The row count
				// therefore equals collection.Count and the filled rows sit at their absolute
				// positions, which is where GridView's own paging over this table looks for them.
				for (int i = 0; i < collection.Count; i++) {
					DataRow row; 
					if( i>=startRow && i<=endRow) {
                        BaseBusinessObject bObject;
                        try {
                            // The cursor is read here and advanced by Next at the end of each
                            // pass. Next runs for skipped indexes too, so the item read always
                            // matches i.
                            bObject = (BaseBusinessObject)collection.CurrentItem();
                        } catch (Exception e) {
                            bObject = null;
                            error = e.Message;
                        }
                       
						row = myDataTable.NewRow();
						if (bObject != null) {
							// Cells are matched to DataField entries by position. A missing
							// property leaves that cell DBNull. Any other exception ends the loop
							// in the outer catch.
							for (int col = 0; col < myDataTable.Columns.Count; col++) {
                                try
                                {
                                    string ColumnSource = DataColum[col].ToString().Trim();
									object value = SetColumnValue(ColumnSource, bObject);
                                    row[myDataTable.Columns[col]] = value;
                                }
                                catch(EPropertyNotFound ex)
                                {
                                    dbg = ex.Message;
                                }
 							}
							// Runs only for rows whose object loaded, after all their cells are
							// filled.
							if (rowHandler != null){
								rowHandler(row);
							}
						}
						else
							row[0] = error;
					} else 
						row = myDataTable.NewRow();

					// Blank rows are added too, so row positions keep matching collection indexes.
					myDataTable.Rows.Add(row);
					collection.Next();
				}
			}
			catch (Exception e) {
				error = e.ToString();
			}

			return (myDataTable);
		}
		/// <summary>
		/// Handlers get the first chance to supply the value. If several are combined, they share
		/// one args object and the last assignment wins. With no handler, or none assigning,
		/// GetValue is used.
		/// </summary>
		private object SetColumnValue(string colName, BaseBusinessObject bObject) {
			if (_OnCellFilling != null) {
				OnCellFillingArgs args = new OnCellFillingArgs();
				args.ColumnName = colName;
				args.Item = bObject;
				_OnCellFilling(args);
				if (args.ValueAssigned == true)
					return args.Value;
				else
					return bObject.GetValue(colName);			
			}
			else 
				return bObject.GetValue(colName);		
		}
	}

	
	public class HelperMethods
	{
		/// <summary>
		/// Metoda FilterDataTable - Filtruje tabulku dat
		/// </summary>
		/// <param name="table">Datova tabulka zdrojovych dat</param>
		/// <param name="filter">Podminka filtru</param>
		/// <returns>Datova tabulka</returns>
		public static DataTable FilterDataTable(DataTable table, string filter) {
			if (table == null)
				return (null);

            DataView dv = new DataView(table);
            //Set a filter/sort on it
            dv.RowStateFilter = DataViewRowState.CurrentRows;
            dv.RowFilter = filter;
            return (dv.ToTable());
		}

		/// <summary>
		/// Escapes a value for use inside a quoted RowFilter LIKE pattern. The wildcards and
		/// brackets are wrapped in brackets and single quotes are doubled, e.g. "50%" becomes
		/// "50[%]" and "O'Neil" becomes "O''Neil". The caller adds the surrounding quotes and any
		/// wildcards.
		/// </summary>
		public string EscapeLikeValue(string valueWithoutWildcards)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < valueWithoutWildcards.Length; i++)
			{
				char c = valueWithoutWildcards[i];
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append("[").Append(c).Append("]");
				else if (c == '\'')
					sb.Append("''");
				else
					sb.Append(c);
			}

			return sb.ToString();
		}

        /// <summary>
        /// Metoda GetObjectIDByParameter - Zjisti ID Objektu
        /// </summary>
        /// <param name="parameter">Hlada se jmeno parametru</param>
        /// <returns>Vrati string s hodnotou objektu</returns>
        public static string GetObjectIDByParameter(string parameter)
        {
            // A missing parameter makes the indexer return null, and the ToString call then throws
            // NullReferenceException.
            return HttpContext.Current.Request.QueryString[parameter].ToString();
        }

		public string RemoveDiacritics(string s)
		{
			// FormD splits accented letters into a base letter plus combining marks. Dropping the
			// NonSpacingMark characters keeps only the base letters, e.g. "č" becomes "c". The
			// result is not recomposed.
			s = s.Normalize(NormalizationForm.FormD);
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < s.Length; i++)
			{
				if (CharUnicodeInfo.GetUnicodeCategory(s[i]) != UnicodeCategory.NonSpacingMark)
					sb.Append(s[i]);
			}

			return sb.ToString();
		}


	}

    #region ---- DevelopmentAdminGrids Controls ----

    /// <summary>
    /// Grid that fills from Sql when it is set, and otherwise from the collection with sorting and
    /// paging. Sql takes precedence.
    /// </summary>
    [ToolboxData("<{0}:AdminGrid runat=server />")]
    public class AdminGrid : GridView
    {
        string _sql = string.Empty;
        protected ShopManager _shopManager = null;
        protected BasicCollection _collection = null;
        string _showFields = string.Empty;

        public string Sql
        {
            get { return _sql; }
            set {_sql = value; }
        }
        public string ShowFields { 
            get {return _showFields;}
            set { _showFields = value; } 
        }
        public BasicCollection collection
        {
            get { return _collection; }
            set { _collection = value; }
        }
        public ShopManager shopManager
        {
            get { return _shopManager; }
        }

        /// <summary>
        /// Fetched lazily from the page, which must implement IInShopBasePage. Called in OnInit so
        /// ApplySorting can use it later.
        /// </summary>
        protected void ensureShopManager()
        {
            if (_shopManager == null)
                _shopManager = ((IInShopBasePage)this.Page).ShopManager;
        }

        private DataTable getDataTable(string sql)
        {
            ensureShopManager();
	        DataSet ds = _shopManager.DBEngine.ExecuteDataset(CommandType.Text, sql);
			// Only the first result table is shown.
			return ds.Tables[0];
		}

        bool _AutoBindColumns = true;
        public bool AutoBindColumns
        {
            get { return _AutoBindColumns; }
            set { _AutoBindColumns = value; }
        }
        /// <summary>
        /// Acts only when DataSource is a DataTable, adding one BoundField per column with the
        /// column name as header. These fields get no SortExpression, so ChangeHeaders adds no
        /// indicator to them.
        /// </summary>
        protected virtual void BoundColumns()
        {
            /* bind the columns explicit so that we can change the HeaderText including sort indicator */
            if (_AutoBindColumns & !(DataSource == null) & DataSource is DataTable)
            {
                DataTable table = DataSource as DataTable;
                Columns.Clear();
                BoundField bf;
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    bf = new BoundField();
                    bf.HeaderText = table.Columns[i].ColumnName;
                    bf.DataField = table.Columns[i].ColumnName;
                    Columns.Add(bf);
                }
            }
        }
        /// <summary>
        /// Metoda ChangeHeaders - Pridava header do sortovani
        /// </summary>
        /// <param name="headerRow">Nove hodnoty jmen tabulky</param>
		private void ChangeHeaders(GridViewRow headerRow) {
			if (headerRow != null) {				
				for (int i = 0; i < headerRow.Cells.Count; i++) {
					if (headerRow.Cells[i] is DataControlFieldCell) {
						DataControlField dcf = ((DataControlFieldCell)headerRow.Cells[i]).ContainingField;

						// remove the sort indicator
						Regex reg = new Regex(@"\s(\u25bc|\u25b2)");
						dcf.HeaderText = reg.Replace(dcf.HeaderText, "");
						
						// add the sort indicator if this field has a SortExpression defined
						if (this.AllowSorting)
                        {
							if (!string.IsNullOrEmpty(dcf.SortExpression))
							{
								if (!string.IsNullOrEmpty(this.CurrentSortExpression) && dcf.SortExpression == this.CurrentSortExpression)
								{
									if (this.CurrentSortDirection == SortDirection.Ascending)
										dcf.HeaderText += " ▲";
									else
										dcf.HeaderText += " ▼";
								}
							}
						}
					}
				}
			}
		}
        
        #region ---- Column evaluating ----

        //-------------------------------------------------
		//Metoda evaluateComputedColumns
		//Pokud v rozdetenem gridu je nutne nastavit a pridat radky 
        //tak se pouziva tato metoda
		//--
		protected virtual void evaluateComputedColumns(DataRow rowData){
		}
		//Metoda DoDataRowAssigned zajistuje pridavani sloupcu bez lokalnich modu dat
		protected void DoDataRowAssigned(DataRow rowData) {
			evaluateComputedColumns(rowData);
		}

        #endregion ---- Column evaluating ----


        #region ---- Event CellFilling using ----

        /// <summary>
        /// Obsluha eventu DataMining_OnCellFilling - Pokud se stane event CellFilling soucasne tridy DataMining. Meni se sobektove pole
        /// </summary>
        /// <param name="args">Ukazatel na model webgridu</param>
		private void DataMining_OnCellFilling(OnCellFillingArgs args){
			object value;
			args.ValueAssigned = OnSetColumnValue(args.Item, args.ColumnName, out value);
			args.Value = value;
		}
        /// <summary>
        /// Metoda OnSetColumnValue @Protected pretizeni z odlisneho modelu - Jiz uvedene v obslude DataMining_OnCellFilling
        /// </summary>
        /// <param name="bObject">Objektove pole, ktere se meni</param>
        /// <param name="ColumnName">Sloupce vybrane soucasnym objektem</param>
        /// <param name="value">Vracena hodnota delegovaneho pretizeni</param>
        /// <returns>Boolean</returns>
		protected virtual bool OnSetColumnValue(BaseBusinessObject bObject, string ColumnName, out object value) {
			value = null;	
			return (false);
		}

        #endregion ---- Event CellFilling using ----
		

        #region ---- Pomocne metody pro funkcnost Wbegridu ----

        /// <summary>
        /// Metoda getDataTable - Slouzi k ziskani datove tabulky pro grid
        /// </summary>
        /// <param name="collection">Pro aktialni objekt</param>
        /// <returns>Nove hodnoty jmen tabulky</returns>
		private DataTable getDataTable(BasicCollection collection)
		{
			// A new DataMining is created on every call, so the handler subscription never
			// accumulates across calls.
			DataTable myDataTable = new DataTable();
			DataMining Data = new DataMining();
			Data.OnCellFilling+=new CellFilling(DataMining_OnCellFilling);
			
			//sorting
			ApplySorting(collection);

			collection.PageSize = this.PageSize;
			// With paging, only the current page's rows get values. Without paging, the whole
			// collection is filled.
			if (AllowPaging == true)
				Data.PrepareData(myDataTable, collection, _showFields, "", DoDataRowAssigned, this.PageIndex, this.PageSize);
			else
				Data.PrepareData(myDataTable, collection, _showFields, "", DoDataRowAssigned);
			return (myDataTable);
		}

		protected override void LoadControlState(object savedState)
		{
			base.LoadControlState(savedState);		
		}
		

        #endregion ---- Pomocne metody pro funkcnost Wbegridu ----


        /// <summary>
        /// Metoda OnLoad @Override - Pri vytvoreni objectu, vytvori data
        /// </summary>
        /// <param name="e">Argument udalosti</param>
        protected override void OnLoad(EventArgs e)        
        {
            //Zpracovani inicialnich promenych ovladaciho prvku. Bez pouziti kolekce z prvku
            base.OnLoad(e);
            // The Sql path assigns the data source without binding.
            if (!string.IsNullOrEmpty(_sql))
            {
                DataSource = getDataTable(_sql);
            }
            else
            {
                if (_collection != null)
                {
                    this.DataSource = _collection;
                    this.DataSource = getDataTable(_collection);
                    BoundColumns();
                    // The first DataBind creates HeaderRow, and ChangeHeaders then edits the field
                    // headers. The second DataBind renders the edited headers.
                    DataBind();
                    ChangeHeaders(HeaderRow);
                    DataBind();
                }
            }
        }
        /// <summary>
        /// Metoda ApplySorting - Provede razeni pomoci pole
        /// </summary>
        /// <param name="collection">Na aktualni objekt</param>
        private void ApplySorting(BasicCollection collection)
        {
            // With no sort stored in ViewState, falls back to GridView's own SortExpression and
            // SortDirection. An expression with no matching constraint leaves the collection's
            // existing ordering untouched.
            if(AllowSorting){
                if (string.IsNullOrEmpty(this.CurrentSortExpression))
                {
                    this.CurrentSortExpression = SortExpression;
                    this.CurrentSortDirection = SortDirection;
                }
                if (!string.IsNullOrEmpty(this.CurrentSortExpression))
                {
                    ConstraintDef cons = _shopManager.BusinessCore.Config.GetConstraint(this.CurrentSortExpression);
                    if (cons != null)
                    {
                        collection.DynamicSql.Ordering.Clear();
                        Ordering ordering = new Ordering(cons); 
                        ordering.IsDesc = CurrentSortDirection == SortDirection.Descending;
                        collection.DynamicSql.Ordering.Add(ordering);
                    }
                }
            }
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
        protected override int CreateChildControls(System.Collections.IEnumerable dataSource, bool dataBinding)
        {
            return base.CreateChildControls(dataSource, dataBinding);
        }


        /// <summary>
        /// Handlers are wired in OnInit so they exist before postback events are raised.
        /// </summary>
        protected override void OnInit(EventArgs e) { 
            base.OnInit(e);
            ensureShopManager();
            this.Sorting += new GridViewSortEventHandler(AdminGrid_Sorting);
            this.PageIndexChanging += new GridViewPageEventHandler(AdminGrid_PageIndexChanging);
        }

		/// <summary>
		/// Kept in ViewState so it survives postbacks. It is never null, because it is initialised
		/// to an empty string.
		/// </summary>
		public string CurrentSortExpression {
			get {	
			    if (this.ViewState["SortExpression"] == null)
				   this.ViewState["SortExpression"] = string.Empty; 
				return (string)this.ViewState["SortExpression"];
			}

			set {
				this.ViewState["SortExpression"] = value;
			}
	    }

		/// <summary>
		/// Returns null when unset.
		/// </summary>
		public string PreviousSortExpression {
			get {
				if (this.ViewState["PreviousSortExpression"] == null)
                    this.ViewState["PreviousSortExpression"] = null;
				return (string)this.ViewState["PreviousSortExpression"];
			}

			set {
				this.ViewState["PreviousSortExpression"] = value;
			}
		}

		/// <summary>
		/// Plain field, not ViewState, so it resets to Ascending on every request.
		/// </summary>
		private SortDirection _CurrentSortDirection = SortDirection.Ascending;
		public SortDirection CurrentSortDirection {
			get { 
                return _CurrentSortDirection; 
            }			
			set {  
                _CurrentSortDirection = value; 
            }
		}
		
        /// <summary>
        /// Metoda AdminGrid_Sorting @private - Slouzi pro sortovani sloupcu
        /// </summary>
        /// <param name="sender">Objekt, ktery byl zavolan, pravdepodobne target</param>
        /// <param name="e">Udalost</param>
        private void AdminGrid_Sorting(object sender, GridViewSortEventArgs e) {
			if (this.PreviousSortExpression == e.SortExpression) {
                e.SortDirection = SortDirection.Descending;
                this.PreviousSortExpression = null;
			}
			else 
			    this.PreviousSortExpression = e.SortExpression;
			this.CurrentSortExpression = e.SortExpression;
			this.CurrentSortDirection = e.SortDirection;
			this.DataSource = this._collection;
			this.DataSource = getDataTable(_collection);
			BoundColumns();
            // Headers are edited using the HeaderRow from the earlier binding, before the rebind.
            ChangeHeaders(this.HeaderRow);
            DataBind();
		}

        /// <summary>
        /// Metoda AdminGrid_PageIndexChanging @private - Zmena stranek
        /// </summary>
		private void AdminGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			// PageIndex must be set first, because getDataTable fills the rows of the current
			// page.
			this.PageIndex = e.NewPageIndex;
			this.DataSource = this._collection;
			this.DataSource = getDataTable(_collection);
			BoundColumns();
			DataBind();
		}
    }

    /// <summary>
    /// Model pro implementace ctekoveho serveru pro naplneni web gridu
    /// </summary>
    [ToolboxData("<{0}:DrawDataGridView runat=server />")]
    public class DrawDataGridView : GridView {

        /* Property */
        string _ColumnsName = string.Empty;
        [Bindable(true)]
        [Category("Data")]    	
        public string ColumnsName {
            get{
                return _ColumnsName;
            }
            set {
                _ColumnsName = value;
            }
        }
        string _RowsName = string.Empty;
        [Bindable(true)]
        [Category("Data")]  
        public string RowsName {
            get {
                return _RowsName;
            }
            set {
                _RowsName = value;
            }
        }
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            base.Render(writer);
        }
        protected override void CreateChildControls() {
            base.CreateChildControls();
        }
        /// <summary>
        /// The pager's page; the grid binds its rows at render.
        /// </summary>
        protected override void OnPageIndexChanging(GridViewPageEventArgs e) {
            PageIndex = e.NewPageIndex;
        }
    }

    /// <summary>
    /// Model pro implementace ctekoveho serveru pro naplneni web gridu
    /// </summary>
    [ToolboxData("<{0}:DrawDetailsView runat=server />")]
    public class DrawDetailsView : DetailsView
    {
        /* Property */
        string _ColumnsName = string.Empty;
        [Category("Data")]
        [Bindable(true)]
        public string ColumnsName {
            get { 
                return _ColumnsName;
            }
            set {
                _ColumnsName = value;
            }
        }
        string _RowsName = string.Empty;
        [Bindable(true)]
        [Category("Data")]
        public string RowsName {
            get {
                return _RowsName;
            }
            set {
                _RowsName = value;
            }
        }
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
        }
    }

    /// <summary>
    /// Model pro implementace ctekoveho serveru pro naplneni web gridu
    /// </summary>
    [ToolboxData("<{0}:DrawTreeView runat=server />")]
    public class DrawTreeView : TreeView
    {
        /* Property */
        string _ColumnsName = string.Empty;
        [Category("Data")]
        [Bindable(true)]
        public string ColumnsName
        {
            get { 
                return _ColumnsName; 
            }
            set
            { 
                _ColumnsName = value; 
            }
        }
        string _RowsName = string.Empty;
        [Bindable(true)]
        [Category("Data")]
        public string RowsName {
            get {
                return _RowsName; 
            }
            set { 
                _RowsName = value; 
            }
        }
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            base.Render(writer);
        }
        protected override void CreateChildControls() {
            base.CreateChildControls();
        }
    }

    #endregion ---- DevelopmentAdminGrids Controls ----

}
