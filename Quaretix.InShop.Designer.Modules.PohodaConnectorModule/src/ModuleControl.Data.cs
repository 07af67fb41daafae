/*
 * Holds the data side of the Pohoda connector settings control. The constructor builds the
 * connector manager and the codebook file paths. Save copies every form field into
 * connectorManager.Settings, and LoadMappingCollections fills the mapping grids from those
 * settings. Save writes the field values first, then the import schemas, then persists the
 * settings and applies the SQL configuration. It ends by disabling the save button, which marks
 * that nothing is pending. SaveSettings and ShowWizard both go through Save, and the price-list
 * file is shared by grid loading and cell painting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

using ItemObject = Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper.ItemObject;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	public partial class ModuleControl
	{
		// Data
		private Level selectedLevel = null;
		/// <summary>
		/// Created in the constructor and used by every other method here; its Settings object is
		/// the single target Save writes into.
		/// </summary>
		private PohodaConnectorManager connectorManager;
		/// <summary>
		/// Writes the three import-schema files during Save, each to a path taken from
		/// connectorManager.
		/// </summary>
		private ImportSchemaSetuperUIHelper importSchemaSetuperUIHelper;
		/// <summary>
		/// Copied into Settings.AppPath on every Save and stays empty unless assigned elsewhere.
		/// </summary>
		private string pohodaAppPath = string.Empty;
		// seznam ucetnich jednotek a ceniku nactenych z Pohody (soubory v datove slozce konektoru)
		private string listAccountingUnitFile;
		/// <summary>
		/// Read by ValidPriceLists; when the file is absent, price-list cells are not validated.
		/// </summary>
		private string priceListFile;
		private bool isSettingsLoaded = false;
		// blokovani udalosti behem inicializace
		private int eventsLock = 0;

		private ComponentResourceManager resources = new ComponentResourceManager(typeof(Quaretix.InShop.Designer.Codebooks.BaseCodebook));

		/// <summary>
		/// The constructor raises eventsLock while it initializes and lowers it in finally, so the
		/// counter returns to its prior value even if a step throws.
		/// </summary>
		public ModuleControl()
		{
			eventsLock++;
			try
			{
				// Designer controls must exist before the log explorer properties below are set on
				// logProtocolExplorer1.
				InitializeComponent();

				// nastaveni modulu se ctou a ukladaji pres SqlSettingsProvider do konfigurace uzivatele
				Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = InstanceInfo.Infrastructure.SQLConfig;
				// The manager is created after SqlSettingsProvider.SqlConfig is assigned, and
				// before the log explorer and schema helper, which both take values from it.
				connectorManager = new PohodaConnectorManager(InstanceInfo.Infrastructure);

				// Both codebook files live in the document root resolved for the PohodaConnector
				// type, so they sit beside the connector's other data files.
				string documentRoot = DataConnectorDeployer.GetDocumentRootFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector));
				listAccountingUnitFile = Path.Combine(documentRoot, "ListAccountingUnit.xml");
				priceListFile = Path.Combine(documentRoot, "PriceLists.xml");

				logProtocolExplorer1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
				logProtocolExplorer1.SqlServer = InstanceInfo.Infrastructure.WarehouseInfo.DBServerName;
				logProtocolExplorer1.DBName = InstanceInfo.Infrastructure.WarehouseInfo.DBName;
				// Depends on connectorManager already existing, since the log folder comes from
				// its Setuper.
				logProtocolExplorer1.LogFolderRoot = connectorManager.Setuper.LogFolder;

				importSchemaSetuperUIHelper = new ImportSchemaSetuperUIHelper(InstanceInfo.Infrastructure.LanguageManager, connectorManager);
			}
			finally
			{
				// The greater-than-zero check keeps the counter from going negative.
				if (eventsLock > 0) eventsLock--;
			}
		}

		internal void ChangeLanguage()
		{
		}

		/// <summary>
		/// Aktivace zalozky.
		/// </summary>
		/// <returns>True, pokud zde lze nastavit focus.</returns>
		public bool Activate()
		{
			// Returns false when the tab control cannot take focus, for example while it is hidden
			// or disabled, so the caller can look elsewhere.
			if (tcPohodaSettings.CanFocus)
			{
				tcPohodaSettings.Focus();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Pri zavirani modulu se neulozene zmeny ulozi po potvrzeni uzivatelem.
		/// </summary>
		internal void SaveSettings()
		{
			// An enabled save button is the only sign of unsaved changes; Save disables it, so
			// after a save no prompt appears.
			if (btnSaveChanges.Enabled)
			{
				// The prompt text is the localized string 3125 with a question mark appended;
				// answering No discards nothing and saves nothing.
				if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(tpHeadLine.Text,
						InstanceInfo.Infrastructure.LanguageManager.GetString(3125) + "?",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.Yes)
					Save();
			}
		}

		/// <summary>
		/// Naplni combo volbami prenosu postovneho, baleni a platby jako polozky objednavky.
		/// </summary>
		private void LoadSettingsAllAsOrderItems(ComboBox comboBox, ServicesAsOrderItem value)
		{
			// Adds one item per enum value in declaration order. The matching value is selected as
			// soon as it is added, using the index of the item just appended. If no value matches,
			// the selection is left unchanged.
			foreach (ServicesAsOrderItem item in Enum.GetValues(typeof(ServicesAsOrderItem)))
			{
				comboBox.Items.Add(new ItemObject(item, item.ToString()));
				if (item == value)
					comboBox.SelectedIndex = comboBox.Items.Count - 1;
			}
			// The ItemObject wrapper exposes Text for display and Item for the value; Save reads
			// Item back and casts it to the enum.
			comboBox.DisplayMember = "Text";
			comboBox.ValueMember = "Item";
		}

		/// <summary>
		/// Ulozeni nastaveni z formulare.
		/// </summary>
		private void Save()
		{
			connectorManager.Settings.AppPath = pohodaAppPath;
			connectorManager.Settings.User = txbUserName.Text;
			connectorManager.Settings.Password = txbPassword.Text;
			connectorManager.Settings.ImportSourceFileLocation = txbImportSourceFileLocation.Text;
			connectorManager.Settings.ConnectorAppFolder = txtConnectorAppFolder.Text;
			connectorManager.Settings.StylesheetLocation = txtStylesheetTemplatesLocation.Text;
			connectorManager.Settings.HomeCurrency = txbExternalHomeCurrency.Text;
			connectorManager.Settings.LogServiceEnable = cbLogService.Checked;

			// ucetni jednotka Pohody (datovy soubor, ICO a rok)
			PohodaAccountingUnit accountingUnit = cmbListAccountingUnit.SelectedItem as PohodaAccountingUnit;
			// When no accounting unit is selected, DataFile, Ico and Year keep their earlier
			// values instead of being cleared.
			if (accountingUnit != null)
			{
				connectorManager.Settings.DataFile = accountingUnit.DataFile;
				connectorManager.Settings.Ico = accountingUnit.IC;
				connectorManager.Settings.Year = accountingUnit.Year.ToString();
			}

			// Bez zvolene kategorie se pouzije hlavni kategorizacni uroven.
			Level level;
			// The cast to object forces reference comparison, so any overloaded equality operator
			// on Level is bypassed.
			if ((object)selectedLevel == null)
			{
				// Without a chosen level, the main categorization level is looked up by external
				// ID; if that lookup also fails, Level becomes empty and LevelType becomes ROOT.
				level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID("MAINCATEGORIZATION_LEVEL");
				if ((object)level != null)
				{
					connectorManager.Settings.Level = level.UniqueID;
					connectorManager.Settings.LevelType = (int)level.Type;
				}
				else
				{
					connectorManager.Settings.Level = string.Empty;
					connectorManager.Settings.LevelType = (int)EnumLevelType.ROOT;
				}
			}
			else
			{
				connectorManager.Settings.Level = selectedLevel.UniqueID;
				connectorManager.Settings.LevelType = (int)selectedLevel.Type;
			}
			connectorManager.Settings.UseStorageTreeAsLevels = chbUseStorageTreeAsLevels.Checked;
			connectorManager.Settings.UseTreeAsDepartment = chbUseTreeAsDepartment.Checked;

			connectorManager.Settings.ProductParameterAsSelectable = chbProductParameterAsSelectable.Checked;
			connectorManager.Settings.UseBatchAsProduct = chbUseBatchAsProduct.Checked;
			// Each ItemObject combo stores its value in Item, and the cast recovers the setting
			// type.
			connectorManager.Settings.BatchProductType = (int)((ItemObject)cmbBatchProductType.SelectedItem).Item;
			connectorManager.Settings.ProductImportRequestType = (Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes)((ItemObject)cmbProductImportRequestType.SelectedItem).Item;
			connectorManager.Settings.ProductImportRequestValue = txbProductImportRequestValue.Text;
			connectorManager.Settings.CatalogueNumberFrom = (int)((ItemObject)cmbCatalogueNumber.SelectedItem).Item;
			connectorManager.Settings.NameFrom = (Quaretix.InShop.PohodaConnectors.ProductImportNameFrom)((ItemObject)cmbNameFrom.SelectedItem).Item;
			connectorManager.Settings.DescriptionFrom = (Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom)((ItemObject)cmbDescriptionFrom.SelectedItem).Item;
			connectorManager.Settings.EnhancedDescriptionFrom = (Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom)((ItemObject)cmbEnhancedDescriptionFrom.SelectedItem).Item;
			connectorManager.Settings.UseCountMinusReceivedOrders = chbUseCountMinusReceivedOrders.Checked;
			connectorManager.Settings.UseCountMinusReservation = chbUseCountMinusReservation.Checked;
			connectorManager.Settings.UseNotNegativeCount = chbUseNotNegativeCount.Checked;
			connectorManager.Settings.UsePriceWithVat = cbPriceWithVat.Checked;
			connectorManager.Settings.ImportWithSelectedLanguague = chbImportWithSelectedLanguague.Checked;
			// Only this combo is guarded; with nothing selected, the stored language ID keeps its
			// previous value.
			if (cmbImportWithSelectedLanguague.SelectedItem != null)
				connectorManager.Settings.ImportWithSelectedLanguagueID = (int)((ItemObject)cmbImportWithSelectedLanguague.SelectedItem).Item;
			connectorManager.Settings.MeasureUnitNameForSale = avleMeasureUnitNameForSale.Text;
			connectorManager.Settings.MeasureUnitNameForSalePrice = avleMeasureUnitNameForSalePrice.Text;
			connectorManager.Settings.UseSaleAsPreferValue = rbPreferSale.Checked;

			connectorManager.Settings.PostageAsOrderItem = (ServicesAsOrderItem)((ItemObject)cmbPostageAsOrderItem.SelectedItem).Item;
			connectorManager.Settings.PackingAsOrderItem = (ServicesAsOrderItem)((ItemObject)cmbPackingAsOrderItem.SelectedItem).Item;
			connectorManager.Settings.PaymentAsOrderItem = (ServicesAsOrderItem)((ItemObject)cmbPaymentAsOrderItem.SelectedItem).Item;
			connectorManager.Settings.PostageAsOrderItemText = txbPostageAsOrderItemText.Text;
			connectorManager.Settings.PackingAsOrderItemText = txbPackingAsOrderItemText.Text;
			connectorManager.Settings.PaymentAsOrderItemText = txbPaymentAsOrderItemText.Text;
			connectorManager.Settings.PostageAsOrderItemVatRate = txbPostageAsOrderItemVatRate.Text;
			connectorManager.Settings.PackingAsOrderItemVatRate = txbPackingAsOrderItemVatRate.Text;
			connectorManager.Settings.PaymentAsOrderItemVatRate = txbPaymentAsOrderItemVatRate.Text;
			connectorManager.Settings.UseChargesWithVat = cbChargesWithVat.Checked;
			connectorManager.Settings.OrderDateTimeIgnoreTo = dtpOrderDateTimeIgnoreTo.Value;
			// The checkboxes ask what to omit, while the settings store what to include, so the
			// values are negated: a checked omit box gives WithOrdersWithoutAddress = false.
			connectorManager.Settings.WithOrdersWithoutAddress = !checkOmitOrdersWithoutAddress.Checked;
			connectorManager.Settings.WithOrdersWithoutItems = !checkOmitOrdersWithoutItems.Checked;
			connectorManager.Settings.OrderComment = avOrderCommentFormator.Text;
			connectorManager.Settings.OrderText = avOrderTextFormator.Text;
			connectorManager.Settings.SettlingExtraPayCodes = avleSettlingExtraPayCodes.Text;
			connectorManager.Settings.AuthorExtraPayCodes = avleAuthorExtraPayCodes.Text;
			connectorManager.Settings.IsExtraPayWithVat = chbIsExtraPayWithVat.Checked;

			connectorManager.Settings.AddressFromTo = (Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo)((ItemObject)cmbAddress.SelectedItem).Item;
			connectorManager.Settings.SurnameToCompaneyName = chbSurnameToCompaneyName.Checked;
			connectorManager.Settings.UnregisteredToAddressbook = chbUnregisteredToAddressbook.Checked;

			// mapovani
			connectorManager.Settings.VatRateMapping = UIMappingHelper.GetMappingValues(dgvVatRates);
			connectorManager.Settings.PriceListMapping = UIMappingHelper.GetMappingValues(dgvPriceLists);
			connectorManager.Settings.CountryMapping = UIMappingHelper.GetMappingValues(dgvCountries);
			connectorManager.Settings.PaymentsMapping = UIMappingHelper.GetMappingValues(dgvPayments);

			// pravidla importu
			importSchemaSetuperUIHelper.SaveSchema(connectorManager.CatalogueImportSchemaPath);
			importSchemaSetuperUIHelper.SaveSchema(connectorManager.CustomerImportSchemaPath);
			importSchemaSetuperUIHelper.SaveSchema(connectorManager.OrdersImportSchemaPath);

			// Settings are saved first, then the SQL configuration applies the changes; disabling
			// the button last marks the form as clean.
			connectorManager.Settings.Save();
			InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
			btnSaveChanges.Enabled = false;
		}

		/// <summary>
		/// Naplni mapovaci tabulky (sazby DPH, ceniky, zeme, platby) podle ulozeneho nastaveni;
		/// ceniky se overuji proti seznamu nactenemu z Pohody.
		/// </summary>
		private void LoadMappingCollections()
		{
			// Each grid is built from the business-core codebook, the stored mapping and a label
			// selector. Only the price-list grid receives a validation list; the others pass null.
			UIMappingHelper.BuildDataGridViewRow(dgvVatRates, InstanceInfo.Infrastructure.BusinessCore.GetVatRates(),
				connectorManager.Settings.VatRateMapping, null,
				(o) => { return ((VATRate)o).Description; });

			UIMappingHelper.BuildDataGridViewRow(dgvPriceLists, InstanceInfo.Infrastructure.BusinessCore.GetPriceLists(),
				connectorManager.Settings.PriceListMapping, ValidPriceLists(),
				(o) => { return ((PriceList)o).Description; });

			UIMappingHelper.BuildDataGridViewRow(dgvCountries, InstanceInfo.Infrastructure.BusinessCore.GetCountries(),
				connectorManager.Settings.CountryMapping, null,
				(o) => { return ((Country)o).Name; });

			UIMappingHelper.BuildDataGridViewRow(dgvPayments, InstanceInfo.Infrastructure.BusinessCore.GetPayments(false),
				connectorManager.Settings.PaymentsMapping, null,
				(o) => { return ((PaymentMethod)o).Name; });
		}

		private List<DatabaseRow> ValidPriceLists()
		{
			// Returns null when the exported price-list file does not exist, which callers treat
			// as having nothing to validate against.
			return File.Exists(priceListFile) ? PohodaCodebooksHelper.Deserialize(priceListFile) : null;
		}

		/// <summary>
		/// Import a export jsou mozne jen se zvolenou ucetni jednotkou Pohody.
		/// </summary>
		private void RefreshFormMenu()
		{
			// Both toolbar buttons share one tooltip. It is empty when an accounting unit is
			// selected and holds the localized "main setup missing" message when none is.
			bool accountingUnitSelected = cmbListAccountingUnit.SelectedItem != null;
			tsbExport.Enabled = accountingUnitSelected;
			tsbImport.Enabled = accountingUnitSelected;
			tsbExport.ToolTipText = tsbImport.ToolTipText = accountingUnitSelected ? String.Empty :
				InstanceInfo.Infrastructure.LanguageManager.GetString("Exchanges", "PohodaConnectorModule.msgMainSetupMissing");
		}

		/// <summary>
		/// Pred spustenim pruvodce se vzdy ulozi nastaveni a vygeneruje konfigurace konektoru;
		/// nevalidni konfigurace se jen oznami a pruvodce se neotevre.
		/// </summary>
		public void ShowWizard(WizardMode wizardMode)
		{
			try
			{
				// Save runs first so the form's current values are in connectorManager.Settings
				// before GenerateConfig is called.
				Save();

				ValidResult result = connectorManager.GenerateConfig();
				// A null result shows no message and opens no wizard; an invalid result is shown
				// as text.
				if (result != null && result.IsValid)
				{
					ExchangeWizard wiz = new ExchangeWizard(wizardMode, connectorManager);
					wiz.ShowDialog(this.ParentForm);

					// History is refreshed after every wizard run, while module data is reloaded
					// only when the wizard reports changes.
					RefreshHistory();

					if (wiz.DataWereChanged)
						RefreshDataInModules();
				}
				else
				{
					if (result != null)
						MessageBox.Show(result.ToString());
				}
			}
			catch (Exception E)
			{
				// Any exception, including one from Save, is logged and not rethrown, so the
				// control stays open.
				ProtocolSender.Instance.LogException(E, InstanceInfo.Infrastructure);
			}
		}

		private void RefreshHistory()
		{
			logProtocolExplorer1.DataRefresh();
		}

		private void dgvPriceLists_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// ValidPriceLists reads the file again on each call, so every painted cell in the map
			// column reads it once.
			List<DatabaseRow> validPriceLists = ValidPriceLists();
			// A RowIndex of -1 is the header row, which is excluded; decoration happens only when
			// the price-list file exists.
			if (e.ColumnIndex == columnPriceListMap.Index && e.RowIndex >= 0 && validPriceLists != null)
				DataGridViewCellValidDecorate(e, validPriceLists);
		}

		/// <summary>
		/// The VAT, country and payment grids get no validation list, so their handlers leave
		/// painting to the default.
		/// </summary>
		private void dgvVatRates_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
		}

		private void dgvCountries_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
		}

		private void dgvPayments_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
		}
	}
}
