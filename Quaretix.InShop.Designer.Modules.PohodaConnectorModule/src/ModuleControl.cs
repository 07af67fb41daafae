/*
 * Event handlers for a Pohoda connector settings control: loading texts, painting the background,
 * starting processes and reacting to edits. On load, every caption, tab title and grid header is
 * read from the language manager by numeric id while the eventsLock counter is raised, and the
 * counter is lowered again in a finally block. Almost every edit handler calls SaveEnable, and a
 * few use its bool result to decide whether to go on. Some handlers also enable or disable related
 * controls, or color a path box by whether its folder exists. Buttons open the import, export or
 * convert wizard, folder pickers, a level selector and an accounting unit loader, start a codebook
 * load, and open a placeholder menu built by reflection; they share connectorManager,
 * selectedLevel and listAccountingUnitFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.PohodaConnectors;

using Quaretix.InShop.Designer.GUI.Components;

using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using static Quaretix.InShop.DataExchange.DataConnectors.UIMappingHelper;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Hlavní control modulu nastavení konektoru
	/// </summary>
	public partial class ModuleControl : UserControl
	{
        #region Kod v ModuleControl.cs_Editor
        
        /// <summary>
        /// Chování formulóře při načítání
        /// </summary>
        private void ModuleControl_Load(object sender, EventArgs e)
        {
        	// Saving starts disabled each time the control loads; the change handlers below call
        	// SaveEnable after an edit.
        	btnSaveChanges.Enabled = false;
            // eventsLock is a counter rather than a flag; it is raised for the whole load and
            // lowered in the finally block, so it returns to its old value even if a text lookup
            // or the info dialog throws.
            eventsLock++;
            try
            {
            	
                // Only the price-with-VAT column gets a Tag; it is set before its header text is
                // filled in below.
                columnPriceWithVat.Tag = "WithVat";

                //názvy tabů
                grbObjednavky.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3775);                
                grbZbozi.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3776);                
                grbPokrocileVolby.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3769);
                
                grCommunication.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3736);
                
                //buttony
                btnSaveChanges.Text = btnSaveChanges.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(3125); //Uložit provedené změny
                
                //testy
                lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3701); //propojení s účetnictvím Pohoda
                tpHeadLine.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3701);
                // Toolbar images are read from the control's resources by key name, and their
                // captions come from the language manager.
                tsbExport.Image = (System.Drawing.Image)resources.GetObject("btnExport.Image");
                tsbExport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3945);//Export
                tsbImport.Image = (System.Drawing.Image)resources.GetObject("btnImport.Image");
                tsbImport.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3944);//Import
                tsbConvert.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3980); //Konvert
                
                // All three lblLike labels show the same string id.
                lblLike1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3991);
                lblLike2.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3991);
                lblLike3.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3991);               
                
                // Captions for the three options that turn postage, packing and payment into order
                // items.
                lblPostageAsOrderItem.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3995);
                lblPackingAsOrderItem.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3996);
                lblPaymentAsOrderItem.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3997);
                
                cbPriceWithVat.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3772);
                cbChargesWithVat.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3812);
				
                // Captions for the order import filters: the ignore-to date and skipping orders
                // that lack an address or items.
                lbOrderDateTimeIgnoreTo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4020);                
                checkOmitOrdersWithoutAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4024);
                checkOmitOrdersWithoutItems.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4028);
                lblOmitOrdersWithoutItems.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4029);

				//název položky v katalogu umístěn do koloně nazev jako první hodnota                
                lblNameFrom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4551);
                //název položky v katalogu umístěn do koloně popis jako první hodnota                
                lblDescriptionFrom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4557);
                //název položky v katalogu umístěn do koloně dalsi_popis jako první hodnota                
                lblEnhancedDescriptionFrom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4558);
                 
                //Použít dvoustupňový kódovník pro položky s parametry Color a Size
                chbProductParameterAsSelectable.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3884);
                //Importovat šarže jako zboží
                chbUseBatchAsProduct.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4042);
                //Na shope zohlednit rezervace a neevidované objednávky
                chbUseCountMinusReceivedOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4564);
                //Na shope zohlednit rezervace a evidované objednávky
                 chbUseCountMinusReservation.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4565);
                //Nižší než nulový stav skladu nebrat do úvahy jako reálný skladový stav
                chbUseNotNegativeCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4563); 

                // Captions on the import and export settings page: source folder, application
                // path, parent level, stylesheet folder, logging and login fields.
                lblImportSourceFileLocation.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3958);
                btnChangeAppPath.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3950);//Změnit path...
                // Labeled edits take their caption through LabelText rather than Text.
                this.avleNewLevelParentLevel.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2377);
                lblStylesheetTemplatesLocation.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3773);
                cbLogService.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3770);
                lblUserName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3959);
                lblPassword.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3960);
                lblExternalHomeCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(970);
                //Importovat do jazyka
                chbImportWithSelectedLanguague.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4041);                
                // The accounting unit list label; that list is filled by
                // btnLoadListAccountingUnit_Click.
                lblListAccountingUnit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3961);
                
                grbZakaznici.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3777);               
                lblAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4576); //Kód adresáře

                // Tab page titles for preferences, the four mapping pages, import and export
                // settings, and history.
                tpPreferenceSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3737);
                tpMappingVatRates.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3738);
                tpMappingPriceLists.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3756);
                tpMappingCountries.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3758);
                tpMappingPayments.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3990);
                tpImportExportSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3739);
                tpHistory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3778);
                
                // Sub-tab titles reuse the same ids as the orders, goods and customers group boxes
                // above.
                tbpImportSettingsOrders.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3775);
                tbpImportSettingsCatalogue.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3776);
                tbpImportSettingsCustomer.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3777);

                // Column headers and info text for the price list mapping grid, including the
                // price-with-VAT column tagged above.
                columnPriceListName.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3967);
                columnPriceListMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3968);
                columnPriceWithVat.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(4000);
                lblPricelistMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3974);

                // VAT rate mapping grid headers and info text.
                columnVatRate.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3965);
                columnMapVatRate.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3966);
                lblVatRateMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3973);

                // Payment mapping grid headers and info text.
                columnPaymentName.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3987);
                columnPaymentMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3988);
                lblPaymentMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3989);
                
                // Country mapping grid headers and info text.
                columnCountryName.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3971);
                columnCountryMap.HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(3972);
                lblCountryMappingInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3976);
            
                // All three schema reset buttons share one caption id.
                btnCatalogueSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4001);                
                btnCustomerSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4001);
                btnOrderSchemaReset.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4001);                
                chbUseStorageTreeAsLevels.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3999);
                chbUseTreeAsDepartment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4006);
                lblConnectorAppFolder.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4002);
                
                //Přednastavení
                gbSale.Name = InstanceInfo.Infrastructure.LanguageManager.GetString(4567);
                //Nastavení merné jednotky u importu prodeje
                lblSale.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4568);
                //Merní jednotka u importu prodeje (povinná)
                avleMeasureUnitNameForSale.LabelText= InstanceInfo.Infrastructure.LanguageManager.GetString(4570);
                //Měrná jednotka u importu ceny prodeje (pokud prázdné naimportují se všechny)
                avleMeasureUnitNameForSalePrice.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(4569);
                //Preferovat při výběru cen položek jako cenu s DPH
                lblPreferSale.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4572);
                // Captions for the product import request type and the catalogue number selection.
                lblProductImportRequestType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4008);
                lblCatalogueNumber.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4033);                
                
                //spojit jmeno se jmenem firmy u zakaznika
                chbSurnameToCompaneyName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4012);
                //importovat i nezaregistrovane do adresare
                chbUnregisteredToAddressbook.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4579);
                
                // The formatter edits expose a Label object, so their caption goes through
                // Label.Text.
                avOrderCommentFormator.Label.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4025);
                avOrderTextFormator.Label.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4026);
                
                // Both insert buttons show a downward triangle; clicking one opens the placeholder
                // menu from CreateMenuProperty just below it.
                this.bInsertComment.Text = "▼";
                this.bInsertText.Text = "▼";
                
                // When ShowInfoForm is set in the connector settings, the info dialog is shown
                // modally here, while eventsLock is still raised.
                if (connectorManager.Settings.ShowInfoForm)
                    (new InfoForm(connectorManager)).ShowDialog();
                 
                // Focus is only requested when the tab control can take it at this point of
                // loading.
                if (tcPohodaSettings.CanFocus) tcPohodaSettings.Focus();
            } finally {
                // The guard keeps the counter from going below zero if something else has already
                // lowered it.
                if (eventsLock > 0) eventsLock--;
            }
		}

	    /// <summary>
	    /// Vykreslení barevného podladu controlu
	    /// </summary>
		private void pnlClientArea_Paint(object sender, PaintEventArgs e)
		{
			// Both gradient colors and the angle come from the theme's FormGradientBackground
			// element.
			ColorElementData cedControlConnectorArea = ThemeColorManager.GetColorElementData(ColorElement.FormGradientBackground);
			// The brush and the filled area use the whole control's ClientRectangle, not the
			// panel's; the using block disposes the brush after each paint.
			using (LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle,
			                                                           cedControlConnectorArea.FirstColor,
			                                                           cedControlConnectorArea.SecondColor,
			                                                           cedControlConnectorArea.GradientAngle))
			{
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
			}
		}
		
		#region connector process buttons
		/// <summary>
		/// The three toolbar buttons differ only in the WizardMode they pass to ShowWizard.
		/// </summary>
		private void tsbImport_Click(object sender, EventArgs e)
		{
			ShowWizard(WizardMode.Import);
		}

		private void tsbExport_Click(object sender, EventArgs e)
		{
			ShowWizard(WizardMode.Export);
		}

		private void tsbConvert_Click(object sender, EventArgs e)
		{
			ShowWizard(WizardMode.Convert);
		}
		#endregion
		
		/// <summary>
		/// An explicit save; several handlers below also call Save themselves.
		/// </summary>
		private void btnSaveChanges_Click(object sender, EventArgs e)
		{
			Save();
		}


		/// <summary>
		/// Marks a change with SaveEnable, then redraws the box's validity look; the sender is cast
		/// to TextBox, so the handler works only when attached to a TextBox.
		/// </summary>
		private void txbIco_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();

			TextBoxValidDecorate((TextBox)sender);
		}

		private void txbYear_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();

			TextBoxValidDecorate((TextBox)sender);
		}

		private void txbUserName_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();

			TextBoxValidDecorate((TextBox)sender);
		}

		/// <summary>
		/// The password box only marks a change; it gets no validity decoration.
		/// </summary>
		private void txbPassword_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void txbExternalHomeCurrency_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();

			TextBoxValidDecorate((TextBox)sender);
		}

		/// <summary>
		/// Opens the finder form with false as its argument.
		/// </summary>
		private void btnChangeAppPath_Click(object sender, EventArgs e)
		{
			ShowFinderForm(false);
		}

		private void btnSelectLevel_Click(object sender, EventArgs e)
		{
			// Category levels cannot be picked (the list names the forbidden types): the levels made
			// from Pohoda go under a department or categorization. Cancelling the dialog returns null
			// and leaves the current choice unchanged.
			Level level = CategorySelectorHelper.ShowDialog(new List<EnumLevelType> { EnumLevelType.CATEGORY });
			// Cancelling the selector leaves both the shown text and selectedLevel unchanged.
			if (level != null)
			{
				avleNewLevelParentLevel.Text = level.Name;
				// selectedLevel keeps the Level object itself, while the edit shows only its name.
				selectedLevel = level;
			}
		}

		private void avleNewLevelParentLevel_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();

			// The unselect button is enabled exactly when a parent level name is shown, so
			// clearing the text disables it again.
			btnUnselectLevel.Enabled = !string.IsNullOrEmpty(avleNewLevelParentLevel.Text);
		}

		private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			SaveEnable();
		}

		/// <summary>
		/// The dialog opens at the current path with the desktop as root, and only an OK result
		/// copies the chosen folder back, which in turn fires the TextChanged check.
		/// </summary>
		private void btnStylesheetBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = txtStylesheetTemplatesLocation.Text;
			fbd.RootFolder = Environment.SpecialFolder.Desktop;
			if (fbd.ShowDialog(this) == DialogResult.OK)
				txtStylesheetTemplatesLocation.Text = fbd.SelectedPath;
		}

		/// <summary>
		/// Same pattern as the stylesheet picker, but the dialog keeps its default root folder.
		/// </summary>
		private void btnImportSourceFileLocation_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = txbImportSourceFileLocation.Text;
			if (fbd.ShowDialog(this) == DialogResult.OK)
				txbImportSourceFileLocation.Text = fbd.SelectedPath;
		}

		private void txtStylesheetTemplatesLocation_TextChanged(object sender, EventArgs e)
		{
			// The check runs on every text change: an empty path or a folder that does not exist
			// turns the box LightSalmon, and an existing folder turns it white again.
			if (!String.IsNullOrEmpty(txtStylesheetTemplatesLocation.Text) &&
				System.IO.Directory.Exists(txtStylesheetTemplatesLocation.Text))
				txtStylesheetTemplatesLocation.BackColor = Color.White;
			else
				txtStylesheetTemplatesLocation.BackColor = Color.LightSalmon;

			SaveEnable();
		}

		private void cbLogService_CheckedChanged(object sender, EventArgs e)
		{
			// The warning is asked only when SaveEnable returns true. Answering No checks the box
			// again, which raises this handler a second time; the box is then checked, so no new
			// prompt appears.
			if (SaveEnable())
			{
				CheckBox cb = (CheckBox)sender;
				if (!cb.Checked)
				{
					if (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3771), "Log service", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
						cb.Checked = true;
				}
			}
		}

		private void stw_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			SaveEnable();
		}

		private void chbProductParameterAsSelectable_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void txbImportSourceFileLocation_TextChanged(object sender, EventArgs e)
		{
			// The same existence check as for the stylesheet folder, applied to the import source
			// folder.
			if (!String.IsNullOrEmpty(txbImportSourceFileLocation.Text) &&
				System.IO.Directory.Exists(txbImportSourceFileLocation.Text))
				txbImportSourceFileLocation.BackColor = Color.White;
			else
				txbImportSourceFileLocation.BackColor = Color.LightSalmon;

			SaveEnable();
		}

		private void btnLoadListAccountingUnit_Click(object sender, EventArgs e)
		{
			// Settings are saved first, then the loader form runs modally with connectorManager
			// and the list file, and the unit list is refreshed only after the form closes.
			Save();
			ListAccountingUnitLoadForm listAccountingUnitLoadForm = new ListAccountingUnitLoadForm(connectorManager, listAccountingUnitFile);
			listAccountingUnitLoadForm.ShowDialog();
			RefreshAccountingUnit();
		}

		private void cmbListAccountingUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choosing another accounting unit saves at once and reloads the mapping collections
			// when SaveEnable returns true; the form menu is refreshed either way.
			if (SaveEnable())
			{
				Save();
				LoadMappingCollections();
			}
			RefreshFormMenu();
		}

		private void cmbPostageAsOrderItem_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void cmbPackingAsOrderItem_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void cmbPaymentAsOrderItem_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void txbPostageAsOrderItemText_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void txbPackingAsOrderItemText_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void txbPaymentAsOrderItemText_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void chbUseStorageTreeAsLevels_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();

			// Using the storage tree as levels and using the tree as a department exclude each
			// other: checking this box clears the department box.
			if (chbUseStorageTreeAsLevels.Checked)
				chbUseTreeAsDepartment.Checked = false;

			// While the storage tree gives the levels, the parent level picker, its clear button
			// and the department option are all disabled; unchecking re-enables them but does not
			// restore the department box.
			this.btnSelectLevel.Enabled = !chbUseStorageTreeAsLevels.Checked;
			this.avleNewLevelParentLevel.Enabled = !chbUseStorageTreeAsLevels.Checked;
			this.btnUnselectLevel.Enabled = !chbUseStorageTreeAsLevels.Checked;
			this.chbUseTreeAsDepartment.Enabled = !chbUseStorageTreeAsLevels.Checked;
		}

		private void btnCatalogueSchemaReset_Click(object sender, EventArgs e)
		{
			// Resets every entry of the catalogue schema widget to an ItemObject holding Always;
			// the two handlers below do the same for customers and orders.
			stwCatalogue.SetToAll(new ItemObject("Always"));
		}

		private void btnCustomerSchemaReset_Click(object sender, EventArgs e)
		{
			stwCustomer.SetToAll(new ItemObject("Always"));
		}

		private void btnOrderSchemaReset_Click(object sender, EventArgs e)
		{
			stwOrders.SetToAll(new ItemObject("Always"));
		}

		private void btnConnectorAppFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = txtConnectorAppFolder.Text;
			if (fbd.ShowDialog(this) == DialogResult.OK)
				txtConnectorAppFolder.Text = fbd.SelectedPath;
		}

		private void txtConnectorAppFolder_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void toolStripMenuItem_Click(object sender, EventArgs e)
		{
			PohodaCodebooksHelper pch = new PohodaCodebooksHelper();
			// The completion handler is attached before Load is called, so it is in place however
			// soon loading finishes. On failure the exception text is shown, on success the price
			// list menu is rebuilt.
			pch.LoadCompleted += (s, args) =>
			{
				if (!args.IsSuccess) MessageBox.Show(args.Exception.ToString());
				else RefreshPriceListMenu();
			};

			pch.Load(connectorManager, DataConnectorDeployer.GetDocumentRootFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)));
		}

		private void txtConnectorAppFolder_Leave(object sender, EventArgs e)
		{
			// Leaving the box empty puts back the default application folder for the Pohoda
			// connector type; that assignment fires TextChanged and so SaveEnable.
			if (String.IsNullOrEmpty(txtConnectorAppFolder.Text))
				txtConnectorAppFolder.Text = DataConnectorDeployer.GetDefaultAppFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector));
		}

		private void avleMeasureUnitNameForSale_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void cmbProductImportRequestType_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveEnable();
			// The request value box is shown only when the chosen request type is not None; the
			// cast requires the selected item to be an ItemObject wrapping a
			// ProductImportRequestTypes value, and a null selection would throw.
			txbProductImportRequestValue.Visible = (ProductImportRequestTypes)((ItemObject)cmbProductImportRequestType.SelectedItem).Item != ProductImportRequestTypes.None;
		}

		private void txbProductImportRequestValue_TextChanged(object sender, EventArgs e)
		{
			// The value box is decorated before the change is marked.
			TextBoxValidDecorate(txbProductImportRequestValue);
			SaveEnable();
		}

		private void chbSurnameToCompaneyName_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void btnUnselectLevel_Click(object sender, EventArgs e)
		{
			// Both the shown name and selectedLevel are cleared, so the level and its displayed
			// text stay in step.
			avleNewLevelParentLevel.Text = null;
			selectedLevel = null;
			SaveEnable();
		}

		private void chbIsExtraPayWithVat_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void avleSettlingExtraPayCodes_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void avleAuthorExtraPayCodes_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void cbPriceWithVat_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void cbChargesWithVat_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();

            // The VAT rate boxes for postage, packing and payment are enabled exactly when charges
            // are entered with VAT.
            if (cbChargesWithVat.Checked)
            {
                txbPostageAsOrderItemVatRate.Enabled = true;
                txbPackingAsOrderItemVatRate.Enabled = true;
                txbPaymentAsOrderItemVatRate.Enabled = true;       
            }
            else
            {
                txbPostageAsOrderItemVatRate.Enabled = false;
                txbPackingAsOrderItemVatRate.Enabled = false;
                txbPaymentAsOrderItemVatRate.Enabled = false;       
            }         
		}

		private void txbPostageAsOrderItemVatRate_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void txbPackingAsOrderItemVatRate_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void txbPaymentAsOrderItemVatRate_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void avOrderCommentFormator_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void avOrderTextFormator_TextChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void dtpOrderDateTimeIgnoreTo_ValueChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void checkOmitOrdersWithoutAddress_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void MenuPropertyItem_Click(object sender, EventArgs e)
		{
			// The menu item's Tag holds the edit to insert into. Selected text is removed first,
			// then the placeholder goes in at the old selection start and the caret moves past it.
			// Example: text "ab", SelectionStart 1, SelectionLength 1 and item "{:X:}" give "a",
			// then "a{:X:}", with the caret at 1 + 5 = 6.
			MenuItem mi = (MenuItem)sender;
			AVLabeledEdit af = (AVLabeledEdit)mi.Tag;
			int position = af.SelectionStart;
			if(af.SelectionLength>0){
																af.Text = af.Text.Remove(position, af.SelectionLength);
			}
			af.Text = af.Text.Insert(position, mi.Text);

			af.SelectionStart = position + mi.Text.Length ;
			af.Focus();
		}

		private void CreateMenuProperty(Button buttSender, AVLabeledEdit editFormator)
		{
			// Builds the placeholder menu by reflection over OrderDescribeFormator's public
			// properties, giving each marked property an item "{:Name:}" that inserts into
			// editFormator.
			ContextMenu cm = new ContextMenu();
			MenuItem mi = null;
			editFormator.Focus();

			Quaretix.InShop.PohodaConnectors.Utils.OrderDescribeFormator od = new Quaretix.InShop.PohodaConnectors.Utils.OrderDescribeFormator();
			Type type = od.GetType();
			System.Reflection.PropertyInfo[] props = type.GetProperties();

			// Properties without StringFormatorMarkerAttribute, inherited or direct, yield no
			// item; the inner loop adds one item for each matching attribute found on the
			// property.
			foreach (System.Reflection.PropertyInfo prop in props)
			{
				object[] attrs = prop.GetCustomAttributes(typeof(Quaretix.InShop.DataConnectors.Utils.StringFormator.StringFormatorMarkerAttribute), true);
				foreach (object attr in attrs)
				{
					if (!String.IsNullOrEmpty(prop.Name))
					{
						mi = new MenuItem();
						mi.Text = "{:" + prop.Name + ":}";
						mi.Tag = editFormator;
						mi.Click += new EventHandler(MenuPropertyItem_Click);
						cm.MenuItems.Add(mi);
					}
				}
			}
			// mi stays null when no marked property was found, so an empty menu is never shown;
			// otherwise it opens at the button's lower left corner.
			if (mi != null)
			{
				cm.Show(buttSender, new Point(0, buttSender.Height));
			}
		}

		private void bInsertComment_Click(object sender, EventArgs e)
		{
			CreateMenuProperty((Button)sender, avOrderCommentFormator);
		}

		private void bInsertText_Click(object sender, EventArgs e)
		{
			CreateMenuProperty((Button)sender, avOrderTextFormator);
		}

		private void cmbBatchProductType_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void chbUseBatchAsProduct_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void chbUnregisteredToAddressbook_CheckedChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void tcPohodaSettings_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Copies the help keyword and navigator of the selected page onto the tab control
			// itself, so help requested on the tab control follows the current page; the help
			// namespace is reread from the infrastructure on every change.
			TabPage thisTabPage =  tcPohodaSettings.SelectedTab;
			string helpKeyword = helpProvider1.GetHelpKeyword(thisTabPage);
			HelpNavigator helpNavigator = helpProvider1.GetHelpNavigator(thisTabPage);
			helpProvider1.SetHelpNavigator(sender as Control, helpNavigator);
			helpProvider1.SetHelpKeyword(sender as Control, helpKeyword);
			helpProvider1.HelpNamespace = InstanceInfo.Infrastructure.HelpProvider.HelpNamespace;
		}

		private void cmbCatalogueNumber_SelectedIndexChanged(object sender, EventArgs e)
		{
			SaveEnable();
		}

		private void checkOmitOrdersWithoutItems_CheckedChanged(object sender, EventArgs e)
		{
            SaveEnable();
        }

        private void chbImportWithSelectedLanguague_CheckedChanged(object sender, EventArgs e)
        {
            // The language combo can be used only while importing into a chosen language is
            // switched on.
            cmbImportWithSelectedLanguague.Enabled = ((CheckBox)sender).Checked;
            SaveEnable();
        }

        private void cmbImportWithSelectedLanguague_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbImportWithSelectedLanguague_CreateItems()
        {
            // Keeps the combo's current choice if it has one, otherwise the stored
            // ImportWithSelectedLanguagueID, because clearing the items drops the selection.
            int selectedLanguageID = connectorManager.Settings.ImportWithSelectedLanguagueID;
            if (cmbImportWithSelectedLanguague.SelectedItem != null)
            {
                selectedLanguageID = (int)((ItemObject)cmbImportWithSelectedLanguague.SelectedItem).Item;
            }

            cmbImportWithSelectedLanguague.Items.Clear();
            // Item -1 is the default entry and always sits at index 0.
            cmbImportWithSelectedLanguague.Items.Add(new ItemObject(-1, InstanceInfo.Infrastructure.LanguageManager.GetString(4040)));

            BasicCollection languages = (BasicCollection)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.GetValue("ProfileLanguages");
            bool isSelectedItem = false;
            // Each profile language is listed as "Name (ExternalID)" with its IDLanguage as value,
            // and the entry matching the remembered ID is selected. Example: remembered ID 3 and
            // languages 1 and 3 give items -1, 1, 3, with the third selected.
            for (int i = 0; i <= languages.Count - 1; i++)
            {
                string text = string.Format("{0} ({1})", (languages[i] as BaseBusinessObject).GetValue("Language.Name"), (languages[i] as BaseBusinessObject).GetValue("Language.ISObject.ExternalID"));
                int idLanguage = ((languages[i] as BaseBusinessObject).GetValue("Language") as Language).IDLanguage;
                ItemObject itemObj = new ItemObject(idLanguage, text);
                cmbImportWithSelectedLanguague.Items.Add(itemObj);
                if (selectedLanguageID == idLanguage)
                {
                    cmbImportWithSelectedLanguague.SelectedItem = itemObj;
                    isSelectedItem = true;
                }
            }
            // If no language matched, for example a remembered ID 7 that the profile no longer
            // has, the default -1 entry is selected.
            if (!isSelectedItem)// pokud nebyl vyber - musi to byt prvni defaultni polozka
            {
                cmbImportWithSelectedLanguague.SelectedIndex = 0;
            }
        }

        private void cmbImportWithSelectedLanguague_Click(object sender, EventArgs e)
        {
            // The list is rebuilt on every click, so it follows the active profile's current
            // languages.
            cmbImportWithSelectedLanguague_CreateItems();
        }
        
        private void cmbNameFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbDescriptionFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void cmbEnhancedDescriptionFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void chbUseCountMinusReceivedOrders_CheckedChanged(object sender, EventArgs e)
        {
            // The not-negative stock option is enabled only while at least one of the two
            // reservation options is checked; both handlers compute the same condition.
            chbUseNotNegativeCount.Enabled = chbUseCountMinusReceivedOrders.Checked || chbUseCountMinusReservation.Checked;
            SaveEnable();
        }

        private void chbUseCountMinusReservation_CheckedChanged(object sender, EventArgs e)
        {
            chbUseNotNegativeCount.Enabled = chbUseCountMinusReceivedOrders.Checked || chbUseCountMinusReservation.Checked;
            SaveEnable();
        }

        private void avleMeasureUnitNameForSalePrice_TextChanged(object sender, EventArgs e)
        {
            SaveEnable();
        }
		#endregion		
	}
}
