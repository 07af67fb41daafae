/*
 * Loads and refreshes a codebook's data grid, keeps the master edit forms it opened in step with
 * it, turns stored filter definitions into dynamic-SQL filter trees, and builds the print menus.
 * DoPrepareData and RefreshGrid run the virtual PrepareData hook, resize the grid and its per-row
 * text cache, and notify every tracked edit form through openedForms when the row count changes.
 * Filters are loaded through a FilterManager shared via the infrastructure hashtable, and
 * ProcessLevelToCollection walks each filter's levels recursively into the collection's
 * FilterRoot. CreatePrintButtons must create printButton and removeTemplateButton before
 * LoadPrintTemplates adds saved template entries to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Printing;
using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.DatabaseLayer;

using Quaretix.InShop.Designer.Codebooks.Properties;

namespace Quaretix.InShop.Designer.Codebooks
{
	public partial class BaseCodebook : UserControl
	{
        public virtual void PrepareGUI()
        {
			// The detail-panel menu item is created only once, guarded by the null check, so
			// repeated PrepareGUI calls do not register duplicate menu entries; the filter toolbar
			// is prepared on every call whether or not the detail area is enabled.
			if (_canShowDetailClientArea)
			{
             if (tsmiShowHideDetailPanel == null)
             {
                 tsmiShowHideDetailPanel = new ToolStripMenuItem(Infrastructure.LanguageManager.GetString(this, "MenuShowHideDetailPanel"));
                 tsmiShowHideDetailPanel.Click += tsMenuShowHideDetailPanel_Click;
                 Infrastructure.ModuleManager.AddMenuItem(new MenuItemInfo(ModuleID, 123456L, 2147483646L, 100000, tsmiShowHideDetailPanel) { Visibility = MenuItemVisibility.Permanent });
             }
			}
            FilterToolbarControl.PrepareGUI();   
        }
        #region Public methods
        /// <summary>
        /// Provadi nacteni dat
        /// </summary>
        protected void DoPrepareData()
        {
            // The wait cursor is reset in the finally block, so it is restored even when
            // infrastructure is null and the method returns early without loading anything.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (infrastructure != null)
                    infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo", new object[] { infrastructure.LanguageManager.GetString(728) });
                else
                    return;

                // Lets the UI process pending messages so the status text set above can repaint
                // before the possibly long PrepareData call blocks the thread.
                Application.DoEvents();

                PrepareData();
                // Open edit forms are told about the new data after every load, whatever the row
                // count; RefreshGrid notifies them only when the count changes.
                DataCollectionChanged();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Nacte data do ciselnikove kolekce
        /// </summary>
        public virtual void PrepareData()
        {
        }

        /// <summary>
        /// Vraci musterform pro editaci
        /// </summary>
        /// <param name="editorMode">Jakym zpusobem vystup oteviram</param>
        /// <returns></returns>
        public virtual MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            // The base codebook has no edit form; derived codebooks return one for the given mode
            // and row index.
            return null;
        }

        public virtual void PrepareMasterEditForm(MasterEditForm frm)
        {
            try
            {
                // Hooking FormClosed and ObjectUpdatedEvent lets the codebook react when the form
                // closes or saves an object; the events are attached on each call, so preparing
                // the same form twice attaches the handlers twice.
                frm.FormClosed += MasterEditFormClosed;
                frm.ObjectUpdatedEvent += MasterEditForm_ObjectUpdatedEvent;

                // The client control must implement IMasterEditControl, otherwise the cast throws
                // InvalidCastException, which is logged and rethrown below; an empty or null
                // CurrentWindowText keeps the form's existing caption.
                if (!String.IsNullOrEmpty(((IMasterEditControl)frm.ClientUserControl).CurrentWindowText))  // zmeni se text v zavislosti na tom jake zavdali tam program C nebo UPD, atd.
                    frm.Text = ((IMasterEditControl)frm.ClientUserControl).CurrentWindowText;

                // Only Edit-mode forms are tracked, and IndexOf keeps a form from being added
                // twice; GetOpenedMasterForm, FinalizeCodebook and the language and currency
                // handlers all rely on this list.
                if (frm.EditorMode == EditorModes.Edit)
                    if(openedForms.IndexOf(frm) == -1)
                        openedForms.Add(frm);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Zrusi vsechny controly pro control ktery je v controlCollection
        /// </summary>
        /// <param name="controlCollection"></param>
        private void DisposeAllControls(Control.ControlCollection controlCollection)
        {
            // Depth-first: each control's children are disposed before the control itself.
            foreach (Control ctrl in controlCollection)
            {
                DisposeAllControls(ctrl.Controls);
                ctrl.Dispose();
            }
        }

        /// <summary>
        /// Zmena vybraneho objektu na kodbooku
        /// </summary>
        /// <param name="dataCollection"></param>
        /// <param name="newIndex"></param>
        public virtual void EditedIndexChanged(SortedCollection dataCollection, int newIndex)
        {
            try
            {
                // Nothing happens for an empty grid, an index outside 0..Rows.Count-1, or a row
                // that is already selected; the last case avoids re-scrolling and re-selecting on
                // repeated notifications for the same row.
                if (dgGrid.Rows.Count == 0 || newIndex >= dgGrid.Rows.Count || newIndex < 0 || dgGrid.Rows[newIndex].Selected)
                    return;

                // Acts only when the collection passed in matches this codebook's own collection
                // and the index is within it, so selection changes coming from forms bound to
                // another collection are ignored.
                if (this.dataCollection != null &&
                    this.dataCollection.CompareTo(dataCollection) &&
                    newIndex <= this.dataCollection.Count - 1)
                {
                    dgGrid.ClearSelection();

                    if (!(dgGrid.RowCount < newIndex))
                    {
                        // Scrolling before selecting brings the row to the top of the view; for
                        // example, newIndex 40 makes row 40 the first displayed row.
                        dgGrid.FirstDisplayedScrollingRowIndex = newIndex;
                        dgGrid.Rows[newIndex].Selected = true;
                    }
                    UpdateToolbar();
                }
            }
            catch (Exception exc)
            {
                // Errors are logged but not rethrown, so a failed selection sync does not
                // interrupt the caller.
                ProtocolSender.Instance.LogException(exc, infrastructure);
            }
        }

        /// <summary>
        /// invaliduje a odstrani z pameti objekt, toto lze volat pokud se v masterformu udela zmena editovaneho objektu. tim se v gridu 
        /// </summary>
        /// <param name="rowIndex"></param>
        public void RemoveItemFromGridCache(int rowIndex)
        {
            // With the cache disabled gridCache is null, so the early return also keeps the length
            // check below from dereferencing null.
            if (!useGridCache)
                return;

            if (rowIndex < gridCache.Length && rowIndex >= 0)
            {
                // Clearing the cached row text and invalidating the row makes the grid redraw that
                // row from the edited object instead of showing stale strings.
                gridCache[rowIndex] = null;
                DataGrid.InvalidateRow(rowIndex);
            }
        }

        /// <summary>
        /// nazev operace v modal dialogu
        /// </summary>
        public virtual string ModalWindowCaption
        {
            get
            {
                // Falls back to an empty string when no infrastructure is attached; derived
                // codebooks override this for their own caption.
                if (infrastructure != null)
                    return infrastructure.LanguageManager.GetString(259);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Nazev okna codebooku
        /// </summary>
        public virtual string WindowCaption
        {
            get
            {
                if (infrastructure != null)
                    return infrastructure.LanguageManager.GetString(259);
                else
                    return string.Empty;
            }
        }

        private void ProcessMouseDownClick()
        {
            try
            {
                // Outside a modal dialog a click opens the selected item for editing, but only
                // while the Edit button is enabled; inside a modal dialog it accepts the dialog by
                // setting its DialogResult to OK.
                if (masterModalDialog == null)
                {
                    if (btnEdit.Enabled)
                        EditItem();
                }
                else
                    masterModalDialog.DialogResult = System.Windows.Forms.DialogResult.OK;

            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, Infrastructure);
                throw;
            }
        }

        /// <summary>
        /// Types whose cached entries RefreshAllData should also drop; null means none.
        /// </summary>
        protected virtual Type[] getAllDataTypes()
        {
            return null;
        }

        /// <summary>
        /// zajistuje obnovu dat v zdrojovem systemu, povinne obnovuje data pouze v pripade ze je collection opravdu refreshovano z db.
        /// pokud je vracen datovy zdroj z cache, tak je problem obnovit skutecna data. pro tyto pripady je nutne overrinout tuto metodu
        /// po implementaci nacteni dat by se mela volat metoda Refresh.
        /// </summary>
        public virtual void RefreshAllData()
        {
            Type[] allTypes = getAllDataTypes();

            // z cashe se zda tak odstranit vybrany datovy zdroj
            if (dataCollection != null)
            {
                // Cache entries are keyed as "$$__<type name>__", removed in lower- and upper-case
                // form; for a collection type "A.B.Items" the keys are "$$__a.b.items__" and
                // "$$__A.B.ITEMS__", and the configured sub-item class name is removed in lower
                // case only.
                if (dataCollection.BasicCollection != null)
                {
                    string gt = dataCollection.BasicCollection.GetType().ToString();
                    string nextgt = gt.ToLower();

                    // Requires infrastructure to be set, since it is used here without a null
                    // check.
                    infrastructure.CacheManager.RemoveAllByObjectType(string.Format("$$__{0}__", nextgt));
                    infrastructure.CacheManager.RemoveAllByObjectType(string.Format("$$__{0}__", gt.ToUpper()));

                    string subItemClassName = dataCollection.BasicCollection.GetConfig().SubItem;

                    infrastructure.CacheManager.RemoveAllByObjectType(string.Format("$$__{0}__", subItemClassName.ToLower()));
                }
            }

            // The extra types from getAllDataTypes are purged both from the cache manager and from
            // the collection cache by sub-item type.
            if (allTypes != null) {
                infrastructure.CacheManager.RemoveAllByObjectTypes(allTypes);
                BasicCollection.RemoveFromCacheBySubitemTypes(allTypes, infrastructure.BusinessCore);
            }

            // nutne obnovit
            RefreshGrid();
        }

        /// <summary>
        /// obnova gridu, tato funkce neprovadi obnovu samotneho zdroje dat, pouze obnovi vzhled gidu
        /// </summary>
        public virtual void RefreshGrid()
        {
            if (dataCollection != null)
            {
                // The count before Refresh is kept so that open edit forms are notified only when
                // the refresh added or removed rows.
                int tempCount = dataCollection.Count;
                dataCollection.Refresh();

                // Setting RowCount from the collection keeps the grid row count equal to the
                // collection count, which GetItemFromCollection and RemoveItemFromGridCache index
                // into.
                dgGrid.RowCount = dataCollection.Count;
                // The cache gets one empty slot per row; this drops all previously cached row
                // text, so rows are rebuilt from the refreshed data, for example after a language
                // or currency change.
                if (useGridCache)
                    gridCache = new string[dgGrid.RowCount][];
                else
                    gridCache = null;

                dgGrid.Refresh();
                UpdateToolbar();

                // Selection handling and the record-count display run after every refresh, since
                // the selected row may now point at a different object.
                DoGridSelectionChanged();
                if (tempCount != dataCollection.Count)
                    DataCollectionChanged();
            }
        }

        private void DataCollectionChanged()
        {
            // Each tracked edit form is told that the collection it navigates has changed.
            foreach (MasterEditForm frm in openedForms)
                frm.DataCollectionChanged();
        }

        /// <summary>
        /// Nastavi focus na grid. Vybere prvni polozku.
        /// </summary>
        public void FocusGrid()
        {
            // Only the first row is selected when rows exist; an empty grid just receives focus.
            if (dgGrid.RowCount > 0)
                dgGrid.Rows[0].Selected = true;
            dgGrid.Focus();
        }

        public MasterModalDialog MasterModalDialog
        {
            get { return masterModalDialog; }
            set
            {
                masterModalDialog = value;
            }
        }

        protected void DoGridSelectionChanged()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Without infrastructure nothing is shown or called; the finally block still runs
                // but only restores the cursor when infrastructure and the grid data are
                // available.
                if (infrastructure == null)
                    return;

                infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "UpdateStatusLabelInfo", new object[] { infrastructure.LanguageManager.GetString(728) });
                Application.DoEvents();

                // GridSelectionChanged is the hook derived codebooks override; any exception from
                // it is logged here and not rethrown.
                GridSelectionChanged();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
            finally
            {
                if (infrastructure != null && infrastructure.InterModuleMethodInvoker != null && DataCollection != null && DataGrid != null && DataGrid.SelectedRows != null)
                {
                    // Reports the total number of records and the number of selected rows, for
                    // example 120 and 1, after every selection change, including one that failed.
                    infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{C24814E8-9D31-457d-9C64-5C9665ADB07E}"), "ShowRecordsCount", new object[] { DataCollection.Count, DataGrid.SelectedRows.Count });
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Nastala zmena vybraneho elementu v gridu s daty. Obnovi informace v toolbaru.
        /// </summary>
        public virtual void GridSelectionChanged()
        {
        }

        public virtual BaseBusinessObject GetItemFromCollection(int index)
        {
            // Valid indexes run from 0 to Count-1; with 5 items, index 5 or -1 returns null rather
            // than throwing.
            if (this.dataCollection != null && index >= 0 && index <= this.dataCollection.Count - 1)
                return (BaseBusinessObject)dataCollection[index];
            else
                return null;
        }

        /// <summary>
        /// Vraci otevreny masterform s editaci zadaneho objektu
        /// </summary>
        /// <param name="primaryKeyID">Primarni klic </param>
        /// <returns></returns>
        public MasterEditForm GetOpenedMasterForm(int primaryKeyID)
        {
            // Returns the first Edit-mode form whose current object has the given primary key, or
            // null if none is open for it.
            MasterEditForm result = null;
            foreach (MasterEditForm frm in openedForms)
            {
                // The form's DataCollection item at its Index must be a BaseBusinessObject,
                // otherwise the cast throws.
                if (frm.EditorMode == EditorModes.Edit && ((BaseBusinessObject)frm.DataCollection[frm.Index]).PrimaryKey == primaryKeyID)
                {
                    result = frm;
                    break;
                }
            }

            return result;
        }

		/// <summary>
		/// Metoda pro inicializaci codebooku, volana ihned pote co je codebook vlozen do ModuleContaineru.
		/// </summary>
		public virtual void InitializeCodebook()
		{
            // Settings are loaded before the print templates saved for this machine and user.
            LoadSettings();
            LoadPrintTemplates();
		}

		/// <summary>
		/// Metoda volana pri odstraneni codebooku z containeru
		/// </summary>
		public virtual void FinalizeCodebook()
		{
            // Settings are saved before the edit forms are disposed.
            SaveSettings();

            if (openedForms.Count > 0)
            {
                // Forms are disposed from last to first and the list is cleared afterwards, so no
                // disposed form stays tracked.
                for (int i = openedForms.Count - 1; i >= 0; i--)
                {
                    MasterEditForm frm = openedForms[i];
                    frm.Dispose();
                    frm = null;
                }

                openedForms.Clear();
            }

		}

		/// <summary>
		/// Metoda zajistujici aplikaci zmeny aktivniho jazyka do jiz otevrenych form editace a  prepsani dat v gridu 
		/// </summary>
		/// <param name="language">Aktivni jazyk</param>
		public virtual void ActiveLanguageChanged(Language language)
		{
			// Each open edit form updates its own texts first; RefreshGrid then rebuilds the grid
			// cache, so cached cell text in the old language is discarded.
			foreach (MasterEditForm frm in openedForms)
				((IMasterEditControl)frm.ClientUserControl).ActiveLanguageChanged();

			RefreshGrid();
		}

		/// <summary>
		/// Metoda zajistuje, zmenu vychoziho kurzu aplikace. 
		/// </summary>
		/// <param name="currency">Novy vychozi kurz</param>
		public virtual void DefaultCurrencyChanged(Currency currency)
		{
			// Same order as the language change: forms first, then a grid refresh that drops
			// cached cell text formatted for the old currency.
			foreach (MasterEditForm frm in openedForms)
				((IMasterEditControl)frm.ClientUserControl).DefaultCurrencyChanged();

			RefreshGrid();
		}

		/// <summary>
		/// Metoda volana po smazani polozky
		/// </summary>
		public virtual void OnItemDeleted()
		{
		}

		/// <summary>
		/// Vrati vybranou polozku v datasource.
		/// </summary>
		/// <returns>Instance vybrane objektu. NULL pokud neni vybrana zadna polozka.</returns>
		public virtual object GetSelectedObject()
		{
			// Only the first selected row is used when several are selected; no selection returns
			// null.
			if (DataGrid.SelectedRows.Count == 0) return null;

			return GetItemFromCollection(DataGrid.SelectedRows[0].Index);
		}
		#endregion
        #region Filters

        /// <summary>
        /// A codebook without a module ID uses no filters, so the list is set to null and nothing
        /// is loaded.
        /// </summary>
        private void LoadFilters()
        {
            // pokud se filtry nepouzivaji, pak se nenacitaji
            if (moduleID == Guid.Empty)
            {
                filters = null;
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // nejdrive nacteme filtry z KN_CD_Filters_Filters jsou pouze Local tzn. pouze pripojeny uzivatel v danem modulu 

                FilterManager filterManager = (FilterManager)infrastructure.GetObjectFromHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager);

                // One FilterManager is shared through the infrastructure hashtable; the first
                // codebook that needs it creates and stores it, later ones reuse it.
                if (filterManager == null)
                {
                    filterManager = new FilterManager(infrastructure);
                    infrastructure.SetObjectToHashtable(DesignerInfrastructure.ObjectIdentifier.FilterManager, filterManager);
                }

                List<Filter> localFilters = new List<Filter>();
                localFilters = filterManager.GetFilters(moduleID);

                // Each listed filter is loaded again by its ID to get the full filter; an empty
                // result leaves filters null rather than an empty list, which SetFilterNames
                // passes on as null.
                if (localFilters.Count > 0)
                {
                    filters = new List<Filter>();

                    foreach (Filter flt in localFilters)
                        filters.Add(filterManager.GetFilter(flt.ID));
                }
                else
                    filters = null;

                SetFilterNames();

                // zde je reseno nacitani rychlych filtru
                List<Filter> fastFiltersList = filterManager.GetFastFilters(moduleID);
                List<FastFilter> fastFilters = new List<FastFilter>();

                // nastaveni prefixu pro key
                string prefix = getTextKeyPrefix();
                // Fast filter captions are looked up under the key "<codebook
                // type>.FastFilter.<filter name>", e.g. "OrdersCodebook.FastFilter.Today" for a
                // filter named Today; a missing or empty translation falls back to the filter
                // name.
                foreach (Filter flt in fastFiltersList)
                {
                    string text = Infrastructure.LanguageManager.GetString("Normal", prefix + "FastFilter." + flt.Name);
                    if (String.IsNullOrEmpty(text))
                        text = flt.Name;

                    FastFilter newFastFilter = new FastFilter(filterManager.GetFilter(flt.ID), text);
                    fastFilters.Add(newFastFilter);
                }

                FastFilters = fastFilters;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private string getText(string key, string defValue)
        {
            // Returns defValue when there is no infrastructure or language manager, or when the
            // translation is null or empty.
            if (Infrastructure != null && Infrastructure.LanguageManager != null)
            {
                string val = Infrastructure.LanguageManager.GetString(this, "Normal", key);
                if (String.IsNullOrEmpty(val))
                    return defValue;

                return val;
            }
            else
                return defValue;
        }

        private Filter createFilterForPeriod(Period period)
        {
            // A null period yields a null filter.
            if (period == null)
                return null;

            // Builds one AND level with two DateCreated conditions, from inclusive and to
            // exclusive, so a period from the 1st to the 8th matches records created on the 1st
            // through the 7th.
            Filter flt = new Filter();
            flt.AccountID = 0;

            FilterLevel level = new FilterLevel();
            level.LogicalOperator = EnumLogicalOperator.AND;

            // prvni podminka
            SelectCondition fromCondition = new SelectCondition();
            fromCondition.Constraint = new Constraint();
            fromCondition.Constraint.ConstraintName = "DateCreated";
            fromCondition.Constraint.DataType = typeof(DateTime);
            fromCondition.SearchOperator = EnumSearchOperator.HIGHEREQUAL;
            fromCondition.Value = period.from;

            level.SelectConditions.Add(fromCondition);

            // druha podminka
            SelectCondition toCondition = new SelectCondition();
            toCondition.Constraint = new Constraint();
            toCondition.Constraint.ConstraintName = "DateCreated";
            toCondition.Constraint.DataType = typeof(DateTime);
            toCondition.SearchOperator = EnumSearchOperator.LESS;
            toCondition.Value = period.to;

            level.SelectConditions.Add(toCondition);

            flt.Levels.Add(level);

            return flt;
        }

        private String getTextKeyPrefix()
        {
            // Uses the runtime type name, so a derived codebook gets its own prefix, e.g.
            // "OrdersCodebook.".
            string result = this.GetType().Name;
            result += ".";
            return result;
        }

        private void SetFilterNames()
        {
            // The filter control receives only the names, in the same order as filters, so a
            // position in its list matches a position in filters.
            if (filters == null)
                ftcFilter.Filters = null;
            else
            {
                List<string> names = new List<string>();

                foreach (Filter flt in filters)
                    names.Add(flt.Name);

                ftcFilter.Filters = names;
            }
        }

        private EnumBindOperator GetEnumBindOperator(EnumLogicalOperator logicalOperator)
        {
            // NAND and NOR map to AND and OR here; the negation itself is added as a separate NOT
            // node in ProcessLevelToCollection.
            switch (logicalOperator)
            {
                case EnumLogicalOperator.AND:
                    return EnumBindOperator.AND;
                case EnumLogicalOperator.NAND:
                    return EnumBindOperator.AND;
                case EnumLogicalOperator.OR:
                    return EnumBindOperator.OR;
                case EnumLogicalOperator.NOR:
                    return EnumBindOperator.OR;
                default:
                    return EnumBindOperator.AND;
            }
        }

        private EnumCompareOperator GetEnumCompareOperator(EnumSearchOperator searchOperator)
        {
            // Several search operators share a compare operator: STARTSWITH uses LIKE with a
            // pattern built later, OLDER and YOUNGER become LESS and HIGHEREQUAL against a
            // computed date, NOTDEFINED becomes ISNULL, and anything unlisted falls back to
            // ISEQUAL.
            switch (searchOperator)
            {
                case EnumSearchOperator.NONEQUAL:
                    return EnumCompareOperator.NONEQUAL;
                case EnumSearchOperator.LESS:
                    return EnumCompareOperator.LESS;
                case EnumSearchOperator.LIKE:
                    return EnumCompareOperator.LIKE;
                case EnumSearchOperator.HIGHER:
                    return EnumCompareOperator.HIGHER;
                case EnumSearchOperator.HIGHEREQUAL:
                    return EnumCompareOperator.HIGHEREQUAL;
                case EnumSearchOperator.LESSEQUAL:
                    return EnumCompareOperator.LESSEQUAL;
                case EnumSearchOperator.STARTSWITH:
                    return EnumCompareOperator.LIKE;
                case EnumSearchOperator.OLDER:
                    return EnumCompareOperator.LESS;
                case EnumSearchOperator.YOUNGER:
                    return EnumCompareOperator.HIGHEREQUAL;
                case EnumSearchOperator.NOTDEFINED:
                    return EnumCompareOperator.ISNULL;
                default:
                    return EnumCompareOperator.ISEQUAL;
            }
        }

        protected void ApplyFilterToCollection(Filter filter, BasicCollection collection)
        {
            // A null parent makes top-level levels attach directly to the collection's FilterRoot.
            ProcessLevelToCollection(filter.Levels, collection, null);
        }

        private void ProcessLevelToCollection(BindingList<FilterLevel> levels, BasicCollection collection, FilterBindOperator parentBind)
        {
            foreach (FilterLevel level in levels)
            {
                // child holds this level's group, so child levels attach under it.
                FilterBindOperator child = null;
                FilterBindOperator groupParent;

                // Sibling levels all attach to the same parent, the root for top-level levels or
                // the enclosing group for child levels.
                if (parentBind == null)
                    groupParent = collection.DynamicSql.FilterRoot;
                else
                    groupParent = parentBind;

                // For NAND and NOR a NOT node is inserted and the AND or OR group is placed under
                // it, so NAND becomes NOT(AND(...)).
                if (level.LogicalOperator == EnumLogicalOperator.NAND
                    || level.LogicalOperator == EnumLogicalOperator.NOR)
                {
                    FilterBindOperator notParent = groupParent.AddFilterOperator(EnumBindOperator.NOT);
                    groupParent = notParent;
                }

                // The group is kept in child, so following levels in the same loop stay under the
                // original parent or root.
                child = groupParent.AddFilterOperator(GetEnumBindOperator(level.LogicalOperator));

                foreach (SelectCondition condition in level.SelectConditions)
                {
                    // Each condition's constraint is looked up by name in the business
                    // configuration, and the new value is added to this level's group.
                    WhereFilterValue li = child.AddFilterValue(infrastructure.BusinessCore.Config.GetConstraint(condition.Constraint.ConstraintName));
                    li.CompareOperator = GetEnumCompareOperator(condition.SearchOperator);

                    // For LIKE, a literal % is escaped first and only then are ? and * turned into
                    // _ and %, so the user's wildcards are not escaped; " a*b?% " becomes
                    // "%a%b_[%]%", and an empty or blank value becomes "%".
                    if (condition.SearchOperator == EnumSearchOperator.LIKE && condition.Value.GetType() == typeof(String))
                    {
                        string val = condition.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*', '%');
                        if (val == string.Empty)
                            val = "%";
                        else
                            val = "%" + val + "%";

                        li.Value = val;
                    }
                    else if (condition.SearchOperator == EnumSearchOperator.STARTSWITH && condition.Value.GetType() == typeof(String))
                    {
                        // STARTSWITH is escaped in the same way but only gets a trailing %, so
                        // "ab*" becomes "ab%%".
                        string val = condition.Value.ToString().Trim().Replace("%", "[%]").Replace('?', '_').Replace('*', '%');
                        if (val == string.Empty)
                            val = "%";
                        else
                            val = val + "%";

                        li.Value = val;
                    }
                    else if (condition.SearchOperator == EnumSearchOperator.OLDER)
                    {
                        // The value must be a boxed Double or the cast throws; 30 becomes
                        // "DateAdd(day, -30, GetDate())", compared with LESS as mapped above.
                        li.Value = "DateAdd(day, " + (-(Double)condition.Value).ToString() + ", GetDate())";
                    }
                    else if (condition.SearchOperator == EnumSearchOperator.YOUNGER)
                    {
                        // Builds the same date expression as OLDER, e.g. 7 gives "DateAdd(day, -7,
                        // GetDate())", compared with HIGHEREQUAL.
                        li.Value = "DateAdd(day, " + (-(Double)condition.Value).ToString() + ", GetDate())";
                    }
                    else
                        li.Value = condition.Value;
                }

                if (level.ChildLevels.Count > 0)
                {
                    // Child levels are attached under this level's group, so they nest inside it
                    // rather than sitting beside it.
                    ProcessLevelToCollection(level.ChildLevels, collection, child);
                }
            }
        }

        private void ftcFilter_OnActivateFilterClicked(object sender, bool buttonState)
        {
            try
            {
                // Reloads the data with the new filter state, then updates the selection and
                // record-count display; any failure is logged, not rethrown.
                DoPrepareData();
                DoGridSelectionChanged();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, infrastructure);
            }
        }

        private void CheckConstraints()
        {
            // The stored procedure's scalar result is converted to int; ConstraintExists is true
            // only when it equals 1, and a null result converts to 0 and gives false.
            int res = Convert.ToInt32(infrastructure.DbEngine.ExecuteScalar("DSG_Filters_ModuleConstraintsExists", moduleID));

            ftcFilter.ConstraintExists = res == 1;
        }
        #endregion

        #region Printing

        private void CreatePrintButtons()
        {
            // The flag is set before any check, so the buttons are never attempted again even when
            // the codebook does not support printing or has no templates.
            if (printButtonsCreated)
                return;

            printButtonsCreated = true;

		    // The IPrint interface is looked up by its full name before casting, so codebooks
		    // without it skip printing entirely.
		    if (GetType().GetInterface("Quaretix.InShop.Designer.Modules.IPrint") != null && ((IPrint)this).SupportPrinting)
            {
                List<PrinterTemplate> printTemplates = ((IPrint)this).GetPrintTemplates();
                if (printTemplates == null)
                    return;

                // An empty template list adds no print button, which leaves printButton and
                // removeTemplateButton unset.
                if (printTemplates.Count > 0)
                {
                    tsToolStrip.Items.Add(new ToolStripSeparator());

                    printButton = new ToolStripDropDownButton();
                    printButton.Image = Resources.printer;
				    printButton.Text = Infrastructure.LanguageManager.GetString(1772); // Tisk
				    printButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

                    printStrip = new System.Windows.Forms.ToolStripMenuItem();
                    printStrip.Image = Resources.printer;
                    printStrip.Text = Infrastructure.LanguageManager.GetString(1772);
                    (printStrip as System.Windows.Forms.ToolStripMenuItem).DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Right;

				    tsToolStrip.Items.Add(printButton);

				    for (int i = 0; i < printTemplates.Count; ++i)
				    {
				        // Each template gets two menu items carrying the same template in Tag: one
				        // in the toolbar drop-down and one in printStrip, which is later placed in
				        // the context menu.
				        ToolStripMenuItem item = new ToolStripMenuItem(printTemplates[i].TemplateName,
				            printTemplates[i].Image != null ? printTemplates[i].Image : Resources.printer);
				        item.Tag = printTemplates[i];
				        item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				        item.Click += printButton_Click;
				        item.TextImageRelation = TextImageRelation.ImageBeforeText;
				        printButton.DropDownItems.Add(item);

                            item = new ToolStripMenuItem(printTemplates[i].TemplateName,
                                printTemplates[i].Image != null ? printTemplates[i].Image : Resources.printer);
                            item.Tag = printTemplates[i];
                            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                            item.Click += printButton_Click;
                            item.TextImageRelation = TextImageRelation.ImageBeforeText;
                            (printStrip as System.Windows.Forms.ToolStripMenuItem).DropDownItems.Add(item);
				    }

				    // The own-template entry is added to both menus, each with its own caption,
				    // and both use the same click handler.
				    ToolStripMenuItem itemx = new ToolStripMenuItem("Podle vlastní šablony...",
				        Resources.printer);
                    itemx.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				    itemx.Click += printButtonByOwnTemplate_Click;
				    itemx.TextImageRelation = TextImageRelation.ImageBeforeText;
				    printButton.DropDownItems.Add(itemx);

                    itemx = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(2670),
                        Resources.printer);
                    itemx.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    itemx.Click += printButtonByOwnTemplate_Click;
                    itemx.TextImageRelation = TextImageRelation.ImageBeforeText;
                    (printStrip as System.Windows.Forms.ToolStripMenuItem).DropDownItems.Add(itemx);

				    printButton.DropDownItems.Add(new ToolStripSeparator());

				    // The add-template and remove-template entries exist only in the toolbar
				    // drop-down; saved templates are added under removeTemplateButton by
				    // AddItemToPrintMenu.
				    itemx = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(3510), // pridat sablonu
				        Resources.btnAddProperty);
				    itemx.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				    itemx.Click += AddOwnPrintButtonTemplate_Click;
				    itemx.TextImageRelation = TextImageRelation.ImageBeforeText;
				    printButton.DropDownItems.Add(itemx);

                    removeTemplateButton = new ToolStripMenuItem(infrastructure.LanguageManager.GetString(3511), //odstranit sablonu
				        Resources.btnDeleteProperty);
				    removeTemplateButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				    removeTemplateButton.TextImageRelation = TextImageRelation.ImageBeforeText;
				    printButton.DropDownItems.Add(removeTemplateButton);

				    printButton.DropDownItems.Add(new ToolStripSeparator());

                    // printStrip is added to the context menu only when that menu already has
                    // items, after a separator.
                    if (printStrip != null && ContextMenuStrip.Items.Count > 0)
                    {
                        ContextMenuStrip.Items.Add(new ToolStripSeparator());
                        ContextMenuStrip.Items.Add(printStrip);
                    }

                }            
            }
        }

       /// <summary>
        /// Nacte z KN nastavení
        /// </summary>
        private void LoadPrintTemplates()
        {
            try
            {
                // Templates are stored per machine and per Windows user under a section named
                // after the codebook type, as a single string separated by semicolons.
                if (infrastructure.SQLConfig.ValueExists(String.Format(CONFIG_SECTION_NAME, GetType().Name),
                                    String.Format(CONFIG_PRINT_TEMPLATE_COMPUTER_USER, Environment.MachineName, Environment.UserName)))
                {

                    String templates = infrastructure.SQLConfig.ReadString(String.Format(CONFIG_SECTION_NAME, GetType().Name),
                                                          String.Format(CONFIG_PRINT_TEMPLATE_COMPUTER_USER, Environment.MachineName, Environment.UserName));

                    // Empty parts, such as the one after a trailing ';', are skipped by
                    // AddItemToPrintMenu; this path needs CreatePrintButtons to have created
                    // printButton and removeTemplateButton first.
                    foreach (String temp in templates.Split(';'))
                        AddItemToPrintMenu(temp);

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// vyrobi itemy na printmenu
        /// </summary>
        /// <param name="fullFileName"></param>
        private void AddItemToPrintMenu(string fullFileName)
        {
            try
            {
                if (String.IsNullOrEmpty(fullFileName))
                {
                    return;
                }

                PrinterTemplate template = new PrinterTemplate();

                // Paths longer than 46 characters are shortened to the first 3 characters, "..."
                // and the last 40, also 46 in all; a 60-character path keeps characters 0-2 and
                // 20-59.
                String shortName = fullFileName.Length > 46 ? fullFileName.Substring(0, 3) + "..." + fullFileName.Substring(fullFileName.Length - 40) : fullFileName;

                ToolStripMenuItem item = new ToolStripMenuItem(shortName);
                item.Click += removeTemplateFromMenu_Click;
                // The remove entry and the print entry get the same generated key in
                // AccessibleName and the full path in AccessibleDescription, which ties the two
                // items to each other and to the file.
                item.AccessibleName = Guid.NewGuid().ToString();
                item.AccessibleDescription = fullFileName;

                var itemprint = new ToolStripMenuItem(shortName);
                itemprint.Click += printWithTemplateFromMenu_Click;
                itemprint.AccessibleName = item.AccessibleName;
                itemprint.AccessibleDescription = fullFileName;

                // The remove entry goes under the remove-template submenu, and the print entry
                // goes straight into the print drop-down.
                removeTemplateButton.DropDownItems.Add(item);
                printButton.DropDownItems.Add(itemprint);
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, Infrastructure);
                throw;
            }
        }
        #endregion
    }
}
