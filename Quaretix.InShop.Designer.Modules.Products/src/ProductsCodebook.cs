/*
 * Lists the products of one catalogue level in a grid and adds product editing, pricing and file
 * handling on top of the base codebook. PrepareData builds a SortedCollection from the level's
 * products after applying the first-character, unsorted, changed and fast filters. Grid row
 * indices then map straight into DataCollection, which cell values, tooltips and mass actions
 * read. Mass actions walk DataGrid.SelectedRows, change and save each product, then call
 * RefreshGrid, which also reloads the per-user column styles. One lazily created SQLFileSystem is
 * shared by picture tooltips and file deletion. SetSyncStructure must run before PrepareData
 * enables its menu items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Designer.Modules.PropertiesSettings;
using System.Linq;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Most members override BaseCodebook hooks, so the base class decides when they run. The
    /// public handlers are wired to the filter toolbar, the record menu and the grid context menu.
    /// </summary>
    public class ProductsCodebook : BaseCodebook
    {
        /// <summary>
        /// Raised only by ReloadObjectDetail. Subscribers get the object cast with as, so an object
        /// that is not a Product arrives as a null product.
        /// </summary>
        public event EventHandler<ProductEventArgs> OnReloadDetailNeeded;
        /// <summary>
        /// The product field is public and writable. Every handler of one raise gets the same
        /// instance, so a handler that replaces the field changes what later handlers see.
        /// </summary>
        public class ProductEventArgs : EventArgs
        {
            public Product product;
            public ProductEventArgs(Product product)
            {
                this.product = product;
            }
        }

        /// <summary>
        /// Raised by ShowProductDetail, which runs both after a user selection change and at the
        /// end of every PrepareData. Subscribers therefore refresh their product detail after
        /// reloads as well as on clicks.
        /// </summary>
        public event EventHandler OnGridSelectionChanged;
        /// <summary>
        /// {0} is the machine name and {1} the user name, so machine PC1 with user user1 gives
        /// ProductsSettings_PC1_user1.
        /// </summary>
        private const string PRODUCTS_SETTINGS_COMPUTER_USER_KEY = "ProductsSettings_{0}_{1}";
        /// <summary>
        /// Filled with the user first and the machine second, so the same login gives
        /// PriceSorting_user1_PC1.
        /// </summary>
        private const string PRICE_SORTING_USER_PC = "PriceSorting_{0}_{1}";

        /// <summary>
        /// The level whose products are listed. PrepareData does nothing while it is null.
        /// DeleteItem, ApplyUnSortedFilter, LoadFirstChars, GridMenuOpen and the sorted-view toggle
        /// read it directly, so it has to be set before any of them run. Comparing its Type with
        /// EnumLevelType.ROOT separates the whole assortment from a category.
        /// </summary>
        private Level sourceLevel;
        /// <summary>
        /// Its selected node's LevelTag names the level or department for the removal actions. The
        /// sorted-view toggle selects its first node when the codebook is outside the root level.
        /// </summary>
        private AVCategoryTreeView categoryTreeView;
        /// <summary>
        /// Maps a column name to its style and is built by LoadProductsSettings. It stays null
        /// until some settings text has been read, and DataGrid_CellPainting then applies nothing.
        /// </summary>
        private Dictionary<string, DataGridViewCellStyle> cellStyles;
        private bool priceSorting = true;
        /// <summary>
        /// Resolves the caption through the language manager, and gives an empty string while
        /// Infrastructure is not yet assigned.
        /// </summary>
        public override string ModalWindowCaption
        {
            get
            {
                if (Infrastructure != null)
                    return Infrastructure.LanguageManager.GetString(640);
                return string.Empty;
            }
        }

        public AVCategoryTreeView CategoryTreeView
        {
            get { return categoryTreeView; }
            set { categoryTreeView = value; }
        }

        public Level SourceLevel
        {
            get { return sourceLevel; }
            set { sourceLevel = value; }
        }

        /// <summary>
        /// GetMasterEditFormForEdit creates this type with sourceLevel as the only constructor
        /// argument. CloneFiles casts the form's control back to ProductsCodebookEdit, so this type
        /// and that cast have to stay in step.
        /// </summary>
        private readonly System.Type CLIENT_USER_CONTROL_TYPE = typeof(ProductsCodebookEdit);

        /// <summary>
        /// Created on first use by ShowPicture, DeleteProductFile, DeleteProductUrlReferences or
        /// DoDeletePage, then kept. The files one method loads into it, or clears from it, are the
        /// ones the next method sees.
        /// </summary>
        private SQLFileSystem sqlFileSystem = null;

        /// <summary>
        /// Holds the last settings text read. It is replaced only when the config value exists, so
        /// a later load without the value parses the earlier text again.
        /// </summary>
        private string productsSettings = string.Empty;

        /// <summary>
        /// menu, menuAll and mDeleteFromDep are the record-menu items created in SetSyncStructure.
        /// PrepareData sets their enabled state on each reload.
        /// </summary>
        private ToolStripItem menu = null;
        private ToolStripItem menuAll = null;
        private ToolStripItem mDeleteFromDep = null;
        /// <summary>
        /// Set by CellValueNeeded for each name cell it fills, and read only within that same call.
        /// </summary>
        private int langAttrsType = 0;
        /// <summary>
        /// Primary key of the product whose files are currently loaded in sqlFileSystem for
        /// tooltips. 0 means no product has been loaded yet.
        /// </summary>
        private int LastImg = 0;
        /// <summary>
        /// Primary key of the last selected product. GridSelectionChanged writes it and PrepareData
        /// uses it to reselect that product after a reload. A value of 0 is treated as nothing to
        /// restore.
        /// </summary>
        private int LastSelectedItem = 0;

        /// <summary>
        /// Settings are already read here, before PrepareGUI. The first painted grid therefore uses
        /// stored styles when the SQL configuration is available at construction.
        /// </summary>
        public ProductsCodebook()
        {
            ExportFileName = "PRODUCT";
            ImportFileName = "PRODUCT";
            DragAndDropEnabled = true;
            DragName = "PRODUCT";
            // When the toolbar asks for its first character, the handler restores the stored value
            // from the module's config section.
            FilterToolbarControl.OnLoadFirstChar += FilterToolbarControl_OnLoadFirstChar;
            ShowDetailClientArea = false;
            // Bitmap painting is routed into DataGrid_CellPainting, which is where the stored
            // per-column styles are applied to cells.
            DataGrid.OnPaintCellBitmap += DataGrid_OnPaintCellBitmap;
            LoadProductsSettings();
            HelpTopic = @"katalog\katalog.html";
        }

        /// <summary>
        /// Builds the single fast filter "catalogue number starts with".
        /// </summary>
        private List<FastFilter> createFastFilters()
        {
            // The structure is one Filter holding one FilterLevel holding one SelectCondition. No
            // search value is set here; only the column constraint, its type and the operator are
            // fixed.
            List<FastFilter> list = new List<FastFilter>();

            Filter frw = new Filter();

            FilterLevel flvl = new FilterLevel();
            // With a single condition in the level, the OR operator has no effect. It only matters
            // if more conditions are added to this level.
            flvl.LogicalOperator = EnumLogicalOperator.OR;

            SelectCondition cond = new SelectCondition();
            cond.Constraint = new Constraint();
            cond.Constraint.ConstraintName = "ProductCatalogueNumber";
            cond.Constraint.DataType = typeof(string);
            cond.SearchOperator = EnumSearchOperator.STARTSWITH;

            flvl.SelectConditions.Add(cond);

            frw.Levels.Add(flvl);

            FastFilter ffiltr = new FastFilter(frw, "Kat. č. začíná");

            list.Add(ffiltr);

            return list;
        }
    /// <summary>
    /// Assigned in PrepareGUI from AukroBaseModule.GetAukroczProvider. Until then AukroProvider
    /// returns null.
    /// </summary>
    AuctionProvider aukroProvider = null;
        public Quaretix.InShop.Modules.Aukro.AuctionProvider AukroProvider
        {
            get
            {
                return aukroProvider;
            }
        }

        /// <summary>
        /// Reads the per-user column styles and the price-sorting flag from the SQL configuration.
        /// It runs from the constructor and again on every RefreshGrid, so a stored change takes
        /// effect on the next refresh. Any failure is logged and leaves the styles that were read
        /// up to that point.
        /// </summary>
        private void LoadProductsSettings()
        {
      // section and key are declared outside the try so the catch can put them in the log entry.
      string section = string.Empty;
      string key = string.Empty;
      // i starts at 1 and becomes the entry index only once parsing begins. A logged i of 1 can
      // therefore mean a failure before parsing or a failure at the second entry.
      int i = 1; int j = 0;
            try
            {
        // Without infrastructure or SQL configuration nothing is read. cellStyles keeps its
        // current value, and priceSorting keeps true or the last value read.
        if ((InstanceInfo.Infrastructure != null) && (InstanceInfo.Infrastructure.SQLConfig != null))
                {
          // GetType() gives the runtime type, so a subclass reads and writes its own section. For
          // this class the section is Modules.GUI.Codebooks.ProductsCodebook.
          section = string.Format("Modules.GUI.Codebooks.{0}", this.GetType().Name);
          // Styles are stored per machine and user, so each workstation login keeps its own grid
          // colouring.
          key = string.Format(PRODUCTS_SETTINGS_COMPUTER_USER_KEY, System.Environment.MachineName, System.Environment.UserName);
          if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, key))
          {
            productsSettings = InstanceInfo.Infrastructure.SQLConfig.ReadString(section, key);
          }
          if (!string.IsNullOrEmpty(productsSettings))
          {
            // A fresh dictionary on each load drops styles that are no longer in the text. When
            // the text is empty, the previous dictionary stays in use.
            cellStyles = new Dictionary<string, DataGridViewCellStyle>();

            // The stored settings are a ';'-separated list of columns. Each column is
            // '/'-separated as name/?/font/fore colour/back colour. arr[1] is never read. An entry
            // with fewer than five parts throws here, which ends the whole loop in the catch
            // below.
            string[] cols = productsSettings.Split(new char[] { ';' });

            for (i = 0; i < cols.Length; i++)
            {
              // For the entry "price/1/f/Red/", arr[0] is "price", arr[3] is "Red" and arr[4] is
              // empty, so only the fore colour is set for the price column.
              string[] arr = cols[i].Split(new char[] { '/' });

              DataGridViewCellStyle cs = new DataGridViewCellStyle();

              cs.Font = MSHelper.Instance.ValueToFont(arr[2]);

              // An empty part leaves that colour unset in the style, so the grid's own colour
              // shows for that property.
              if (!string.IsNullOrEmpty(arr[3]))
              {
                cs.ForeColor = Color.FromName(arr[3]);
                // Color.FromName does not fail on an unknown name; it returns a colour whose
                // ToArgb() is 0. An 8-character value that is not a known colour name is then read
                // as ARGB hex, so "FF0000FF" becomes #FF0000FF (opaque blue).
                if ((arr[3].Length == 8) && (Color.FromName(arr[3]).ToArgb()==0))
                  cs.ForeColor = System.Drawing.ColorTranslator.FromHtml("#" + arr[3]);
              }

              if (!string.IsNullOrEmpty(arr[4]))
              {
                cs.BackColor = Color.FromName(arr[4]);
                // The back colour follows the same name-then-hex rule, so "FFFFFF00" gives opaque
                // yellow.
                if ((arr[4].Length == 8) && (Color.FromName(arr[4]).ToArgb() == 0))
                  cs.BackColor = System.Drawing.ColorTranslator.FromHtml("#" + arr[4]);
              }

              // Dictionary.Add throws on a repeated column name. The remaining entries are then
              // skipped, and cellStyles keeps only the styles added before the duplicate.
              cellStyles.Add(arr[0], cs);
            }
          }
          // This key puts the user name before the machine name, the reverse of the styles key
          // above. Keep that order, or existing stored values will no longer be found.
          key = string.Format(PRICE_SORTING_USER_PC, System.Environment.UserName, System.Environment.MachineName);
          // A stored value is read on every load, so a change to it takes effect at the next
          // RefreshGrid.
          if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(section, key))
          {
            priceSorting = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(section, key);
          }
          else
          {
            // On first use the setting is written as false, so priceSorting ends up false even
            // though the field starts as true.
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(section, key, false);
            // ApplyChanges commits the new default at once, so the next load finds the value and
            // takes the read branch.
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
            priceSorting = false;
          }
        }
            }
            catch (Exception ex)
            {
        // i is logged so the failing settings entry can be identified. j is never changed from 0.
        ProtocolSender.Instance.LogException(ex,InstanceInfo.Infrastructure,"section:" + section + ", key" + key + ", productsSettings" + productsSettings + ", i:" + i + ", j:" + j );
            }
        }

        /// <summary>
        /// The base sync items come first. The extra item is appended after them and asks the
        /// Exchange module to run UploadStore.
        /// </summary>
        protected override void ShowSyncMenu()
        {
            base.ShowSyncMenu();

            ToolStripMenuItem it = new ToolStripMenuItem("Aktualizace stavu skladu");
            it.Click += mItemUploadStore_Click;
            SyncDropDown.DropDownItems.Add(it);
        }

        /// <summary>
        /// The default only raises OnReloadDetailNeeded, and only when it has subscribers; being
        /// virtual, a subclass can replace this.
        /// </summary>
        protected virtual void ReloadObjectDetail(BaseBusinessObject obj)
        {
            if (OnReloadDetailNeeded != null)
                OnReloadDetailNeeded(this, new ProductEventArgs(obj as Product));
        }

        /// <summary>
        /// Maps grid column names to the filter constraints used when filtering by that column.
        /// </summary>
        protected override string[] getConstraintNames(string colName)
        {
            // Names are matched exactly and in lower case, so "endprice" maps to
            // ProductPriceManager. Any other name, including "EndPrice", falls through to the base
            // mapping.
            switch (colName.ToString())
            {
                case "cataloguenumber":
                    return new string[] { "ProductCatalogueNumber" };
                case "name":
                    return new string[] { "ProductName" };
                case "endpricewithvat":
                    return new string[] { "ProductPriceWithVatManager" };
                case "endprice":
                    return new string[] { "ProductPriceManager" };
            }
            return base.getConstraintNames(colName);
        }

        private void mItemUploadStore_Click(object sender, System.EventArgs e)
        {
            // The call goes through the inter-module invoker by module and method name, so nothing
            // here depends on the Exchange module's types.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "UploadStore");
        }

        private void DataGrid_OnPaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            // The wrapped cell-painting arguments are unpacked so the styling method can read the
            // column and row indices.
            DataGrid_CellPainting(sender, e.GridViewCellPaintingEventArgs);
        }

        private void DataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (cellStyles == null)
                    return;
                // The header column (index -1) and unnamed columns are left alone.
                if ((DataGrid == null) || (e == null) || (e.ColumnIndex < 0) || (DataGrid.Columns[e.ColumnIndex].Name == null))
                    return;

                // This instance is discarded when TryGetValue succeeds. The cell then shares the
                // style object stored in cellStyles with every other cell of that column.
                DataGridViewCellStyle cs = new DataGridViewCellStyle();

                // Only columns named in the stored settings get a style. Every other column keeps
                // the grid default.
                if (cellStyles.TryGetValue(DataGrid.Columns[e.ColumnIndex].Name, out cs))
                {
                    DataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style = cs;
                }
            }
            catch (Exception ex)
            {
                // Cell details are logged when available so a failing cell can be located. The
                // exception never leaves the paint handler.
                if (e != null)
                    ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure, "ColumnIndex: " + e.ColumnIndex + ", RowIndex: " + e.RowIndex + ", Value: " + e.Value);
                else
                    ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Wired to the sorted-view toggle in PrepareGUI, and only when the codebook is not modal.
        /// </summary>
        public void FilterToolbarControl_OnViewSortedClick(object sender, System.EventArgs e)
        {
            try
            {
                // In the whole assortment the list is reloaded at once, and ApplyUnSortedFilter
                // picks up the toggle. In a category the first tree node is selected instead, and
                // the list is not reloaded here.
                if (sourceLevel.Type == (int)EnumLevelType.ROOT)
                    PrepareData();
                else if (CategoryTreeView.Nodes.Count > 0)
                    CategoryTreeView.SelectedNode = CategoryTreeView.Nodes[0];
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Reloads the list. ApplyChangedFilter, reached from PrepareData, reads the toggle's
        /// checked state.
        /// </summary>
        public void FilterToolbarControl_OnViewChangedClick(object sender, System.EventArgs e)
        {
            try
            {
                PrepareData();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        public void FilterToolbarControl_OnLoadFirstChar(object sender, System.EventArgs e)
        {
            try
            {
                // The section name comes from InstanceInfo, not from this codebook's settings
                // section. It is the same section OnFirstCharChanged writes to.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore"))
                    FilterToolbarControl.SelectedCharFilter = InstanceInfo.Infrastructure.SQLConfig.ReadString(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore");
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Converts base prices of the selected products from one currency to another, with
        /// optional rounding, and saves each product.
        /// </summary>
        public void FilterToolbarControl_OnCurrencyRateClick(object sender, System.EventArgs e)
        {
            // Any exception, including one from the dialog, ends in the outer catch and is logged.
            // Nothing is reported to the user in that case.
            try
            {
                Product prod;
                Price price, exchPrice;
                // priceList, type and mask are reused across iterations. type and mask stay 0
                // unless rounding is enabled.
                int priceList = 0;
                int type = 0;
                double mask = 0;
                CurrencyRate fr = new CurrencyRate();
                fr.Infrastructure = Infrastructure;

                WaitFormHelper wait = null;

                // No product is touched unless the dialog returns OK.
                if (fr.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        if (fr.RoundingEnabled)
                        {
                            // The rounding mask comes from the payment settings, but a target
                            // currency with its own RoundProductPrice overrides it.
                            Object o = Infrastructure.BusinessCore.PriceModule.PaymentSetting.FindValue("BASIC", "COMPONENTROUNDINGMASK");
                            // The mask text is parsed through XmlFormatter as a double, and a
                            // missing setting gives 0.
                            mask = o != null ? (double)Quaretix.InShop.Misc.Xml.XmlFormatter.Parse(o.ToString(), typeof(double)) : 0.0;
                            if (fr.TargetCurrency.RoundProductPrice != int.MinValue)
                                mask = fr.TargetCurrency.RoundProductPrice;
                            o = Infrastructure.BusinessCore.PriceModule.PaymentSetting.FindValue("BASIC", "COMPONENTROUNDINGTYPE");
                            // Here the type setting is unboxed as int directly, whereas the
                            // revaluation and quantity-price methods parse its text.
                            type = o != null ? (int)o : 0;
                        }

                        wait = new WaitFormHelper(Infrastructure, false);
                        wait.SetInfoLabel(Infrastructure.LanguageManager.GetString(2151));
                        // The bar's maximum is the number of selected rows. SetProgressBarValue(i)
                        // then receives 0 up to count-1.
                        wait.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                        wait.Show();

                        // Each row's Index is used as the position in DataCollection, the sorted
                        // collection PrepareData builds for the grid.
                        for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                        {
                            DataGridViewRow row = DataGrid.SelectedRows[i];
                            prod = (Product)DataCollection[row.Index];
                            // PrepareForUpdate is called on every selected product before any of
                            // its prices is touched, whether or not a price ends up changed.
                            prod.PrepareForUpdate();

                            if (!fr.SelectByPriceList)
                            {
                                // Without an explicit price list, each product uses its own end
                                // price list. If that is unset, the profile's DefaultPriceListID
                                // is used.
                                priceList = prod.IDEndPriceList;
                                // int.MinValue means the product has no end price list of its own.
                                if (priceList == int.MinValue)
                                    priceList = (int)Infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID");
                            }
                            else
                                priceList = fr.SelectedPriceList;

                            // The source is the base price in the dialog's source currency on the
                            // chosen price list. Without it, the product is only saved.
                            price = (prod.Prices as ProductPriceCollection).FindBasePrice(fr.SelectCurrencyID, priceList);
                            // int.MinValue marks an unset price value throughout this class. A
                            // base price with neither value set is skipped.
                            if ((price != null) &&
                                ((price.Value!=int.MinValue) || (price.ValueWithVat != int.MinValue))
                                )
                            {
                                exchPrice = (prod.Prices as ProductPriceCollection).FindBasePrice(fr.TargetCurrencyID, priceList);
                                // With NotOverWritePrices set, a target price is only written when
                                // it is missing or has neither value set. Otherwise an existing
                                // target price is overwritten.
                                if (!fr.NotOverWritePrices ||
                                    fr.NotOverWritePrices && ((exchPrice == null) || (exchPrice.Value == int.MinValue) && (exchPrice.ValueWithVat == int.MinValue)))
                                {
                                    if (exchPrice == null)
                                        exchPrice = prod.AddNewPrice(fr.TargetCurrency, price.PriceList);

                                    double rate = fr.Rate;
                                    // The dialog's rate is inverted unless ReverseRate is set, so
                                    // a rate of 25 is used as 0.04 (1 / 25).
                                    if (!fr.ReverseRate) rate = 1 / rate;

                                    // Each side is converted separately and only when it is set. A
                                    // source with only a VAT-inclusive price leaves the target's
                                    // price without VAT as it was.
                                    if (price.Value != int.MinValue)
                                    {
                                        exchPrice.Value = CalcPrice.ExchangeCurrency(price.Value, rate);
                                        // Rounding uses the type and mask read before the loop and
                                        // is applied to each converted value separately.
                                        if (fr.RoundingEnabled) exchPrice.Value = CalcPrice.RoundValueEx(exchPrice.Value, (CalcPrice.EnumRoundType)type, mask);
                                    }
                                    if (price.ValueWithVat != int.MinValue)
                                    {
                                        exchPrice.ValueWithVat = CalcPrice.ExchangeCurrency(price.ValueWithVat, rate);
                                        if (fr.RoundingEnabled) exchPrice.ValueWithVat = CalcPrice.RoundValueEx(exchPrice.ValueWithVat, (CalcPrice.EnumRoundType)type, mask);
                                    }
                                }
                            }
                            // Every selected product is saved, even when no price was changed for
                            // it.
                            prod.Save();
                            wait.SetProgressBarValue(i);
                        }
                        
                            // The completion message appears only when the loop finished without
                            // an exception. The finally block runs in either case.
                            StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(2948),
                                Infrastructure.LanguageManager.GetString(2954), 
                                System.Windows.Forms.MessageBoxButtons.OK);

                    }
                    finally
                    {
                        Cursor.Current = System.Windows.Forms.Cursors.Default;
                        // RefreshGrid runs even after a failure, so products saved before it show
                        // their new prices.
                        RefreshGrid();
                        if (wait != null) wait.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged without the infrastructure argument, unlike most handlers in this class.
                ProtocolSender.Instance.LogException(ex);
            }
        }
        /// <summary>
        /// Raises or lowers the selected base price of each selected product, either by a
        /// percentage or by fixed amounts, then saves it.
        /// </summary>
        public void FilterToolbarControl_OnOverValuationClick(object sender, System.EventArgs e)
        {
            try
            {
                Product prod;
                Price price;
                int priceList = 0;
                int type = 0;
                double mask = 0;
                // MassPriceReplace supplies the source currency, the price list choice, a
                // percentage or absolute amounts, and the rounding flag.
                MassPriceReplace fr = new MassPriceReplace();
                fr.Infrastructure = Infrastructure;

                WaitFormHelper wait = null;

                if (fr.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        if (fr.RoundingEnabled)
                        {
                            Object o = Infrastructure.BusinessCore.PriceModule.PaymentSetting.FindValue("BASIC", "COMPONENTROUNDINGMASK");
                            // double.TryParse sets mask to 0 when the text is not a number, and it
                            // parses with the current culture.
                            double.TryParse(o.ToString(), out mask);
                            o = Infrastructure.BusinessCore.PriceModule.PaymentSetting.FindValue("BASIC", "COMPONENTROUNDINGTYPE");
                            // int.TryParse likewise sets type to 0 for non-numeric text.
                            int.TryParse(o.ToString(), out type);
                        }

                        wait = new WaitFormHelper(Infrastructure, false);
                        wait.SetInfoLabel(Infrastructure.LanguageManager.GetString(2151));
                        wait.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                        wait.Show();

                        for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                        {
                            DataGridViewRow row = DataGrid.SelectedRows[i];
                            prod = (Product)DataCollection[row.Index];
                            prod.PrepareForUpdate();

                            if (!fr.SelectByPriceList)
                            {
                                // The price list is chosen by the same rule as in the currency
                                // conversion: the product's end price list first, then the profile
                                // default.
                                priceList = prod.IDEndPriceList;
                                if (priceList == int.MinValue)
                                    priceList = (int)Infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID");
                            }
                            else
                                priceList = fr.SelectedPriceList;

                            price = (prod.Prices as ProductPriceCollection).FindBasePrice(fr.SelectCurrencyID, priceList);
                            if ((price != null) && 
                                ((price.Value != int.MinValue) || (price.ValueWithVat != int.MinValue))
                                )
                            {
                                // In percentage mode the absolute amounts are ignored, and in
                                // absolute mode the percentage is ignored.
                                if (fr.ProcentualChanges)
                                {
                                    // int.MinValue means no percentage was entered. The product is
                                    // then saved unchanged.
                                    if (fr.ProcentualValue != int.MinValue)
                                    {
                                        if (price.Value != int.MinValue)
                                        {
                                            // Percentage raise: a value of 10 turns 100 into 110
                                            // (100 * 1.1). A negative percentage lowers the price.
                                            price.Value = price.Value * (1 + fr.ProcentualValue * 0.01);
                                            if (fr.RoundingEnabled) price.Value = CalcPrice.RoundValueEx(price.Value, (CalcPrice.EnumRoundType)type, mask);
                                        }
                                        if (price.ValueWithVat != int.MinValue)
                                        {
                                            // The VAT-inclusive side gets the same factor, so with
                                            // -10 a price of 200 becomes 180 (200 * 0.9).
                                            price.ValueWithVat = price.ValueWithVat * (1 + fr.ProcentualValue * 0.01);
                                            if (fr.RoundingEnabled) price.ValueWithVat = CalcPrice.RoundValueEx(price.ValueWithVat, (CalcPrice.EnumRoundType)type, mask);
                                        }
                                    }
                                }
                                else
                                {
                                    // An absolute amount applies only when both the amount and the
                                    // matching price side are set. For example, 50 added to a
                                    // price of 120 gives 170.
                                    if (fr.Value != int.MinValue)
                                        if (price.Value != int.MinValue)
                                        {
                                            // Absolute change: the dialog amount is added to the
                                            // price without VAT.
                                            price.Value = price.Value + fr.Value;
                                            if (fr.RoundingEnabled) price.Value = CalcPrice.RoundValueEx(price.Value, (CalcPrice.EnumRoundType)type, mask);
                                        }
                                    // The VAT-inclusive amount is added on its own, independent of
                                    // the amount without VAT.
                                    if (fr.ValueWithVat != int.MinValue)
                                        if (price.ValueWithVat != int.MinValue)
                                            price.ValueWithVat = price.ValueWithVat + fr.ValueWithVat;
                                    // This rounding is not inside the ValueWithVat check, so it
                                    // runs whenever rounding is enabled.
                                    if (fr.RoundingEnabled) price.ValueWithVat = CalcPrice.RoundValueEx(price.ValueWithVat, (CalcPrice.EnumRoundType)type, mask);
                                }
                            }
                            // Every selected product is saved, changed or not, and the bar is set
                            // to the loop index.
                            prod.Save();
                            wait.SetProgressBarValue(i);
                        }
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        RefreshGrid();
                        if (wait != null) wait.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Adds a discounted quantity price to each selected product, derived from its base price
        /// in the chosen currency and price list.
        /// </summary>
        public void MassSetAmountPrice(object sender, System.EventArgs e)
        {
            try
            {
                Product prod;
                Price price, newPrice;
                int priceList = 0;
                int type = 0;
                double mask = 0;
                // MassAmountPrice supplies the source currency, the price list choice, the minimum
                // quantity, the discount amounts or percentage, and the rounding flag.
                MassAmountPrice fr = new MassAmountPrice();
                fr.Infrastructure = Infrastructure;

                WaitFormHelper wait = null;

                if (fr.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    // Declared outside the try so the count is still available for the report
                    // after the finally block.
                    int area = 0;
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        if (fr.RoundingEnabled)
                        {
                            Object o = Infrastructure.BusinessCore.PriceModule.PaymentSetting.FindValue("BASIC", "COMPONENTROUNDINGMASK");
                            // Parsed with TryParse as in the revaluation, so non-numeric settings
                            // give 0.
                            double.TryParse(o.ToString(), out mask);
                            o = Infrastructure.BusinessCore.PriceModule.PaymentSetting.FindValue("BASIC", "COMPONENTROUNDINGTYPE");
                            int.TryParse(o.ToString(), out type);

                        }

                        wait = new WaitFormHelper(Infrastructure, false);
                        wait.SetInfoLabel(Infrastructure.LanguageManager.GetString(2151));
                        wait.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                        wait.Show();

                        for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                        {
                            DataGridViewRow row = DataGrid.SelectedRows[i];
                            prod = (Product)DataCollection[row.Index];
                            prod.PrepareForUpdate();

                            if (!fr.SelectByPriceList)
                            {
                                priceList = prod.IDEndPriceList;
                                if (priceList == int.MinValue)
                                    priceList = (int)Infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID");
                            }
                            else
                                priceList = fr.SelectedPriceList;

                            price = (prod.Prices as ProductPriceCollection).FindBasePrice(fr.SelectCurrencyID, priceList);
                            if ((price != null) &&
                                ((price.Value != int.MinValue) || (price.ValueWithVat != int.MinValue))
                                )
                            {
                                // The quantity price takes the dialog's source currency, which is
                                // the same currency the base price was found in.
                                Currency curr = Infrastructure.BusinessCore.GetCurrency(fr.SelectCurrencyID);
                                // Its price list is the product's end price list, or the module's
                                // default price list when the product has none.
                                PriceList pr = prod.EndPriceList;
                                if (pr == null)
                                    pr = Infrastructure.BusinessCore.GetPriceList(Infrastructure.BusinessCore.PriceModule.IDDefaultPriceList);
                                double amntVal = fr.MinAmount;

                                // A new quantity price starting at MinAmount is added. It starts
                                // as a copy of the base price and is then lowered.
                                newPrice = prod.AddNewAmountPrice(curr, pr, amntVal);

                                // Both sides are copied even when unset. A side that is
                                // int.MinValue in the base price therefore stays unset in the new
                                // one.
                                newPrice.Value = price.Value;
                                newPrice.ValueWithVat = price.ValueWithVat;

                                if (fr.ProcentualChanges)
                                {
                                    if (fr.ProcentualValue != int.MinValue)
                                    {
                                        // Only a set side is discounted. A percentage of 25 on 80
                                        // gives 60 (80 * 0.75).
                                        if (newPrice.Value != int.MinValue)
                                        {
                                            // Discount percentage: 10 turns 100 into 90 (100 *
                                            // 0.9).
                                            newPrice.Value = newPrice.Value * ( 1 - fr.ProcentualValue * 0.01);
                                            if (fr.RoundingEnabled) newPrice.Value = CalcPrice.RoundValueEx(newPrice.Value, (CalcPrice.EnumRoundType)type, mask);
                                        }
                                        // price.ValueWithVat equals newPrice.ValueWithVat here
                                        // because of the copy, so this tests the new price's side.
                                        if (price.ValueWithVat != int.MinValue)
                                        {
                                            newPrice.ValueWithVat = newPrice.ValueWithVat * (1 - fr.ProcentualValue * 0.01);
                                            if (fr.RoundingEnabled) newPrice.ValueWithVat = CalcPrice.RoundValueEx(newPrice.ValueWithVat, (CalcPrice.EnumRoundType)type, mask);
                                        }
                                    }
                                }
                                else
                                {
                                    if (fr.Value != int.MinValue)
                                        if (newPrice.Value != int.MinValue)
                                        {
                                            // The absolute amount is subtracted, so it works as a
                                            // discount for buying at least MinAmount.
                                            newPrice.Value = newPrice.Value - fr.Value;
                                            if (fr.RoundingEnabled) newPrice.Value = CalcPrice.RoundValueEx(newPrice.Value, (CalcPrice.EnumRoundType)type, mask);
                                        }
                                    // The VAT-inclusive discount is subtracted on its own, so 50
                                    // off 450 gives 400.
                                    if (fr.ValueWithVat != int.MinValue)
                                        if (newPrice.ValueWithVat != int.MinValue)
                                            newPrice.ValueWithVat = newPrice.ValueWithVat - fr.ValueWithVat;
                                    if (fr.RoundingEnabled) newPrice.ValueWithVat = CalcPrice.RoundValueEx(newPrice.ValueWithVat, (CalcPrice.EnumRoundType)type, mask);

                                }
                                // Prices rejected as duplicates or invalid are counted. The final
                                // dialog reports that count and the remaining selected rows.
                                if ((newPrice.GetTotalSaveState() == EnumSaveState.INVALID) ||
                                    (newPrice.GetTotalSaveState() == EnumSaveState.INVALID))
                                    area++;
                            }
                            
                            // The product is saved whether or not a quantity price was added for
                            // it.
                            prod.Save();
                            wait.SetProgressBarValue(i);
                        }
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        RefreshGrid();
                        if (wait != null) wait.Dispose();
                    }
                    // This is shown after the finally block, so the counts use the selection as it
                    // stands after RefreshGrid.
                    StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(this, "captionMassSetAmountPrice"),
                    string.Format(Infrastructure.LanguageManager.GetString(this, "MassSetAmountPriceFinished"), DataGrid.SelectedRows.Count - area, area),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Menu handler that limits removal to the active currency.
        /// </summary>
        public void MassRemoveAmountPricesForCurrentCurrency(object sender, System.EventArgs e)
        {
            MassRemoveAmountPrices(true);
        }

        /// <summary>
        /// Menu handler that clears quantity prices in every currency.
        /// </summary>
        public void MassRemoveAmountPricesForAllCurrencies(object sender, System.EventArgs e)
        {
            MassRemoveAmountPrices(false);
        }

        /// <summary>
        /// Removes quantity prices from the selected products after the user confirms, then reports
        /// how many products were invalid.
        /// </summary>
        public void MassRemoveAmountPrices(bool forCurrentCurrency)
        {
            try
            {
                Product prod;
                WaitFormHelper wait = null;
                string question;
                // The question names the active currency, so the user sees which currency's
                // quantity prices will be removed.
                if (forCurrentCurrency)
                    question = string.Format(Infrastructure.LanguageManager.GetString(this, "queryRemoveAmountPricesForCurrency"), Infrastructure.BusinessCore.PriceModule.ActiveCurrency.Name);
                else
                    question = Infrastructure.LanguageManager.GetString(this, "queryRemoveAmountPricesForAllCurrencies");

                string caption = Infrastructure.LanguageManager.GetString(this, "captionRemoveAmountPrices");

                // Cancel, or closing the box, returns without touching any product.
                if (MessageBox.Show(question, caption, System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // Declared outside the try so the report after the finally block can use it.
                    int amnt = 0;
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        wait = new WaitFormHelper(Infrastructure, false);
                        wait.SetInfoLabel(Infrastructure.LanguageManager.GetString(2151));
                        wait.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                        wait.Show();

                        for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                        {
                            DataGridViewRow row = DataGrid.SelectedRows[i];
                            prod = (Product)DataCollection[row.Index];
                            prod.PrepareForUpdate();
                            // For all currencies the whole quantity price list is cleared.
                            // Otherwise only prices in the active currency are removed.
                            if (!forCurrentCurrency)
                                prod.AmountEndPrices.ClearItems();
                            else
                            {
                                // The active currency is read again for each product. It is the
                                // currency named in the question.
                                int currencyID = Infrastructure.BusinessCore.PriceModule.ActiveCurrency.IDCurrency;
                                // The loop runs backwards so that removing an item does not shift
                                // the items still to be checked.
                                for (int j = prod.AmountEndPrices.Count - 1; j >= 0; j--)
                                {
                                    if (prod.AmountEndPrices[j].Currency.IDCurrency == currencyID)
                                        prod.AmountEndPrices.Remove(j);
                                }
                            }
                            // Products whose save state is invalid after the removal are counted
                            // for the final report.
                            if ((prod.GetTotalSaveState() == EnumSaveState.INVALID))
                                amnt++;

                            // Saved even when no price was removed and even when the product is
                            // counted as invalid.
                            prod.Save();
                            wait.SetProgressBarValue(i);
                        }
                        
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        RefreshGrid();
                        if (wait != null) wait.Dispose();
                    }

                    // The first count is the selected rows minus the invalid products and the
                    // second is the invalid count. Both are formatted into the language string.
                    StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(this, "captionMassRemoveAmountPricesFinished"),
                        string.Format(Infrastructure.LanguageManager.GetString(this, "MassRemoveAmountPricesFinished"), DataGrid.SelectedRows.Count - amnt, amnt),
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Add mode skips the reuse check and always builds a new form. Index is set only outside
        /// Add mode.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            if (editorMode == EditorModes.Edit)
            {
                // If the product is already open for editing, that window is restored and brought
                // to front, and null is returned instead of a new form.
                MasterEditForm existingEditFrm = GetOpenedMasterForm(((BaseBusinessObject)(object)DataCollection[index]).PrimaryKey);
                if (existingEditFrm != null)
                {
                    if (existingEditFrm.WindowState == FormWindowState.Minimized)
                        existingEditFrm.WindowState = FormWindowState.Normal;
                    existingEditFrm.Activate();
                    return null;
                }
            }

            // The runtime type name is passed as the form's first argument, the same name used in
            // the settings section names.
            MasterEditForm frm = new MasterEditForm(this.GetType().Name, Infrastructure,
              Infrastructure.InterModuleMethodInvoker, editorMode);
            frm.Codebook = this;
            // The form receives the whole DataCollection and, outside Add mode, the row index into
            // it, so it works on the same objects the grid shows.
            frm.DataCollection = DataCollection;
            if (editorMode != EditorModes.Add)
                frm.Index = index;
            // The edit control receives the current level through its constructor.
            frm.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE, 
              new object[] { sourceLevel });

            // The window position is stored when the form closes.
            frm.FormClosing += new FormClosingEventHandler(frm_FormClosing);

            return frm;
        }

        /// <summary>
        /// Only the position is stored here; width and height are not written.
        /// </summary>
        private void frm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
              // Left and Top are stored per machine and user, under this codebook's section.
              InstanceInfo.Infrastructure.SQLConfig.WriteValue(string.Format("Modules.GUI.Codebooks.{0}", this.GetType().Name),
                string.Format("ProductsCodebookEdit.Left.{0}.{1}", System.Environment.MachineName, System.Environment.UserName),
                (long)((Form)sender).Left);
              // Top uses the same section and a key of the same shape, for example
              // ProductsCodebookEdit.Top.PC1.user1.
              InstanceInfo.Infrastructure.SQLConfig.WriteValue(string.Format("Modules.GUI.Codebooks.{0}", this.GetType().Name),
                string.Format("ProductsCodebookEdit.Top.{0}.{1}", System.Environment.MachineName, System.Environment.UserName),
                (long)((Form)sender).Top);
            }
            catch (Exception ex)
            {
              ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        /// <summary>
        /// Yes deletes the products outright. No removes them only from the selected level. Cancel
        /// does nothing.
        /// </summary>
        public override void DeleteItem(string message)
        {
            // HTMLDialog allows custom button texts; Yes and No get their labels from the language
            // manager.
            HTMLDialog dlg = new HTMLDialog();
            dlg.ButtonTextYes = InstanceInfo.Infrastructure.LanguageManager.GetString(2387);
            dlg.ButtonTextNo = InstanceInfo.Infrastructure.LanguageManager.GetString(2388);
            // "No" (remove from the current level only) has no meaning in the whole assortment, so
            // it is disabled there.
            dlg.ButtonNoEnabled = SourceLevel.Type != (int)Quaretix.InShop.BusinessLayer.EnumLevelType.ROOT;

            dlg.MessageBoxIcon = MessageBoxIcon.Question;
            // Cancel, or any result other than Yes or No, has no case below and leaves the
            // products unchanged.
            DialogResult resdlg = dlg.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(70), message, MessageBoxButtons.YesNoCancel);
            switch (resdlg)
            {
                case DialogResult.Yes:
                    // ForceDelete reloads the data and raises OnItemDeleted itself.
                    ForceDelete();
                    break;
                case DialogResult.No:
                    // false skips DeleteFromLevel's own confirmation because this dialog has
                    // already asked.
                    DeleteFromLevel(false);
                    break;
            }
        }

        /// <summary>
        /// Deletes every selected product the codebook allows, including its files, then reloads
        /// the data.
        /// </summary>
        private void ForceDelete()
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Created before the try so the finally block can always dispose it.
            WaitFormHelper waitForm = new WaitFormHelper(InstanceInfo.Infrastructure, false);

            try
            {
                try
                {
                    waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(526));
                    waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                    waitForm.Show();
                    BaseBusinessObject bObj;

                    // Rows are read by index from DataGrid.SelectedRows while deleting. The data
                    // is reloaded only after the loop.
                    for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                    {
                        bObj = (BaseBusinessObject)DataCollection[DataGrid.SelectedRows[i].Index];
                        // Products that may not be deleted are skipped silently; the progress bar
                        // still advances.
                        if (CanDeleteItem(bObj))
                        {
                            // DeletingItem runs first. The object is then marked with
                            // SignedAsDeleted(false), its files are removed and it is saved.
                            DeletingItem(bObj);
                            bObj.SignedAsDeleted(false);
                            if (bObj != null && bObj is Product)
                            {
                              // Pictures, thumbnail and URL reference pages are removed before the
                              // product is saved as deleted.
                              DeleteOtherProductData(bObj as Product);
                            }
                            bObj.Save();
                            // Any open edit window for the deleted product is closed so it cannot
                            // save it again.
                            MasterEditForm frm = GetOpenedMasterForm(bObj.PrimaryKey);
                            if (frm != null)
                                frm.ForceClose();
                        }
                        waitForm.SetProgressBarValue(i + 1);
                    }
                }
                catch (EDeleteBuiltInObject )
                {
                    // A built-in object ends the loop. Products handled before it are already
                    // saved, the rest stay untouched, and the reload below still runs after this
                    // message.
                    ShowMessageEDeleteBuiltIn();
                }
                waitForm.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(527));
                // DoPrepareData reloads the list, then the grid is redrawn and
                // DoGridSelectionChanged runs so detail views match the new list.
                DoPrepareData();
                DataGrid.Refresh();
                DoGridSelectionChanged();
            }
            finally
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                waitForm.Dispose();
            }
            // Raised after cleanup, and only if no exception other than EDeleteBuiltInObject left
            // the try.
            OnItemDeleted();
        }

        /// <summary>
        /// Errors are only logged, so deleting the product itself goes ahead even if its files
        /// cannot be removed.
        /// </summary>
        private void DeleteOtherProductData(Product product)
        {

            try
            {
              // Each file ID is cleared after its delete call, so the product saved afterwards
              // holds no reference to the file.
              if (product != null)
              {
                if (!string.IsNullOrEmpty(product.IDPicture))
                {
                    DeleteProductFile(ref product, product.IDPicture);
                  product.IDPicture = String.Empty;
                }
                if (!string.IsNullOrEmpty(product.IDThumbnail))
                {
                  DeleteProductFile(ref product, product.IDThumbnail);
                  product.IDThumbnail = String.Empty;
                }
                if (product.AllUrlReferences != null && product.AllUrlReferences.Count > 0)
                  {
                    // References are handled only when there is at least one.
                    // DeleteProductUrlReferences checks the count again.
                    DeleteProductUrlReferences(ref product);
                  }
              }
            }
            catch (Exception ex)
            {
               ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void DeleteProductUrlReferences(ref Product product)
        {
          try
          {
            // The ref parameter is never reassigned; only the product's reference list is changed.
            if (product.AllUrlReferences.Count > 0)
            {
              if (sqlFileSystem == null)
                sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure);
              foreach (URLReference urlReference in product.AllUrlReferences)
              {
                // A reference icon is deleted and applied separately for each reference before its
                // pages are removed.
                if (!string.IsNullOrEmpty(urlReference.IconGuid))
                {
                  // ApplyChanges after each icon commits that deletion before DoDeletePage clears
                  // the file system.
                  sqlFileSystem.DeleteFile(urlReference.IconGuid);
                  sqlFileSystem.ApplyChanges();
                }
                DoDeletePage(urlReference);
              }
              // The references are cleared only after all their pages have been deleted.
              product.AllUrlReferences.Clear();
            }
          }
          catch (Exception ex)
          {
            ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
          }
        }

        private void DoDeletePage(URLReference urlReference)
        {
          try
          {
            if (sqlFileSystem == null)
              sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure);
            // The file system is cleared before and after, so no files loaded earlier are changed
            // or applied here.
            sqlFileSystem.Clear();
            int index;

            // FileList is ';'-separated, and empty entries are dropped. An empty list deletes
            // nothing.
            string[] fileIds = urlReference.FileList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            // Each ID is turned into a file index and deleted immediately on the level that
            // matches the reference's language dependence.
            for (int i = 0; i <= fileIds.Length - 1; i++)
            {
              // The index is computed per file ID from the reference and the item string.
              index = CreateItemIndentity(urlReference, fileIds[i]);

              if (i == 0)
              {
                sqlFileSystem.DeleteFileImmediately(urlReference.LangInDependent ?
                    SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences,
                    index);
              }
              else
              {
                sqlFileSystem.DeleteFileImmediately(urlReference.LangInDependent ?
                    SQLLevels.UrlReferencesLanguageIndependent : SQLLevels.UrlReferences,
                    index);
              }
            }
            sqlFileSystem.Clear();
          }
          catch (Exception ex)
          {
            ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
          }
        }

        /// <summary>
        /// The file index is the hash of reference Guid plus item. Language-dependent references
        /// also include the active language's ExternalID, so each language's copy gets its own
        /// index. -1 is returned on failure.
        /// </summary>
        private int CreateItemIndentity(URLReference reference, string item)
        {
          try
          {
            // For a language-independent reference, the hashed string is the Guid followed by the
            // item. A language-dependent reference puts the active language's ExternalID between
            // them.
            if (reference.LangInDependent)
              return (reference.Guid + item).GetHashCode();
            else
              return (reference.Guid + InstanceInfo.Infrastructure.ActiveLanguage.ISObject.ExternalID + item).GetHashCode();
          }
          catch (Exception ex)
          {
            ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
          }
          return -1;
        }

        private void DeleteProductFile(ref Product product, string IdFile)
        {
          try
          {

            if (sqlFileSystem == null)
              sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure);
            // The product's files in all languages are loaded first, so GetFileByID can find the
            // file. An ID that is not found is ignored.
            sqlFileSystem.LoadFilesFromLevel(SQLLevels.Products, product.IDProduct);
            // GetFileByID searches the files just loaded for this product.
            SQLFile file = sqlFileSystem.GetFileByID(IdFile);
            if (file != null)
            {
              sqlFileSystem.DeleteFile(IdFile);
              // The deletion is applied at once, before the caller clears the product's file ID.
              sqlFileSystem.ApplyChanges();
            }
          }
          catch (Exception ex)
          {
            ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
          }

        }

        protected virtual bool getMenuSettingsVisible()
        {
            // A modal codebook gets no settings menu.
            return !ShowAsModal;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // ProductsCodebook
            //
            this.InfoPanelVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ShowDetailClientArea = true;
            this.Name = "ProductsCodebook";
            this.ResumeLayout(false);

        }

        public override void PrepareGUI()
        {
            // Only a non-modal codebook shows the view toggles and connects the revaluation and
            // currency buttons. A modal one hides the toggles.
            if (!ShowAsModal)
            {
                FilterToolbarControl.ViewSortedButtonVisible = true;
                FilterToolbarControl.ViewChangedButtonVisible = true;
                FilterToolbarControl.OnViewSortedClick += new EventHandler(FilterToolbarControl_OnViewSortedClick);
                FilterToolbarControl.OnViewChangedClick += new EventHandler(FilterToolbarControl_OnViewChangedClick);
                FilterToolbarControl.OnOverValuationClick += new EventHandler(FilterToolbarControl_OnOverValuationClick);
                FilterToolbarControl.OnCurrencyRateClick += new EventHandler(FilterToolbarControl_OnCurrencyRateClick);

            }
            else
            {
                FilterToolbarControl.ViewSortedButtonVisible = false;
                FilterToolbarControl.ViewChangedButtonVisible = false;
            }

            // The base preparation runs after the toolbar flags are set and before the header and
            // image list are filled.
            base.PrepareGUI();

            HeaderText = Infrastructure.LanguageManager.GetString(641);
            // PaintCellBitmap sets image index 0 of the codebook's image list for the first
            // displayed column.
            ImageList.Images.Add(Properties.Resources.kostka);

            AukroBaseModule amodule = new AukroBaseModule(InstanceInfo.Infrastructure.BusinessCore);

            // The auction provider is looked up each time PrepareGUI runs and replaces the
            // previous one.
            aukroProvider = amodule.GetAukroczProvider();

            // The settings menu appears only when getMenuSettingsVisible allows it, which by
            // default means non-modal.
            if (getMenuSettingsVisible())
            {
                // The settings menu is created only once, even if PrepareGUI runs again.
                if (ToolStrip.Items.IndexOfKey("menuSettings") == -1)
                {
                    ToolStripDropDownButton menuSettings;
                    menuSettings = new ToolStripDropDownButton(Infrastructure.LanguageManager.GetString("ProductsCodebook.menuSettings"));
                    menuSettings.Name = "menuSettings";
                    ToolStrip.Items.Add(menuSettings);
                    // Opening the menu with Ctrl held calls addMenuWatermarkingSetting again.
                    menuSettings.DropDownOpened += this.menuSettings_DropDownOpened;
                    ToolStripMenuItem it = new ToolStripMenuItem(Infrastructure.LanguageManager.GetString("ProductsCodebook.menuDeliveryTimeSetting"));
                    it.Name = "menuDeliveryTimeSetting";
                    it.Click += new EventHandler(menuDeliveryTimeSetting_Click);
                    menuSettings.DropDownItems.Add(it);
                }
                // Called on every PrepareGUI, so the watermark item is present as long as
                // menuSettings exists.
                addMenuWatermarkingSetting();
            }
        }

        private void menuSettings_DropDownOpened(object sender, EventArgs e)
        {
            // Holding Ctrl while opening the settings menu adds the watermark item if it is
            // missing.
            if (ModifierKeys == Keys.Control)
            {
                addMenuWatermarkingSetting();
            }
        }

        private void addMenuWatermarkingSetting()
        {
            // IndexOfKey lookups make this safe to call repeatedly; the item is added at most
            // once.
            int settingsIndex = this.ToolStrip.Items.IndexOfKey("menuSettings");
            if (settingsIndex != -1)
            {
                // The as cast gives null for an item with this key that is not a drop-down button,
                // and nothing is added then.
                ToolStripDropDownButton menuSettings = this.ToolStrip.Items[settingsIndex] as ToolStripDropDownButton;
                if (menuSettings != null)
                {
                    int watermarkingIndex = menuSettings.DropDownItems.IndexOfKey("menuWatermarkingSetting");
                    if (watermarkingIndex == -1)
                    {
                        ToolStripMenuItem menuPrintItem = new ToolStripMenuItem(Infrastructure.LanguageManager.GetString("ProductsCodebook.menuWatermarkingSetting"));
                        menuPrintItem.Name = "menuWatermarkingSetting";
                        menuPrintItem.Click += new EventHandler(menuWatermarkingSetting_Click);
                        menuSettings.DropDownItems.Add(menuPrintItem);
                    }
                }
            }
        }

        private void menuDeliveryTimeSetting_Click(object sender, EventArgs e)
        {
            DeliveryTimeSettingForm form = new DeliveryTimeSettingForm();
            // A clone is edited, so cancelling the dialog leaves the live settings untouched.
            form.Setting = Infrastructure.BusinessCore.DeliveryTimeSettings.Clone();
            if (form.ShowDialog() == DialogResult.OK)
            {
                // On OK the edited clone's values are copied into the live settings object, so
                // every holder of that object sees the change.
                form.Setting.CopyTo(Infrastructure.BusinessCore.DeliveryTimeSettings);
            }
        }

        private void menuWatermarkingSetting_Click(object sender, EventArgs e)
        {
            // Opens the watermark window through the module invoker by module and method name.
            InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("WatermarkSettingModule", "ShowWindow");
        }

        /// <summary>
        /// The products listed are those of the current source level. Subclasses can supply a
        /// different collection.
        /// </summary>
        protected virtual BasicCollection getCollection()
        {
            // BaseCollection and PrepareData use whatever this returns, so an override changes the
            // listed products everywhere.
            return sourceLevel.ProductsInLevel;
        }

        /// <summary>
        /// Evaluated on every access, so it follows changes to sourceLevel.
        /// </summary>
        public BasicCollection BaseCollection { get { return getCollection(); } }

        /// <summary>
        /// Reloads the product list for the current level. Assortment-only menu items are disabled
        /// there, filters are reapplied, and the last selected product is restored.
        /// </summary>
        public override void PrepareData()
        {
            try
            {
                if (sourceLevel != null)
                {
                    if (sqlFileSystem != null)
                        menu.Enabled = sourceLevel.Type != (int)EnumLevelType.ROOT;
                    // menuAll and mDeleteFromDep must already exist here. If SetSyncStructure has
                    // not created them, the exception goes to the catch and the list is not
                    // reloaded.
                    menuAll.Enabled = sourceLevel.Type != (int)EnumLevelType.ROOT;
                    mDeleteFromDep.Enabled = sourceLevel.Type != (int)EnumLevelType.ROOT;
                    // Existing rows are cleared first, before the collection they index is
                    // replaced.
                    DataGrid.Rows.Clear();
                    if ((DataCollection != null) && (DataCollection.BasicCollection != null))
                    {
                        // Old SQL conditions are cleared before the first-character and fast
                        // filters are applied again.
                        DataCollection.BasicCollection.DynamicSql.ClearConditions();
                        DataCollection.BasicCollection.ResetCollectionConditions();
                    }

                    ApplyFirstCharSelection();
                    // The toolbar's fast filter, when one is set, is applied to BaseCollection
                    // before the sorted view is built.
                    Filter frw = FilterToolbarControl.FastFilter;
                    if (frw != null)
                        ApplyFilterToCollection(frw, BaseCollection);
                        
                    // The sorted view is rebuilt from the base collection after filtering, so
                    // every earlier row index becomes stale.
                    DataCollection = new SortedCollection(BaseCollection);
                
                    // The last selected product is reselected only when at most one row is
                    // selected, so a multi-selection is kept. LastSelectedItem 0 means there is
                    // nothing to restore.
                    if ((DataCollection != null) &&
                        (LastSelectedItem > 0) &&
                        (DataGrid.SelectedRows.Count < 2))
                        for (int i = 0; i < DataCollection.Count; i++)
                        {
                            if (i < DataCollection.Count)
                                if (((ISObjectBase)DataCollection[i]).PrimaryKey == LastSelectedItem)
                                {
                                    // Only the first selected row is deselected, which is enough
                                    // because fewer than two rows are selected in this branch.
                                    if (DataGrid.SelectedRows.Count > 0)
                                        DataGrid.SelectedRows[0].Selected = false;
                                    DataGrid.Rows[i].Selected = true;
                                    // The restored row is scrolled into view and made current, so
                                    // keyboard navigation continues from it.
                                    DataGrid.FirstDisplayedScrollingRowIndex = i;
                                    DataGrid.CurrentCell = DataGrid[GetFirstVisibleColumn(), i];
                                    break;
                                }
                        }
                    // Subscribers learn of the reload through OnGridSelectionChanged.
                    ShowProductDetail();
                    // The licence check runs on each reload and may show its message. Its result
                    // is not used here.
                    CheckRestrictions();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        public override void AddItem()
        {
            try
            {
                // New products are refused once the licence product limit is reached.
                if (CheckRestrictions())
                {
                    base.AddItem();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        protected override Type[] getAllDataTypes()
        {
            // The business object types this codebook passes to its base class: the product and
            // its base data, prices, levels, discounts, properties, extra pays and product links.
            Type[] types = new Type[] 
					    { 
						    typeof(Product), 
						    typeof(Inlevels), 
						    typeof(Price),
						    typeof(ProductAssembly),
						    typeof(ProductBase),
						    typeof(ProductBaseLangAttrs),
						    typeof(ProductDiscountCollection),
						    typeof(ProductCollectionInLevel),
						    typeof(ProductInDiscount),
						    typeof(ProductPricesForLevel),
						    typeof(Property),
						    typeof(ProductPropertyRefinement),
						    typeof(ProductExtraPay),
						    typeof(ProductPropertyTextValueRefinement),
						    typeof(Discount),
						    typeof(BandedProduct),
						    typeof(CoupledProduct),
						    typeof(RecommendedProduct),
						    typeof(SpeciallyRecommendedProduct),
						    typeof(AlternateProduct),
						    typeof(Level)
					    };
            return types;
        }

        public override void RefreshGrid()
        {
            try
            {
                // Settings are reloaded before the base refresh, so changed column styles apply to
                // the repainted grid.
                this.LoadProductsSettings();
                base.RefreshGrid();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Returns the tooltip image for a product's thumbnail or picture, or null when there is
        /// none.
        /// </summary>
        public System.Drawing.Image ShowPicture(bool thumb, Product product)
        {
            // Returns null when there is no file ID, no matching file, no stored thumbnail, or a
            // load error.
            System.Drawing.Image image = null;
            if (sqlFileSystem == null)
            {
                sqlFileSystem = new SQLFileSystem(InstanceInfo.Infrastructure);
            }
            // Files are reloaded only when the product changes. Repeated tooltips for the same
            // product reuse what is already loaded.
            if (LastImg != product.PrimaryKey)
            {
                // The shared file system is cleared before loading, so afterwards it holds only
                // this product's files.
                sqlFileSystem.Clear();
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.Products, product.PrimaryKey);
                LastImg = product.PrimaryKey;
            }

            if (thumb)
            {
                if (product.IDThumbnail != String.Empty)
                {
                    // The thumbnail ID is looked up among the files loaded for this product.
                    SQLFile file = sqlFileSystem.GetFileByID(product.IDThumbnail);
                    if (file != null)
                    {
                        if (file.Thumbnail != null)
                        {
                            try
                            {
                                image = file.GetThumbnailAsImage();
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            else
            {
                if (product.IDPicture != String.Empty)
                {
                    SQLFile file = sqlFileSystem.GetFileByID(product.IDPicture);
                    if (file != null)
                    {
                        if (file.Thumbnail != null)
                        {
                            try
                            {
                                // The picture branch also returns the file's thumbnail image, not
                                // the full picture. Load errors leave the result null.
                                image = file.GetThumbnailAsImage();
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            return image;
        }

        public override void LoadFirstChars()
        {
          // The stored procedure gets the account, the level's key, the active language and the
          // default language, in that order.
          FilterToolbarControl.LoadCharsFromDB("DSG_SelectFirstChars_Products",
              new object[] { Infrastructure.BusinessCore.UserSession.IDAccount, sourceLevel.PrimaryKey, 
                Infrastructure.BusinessCore.ActiveLanguage.PrimaryKey,
                Infrastructure.BusinessCore.GetDefaultLanguageID()});
        }

        public void ApplyUnSortedFilter()
        {
            if (DataCollection != null)
            {
                // Unsorted products can be shown only in the whole assortment. Elsewhere the
                // toggle is unchecked again.
                if ((sourceLevel.Type == (int)EnumLevelType.ROOT) && (FilterToolbarControl.ViewSortedButtonChecked))
                {
                    ((ProductCollection)DataCollection.BasicCollection).ShowUnSorted = true;
                }
                else
                {
                    ((ProductCollection)DataCollection.BasicCollection).ShowUnSorted = false;
                    // The toggle is cleared so its checked look matches the filter that was just
                    // turned off.
                    if (FilterToolbarControl.ViewSortedButtonChecked)
                        FilterToolbarControl.ViewSortedButtonChecked = false;
                }
            }
        }

        public void ApplyChangedFilter()
        {
            if (DataCollection != null)
            {
                // The changed-and-not-sent filter follows the toggle directly, in any level.
                if (FilterToolbarControl.ViewChangedButtonChecked)
                {
                    ((ProductCollection)DataCollection.BasicCollection).ShowChangedAndNotSent = true;
                }
                else
                {
                    ((ProductCollection)DataCollection.BasicCollection).ShowChangedAndNotSent = false;
                    if (FilterToolbarControl.ViewChangedButtonChecked)
                        FilterToolbarControl.ViewChangedButtonChecked = false;
                }
            }
        }

        public override void ApplyFirstCharSelection()
        {
            if (DataCollection != null)
            {
                // An empty selection or "*" means no first-character filter.
                if (FilterToolbarControl.SelectedCharFilter.ToString() != String.Empty && FilterToolbarControl.SelectedCharFilter != "*")
                    ((ProductCollection)DataCollection.BasicCollection).StartsWith = FilterToolbarControl.SelectedCharFilter;
                else
                    ((ProductCollection)DataCollection.BasicCollection).StartsWith = null;
                // The unsorted and changed filters are applied together with the first character,
                // so one PrepareData sees all three.
                ApplyUnSortedFilter();
                ApplyChangedFilter();
            }
        }

        public override void OnFirstCharChanged()
        {
            // Unlike the reload, the write below is not wrapped in a try, so a config failure
            // propagates to the caller.
            PrepareData();
            // The chosen first character is stored so it can be restored on the next load through
            // OnLoadFirstChar.
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "FirstCharForStore"
              , FilterToolbarControl.SelectedCharFilter);
        }

        /// <summary>
        /// Removes the selected products from the department of the selected tree level, optionally
        /// after confirmation.
        /// </summary>
        void DeleteFromDepartment(bool ShowDialog)
        {
            // Nothing happens unless a row is selected and a tree node is selected.
            if ((DataGrid.SelectedRows.Count > 0) && (categoryTreeView.SelectedNode != null))
            {
                // The tag's Level gives the department the products are removed from.
                AVCategoryTreeView.LevelTag tag = categoryTreeView.SelectedNode.Tag as AVCategoryTreeView.LevelTag;
                if (ShowDialog)
                {
                    // The question names the department, and No returns before anything is
                    // changed.
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2339),
                      string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2542),
                      tag.Level.Department.Name),
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
                Cursor.Current = Cursors.WaitCursor;
                Product prod;
                // Created before the try so the finally block can dispose it.
                WaitFormHelper waitForm = new WaitFormHelper(Infrastructure, false);
                try
                {
                    waitForm.SetInfoLabel(Infrastructure.LanguageManager.GetString(526));
                    waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                    waitForm.Show();

                    for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                    {
                        prod = DataCollection[DataGrid.SelectedRows[i].Index] as Product;
                        // Levels are refreshed from the data before removal, so the current
                        // assignments are changed.
                        prod.Inlevels.Refresh();

                        // Each product drops its assignment to the department. Nothing is saved
                        // until the loop ends.
                        prod.DeleteFromDepartment(tag.Level.Department);

                        waitForm.SetProgressBarValue(i);
                    }
                    // All changes are saved in one call after the loop.
                    DataCollection.SaveCollection(true);
                    // RefreshGrid reloads styles and repaints after the collection has been saved.
                    RefreshGrid();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    waitForm.Dispose();
                }
            }
        }

        /// <summary>
        /// Removes the selected products from the selected tree level only. The products themselves
        /// stay.
        /// </summary>
        void DeleteFromLevel(bool ShowDialog)
        {
            // Same preconditions as DeleteFromDepartment: at least one selected row and a selected
            // tree node.
            if ((DataGrid.SelectedRows.Count > 0) && (categoryTreeView.SelectedNode != null))
            {
                if (ShowDialog)
                {
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2339),
                      string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2340),
                      categoryTreeView.SelectedNode.Text),
                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
                // Read after the optional question. The tag's level key is matched against each
                // product's assignments.
                AVCategoryTreeView.LevelTag tag = categoryTreeView.SelectedNode.Tag as AVCategoryTreeView.LevelTag;

                Cursor.Current = Cursors.WaitCursor;
                Product prod;
                WaitFormHelper waitForm = new WaitFormHelper(Infrastructure, false);
                try
                {
                    waitForm.SetInfoLabel(Infrastructure.LanguageManager.GetString(526));
                    waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                    waitForm.Show();

                        for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                        {
                            prod = DataCollection[DataGrid.SelectedRows[i].Index] as Product;
                            prod.Inlevels.Refresh();

                            for (int j = 0; j < prod.Inlevels.Count; j++)
                            {
                                // Only the first assignment to the level is removed for each
                                // product.
                                if (prod.Inlevels[j].IDLevel == tag.Level.PrimaryKey)
                                {
                                    prod.Inlevels.Remove(j);
                                    break;
                                }
                            }

                            waitForm.SetProgressBarValue(i);
                        }
                    // All changes are saved together. If the save throws, the finally block still
                    // restores the cursor and closes the wait form.
                    DataCollection.SaveCollection(true);
                    RefreshGrid();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    waitForm.Dispose();
                }
            }
        }

        protected override void SetSyncStructure()
        {
            // The base sync structure is built first, so the items below are appended after the
            // base items.
            base.SetSyncStructure();

            // On this early return, menu, menuAll and mDeleteFromDep stay null.
            if (InstanceInfo.Infrastructure == null || InstanceInfo.Infrastructure.LanguageManager == null || RecordMenu == null) return;

            ToolStripItem item;
            // Each Add returns the created item, so the click handler can be attached right after.
            item = RecordMenu.DropDownItems.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2150) + "...");
            item.Click += new EventHandler(menuOverPrice_Click);

            item = RecordMenu.DropDownItems.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2948) + "...");
            item.Click += new EventHandler(menuCurr_Click);

            // These items are kept in fields so PrepareData can disable them in the whole
            // assortment.
            menu = RecordMenu.DropDownItems.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2338));
            menu.Click += new EventHandler(menu_Click);

            menuAll = RecordMenu.DropDownItems.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2341));
            menuAll.Click += new EventHandler(menu1_Click);

            mDeleteFromDep = RecordMenu.DropDownItems.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2543));
            mDeleteFromDep.Click += new EventHandler(mDeleteFromDep_Click);

            // The clone item gets an icon; the other items here are text only.
            item = RecordMenu.DropDownItems.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2371), Resources.ico_copy_item);
            item.Click += new EventHandler(menu_Clone);

            item = RecordMenu.DropDownItems.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2585));
            item.Click += new EventHandler(mGenThumbs_Click);

            // A named separator closes the added items.
            ToolStripSeparator sep = new ToolStripSeparator();
            sep.Name = "sepOrderStates";
            RecordMenu.DropDownItems.Add((ToolStripItem)sep);
        }

        /// <summary>
        /// Remembers the selected product's key for PrepareData and raises OnGridSelectionChanged.
        /// The cursor is restored to its previous shape afterwards.
        /// </summary>
        public override void GridSelectionChanged()
        {
            // The current cursor is saved so the finally block restores it rather than forcing the
            // default.
            Cursor cr = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // With no selected row, LastSelectedItem keeps its previous value.
                if (DataGrid.SelectedRows.Count > 0)
                {
                    // If the selected index is beyond the collection, the first product is
                    // remembered instead.
                    if (DataGrid.SelectedRows[0].Index < DataCollection.Count)
                        LastSelectedItem = (DataCollection[DataGrid.SelectedRows[0].Index] as ISObjectBase).PrimaryKey;
                    else
                        LastSelectedItem = (DataCollection[0] as ISObjectBase).PrimaryKey;
                }
                // The detail event is raised even when nothing is selected.
                ShowProductDetail();
            }
            finally
            {
                Cursor.Current = cr;
            }
        }

        private void ShowProductDetail()
        {
            if (OnGridSelectionChanged != null)
                OnGridSelectionChanged(this, new EventArgs());
        }

        protected override void CloneFiles(BaseBusinessObject originalProduct, BaseBusinessObject DuplicitProduct, MasterEditForm form)
        {
            // The original's files are read through a separate file system, so the edit form's
            // file system holds only the copies.
            SQLFileSystem sfsin = new SQLFileSystem(Infrastructure);

            // The copies are created in the edit form's file system, so they are saved with the
            // new product.
            SQLFileSystem sfsout = (form.ClientUserControl as ProductsCodebookEdit).SqlFileSystem;
            sfsin.LoadFilesFromLevel(SQLLevels.Products, ((Product)originalProduct).IDProduct);
            SQLFile sqlFile = null, sqlFile2 = null;
            // A missing ID leaves the matching source file null, and nothing is copied for it.
            if (((Product)originalProduct).IDThumbnail != string.Empty)
            {
                sqlFile = sfsin.GetFileByID(((Product)originalProduct).IDThumbnail);
            }
            if (((Product)originalProduct).IDPicture != string.Empty)
            {
                sqlFile2 = sfsin.GetFileByID(((Product)originalProduct).IDPicture);
            }

            if (sqlFile != null)
            {
                // Thumbnail and picture each get a new file under the new product's key, and the
                // product's IDs point to the copies.
                SQLFile file2 = sfsout.CreateFile(SQLLevels.Products, DuplicitProduct.PrimaryKey);
                file2.AssignFromSqlFile(sqlFile);
                ((Product)DuplicitProduct).IDThumbnail = file2.ID.ToString();
            }
            // The picture copy mirrors the thumbnail copy. After both, PictureRead on the edit
            // control is set even when neither file was copied.
            if (sqlFile2 != null)
            {
                SQLFile file3 = sfsout.CreateFile(SQLLevels.Products, DuplicitProduct.PrimaryKey);
                file3.AssignFromSqlFile(sqlFile2);
                ((Product)DuplicitProduct).IDPicture = file3.ID.ToString();
            }
            (form.ClientUserControl as ProductsCodebookEdit).PictureRead = true;
        }

        public void MassOverValue()
        {
                    // Runs the revaluation with this codebook as sender and empty event arguments.
                    FilterToolbarControl_OnOverValuationClick(this, new System.EventArgs());
        }

        string FormatBoolean(bool value)
        {
            // The grid shows booleans as language strings: 681 for true and 682 for false.
            if (value)
                return Infrastructure.LanguageManager.GetString(681);
            else
                return Infrastructure.LanguageManager.GetString(682);
        }

        protected override void UpdateContextMenu()
        {
            try
            {
                // The base menu is built first. The new items go at index 2, after the base
                // class's first two items.
                base.UpdateContextMenu();

                ToolStripSeparator sep = new ToolStripSeparator();
                // Every item is inserted at index 2, so each new item lands above the one inserted
                // before it. The final order is the reverse of the code order.
                ContextMenuStrip.Items.Insert(2, sep);

                ToolStripMenuItem menu;
                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2338));
                menu.Click += new EventHandler(menu_Click);
                menu.Image = Resources.remove;
                // Tag 1 marks items that GridMenuOpen disables in the whole assortment.
                menu.Tag = 1;
                ContextMenuStrip.Items.Insert(2, menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2341));
                // Also tagged 1, so removing all listed products from the level is disabled in the
                // whole assortment too.
                menu.Tag = 1;
                menu.Click += new EventHandler(menu1_Click);
                menu.Image = Resources.remove;
                ContextMenuStrip.Items.Insert(2, menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2543));
                menu.Tag = 1;
                menu.Click += new EventHandler(mDeleteFromDep_Click);
                menu.Image = Resources.remove;
                ContextMenuStrip.Items.Insert(2, menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2585));
                menu.Click += new EventHandler(mGenThumbs_Click);
                menu.Image = Resources.ico_big_thumb;
                ContextMenuStrip.Items.Insert(2, menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2371));
                menu.Click += new EventHandler(menu_Clone);
                menu.Image = Resources.ico_copy_item;
                ContextMenuStrip.Items.Insert(2, menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4053));
                menu.Click += new EventHandler(menu_CloneWithoutPictures);
                menu.Image = Resources.ico_copy_item;
                ContextMenuStrip.Items.Insert(2, menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2150) + "...");
                menu.Click += new EventHandler(menuOverPrice_Click);
                menu.Image = Resources.priplatky;


                ContextMenuStrip.Items.Insert(2, menu);

                // This parent has no click handler; it only holds the set and remove entries.
                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "menuAmountPrices"));
                menu.Image = Resources.amountdiscount;
                ContextMenuStrip.Items.Insert(2, menu);

                ToolStripMenuItem amount = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "menuMassSetAmountPrice") + "...");
                amount.Click += MassSetAmountPrice;
                amount.Image = Resources.amountdiscount;
                menu.DropDownItems.Add(amount);

                // The remove entry opens a further submenu that chooses between the active
                // currency and all currencies.
                amount = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "menuMassRemoveAmountPrices"));
                amount.Image = Resources.discardamountdiscount;
                menu.DropDownItems.Add(amount);

                ToolStripMenuItem subAmount = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "menuMassRemoveAmountPricesForCurrentCurrency") + "...");
                subAmount.Click += MassRemoveAmountPricesForCurrentCurrency;
                amount.DropDownItems.Add(subAmount);

                subAmount = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(this, "menuMassRemoveAmountPricesForAllCurrencies") + "...");
                subAmount.Click += MassRemoveAmountPricesForAllCurrencies;
                amount.DropDownItems.Add(subAmount);

                // After all inserts at index 2, the order from index 2 is: loyalty submenu,
                // quantity-price submenu, revaluation, clone without pictures, clone, thumbnails,
                // department removal, removal of all listed products from the level, removal from
                // the level, separator.
                ToolStripMenuItem loyaltyMenuItem = new ToolStripMenuItem();
                loyaltyMenuItem.Image = Resources.clubcard_gift_16x16;
                loyaltyMenuItem.Text = Infrastructure.LanguageManager.GetString(3050);
                // The loyalty submenu opens to the right and offers enable, disable and price in
                // points.
                loyaltyMenuItem.DropDownDirection = ToolStripDropDownDirection.Right;
                this.ContextMenuStrip.Items.Insert(2, loyaltyMenuItem);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3080));
                menu.Click += mSetLoyaltyEnabled_Click;
                loyaltyMenuItem.DropDownItems.Add(menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3081));
                menu.Click += mSetLoyaltyDisabled_Click;
                loyaltyMenuItem.DropDownItems.Add(menu);

                menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3082));
                menu.Click += mSetPointPrice_Click;
                loyaltyMenuItem.DropDownItems.Add(menu);


                // The auction item and its separator go directly below the delete item, if that
                // item exists.
                int deleteItemsPos = this.ContextMenuStrip.Items.IndexOfKey("btnDeleteItems");
                if (deleteItemsPos > -1)
                {
                  var sepLast = new ToolStripSeparator();
                  // The index is read after the inserts above, so it already reflects their shift.
                  // The separator goes right after the delete item and the auction item after the
                  // separator.
                  this.ContextMenuStrip.Items.Insert(deleteItemsPos +1, sepLast);
                  menu = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(4204) + "...");
                  menu.Click += new EventHandler(CreateAuctionsEvent);
                  menu.Image = Resources.aukro;
                  ContextMenuStrip.Items.Insert(deleteItemsPos+2, menu);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void CreateAuctionsEvent(object sender, EventArgs e)
        {
            // A new collection named "products" holds only the selected products.
            ProductCollection prod = new ProductCollection(
                Infrastructure.BusinessCore, "products");

            // A manually filled collection is handed over, so only the selected products are sent.
            prod.ManuallyFilled = true;
            for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
            {
                // Products are added in the order of DataGrid.SelectedRows.
                prod.Add(DataCollection[DataGrid.SelectedRows[i].Index] as Product);
            }
            // The auction module is addressed by its module Guid.
            InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}"), "CreateAuctions", prod);
        }

        /// <summary>
        /// End prices are copied specially, because the grid shows computed values; all other
        /// columns use the base behaviour.
        /// </summary>
        protected override void MassFieldReplace(int RowID, int ColumnID, bool Rewrite)
        {
            // The column definition is taken by ColumnID from the grid definition, and its flags
            // and name choose the branch.
            GridColumn currCol = DataGrid.GridDefinition.Columns[ColumnID];
            if (currCol.MassReplaceDisabled)
            {
                // A column marked MassReplaceDisabled only gets a message naming it, and nothing
                // is changed.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0),
                    string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2589), InstanceInfo.Infrastructure.LanguageManager.GetString(currCol.NameTextID)),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Hand);
            }
            else if (currCol.Name.ToLower() == "endprice" || currCol.Name.ToLower() == "endpricewithvat")
            {
                // The value is taken from the clicked row's product. If the product has no end
                // price, it is computed from the VAT rate; without a rate, int.MinValue (unset) is
                // written.
                double val = int.MinValue;
                Product prod = GetItemFromCollection(RowID) as Product;
                CountryVATRate vr;
                CalcPrice calcPrice;

                // The ternary picks the side to test: EndPriceValue for endprice and
                // EndPriceValueWithVat otherwise.
                if ((currCol.Name.ToLower() == "endprice" ? prod.EndPriceValue : prod.EndPriceValueWithVat) != int.MinValue)
                    if (currCol.Name.ToLower() == "endprice")
                        val = prod.EndPriceValue;
                    else
                        val = prod.EndPriceValueWithVat;
                else
                {
                    vr = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(prod.IDVATRate);
                    if (vr == null)
                        val = int.MinValue;
                    else
                    {
                        // The product's currency is used, or the active currency when the product
                        // has none.
                        calcPrice = new Quaretix.InShop.Modules.PriceModule.CalcPrice(InstanceInfo.Infrastructure.BusinessCore, prod.Currency == null ?
                            InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency : prod.Currency,
                            vr);
                        calcPrice.Value = prod.EndPriceValue;
                        calcPrice.ValueWithVat = prod.EndPriceValueWithVat;
                        // The price is calculated from both current values and the rate. The side
                        // matching the column is then read back, and int.MinValue is kept as
                        // unset.
                        calcPrice.CalculatePricesForVat(vr);
                        if (currCol.Name.ToLower() == "endprice")
                            val = (calcPrice.Value == int.MinValue ? int.MinValue : calcPrice.Value);
                        else
                            val = (calcPrice.ValueWithVat == int.MinValue) ? int.MinValue : calcPrice.ValueWithVat;
                    }
                }

                Cursor.Current = Cursors.WaitCursor;
                WaitFormHelper waitForm = new WaitFormHelper(Infrastructure, false);
                // area counts the rows that got a new price.
                int area = 0;
                try
                {
                    waitForm.SetInfoLabel(Infrastructure.LanguageManager.GetString(2545));
                    waitForm.SetProgressBarMaxValue(DataGrid.SelectedRows.Count);
                    waitForm.Show();

                    for (int i = 0; i < DataGrid.SelectedRows.Count; i++)
                    {
                        // The source row itself is skipped. With Rewrite off, only rows whose cell
                        // is empty are filled.
                        if (RowID != DataGrid.SelectedRows[i].Index)
                        {
                            // With Rewrite on, every selected row other than the source is filled.
                            bool replace = true;
                            if (!Rewrite)
                                replace = DataGrid[ColumnID, DataGrid.SelectedRows[i].Index].Value == null;
                            if (replace)
                            {
                                prod = DataCollection[DataGrid.SelectedRows[i].Index] as Product;
                                // GetPriceListWithEndPricesEx gives the price list the new price
                                // is added to.
                                PriceList prlist = prod.GetPriceListWithEndPricesEx();
                                // The value goes into a new price in the active currency on the
                                // product's end-price list.
                                Price p = prod.AddNewPrice(Infrastructure.BusinessCore.PriceModule.ActiveCurrency,
                                    prlist);
                                if (currCol.Name.ToLower() == "endprice")
                                {
                                    p.Value = val;
                                }
                                else
                                {
                                    p.ValueWithVat = val;
                                }
                                area++;
                            }
                        }
                        waitForm.SetProgressBarValue(i);
                    }
                }
                finally
                {
                    waitForm.Hide();
                    waitForm.Dispose();
                    waitForm.Dispose();
                    Cursor.Current = Cursors.Default;
                }
                // All changed products are saved once after the loop. The dialog reports the
                // number filled and the number skipped.
                DataCollection.BasicCollection.SaveCollection(true);
                RefreshGrid();

                // With 5 selected rows including the source and 3 filled, the dialog gets 3 and 2;
                // the second count includes the source row.
                StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(2547),
                    string.Format(Infrastructure.LanguageManager.GetString(2546), area, DataGrid.SelectedRows.Count - area),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            else
                base.MassFieldReplace(RowID, ColumnID, Rewrite);
        }

        /// <summary>
        /// Returns false and informs the user when the licence product count is reached. Errors are
        /// logged and allow the action.
        /// </summary>
        private bool CheckRestrictions()
        {
            // Starts as true, so the action is allowed when no restriction applies or when an
            // error occurs.
            bool ret = true;

            try
            {
                // TryLoadData is called on every check; whether it reloads anything is up to
                // MSRestrictions.
                MSRestrictions.Instance.TryLoadData();
                // A demo installation is never limited here.
                if ((MSRestrictions.Instance.IsDemo))
                {
                    ret = true;
                }
                else
                {
                    // If the restrictions are not loaded or the list is null, ret stays true.
                    if ((MSRestrictions.Instance.Loaded) && (MSRestrictions.Instance.RestrictionProxyList != null))
                    {
                        foreach (MSRestrictionProxy proxy in MSRestrictions.Instance.RestrictionProxyList)
                        {
                            // The key is compared exactly, and a null DataCollection skips the
                            // check for this entry.
                            if (proxy.Key == "product_count" && this.DataCollection != null)
                            {
                                int prodCnt = this.DataCollection.Count;
                                int prodVal = (int)proxy.Value;
                                // The limit counts the products currently listed. With a limit of
                                // 500, 500 listed products already block adding or cloning.
                                if (prodCnt >= prodVal)
                                {
                                    ret = false;
                                    // The message format receives a second language string, the
                                    // listed count, the limit and two licence values.
                                    StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(0),
                                    string.Format(Infrastructure.LanguageManager.GetString(3792),
                                    Infrastructure.LanguageManager.GetString(3796), prodCnt, prodVal, MSRestrictions.Instance.Licence, proxy.Licence),
                                      System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                }
                                else
                                    ret = true;
                                // Only the first product_count restriction is checked.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }

            return ret;
        }

        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            // The base painting runs first; this only changes the image settings afterwards.
            base.PaintCellBitmap(sender, e);

            // The first displayed column shows image 0 at x 6. CellValueNeeded pads that column's
            // text so it starts after the image.
            if (DataGrid.GridDefinition.Columns[e.GridViewCellPaintingEventArgs.ColumnIndex].DisplayIndex == 0)
            {
                // The eight spaces CellValueNeeded prepends turn "Chair" into "        Chair",
                // keeping the text clear of the image drawn at x 6.
                e.ImageIndex = 0;
                e.ImageXPos = 6;
            }
        }

        /// <summary>
        /// Keys of the products whose picture or thumbnail tooltip text was last set; 0 means none.
        /// </summary>
        private int lastThumbnailTipKey = 0;
        private int lastPictureTipKey = 0;

        protected override void CellToolTipTextNeeded(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells have index -1 and get no tooltip.
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                if (Tip == null)
                {
                    // A single tooltip is created on first need and reused for all cells.
                    Tip = new MKToolTip();

                }
                string colName = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
                if (colName == "picture")
                {
                    Tip.OwnerDraw = true;
                    // The image is set on every call, even when the text is not reset.
                    Tip.Image = ShowPicture(false, DataCollection[e.RowIndex] as Product);

                    // Tooltip text is reset only when the product changes, so hovering over the
                    // same cell does not reset the tooltip. Resetting the other key makes a switch
                    // between columns refresh it.
                    if (lastPictureTipKey != (DataCollection[e.RowIndex] as Product).PrimaryKey)
                    {
                        Tip.SetToolTip(DataGrid, (DataCollection[e.RowIndex] as Product).Picture);
                        lastPictureTipKey = (DataCollection[e.RowIndex] as Product).PrimaryKey;
                        lastThumbnailTipKey = 0;

                    }
                }
                else if (colName == "thumbnail")
                {
                    Tip.OwnerDraw = true;
                    Tip.Image = ShowPicture(true, DataCollection[e.RowIndex] as Product);

                    if (lastThumbnailTipKey != (DataCollection[e.RowIndex] as Product).PrimaryKey)
                    {
                        Tip.SetToolTip(DataGrid, (DataCollection[e.RowIndex] as Product).Thumbnail);
                        lastThumbnailTipKey = (DataCollection[e.RowIndex] as Product).PrimaryKey;
                        lastPictureTipKey = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the mouse handler, this one always resets the tooltip text.
        /// </summary>
        protected override void CellToolTipTextNeededForToolTip(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
          try
          {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
              if (Tip == null)
              {
                Tip = new MKToolTip();

              }
              string colName = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;
              if (colName == "picture")
              {
                Tip.OwnerDraw = true;
                Tip.Image = ShowPicture(false, DataCollection[e.RowIndex] as Product);
                Tip.SetToolTip(DataGrid, (DataCollection[e.RowIndex] as Product).Picture);
                // Both keys are still updated, so the mouse handler then skips resetting the text
                // for the same product.
                lastPictureTipKey = (DataCollection[e.RowIndex] as Product).PrimaryKey;
                lastThumbnailTipKey = 0;
              }
              else if (colName == "thumbnail")
              {
                Tip.OwnerDraw = true;
                Tip.Image = ShowPicture(true, DataCollection[e.RowIndex] as Product);

                Tip.SetToolTip(DataGrid, (DataCollection[e.RowIndex] as Product).Thumbnail);
                lastThumbnailTipKey = (DataCollection[e.RowIndex] as Product).PrimaryKey;
                lastPictureTipKey = 0;
              }
            }
          }
          catch(Exception ex)
          {
            ProtocolSender.Instance.LogException(ex);
          }
        }

        void menuOverPrice_Click(object sender, EventArgs e)
        {
            // The record-menu revaluation goes through MassOverValue, the same handler the toolbar
            // uses.
            this.MassOverValue();
        }

        void menuCurr_Click(object sender, EventArgs e)
        {
            // The menu's sender and arguments are passed through to the toolbar handler.
            this.FilterToolbarControl_OnCurrencyRateClick(sender, e);
        }

        void mDeleteFromDep_Click(object sender, EventArgs e)
        {
            // true makes DeleteFromDepartment ask for confirmation first.
            DeleteFromDepartment(true);
        }

        void mGenThumbs_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a selection the thumbnail dialog is not opened.
                if (DataGrid.SelectedRows.Count > 0)
                {
                    DataGridViewSelectedRowCollection selected = DataGrid.SelectedRows;

                    ThumbFormAll thumbFormAll = new ThumbFormAll();
                    thumbFormAll.Infrastructure = InstanceInfo.Infrastructure;
                    thumbFormAll.CodeBook = this;
                    // The dialog is modal and receives this codebook through CodeBook.
                    thumbFormAll.ShowDialog(this);

                    // The selection is restored after the dialog, which may have changed it.
                    foreach (DataGridViewRow row in selected)
                    {
                        // Rows are reselected by their index, so the rows at those positions are
                        // selected again.
                        DataGrid.Rows[row.Index].Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        void mSetLoyaltyEnabled_Click(object sender, EventArgs e)
        {
          Product product;
          foreach (DataGridViewRow row in DataGrid.SelectedRows)
          {
            // Each selected row's product is taken from DataCollection by row index.
            product = DataCollection[row.Index] as Product;
            // The enable handler sets 1 and the disable handler sets 2. Each product is saved
            // immediately, one at a time.
            product.CanBuyForPoints = 1;
            product.Save();
          }
        }

        void mSetLoyaltyDisabled_Click(object sender, EventArgs e)
        {
          Product product;
          foreach (DataGridViewRow row in DataGrid.SelectedRows)
          {
            product = DataCollection[row.Index] as Product;
            // 2 is the disabled value, and each product is saved on its own as in the enable
            // handler.
            product.CanBuyForPoints = 2;
            product.Save();
          }
        }

        void mSetPointPrice_Click(object sender, EventArgs e)
        {
            List<Product> products = new List<Product>();
            Product product;
            foreach (DataGridViewRow row in DataGrid.SelectedRows)
            {
              product = DataCollection[row.Index] as Product;
              products.Add(product);
            }
            // The dialog receives the selected products. Nothing is saved or refreshed here after
            // it closes.
            PriceInPoints priceInpoints = new PriceInPoints(products);
            priceInpoints.ShowDialog();
        }

        void menu_Click(object sender, EventArgs e)
        {
            try
            {
                // true makes DeleteFromLevel ask for confirmation. Failures are logged.
                DeleteFromLevel(true);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }
        }

        void menu_CloneWithoutPictures(object sender, EventArgs e)
        {
          PrepareProductClone(false);
        }

        void menu_Clone(object sender, EventArgs e)
        {
          PrepareProductClone(true);
        }

        private void PrepareProductClone(bool withOtherFiles)
        {
          // Cloning goes through the same licence check as adding.
          if (CheckRestrictions())
          {
            // Cloning several products asks first, because each clone is added as a new item.
            if (DataGrid.SelectedRows.Count > 1)
            {
              if (StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(0),
                  string.Format(Infrastructure.LanguageManager.GetString(3783),
                  DataGrid.SelectedRows.Count), System.Windows.Forms.MessageBoxButtons.YesNo,
                  System.Windows.Forms.MessageBoxIcon.Question) != DialogResult.Yes) return;
            }
            Product prod, newprod;
            foreach (DataGridViewRow row in DataGrid.SelectedRows)
            {
              prod = DataCollection[row.Index] as Product;
              // withOtherFiles chooses between a clone with pictures and one without.
              newprod = prod.CloneItem(withOtherFiles);
              // AddCopyItem receives both the copy and the original product.
              AddCopyItem(newprod, prod);
            }
          }
        }

        void menu1_Click(object sender, EventArgs e)
        {
            try
            {
                // The question names the selected tree node, and No returns before anything
                // changes.
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2339),
                    string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2342),
                    categoryTreeView.SelectedNode.Text),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                AVCategoryTreeView.LevelTag tag = categoryTreeView.SelectedNode.Tag as AVCategoryTreeView.LevelTag;

                Cursor.Current = Cursors.WaitCursor;
                Product prod;
                WaitFormHelper waitForm = new WaitFormHelper(Infrastructure, false);
                try
                {
                    waitForm.SetInfoLabel(Infrastructure.LanguageManager.GetString(526));
                    // Unlike DeleteFromLevel, this walks every row in the grid, not only the
                    // selected ones.
                    waitForm.SetProgressBarMaxValue(DataGrid.Rows.Count);
                    waitForm.Show();

                        for (int i = 0; i < DataGrid.Rows.Count; i++)
                        {
                            // DataGrid.Rows[i].Index equals i, so every product in DataCollection
                            // up to the row count is processed.
                            prod = DataCollection[DataGrid.Rows[i].Index] as Product;
                            prod.Inlevels.Refresh();

                            for (int j = 0; j < prod.Inlevels.Count; j++)
                            {
                                if (prod.Inlevels[j].IDLevel == tag.Level.PrimaryKey)
                                {
                                    prod.Inlevels.Remove(j);
                                    break;
                                }
                            }
                            waitForm.SetProgressBarValue(i);
                        }
                    // One collection save after the loop, then a refresh of the grid.
                    DataCollection.SaveCollection(true);
                    RefreshGrid();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    waitForm.Dispose();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex);
            }
        }

        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                // Columns are matched by exact, case-sensitive name. Unmatched names go to the
                // base handler.
                string colName = DataGrid.GridDefinition.Columns[e.ColumnIndex].Name;

                if (colName.CompareTo("name") == 0)
                {
                    // GetItemFromCollection maps the row index to the product, and a null result
                    // leaves the cell value unset.
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    if (prod != null)
                    {
                        // langAttrsType records the result: 0 means attributes exist for the
                        // language, 1 means a name without them, and 2 means neither, in which
                        // case a placeholder text is shown.
                        if (prod.ProductBase.SelectedProductLangAttrs != null)
                        {
                          // With language attributes present, the product's Name is shown as it
                          // is.
                          langAttrsType = 0;
                          e.Value = prod.Name;
                        }
                        else
                        {
                            langAttrsType = 2;
                          if (!String.IsNullOrEmpty(prod.Name))
                            {
                              e.Value = prod.Name;
                              langAttrsType = 1;
                            }
                            if (langAttrsType == 2)
                            {
                              e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(711);
                            }
                        }
                    }
                }
                else if (colName.CompareTo("addedon") == 0)
                {
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    if (prod != null)
                    {
                        // ToLongDateString uses the current culture's long date format.
                        e.Value = prod.AddedOn.ToLongDateString();
                    }
                }
                else if (colName.CompareTo("action") == 0)
                {
                    // The flag columns show localized true/false texts from FormatBoolean.
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).Action);
                }
                else if (colName.CompareTo("picture") == 0)
                {
                    e.Value = (GetItemFromCollection(e.RowIndex) as Product).Picture;
                }
                else if (colName.CompareTo("thumbnail") == 0)
                {
                    e.Value = (GetItemFromCollection(e.RowIndex) as Product).Thumbnail;
                }
                else if (colName.CompareTo("new") == 0)
                {
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).New);
                }
                else if (colName.CompareTo("hidden") == 0)
                {
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).Hidden);
                }
                else if (colName.CompareTo("notinstore") == 0)
                {
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).NotInStore);
                }
                else if (colName.CompareTo("preparing") == 0)
                {
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).Preparing);
                }
                else if (colName.CompareTo("pricehidden") == 0)
                {
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).PriceHidden);
                }
                else if (colName.CompareTo("sale") == 0)
                {
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).Sale);
                }
                else if (colName.CompareTo("saleforbidden") == 0)
                {
                    e.Value = FormatBoolean((GetItemFromCollection(e.RowIndex) as Product).SaleForbidden);
                }
                else if (colName.CompareTo("type") == 0)
                {
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    // Type values 0 to 3 map to language strings; any other value leaves the cell
                    // empty.
                    switch (prod.Type)
                    {
                        case 1:
                            e.Value = Infrastructure.LanguageManager.GetString(683);
                            break;
                        case 3:
                            e.Value = Infrastructure.LanguageManager.GetString(684);
                            break;
                        case 2:
                            e.Value = Infrastructure.LanguageManager.GetString(685);
                            break;
                        case 0:
                            e.Value = Infrastructure.LanguageManager.GetString(686);
                            break;
                    }
                }
                else if (colName.CompareTo("endprice") == 0)
                {
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    // A missing end price is computed from the other value using the product's VAT
                    // rate. If the rate cannot be found, the cell stays empty.
                    if (prod.EndPriceValue != int.MinValue)
                        e.Value = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency.FormatPrice(prod.EndPriceValue );
                    else
                    {
                        CountryVATRate vr = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(prod.IDVATRate);
                        if (vr == null)
                            e.Value = null;
                        else
                        {
                            CalcPrice calcPrice = new CalcPrice(InstanceInfo.Infrastructure.BusinessCore, prod.Currency == null ?
                                InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency : prod.Currency,
                                vr);
                            calcPrice.Value = prod.EndPriceValue;
                            calcPrice.ValueWithVat = prod.EndPriceValueWithVat;
                            calcPrice.CalculatePricesForVat(vr);
                            e.Value = (calcPrice.Value == int.MinValue ? null : InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency.FormatPrice(calcPrice.Value));
                        }
                    }
                }
                else if (colName.CompareTo("endpricewithvat") == 0)
                {
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    if (prod.EndPriceValueWithVat != int.MinValue)
                        e.Value = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency.FormatPrice(prod.EndPriceValueWithVat);
                    else
                    {
                        CountryVATRate vr = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(prod.IDVATRate);
                        if (vr == null)
                            e.Value = null;
                        else
                        {
                            CalcPrice calcPrice = new CalcPrice(InstanceInfo.Infrastructure.BusinessCore, prod.Currency == null ?
                                InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency : prod.Currency,
                                vr);
                            calcPrice.Value = prod.EndPriceValue;
                            calcPrice.ValueWithVat = prod.EndPriceValueWithVat;
                            calcPrice.CalculatePricesForVat(vr);
                            e.Value = (calcPrice.ValueWithVat == int.MinValue ? null : InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency.FormatPrice(calcPrice.ValueWithVat));
                        }
                    }
                }
                else if (colName.CompareTo("kind") == 0)
                {
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    // Kind values 0 to 5 map to language strings; any other value leaves the cell
                    // empty.
                    switch (prod.Kind)
                    {
                        case 1:
                            e.Value = Infrastructure.LanguageManager.GetString(687);
                            break;
                        case 0:
                            e.Value = Infrastructure.LanguageManager.GetString(688);
                            break;
                        case 2:
                            e.Value = Infrastructure.LanguageManager.GetString(689);
                            break;
                        case 3:
                            e.Value = Infrastructure.LanguageManager.GetString(4365);
                            break;
                        case 4:
                            e.Value = Infrastructure.LanguageManager.GetString(4366);
                            break;
                        case 5:
                            e.Value = Infrastructure.LanguageManager.GetString(4367);
                            break;
                    }
                }
                else if (colName.CompareTo("amountinstore") == 0)
                {
                    // A set stock amount is passed as a number and left to the grid to format.
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    // An unset stock amount shows a text instead of a number.
                    if (prod.AmountInStore == int.MinValue)
                    {
                        e.Value = Infrastructure.LanguageManager.GetString(73);
                    }
                    else
                        e.Value = prod.AmountInStore;
                }
                else if (colName.CompareTo("actiondiscountvalue") == 0)
                {
                    Product prod = GetItemFromCollection(e.RowIndex) as Product;
                    if (prod.ActionDiscountValue != int.MinValue)
                    {
                        // Up to two decimals are shown: 12.5 is displayed as "12.5%".
                        e.Value = string.Format("{0:0.##}%", prod.ActionDiscountValue);
                    }
                }
                else if (colName.CompareTo("priceinpoints") == 0)
                {
                  Product prod = GetItemFromCollection(e.RowIndex) as Product;
                  if (prod.PriceInPoints == int.MinValue)
                  {
                    // Without its own point price, the value comes from the loyalty settings
                    // module.
                    e.Value = InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("LoyaltySettingsModule","GetProductPriceInPoints",prod);
                  }
                  else
                    e.Value = prod.PriceInPoints;
                }
                else
                    base.CellValueNeeded(sender, e);

                // The padding leaves room for the row icon painted by PaintCellBitmap.
                if (DataGrid.Columns[e.ColumnIndex].DisplayIndex == 0)
                 e.Value = "        " + e.Value;
            }
            catch (Exception ex)
            {
                // An exception from any column is logged, and the cell keeps whatever value was
                // set before the failure.
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        protected override void GridMenuOpen(object sender, CancelEventArgs e)
        {
            // The base handler runs first. The enabled state of tagged items is then overridden
            // each time the menu opens.
            base.GridMenuOpen(sender, e);

            foreach (ToolStripItem item in ContextMenuStrip.Items)
            {
                // Tag must be a boxed int equal to 1. Other tags and untagged items keep the state
                // the base handler gave them.
                if (item.Tag != null && item.Tag is int && (int)item.Tag == 1)
                {
                    // Items tagged 1 (removal from a level or department) only make sense inside a
                    // category.
                    item.Enabled = SourceLevel.Type != (int)EnumLevelType.ROOT;
                }
            }
        }



    }
}
