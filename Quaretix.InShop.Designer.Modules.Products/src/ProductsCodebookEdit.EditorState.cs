/*
 * The product editor's side of the master edit form contract: loading the current item into the
 * controls and saving it back. IndexChanged drops per-item state and reloads through
 * UpdateGUIData, which fills only the tab currently selected. UpdateGUI does the one-time
 * component setup, including the file system and the flag list, that the loading code relies on.
 * UpdateObject first pushes pending control edits into the object, then validates. It saves the
 * product, then files, URL references and description images. A version conflict is resolved by
 * retrying or by refreshing the item. The dataChanged flag links load and save by marking unsaved
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.UrlReferences;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Editace produktu - stav editoru a napojeni na MasterEditForm (nacteni polozky do GUI,
	/// ulozeni polozky)
	/// </summary>
	public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
	{
		// odsazeni a krok razeni (odsazeni panelu, krok Ordering, modulo kontrolni cislice EAN)
		private const int TAB_OWNFILES = 10;
		// index obrazku koncoveho ceniku v imageList a poradi ovladacu
		private const int TAB_COMPONENTS = 11;
		// klic seznamu mernych jednotek v sekci Modules.Global
		private const string MEASUREMENT_UNIT_KEYNAME = "MeasurementUnits";

		private DesignerInfrastructure infrastructure;
		/// <summary>
		/// While this is null, IndexChanged and UpdateGUIData return at once without touching the
		/// controls.
		/// </summary>
		private BaseBusinessObject actualItem;
		private EditorModes editorMode;
		private IMasterEditForm masterEditForm;
		private Level sourceLevel;
		private InterModuleMethodInvoker invoker;
		private EventHandler itemChanged;

		private LangAttributesToolbar tbLangAttrs;
		private AVCategoryTreeView categoryTreeView;
		private ImageList imageList;
		private OwnFields ownfields;
		private ModulesIntegrator integrator;
		private SQLFileSystem sqlFileSystem;

		private List<UserControl> propertySettings;
		private List<UserControl> selectablePropertySettings;
		private List<int> assemblyIndexes;

		private Discount actionDiscount;
		private Discount discountToRecommendedPrice;
		private Discount marginToBuyingPrice;
		private Discount minimalMarginToBuyingPrice;

		/// <summary>
		/// Reset to null on every item change in IndexChanged, so image and file bookkeeping never
		/// carries over to the next product.
		/// </summary>
		private List<KeyValuePair<int, string>> _prevDescriptionImages;
		private List<KeyValuePair<int, string>> _prevEnhDescriptionImages;
		private List<Guid> _insertedFiles;

		public BaseBusinessObject ActualItem
		{
			get { return actualItem; }
			set { actualItem = value; }
		}

		#region IMasterEditControl - nacteni a ulozeni polozky

		public void IndexChanged()
		{
			if (actualItem == null) return;

			// Seznamy obrazku popisu patri predchozi polozce.
			_prevDescriptionImages = null;
			// guiStates is cleared alongside these lists, so no per-tab state is kept from the
			// previous item.
			_prevEnhDescriptionImages = null;
			_insertedFiles = null;
			for (int i = 0; i < guiStates.Length; i++) guiStates[i] = false;

			// All control writes run between lockEvents and unlockEvents. The finally block
			// guarantees the unlock even when loading throws.
			lockEvents();
			try
			{
				// Drops the files held for the previous product before the new one is shown.
				if (sqlFileSystem != null) sqlFileSystem.Clear();
				PictureRead = false;
				// Measurement units are loaded only once, for the first item shown, and firstLoad
				// then stays false.
				if (firstLoad)
				{
					LoadMeasurementUnits();
					firstLoad = false;
				}
				if (ActualItemObject.ProductBase.ProductBaseLangAttrs != null)
					tbLangAttrs.RefreshLanguages(ActualItemObject.ProductBase.ProductBaseLangAttrs);
				// -1 means no language is selected yet; in that case the editor falls back to the
				// application's active language.
				if (tbLangAttrs.GetSelectedLanguageID() == -1)
					tbLangAttrs.SelectLanguage(infrastructure.ActiveLanguage.IDLanguage);
				if (ownfields != null) ownfields.LoadData(actualItem as ISObjectBase);
				// The URL reference control is built for one product, so it is disposed here and
				// rebuilt when tpOtherRefers is next filled.
				if (urlControl != null)
				{
					tpOtherRefers.Controls.Remove(urlControl);
					urlControl.Dispose();
					urlControl = null;
				}
				UpdateGUIData();
			}
			finally
			{
				unlockEvents();
			}
			// Filling the controls counts as no edit, so the dirty flag is cleared after loading.
			dataChanged = false;
		}

		public void ActiveLanguageChanged()
		{
			tbLangAttrs.SelectLanguage(infrastructure.ActiveLanguage.IDLanguage);
		}

		public void DefaultCurrencyChanged()
		{
			// The currency list is rebuilt only once it has been built for the prices tab; before
			// that, the prices tab builds it itself.
			if (cbCurrencies.Tag != null) ShowCurrencies();
		}

		/// <summary>
		/// Popisky a stav ovladacu; komponenty se zakladaji jen pri prvnim volani.
		/// </summary>
		public void UpdateGUI()
		{
			try
			{
				// The flag is set before the setup steps, so if one of them throws, the logged
				// setup is not attempted again on later calls.
				if (!guiComponentsInitialized)
				{
					guiComponentsInitialized = true;
					sqlFileSystem = new SQLFileSystem(infrastructure);
					ownfields.Infrastructure = infrastructure;
					lbFlags.Items.Clear();
					foreach (ProductFlag flag in Enum.GetValues(typeof(ProductFlag)))
						lbFlags.Items.Add(flag);
					infrastructure.LanguageManager.LocalizeControl(this);
				}

				if (editorMode == EditorModes.Add)
					masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(746);
				else
					masterEditForm.HeaderText = infrastructure.LanguageManager.GetString(745);
			}
			catch (Exception ex)
			{
				// Errors are only logged, so a failure can leave the header text unchanged.
				ProtocolSender.Instance.LogException(ex, infrastructure);
			}
		}

		/// <summary>
		/// Prenese data produktu do zalozky, ktera je prave zobrazena (ostatni zalozky se naplni
		/// pri jejich zobrazeni).
		/// </summary>
		private void UpdateGUIData()
		{
			if (actualItem == null) return;
			lockEvents();
			try
			{
				Product p = ActualItemObject;
				TabPage tab = tcMain.SelectedTab;
				// langAttrs can be null when the product has no attributes for the selected
				// language; every use below falls back to an empty string.
				ProductBaseLangAttrs langAttrs = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(p.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());

				// A null selected tab is treated as the info tab, so that tab is filled by
				// default.
				if (tab == tpInfo || tab == null)
				{
					leProductName.Text = langAttrs != null ? langAttrs.Name : string.Empty;
					leCatalogueNumber.Text = p.CatalogueNumber;
					RequiredTextChanged(leProductName, EventArgs.Empty);
					RequiredTextChanged(leCatalogueNumber, EventArgs.Empty);
					leMernaJednotka.Text = p.MeasurementUnit;
					leWarranty.Value = p.Guarantee;
					leDeliveryTime.Value = p.DeliveryTime;
					leUnitAmount.Value = p.PieceAmount;
					lePriceAmount.Value = p.AmountUnit;
					// Type and Kind are used directly as combo indexes. Out-of-range values leave
					// the previous selection in place rather than throwing.
					if (p.Type >= 0 && p.Type < cbType.Items.Count) cbType.SelectedIndex = p.Type;
					if (p.Kind >= 0 && p.Kind < cbKind.Items.Count) cbKind.SelectedIndex = p.Kind;
					// A DateTimePicker throws for values below MinDate, so an unset or very old
					// AddedOn leaves the picker unchanged.
					if (p.AddedOn > dtAddedOn.MinDate) dtAddedOn.Value = p.AddedOn;
					leItemsInStore.Value = p.AmountInStore;
					leMass.Value = p.Weight;
					lePackageMass.Value = p.PackingWeight;
					leItemsInPackage.Value = p.PiecesInPackage;
					cbOnePackage.Checked = p.AlwaysSeparatePack;
					cbWholePackage.Checked = p.OnlySellWholePackages;
					cbAllInOnePack.Checked = p.AllInOnePack;
					cbSupportPartialPacking.Checked = p.SupportPartialPacking;
					leVATRate.Text = p.VATRate != null ? p.VATRate.Description : string.Empty;
					leManufacturer.Text = p.Manufacturer != null ? p.Manufacturer.Name : string.Empty;
					leSupplier.Text = p.Supplier != null ? p.Supplier.Name : string.Empty;
					avleEAN.Text = p.EAN;
					avleISBN.Text = p.ProductNo;
					chbDiscountsDisabled.Checked = p.DiscountsDisabled;
					// lbFlags holds ProductFlag values added in UpdateGUI. GetFlag maps each one
					// to its product property.
					for (int i = 0; i < lbFlags.Items.Count; i++)
						lbFlags.SetItemChecked(i, GetFlag(p, (ProductFlag)lbFlags.Items[i]));
				}
				else if (tab == tpCategories)
				{
					ShowProductCategories();
				}
				else if (tab == tpPrices)
				{
					if (cbCurrencies.Tag == null) ShowCurrencies();
					preparePricesTab();
					ShowPrices();
				}
				else if (tab == tpDescription)
				{
					weDescription.HtmlBodyCode = langAttrs != null ? langAttrs.Description : string.Empty;
					weEnhancedDescription.HtmlBodyCode = langAttrs != null ? langAttrs.EnhancedDescription : string.Empty;
					lbKeyWords.Items.Clear();
					// Keywords are stored comma-separated. For example, "red, blue,,green" becomes
					// the items "red", "blue" and "green": empty entries are dropped and spaces
					// trimmed.
					if (langAttrs != null && !string.IsNullOrEmpty(langAttrs.Keywords))
						foreach (string kw in langAttrs.Keywords.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
							lbKeyWords.Items.Add(kw.Trim());
					UpdateKeywordButtons();
				}
				else if (tab == tpRelations)
				{
					ShowProductRelations();
				}
				else if (tab == tpPictures)
				{
					ShowImagesInListBox();
				}
				else if (tab == tpProperties)
				{
					ShowProductParameters();
					ShowProductSelectableParameters();
				}
				else if (tab == tpDiscounts)
				{
					ShowProductActionDiscount();
					ShowDiscountToRecommendedPrice();
					ShowMinimalMarginToBuyingPrice();
					ShowMarginToBuyingPrice();
					// The extra-pay control is created and localized once and then reused; only
					// its product is reassigned for each load.
					if (prodExtraPay == null)
					{
						prodExtraPay = new ProductExtraPay(infrastructure);
						prodExtraPay.Dock = DockStyle.Fill;
						tpExtrapay.Controls.Add(prodExtraPay);
						prodExtraPay.OnDataChanged += new EventHandler(prodExtraPay_OnDataChanged);
						prodExtraPay.UpdateGui();
					}
					prodExtraPay.ActualProduct = p;
					prodExtraPay.UpdateGuiData();
				}
				else if (tab == tabSEO)
				{
					tbTitle.Text = langAttrs != null ? langAttrs.Title : string.Empty;
					tbFriendlyName.Text = langAttrs != null ? langAttrs.FriendlyName : string.Empty;
					tbPageDescription.Text = langAttrs != null ? langAttrs.PageDescription : string.Empty;
					// A SEO title or friendly name counts as enabled only when it is non-empty,
					// and the checkbox and text box follow that together.
					chbTitleEnabled.Checked = tbTitle.Enabled = tbTitle.Text != string.Empty;
					chbFriendlyNameEnabled.Checked = tbFriendlyName.Enabled = tbFriendlyName.Text != string.Empty;
				}
				else if (tab == tpOtherRefers)
				{
					// Created only when absent. IndexChanged disposes it, so each product gets a
					// fresh instance.
					if (urlControl == null)
					{
						urlControl = new OtherUrlReferences(infrastructure, p);
						urlControl.Dock = DockStyle.Fill;
						urlControl.DataChanged += new EventHandler(OwnFields_DataChanged);
						tpOtherRefers.Controls.Add(urlControl);
					}
				}
				else if (tab == tpComponents)
				{
					ShowProductAssemblies();
				}
			}
			finally
			{
				unlockEvents();
			}
		}

		/// <summary>
		/// Kontrola a ulozeni produktu. Nazev a katalogove cislo jsou povinne.
		/// </summary>
		public bool UpdateObject(bool showMessage, bool checkVersion)
		{
			// When asked to confirm and there are unsaved edits, answering No returns true without
			// saving, so the caller proceeds as if the save succeeded.
			if (showMessage && dataChanged)
			{
				if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(69), infrastructure.LanguageManager.GetString(68), MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.No) return true;
			}

			// rozpracovane hodnoty ovladacu, ktere se do objektu prenasi az pri opusteni
			leProductName_Leave(leProductName, EventArgs.Empty);
			leCatalogueNumber_Leave(leCatalogueNumber, EventArgs.Empty);

			// The checks run in order, and the first failure returns false before anything is
			// written or saved.
			if (!CheckNameAndCatalogueNumber()) return false;
			if (!CheckAmountPrices(true)) return false;
			if (!CheckAssemblies()) return false;

			// Own fields and extra pays are copied into the object before Save, so they are saved
			// with it.
			if (ownfields != null) ownfields.UpdateObject(actualItem as ISObjectBase);
			if (prodExtraPay != null) prodExtraPay.UpdateObject();

			try
			{
				// The product is saved first. A newly added product then has its IDProduct, and
				// its files can be linked to that ID below.
				actualItem.Save(checkVersion);

				if (sqlFileSystem != null)
				{
					// Files created while adding a product were attached before the product had an
					// ID, so their SubLevelID is set now.
					if (editorMode == EditorModes.Add)
						foreach (SQLFile file in sqlFileSystem.Files)
							file.SubLevelID = ActualItemObject.IDProduct;
					sqlFileSystem.ApplyChanges();
				}
				if (urlControl != null) urlControl.UpdateData();

				// The inserted-files list is emptied before unused description images are removed.
				if (_insertedFiles != null) _insertedFiles.Clear();
				removeUnusedDescriptionImages();

				dataChanged = false;
				return true;
			}
			catch (Quaretix.InShop.Misc.Exceptions.EObjectOldVersion)
			{
				// On a version conflict, Yes retries once with the prompt off and checkVersion
				// false. No refreshes the item from the master form and reports failure.
				if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(204), infrastructure.LanguageManager.GetString(205), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					return UpdateObject(false, false);
				masterEditForm.RefreshActualItem();
				return false;
			}
			catch (Exception ex)
			{
				// Any other error is logged and shown, and false is returned. If Save itself
				// threw, the file, URL and image steps after it have not run.
				ProtocolSender.Instance.LogException(ex, infrastructure);
				StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.SavingErrorCaption), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Flags not handled in the switch read as false.
		/// </summary>
		private static bool GetFlag(Product p, ProductFlag flag)
		{
			switch (flag)
			{
				case ProductFlag.Action: return p.Action;
				case ProductFlag.Hidden: return p.Hidden;
				case ProductFlag.New: return p.New;
				case ProductFlag.NotInStore: return p.NotInStore;
				case ProductFlag.Preparing: return p.Preparing;
				case ProductFlag.PriceHidden: return p.PriceHidden;
				case ProductFlag.Sale: return p.Sale;
				case ProductFlag.SaleForbidden: return p.SaleForbidden;
				case ProductFlag.Sign1: return p.Sign1;
				case ProductFlag.Sign2: return p.Sign2;
				case ProductFlag.Sign3: return p.Sign3;
				case ProductFlag.Tip: return p.Tip;
				case ProductFlag.FreeShipping: return p.FreeShipping;
				case ProductFlag.FreeShippingForOrder: return p.FreeShippingForOrder;
				case ProductFlag.Forbidden: return p.Forbidden;
				case ProductFlag.XmlForbidden: return p.XMLForbidden;
			}
			return false;
		}

		/// <summary>
		/// Zaskrtne priznak v seznamu; lbFlags_ItemCheck jej prenese do produktu.
		/// </summary>
		private void SetFlagInList(ProductFlag flag, bool value)
		{
			// The checked state is changed only when it differs, so no item-check event is raised
			// when the list already matches.
			int index = lbFlags.Items.IndexOf(flag);
			if (index > -1 && lbFlags.GetItemChecked(index) != value)
				lbFlags.SetItemChecked(index, value);
		}

		/// <summary>
		/// Vsechny ceniky (tabulka) nebo jen koncove ceny (prima pole).
		/// </summary>
		private void SetPriceListView()
		{
			// Exactly one of the two views is visible: the price-list tabs for all prices, or the
			// basic panel otherwise.
			tcPriceLists.Visible = rbAllPrice.Checked;
			pBasicPrices.Visible = !rbAllPrice.Checked;
		}

		private void preparePricesTab()
		{
			lockEvents();
			try
			{
				bool allPrices = false;
				// READALLPRICE is read from the module section each time the prices tab is filled,
				// and false is used when it is missing. The radio buttons are therefore reset to
				// the stored choice on every load.
				if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "READALLPRICE"))
					allPrices = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "READALLPRICE");
				rbAllPrice.Checked = allPrices;
				rbOnlyEndPrice.Checked = !allPrices;
				SetPriceListView();
			}
			finally
			{
				unlockEvents();
			}
		}
	}

	/// <summary>
	/// Konstanty produktu
	/// </summary>
	public static class ProductConstants
	{
		/// <summary>
		/// Cena neni zadana (prazdna hodnota ceny v DB vrstve)
		/// </summary>
		public const double NOT_SPECIFIED_PRICE = Int32.MinValue;
	}
}
