namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule {
    using System;
    using System.IO;
    using System.Drawing;
    using System.Windows.Forms;
	using System.Collections.Generic;
	using System.ComponentModel;
    using Quaretix.InShop.DataExchange.DataConnectors;

    using ContentsTreeView = Quaretix.InShop.Designer.GUI.Components.DropDownTreeView;

    public partial class ModuleControl {
        public void LoadSettings() {
            btnSaveChanges.Enabled = false;
            eventsLock++;
            try {
                txbUserName.Text = String.IsNullOrEmpty(connectorManager.Settings.User) ? "Admin" : connectorManager.Settings.User;
                txbPassword.Text = connectorManager.Settings.Password;
                txbImportSourceFileLocation.Text = connectorManager.Settings.ImportSourceFileLocation;
                txtConnectorAppFolder.Text = connectorManager.Settings.ConnectorAppFolder;
                if (String.IsNullOrEmpty(txtConnectorAppFolder.Text))
                    txtConnectorAppFolder.Text = Quaretix.InShop.DataExchange.DataConnectors.DataConnectorDeployer.GetDefaultAppFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)); 
                RefreshAccountingUnit();
                RefreshPriceListMenu();
                if (!isSettingsLoaded) {
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCatalogue, connectorManager.CatalogueImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwCustomer, connectorManager.CustomerImportSchemaPath);
                    importSchemaSetuperUIHelper.FillDropDownTreeView(stwOrders, connectorManager.OrdersImportSchemaPath);
                }
                //UI mapping stuff follows
                if (cmbPackingAsOrderItem.Items.Count == 0) {
                    LoadSettingsAllAsOrderItems(cmbPackingAsOrderItem, connectorManager.Settings.PackingAsOrderItem);
                }
                if (cmbPostageAsOrderItem.Items.Count == 0) {
                    LoadSettingsAllAsOrderItems(cmbPostageAsOrderItem, connectorManager.Settings.PostageAsOrderItem);
                }
                if (cmbPaymentAsOrderItem.Items.Count == 0) {
                    LoadSettingsAllAsOrderItems(cmbPaymentAsOrderItem, connectorManager.Settings.PaymentAsOrderItem);
                }
                //UI mapping stuff follows
                if (cmbProductImportRequestType.Items.Count == 0) {
					cmbProductImportRequestType.Items.Add(new UIMappingHelper.ItemObject(
						Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes.stockID_Eshop,
						InstanceInfo.Infrastructure.LanguageManager.GetString(4009)));
					cmbProductImportRequestType.Items.Add(new UIMappingHelper.ItemObject(
						Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes.PLU,
						InstanceInfo.Infrastructure.LanguageManager.GetString(4010)));
					cmbProductImportRequestType.Items.Add(new UIMappingHelper.ItemObject(
						Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes.stockStore,
						InstanceInfo.Infrastructure.LanguageManager.GetString(4011)));
                    cmbProductImportRequestType.DisplayMember = "Text";
                    cmbProductImportRequestType.ValueMember = "Item";
                }
                if (connectorManager.Settings.ProductImportRequestType == Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes.stockID_Eshop)
                    cmbProductImportRequestType.SelectedIndex = 0;
                else if (connectorManager.Settings.ProductImportRequestType == Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes.PLU)
                    cmbProductImportRequestType.SelectedIndex = 1;
                else
                    cmbProductImportRequestType.SelectedIndex = 2;
                txbProductImportRequestValue.Text = connectorManager.Settings.ProductImportRequestValue;
                TextBoxValidDecorate(txbProductImportRequestValue);
                txbPostageAsOrderItemText.Text = connectorManager.Settings.PostageAsOrderItemText;
                txbPackingAsOrderItemText.Text = connectorManager.Settings.PackingAsOrderItemText;
                txbPaymentAsOrderItemText.Text = connectorManager.Settings.PaymentAsOrderItemText;
                cbPriceWithVat.Checked = connectorManager.Settings.UsePriceWithVat;
                cbChargesWithVat.Checked = connectorManager.Settings.UseChargesWithVat;
                dtpOrderDateTimeIgnoreTo.Value = connectorManager.Settings.OrderDateTimeIgnoreTo;
                checkOmitOrdersWithoutAddress.Checked = !connectorManager.Settings.WithOrdersWithoutAddress;
                checkOmitOrdersWithoutItems.Checked = !connectorManager.Settings.WithOrdersWithoutItems;
                if (!String.IsNullOrEmpty(connectorManager.Settings.HomeCurrency))
                    txbExternalHomeCurrency.Text = connectorManager.Settings.HomeCurrency;
                else if ((object)InstanceInfo.Infrastructure.DefaultCurrency != null)
                    txbExternalHomeCurrency.Text = InstanceInfo.Infrastructure.DefaultCurrency.Code;
                chbImportWithSelectedLanguague.Checked = connectorManager.Settings.ImportWithSelectedLanguague;
                cmbImportWithSelectedLanguague.Enabled = connectorManager.Settings.ImportWithSelectedLanguague;
                cmbImportWithSelectedLanguague.DisplayMember = "Text";
                cmbImportWithSelectedLanguague.ValueMember = "Item";
                cmbImportWithSelectedLanguague_CreateItems();
                if (!String.IsNullOrEmpty(connectorManager.Settings.Level))
                    selectedLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(connectorManager.Settings.Level);
                avleNewLevelParentLevel.Text = (object)selectedLevel!=null ? selectedLevel.Name : String.Empty ;
                if (String.IsNullOrEmpty(connectorManager.Settings.AppPath))
                    SetAppPath(true);
                else
                    SetAppPath(connectorManager.Settings.AppPath, true);
                cbLogService.Checked = connectorManager.Settings.LogServiceEnable;
                chbProductParameterAsSelectable.Checked = connectorManager.Settings.ProductParameterAsSelectable;
                //Services for EShop Section
                if (cmbNameFrom.Items.Count == 0) {
                    cmbNameFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportNameFrom.Name,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4552)));
                    cmbNameFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportNameFrom.ShortName,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4553)));
                    cmbNameFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportNameFrom.Text,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4554)));
                    cmbNameFrom.DisplayMember = "Text";
                    cmbNameFrom.ValueMember = "Item";
                }
                switch (connectorManager.Settings.NameFrom) {
                    case Quaretix.InShop.PohodaConnectors.ProductImportNameFrom.Name:
                        cmbNameFrom.SelectedIndex = 0;
                        break;
                    case Quaretix.InShop.PohodaConnectors.ProductImportNameFrom.ShortName:
                        cmbNameFrom.SelectedIndex = 1;
                        break;
                    case Quaretix.InShop.PohodaConnectors.ProductImportNameFrom.Text:
                        cmbNameFrom.SelectedIndex = 2;
                        break;
                    default:
                        cmbNameFrom.SelectedIndex = 0;
                        break;
                }
                if (cmbDescriptionFrom.Items.Count == 0) {
                    cmbDescriptionFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Note,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4559)));
                    cmbDescriptionFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Description,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4560)));
                    cmbDescriptionFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.None,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4561)));
                    cmbDescriptionFrom.DisplayMember = "Text";
                    cmbDescriptionFrom.ValueMember = "Item";
                }
                switch (connectorManager.Settings.DescriptionFrom) {
                    case Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Note:
                        cmbDescriptionFrom.SelectedIndex = 0;
                        break;
                    case Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Description:
                        cmbDescriptionFrom.SelectedIndex = 1;
                        break;
                    case Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.None:
                        cmbDescriptionFrom.SelectedIndex = 2;
                        break;
                    default:
                        cmbDescriptionFrom.SelectedIndex = 0;
                        break;
                }
                if (cmbEnhancedDescriptionFrom.Items.Count == 0) {
                    cmbEnhancedDescriptionFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Note,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4559)));
                    cmbEnhancedDescriptionFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Description,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4560)));
                    cmbEnhancedDescriptionFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.None,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4561)));
                    cmbEnhancedDescriptionFrom.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.EnhancedDescription,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4562)));
                    cmbEnhancedDescriptionFrom.DisplayMember = "Text";
                    cmbEnhancedDescriptionFrom.ValueMember = "Item";
                }
                switch (connectorManager.Settings.EnhancedDescriptionFrom) {
                    case Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Note:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 0;
                        break;
                    case Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.Description:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 1;
                        break;
                        case Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.None:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 2;
                        break;
                    case Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom.EnhancedDescription:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 3;
                        break;
                    default:
                        cmbEnhancedDescriptionFrom.SelectedIndex = 0;
                        break;
                }
                chbUseBatchAsProduct.Checked = connectorManager.Settings.UseBatchAsProduct;
                if (cmbBatchProductType.Items.Count == 0) {
                    cmbBatchProductType.Items.Add(new UIMappingHelper.ItemObject(
                        1,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4043)));
                    cmbBatchProductType.Items.Add(new UIMappingHelper.ItemObject(
                        3,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4044))); 
                    cmbBatchProductType.Items.Add(new UIMappingHelper.ItemObject(
                        4,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4045)));
                    cmbBatchProductType.Items.Add(new UIMappingHelper.ItemObject(
                        5,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4046)));
                    cmbBatchProductType.Items.Add(new UIMappingHelper.ItemObject(
                        6,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4047)));
                    cmbBatchProductType.DisplayMember = "Text";
                    cmbBatchProductType.ValueMember = "Item";
                }
                switch (connectorManager.Settings.BatchProductType) {
                    case 1:
                        cmbBatchProductType.SelectedIndex = 0;
                        break;
                    case 3:
                        cmbBatchProductType.SelectedIndex = 1;
                        break;
                    case 4:
                        cmbBatchProductType.SelectedIndex = 2;
                        break;
                    case 5:
                        cmbBatchProductType.SelectedIndex = 3;
                        break;
                    case 6:
                        cmbBatchProductType.SelectedIndex = 4;
                        break;
                    default:
                        cmbBatchProductType.SelectedIndex = 1;
                        break;
                }
                chbUseCountMinusReceivedOrders.Checked = connectorManager.Settings.UseCountMinusReceivedOrders;
                chbUseCountMinusReservation.Checked = connectorManager.Settings.UseCountMinusReservation;
                chbUseNotNegativeCount.Enabled = chbUseCountMinusReceivedOrders.Checked || chbUseCountMinusReservation.Checked;
                chbUseNotNegativeCount.Checked = connectorManager.Settings.UseNotNegativeCount;
                if (cmbCatalogueNumber.Items.Count == 0) {
                    cmbCatalogueNumber.Items.Add(new UIMappingHelper.ItemObject(
                        0,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4034)));
                    cmbCatalogueNumber.Items.Add(new UIMappingHelper.ItemObject(
                        1,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4035)));
                    cmbCatalogueNumber.Items.Add(new UIMappingHelper.ItemObject(
                        2,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4036)));
                    cmbCatalogueNumber.DisplayMember = "Text";
                    cmbCatalogueNumber.ValueMember = "Item";
                }
                cmbCatalogueNumber.SelectedIndex = connectorManager.Settings.CatalogueNumberFrom;
                if (String.IsNullOrEmpty(connectorManager.Settings.StylesheetLocation))
                    txtStylesheetTemplatesLocation.Text = connectorManager.Setuper.ExportLocations.StylesheetLocation;
                else
                    if (Quaretix.InShop.DataExchange.DataConnectors.DataConnectorDeployer.IsStylesheetFolderEqual(
                        connectorManager.Setuper.ExportLocations.StylesheetLocation,
                            connectorManager.Settings.StylesheetLocation))
                        txtStylesheetTemplatesLocation.Text = connectorManager.Setuper.ExportLocations.StylesheetLocation;
                    else
                        txtStylesheetTemplatesLocation.Text = connectorManager.Settings.StylesheetLocation;
                avleMeasureUnitNameForSale.Text = connectorManager.Settings.MeasureUnitNameForSale;
                avleMeasureUnitNameForSalePrice.Text = connectorManager.Settings.MeasureUnitNameForSalePrice;
                rbPreferSale.Checked = connectorManager.Settings.UseSaleAsPreferValue;
                rbPreferSalePrice.Checked = !connectorManager.Settings.UseSaleAsPreferValue;
                //UI mapping stuff follows
                if (cmbAddress.Items.Count == 0) {
                    cmbAddress.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo.ContactAddress,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4577)));
                    cmbAddress.Items.Add(new UIMappingHelper.ItemObject(
                        Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo.InvoiceAddress,
                        InstanceInfo.Infrastructure.LanguageManager.GetString(4578)));
                    cmbAddress.DisplayMember = "Text";
                    cmbAddress.ValueMember = "Item";
                }
                switch (connectorManager.Settings.AddressFromTo) {
                    case Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo.ContactAddress:
                        cmbAddress.SelectedIndex = 0;
                        break;
                    case Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo.InvoiceAddress:
                        cmbAddress.SelectedIndex = 1;
                        break;
                    default:
                        cmbAddress.SelectedIndex = 0;
                        break;
                }
                chbUseStorageTreeAsLevels.Checked = connectorManager.Settings.UseStorageTreeAsLevels; 
                chbUseTreeAsDepartment.Checked = connectorManager.Settings.UseTreeAsDepartment;
                chbSurnameToCompaneyName.Checked = connectorManager.Settings.SurnameToCompaneyName; 
                chbUnregisteredToAddressbook.Checked = connectorManager.Settings.UnregisteredToAddressbook; 
                avleSettlingExtraPayCodes.Text = connectorManager.Settings.SettlingExtraPayCodes; 
                avleAuthorExtraPayCodes.Text = connectorManager.Settings.AuthorExtraPayCodes;
                chbIsExtraPayWithVat.Checked = connectorManager.Settings.IsExtraPayWithVat;
                txbPaymentAsOrderItemVatRate.Text = connectorManager.Settings.PaymentAsOrderItemVatRate;
                txbPackingAsOrderItemVatRate.Text = connectorManager.Settings.PackingAsOrderItemVatRate;
                txbPostageAsOrderItemVatRate.Text = connectorManager.Settings.PostageAsOrderItemVatRate;
                if (cbChargesWithVat.Checked) {
                    txbPostageAsOrderItemVatRate.Enabled = true;
                    txbPackingAsOrderItemVatRate.Enabled = true;
                    txbPaymentAsOrderItemVatRate.Enabled = true;
                } else {
                    txbPostageAsOrderItemVatRate.Enabled = false;
                    txbPackingAsOrderItemVatRate.Enabled = false;
                    txbPaymentAsOrderItemVatRate.Enabled = false;
                }
                avOrderCommentFormator.Text = connectorManager.Settings.OrderComment;
                avOrderTextFormator.Text = connectorManager.Settings.OrderText;
                LoadMappingCollections();
                if (cmbListAccountingUnit.SelectedItem == null)
                    RefreshFormMenu();
                isSettingsLoaded = true;
                if (tcPohodaSettings.CanFocus)
                    tcPohodaSettings.Focus();
                Activate();
            } finally {
                if (eventsLock > 0) eventsLock--;
            }
        }
        private void RefreshDataInModules() {
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9"), false, "Refresh", new object[0]);
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7B5C485D-35E2-437b-96D9-74874800D58E"), false, "Refresh", new object[0]);
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("2691A3A4-0AF7-462b-9BC8-71919F7EB9AF"), false, "Refresh", new object[0]);
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"), false, "Refresh", new object[0]);
            InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("FDFE6679-F551-4773-96A9-3E84B009E92F"), false, "Refresh", new object[] { "Manufacturers,Properties" });
        }
        private bool SaveEnable() {
            if (eventsLock == 0) {
                btnSaveChanges.Enabled = true;
                return true;
            } else return false;
        }
        private bool SetAppPath(bool autoShowMoneyFinderForm) {
            return SetAppPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"STORMWARE\Pohoda\Pohoda.exe"), autoShowMoneyFinderForm);
        }
        private bool SetAppPath(string appPath, bool autoShowFinderForm) {
            pohodaAppPath = String.Empty;
            if (!(String.IsNullOrEmpty(appPath)) && (File.Exists(appPath))) {
                pohodaAppPath = appPath;
                if (appPath.StartsWith(@"\") && !(txtConnectorAppFolder.Text.StartsWith(@"\"))) {
                    Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(4003), InstanceInfo.Infrastructure.LanguageManager.GetString(4004), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtConnectorAppFolder.Text = String.Empty;
                    txtConnectorAppFolder.Focus();
                }
                SaveEnable();
                return true;
            } else
                if (autoShowFinderForm)
                    return ShowFinderForm(true);
                else
                    return false;
        }
        private bool ShowFinderForm(bool isAutoFinderMode) {
            PohodaFinderForm form = new PohodaFinderForm();
            form.IsAutoFinderMode = isAutoFinderMode;
            form.AppPath = pohodaAppPath;
            if (form.ShowDialog() == DialogResult.OK)
                return SetAppPath(form.AppPath, false);
            else
                return false;
        }
        private void TextBoxValidDecorate(TextBox textBox) {
            textBox.BackColor = String.IsNullOrEmpty(textBox.Text) ? Color.LightSalmon : Color.White;
        }
        private void DataGridViewCellValidDecorate(DataGridViewCellPaintingEventArgs e, List<Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow> validValues) {
            string cellValue = e.Value as string;
            e.CellStyle.BackColor = String.IsNullOrEmpty(cellValue) || validValues.Exists(
                delegate(Quaretix.InShop.DataConnectors.Configurations.Designer.DatabaseRow obj) {
                    return (obj == null) ? false : obj.Code == cellValue;
                }) ? Color.White : Color.LightSalmon;
        }
        private void RefreshAccountingUnit() {
            cmbListAccountingUnit.DataSource = null;
            if (!File.Exists(listAccountingUnitFile)) return;
            List<Quaretix.InShop.DataExchange.DataConnectors.Pohoda.PohodaAccountingUnit> accountingUnits = Quaretix.InShop.DataExchange.DataConnectors.Pohoda.PohodaAccountingUnitHelper.Deserialize(listAccountingUnitFile);
            if (accountingUnits != null) {
                cmbListAccountingUnit.DataSource = accountingUnits;
                cmbListAccountingUnit.SelectedIndex = accountingUnits.FindIndex(delegate(Quaretix.InShop.DataExchange.DataConnectors.Pohoda.PohodaAccountingUnit pa) {
                    return pa.DataFile == connectorManager.Settings.DataFile;
                });
            }
        }
        private void RefreshPriceListMenu() {
            UIMappingHelper.CreateContextMenu(dgvPriceLists,
          File.Exists(priceListFile) ? Quaretix.InShop.DataExchange.DataConnectors.Pohoda.PohodaCodebooksHelper.Deserialize(priceListFile) : null);
            if (dgvPriceLists.ContextMenuStrip == null)
                dgvPriceLists.ContextMenuStrip = new ContextMenuStrip();
            
            if (dgvPriceLists.ContextMenuStrip.Items.Count > 0)
                dgvPriceLists.ContextMenuStrip.Items.Add(new ToolStripSeparator()); 
            
            ToolStripMenuItem toolStripRefreshList = new ToolStripMenuItem();
            toolStripRefreshList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4005);
            toolStripRefreshList.Click += new EventHandler(toolStripMenuItem_Click);
            dgvPriceLists.ContextMenuStrip.Items.Add(toolStripRefreshList);
        }
    }
}
