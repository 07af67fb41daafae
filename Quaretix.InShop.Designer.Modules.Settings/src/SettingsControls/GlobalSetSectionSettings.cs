/*
 * Edits pricing and order settings on one WinForms page. LoadSettings reads two global settings
 * sections and the customer role's margin discounts into the controls, and SaveSettings writes
 * them back after checking the order-number mask. The mask is a list of elements held by an
 * OrderNumberConstructor. The owner-drawn list box, the coloured preview and a per-type editor
 * panel all mirror that list, and ShowElements rebuilds them after each add, delete or drag. The
 * shared enableEvents flag separates changes made by code from user edits: while it is false, the
 * change handlers neither set dataChanged nor raise DataChangedEvent. The expected call order is
 * constructor, then ShowPayRules, then LoadSettings, because the sections and the order-number
 * constructor exist only after LoadSettings has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Settings.Properties;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
    {				
	/// <summary>
	/// Settings page with two tabs: price rules and order settings. LoadSettings removes the tab
	/// that does not match ShowPayRules, so the control shows only one of them. Values are read
	/// from and written to the "PRICESETTINGS" and "ORDERSETTINGS" global settings sections.
	/// </summary>
	[TabIDAttribute((int)TabNames.GlobalSetSectionSettings)]
	public class GlobalSetSectionSettings : System.Windows.Forms.UserControl, ISettingsInterface
    {
        /// <summary>
        /// Carries only the control that changed. Each place in this class that raises the event
        /// checks enableEvents first, so building, loading and filling an editor never report a
        /// change.
        /// </summary>
        public delegate void DataChangedEventHandler(object sender);
        /// <summary>
        /// Raised for user edits, including edits to controls whose handlers do not set
        /// dataChanged. A listener can be told of a change while DataChanged still reads false.
        /// </summary>
        public event DataChangedEventHandler DataChangedEvent;

        /// <summary>
        /// Raised by GloSeSettings_KeyDown after SaveSettings returns, whatever it returned. It is
        /// not raised when SaveSettings throws, because the exception jumps past it to the logging
        /// catch.
        /// </summary>
        public delegate void SaveTextEventHandler(object sender);
        public event SaveTextEventHandler SaveTextEvent;

        #region ISectionSettings Members

        /// <summary>
        /// Set to true by OptionsChanged, the checkbox and rounding handlers, the amount-price
        /// handlers and the country picker. It is cleared at the end of LoadSettings and after a
        /// SaveSettings that runs to the end. Several handlers near the end of the class raise
        /// DataChangedEvent without touching it.
        /// </summary>
        bool dataChanged = false;

        public string SyncType
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Picks the caption with the same flag that LoadSettings uses to choose the remaining tab,
        /// so the caption names the page that is actually shown.
        /// </summary>
        public string Description
        {
            get
            {
                if (ShowPayRules)
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsPayRules);
                else
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsOrder);
            }
        }

        /// <summary>
        /// Chooses the header image with the same ShowPayRules test as Description.
        /// </summary>
        public Image Image
        {
            get
            {
                if (ShowPayRules)
                    return Resources.pravidla_vypoctu_cen_nadpis;
                else
                    return Resources.cislovani_objednavek_nadpis;
            }
        }

        /// <summary>
        /// Read-only view of dataChanged. It turns false only through LoadSettings or a
        /// SaveSettings that reaches its end.
        /// </summary>
        public bool DataChanged
        {
            get { return dataChanged; }
        }
        #endregion

        #region Private data
        private const int MAXCHARCOUNT = 30;
        /// <summary>
        /// Stays false until a caller sets ShowPayRules. The constructor reads it before any caller
        /// can, so the constructor always sees false.
        /// </summary>
        private bool _ShowPayRules = false;
        /// <summary>
        /// While false, the change handlers ignore changes made by code. The constructor,
        /// LoadSettings and ShowSettingsControl switch it off during their work and back on at the
        /// end.
        /// </summary>
        private bool enableEvents = false;
        private const string DOCNUMPREV = "12345";
        private const string CUSTNUMPREV = "00142";
        private const string DATEFORMPREV = "yyyyMMdd";

        /// <summary>
        /// Created fresh by each LoadSettings call and null before the first one. SaveSettings
        /// writes into this same object, so LoadSettings must have run before any save.
        /// </summary>
        GlobalSettSection priceSettings;
        /// <summary>
        /// Same lifetime as priceSettings. The OrderNumberConstructor is built on this object and
        /// writes its elements through it in SaveSettings.
        /// </summary>
        GlobalSettSection orderSettings;

        /// <summary>
        /// Filled by LoadSettings or by the country picker. SaveSettings writes the default country
        /// only when this is not null.
        /// </summary>
        Country selectedCountry = null;

        /// <summary>
        /// Null means no margin discount of this type exists yet for the root level. SaveSettings
        /// then creates one through AddDiscountForLevel and keeps it, so later saves update the
        /// same object.
        /// </summary>
        Discount buyingPriceDiscount = null;
        /// <summary>
        /// Same lifecycle as buyingPriceDiscount, for the recommended-price margin.
        /// </summary>
        Discount recommPriceDiscount = null;
        /// <summary>
        /// Same lifecycle as buyingPriceDiscount, for the minimal margin used when a price falls
        /// below the buying price.
        /// </summary>
        Discount minBuyingPriceDiscount = null;
        Quaretix.InShop.Modules.PriceModule.CalcPrice calcPrice = null;

        /// <summary>
        /// Root level of the level tree. All three margin discounts are looked up and created for
        /// this level.
        /// </summary>
        Level level = null;
        /// <summary>
        /// Customer role. Its RightsHolder owns the margin discounts, and it is saved after each
        /// discount write.
        /// </summary>
        Role role = null;

        /// <summary>
        /// Built in LoadSettings from orderSettings. Its Elements list is the model for the mask:
        /// the list box items, the preview text and the saved elements all come from it, in list
        /// order.
        /// </summary>
        Quaretix.InShop.Modules.OrderNumberConstructor orderNumberConstuctor;
        /// <summary>
        /// Index of the item under the mouse when the drag began, or -1 when the press was over
        /// empty space. Read by lbOrderNumber_DragDrop.
        /// </summary>
        private int draggedIndex;
        /// <summary>
        /// Last item repainted as hovered during a drag. It starts at the default 0 and is reset to
        /// -1 after each drop.
        /// </summary>
        private int lastIndex;
        /// <summary>
        /// Maps each element type to its cached editor control. It is created on first use in
        /// ShowSettingsControl and never cleared, so each editor type is built at most once for the
        /// life of this control.
        /// </summary>
        Hashtable orderNumberSettingsControls = null;
        #endregion

        #region Constructor / Dispose
        /// <summary>
        /// enableEvents stays false while the controls are built and localized. That way the change
        /// handlers set during initialization do not mark the page dirty or raise DataChangedEvent.
        /// </summary>
        public GlobalSetSectionSettings()
        {
            // Switched off before InitializeComponent, because the designer code wires change
            // handlers and then sets values that fire them.
            enableEvents = false;
            // Creates the controls and attaches every event handler listed in the designer region
            // below.
            InitializeComponent();
            // Turns on double buffering for this user control to cut flicker when the owner-drawn
            // list repaints during drags.
            this.DoubleBuffered = true;

            this.calcPrice = new Quaretix.InShop.Modules.PriceModule.CalcPrice(InstanceInfo.Infrastructure.BusinessCore, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.Currency, null);
            
            // LoadSettings and SaveSettings find and create the margin discounts with this level
            // and the role below, so both must be set before LoadSettings runs.
            this.level = InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot();
            this.role = InstanceInfo.Infrastructure.BusinessCore.GetRole(EnumRole.CUSTOMER);

            // This runs before any caller can set ShowPayRules, so _ShowPayRules still holds its
            // initial false here. The tab shown in the end is decided in LoadSettings.
            if (_ShowPayRules)
                tGlobalSetSectionSettings.SelectedTab = tPriceSettings;
            else
                tGlobalSetSectionSettings.SelectedTab = tOrderSettings;

            //Localize!!
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            // Set after LocalizeControl, so these explicit strings win over anything the first
            // localization pass assigned.
            this.tPriceSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsPriceTab);
            this.tOrderSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsOrderTab);

            this.lDefaultCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsDefaultCountry);
            this.cbUsingBuyingPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsUsingBuyingPrice);
            this.cbUsingRecommendedPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsUsingRecommendedPrice);
            this.leBuingPriceMargin.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsBuyingPriceMargin);
            this.leRecommendedPriceMargin.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsRecommendedPriceMargin);
            this.bDefaultCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsSelectDefaultCountry);
            this.gpDefaultDPHCountry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsDefaultCountryVAT);
            this.gpRounding.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsRounding);
            this.gpMargins.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsMargins);
            this.lPriceRoundingType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsPriceRoundingType);
            this.lOrderRoundingType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsOrderRoundingType);
            this.lPriceRoundingMask.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsRoundingMask);
            this.lOrderRoundingMask.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsOrderRoundingMask);
            this.lComponentDiscountApplyWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsComponentDiscountApplyWay);
            this.gpDocumentNumber.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsGPDocumentNumber);
            this.gpGeneralSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsGeneralSettings);
            this.leExpirationTime.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsExpirationTime);
            this.leMinBuyingPriceMargin.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsMinBuyingPriceMargin);
            this.cbCheckPriceVersusBuying.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SettingsCheckPriceVersusBuying);
            
            // Pre-order captions. These controls sit on the order tab, which is the tab kept when
            // ShowPayRules is false.
            this.pcPreOrder.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetBasicPreorders);
            this.chbPreOrderNotInStore.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetBasicPreorderNotInStore);
            this.chbPreOrderPreparing.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetBasicPreorderPreparing);
			this.chbPaymentFreeByDelivery.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetPaymentFreeByDelivery);

            // On any theme other than the default, the section panels go transparent so the themed
            // background shows through.
            if (ThemeColorManager.GetActiveTheme() != ThemeColorManager.XPTheme.None)
            {
                Color backColor = Color.Transparent;
                this.pDefaultDPHCountry.BackColor = backColor;
                this.pMargins.BackColor = backColor;
                this.pRounding.BackColor = backColor;
                this.pDocumentNumber.BackColor = backColor;

                this.pGeneralSettings.BackColor = backColor;              
            }

            // Toolbar captions for the order-number editor. The four menu items below it add one
            // element type each.
            this.btnAdd.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrInsert);
            this.lblIntoOrder.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrIntoOrderNumber);
            this.btnDelete.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrRemoveSelectedElement);
            this.lblMask.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrMask);
            this.lblPreview.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrPreview);
            this.lblSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrElementSettings);

            this.btnUserText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeUserText);
            this.btnDateTime.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeDate);
            this.btnCustomerNumber.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeCustomerNumber);
            this.btnOrderNumber.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeOrderNumber);

            // Captions for the two "do not apply discounts" options. Missing stored values load as
            // checked.
            this.chbIndividualPrice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetIndividualPrice);
            this.chbPriceGroup.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetPriceGroup);
            this.leDiscountWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetDiscountWay);
            // The order of these three items fixes the stored number, because SaveSettings writes
            // SelectedIndex as is. The SetDiscountApply item is 0, the inherited-levels item is 1
            // and the not-apply item is 2.
            this.cbDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetDiscountApply));
            this.cbDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetDiscountInheritedLevelsApply));
            this.cbDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetDiscountNotApply));
            this.leSpDiscountWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetSpecialDiscountWay);
            // Two items, so SPDISCOUNTWAY is stored as 0 or 1 and LoadSettings restores the same
            // index.
            this.cbSpDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetSpecialDiscountDefinedDatePeriod));
            this.cbSpDiscountWay.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetSpecialDiscountPercentDiscount));

            // Theming runs after all captions are set, and localization runs a second time after
            // it.
            ThemeColorManager.ThemeForm(this);
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            // From here on, user edits mark the page dirty. LoadSettings turns the flag off again
            // while it fills the controls.
            enableEvents = true;
        }

        /// <summary>
        /// Disposes the designer container, which owns ilImages, before the base class disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a preview such as "123.43 -&gt; 123.5" for the rounding labels. The result part
        /// stays "?" when no type or mask is selected, or when the conversion or rounding throws.
        /// </summary>
        private string GetRoundingPreview(double BaseValue, int SelRoundTypeIndex, object SelRoundMask)
        {
            // The right-hand part of the preview. It keeps "?" when any step below fails.
            string result = "?";
            // A type index of -1 means no rounding type is selected. A null mask means no mask
            // item is selected, which includes text typed into the editable order-mask combo.
            if (SelRoundTypeIndex > -1 && SelRoundMask != null)
            {
                try
                {
                    // The mask items are written with a dot ("0.05"), so they are parsed with
                    // en-US culture. This reads the same value whatever the UI culture is.
                    double roundingMask = Convert.ToDouble(SelRoundMask, new System.Globalization.CultureInfo("en-US"));
                    // Both rounding combos hold the same items; the item's value is the rounding
                    // type that SaveSettings writes.
                    result = Quaretix.InShop.Modules.PriceModule.CalcPrice.RoundValue(BaseValue, (Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType)((ComboItem)cmbPriceRoundingType.Items[SelRoundTypeIndex]).Value, roundingMask).ToString();
                }
                catch (Exception) { }
            }
            // Both numbers are formatted with the current culture, unlike the en-US parsing of the
            // mask. Under a culture with a decimal comma, for example, the preview reads "123,43
            // -> 123,5".
            return BaseValue.ToString() + " -> " + result;
        }

        /// <summary>
        /// Shared change handler. It marks the page dirty and notifies listeners only after loading
        /// has finished, that is, while enableEvents is true.
        /// </summary>
        private void OptionsChanged(object sender, EventArgs e)
        {
            // Wired to TextChanged of the three margin edits and the expiration edit, to
            // SelectedIndexChanged of the component-discount combo, and through ownField1_OnChange
            // to the three user-field editors.
            if (enableEvents)
            {
                dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        /// <summary>
        /// Trims surrounding spaces when focus leaves the edit, so " 5 " is stored as "5". The
        /// later number conversions read the trimmed text.
        /// </summary>
        private void TextBoxesLeave(object sender, EventArgs e)
        {
            // Runs only after loading, so the values written by LoadSettings are not trimmed.
            if (enableEvents)
            {
                ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
            }
        }

        /// <summary>
        /// Opens the country codebook for selection and takes the result only when exactly one
        /// country comes back.
        /// </summary>
        private void bDefaultCountry_Click(object sender, EventArgs e)
        {
            List<BaseBusinessObject> selectedObjects =
                CodebookHelper.ShowCodebookForSelection(false,
                    new CountriesCodebook(),
                    InstanceInfo.Infrastructure, InstanceInfo.Invoker);

            // Only a single chosen country is taken. Cancelling or choosing nothing leaves the
            // current country unchanged.
            if (selectedObjects.Count == 1)
            {
                selectedCountry = (Country)selectedObjects[0];
                // Clearing and refilling the read-only box fires tbDefaultCountry_TextChanged,
                // which raises DataChangedEvent. This method itself only sets the flag.
                tbDefaultCountry.Clear();
                // The localized name is used only when language attributes exist; otherwise TextID
                // is shown.
                if (selectedCountry.SelectedLangAttrs != null)
                    tbDefaultCountry.Text = selectedCountry.Name;
                else
                    tbDefaultCountry.Text = selectedCountry.TextID;
                // Set without checking enableEvents, because this handler runs only on a button
                // click, never while loading.
                dataChanged = true;
            }
            
        }

        /// <summary>
        /// Checking the box enables the margin edit. SaveSettings writes the margin discount only
        /// while that edit is enabled.
        /// </summary>
        private void cbUsingBuyingPrice_CheckedChanged(object sender, EventArgs e)
        {
            // While loading, this handler does nothing. LoadSettings therefore sets the edit's
            // Enabled state itself, and only ever to false.
            if (enableEvents)
            {
                dataChanged = true;
                // Keeps the edit's Enabled state equal to the checkbox. SaveSettings tests
                // Enabled, not Checked, to decide whether to write the margin.
                leBuingPriceMargin.Enabled = cbUsingBuyingPrice.Checked;    
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        private void cbUsingRecommendedPrice_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                dataChanged = true;
                // Same coupling as the buying-price box: SaveSettings writes the recommended
                // margin only while this edit is enabled.
                leRecommendedPriceMargin.Enabled = cbUsingRecommendedPrice.Checked;            
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        private void cbCheckPriceVersusBuying_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                dataChanged = true;
                // Enables the minimal-margin edit. SaveSettings writes that discount only while
                // the edit is enabled.
                leMinBuyingPriceMargin.Enabled = cbCheckPriceVersusBuying.Checked;            
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        /// <summary>
        /// Wired to both the rounding-type combo and the rounding-mask combo on the price tab, so
        /// either change refreshes the preview.
        /// </summary>
        private void ChangePriceRoundingPreview(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                dataChanged = true;
                // 123.43 is a fixed sample price. For example, rounding it up with a 0.50 mask
                // gives 123.5.
                lPriceRoundingPreview.Text = GetRoundingPreview(123.43, cmbPriceRoundingType.SelectedIndex, cmbPriceRoundingMask.SelectedItem);
                if (enableEvents && DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        /// <summary>
        /// Order-tab counterpart of ChangePriceRoundingPreview, wired to the order rounding type
        /// and mask combos. GetRoundingPreview still reads the rounding value from the price
        /// combo's items at the same index.
        /// </summary>
        private void ChangeOrderRoundingPreview(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                dataChanged = true;
                lOrderRoundingPreview.Text = GetRoundingPreview(123.43, cmbOrderRoundingType.SelectedIndex, cmbOrderRoundingMask.SelectedItem);
                if (enableEvents && DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        #endregion

        #region ISettingsInterface Members

        /// <summary>
        /// Only stores the flag. The tabs change only when LoadSettings runs, so set this before
        /// LoadSettings.
        /// </summary>
        public bool ShowPayRules
        {
            get { return _ShowPayRules; }
            set { _ShowPayRules = value; }
        }

        /// <summary>
        /// Order of steps: the order-number mask is validated first, so an invalid mask returns
        /// false before anything is written. Price settings are saved next, then order settings,
        /// and finally the mask elements. dataChanged is cleared only when every step has run
        /// without throwing.
        /// </summary>
        public bool SaveSettings()
        {
            // CheckOrderSettings shows its own message, so a false return here needs no further
            // feedback from the caller.
            if (!CheckOrderSettings())
                return false;

            int expirationTime;
            // int.TryParse with the current culture. For example "14" parses, while "", "7.5" or
            // "abc" make SaveSettings return false.
            if (!int.TryParse(leExpirationTime.Text, out expirationTime))
                return false;
    
            GlobalSettValue gsValue;
            // Stores the country's ExternalID, the same key LoadSettings passes to
            // GetCountryByExternalID.
            if (selectedCountry != null)
                gsValue = priceSettings.SetValue("BASIC", "DEFAULTCOUNTRY", selectedCountry.ISObject.ExternalID);

            gsValue = priceSettings.SetValue("BASIC", "USINGBUYINGPRICE", cbUsingBuyingPrice.Checked);
            // Besides storing the flag, this also assigns it to the business core's PriceModule,
            // so the in-memory setting matches the saved one without a reload.
            InstanceInfo.Infrastructure.BusinessCore.PriceModule.UsingBuyingPrice = cbUsingBuyingPrice.Checked;
            // The margin discount is created on the first save that needs it. After that the
            // loaded or created object is reused, so repeated saves do not add a second discount
            // for the level.
            if (leBuingPriceMargin.Enabled)
            {
                // AddDiscountForLevel is called only while no discount is held, that is, only when
                // LoadSettings found none for the root level.
                if (buyingPriceDiscount == null)
                    buyingPriceDiscount = role.RightsHolder.AddDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.MARGINTOBUYINGPRICE);
                // An empty edit saves 0. Other text is parsed with en-US culture, so "2.5" means
                // 2.5, and text that is not a number makes Convert throw.
                buyingPriceDiscount.Value = leBuingPriceMargin.Text.Trim() == string.Empty ? 0 : Convert.ToDouble(leBuingPriceMargin.Text, new System.Globalization.CultureInfo("en-US"));
                // The discount is saved first and the role after it, and both are saved on every
                // pass through this block.
                buyingPriceDiscount.Save();
                role.Save();
            }

            gsValue = priceSettings.SetValue("BASIC", "USINGRECOMMENDEDPRICE", cbUsingRecommendedPrice.Checked);
            // Pushed to the running PriceModule, like UsingBuyingPrice above.
            InstanceInfo.Infrastructure.BusinessCore.PriceModule.UsingRecommendedPrice = cbUsingRecommendedPrice.Checked;
            if (leRecommendedPriceMargin.Enabled)
            {
                if (recommPriceDiscount == null)
                    recommPriceDiscount = role.RightsHolder.AddDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.MARGINTORECOMMENDEDPRICE);
                // Same parsing rule as the buying-price margin: blank text stores 0, and other
                // text is parsed with en-US culture.
                recommPriceDiscount.Value = (leRecommendedPriceMargin.Text.Trim() == string.Empty) ? 0 : Convert.ToDouble(leRecommendedPriceMargin.Text, new System.Globalization.CultureInfo("en-US"));
                recommPriceDiscount.Save();
                role.Save();
            }

            // Only stored. Unlike the two flags above, this one is not assigned to the PriceModule
            // here.
            gsValue = priceSettings.SetValue("BASIC", "CHECKPRICEVERSUSBUYING", cbCheckPriceVersusBuying.Checked);

            if (leMinBuyingPriceMargin.Enabled)
            {
                if (minBuyingPriceDiscount == null)
                    minBuyingPriceDiscount = role.RightsHolder.AddDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
                // This check compares the text untrimmed. TextBoxesLeave trims it, but only when
                // focus leaves the edit.
                minBuyingPriceDiscount.Value = leMinBuyingPriceMargin.Text == string.Empty ? 0 : Convert.ToDouble(leMinBuyingPriceMargin.Text, new System.Globalization.CultureInfo("en-US"));
                minBuyingPriceDiscount.Save();
                role.Save();
            }

            // The combo indexes are stored 1-based. LoadSettings subtracts 1 again when it reads
            // them back.
            gsValue = priceSettings.SetValue("BASIC", "COMPONENTDISCOUNTAPPLYWAY", cmbComponentDiscountApplyWay.SelectedIndex + 1);
            // Reads the enum stored in the selected ComboItem's Value and writes it as an int.
            // LoadSettings finds the item again by comparing these ints.
            gsValue = priceSettings.SetValue("BASIC", "COMPONENTROUNDINGTYPE", (int)((ComboItem)cmbPriceRoundingType.SelectedItem).Value);
            // The selected text, for example "0.05", is parsed with en-US culture and stored as
            // the double 0.05. LoadSettings formats it back with "0.00" to find the item.
            gsValue = priceSettings.SetValue("BASIC", "COMPONENTROUNDINGMASK", Convert.ToDouble(cmbPriceRoundingMask.SelectedItem, new System.Globalization.CultureInfo("en-US")));
            // These key names must match the names LoadSettings reads, letter for letter.
            gsValue = priceSettings.SetValue("BASIC", "NOTAPPPLYDISCOUNTONTINDIVIDUALPRICE", chbIndividualPrice.Checked);
            gsValue = priceSettings.SetValue("BASIC", "NOTAPPPLYDISCOUNTONTGROUPPRICE", chbPriceGroup.Checked);
            // Unlike the values above, the discount-way indexes are stored 0-based, exactly as the
            // combo reports them.
            gsValue = priceSettings.SetValue("BASIC", "DISCOUNTWAY", cbDiscountWay.SelectedIndex);
            gsValue = priceSettings.SetValue("BASIC", "SPDISCOUNTWAY", cbSpDiscountWay.SelectedIndex);

            // Stored under a separate AMOUNTPRICES subsection of the same price section.
            gsValue = priceSettings.SetValue("AMOUNTPRICES", "APPLYAMOUNTPRICES", chbAmountPricesEnabled.Checked);
            // With nothing selected, 0 is stored, which is the value of the first item.
            if (cbAplyDiscountOnAmountPrices.SelectedItem != null)
                gsValue = priceSettings.SetValue("AMOUNTPRICES", "DISCOUNTAPPLY", (int)(cbAplyDiscountOnAmountPrices.SelectedItem as ComboItem).Value);
            else
                gsValue = priceSettings.SetValue("AMOUNTPRICES", "DISCOUNTAPPLY", 0);

            // With nothing selected, true is stored, which is the value of the first item.
            if (cbAmountLimit.SelectedItem != null)
                gsValue = priceSettings.SetValue("AMOUNTPRICES", "INCLUDEMINLIMIT", (bool)(cbAmountLimit.SelectedItem as ComboItem).Value);
            else
                gsValue = priceSettings.SetValue("AMOUNTPRICES", "INCLUDEMINLIMIT", true);

            // Each section is prepared for update and then saved. The price section is fully
            // written before the order section is touched.
            priceSettings.PrepareForUpdate();
            priceSettings.Save();

            // The expiration time was parsed before anything was saved, so empty or non-numeric
            // text returns false without writing either section.
            gsValue = orderSettings.SetValue("GENERAL", "EXPIRATIONTIME", expirationTime);
            // Same int storage of the rounding enum as for the price rounding type.
            gsValue = orderSettings.SetValue("GENERAL", "ORDERROUNDINGTYPE", (int)((ComboItem)cmbOrderRoundingType.SelectedItem).Value);
            gsValue = orderSettings.SetValue("GENERAL", "ORDERROUNDINGMASK", Convert.ToDouble(cmbOrderRoundingMask.SelectedItem, new System.Globalization.CultureInfo("en-US")));
			// Stored in the GENERAL subsection next to the rounding values.
			gsValue = orderSettings.SetValue("GENERAL", "PAYMENTFREEBYDELIVERY", chbPaymentFreeByDelivery.Checked);
            // Creates the pre-order subsection when it is not found, so the two SetValue calls
            // below have a subsection to write into.
            if (orderSettings.FindSubSection("preorder") == null)
            {
                // sub section not found - add predefine
                GlobalSettSubSection subsection = orderSettings.AddNewSubSection();
                // Set on the new subsection so the SetValue calls below can address it as
                // "PREORDER".
                subsection.SubSectionCode = "PREORDER";
            }
            // Written after the subsection check, so a section loaded without pre-order values
            // still gets both flags.
            gsValue = orderSettings.SetValue("PREORDER", "NOTINSTORE", chbPreOrderNotInStore.Checked);
            gsValue = orderSettings.SetValue("PREORDER", "PREPARING", chbPreOrderPreparing.Checked);

            orderSettings.PrepareForUpdate();
            orderSettings.Save();
            // Writes the mask elements only after the order section itself has been saved.
            orderNumberConstuctor.WriteElements();

            dataChanged = false;

            return true;
        }

        /// <summary>
        /// Fills every control from the stored values while events are off, so loading does not
        /// mark the page dirty. Combos that are filled only when empty keep their items if this
        /// method runs again.
        /// </summary>
        public bool LoadSettings()
        {
            // Turned off for the whole load. Every value assignment below would otherwise fire its
            // handler and mark the page dirty.
            enableEvents = false;
            // New section objects replace the old ones on each call, so values set in memory but
            // not yet saved are dropped.
            priceSettings = new GlobalSettSection(InstanceInfo.Infrastructure.BusinessCore, "PRICESETTINGS");
            orderSettings = new GlobalSettSection(InstanceInfo.Infrastructure.BusinessCore, "ORDERSETTINGS");
            
            try
            {
                // When the stored country ID does not exist, the first country in the list is used
                // instead.
                selectedCountry = InstanceInfo.Infrastructure.BusinessCore.GetCountryByExternalID((string)priceSettings.FindValue("BASIC", "DEFAULTCOUNTRY"));
            }
            catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
            {
                //country not found, default countries are not loaded yet?
                selectedCountry = InstanceInfo.Infrastructure.BusinessCore.GetCountries()[0];
            }
            // Shows the localized name when language attributes exist, and TextID otherwise, the
            // same rule as the country picker.
            if (selectedCountry != null)
            {
                if (selectedCountry.SelectedLangAttrs != null)
                    this.tbDefaultCountry.Text = selectedCountry.Name;
                else
                    this.tbDefaultCountry.Text = selectedCountry.TextID;
            }

            // One object variable is reused for every value read below, so each read must be
            // followed by its own null test.
            object value = priceSettings.FindValue("BASIC", "USINGBUYINGPRICE");
            // A missing value reads as unchecked. An unchecked box disables its margin edit below.
            cbUsingBuyingPrice.Checked = (value == null) ? false : (bool)value;
            // Null when no discount of this type exists for the root level. The edit then keeps
            // its current text.
            buyingPriceDiscount = role.RightsHolder.GetDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.MARGINTOBUYINGPRICE);
            if (buyingPriceDiscount != null)
                leBuingPriceMargin.Text = buyingPriceDiscount.Value.ToString(new System.Globalization.CultureInfo("en-US"));
            // Only disables. Enabling happens through the checkbox handler once events are on.
            if (!cbUsingBuyingPrice.Checked)
                leBuingPriceMargin.Enabled = false;

            value = priceSettings.FindValue("BASIC", "USINGRECOMMENDEDPRICE");
            cbUsingRecommendedPrice.Checked = (value == null) ? false : (bool)value;
            // Loads the recommended-price margin the same way as the buying-price margin above.
            recommPriceDiscount = role.RightsHolder.GetDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.MARGINTORECOMMENDEDPRICE);
            if (recommPriceDiscount != null)
                leRecommendedPriceMargin.Text = recommPriceDiscount.Value.ToString(new System.Globalization.CultureInfo("en-US"));
            if (!cbUsingRecommendedPrice.Checked)
                leRecommendedPriceMargin.Enabled = false;

            value = priceSettings.FindValue("BASIC", "CHECKPRICEVERSUSBUYING");
            cbCheckPriceVersusBuying.Checked = (value == null) ? false : (bool)value;
            // Loads the minimal-margin discount the same way as the other two margins.
            minBuyingPriceDiscount = role.RightsHolder.GetDiscountForLevel(level, Quaretix.InShop.BusinessLayer.EnumDiscountType.MINIMALMARGINTOBUYINGPRICE);
            if (minBuyingPriceDiscount != null)
                leMinBuyingPriceMargin.Text = minBuyingPriceDiscount.Value.ToString(new System.Globalization.CultureInfo("en-US"));
            if (!cbCheckPriceVersusBuying.Checked)
                leMinBuyingPriceMargin.Enabled = false;

            // The selection is also set inside this block, so a later LoadSettings keeps the
            // current selection instead of rereading the stored value.
            if (cmbComponentDiscountApplyWay.Items.Count == 0)
            {
                ArrayList items = new ArrayList();
                // The item order defines the stored numbers: GROUPPRODUCT is saved as 1, ALL as 2,
                // COMPONENTPRODUCT as 3 and ONLYCOMPONENT as 4.
                items.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrDiscountMainProduct), Quaretix.InShop.Modules.PriceModule.EnumComponentDiscountApplyWay.GROUPPRODUCT));
                items.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrDiscountSumProduct), Quaretix.InShop.Modules.PriceModule.EnumComponentDiscountApplyWay.ALL));
                items.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrDiscountSumComponents), Quaretix.InShop.Modules.PriceModule.EnumComponentDiscountApplyWay.COMPONENTPRODUCT));
                items.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrDiscountNoApply), Quaretix.InShop.Modules.PriceModule.EnumComponentDiscountApplyWay.ONLYCOMPONENT));
                cmbComponentDiscountApplyWay.Items.AddRange(items.ToArray());
                cmbComponentDiscountApplyWay.DisplayMember = "Name";
                cmbComponentDiscountApplyWay.ValueMember = "Value";
                // The stored value is 1-based. A missing value converts to 0, which gives index
                // -1, meaning no selection.
                cmbComponentDiscountApplyWay.SelectedIndex = Convert.ToInt32(priceSettings.FindValue("BASIC", "COMPONENTDISCOUNTAPPLYWAY")) - 1;
            }

            // Built on every call but used only when a rounding-type combo is still empty. The
            // price and order combos get the same three ComboItem instances.
            ArrayList itemsRound = new ArrayList();
            itemsRound.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrRoundCommerc), Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType.ROUND));
            itemsRound.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrRoundUp), Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType.CEILING));
            itemsRound.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.StrRoundDown), Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType.FLOOR));
            // As with the component combo, the selection is restored from storage only on the
            // first load.
            if (cmbPriceRoundingType.Items.Count == 0)
            {
                cmbPriceRoundingType.Items.AddRange(itemsRound.ToArray());
                cmbPriceRoundingType.DisplayMember = "Name";
                cmbPriceRoundingType.ValueMember = "Value";
                value = priceSettings.FindValue("BASIC", "COMPONENTROUNDINGTYPE");
                // Falls back to the first rounding type when nothing is stored.
                cmbPriceRoundingType.SelectedIndex = (value == null) ? 0 : itemsRound.IndexOf(itemsRound.Cast<ComboItem>().FirstOrDefault(i => (int)i.Value == (int)value));
            }
            // Read on every call, so unlike the rounding type, the mask selection follows the
            // stored value on each load.
            value = priceSettings.FindValue("BASIC", "COMPONENTROUNDINGMASK");
            // A missing mask defaults to 0.5.
            double comboIndexValue = (value == null) ? 0.5 : (double)value;
            // The mask is formatted with "0.00" in en-US so that it matches an item text exactly.
            // For example, 0.5 becomes "0.50". A value with no matching item leaves the selection
            // empty.
            cmbPriceRoundingMask.SelectedItem = comboIndexValue.ToString("0.00", new System.Globalization.CultureInfo("en-US"));
            // Set here directly, because the combo handlers that normally refresh the preview
            // return early while events are off.
            lPriceRoundingPreview.Text = GetRoundingPreview(123.43, cmbPriceRoundingType.SelectedIndex, cmbPriceRoundingMask.SelectedItem);
            value = priceSettings.FindValue("BASIC", "NOTAPPPLYDISCOUNTONTINDIVIDUALPRICE");
            // A missing value loads as checked, and saving then writes true for it.
            chbIndividualPrice.Checked = (value != null) ? (bool)value : true;
            value = priceSettings.FindValue("BASIC", "NOTAPPPLYDISCOUNTONTGROUPPRICE");
            chbPriceGroup.Checked = (value != null) ? (bool)value : true;
            value = priceSettings.FindValue("BASIC", "DISCOUNTWAY");
            // The stored index is applied unchanged. A value outside the combo's item range makes
            // the SelectedIndex assignment throw.
            cbDiscountWay.SelectedIndex = (value == null) ? 0 : (int)value;
            value = priceSettings.FindValue("BASIC", "SPDISCOUNTWAY");
            // Same direct index restore as DiscountWay, over the two special-discount items.
            cbSpDiscountWay.SelectedIndex = (value == null) ? 0 : (int)value;

            // Only one of the two tabs stays in the control, the one chosen by ShowPayRules.
            if (this._ShowPayRules)
                tGlobalSetSectionSettings.TabPages.Remove(tOrderSettings);
            else
                tGlobalSetSectionSettings.TabPages.Remove(tPriceSettings);

            value = priceSettings.FindValue("AMOUNTPRICES", "APPLYAMOUNTPRICES");
            // A missing value means amount prices are enabled.
            chbAmountPricesEnabled.Checked = (value != null) ? (bool)value : true;

            // Cleared and rebuilt on every load, which also replaces the designer's placeholder
            // items. Because of this the selection is always reread, unlike the combos filled only
            // once.
            cbAplyDiscountOnAmountPrices.Items.Clear();
            List<ComboItem> comboItemsList = new List<ComboItem>();
            // The item texts are looked up by string keys rather than StringId values. The item
            // Values 0, 1 and 2 are what SaveSettings stores.
            comboItemsList.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAplyDiscountOnAmountPrices.Items.0"), 0));
            comboItemsList.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAplyDiscountOnAmountPrices.Items.1"), 1));
            comboItemsList.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAplyDiscountOnAmountPrices.Items.2"), 2));
            cbAplyDiscountOnAmountPrices.Items.AddRange(comboItemsList.ToArray());
            cbAplyDiscountOnAmountPrices.DisplayMember = "Name";
            cbAplyDiscountOnAmountPrices.ValueMember = "Value";
            // A missing or non-int value leaves comboItemSelect null.
            value = priceSettings.FindValue("AMOUNTPRICES", "DISCOUNTAPPLY");
            ComboItem comboItemSelect = null;
            // Selects the item only when the stored value is an int. Any other stored type, or a
            // number with no matching item, falls through to the first item.
            if (value != null && value is int)
                comboItemSelect = comboItemsList.SingleOrDefault(s => (int)s.Value == (int)value);
            // Assigning null clears the selection, which triggers the fallback to index 0 below.
            cbAplyDiscountOnAmountPrices.SelectedItem = comboItemSelect;
            if (cbAplyDiscountOnAmountPrices.SelectedItem == null)
                cbAplyDiscountOnAmountPrices.SelectedIndex = 0;

            cbAmountLimit.Items.Clear();
            comboItemsList = new List<ComboItem>();
            // The first item carries true and the second false, matching the bool SaveSettings
            // writes from the selected item.
            comboItemsList.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAmountLimit.Items.0"), true));
            comboItemsList.Add(new ComboItem(InstanceInfo.Infrastructure.LanguageManager.GetString("GlobalSetSectionSettings.cbAmountLimit.Items.1"), false));
            cbAmountLimit.Items.AddRange(comboItemsList.ToArray());
            cbAmountLimit.DisplayMember = "Name";
            cbAmountLimit.ValueMember = "Value";
            // The same type test as for DISCOUNTAPPLY, here with bool.
            value = priceSettings.FindValue("AMOUNTPRICES", "INCLUDEMINLIMIT");
            // Selects the item only when the stored value is a bool. Otherwise the first item
            // (true) is selected.
            if (value != null && value is bool)
                cbAmountLimit.SelectedItem = comboItemsList.SingleOrDefault(s => (bool)s.Value == (bool)value);
            if (cbAmountLimit.SelectedItem == null)
                cbAmountLimit.SelectedIndex = 0;
            
            // Called directly because the CheckedChanged handler does not fire if the checkbox
            // value did not change. With enableEvents false, this call only syncs the enabled
            // state of the dependent controls.
            chbAmountPricesEnabled_CheckedChanged(this, EventArgs.Empty);

            // Any stored type is shown through ToString, and SaveSettings then requires the text
            // to parse as an int.
            value = orderSettings.FindValue("GENERAL", "EXPIRATIONTIME");
            // Defaults to 7 when nothing is stored.
            leExpirationTime.Text = value == null ? "7" : value.ToString();

            if (cmbOrderRoundingType.Items.Count == 0)
            {
                // The order combo gets the same ComboItem instances as the price rounding combo,
                // so GetRoundingPreview can read its values from the price combo at the same
                // index.
                cmbOrderRoundingType.Items.AddRange(itemsRound.ToArray());
                cmbOrderRoundingType.DisplayMember = "Name";
                cmbOrderRoundingType.ValueMember = "Value";
                value = orderSettings.FindValue("GENERAL", "ORDERROUNDINGTYPE");
                // When no item matches, FirstOrDefault returns null and IndexOf(null) returns -1,
                // so nothing is selected.
                int comboIndexPos = (value == null) ? 0 : itemsRound.IndexOf(itemsRound.Cast<ComboItem>().FirstOrDefault(i => (int)i.Value == (int)value));
                // A stored type outside the item range falls back to the first item.
                if (!(comboIndexPos < cmbOrderRoundingType.Items.Count))
                    comboIndexPos = 0;
                cmbOrderRoundingType.SelectedIndex = comboIndexPos;
            }
            value = orderSettings.FindValue("GENERAL", "ORDERROUNDINGMASK");
            // Same 0.5 default and "0.00" en-US matching as the price mask. The order combo is
            // editable, but assigning a string that is not among its items leaves nothing
            // selected.
            comboIndexValue = (value == null) ? 0.5 : (double)value;
            cmbOrderRoundingMask.SelectedItem = comboIndexValue.ToString("0.00", new System.Globalization.CultureInfo("en-US"));
            lOrderRoundingPreview.Text = GetRoundingPreview(123.43, cmbOrderRoundingType.SelectedIndex, cmbOrderRoundingMask.SelectedItem);

			value = orderSettings.FindValue("GENERAL", "PAYMENTFREEBYDELIVERY");
            // Missing values load as unchecked for the payment flag and both pre-order flags.
            chbPaymentFreeByDelivery.Checked = (value != null) ? (bool)value : false;

            value = orderSettings.FindValue("PREORDER", "NOTINSTORE");
            chbPreOrderNotInStore.Checked = (value != null) ? (bool)value : false;
            value = orderSettings.FindValue("PREORDER", "PREPARING");
            chbPreOrderPreparing.Checked = (value != null) ? (bool)value : false;

            // Passes the whole value object, not just its value. The "as" cast yields null when
            // nothing of type GlobalSettValue is stored, and UpdateGuiData receives that null.
            value = orderSettings.FindSettValueObject("GENERAL", "USERFIELD1");
            ownField1.UpdateGuiData(value as GlobalSettValue);
            // All three fields share one handler, which reports the change through OptionsChanged.
            ownField1.OnChange += ownField1_OnChange;
            value = orderSettings.FindSettValueObject("GENERAL", "USERFIELD2");
            ownField2.UpdateGuiData(value as GlobalSettValue);
            ownField2.OnChange += ownField1_OnChange;
            value = orderSettings.FindSettValueObject("GENERAL", "USERFIELD3");
            ownField3.UpdateGuiData(value as GlobalSettValue);
            ownField3.OnChange += ownField1_OnChange;

            // Create these last since these also will reset dataChanged
            orderNumberConstuctor = new Quaretix.InShop.Modules.OrderNumberConstructor(this.orderSettings);
            // Each element gets a colour by its position. The colour is kept in Tag, which
            // DrawItem and the preview read back.
            for (int i = 0; i <= orderNumberConstuctor.Elements.Count - 1; i++)
                orderNumberConstuctor.Elements[i].Tag = GetElementColor(i);
            // With -1 nothing is selected, so ShowSettingsControl returns before it would switch
            // enableEvents back on in the middle of loading.
            ShowElements(-1);
            // Building the constructor and the list can raise change handlers, so the flag is
            // cleared again once that is done.
            this.dataChanged = false;

            // Turned back on only at the very end. An exception anywhere above leaves it false,
            // and user edits are then ignored.
            enableEvents = true;
            return true;
        }

        /// <summary>
        /// Shared handler for the three user-field editors. It routes their changes into the common
        /// dirty-flag logic.
        /// </summary>
        void ownField1_OnChange(object sender, EventArgs e)
        {
            OptionsChanged(sender, e);
        }

        /// <summary>
        /// Checks the rules a valid mask must meet. It must contain an order-number element. If
        /// that element restarts for every period, the mask must also contain a periodic (date)
        /// element. If it restarts for every customer, the mask must also contain a customer-number
        /// element. Each failure shows a message and returns false.
        /// </summary>
        private bool CheckOrderSettings()
        {
            // Takes the first order-number element found. UpdateButtonStates allows only one to be
            // added through the toolbar.
            Quaretix.InShop.Modules.OrderNumberOrderNumber orderNumberElement = null;
            foreach (Quaretix.InShop.Modules.IOrderNumberElement element in orderNumberConstuctor.Elements)
            {
                if (element.ElementType == Quaretix.InShop.Modules.OrderNumberElementType.OrderNumber)
                {
                    orderNumberElement = (Quaretix.InShop.Modules.OrderNumberOrderNumber)element;
                    break;
                }
            }

            if (orderNumberElement == null)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MsgSettingsOrderSettingsCheck), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MsgSettingsOrderSettingsNoOrderNumber), MessageBoxButtons.OK, MessageBoxIcon.Hand, InstanceInfo.Infrastructure.LanguageManager);
                return false;
            }

            // For example, a mask of [UserText, OrderNumber] with this type fails, while
            // [DateTime, OrderNumber] passes.
            if (orderNumberElement.OrderNumberType == Quaretix.InShop.Modules.OrderNumberType.OrderNumber)
            {
                bool foundPeriodic = false;
                foreach (Quaretix.InShop.Modules.IOrderNumberElement element in orderNumberConstuctor.Elements)
                {
                    // Any DateTime element counts, whatever its format.
                    if (element.ElementType == Quaretix.InShop.Modules.OrderNumberElementType.DateTime)
                    {
                        foundPeriodic = true;
                        break;
                    }
                }

                if (!foundPeriodic)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MsgSettingsOrderSettingsCheck), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MsgSettingsOrderSettingsNoPeriodicNumber), MessageBoxButtons.OK, MessageBoxIcon.Hand, InstanceInfo.Infrastructure.LanguageManager);
                    return false;
                }
            }

            // Both type checks run, but an element has only one OrderNumberType, so at most one of
            // the two blocks applies.
            if (orderNumberElement.OrderNumberType == Quaretix.InShop.Modules.OrderNumberType.CustomerOrderNumber)
            {
                bool foundPeriodic = false;
                foreach (Quaretix.InShop.Modules.IOrderNumberElement element in orderNumberConstuctor.Elements)
                {
                    // In this block, foundPeriodic records whether a customer-number element
                    // exists.
                    if (element.ElementType == Quaretix.InShop.Modules.OrderNumberElementType.CustomerNumber)
                    {
                        foundPeriodic = true;
                        break;
                    }
                }

                if (!foundPeriodic)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MsgSettingsOrderSettingsCheck), InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.MsgSettingsOrderSettingsNoCustomerNumber), MessageBoxButtons.OK, MessageBoxIcon.Hand, InstanceInfo.Infrastructure.LanguageManager);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region OrderNumber

        /// <summary>
        /// Rebuilds the list from the constructor elements, then refreshes the preview, the
        /// settings editor and the buttons. An index of -1 leaves nothing selected.
        /// </summary>
        private void ShowElements(int selectedIndex)
        {
            // Painting is suspended while the items are rebuilt. The finally block resumes it even
            // if adding throws.
            lbOrderNumber.BeginUpdate();
            try
            {
                lbOrderNumber.Items.Clear();
                for (int i = 0; i <= orderNumberConstuctor.Elements.Count - 1; i++)
                    lbOrderNumber.Items.Add(orderNumberConstuctor.Elements[i]);
                if (selectedIndex > -1)
                    lbOrderNumber.SelectedIndex = selectedIndex;
            }
            finally
            {
                lbOrderNumber.EndUpdate();
            }

            // Preview first, then the editor, then the buttons. Each step reads the rebuilt list.
            ShowOrderNumberPreview();
            ShowSettingsControl();

            UpdateButtonStates();
        }

        /// <summary>
        /// Bit 0 tracks the customer number and bit 1 tracks the order number. A bit is cleared
        /// once that element is present, which disables its add button, so each of these can appear
        /// only once.
        /// </summary>
        private void UpdateButtonStates()
        {
            // Delete needs a selected item. For example, after ShowElements(-1) the button is off
            // even when elements exist.
            btnDelete.Enabled = lbOrderNumber.Items.Count > 0 && lbOrderNumber.SelectedIndex > -1;

            // Can add only one customer number or one document number;
            BitArray elements = new BitArray(new Boolean[] { true, true });
            for (int i = 0; i <= orderNumberConstuctor.Elements.Count - 1; i++)
            {
                switch (orderNumberConstuctor.Elements[i].ElementType)
                {
                    case Quaretix.InShop.Modules.OrderNumberElementType.CustomerNumber:
                        elements.Set(0, false);
                        break;
                    case Quaretix.InShop.Modules.OrderNumberElementType.OrderNumber:
                        elements.Set(1, false);
                        break;
                }
            }
            // Deleting the only element of a type clears nothing here, so its add button is
            // enabled again on the next rebuild.
            btnCustomerNumber.Enabled = elements.Get(0);
            btnOrderNumber.Enabled = elements.Get(1);
        }

        /// <summary>
        /// Owner-draws an element as a coloured tile. Tag must hold a Color, which GetElementColor
        /// assigns. The tile is filled solid when it is selected or under the cursor, and drawn
        /// with a gradient otherwise.
        /// </summary>
        private void lbOrderNumber_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 is passed when the list has no items to draw.
            if (e.Index == -1)
                return;

            // get the currently hot item
            int currentCellIndex = lbOrderNumber.IndexFromPoint(lbOrderNumber.PointToClient(Cursor.Position));

            // The tile is inset by 2 pixels on each side, so neighbouring tiles keep a visible
            // gap.
            Rectangle itemBounds = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);

            // The Tag must hold a Color. An element whose Tag was never set makes this cast throw.
            Color strokeColor = (Color)((Quaretix.InShop.Modules.IOrderNumberElement)lbOrderNumber.Items[e.Index]).Tag;
            Color textColor = SystemColors.ControlText;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // draw the selected item as such
                strokeColor = SystemColors.Highlight;
                // The selected tile uses the system highlight colours, so its own colour is not
                // shown while it is selected.
                textColor = SystemColors.HighlightText;

                e.Graphics.FillRectangle(new SolidBrush(strokeColor), itemBounds);
            }
            else if (e.Index == currentCellIndex)
            {
                // The hot tile is filled solid with the element's own colour.
                e.Graphics.FillRectangle(new SolidBrush(strokeColor), itemBounds);
            }
            else
            {
                Color endGradient = ControlPaint.LightLight(strokeColor);
                // An angle of 90 degrees makes the gradient vertical: window colour at the top, a
                // very light tint of the element colour at the bottom.
                e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(itemBounds, SystemColors.Window, endGradient, 90.0f), itemBounds);
            }

            // The border uses a darker shade of the fill colour, or of the highlight colour when
            // selected.
            e.Graphics.DrawRectangle(new Pen(ControlPaint.Dark(strokeColor)), itemBounds);

            // The icon is centred vertically. With ItemHeight 48 and, for example, a 16-pixel
            // image, it is drawn 16 pixels below the item top, 6 pixels in from the left.
            e.Graphics.DrawImage(ilImages.Images[0], e.Bounds.X + 6, e.Bounds.Y + (e.Bounds.Height - ilImages.ImageSize.Height) / 2, ilImages.ImageSize.Width, ilImages.ImageSize.Height);

            StringFormat format = new StringFormat();
            try
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                // The text starts after the image plus 10 pixels. The image itself starts 6 pixels
                // in, so a 4-pixel gap separates image and text. Line breaks in GetElementText
                // give the second line.
                e.Graphics.DrawString(GetElementText(orderNumberConstuctor.Elements[e.Index]), this.Font, new SolidBrush(textColor), new RectangleF(e.Bounds.X + ilImages.ImageSize.Width + 10, e.Bounds.Y + 4, e.Bounds.Width - ilImages.ImageSize.Width - 10, e.Bounds.Height - 4), format);
            }
            finally { format.Dispose(); }
        }

        #region Drag Drop
        /// <summary>
        /// Any mouse move with the left button down starts a drag. draggedIndex is -1 when the
        /// press was not over an item, and the drop then ignores it.
        /// </summary>
        private void lbOrderNumber_MouseMove(object sender, MouseEventArgs e)
        {
            // Any move with the left button held starts a drag. DoDragDrop blocks until the drop
            // or cancel finishes.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                draggedIndex = lbOrderNumber.IndexFromPoint(new Point(e.X, e.Y));
                // The drag payload is just the X coordinate. The drop reads draggedIndex instead
                // of the payload.
                lbOrderNumber.DoDragDrop(e.X, DragDropEffects.Move);
            }
        }

        private void lbOrderNumber_DragOver(object sender, DragEventArgs e)
        {
            // get the index of the item the mouse is below
            int index = lbOrderNumber.IndexFromPoint(lbOrderNumber.PointToClient(new Point(e.X, e.Y)));

            // Dropping onto the selected item is shown as not allowed.
            if (index == lbOrderNumber.SelectedIndex)
                e.Effect = DragDropEffects.None;
            else
                e.Effect = DragDropEffects.Move;

            // Only the item under the cursor and the previous one are repainted, so the hover
            // highlight follows the cursor without redrawing the whole list.
            if (index != lastIndex)
            {
                if (index > -1)
                    lbOrderNumber.Invalidate(lbOrderNumber.GetItemRectangle(index));

                // and redraw the last item
                if (lastIndex > -1)
                    lbOrderNumber.Invalidate(lbOrderNumber.GetItemRectangle(lastIndex));
                // remember this index
                lastIndex = index;
            }
        }

        private void lbOrderNumber_DragDrop(object sender, DragEventArgs e)
        {
            // get the index of the item the mouse is below
            int index = lbOrderNumber.IndexFromPoint(lbOrderNumber.PointToClient(new Point(e.X, e.Y)));
            // A drop outside the items, from outside the items, or onto the item itself leaves the
            // order unchanged.
            if (index >= 0 && draggedIndex >= 0 && index != draggedIndex)
            {
                Quaretix.InShop.Modules.IOrderNumberElement delItem = orderNumberConstuctor.Elements[draggedIndex];
                // The item is removed and then inserted at the target index. For example, moving
                // index 0 to 2 in [A,B,C] gives [B,C,A].
                orderNumberConstuctor.Elements.RemoveAt(draggedIndex);
                orderNumberConstuctor.Elements.Insert(index, delItem);
            }
            // Reset so the next drag repaints its first hovered item.
            lastIndex = -1;
            // Rebuilds the list and selects the drop target. After a drop outside the items, -1
            // leaves nothing selected.
            ShowElements(index);
        }
        #endregion

        /// <summary>
        /// The single path for new elements: it appends to the model, colours the element and then
        /// rebuilds the view.
        /// </summary>
        private void AddElementToOrderElements(Quaretix.InShop.Modules.IOrderNumberElement element)
        {
            orderNumberConstuctor.Elements.Add(element);
            // The colour is fixed when the element is added, so it stays with that element when
            // the order is changed later.
            element.Tag = GetElementColor(orderNumberConstuctor.Elements.Count - 1);
            // Selects the new element so that its editor opens right away.
            ShowElements(orderNumberConstuctor.Elements.Count - 1);
        }

        /// <summary>
        /// A new user-text element starts in its default state. Its text is filled in through the
        /// editor.
        /// </summary>
        private void btnUserText_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.Modules.OrderNumberUserText element = new Quaretix.InShop.Modules.OrderNumberUserText();
            AddElementToOrderElements(element);
        }

        private void btnDateTime_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.Modules.OrderNumberDateTime element = new Quaretix.InShop.Modules.OrderNumberDateTime();
            AddElementToOrderElements(element);
        }

        /// <summary>
        /// This menu item is disabled once a customer-number element exists, so normally only one
        /// can be added.
        /// </summary>
        private void btnCustomerNumber_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.Modules.OrderNumberCustomerNumber element = new Quaretix.InShop.Modules.OrderNumberCustomerNumber();
            AddElementToOrderElements(element);
        }

        /// <summary>
        /// Disabled by UpdateButtonStates while an order-number element is present.
        /// </summary>
        private void btnOrderNumber_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.Modules.OrderNumberOrderNumber element = new Quaretix.InShop.Modules.OrderNumberOrderNumber();
            AddElementToOrderElements(element);
        }

        /// <summary>
        /// Builds the tile caption. User text and date elements add their current Format output in
        /// quotes on a second line, and the number elements show only the type name.
        /// </summary>
        private string GetElementText(Quaretix.InShop.Modules.IOrderNumberElement element)
        {
            switch (element.ElementType)
            {
                case Quaretix.InShop.Modules.OrderNumberElementType.UserText:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeUserText) + "\r\n'" + element.Format() + "'";
                case Quaretix.InShop.Modules.OrderNumberElementType.DateTime:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeDate) + "\r\n'" + element.Format() + "'";
                case Quaretix.InShop.Modules.OrderNumberElementType.CustomerNumber:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeCustomerNumber);
                case Quaretix.InShop.Modules.OrderNumberElementType.OrderNumber:
                    return InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.SetOrderNumberElementTypeOrderNumber);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps a position to a tile colour. Indexes above 9 wrap modulo 9, so 10 gives 1 (Linen)
        /// and 18 gives 0. Index 9 itself gets the default colour.
        /// </summary>
        private Color GetElementColor(int index)
        {
            // Indexes 0 to 9 pass through unchanged. Higher ones wrap, for example 11 % 9 = 2
            // gives LemonChiffon.
            if (index > 9)
                index = index % 9;

            switch (index)
            {
                case 0:
                    return Color.MistyRose;
                case 1:
                    return Color.Linen;
                case 2:
                    return Color.LemonChiffon;
                case 3:
                    return Color.Wheat;
                case 4:
                    return Color.LightGreen;
                case 5:
                    return Color.LightYellow;
                case 6:
                    return Color.LightSkyBlue;
                case 7:
                    return Color.LightCoral;
                case 8:
                    return Color.LightPink;
                default:
                    return Color.LightSeaGreen;
            }
        }

        /// <summary>
        /// The preview joins each element's Format output in order and shades each piece with that
        /// element's colour. For example, the pieces "AB" and "12345" shade the ranges 0–2 and 2–7.
        /// Empty or null pieces take no space and are skipped.
        /// </summary>
        private void ShowOrderNumberPreview()
        {
            // Each element's Format output is collected once, so the concatenation and the shading
            // below use the same strings.
            List<string> texts = new List<string>();
            for (int i = 0; i <= orderNumberConstuctor.Elements.Count - 1; i++)
                texts.Add(orderNumberConstuctor.Elements[i].Format());

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i <= texts.Count - 1; i++)
                builder.Append(texts[i]);

            // Setting the text raises tbPreview_TextChanged, which reports a change once events
            // are on.
            tbPreview.Text = builder.ToString();

            int selectionPos = 0;
            for (int i = 0; i <= texts.Count - 1; i++)
            {
                if (texts[i] != null && texts[i].Length > 0)
                {
                    // Shading is done by selecting each range in turn and setting its back colour.
                    // The selection stays on the last non-empty piece.
                    tbPreview.SelectionStart = selectionPos;
                    tbPreview.SelectionLength = texts[i].Length;
                    tbPreview.SelectionBackColor = (Color)orderNumberConstuctor.Elements[i].Tag;
                    // The position advances only for pieces that took space, so shading stays
                    // aligned with the text.
                    selectionPos += texts[i].Length;
                }
            }
        }

        /// <summary>
        /// Raised both by the user and by ShowElements when it assigns an index.
        /// </summary>
        private void lbOrderNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnDelete.Enabled = lbOrderNumber.Items.Count > 0 && lbOrderNumber.SelectedIndex > -1;
            ShowSettingsControl();
            // Raises DataChangedEvent without setting dataChanged, so merely selecting a tile does
            // not mark the page dirty.
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Nothing happens when no tile is selected.
            if (lbOrderNumber.SelectedItem == null)
                return;

            // Removes from the model, not from the list box. ShowElements then rebuilds the list
            // from the model.
            orderNumberConstuctor.Elements.RemoveAt(lbOrderNumber.SelectedIndex);
            // After a delete the first element is selected, or nothing if the list is now empty.
            ShowElements(orderNumberConstuctor.Elements.Count == 0 ? -1 : 0);
        }

        /// <summary>
        /// Shows the editor for the selected element. One editor per element type is created on
        /// first use, cached in the hashtable and reused. Any other editor is hidden. enableEvents
        /// is off while the editor is filled, so filling it does not count as a change.
        /// </summary>
        private void ShowSettingsControl()
        {
            // Hides every cached editor first, so with no selection the panel is empty.
            for (int i = 0; i <= pnlSettingsInnerPanel.Controls.Count - 1; i++)
                pnlSettingsInnerPanel.Controls[i].Visible = false;

            if (lbOrderNumber.SelectedItem == null)
                return;

            // The cache is created on first use.
            if (orderNumberSettingsControls == null)
                orderNumberSettingsControls = new Hashtable();

            // Looks up the element by the list index, which matches the model index.
            Quaretix.InShop.Modules.IOrderNumberElement element = orderNumberConstuctor.Elements[lbOrderNumber.SelectedIndex];
            if (!orderNumberSettingsControls.ContainsKey(element.ElementType))
            {
                switch (element.ElementType)
                {
                    case Quaretix.InShop.Modules.OrderNumberElementType.UserText:
                        OrderNumberUserTextSettings userTextSettings = new OrderNumberUserTextSettings();
                        userTextSettings.Infrastructure = InstanceInfo.Infrastructure;
                        userTextSettings.Dock = DockStyle.Fill;
                        pnlSettingsInnerPanel.Controls.Add(userTextSettings);
                        // Added hidden. It becomes visible only after the fill below.
                        userTextSettings.Visible = false;
                        // Each editor reports its edits to frm_DataChanged, which copies them into
                        // whichever element is selected at that moment.
                        userTextSettings.DataChanged += frm_DataChanged;
                        orderNumberSettingsControls.Add(element.ElementType, userTextSettings);
                        break;
                    case Quaretix.InShop.Modules.OrderNumberElementType.DateTime:
                        OrderNumberDateTimeSettings dateTimeSettings = new OrderNumberDateTimeSettings();
                        dateTimeSettings.Infrastructure = InstanceInfo.Infrastructure;
                        dateTimeSettings.Dock = DockStyle.Fill;
                        pnlSettingsInnerPanel.Controls.Add(dateTimeSettings);
                        dateTimeSettings.Visible = false;
                        dateTimeSettings.DataChanged += frm_DataChanged;
                        orderNumberSettingsControls.Add(element.ElementType, dateTimeSettings);
                        break;
                    case Quaretix.InShop.Modules.OrderNumberElementType.CustomerNumber:
                        OrderNumberCustomerNumberSettings customerNumberSettings = new OrderNumberCustomerNumberSettings();
                        customerNumberSettings.Infrastructure = InstanceInfo.Infrastructure;
                        customerNumberSettings.Dock = DockStyle.Fill;
                        pnlSettingsInnerPanel.Controls.Add(customerNumberSettings);
                        customerNumberSettings.Visible = false;
                        customerNumberSettings.DataChanged += frm_DataChanged;
                        orderNumberSettingsControls.Add(element.ElementType, customerNumberSettings);
                        break;
                    case Quaretix.InShop.Modules.OrderNumberElementType.OrderNumber:
                        OrderNumberOrderNumberSettings orderNumberSettings = new OrderNumberOrderNumberSettings();
                        orderNumberSettings.Infrastructure = InstanceInfo.Infrastructure;
                        orderNumberSettings.Dock = DockStyle.Fill;
                        pnlSettingsInnerPanel.Controls.Add(orderNumberSettings);
                        orderNumberSettings.Visible = false;
                        orderNumberSettings.DataChanged += frm_DataChanged;
                        orderNumberSettingsControls.Add(element.ElementType, orderNumberSettings);
                        break;
                }
            }

            OrderNumberBaseSettings settingsControl = (OrderNumberBaseSettings)orderNumberSettingsControls[element.ElementType];
            // Null only for an element type that the switch above does not cover.
            if (settingsControl == null)
                return;

            // Turning events off here is safe only because this point is never reached while
            // LoadSettings has events off: the list has no selection during loading.
            enableEvents = false;
            switch (element.ElementType)
            {
                case Quaretix.InShop.Modules.OrderNumberElementType.UserText:
                    ((OrderNumberUserTextSettings)settingsControl).UserText = ((Quaretix.InShop.Modules.OrderNumberUserText)element).Text;
                    break;
                case Quaretix.InShop.Modules.OrderNumberElementType.DateTime:
                    ((OrderNumberDateTimeSettings)settingsControl).DateFormat = ((Quaretix.InShop.Modules.OrderNumberDateTime)element).DateFormat;
                    break;
                case Quaretix.InShop.Modules.OrderNumberElementType.CustomerNumber:
                    ((OrderNumberCustomerNumberSettings)settingsControl).Format = ((Quaretix.InShop.Modules.OrderNumberCustomerNumber)element).ValueFormat;
                    break;
                case Quaretix.InShop.Modules.OrderNumberElementType.OrderNumber:
                    // Unlike the other element types, this editor has several linked properties,
                    // which are set as a group with its events suppressed.
                    OrderNumberOrderNumberSettings numberSettings = (OrderNumberOrderNumberSettings)settingsControl;
                    Quaretix.InShop.Modules.OrderNumberOrderNumber numberElement = (Quaretix.InShop.Modules.OrderNumberOrderNumber)element;
                    // The editor's own events are suppressed while several properties are set one
                    // after another. The finally block turns them back on even if a setter throws.
                    settingsControl.DisabledEvents = true;
                    try
                    {
                        numberSettings.Format = numberElement.ValueFormat;
                        numberSettings.OrderNumberType = numberElement.OrderNumberType;
                        numberSettings.NumericArrayType = numberElement.NumericArrayType;
                        numberSettings.OwnDateDay = numberElement.OwnDateDay;
                        numberSettings.OwnDateMonth = numberElement.OwnDateMonth;
                        // The numeric array type can be chosen only when the number type is
                        // neither per-customer nor continuous.
                        numberSettings.NumericArrayTypeEnabled = !(numberElement.OrderNumberType == Quaretix.InShop.Modules.OrderNumberType.CustomerOrderNumber
                            || numberElement.OrderNumberType == Quaretix.InShop.Modules.OrderNumberType.GlobalOrderNumber);
                    }
                    finally
                    {
                        settingsControl.DisabledEvents = false;
                    }
                    break;
            }
            // Shown only after its values are set, so the user never sees stale values from the
            // previously edited element.
            settingsControl.Visible = true;
            // Turns events on unconditionally. An exception while filling the editor leaves them
            // off.
            enableEvents = true;
        }

        /// <summary>
        /// Copies the editor's values back into the selected element, then refreshes the preview
        /// and repaints that tile.
        /// </summary>
        private void frm_DataChanged(object sender, EventArgs e)
        {
            // Uses the current selection. The editor is visible only while a tile is selected, so
            // its changes arrive with a valid index.
            Quaretix.InShop.Modules.IOrderNumberElement element = orderNumberConstuctor.Elements[lbOrderNumber.SelectedIndex];
            OrderNumberBaseSettings settingsControl = (OrderNumberBaseSettings)orderNumberSettingsControls[element.ElementType];
            // Null only for an element type without an editor. The preview and the repaint below
            // still run.
            if (settingsControl != null)
            {
                switch (element.ElementType)
                {
                    case Quaretix.InShop.Modules.OrderNumberElementType.UserText:
                        ((Quaretix.InShop.Modules.OrderNumberUserText)element).Text = ((OrderNumberUserTextSettings)settingsControl).UserText;
                        break;
                    case Quaretix.InShop.Modules.OrderNumberElementType.DateTime:
                        ((Quaretix.InShop.Modules.OrderNumberDateTime)element).DateFormat = ((OrderNumberDateTimeSettings)settingsControl).DateFormat;
                        break;
                    case Quaretix.InShop.Modules.OrderNumberElementType.CustomerNumber:
                        ((Quaretix.InShop.Modules.OrderNumberCustomerNumber)element).ValueFormat = ((OrderNumberCustomerNumberSettings)settingsControl).Format;
                        break;
                    case Quaretix.InShop.Modules.OrderNumberElementType.OrderNumber:
                        Quaretix.InShop.Modules.OrderNumberOrderNumber numberElement = (Quaretix.InShop.Modules.OrderNumberOrderNumber)element;
                        OrderNumberOrderNumberSettings numberSettings = (OrderNumberOrderNumberSettings)settingsControl;
                        // All five values are copied back on every change, not only the one that
                        // was edited.
                        numberElement.ValueFormat = numberSettings.Format;
                        numberElement.OrderNumberType = numberSettings.OrderNumberType;
                        numberElement.NumericArrayType = numberSettings.NumericArrayType;
                        numberElement.OwnDateDay = numberSettings.OwnDateDay;
                        numberElement.OwnDateMonth = numberSettings.OwnDateMonth;
                        // This is re-evaluated on every change, so switching the number type
                        // enables or disables the array-type choice right away.
                        numberSettings.NumericArrayTypeEnabled = !(numberElement.OrderNumberType == Quaretix.InShop.Modules.OrderNumberType.CustomerOrderNumber
                            || numberElement.OrderNumberType == Quaretix.InShop.Modules.OrderNumberType.GlobalOrderNumber);
                        break;
                }
            }

            // The preview change raises tbPreview_TextChanged, which is how editor edits reach
            // DataChangedEvent.
            ShowOrderNumberPreview();
            if (lbOrderNumber.SelectedItem != null)
                lbOrderNumber.Invalidate(lbOrderNumber.GetItemRectangle(lbOrderNumber.SelectedIndex));
            else
                lbOrderNumber.Invalidate();
        }
        #endregion

        /// <summary>
        /// Ctrl+S saves from any control wired to this handler. Any exception is logged instead of
        /// being raised to the UI.
        /// </summary>
        private void GloSeSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Wired to the tab control and to most edits and combos, so Ctrl+S works wherever
                // focus is among them.
                if (e.Control && e.KeyCode == Keys.S)
                {
                    // Its bool result is not checked. A failed validation still goes on to raise
                    // SaveTextEvent.
                    SaveSettings();
                    if (SaveTextEvent != null)
                        SaveTextEvent(sender);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from SaveSettings, such as a margin that is not a number, end up in
                // the log.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Fires when the country picker refills the read-only box. The picker itself sets
        /// dataChanged.
        /// </summary>
        private void tbDefaultCountry_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// Only notifies listeners. Unlike OptionsChanged, it leaves dataChanged unchanged.
        /// </summary>
        private void chbIndividualPrice_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// Notify-only, like the individual-price handler.
        /// </summary>
        private void chbPriceGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// Notify-only. The index it reports is what SaveSettings stores.
        /// </summary>
        private void cbDiscountWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// Notify-only, for the two special-discount items.
        /// </summary>
        private void cbSpDiscountWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// The path through which mask edits (add, delete, drag, editor changes) reach listeners,
        /// whenever they change the preview text.
        /// </summary>
        private void tbPreview_TextChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// Notify-only handler for the not-in-store pre-order flag.
        /// </summary>
        private void chbPreOrderNotInStore_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// Notify-only handler for the preparing pre-order flag.
        /// </summary>
        private void chbPreOrderPreparing_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

		/// <summary>
		/// Notify-only handler for the payment flag in the GENERAL subsection.
		/// </summary>
		private void chbPaymentFreeByDelivery_CheckedChanged(object sender, EventArgs e)
        {
            if (enableEvents && DataChangedEvent != null)
                DataChangedEvent(sender);
        }

        /// <summary>
        /// The dependent controls are enabled or disabled even while events are off, so
        /// LoadSettings can call this to sync them.
        /// </summary>
        private void chbAmountPricesEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Runs whatever enableEvents is, so the two combos and their labels always follow the
            // checkbox.
            cbAmountLimit.Enabled = chbAmountPricesEnabled.Checked;
            cbAplyDiscountOnAmountPrices.Enabled = chbAmountPricesEnabled.Checked;
            lAmountLimit.Enabled = chbAmountPricesEnabled.Checked;
            lAplyDiscountOnAmountPrices.Enabled = chbAmountPricesEnabled.Checked;
            if (enableEvents)
            {
                dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        /// <summary>
        /// Sets the dirty flag and notifies. Selection changes during loading are ignored.
        /// </summary>
        private void cbAplyDiscountOnAmountPrices_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        /// <summary>
        /// Same pattern as the discount-apply combo.
        /// </summary>
        private void cbAmountLimit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (enableEvents)
            {
                dataChanged = true;
                if (DataChangedEvent != null)
                    DataChangedEvent(sender);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Owns the image list, which the Dispose override releases through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the control tree and wires the events. The handler attached to each control here
        /// decides whether a change sets dataChanged or only raises DataChangedEvent. The
        /// placeholder items it adds to the two amount-price combos are replaced by LoadSettings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalSetSectionSettings));
            this.tGlobalSetSectionSettings = new System.Windows.Forms.TabControl();
            this.tPriceSettings = new System.Windows.Forms.TabPage();
            this.pAmountPrices = new System.Windows.Forms.Panel();
            this.cbAmountLimit = new System.Windows.Forms.ComboBox();
            this.lAmountLimit = new System.Windows.Forms.Label();
            this.chbAmountPricesEnabled = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbAplyDiscountOnAmountPrices = new System.Windows.Forms.ComboBox();
            this.lAplyDiscountOnAmountPrices = new System.Windows.Forms.Label();
            this.pAmountPricesLabel = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pMargins = new System.Windows.Forms.Panel();
            this.cbDiscountWay = new System.Windows.Forms.ComboBox();
            this.cbSpDiscountWay = new System.Windows.Forms.ComboBox();
            this.leSpDiscountWay = new System.Windows.Forms.Label();
            this.leDiscountWay = new System.Windows.Forms.Label();
            this.chbPriceGroup = new System.Windows.Forms.CheckBox();
            this.chbIndividualPrice = new System.Windows.Forms.CheckBox();
            this.cbCheckPriceVersusBuying = new System.Windows.Forms.CheckBox();
            this.leMinBuyingPriceMargin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpMargins = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbUsingBuyingPrice = new System.Windows.Forms.CheckBox();
            this.leBuingPriceMargin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cmbComponentDiscountApplyWay = new System.Windows.Forms.ComboBox();
            this.cbUsingRecommendedPrice = new System.Windows.Forms.CheckBox();
            this.leRecommendedPriceMargin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lComponentDiscountApplyWay = new System.Windows.Forms.Label();
            this.pRounding = new System.Windows.Forms.Panel();
            this.lPriceRoundingPreview = new System.Windows.Forms.Label();
            this.cmbPriceRoundingMask = new System.Windows.Forms.ComboBox();
            this.lPriceRoundingMask = new System.Windows.Forms.Label();
            this.gpRounding = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lPriceRoundingType = new System.Windows.Forms.Label();
            this.cmbPriceRoundingType = new System.Windows.Forms.ComboBox();
            this.pDefaultDPHCountry = new System.Windows.Forms.Panel();
            this.gpDefaultDPHCountry = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tbDefaultCountry = new System.Windows.Forms.TextBox();
            this.lDefaultCountry = new System.Windows.Forms.Label();
            this.bDefaultCountry = new System.Windows.Forms.Button();
            this.tOrderSettings = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ownField3 = new OrderedProductOwnFieldSetting();
            this.ownField2 = new OrderedProductOwnFieldSetting();
            this.ownField1 = new OrderedProductOwnFieldSetting();
            this.label1 = new System.Windows.Forms.Label();
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbPreOrderPreparing = new System.Windows.Forms.CheckBox();
            this.chbPreOrderNotInStore = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pcPreOrder = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pGeneralSettings = new System.Windows.Forms.Panel();
            this.chbPaymentFreeByDelivery = new System.Windows.Forms.CheckBox();
            this.cmbOrderRoundingType = new System.Windows.Forms.ComboBox();
            this.lOrderRoundingType = new System.Windows.Forms.Label();
            this.lOrderRoundingPreview = new System.Windows.Forms.Label();
            this.cmbOrderRoundingMask = new System.Windows.Forms.ComboBox();
            this.lOrderRoundingMask = new System.Windows.Forms.Label();
            this.leExpirationTime = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpGeneralSettings = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pDocumentNumber = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnUserText = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCustomerNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOrderNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.lblIntoOrder = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.pnlSettingsInnerPanel = new System.Windows.Forms.Panel();
            this.tbPreview = new System.Windows.Forms.RichTextBox();
            this.lbOrderNumber = new Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox();
            this.lblSettings = new System.Windows.Forms.Label();
            this.lblPreview = new System.Windows.Forms.Label();
            this.lblMask = new System.Windows.Forms.Label();
            this.gpDocumentNumber = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.tGlobalSetSectionSettings.SuspendLayout();
            this.tPriceSettings.SuspendLayout();
            this.pAmountPrices.SuspendLayout();
            this.pMargins.SuspendLayout();
            this.pRounding.SuspendLayout();
            this.pDefaultDPHCountry.SuspendLayout();
            this.tOrderSettings.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pGeneralSettings.SuspendLayout();
            this.pDocumentNumber.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pnlSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tGlobalSetSectionSettings
            // 
            this.tGlobalSetSectionSettings.Controls.Add(this.tPriceSettings);
            this.tGlobalSetSectionSettings.Controls.Add(this.tOrderSettings);
            this.tGlobalSetSectionSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tGlobalSetSectionSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tGlobalSetSectionSettings.Location = new System.Drawing.Point(15, 0);
            this.tGlobalSetSectionSettings.Name = "tGlobalSetSectionSettings";
            this.tGlobalSetSectionSettings.SelectedIndex = 0;
            this.tGlobalSetSectionSettings.Size = new System.Drawing.Size(634, 622);
            this.tGlobalSetSectionSettings.TabIndex = 0;
            this.tGlobalSetSectionSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // tPriceSettings
            // 
            this.tPriceSettings.AutoScroll = true;
            this.tPriceSettings.BackColor = System.Drawing.SystemColors.Window;
            this.tPriceSettings.Controls.Add(this.pAmountPrices);
            this.tPriceSettings.Controls.Add(this.pMargins);
            this.tPriceSettings.Controls.Add(this.pRounding);
            this.tPriceSettings.Controls.Add(this.pDefaultDPHCountry);
            this.tPriceSettings.Location = new System.Drawing.Point(4, 22);
            this.tPriceSettings.Name = "tPriceSettings";
            this.tPriceSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tPriceSettings.Size = new System.Drawing.Size(626, 596);
            this.tPriceSettings.TabIndex = 0;
            this.tPriceSettings.Text = "Vypocet ceny";
            // 
            // pAmountPrices
            // 
            this.pAmountPrices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pAmountPrices.BackColor = System.Drawing.Color.Transparent;
            this.pAmountPrices.Controls.Add(this.cbAmountLimit);
            this.pAmountPrices.Controls.Add(this.lAmountLimit);
            this.pAmountPrices.Controls.Add(this.chbAmountPricesEnabled);
            this.pAmountPrices.Controls.Add(this.label3);
            this.pAmountPrices.Controls.Add(this.cbAplyDiscountOnAmountPrices);
            this.pAmountPrices.Controls.Add(this.lAplyDiscountOnAmountPrices);
            this.pAmountPrices.Controls.Add(this.pAmountPricesLabel);
            this.pAmountPrices.Location = new System.Drawing.Point(6, 468);
            this.pAmountPrices.Name = "pAmountPrices";
            this.pAmountPrices.Size = new System.Drawing.Size(4092, 122);
            this.pAmountPrices.TabIndex = 20;
            // 
            // cbAmountLimit
            // 
            this.cbAmountLimit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAmountLimit.FormattingEnabled = true;
            this.cbAmountLimit.Items.AddRange(new object[] {
            "Žádné",
            "Jen osobní a skupinové",
            "Všechny"});
            this.cbAmountLimit.Location = new System.Drawing.Point(258, 79);
            this.cbAmountLimit.Name = "cbAmountLimit";
            this.cbAmountLimit.Size = new System.Drawing.Size(266, 21);
            this.cbAmountLimit.TabIndex = 19;
            this.cbAmountLimit.SelectedIndexChanged += new System.EventHandler(this.cbAmountLimit_SelectedIndexChanged);
            // 
            // lAmountLimit
            // 
            this.lAmountLimit.AutoSize = true;
            this.lAmountLimit.Location = new System.Drawing.Point(45, 82);
            this.lAmountLimit.Name = "lAmountLimit";
            this.lAmountLimit.Size = new System.Drawing.Size(174, 13);
            this.lAmountLimit.TabIndex = 20;
            this.lAmountLimit.Text = "Množstevní cena platí pro množství";
            // 
            // chbAmountPricesEnabled
            // 
            this.chbAmountPricesEnabled.AutoSize = true;
            this.chbAmountPricesEnabled.Location = new System.Drawing.Point(24, 24);
            this.chbAmountPricesEnabled.Name = "chbAmountPricesEnabled";
            this.chbAmountPricesEnabled.Size = new System.Drawing.Size(141, 17);
            this.chbAmountPricesEnabled.TabIndex = 18;
            this.chbAmountPricesEnabled.Text = "Povolit množstevní ceny";
            this.chbAmountPricesEnabled.UseVisualStyleBackColor = true;
            this.chbAmountPricesEnabled.CheckedChanged += new System.EventHandler(this.chbAmountPricesEnabled_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(239, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 17;
            // 
            // cbAplyDiscountOnAmountPrices
            // 
            this.cbAplyDiscountOnAmountPrices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAplyDiscountOnAmountPrices.FormattingEnabled = true;
            this.cbAplyDiscountOnAmountPrices.Items.AddRange(new object[] {
            "Žádné",
            "Jen osobní a skupinové",
            "Všechny"});
            this.cbAplyDiscountOnAmountPrices.Location = new System.Drawing.Point(258, 52);
            this.cbAplyDiscountOnAmountPrices.Name = "cbAplyDiscountOnAmountPrices";
            this.cbAplyDiscountOnAmountPrices.Size = new System.Drawing.Size(183, 21);
            this.cbAplyDiscountOnAmountPrices.TabIndex = 10;
            this.cbAplyDiscountOnAmountPrices.SelectedIndexChanged += new System.EventHandler(this.cbAplyDiscountOnAmountPrices_SelectedIndexChanged);
            // 
            // lAplyDiscountOnAmountPrices
            // 
            this.lAplyDiscountOnAmountPrices.AutoSize = true;
            this.lAplyDiscountOnAmountPrices.Location = new System.Drawing.Point(45, 55);
            this.lAplyDiscountOnAmountPrices.Name = "lAplyDiscountOnAmountPrices";
            this.lAplyDiscountOnAmountPrices.Size = new System.Drawing.Size(177, 13);
            this.lAplyDiscountOnAmountPrices.TabIndex = 15;
            this.lAplyDiscountOnAmountPrices.Text = "Aplikovat slevy na množstevní ceny";
            // 
            // pAmountPricesLabel
            // 
            this.pAmountPricesLabel.BackColor = System.Drawing.Color.Transparent;
            this.pAmountPricesLabel.BackgroundImageEnabled = false;
            this.pAmountPricesLabel.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.pAmountPricesLabel.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.pAmountPricesLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pAmountPricesLabel.DoubleBufferedEnabled = true;
            this.pAmountPricesLabel.DrawBottomLine = false;
            this.pAmountPricesLabel.DrawGradient = true;
            this.pAmountPricesLabel.DrawLeftLine = false;
            this.pAmountPricesLabel.DrawRightLine = false;
            this.pAmountPricesLabel.DrawTopLine = false;
            this.pAmountPricesLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pAmountPricesLabel.FrameBottomColor = System.Drawing.Color.Gray;
            this.pAmountPricesLabel.FrameLeftColor = System.Drawing.Color.Gray;
            this.pAmountPricesLabel.FrameRightColor = System.Drawing.Color.Gray;
            this.pAmountPricesLabel.FrameTopColor = System.Drawing.Color.Gray;
            this.pAmountPricesLabel.GradientAngle = 0F;
            this.pAmountPricesLabel.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pAmountPricesLabel.Image = null;
            this.pAmountPricesLabel.ImageXPos = 1;
            this.pAmountPricesLabel.ImageYPos = 0;
            this.pAmountPricesLabel.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pAmountPricesLabel.Location = new System.Drawing.Point(0, 0);
            this.pAmountPricesLabel.Name = "pAmountPricesLabel";
            this.pAmountPricesLabel.Size = new System.Drawing.Size(4092, 18);
            this.pAmountPricesLabel.TabIndex = 0;
            this.pAmountPricesLabel.Text = "Množstevní ceny";
            this.pAmountPricesLabel.TextMargin = new System.Windows.Forms.Padding(0);
            this.pAmountPricesLabel.ThemesEnabled = true;
            this.pAmountPricesLabel.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pMargins
            // 
            this.pMargins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pMargins.BackColor = System.Drawing.Color.Transparent;
            this.pMargins.Controls.Add(this.cbDiscountWay);
            this.pMargins.Controls.Add(this.cbSpDiscountWay);
            this.pMargins.Controls.Add(this.leSpDiscountWay);
            this.pMargins.Controls.Add(this.leDiscountWay);
            this.pMargins.Controls.Add(this.chbPriceGroup);
            this.pMargins.Controls.Add(this.chbIndividualPrice);
            this.pMargins.Controls.Add(this.cbCheckPriceVersusBuying);
            this.pMargins.Controls.Add(this.leMinBuyingPriceMargin);
            this.pMargins.Controls.Add(this.gpMargins);
            this.pMargins.Controls.Add(this.cbUsingBuyingPrice);
            this.pMargins.Controls.Add(this.leBuingPriceMargin);
            this.pMargins.Controls.Add(this.cmbComponentDiscountApplyWay);
            this.pMargins.Controls.Add(this.cbUsingRecommendedPrice);
            this.pMargins.Controls.Add(this.leRecommendedPriceMargin);
            this.pMargins.Controls.Add(this.lComponentDiscountApplyWay);
            this.pMargins.Location = new System.Drawing.Point(6, 75);
            this.pMargins.Name = "pMargins";
            this.pMargins.Size = new System.Drawing.Size(9294, 257);
            this.pMargins.TabIndex = 18;
            // 
            // cbDiscountWay
            // 
            this.cbDiscountWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDiscountWay.FormattingEnabled = true;
            this.cbDiscountWay.Location = new System.Drawing.Point(99, 215);
            this.cbDiscountWay.Name = "cbDiscountWay";
            this.cbDiscountWay.Size = new System.Drawing.Size(189, 21);
            this.cbDiscountWay.TabIndex = 21;
            this.cbDiscountWay.SelectedIndexChanged += new System.EventHandler(this.cbDiscountWay_SelectedIndexChanged);
            this.cbDiscountWay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // cbSpDiscountWay
            // 
            this.cbSpDiscountWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpDiscountWay.FormattingEnabled = true;
            this.cbSpDiscountWay.Location = new System.Drawing.Point(427, 210);
            this.cbSpDiscountWay.Name = "cbSpDiscountWay";
            this.cbSpDiscountWay.Size = new System.Drawing.Size(155, 21);
            this.cbSpDiscountWay.TabIndex = 20;
            this.cbSpDiscountWay.SelectedIndexChanged += new System.EventHandler(this.cbSpDiscountWay_SelectedIndexChanged);
            this.cbSpDiscountWay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // leSpDiscountWay
            // 
            this.leSpDiscountWay.AutoSize = true;
            this.leSpDiscountWay.Location = new System.Drawing.Point(308, 215);
            this.leSpDiscountWay.Name = "leSpDiscountWay";
            this.leSpDiscountWay.Size = new System.Drawing.Size(113, 13);
            this.leSpDiscountWay.TabIndex = 19;
            this.leSpDiscountWay.Text = "Priorita zvláštních slev";
            // 
            // leDiscountWay
            // 
            this.leDiscountWay.AutoSize = true;
            this.leDiscountWay.Location = new System.Drawing.Point(18, 218);
            this.leDiscountWay.Name = "leDiscountWay";
            this.leDiscountWay.Size = new System.Drawing.Size(68, 13);
            this.leDiscountWay.TabIndex = 17;
            this.leDiscountWay.Text = "Aplikace slev";
            // 
            // chbPriceGroup
            // 
            this.chbPriceGroup.AutoSize = true;
            this.chbPriceGroup.Location = new System.Drawing.Point(24, 195);
            this.chbPriceGroup.Name = "chbPriceGroup";
            this.chbPriceGroup.Size = new System.Drawing.Size(305, 17);
            this.chbPriceGroup.TabIndex = 12;
            this.chbPriceGroup.Text = "V případě individuálních ceníků zákazníků neaplikovat slevy";
            this.chbPriceGroup.UseVisualStyleBackColor = true;
            this.chbPriceGroup.CheckedChanged += new System.EventHandler(this.chbPriceGroup_CheckedChanged);
            this.chbPriceGroup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // chbIndividualPrice
            // 
            this.chbIndividualPrice.AutoSize = true;
            this.chbIndividualPrice.Location = new System.Drawing.Point(24, 167);
            this.chbIndividualPrice.Name = "chbIndividualPrice";
            this.chbIndividualPrice.Size = new System.Drawing.Size(305, 17);
            this.chbIndividualPrice.TabIndex = 11;
            this.chbIndividualPrice.Text = "V případě individuálních ceníků zákazníků neaplikovat slevy";
            this.chbIndividualPrice.UseVisualStyleBackColor = true;
            this.chbIndividualPrice.CheckedChanged += new System.EventHandler(this.chbIndividualPrice_CheckedChanged);
            this.chbIndividualPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // cbCheckPriceVersusBuying
            // 
            this.cbCheckPriceVersusBuying.AutoSize = true;
            this.cbCheckPriceVersusBuying.Location = new System.Drawing.Point(24, 108);
            this.cbCheckPriceVersusBuying.Name = "cbCheckPriceVersusBuying";
            this.cbCheckPriceVersusBuying.Size = new System.Drawing.Size(199, 17);
            this.cbCheckPriceVersusBuying.TabIndex = 6;
            this.cbCheckPriceVersusBuying.Text = "Kontrolovat cenu proti nakupni cene";
            this.cbCheckPriceVersusBuying.UseVisualStyleBackColor = true;
            this.cbCheckPriceVersusBuying.CheckedChanged += new System.EventHandler(this.cbCheckPriceVersusBuying_CheckedChanged);
            this.cbCheckPriceVersusBuying.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // leMinBuyingPriceMargin
            // 
            this.leMinBuyingPriceMargin.AcceptsReturn = true;
            this.leMinBuyingPriceMargin.AcceptsTab = true;
            this.leMinBuyingPriceMargin.EmptyText = "";
            this.leMinBuyingPriceMargin.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leMinBuyingPriceMargin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMinBuyingPriceMargin.LabelSpacing = 8;
            this.leMinBuyingPriceMargin.LabelText = "Minimalni marze, jestlize cena klesne pod nakupni";
            this.leMinBuyingPriceMargin.Location = new System.Drawing.Point(554, 105);
            this.leMinBuyingPriceMargin.Name = "leMinBuyingPriceMargin";
            this.leMinBuyingPriceMargin.Size = new System.Drawing.Size(28, 21);
            this.leMinBuyingPriceMargin.TabIndex = 7;
            this.leMinBuyingPriceMargin.TextChanged += new System.EventHandler(this.OptionsChanged);
            this.leMinBuyingPriceMargin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            this.leMinBuyingPriceMargin.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // gpMargins
            // 
            this.gpMargins.BackColor = System.Drawing.Color.Transparent;
            this.gpMargins.BackgroundImageEnabled = false;
            this.gpMargins.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpMargins.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpMargins.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpMargins.DoubleBufferedEnabled = true;
            this.gpMargins.DrawBottomLine = false;
            this.gpMargins.DrawGradient = true;
            this.gpMargins.DrawLeftLine = false;
            this.gpMargins.DrawRightLine = false;
            this.gpMargins.DrawTopLine = false;
            this.gpMargins.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpMargins.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpMargins.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpMargins.FrameRightColor = System.Drawing.Color.Gray;
            this.gpMargins.FrameTopColor = System.Drawing.Color.Gray;
            this.gpMargins.GradientAngle = 0F;
            this.gpMargins.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpMargins.Image = null;
            this.gpMargins.ImageXPos = 1;
            this.gpMargins.ImageYPos = 0;
            this.gpMargins.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpMargins.Location = new System.Drawing.Point(0, 0);
            this.gpMargins.Name = "gpMargins";
            this.gpMargins.Size = new System.Drawing.Size(9294, 18);
            this.gpMargins.TabIndex = 0;
            this.gpMargins.Text = "Priplatky a slevy";
            this.gpMargins.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpMargins.ThemesEnabled = true;
            this.gpMargins.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbUsingBuyingPrice
            // 
            this.cbUsingBuyingPrice.AutoSize = true;
            this.cbUsingBuyingPrice.Location = new System.Drawing.Point(24, 33);
            this.cbUsingBuyingPrice.Name = "cbUsingBuyingPrice";
            this.cbUsingBuyingPrice.Size = new System.Drawing.Size(133, 17);
            this.cbUsingBuyingPrice.TabIndex = 2;
            this.cbUsingBuyingPrice.Text = "Pocitat z nakupni ceny";
            this.cbUsingBuyingPrice.UseVisualStyleBackColor = true;
            this.cbUsingBuyingPrice.CheckedChanged += new System.EventHandler(this.cbUsingBuyingPrice_CheckedChanged);
            this.cbUsingBuyingPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // leBuingPriceMargin
            // 
            this.leBuingPriceMargin.AcceptsReturn = true;
            this.leBuingPriceMargin.AcceptsTab = true;
            this.leBuingPriceMargin.EmptyText = "";
            this.leBuingPriceMargin.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leBuingPriceMargin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leBuingPriceMargin.LabelSpacing = 8;
            this.leBuingPriceMargin.LabelText = "Zakladni marze (+ priplatek / - sleva v %)";
            this.leBuingPriceMargin.Location = new System.Drawing.Point(554, 31);
            this.leBuingPriceMargin.Name = "leBuingPriceMargin";
            this.leBuingPriceMargin.Size = new System.Drawing.Size(28, 21);
            this.leBuingPriceMargin.TabIndex = 3;
            this.leBuingPriceMargin.TextChanged += new System.EventHandler(this.OptionsChanged);
            this.leBuingPriceMargin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            this.leBuingPriceMargin.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // cmbComponentDiscountApplyWay
            // 
            this.cmbComponentDiscountApplyWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComponentDiscountApplyWay.FormattingEnabled = true;
            this.cmbComponentDiscountApplyWay.Location = new System.Drawing.Point(213, 140);
            this.cmbComponentDiscountApplyWay.Name = "cmbComponentDiscountApplyWay";
            this.cmbComponentDiscountApplyWay.Size = new System.Drawing.Size(179, 21);
            this.cmbComponentDiscountApplyWay.TabIndex = 8;
            this.cmbComponentDiscountApplyWay.SelectedIndexChanged += new System.EventHandler(this.OptionsChanged);
            this.cmbComponentDiscountApplyWay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // cbUsingRecommendedPrice
            // 
            this.cbUsingRecommendedPrice.AutoSize = true;
            this.cbUsingRecommendedPrice.Location = new System.Drawing.Point(24, 70);
            this.cbUsingRecommendedPrice.Name = "cbUsingRecommendedPrice";
            this.cbUsingRecommendedPrice.Size = new System.Drawing.Size(196, 17);
            this.cbUsingRecommendedPrice.TabIndex = 4;
            this.cbUsingRecommendedPrice.Text = "Pocitat z doporucene koncove ceny";
            this.cbUsingRecommendedPrice.UseVisualStyleBackColor = true;
            this.cbUsingRecommendedPrice.CheckedChanged += new System.EventHandler(this.cbUsingRecommendedPrice_CheckedChanged);
            this.cbUsingRecommendedPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // leRecommendedPriceMargin
            // 
            this.leRecommendedPriceMargin.AcceptsReturn = true;
            this.leRecommendedPriceMargin.AcceptsTab = true;
            this.leRecommendedPriceMargin.EmptyText = "";
            this.leRecommendedPriceMargin.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leRecommendedPriceMargin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leRecommendedPriceMargin.LabelSpacing = 8;
            this.leRecommendedPriceMargin.LabelText = "Zakladni marze (+ priplatek / - sleva v %)";
            this.leRecommendedPriceMargin.Location = new System.Drawing.Point(554, 67);
            this.leRecommendedPriceMargin.Name = "leRecommendedPriceMargin";
            this.leRecommendedPriceMargin.Size = new System.Drawing.Size(28, 21);
            this.leRecommendedPriceMargin.TabIndex = 5;
            this.leRecommendedPriceMargin.TextChanged += new System.EventHandler(this.OptionsChanged);
            this.leRecommendedPriceMargin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            this.leRecommendedPriceMargin.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // lComponentDiscountApplyWay
            // 
            this.lComponentDiscountApplyWay.AutoSize = true;
            this.lComponentDiscountApplyWay.Location = new System.Drawing.Point(18, 143);
            this.lComponentDiscountApplyWay.Name = "lComponentDiscountApplyWay";
            this.lComponentDiscountApplyWay.Size = new System.Drawing.Size(182, 13);
            this.lComponentDiscountApplyWay.TabIndex = 9;
            this.lComponentDiscountApplyWay.Text = "Zpusob aplikace slev na komponenty";
            // 
            // pRounding
            // 
            this.pRounding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pRounding.BackColor = System.Drawing.Color.Transparent;
            this.pRounding.Controls.Add(this.lPriceRoundingPreview);
            this.pRounding.Controls.Add(this.cmbPriceRoundingMask);
            this.pRounding.Controls.Add(this.lPriceRoundingMask);
            this.pRounding.Controls.Add(this.gpRounding);
            this.pRounding.Controls.Add(this.lPriceRoundingType);
            this.pRounding.Controls.Add(this.cmbPriceRoundingType);
            this.pRounding.Location = new System.Drawing.Point(6, 345);
            this.pRounding.Name = "pRounding";
            this.pRounding.Size = new System.Drawing.Size(9294, 108);
            this.pRounding.TabIndex = 18;
            // 
            // lPriceRoundingPreview
            // 
            this.lPriceRoundingPreview.AutoSize = true;
            this.lPriceRoundingPreview.Location = new System.Drawing.Point(239, 73);
            this.lPriceRoundingPreview.Name = "lPriceRoundingPreview";
            this.lPriceRoundingPreview.Size = new System.Drawing.Size(0, 13);
            this.lPriceRoundingPreview.TabIndex = 17;
            // 
            // cmbPriceRoundingMask
            // 
            this.cmbPriceRoundingMask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPriceRoundingMask.FormattingEnabled = true;
            this.cmbPriceRoundingMask.Items.AddRange(new object[] {
            "0.01",
            "0.05",
            "0.10",
            "0.50",
            "1.00"});
            this.cmbPriceRoundingMask.Location = new System.Drawing.Point(158, 70);
            this.cmbPriceRoundingMask.Name = "cmbPriceRoundingMask";
            this.cmbPriceRoundingMask.Size = new System.Drawing.Size(50, 21);
            this.cmbPriceRoundingMask.TabIndex = 10;
            this.cmbPriceRoundingMask.Visible = false;
            this.cmbPriceRoundingMask.SelectedIndexChanged += new System.EventHandler(this.ChangePriceRoundingPreview);
            this.cmbPriceRoundingMask.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // lPriceRoundingMask
            // 
            this.lPriceRoundingMask.AutoSize = true;
            this.lPriceRoundingMask.Location = new System.Drawing.Point(21, 73);
            this.lPriceRoundingMask.Name = "lPriceRoundingMask";
            this.lPriceRoundingMask.Size = new System.Drawing.Size(131, 13);
            this.lPriceRoundingMask.TabIndex = 15;
            this.lPriceRoundingMask.Text = "Maska pro zaokrouhlovani";
            this.lPriceRoundingMask.Visible = false;
            // 
            // gpRounding
            // 
            this.gpRounding.BackColor = System.Drawing.Color.Transparent;
            this.gpRounding.BackgroundImageEnabled = false;
            this.gpRounding.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpRounding.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpRounding.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpRounding.DoubleBufferedEnabled = true;
            this.gpRounding.DrawBottomLine = false;
            this.gpRounding.DrawGradient = true;
            this.gpRounding.DrawLeftLine = false;
            this.gpRounding.DrawRightLine = false;
            this.gpRounding.DrawTopLine = false;
            this.gpRounding.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpRounding.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpRounding.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpRounding.FrameRightColor = System.Drawing.Color.Gray;
            this.gpRounding.FrameTopColor = System.Drawing.Color.Gray;
            this.gpRounding.GradientAngle = 0F;
            this.gpRounding.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpRounding.Image = null;
            this.gpRounding.ImageXPos = 1;
            this.gpRounding.ImageYPos = 0;
            this.gpRounding.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpRounding.Location = new System.Drawing.Point(0, 0);
            this.gpRounding.Name = "gpRounding";
            this.gpRounding.Size = new System.Drawing.Size(9294, 18);
            this.gpRounding.TabIndex = 0;
            this.gpRounding.Text = "Zaokrouhlovani";
            this.gpRounding.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpRounding.ThemesEnabled = true;
            this.gpRounding.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lPriceRoundingType
            // 
            this.lPriceRoundingType.AutoSize = true;
            this.lPriceRoundingType.Location = new System.Drawing.Point(21, 34);
            this.lPriceRoundingType.Name = "lPriceRoundingType";
            this.lPriceRoundingType.Size = new System.Drawing.Size(184, 13);
            this.lPriceRoundingType.TabIndex = 10;
            this.lPriceRoundingType.Text = "Zakladni zpusob zaokrouhlovani ceny";
            // 
            // cmbPriceRoundingType
            // 
            this.cmbPriceRoundingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPriceRoundingType.FormattingEnabled = true;
            this.cmbPriceRoundingType.Location = new System.Drawing.Point(213, 31);
            this.cmbPriceRoundingType.Name = "cmbPriceRoundingType";
            this.cmbPriceRoundingType.Size = new System.Drawing.Size(175, 21);
            this.cmbPriceRoundingType.TabIndex = 9;
            this.cmbPriceRoundingType.SelectedIndexChanged += new System.EventHandler(this.ChangePriceRoundingPreview);
            this.cmbPriceRoundingType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // pDefaultDPHCountry
            // 
            this.pDefaultDPHCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pDefaultDPHCountry.BackColor = System.Drawing.Color.Transparent;
            this.pDefaultDPHCountry.Controls.Add(this.gpDefaultDPHCountry);
            this.pDefaultDPHCountry.Controls.Add(this.tbDefaultCountry);
            this.pDefaultDPHCountry.Controls.Add(this.lDefaultCountry);
            this.pDefaultDPHCountry.Controls.Add(this.bDefaultCountry);
            this.pDefaultDPHCountry.Location = new System.Drawing.Point(6, 6);
            this.pDefaultDPHCountry.Name = "pDefaultDPHCountry";
            this.pDefaultDPHCountry.Size = new System.Drawing.Size(9294, 64);
            this.pDefaultDPHCountry.TabIndex = 18;
            // 
            // gpDefaultDPHCountry
            // 
            this.gpDefaultDPHCountry.BackColor = System.Drawing.Color.Transparent;
            this.gpDefaultDPHCountry.BackgroundImageEnabled = false;
            this.gpDefaultDPHCountry.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpDefaultDPHCountry.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpDefaultDPHCountry.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpDefaultDPHCountry.DoubleBufferedEnabled = true;
            this.gpDefaultDPHCountry.DrawBottomLine = false;
            this.gpDefaultDPHCountry.DrawGradient = true;
            this.gpDefaultDPHCountry.DrawLeftLine = false;
            this.gpDefaultDPHCountry.DrawRightLine = false;
            this.gpDefaultDPHCountry.DrawTopLine = false;
            this.gpDefaultDPHCountry.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpDefaultDPHCountry.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpDefaultDPHCountry.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpDefaultDPHCountry.FrameRightColor = System.Drawing.Color.Gray;
            this.gpDefaultDPHCountry.FrameTopColor = System.Drawing.Color.Gray;
            this.gpDefaultDPHCountry.GradientAngle = 0F;
            this.gpDefaultDPHCountry.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpDefaultDPHCountry.Image = null;
            this.gpDefaultDPHCountry.ImageXPos = 1;
            this.gpDefaultDPHCountry.ImageYPos = 0;
            this.gpDefaultDPHCountry.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpDefaultDPHCountry.Location = new System.Drawing.Point(0, 0);
            this.gpDefaultDPHCountry.Name = "gpDefaultDPHCountry";
            this.gpDefaultDPHCountry.Size = new System.Drawing.Size(9294, 18);
            this.gpDefaultDPHCountry.TabIndex = 0;
            this.gpDefaultDPHCountry.Text = "DPH";
            this.gpDefaultDPHCountry.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpDefaultDPHCountry.ThemesEnabled = true;
            this.gpDefaultDPHCountry.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tbDefaultCountry
            // 
            this.tbDefaultCountry.Location = new System.Drawing.Point(195, 29);
            this.tbDefaultCountry.Name = "tbDefaultCountry";
            this.tbDefaultCountry.ReadOnly = true;
            this.tbDefaultCountry.Size = new System.Drawing.Size(162, 21);
            this.tbDefaultCountry.TabIndex = 7;
            this.tbDefaultCountry.TextChanged += new System.EventHandler(this.tbDefaultCountry_TextChanged);
            this.tbDefaultCountry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // lDefaultCountry
            // 
            this.lDefaultCountry.AutoSize = true;
            this.lDefaultCountry.Location = new System.Drawing.Point(21, 32);
            this.lDefaultCountry.Name = "lDefaultCountry";
            this.lDefaultCountry.Size = new System.Drawing.Size(155, 13);
            this.lDefaultCountry.TabIndex = 0;
            this.lDefaultCountry.Text = "Vychozi zeme pro vypocet DPH";
            // 
            // bDefaultCountry
            // 
            this.bDefaultCountry.Location = new System.Drawing.Point(363, 27);
            this.bDefaultCountry.Name = "bDefaultCountry";
            this.bDefaultCountry.Size = new System.Drawing.Size(26, 23);
            this.bDefaultCountry.TabIndex = 1;
            this.bDefaultCountry.Text = "…";
            this.bDefaultCountry.UseVisualStyleBackColor = true;
            this.bDefaultCountry.Click += new System.EventHandler(this.bDefaultCountry_Click);
            // 
            // tOrderSettings
            // 
            this.tOrderSettings.AutoScroll = true;
            this.tOrderSettings.BackColor = System.Drawing.SystemColors.Window;
            this.tOrderSettings.Controls.Add(this.panel2);
            this.tOrderSettings.Controls.Add(this.panel1);
            this.tOrderSettings.Controls.Add(this.pGeneralSettings);
            this.tOrderSettings.Controls.Add(this.pDocumentNumber);
            this.tOrderSettings.Location = new System.Drawing.Point(4, 22);
            this.tOrderSettings.Name = "tOrderSettings";
            this.tOrderSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tOrderSettings.Size = new System.Drawing.Size(192, 74);
            this.tOrderSettings.TabIndex = 1;
            this.tOrderSettings.Text = "Nastaveni objednavky";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.ownField3);
            this.panel2.Controls.Add(this.ownField2);
            this.panel2.Controls.Add(this.ownField1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.avGradientPanel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 482);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panel2.Size = new System.Drawing.Size(169, 108);
            this.panel2.TabIndex = 21;
            // 
            // ownField3
            // 
            this.ownField3.Dock = System.Windows.Forms.DockStyle.Top;
            this.ownField3.Location = new System.Drawing.Point(0, 81);
            this.ownField3.Name = "ownField3";
            this.ownField3.Size = new System.Drawing.Size(169, 29);
            this.ownField3.TabIndex = 19;
            // 
            // ownField2
            // 
            this.ownField2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ownField2.Location = new System.Drawing.Point(0, 52);
            this.ownField2.Name = "ownField2";
            this.ownField2.Size = new System.Drawing.Size(169, 29);
            this.ownField2.TabIndex = 18;
            // 
            // ownField1
            // 
            this.ownField1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ownField1.Location = new System.Drawing.Point(0, 23);
            this.ownField1.Name = "ownField1";
            this.ownField1.Size = new System.Drawing.Size(169, 29);
            this.ownField1.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(311, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 16;
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.BackColor = System.Drawing.Color.Transparent;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = false;
            this.avGradientPanel1.DrawGradient = true;
            this.avGradientPanel1.DrawLeftLine = false;
            this.avGradientPanel1.DrawRightLine = false;
            this.avGradientPanel1.DrawTopLine = false;
            this.avGradientPanel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = 0F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 1;
            this.avGradientPanel1.ImageYPos = 0;
            this.avGradientPanel1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.Location = new System.Drawing.Point(0, 5);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Size = new System.Drawing.Size(169, 18);
            this.avGradientPanel1.TabIndex = 0;
            this.avGradientPanel1.Text = "Vlastní pole objednaných výrobků";
            this.avGradientPanel1.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.chbPreOrderPreparing);
            this.panel1.Controls.Add(this.chbPreOrderNotInStore);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.pcPreOrder);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 388);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panel1.Size = new System.Drawing.Size(169, 94);
            this.panel1.TabIndex = 20;
            // 
            // chbPreOrderPreparing
            // 
            this.chbPreOrderPreparing.AutoSize = true;
            this.chbPreOrderPreparing.Location = new System.Drawing.Point(15, 65);
            this.chbPreOrderPreparing.Name = "chbPreOrderPreparing";
            this.chbPreOrderPreparing.Size = new System.Drawing.Size(448, 17);
            this.chbPreOrderPreparing.TabIndex = 18;
            this.chbPreOrderPreparing.Text = "Uložit objednávku jako poptávku, pokud obsahuje zboží, které má příznak 'Připravuje se'";
            this.chbPreOrderPreparing.UseVisualStyleBackColor = true;
            this.chbPreOrderPreparing.CheckedChanged += new System.EventHandler(this.chbPreOrderPreparing_CheckedChanged);
            this.chbPreOrderPreparing.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // chbPreOrderNotInStore
            // 
            this.chbPreOrderNotInStore.AutoSize = true;
            this.chbPreOrderNotInStore.Location = new System.Drawing.Point(15, 43);
            this.chbPreOrderNotInStore.Name = "chbPreOrderNotInStore";
            this.chbPreOrderNotInStore.Size = new System.Drawing.Size(395, 17);
            this.chbPreOrderNotInStore.TabIndex = 17;
            this.chbPreOrderNotInStore.Text = "Uložit objednávku jako poptávku, pokud obsahuje zboží, které není na skladě";
            this.chbPreOrderNotInStore.UseVisualStyleBackColor = true;
            this.chbPreOrderNotInStore.CheckedChanged += new System.EventHandler(this.chbPreOrderNotInStore_CheckedChanged);
            this.chbPreOrderNotInStore.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(311, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 16;
            // 
            // pcPreOrder
            // 
            this.pcPreOrder.BackColor = System.Drawing.Color.Transparent;
            this.pcPreOrder.BackgroundImageEnabled = false;
            this.pcPreOrder.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.pcPreOrder.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.pcPreOrder.Dock = System.Windows.Forms.DockStyle.Top;
            this.pcPreOrder.DoubleBufferedEnabled = true;
            this.pcPreOrder.DrawBottomLine = false;
            this.pcPreOrder.DrawGradient = true;
            this.pcPreOrder.DrawLeftLine = false;
            this.pcPreOrder.DrawRightLine = false;
            this.pcPreOrder.DrawTopLine = false;
            this.pcPreOrder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pcPreOrder.FrameBottomColor = System.Drawing.Color.Gray;
            this.pcPreOrder.FrameLeftColor = System.Drawing.Color.Gray;
            this.pcPreOrder.FrameRightColor = System.Drawing.Color.Gray;
            this.pcPreOrder.FrameTopColor = System.Drawing.Color.Gray;
            this.pcPreOrder.GradientAngle = 0F;
            this.pcPreOrder.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pcPreOrder.Image = null;
            this.pcPreOrder.ImageXPos = 1;
            this.pcPreOrder.ImageYPos = 0;
            this.pcPreOrder.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pcPreOrder.Location = new System.Drawing.Point(0, 5);
            this.pcPreOrder.Name = "pcPreOrder";
            this.pcPreOrder.Size = new System.Drawing.Size(169, 18);
            this.pcPreOrder.TabIndex = 0;
            this.pcPreOrder.Text = "Předobjednávky (poptávky)";
            this.pcPreOrder.TextMargin = new System.Windows.Forms.Padding(0);
            this.pcPreOrder.ThemesEnabled = true;
            this.pcPreOrder.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pGeneralSettings
            // 
            this.pGeneralSettings.BackColor = System.Drawing.Color.Transparent;
            this.pGeneralSettings.Controls.Add(this.chbPaymentFreeByDelivery);
            this.pGeneralSettings.Controls.Add(this.cmbOrderRoundingType);
            this.pGeneralSettings.Controls.Add(this.lOrderRoundingType);
            this.pGeneralSettings.Controls.Add(this.lOrderRoundingPreview);
            this.pGeneralSettings.Controls.Add(this.cmbOrderRoundingMask);
            this.pGeneralSettings.Controls.Add(this.lOrderRoundingMask);
            this.pGeneralSettings.Controls.Add(this.leExpirationTime);
            this.pGeneralSettings.Controls.Add(this.gpGeneralSettings);
            this.pGeneralSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pGeneralSettings.Location = new System.Drawing.Point(3, 225);
            this.pGeneralSettings.Name = "pGeneralSettings";
            this.pGeneralSettings.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.pGeneralSettings.Size = new System.Drawing.Size(169, 163);
            this.pGeneralSettings.TabIndex = 19;
            // 
            // chbPaymentFreeByDelivery
            // 
            this.chbPaymentFreeByDelivery.AutoSize = true;
            this.chbPaymentFreeByDelivery.Location = new System.Drawing.Point(14, 140);
            this.chbPaymentFreeByDelivery.Name = "chbPaymentFreeByDelivery";
            this.chbPaymentFreeByDelivery.Size = new System.Drawing.Size(150, 17);
            this.chbPaymentFreeByDelivery.TabIndex = 21;
            this.chbPaymentFreeByDelivery.Text = "Payment Free By Delivery";
            this.chbPaymentFreeByDelivery.UseVisualStyleBackColor = true;
            this.chbPaymentFreeByDelivery.CheckedChanged += new System.EventHandler(this.chbPaymentFreeByDelivery_CheckedChanged);
            // 
            // cmbOrderRoundingType
            // 
            this.cmbOrderRoundingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOrderRoundingType.FormattingEnabled = true;
            this.cmbOrderRoundingType.Location = new System.Drawing.Point(204, 74);
            this.cmbOrderRoundingType.Name = "cmbOrderRoundingType";
            this.cmbOrderRoundingType.Size = new System.Drawing.Size(175, 21);
            this.cmbOrderRoundingType.TabIndex = 18;
            this.cmbOrderRoundingType.SelectedIndexChanged += new System.EventHandler(this.ChangeOrderRoundingPreview);
            this.cmbOrderRoundingType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // lOrderRoundingType
            // 
            this.lOrderRoundingType.AutoSize = true;
            this.lOrderRoundingType.Location = new System.Drawing.Point(12, 79);
            this.lOrderRoundingType.Name = "lOrderRoundingType";
            this.lOrderRoundingType.Size = new System.Drawing.Size(184, 13);
            this.lOrderRoundingType.TabIndex = 18;
            this.lOrderRoundingType.Text = "Zakladni zpusob zaokrouhlovani ceny";
            // 
            // lOrderRoundingPreview
            // 
            this.lOrderRoundingPreview.AutoSize = true;
            this.lOrderRoundingPreview.Location = new System.Drawing.Point(311, 112);
            this.lOrderRoundingPreview.Name = "lOrderRoundingPreview";
            this.lOrderRoundingPreview.Size = new System.Drawing.Size(0, 13);
            this.lOrderRoundingPreview.TabIndex = 16;
            // 
            // cmbOrderRoundingMask
            // 
            this.cmbOrderRoundingMask.FormattingEnabled = true;
            this.cmbOrderRoundingMask.Items.AddRange(new object[] {
            "0.01",
            "0.05",
            "0.10",
            "0.50",
            "1.00"});
            this.cmbOrderRoundingMask.Location = new System.Drawing.Point(234, 108);
            this.cmbOrderRoundingMask.Name = "cmbOrderRoundingMask";
            this.cmbOrderRoundingMask.Size = new System.Drawing.Size(50, 21);
            this.cmbOrderRoundingMask.TabIndex = 19;
            this.cmbOrderRoundingMask.SelectedIndexChanged += new System.EventHandler(this.ChangeOrderRoundingPreview);
            this.cmbOrderRoundingMask.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // lOrderRoundingMask
            // 
            this.lOrderRoundingMask.AutoSize = true;
            this.lOrderRoundingMask.Location = new System.Drawing.Point(12, 112);
            this.lOrderRoundingMask.Name = "lOrderRoundingMask";
            this.lOrderRoundingMask.Size = new System.Drawing.Size(216, 13);
            this.lOrderRoundingMask.TabIndex = 13;
            this.lOrderRoundingMask.Text = "Maska pro zaokrouhlovani ceny objednavky";
            // 
            // leExpirationTime
            // 
            this.leExpirationTime.AcceptsReturn = true;
            this.leExpirationTime.AcceptsTab = true;
            this.leExpirationTime.EmptyText = "";
            this.leExpirationTime.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.leExpirationTime.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leExpirationTime.LabelSpacing = 20;
            this.leExpirationTime.LabelText = "Doba,  behem ktere lze stornovat objednavku (ve dnech)";
            this.leExpirationTime.Location = new System.Drawing.Point(309, 39);
            this.leExpirationTime.Name = "leExpirationTime";
            this.leExpirationTime.Size = new System.Drawing.Size(38, 21);
            this.leExpirationTime.TabIndex = 17;
            this.leExpirationTime.TextChanged += new System.EventHandler(this.OptionsChanged);
            this.leExpirationTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            this.leExpirationTime.Leave += new System.EventHandler(this.TextBoxesLeave);
            // 
            // gpGeneralSettings
            // 
            this.gpGeneralSettings.BackColor = System.Drawing.Color.Transparent;
            this.gpGeneralSettings.BackgroundImageEnabled = false;
            this.gpGeneralSettings.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpGeneralSettings.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpGeneralSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpGeneralSettings.DoubleBufferedEnabled = true;
            this.gpGeneralSettings.DrawBottomLine = false;
            this.gpGeneralSettings.DrawGradient = true;
            this.gpGeneralSettings.DrawLeftLine = false;
            this.gpGeneralSettings.DrawRightLine = false;
            this.gpGeneralSettings.DrawTopLine = false;
            this.gpGeneralSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpGeneralSettings.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpGeneralSettings.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpGeneralSettings.FrameRightColor = System.Drawing.Color.Gray;
            this.gpGeneralSettings.FrameTopColor = System.Drawing.Color.Gray;
            this.gpGeneralSettings.GradientAngle = 0F;
            this.gpGeneralSettings.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpGeneralSettings.Image = null;
            this.gpGeneralSettings.ImageXPos = 1;
            this.gpGeneralSettings.ImageYPos = 0;
            this.gpGeneralSettings.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpGeneralSettings.Location = new System.Drawing.Point(0, 5);
            this.gpGeneralSettings.Name = "gpGeneralSettings";
            this.gpGeneralSettings.Size = new System.Drawing.Size(169, 18);
            this.gpGeneralSettings.TabIndex = 0;
            this.gpGeneralSettings.Text = "Zakladni nastaveni";
            this.gpGeneralSettings.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpGeneralSettings.ThemesEnabled = true;
            this.gpGeneralSettings.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pDocumentNumber
            // 
            this.pDocumentNumber.BackColor = System.Drawing.Color.Transparent;
            this.pDocumentNumber.Controls.Add(this.toolStrip1);
            this.pDocumentNumber.Controls.Add(this.pnlSettings);
            this.pDocumentNumber.Controls.Add(this.tbPreview);
            this.pDocumentNumber.Controls.Add(this.lbOrderNumber);
            this.pDocumentNumber.Controls.Add(this.lblSettings);
            this.pDocumentNumber.Controls.Add(this.lblPreview);
            this.pDocumentNumber.Controls.Add(this.lblMask);
            this.pDocumentNumber.Controls.Add(this.gpDocumentNumber);
            this.pDocumentNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.pDocumentNumber.Location = new System.Drawing.Point(3, 3);
            this.pDocumentNumber.Name = "pDocumentNumber";
            this.pDocumentNumber.Size = new System.Drawing.Size(169, 222);
            this.pDocumentNumber.TabIndex = 19;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.lblIntoOrder,
            this.toolStripSeparator1,
            this.btnDelete});
            this.toolStrip1.Location = new System.Drawing.Point(15, 28);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(0, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUserText,
            this.btnDateTime,
            this.btnCustomerNumber,
            this.btnOrderNumber});
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(65, 20);
            this.btnAdd.Text = "Vlozit";
            // 
            // btnUserText
            // 
            this.btnUserText.Image = ((System.Drawing.Image)(resources.GetObject("btnUserText.Image")));
            this.btnUserText.Name = "btnUserText";
            this.btnUserText.Size = new System.Drawing.Size(170, 22);
            this.btnUserText.Text = "UserText";
            this.btnUserText.Click += new System.EventHandler(this.btnUserText_Click);
            // 
            // btnDateTime
            // 
            this.btnDateTime.Image = Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.kostka;
            this.btnDateTime.Name = "btnDateTime";
            this.btnDateTime.Size = new System.Drawing.Size(170, 22);
            this.btnDateTime.Text = "DateTime";
            this.btnDateTime.Click += new System.EventHandler(this.btnDateTime_Click);
            // 
            // btnCustomerNumber
            // 
            this.btnCustomerNumber.Image = Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.kostka;
            this.btnCustomerNumber.Name = "btnCustomerNumber";
            this.btnCustomerNumber.Size = new System.Drawing.Size(170, 22);
            this.btnCustomerNumber.Text = "CustomerNumber";
            this.btnCustomerNumber.Click += new System.EventHandler(this.btnCustomerNumber_Click);
            // 
            // btnOrderNumber
            // 
            this.btnOrderNumber.Image = Quaretix.InShop.Designer.Modules.Settings.Properties.Resources.kostka;
            this.btnOrderNumber.Name = "btnOrderNumber";
            this.btnOrderNumber.Size = new System.Drawing.Size(170, 22);
            this.btnOrderNumber.Text = "OrderNumber";
            this.btnOrderNumber.Click += new System.EventHandler(this.btnOrderNumber_Click);
            // 
            // lblIntoOrder
            // 
            this.lblIntoOrder.Name = "lblIntoOrder";
            this.lblIntoOrder.Size = new System.Drawing.Size(111, 15);
            this.lblIntoOrder.Text = "do cisla objednavky";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(175, 20);
            this.btnDelete.Text = "Odstranit oznaceny element";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // pnlSettings
            // 
            this.pnlSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSettings.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlSettings.Controls.Add(this.pnlSettingsInnerPanel);
            this.pnlSettings.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlSettings.Location = new System.Drawing.Point(-82, 78);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Padding = new System.Windows.Forms.Padding(1);
            this.pnlSettings.Size = new System.Drawing.Size(235, 138);
            this.pnlSettings.TabIndex = 6;
            // 
            // pnlSettingsInnerPanel
            // 
            this.pnlSettingsInnerPanel.BackColor = System.Drawing.SystemColors.Window;
            this.pnlSettingsInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSettingsInnerPanel.Location = new System.Drawing.Point(1, 1);
            this.pnlSettingsInnerPanel.Name = "pnlSettingsInnerPanel";
            this.pnlSettingsInnerPanel.Padding = new System.Windows.Forms.Padding(5);
            this.pnlSettingsInnerPanel.Size = new System.Drawing.Size(233, 136);
            this.pnlSettingsInnerPanel.TabIndex = 0;
            // 
            // tbPreview
            // 
            this.tbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPreview.BackColor = System.Drawing.SystemColors.Window;
            this.tbPreview.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbPreview.Location = new System.Drawing.Point(15, 179);
            this.tbPreview.Name = "tbPreview";
            this.tbPreview.ReadOnly = true;
            this.tbPreview.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tbPreview.Size = new System.Drawing.Size(0, 22);
            this.tbPreview.TabIndex = 3;
            this.tbPreview.Text = "";
            this.tbPreview.TextChanged += new System.EventHandler(this.tbPreview_TextChanged);
            this.tbPreview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            // 
            // lbOrderNumber
            // 
            this.lbOrderNumber.AllowDrop = true;
            this.lbOrderNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbOrderNumber.ColumnWidth = 100;
            this.lbOrderNumber.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbOrderNumber.FormattingEnabled = true;
            this.lbOrderNumber.IntegralHeight = false;
            this.lbOrderNumber.ItemHeight = 48;
            this.lbOrderNumber.Location = new System.Drawing.Point(14, 78);
            this.lbOrderNumber.MultiColumn = true;
            this.lbOrderNumber.Name = "lbOrderNumber";
            this.lbOrderNumber.ScrollAlwaysVisible = true;
            this.lbOrderNumber.Size = new System.Drawing.Size(100, 78);
            this.lbOrderNumber.TabIndex = 1;
            this.lbOrderNumber.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbOrderNumber_DrawItem);
            this.lbOrderNumber.SelectedIndexChanged += new System.EventHandler(this.lbOrderNumber_SelectedIndexChanged);
            this.lbOrderNumber.DragDrop += new System.Windows.Forms.DragEventHandler(this.lbOrderNumber_DragDrop);
            this.lbOrderNumber.DragOver += new System.Windows.Forms.DragEventHandler(this.lbOrderNumber_DragOver);
            this.lbOrderNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GloSeSettings_KeyDown);
            this.lbOrderNumber.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbOrderNumber_MouseMove);
            // 
            // lblSettings
            // 
            this.lblSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSettings.AutoSize = true;
            this.lblSettings.Location = new System.Drawing.Point(-85, 62);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.Size = new System.Drawing.Size(102, 13);
            this.lblSettings.TabIndex = 7;
            this.lblSettings.Text = "Nastaveni elementu";
            // 
            // lblPreview
            // 
            this.lblPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPreview.AutoSize = true;
            this.lblPreview.Location = new System.Drawing.Point(14, 163);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(40, 13);
            this.lblPreview.TabIndex = 4;
            this.lblPreview.Text = "Nahled";
            // 
            // lblMask
            // 
            this.lblMask.AutoSize = true;
            this.lblMask.Location = new System.Drawing.Point(14, 61);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(37, 13);
            this.lblMask.TabIndex = 2;
            this.lblMask.Text = "Maska";
            // 
            // gpDocumentNumber
            // 
            this.gpDocumentNumber.BackColor = System.Drawing.Color.Transparent;
            this.gpDocumentNumber.BackgroundImageEnabled = false;
            this.gpDocumentNumber.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpDocumentNumber.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpDocumentNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpDocumentNumber.DoubleBufferedEnabled = true;
            this.gpDocumentNumber.DrawBottomLine = false;
            this.gpDocumentNumber.DrawGradient = true;
            this.gpDocumentNumber.DrawLeftLine = false;
            this.gpDocumentNumber.DrawRightLine = false;
            this.gpDocumentNumber.DrawTopLine = false;
            this.gpDocumentNumber.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpDocumentNumber.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpDocumentNumber.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpDocumentNumber.FrameRightColor = System.Drawing.Color.Gray;
            this.gpDocumentNumber.FrameTopColor = System.Drawing.Color.Gray;
            this.gpDocumentNumber.GradientAngle = 0F;
            this.gpDocumentNumber.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpDocumentNumber.Image = null;
            this.gpDocumentNumber.ImageXPos = 1;
            this.gpDocumentNumber.ImageYPos = 0;
            this.gpDocumentNumber.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpDocumentNumber.Location = new System.Drawing.Point(0, 0);
            this.gpDocumentNumber.Name = "gpDocumentNumber";
            this.gpDocumentNumber.Size = new System.Drawing.Size(169, 18);
            this.gpDocumentNumber.TabIndex = 0;
            this.gpDocumentNumber.Text = "Vytvoreni cisla objednavky";
            this.gpDocumentNumber.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpDocumentNumber.ThemesEnabled = true;
            this.gpDocumentNumber.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "kostka.png");
            // 
            // GlobalSetSectionSettings
            // 
            this.Controls.Add(this.tGlobalSetSectionSettings);
            this.Name = "GlobalSetSectionSettings";
            this.Padding = new System.Windows.Forms.Padding(15, 0, 15, 15);
            this.Size = new System.Drawing.Size(664, 637);
            this.tGlobalSetSectionSettings.ResumeLayout(false);
            this.tPriceSettings.ResumeLayout(false);
            this.pAmountPrices.ResumeLayout(false);
            this.pAmountPrices.PerformLayout();
            this.pMargins.ResumeLayout(false);
            this.pMargins.PerformLayout();
            this.pRounding.ResumeLayout(false);
            this.pRounding.PerformLayout();
            this.pDefaultDPHCountry.ResumeLayout(false);
            this.pDefaultDPHCountry.PerformLayout();
            this.tOrderSettings.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pGeneralSettings.ResumeLayout(false);
            this.pGeneralSettings.PerformLayout();
            this.pDocumentNumber.ResumeLayout(false);
            this.pDocumentNumber.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds both tabs at first. LoadSettings removes one of them according to ShowPayRules.
        /// </summary>
        private System.Windows.Forms.TabControl tGlobalSetSectionSettings;
        private System.Windows.Forms.TabPage tPriceSettings;
        private System.Windows.Forms.TabPage tOrderSettings;
        private System.Windows.Forms.Label lDefaultCountry;
        private System.Windows.Forms.CheckBox cbUsingBuyingPrice;
        /// <summary>
        /// Margin text for the buying-price discount. It is saved only while enabled.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leBuingPriceMargin;
        private System.Windows.Forms.CheckBox cbUsingRecommendedPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leRecommendedPriceMargin;
        private System.Windows.Forms.Button bDefaultCountry;
        /// <summary>
        /// Read-only, so it changes only through code: LoadSettings and the country picker.
        /// </summary>
        private System.Windows.Forms.TextBox tbDefaultCountry;
        private System.Windows.Forms.Label lPriceRoundingType;
        private System.Windows.Forms.Label lComponentDiscountApplyWay;
        /// <summary>
        /// Holds ComboItem objects whose Value is a rounding enum. The same instances also fill the
        /// order rounding combo.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbPriceRoundingType;
        /// <summary>
        /// Its SelectedIndex plus one is what SaveSettings stores.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbComponentDiscountApplyWay;
        private System.Windows.Forms.Panel pDefaultDPHCountry;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDefaultDPHCountry;
        private System.Windows.Forms.Panel pMargins;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpMargins;
        private System.Windows.Forms.Panel pRounding;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpRounding;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leExpirationTime;
        private System.Windows.Forms.Panel pGeneralSettings;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpGeneralSettings;
        private System.Windows.Forms.Panel pDocumentNumber;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDocumentNumber;
        /// <summary>
        /// An editable drop-down, unlike the price mask combo. Typed text that matches no item
        /// leaves SelectedItem null.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbOrderRoundingMask;
        private System.Windows.Forms.Label lOrderRoundingMask;
        /// <summary>
        /// Hidden and a fixed drop-down list, so its value comes only from LoadSettings, which
        /// defaults it to the "0.50" item.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbPriceRoundingMask;
        private System.Windows.Forms.Label lPriceRoundingMask;
        private System.Windows.Forms.Label lPriceRoundingPreview;
        private System.Windows.Forms.Label lOrderRoundingPreview;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leMinBuyingPriceMargin;
        private System.Windows.Forms.CheckBox cbCheckPriceVersusBuying;
        private System.Windows.Forms.ComboBox cmbOrderRoundingType;
        private System.Windows.Forms.Label lOrderRoundingType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chbPreOrderNotInStore;
        private System.Windows.Forms.Label label2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pcPreOrder;
        private System.Windows.Forms.CheckBox chbPreOrderPreparing;
        /// <summary>
        /// Owner-drawn, multi-column, with 48-pixel items and drops allowed. Its items are the
        /// order-number elements themselves.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.DoubleBufferedListBox lbOrderNumber;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label lblPreview;
        /// <summary>
        /// Read-only. Its text and colours are rewritten by ShowOrderNumberPreview after each
        /// change to the mask.
        /// </summary>
        private System.Windows.Forms.RichTextBox tbPreview;
        private System.Windows.Forms.Label lblMask;
        private System.Windows.Forms.Label lblSettings;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.ToolStripDropDownButton btnAdd;
        private System.Windows.Forms.ToolStripLabel lblIntoOrder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Enabled only while a tile is selected.
        /// </summary>
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ImageList ilImages;
        /// <summary>
        /// One of the four add-element menu items. Only the customer-number and order-number items
        /// are ever disabled.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem btnUserText;
        private System.Windows.Forms.ToolStripMenuItem btnDateTime;
        private System.Windows.Forms.ToolStripMenuItem btnCustomerNumber;
        private System.Windows.Forms.ToolStripMenuItem btnOrderNumber;
        /// <summary>
        /// Hosts the cached element editors, at most one shown at a time.
        /// </summary>
        private System.Windows.Forms.Panel pnlSettingsInnerPanel;
        private System.Windows.Forms.CheckBox chbPriceGroup;
        private System.Windows.Forms.CheckBox chbIndividualPrice;
        private System.Windows.Forms.Label leDiscountWay;
        private System.Windows.Forms.Label leSpDiscountWay;
        /// <summary>
        /// Its index is stored directly as DISCOUNTWAY.
        /// </summary>
        private System.Windows.Forms.ComboBox cbDiscountWay;
        /// <summary>
        /// Its index is stored directly as SPDISCOUNTWAY.
        /// </summary>
        private System.Windows.Forms.ComboBox cbSpDiscountWay;
        private System.Windows.Forms.CheckBox chbPaymentFreeByDelivery;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private OrderedProductOwnFieldSetting ownField3;
        private OrderedProductOwnFieldSetting ownField2;
        /// <summary>
        /// The three user-field editors, bound to the GENERAL values USERFIELD1 to USERFIELD3 in
        /// LoadSettings.
        /// </summary>
        private OrderedProductOwnFieldSetting ownField1;
        private System.Windows.Forms.Panel pAmountPrices;
        /// <summary>
        /// Its items carry bool Values. The selected one is stored as INCLUDEMINLIMIT.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAmountLimit;
        private System.Windows.Forms.Label lAmountLimit;
        /// <summary>
        /// Enables or disables both amount-price combos and their labels.
        /// </summary>
        private System.Windows.Forms.CheckBox chbAmountPricesEnabled;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Its items carry int Values 0 to 2. The selected one is stored as DISCOUNTAPPLY.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAplyDiscountOnAmountPrices;
        private System.Windows.Forms.Label lAplyDiscountOnAmountPrices;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pAmountPricesLabel;

        #endregion
    }
}
