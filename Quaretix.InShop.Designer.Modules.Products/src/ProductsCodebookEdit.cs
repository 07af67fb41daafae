/*
 * Builds the control tree of a product editor that derives from UserControl. Every control is
 * constructed first. Then layout is suspended on each container and BeginInit is called on each
 * grid and picture box, and only after that are properties, child collections and event handlers
 * set, one control at a time. tcMain receives twelve tab pages in a fixed order. Edits report
 * changes back into the class through the handlers wired here; for example, leMass, lePackageMass,
 * leItemsInPackage, leDeliveryTime and avleISBN share TextBoxTextChanged. The method ends by
 * calling InitializeComponentPart2 through InitializeComponentPart5 in that order, once the
 * controls above have been constructed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using System.Drawing.Imaging;
using GUI = Quaretix.InShop.Designer.GUI;

namespace Quaretix.InShop.Designer.Modules
{
	public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
	{
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel10;
        /// <summary>
        /// A Splitter resizes the control docked just before it on the same edge in z-order. The
        /// Controls.Add order around this splitter and the other splitters decides which panel each
        /// one drags.
        /// </summary>
        private System.Windows.Forms.Splitter PropertiesVerticalSplitter;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Splitter AssemblyVerticalSplitter;
        private System.Windows.Forms.Splitter AssemblyHorizontalSplitter;
        private System.Windows.Forms.Panel pnlAss;
        private System.Windows.Forms.Panel pnlAssProps;
        private System.Windows.Forms.ListBox lbAssemblies;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnAddAssembly;
        private System.Windows.Forms.ToolStripButton btnDeleteAssembly;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnAssUp;
        private System.Windows.Forms.ToolStripButton btnAssDown;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chbRequired;
        private System.Windows.Forms.TabPage tpParameters;
        private System.Windows.Forms.TabPage tpSelectableProperty;
        private System.Windows.Forms.TabPage tpDiscounts;
        private System.Windows.Forms.TabPage tpExtrapay;
        private System.Windows.Forms.Panel pnlParams;
		private System.Windows.Forms.Panel pnlPropertyClientArea;
		private System.Windows.Forms.Panel pnlPropertyInfo;
		private System.Windows.Forms.ToolStrip tsPropsInfo;
		private System.Windows.Forms.ToolStripLabel toolStripLabel2;
		private System.Windows.Forms.ToolStripLabel lblPropertyInfo;
		private System.Windows.Forms.ToolStripLabel lblParameterInfo;
		private System.Windows.Forms.ToolStrip tsParamsInfo;
		private MKTabControl mkTabControl1;
		private System.Windows.Forms.TabPage tabDicount;
		private System.Windows.Forms.GroupBox gbActionSeason;
		private AVLabeledDateTimePicker dtpActionDiscountValidThru;
		private AVLabeledDateTimePicker dtpActionDiscountValidSince;
		private System.Windows.Forms.GroupBox gbDiscountValue;
		private LabeledCurrencyEdit ceDiscountValue;
		private LabeledCurrencyEdit ceFinallyValue;
		private LabeledCurrencyEdit ceActionDiscount;
		private System.Windows.Forms.Panel panel29;
		private System.Windows.Forms.Label lblShowDiscountPrice;
		private System.Windows.Forms.CheckBox cbUseActionDiscount;
		private System.Windows.Forms.GroupBox gbActionDiscount;
		private System.Windows.Forms.Panel pnlInfoAboutDiscountCounting;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Label lblInfoAboutDiscountCounting;
		private System.Windows.Forms.GroupBox gbDiscountToRecommendedPrice;
		private System.Windows.Forms.Panel pnlDiscountToRecommendedPriceWarning;
		private System.Windows.Forms.Label lblDiscountToRecommendedPriceWarning;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.CheckBox cbMinimalMarginToBuyingPrice;
		private CurrencyEdit ceMinimalMarginToBuyingPrice;
		private CurrencyEdit ceDiscountToRecommendedPrice;
		private System.Windows.Forms.CheckBox cbDiscountToRecommendedPrice;
		private System.Windows.Forms.GroupBox gbMarginToBuyingPrice;
		private System.Windows.Forms.Panel pnlMarginToBuyingPriceWarning;
		private System.Windows.Forms.Label lblMarginToBuyingPriceWarning;
		private System.Windows.Forms.PictureBox pictureBox2;
		private CurrencyEdit ceMarginToBuyingPrice;
		private System.Windows.Forms.CheckBox cbMarginToBuyingPrice;
		/// <summary>
		/// Tab pages appear in the order of the tcMain.Controls.Add calls. SelectedIndex values
		/// seen in tcMain_SelectedIndexChanged shift if a page is added, removed or reordered.
		/// Multiline wraps the twelve tabs into rows.
		/// </summary>
		private System.Windows.Forms.TabControl tcMain;
		/// <summary>
		/// Below 679 by 421 pixels the page scrolls instead of shrinking its content.
		/// </summary>
		private System.Windows.Forms.TabPage tpInfo;
		/// <summary>
		/// pnl1ClientArea, panel4, panel5, pnlParamsContainer and the flag and postage headers take
		/// their side padding or left offset from TAB_OWNFILES, so changing it moves them all
		/// together.
		/// </summary>
		private System.Windows.Forms.Panel pnl1ClientArea;
		/// <summary>
		/// Fills whatever pnlParamsContainer leaves in pnl1ClientArea. pnlParamsContainer is added
		/// after panel3, so it is docked first and takes its 310 pixel left strip. That is why
		/// panel3's stored Location is x 320, the strip's left edge plus 310. Inside panel3, panel4
		/// is added last, so it docks to the top before panel5 fills the rest.
		/// </summary>
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Gets the height left under panel4: the 420 pixels of pnl1ClientArea minus panel4's 168
		/// give the stored 252. Its left padding moves only the docked ulFlags; lbFlags is placed
		/// by its anchors, so it keeps its own offset.
		/// </summary>
		private System.Windows.Forms.Panel panel5;
		/// <summary>
		/// Docked to the top of panel5 with a height of 17 pixels. lbFlags is anchored at y 20
		/// rather than docked, so it sits 3 pixels below this header. Changing the header's height
		/// does not move lbFlags.
		/// </summary>
		private UnderlineLabel ulFlags;
		/// <summary>
		/// ItemCheck fires before the checked state changes, so the handler must read e.NewValue
		/// because CheckedItems still holds the old state. Sorted is on, so item indices follow
		/// sorted order, not the order items were added.
		/// </summary>
		private System.Windows.Forms.CheckedListBox lbFlags;
		/// <summary>
		/// Docked on top at a fixed 168 pixel height, so its rows must fit inside it. The lowest
		/// row, cbSupportPartialPacking at y 147 with height 21, ends exactly at 168. Adding a row
		/// means raising this height, which also pushes panel5 and lbFlags down. The edits start at
		/// x 108, and the checkboxes line up under them at the same x.
		/// </summary>
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// Docked left at a fixed 310 pixel width, so it does not grow with the page, and its
		/// left-right anchored edits stretch only when this width changes. Children are placed by
		/// absolute Location. ulParameters, docked across the top, is 300 wide after the right
		/// padding. The right-anchored buttons end at or just inside that edge: 272 plus 27 and 273
		/// plus 27.
		/// </summary>
		private System.Windows.Forms.Panel pnlParamsContainer;
		private UnderlineLabel ulParameters;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TabPage tpPictures;
		private System.Windows.Forms.TabPage tpProperties;
		private System.Windows.Forms.TabControl tcProperties;
		private System.Windows.Forms.TabPage tpComponents;
		private System.Windows.Forms.TabPage tbOwnFields;
		private System.Windows.Forms.TabPage tpPrices;
		private System.Windows.Forms.TabControl tcPriceLists;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.DataGridView dgPriceLists;
		private System.Windows.Forms.ToolStrip tsPriceLists;
		private System.Windows.Forms.ToolStripDropDownButton stripSelectPriceList;
		private System.Windows.Forms.ToolStripMenuItem stripEndPrice;
		private System.Windows.Forms.ToolStripMenuItem stripBuying;
		private System.Windows.Forms.ToolStripMenuItem stripRecPrice;
		private System.Windows.Forms.ToolStripButton btnNakupniCenik;
		private System.Windows.Forms.ToolStripButton btnKoncovyCenik;
		private System.Windows.Forms.ToolStripButton btnDoporucenyKoncovyCenik;
		private System.Windows.Forms.TabPage tpAmountPrices;
		private System.Windows.Forms.DataGridView dgAmountPrices;
		private System.Windows.Forms.ToolStrip tsAmountPrices;
		private System.Windows.Forms.ToolStripButton btnAddAmountPrice;
		private System.Windows.Forms.ToolStripButton btnDeleteAmountPrice;
		private System.Windows.Forms.Panel pBasicPrices;
		private System.Windows.Forms.ToolStrip tsPriceCurrency;
		private System.Windows.Forms.ToolStripLabel lblCurrency;
		private System.Windows.Forms.ToolStripComboBox cbCurrencies;
		private System.Windows.Forms.Panel panel23;
		private System.Windows.Forms.RadioButton rbAllPrice;
		private System.Windows.Forms.RadioButton rbOnlyEndPrice;
		private TabPage tpDescription;
		private Panel panel6;
		private Splitter splitter1;
		private Panel panel21;
		private GUI.Components.WYSIWYGEditor weEnhancedDescription;
		private Panel panel19;
		private Label ulEnhancedDescription;
		private Panel panel20;
		private GUI.Components.WYSIWYGEditor weDescription;
		private Panel panel22;
		private Label ulDescription;
		private Label label4;
		private UnderlineLabel ulKeywords;
		private TabPage tabSEO;
		private Panel panel8;
		private AVLabeledEdit tbPageDescription;
		private AVLabeledEdit tbTitle;
		private CheckBox chbTitleEnabled;
		private UnderlineLabel underlineLabel2;
		private AVLabeledEdit avleEnhancedProductName;
		private AVLabeledEdit leShowUrl;
		private AVLabeledEdit tbFriendlyName;
		private CheckBox chbFriendlyNameEnabled;
		private UnderlineLabel underlineLabel1;
		private Panel panel1;
		private ListBox lbKeyWords;
		private Panel panel7;
		private Button btnUpdateKeyWord;
		private Button btnDeleteKeyWord;
		private Button btnAddKeyWord;
		private TabPage tpRelations;
		private TabControl tcRelationTypes;
		private TabPage tabPage1;
		private Panel panelRelations;
		private DataGridView dgRelations;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private ToolStrip tsRelations;
		private ToolStripButton btnAddRelation;
		private ToolStripButton btnDeleteRelation;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton btnUp;
		private ToolStripButton btnDown;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripLabel lblRelations;
		private ToolStripComboBox cbRelations;
		private ToolStripDropDownButton tsbBindCopy;
		private ToolStripMenuItem tsbBindCopyItem;
		private ToolStripMenuItem tsbBindCopyTable;
		private TabPage tabPage2;
		private ImageListBox imageListBox;
		private ToolStrip toolStrip1;
		private ToolStripDropDownButton btnAddPicture;
		private ToolStripMenuItem btnAddThumbnail;
		private ToolStripMenuItem btnAddBigPicture;
		private ToolStripMenuItem btnGenerateImage;
		private ToolStripDropDownButton btnDeletePicture;
		private ToolStripMenuItem btnDeleteThumbnail;
		private ToolStripMenuItem btnDeleteBigPicture;
		private Panel panel26;
		private Panel pnlParamInfo;
		private AVLabeledEdit leDesc;
		private AVLabeledEdit leMeasurementUnit;
		private UnderlineLabel ulPropInfo;
		private Splitter PropertiesHorizontalSplitter;
		private GUI.Components.AVDataGrid dgParameters;
        private DataGridViewImageColumn colParameters1;
        private DataGridViewTextBoxColumn colParameters2;
        private DataGridViewTextBoxColumn colParameters3;
		private ListBox lbParameters;
		private ToolStrip tsParamsBtns;
		private ToolStripButton btnAddParameter;
		private ToolStripButton btnDeleteParameter;
		private MKMoveToolStrip tsParamUp;
		private MKMoveToolStrip tsParamDown;
		private ToolStripButton btnRefresh;
		private ToolStripLabel lblParameterName;
		private ToolStripButton tsEditParam;
        private DataGridViewImageColumn dataGridViewImageColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private Panel panel14;
		private Panel pnlSelectableProps;
		private GUI.Components.AVDataGrid dgSelectableParameters;
		private ListBox lbSelectableParameters;
		private ToolStrip tsProperties;
		private ToolStripButton btnAddProperty;
		private ToolStripButton btnDeleteProperty;
		private MKMoveToolStrip tsSelectableParamUp;
		private MKMoveToolStrip tsSelectableParamDown;
		private ToolStripButton btnAddFromGroup;
		private Panel panel24;
		private Panel panel25;
		private CheckBox chbMustChoose;
		private Splitter SelectablePropertiesHorizontalSplitter;
		private UnderlineLabel ulPropInfo2;
		private AVLabeledEdit leDesc2;
		private AVLabeledEdit leMeasurementUnit2;
		private ToolStripLabel toolStripLabel3;
		private ToolStripLabel lblPropertyName;
		private ToolStripButton tsEditSelectableParam;
		private Splitter SelectablePropertiesVerticalSplitter;
		private ToolStripButton btnAddPropFromGroup;
		private Panel pExtraPay;
		private Panel pnlAssArea;
		private AVCheckedListBox lbProducts;
		private UnderlineLabel ulProducts;
		private UnderlineLabel ulAssemblyParams;
		private Panel panel27;
		private ComboBox cbDiscountApplyWay;
		private CheckBox cbUseGivenPrice;
		private LabeledCurrencyEdit leAmount;
		private Button btnSetDefaultAssProduct;
		private LabeledCurrencyEdit lePriceVAT;
		private Label lblDiscountApplyWay;
		private LabeledCurrencyEdit lePrice;
		private CheckBox cbIncludeInWeightCalculator;
		private Label lblPriceRounding;
		private ComboBox cbPriceRounding;
		private CheckBox cbCanChooseDifferentAmountThanDefault;
		private ComboBox cbChoosingType;
		private LabeledCurrencyEdit leDefaultAmount;
		private Label lblChoosingType;
		private ToolStripLabel lblAssemblyInfo;
		private ToolStripLabel lblAssemblyName;
		private CheckBox cbAllInOnePack;
		private CheckBox cbWholePackage;
		private CheckBox cbOnePackage;
		/// <summary>
		/// leItemsInPackage and leDeliveryTime use "#,##0.00", so 12 shows as 12.00 and 3.456 as
		/// 3.46.
		/// </summary>
		private LabeledCurrencyEdit leItemsInPackage;
		/// <summary>
		/// Tab order follows the vertical layout of panel4. leMass, lePackageMass and
		/// leItemsInPackage have TabIndex 28 to 30 at y 21, 45 and 69. The four package checkboxes
		/// take 32 to 35, going down from y 93.
		/// </summary>
		private LabeledCurrencyEdit lePackageMass;
		/// <summary>
		/// leMass and lePackageMass use "#,##0.00##", so 1.5 shows as 1.50 and 1.23456 as 1.2346.
		/// Display keeps two to four decimals, and separators follow the current culture.
		/// </summary>
		private LabeledCurrencyEdit leMass;
		/// <summary>
		/// The four package options are plain CheckBoxes, each with its own CheckedChanged handler.
		/// WinForms does not make checkboxes mutually exclusive the way it does radio buttons, so
		/// any rule linking them has to come from those handlers.
		/// </summary>
		private CheckBox cbSupportPartialPacking;
		/// <summary>
		/// This combo box is editable and sorted. An item's index moves as others are added, and
		/// typed text need not match any item, so SelectedIndexChanged does not see a typed unit.
		/// KeyDown and Leave are wired as well.
		/// </summary>
		private ComboBox leMernaJednotka;
		/// <summary>
		/// Labels are positioned by hand beside their combos: lblType at y 155 faces cbType at 156,
		/// and lblKind at 182 faces cbKind at 183. cbType has TabIndex 20 and cbKind 21, so the
		/// type row comes first both on screen and in tab order.
		/// </summary>
		private Label lblKind;
		private Label lblType;
		/// <summary>
		/// cbKind and cbType are DropDownList, so only listed items can be chosen. SelectedIndex is
		/// -1 while nothing is selected, for example right after the list is cleared.
		/// </summary>
		private ComboBox cbKind;
		private ComboBox cbType;
		/// <summary>
		/// Sits below avleEAN, at y 425 against 398, and has a higher TabIndex, 134 against 132, so
		/// Tab moves from EAN to ISBN. Each of the two edits has its own Leave handler, which runs
		/// when focus moves to another control.
		/// </summary>
		private AVLabeledEdit avleISBN;
		/// <summary>
		/// avleEAN raises avleEAN_TextChanged, while avleISBN and the numeric edits share
		/// TextBoxTextChanged.
		/// </summary>
		private AVLabeledEdit avleEAN;
		/// <summary>
		/// Anchored top and right, while leMernaJednotka is anchored left and right. If
		/// pnlParamsContainer widens by 20 pixels, the combo grows by 20 and this button moves
		/// right by 20. The 6 pixel gap between the combo's right edge at 180 and the button at 186
		/// therefore stays the same.
		/// </summary>
		private Button btnResetMeasureUnits;
		private Label lblMernaJednotka;
		private Label lblNextSupply;
		/// <summary>
		/// Displays its value with the custom pattern "dd. MM. yyyy", which gives a zero-padded
		/// two-digit day and month and a four-digit year. ValueChanged is wired only after Value is
		/// assigned in the designer code, so that assignment does not reach
		/// dtNextSupply_ValueChanged. The numeric edits use the same order: Value is set first,
		/// then OnValueChanged is attached.
		/// </summary>
		private NullableDateTimePicker dtNextSupply;
		/// <summary>
		/// Follows the same stretch pattern as btnResetMeasureUnits. leDeliveryTime spans x 123 to
		/// 188 and grows with the panel. This button, anchored right at x 210, shifts by the same
		/// amount, so the 22 pixel gap between them stays.
		/// </summary>
		private Button btnSetupDeliveryTime;
		private LabeledCurrencyEdit leDeliveryTime;
		private Label lblAddedOn;
		/// <summary>
		/// dtAddedOn has a MinDate, and assigning a Value earlier than that throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private DateTimePicker dtAddedOn;
		/// <summary>
		/// This is one of three "..." buttons, each 27 pixels wide and anchored top right, that end
		/// a row: manufacturer at y 21, supplier at y 48 and VAT rate at y 210. Their TabIndex
		/// values of 13, 15 and 26 follow the rows from the top down.
		/// </summary>
		private Button btnSelectSupplier;
		private Button btnSelectManufacturer;
		private LabeledCurrencyEdit lePriceAmount;
		private LabeledCurrencyEdit leUnitAmount;
		private AVLabeledEdit leVATRate;
		private LabeledCurrencyEdit leItemsInStore;
		private LabeledCurrencyEdit leWarranty;
		private AVLabeledEdit leSupplier;
		private AVLabeledEdit leManufacturer;
		private AVLabeledEdit leCatalogueNumber;
		private AVLabeledEdit leProductName;
		private Panel panel28;
		/// <summary>
		/// The timer is created with this.components, so it is disposed together with that
		/// container, as are the four MKMoveToolStrip instances.
		/// </summary>
		private Timer timeFocusSender;
        private DataGridViewImageColumn dataGridViewImageColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStrip tsParamsTop;
		private ToolStripLabel toolStripLabel4;
        private MKToolTip mkToolTip1;
		private UnderlineLabel ulPostage;
		/// <summary>
		/// Raises btnSelectVATRate_Click. It sits at x 273 rather than 272, so its right edge falls
		/// at 300, one pixel further right than the supplier and manufacturer buttons.
		/// </summary>
		private Button btnSelectVATRate;
		private DataGridViewImageColumn Column4;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn Column3;
		private DataGridViewImageColumn dataGridViewImageColumn4;
		private DataGridViewTextBoxColumn colMinAmount;
		private DataGridViewTextBoxColumn colAmountPrice;
		private DataGridViewTextBoxColumn colAmountPriceWithVat;
		private CurrencyEdit ceRecPriceWithVat;
		private CurrencyEdit ceBuyingPriceWithVat;
		private Label lBuyingPrice;
		private CurrencyEdit ceBuyingPrice;
		private Label lRecPrice;
		private CurrencyEdit ceRecPrice;
		private Label lEndPrice;
		private CurrencyEdit ceEndPriceWithVat;
		private CurrencyEdit ceEndPrice;
		private Label lblWithVat2;
		private Label lblWithoutVat2;
		private Label lblWithVat1;
		private Label lblWithoutVat1;
		private Label lPrice;
		private Panel pnlPropertyClientAreaPanel;
		private CheckBox chbDiscountsDisabled;
		private Panel panel30;
		private CheckBox cbCanChooseMoreParts;
		private TabPage tpCategories;
		private TabPage tpOtherRefers;
		private WarningPanel warningPanel1;

		/// <summary>
		/// Every container gets SuspendLayout, and every grid and picture box gets
		/// ISupportInitialize.BeginInit, before any property is set. Each must be matched by
		/// ResumeLayout or EndInit once all InitializeComponentPart calls have run, or layout and
		/// grid initialisation stay pending. Docked controls are laid out by their position in each
		/// Controls collection, so reordering the Add calls changes the layout.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tcMain = new System.Windows.Forms.TabControl();
			this.tpInfo = new System.Windows.Forms.TabPage();
			this.pnl1ClientArea = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.lbFlags = new System.Windows.Forms.CheckedListBox();
			this.ulFlags = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.ulPostage = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.cbSupportPartialPacking = new System.Windows.Forms.CheckBox();
			this.cbAllInOnePack = new System.Windows.Forms.CheckBox();
			this.cbWholePackage = new System.Windows.Forms.CheckBox();
			this.cbOnePackage = new System.Windows.Forms.CheckBox();
			this.leItemsInPackage = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.lePackageMass = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.leMass = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.pnlParamsContainer = new System.Windows.Forms.Panel();
			this.lblNextSupply = new System.Windows.Forms.Label();
			this.dtNextSupply = new Quaretix.InShop.Designer.GUI.Components.NullableDateTimePicker();
			this.btnSetupDeliveryTime = new System.Windows.Forms.Button();
			this.avleISBN = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleEAN = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.btnResetMeasureUnits = new System.Windows.Forms.Button();
			this.lblMernaJednotka = new System.Windows.Forms.Label();
			this.leMernaJednotka = new System.Windows.Forms.ComboBox();
			this.ulParameters = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.btnSelectVATRate = new System.Windows.Forms.Button();
			this.lblKind = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.cbKind = new System.Windows.Forms.ComboBox();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.leDeliveryTime = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.lblAddedOn = new System.Windows.Forms.Label();
			this.dtAddedOn = new System.Windows.Forms.DateTimePicker();
			this.btnSelectSupplier = new System.Windows.Forms.Button();
			this.btnSelectManufacturer = new System.Windows.Forms.Button();
			this.lePriceAmount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.leUnitAmount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.leVATRate = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leItemsInStore = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.leWarranty = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.leSupplier = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leManufacturer = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.panel2 = new System.Windows.Forms.Panel();
			this.leCatalogueNumber = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leProductName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tpPrices = new System.Windows.Forms.TabPage();
			this.tcPriceLists = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.dgPriceLists = new System.Windows.Forms.DataGridView();
			this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tsPriceLists = new System.Windows.Forms.ToolStrip();
			this.stripSelectPriceList = new System.Windows.Forms.ToolStripDropDownButton();
			this.stripEndPrice = new System.Windows.Forms.ToolStripMenuItem();
			this.stripBuying = new System.Windows.Forms.ToolStripMenuItem();
			this.stripRecPrice = new System.Windows.Forms.ToolStripMenuItem();
			this.btnNakupniCenik = new System.Windows.Forms.ToolStripButton();
			this.btnKoncovyCenik = new System.Windows.Forms.ToolStripButton();
			this.btnDoporucenyKoncovyCenik = new System.Windows.Forms.ToolStripButton();
			this.tpAmountPrices = new System.Windows.Forms.TabPage();
			this.dgAmountPrices = new System.Windows.Forms.DataGridView();
			this.dataGridViewImageColumn4 = new System.Windows.Forms.DataGridViewImageColumn();
			this.colMinAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAmountPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAmountPriceWithVat = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tsAmountPrices = new System.Windows.Forms.ToolStrip();
			this.btnAddAmountPrice = new System.Windows.Forms.ToolStripButton();
			this.btnDeleteAmountPrice = new System.Windows.Forms.ToolStripButton();
			this.pBasicPrices = new System.Windows.Forms.Panel();
			this.ceRecPriceWithVat = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.ceBuyingPriceWithVat = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.lBuyingPrice = new System.Windows.Forms.Label();
			this.ceBuyingPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.lRecPrice = new System.Windows.Forms.Label();
			this.ceRecPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.lEndPrice = new System.Windows.Forms.Label();
			this.ceEndPriceWithVat = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.ceEndPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.lblWithVat2 = new System.Windows.Forms.Label();
			this.lblWithoutVat2 = new System.Windows.Forms.Label();
			this.lblWithVat1 = new System.Windows.Forms.Label();
			this.lblWithoutVat1 = new System.Windows.Forms.Label();
			this.tsPriceCurrency = new System.Windows.Forms.ToolStrip();
			this.lblCurrency = new System.Windows.Forms.ToolStripLabel();
			this.cbCurrencies = new System.Windows.Forms.ToolStripComboBox();
			this.panel23 = new System.Windows.Forms.Panel();
			this.rbAllPrice = new System.Windows.Forms.RadioButton();
			this.rbOnlyEndPrice = new System.Windows.Forms.RadioButton();
			this.lPrice = new System.Windows.Forms.Label();
			this.tpDescription = new System.Windows.Forms.TabPage();
			this.panel6 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel21 = new System.Windows.Forms.Panel();
			this.weEnhancedDescription = new Quaretix.InShop.Designer.GUI.Components.WYSIWYGEditor();
			this.panel19 = new System.Windows.Forms.Panel();
			this.ulEnhancedDescription = new System.Windows.Forms.Label();
			this.panel20 = new System.Windows.Forms.Panel();
			this.weDescription = new Quaretix.InShop.Designer.GUI.Components.WYSIWYGEditor();
			this.panel22 = new System.Windows.Forms.Panel();
			this.ulDescription = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabSEO = new System.Windows.Forms.TabPage();
			this.panel8 = new System.Windows.Forms.Panel();
			this.panel12 = new System.Windows.Forms.Panel();
			this.tbPageDescription = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tbTitle = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.chbTitleEnabled = new System.Windows.Forms.CheckBox();
			this.underlineLabel2 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.panel17 = new System.Windows.Forms.Panel();
			this.avleEnhancedProductName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leShowUrl = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tbFriendlyName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.chbFriendlyNameEnabled = new System.Windows.Forms.CheckBox();
			this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbKeyWords = new System.Windows.Forms.ListBox();
			this.panel7 = new System.Windows.Forms.Panel();
			this.btnUpdateKeyWord = new System.Windows.Forms.Button();
			this.btnDeleteKeyWord = new System.Windows.Forms.Button();
			this.btnAddKeyWord = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.ulKeywords = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.tpRelations = new System.Windows.Forms.TabPage();
			this.tcRelationTypes = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.panelRelations = new System.Windows.Forms.Panel();
			this.dgRelations = new System.Windows.Forms.DataGridView();
			this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tsRelations = new System.Windows.Forms.ToolStrip();
			this.btnAddRelation = new System.Windows.Forms.ToolStripButton();
			this.btnDeleteRelation = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.btnUp = new System.Windows.Forms.ToolStripButton();
			this.btnDown = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.lblRelations = new System.Windows.Forms.ToolStripLabel();
			this.cbRelations = new System.Windows.Forms.ToolStripComboBox();
			this.tsbBindCopy = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsbBindCopyItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tsbBindCopyTable = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tpPictures = new System.Windows.Forms.TabPage();
			this.imageListBox = new Quaretix.InShop.Designer.GUI.Components.ImageListBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnAddPicture = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnAddThumbnail = new System.Windows.Forms.ToolStripMenuItem();
			this.btnAddBigPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.btnGenerateImage = new System.Windows.Forms.ToolStripMenuItem();
			this.btnDeletePicture = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnDeleteThumbnail = new System.Windows.Forms.ToolStripMenuItem();
			this.btnDeleteBigPicture = new System.Windows.Forms.ToolStripMenuItem();
			this.tpProperties = new System.Windows.Forms.TabPage();
			this.tcProperties = new System.Windows.Forms.TabControl();
			this.tpParameters = new System.Windows.Forms.TabPage();
			this.panel9 = new System.Windows.Forms.Panel();
			this.PropertiesVerticalSplitter = new System.Windows.Forms.Splitter();
			this.panel11 = new System.Windows.Forms.Panel();
			this.panel26 = new System.Windows.Forms.Panel();
			this.pnlParamInfo = new System.Windows.Forms.Panel();
			this.leDesc = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leMeasurementUnit = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.ulPropInfo = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.PropertiesHorizontalSplitter = new System.Windows.Forms.Splitter();
			this.pnlPropertyClientArea = new System.Windows.Forms.Panel();
			this.tsParamsInfo = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.lblParameterInfo = new System.Windows.Forms.ToolStripLabel();
			this.lblParameterName = new System.Windows.Forms.ToolStripLabel();
			this.tsEditParam = new System.Windows.Forms.ToolStripButton();
			this.pnlParams = new System.Windows.Forms.Panel();
			this.panel10 = new System.Windows.Forms.Panel();
			this.dgParameters = new Quaretix.InShop.Designer.GUI.Components.AVDataGrid();
			this.colParameters1 = new System.Windows.Forms.DataGridViewImageColumn();
			this.colParameters2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colParameters3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lbParameters = new System.Windows.Forms.ListBox();
			this.tsParamsBtns = new System.Windows.Forms.ToolStrip();
			this.btnAddParameter = new System.Windows.Forms.ToolStripButton();
			this.btnDeleteParameter = new System.Windows.Forms.ToolStripButton();
			this.tsParamUp = new Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip(this.components);
			this.tsParamDown = new Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip(this.components);
			this.btnRefresh = new System.Windows.Forms.ToolStripButton();
			this.btnAddFromGroup = new System.Windows.Forms.ToolStripButton();
			this.tpSelectableProperty = new System.Windows.Forms.TabPage();
			this.panel15 = new System.Windows.Forms.Panel();
			this.panel24 = new System.Windows.Forms.Panel();
			this.pnlPropertyClientAreaPanel = new System.Windows.Forms.Panel();
			this.panel25 = new System.Windows.Forms.Panel();
			this.chbMustChoose = new System.Windows.Forms.CheckBox();
			this.SelectablePropertiesHorizontalSplitter = new System.Windows.Forms.Splitter();
			this.pnlPropertyInfo = new System.Windows.Forms.Panel();
			this.ulPropInfo2 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.leDesc2 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.leMeasurementUnit2 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.tsPropsInfo = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.lblPropertyInfo = new System.Windows.Forms.ToolStripLabel();
			this.lblPropertyName = new System.Windows.Forms.ToolStripLabel();
			this.tsEditSelectableParam = new System.Windows.Forms.ToolStripButton();
			this.SelectablePropertiesVerticalSplitter = new System.Windows.Forms.Splitter();
			this.panel14 = new System.Windows.Forms.Panel();
			this.pnlSelectableProps = new System.Windows.Forms.Panel();
			this.panel13 = new System.Windows.Forms.Panel();
			this.dgSelectableParameters = new Quaretix.InShop.Designer.GUI.Components.AVDataGrid();
			this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lbSelectableParameters = new System.Windows.Forms.ListBox();
			this.tsProperties = new System.Windows.Forms.ToolStrip();
			this.btnAddProperty = new System.Windows.Forms.ToolStripButton();
			this.btnDeleteProperty = new System.Windows.Forms.ToolStripButton();
			this.tsSelectableParamUp = new Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip(this.components);
			this.tsSelectableParamDown = new Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip(this.components);
			this.btnAddPropFromGroup = new System.Windows.Forms.ToolStripButton();
			this.tpDiscounts = new System.Windows.Forms.TabPage();
			this.panel28 = new System.Windows.Forms.Panel();
			this.mkTabControl1 = new Quaretix.InShop.Designer.GUI.Components.MKTabControl();
			this.tabDicount = new System.Windows.Forms.TabPage();
			this.chbDiscountsDisabled = new System.Windows.Forms.CheckBox();
			this.gbActionDiscount = new System.Windows.Forms.GroupBox();
			this.pnlInfoAboutDiscountCounting = new System.Windows.Forms.Panel();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.lblInfoAboutDiscountCounting = new System.Windows.Forms.Label();
			this.gbActionSeason = new System.Windows.Forms.GroupBox();
			this.dtpActionDiscountValidSince = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
			this.dtpActionDiscountValidThru = new Quaretix.InShop.Designer.GUI.Components.AVLabeledDateTimePicker();
			this.gbDiscountValue = new System.Windows.Forms.GroupBox();
			this.ceDiscountValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.ceFinallyValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.ceActionDiscount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.panel29 = new System.Windows.Forms.Panel();
			this.lblShowDiscountPrice = new System.Windows.Forms.Label();
			this.cbUseActionDiscount = new System.Windows.Forms.CheckBox();
			this.gbDiscountToRecommendedPrice = new System.Windows.Forms.GroupBox();
			this.pnlDiscountToRecommendedPriceWarning = new System.Windows.Forms.Panel();
			this.lblDiscountToRecommendedPriceWarning = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.cbMinimalMarginToBuyingPrice = new System.Windows.Forms.CheckBox();
			this.ceMinimalMarginToBuyingPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.ceDiscountToRecommendedPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.cbDiscountToRecommendedPrice = new System.Windows.Forms.CheckBox();
			this.gbMarginToBuyingPrice = new System.Windows.Forms.GroupBox();
			this.pnlMarginToBuyingPriceWarning = new System.Windows.Forms.Panel();
			this.lblMarginToBuyingPriceWarning = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.ceMarginToBuyingPrice = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
			this.cbMarginToBuyingPrice = new System.Windows.Forms.CheckBox();
			this.tpExtrapay = new System.Windows.Forms.TabPage();
			this.pExtraPay = new System.Windows.Forms.Panel();
			this.tpComponents = new System.Windows.Forms.TabPage();
			this.pnlAssArea = new System.Windows.Forms.Panel();
			this.panel16 = new System.Windows.Forms.Panel();
			this.lbProducts = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
			this.panel30 = new System.Windows.Forms.Panel();
			this.ulProducts = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.ulAssemblyParams = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.panel27 = new System.Windows.Forms.Panel();
			this.cbDiscountApplyWay = new System.Windows.Forms.ComboBox();
			this.cbUseGivenPrice = new System.Windows.Forms.CheckBox();
			this.leAmount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.btnSetDefaultAssProduct = new System.Windows.Forms.Button();
			this.lePriceVAT = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.lblDiscountApplyWay = new System.Windows.Forms.Label();
			this.lePrice = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.cbIncludeInWeightCalculator = new System.Windows.Forms.CheckBox();
			this.lblPriceRounding = new System.Windows.Forms.Label();
			this.cbPriceRounding = new System.Windows.Forms.ComboBox();
			this.AssemblyHorizontalSplitter = new System.Windows.Forms.Splitter();
			this.pnlAssProps = new System.Windows.Forms.Panel();
			this.chbRequired = new System.Windows.Forms.CheckBox();
			this.cbCanChooseMoreParts = new System.Windows.Forms.CheckBox();
			this.cbCanChooseDifferentAmountThanDefault = new System.Windows.Forms.CheckBox();
			this.cbChoosingType = new System.Windows.Forms.ComboBox();
			this.leDefaultAmount = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
			this.lblChoosingType = new System.Windows.Forms.Label();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.lblAssemblyInfo = new System.Windows.Forms.ToolStripLabel();
			this.lblAssemblyName = new System.Windows.Forms.ToolStripLabel();
			this.AssemblyVerticalSplitter = new System.Windows.Forms.Splitter();
			this.pnlAss = new System.Windows.Forms.Panel();
			this.panel18 = new System.Windows.Forms.Panel();
			this.lbAssemblies = new System.Windows.Forms.ListBox();
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.btnAddAssembly = new System.Windows.Forms.ToolStripButton();
			this.btnDeleteAssembly = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnAssUp = new System.Windows.Forms.ToolStripButton();
			this.btnAssDown = new System.Windows.Forms.ToolStripButton();
			this.tbOwnFields = new System.Windows.Forms.TabPage();
			this.tpCategories = new System.Windows.Forms.TabPage();
			this.tpOtherRefers = new System.Windows.Forms.TabPage();
			this.timeFocusSender = new System.Windows.Forms.Timer(this.components);
			this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mkToolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
			this.warningPanel1 = new Quaretix.InShop.Designer.GUI.Components.WarningPanel();
			this.tcMain.SuspendLayout();
			this.tpInfo.SuspendLayout();
			this.pnl1ClientArea.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel4.SuspendLayout();
			this.pnlParamsContainer.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tpPrices.SuspendLayout();
			this.tcPriceLists.SuspendLayout();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgPriceLists)).BeginInit();
			this.tsPriceLists.SuspendLayout();
			this.tpAmountPrices.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgAmountPrices)).BeginInit();
			this.tsAmountPrices.SuspendLayout();
			this.pBasicPrices.SuspendLayout();
			this.tsPriceCurrency.SuspendLayout();
			this.panel23.SuspendLayout();
			this.tpDescription.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel21.SuspendLayout();
			this.panel19.SuspendLayout();
			this.panel20.SuspendLayout();
			this.panel22.SuspendLayout();
			this.tabSEO.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel12.SuspendLayout();
			this.panel17.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel7.SuspendLayout();
			this.tpRelations.SuspendLayout();
			this.tcRelationTypes.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.panelRelations.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgRelations)).BeginInit();
			this.tsRelations.SuspendLayout();
			this.tpPictures.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.tpProperties.SuspendLayout();
			this.tcProperties.SuspendLayout();
			this.tpParameters.SuspendLayout();
			this.panel9.SuspendLayout();
			this.panel11.SuspendLayout();
			this.panel26.SuspendLayout();
			this.pnlParamInfo.SuspendLayout();
			this.tsParamsInfo.SuspendLayout();
			this.pnlParams.SuspendLayout();
			this.panel10.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgParameters)).BeginInit();
			this.tsParamsBtns.SuspendLayout();
			this.tpSelectableProperty.SuspendLayout();
			this.panel15.SuspendLayout();
			this.panel24.SuspendLayout();
			this.panel25.SuspendLayout();
			this.pnlPropertyInfo.SuspendLayout();
			this.tsPropsInfo.SuspendLayout();
			this.pnlSelectableProps.SuspendLayout();
			this.panel13.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgSelectableParameters)).BeginInit();
			this.tsProperties.SuspendLayout();
			this.tpDiscounts.SuspendLayout();
			this.panel28.SuspendLayout();
			this.mkTabControl1.SuspendLayout();
			this.tabDicount.SuspendLayout();
			this.gbActionDiscount.SuspendLayout();
			this.pnlInfoAboutDiscountCounting.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			this.gbActionSeason.SuspendLayout();
			this.gbDiscountValue.SuspendLayout();
			this.gbDiscountToRecommendedPrice.SuspendLayout();
			this.pnlDiscountToRecommendedPriceWarning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.gbMarginToBuyingPrice.SuspendLayout();
			this.pnlMarginToBuyingPriceWarning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.tpExtrapay.SuspendLayout();
			this.tpComponents.SuspendLayout();
			this.pnlAssArea.SuspendLayout();
			this.panel16.SuspendLayout();
			this.panel30.SuspendLayout();
			this.panel27.SuspendLayout();
			this.pnlAssProps.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.pnlAss.SuspendLayout();
			this.panel18.SuspendLayout();
			this.toolStrip3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcMain
			// 
			this.tcMain.Controls.Add(this.tpInfo);
			this.tcMain.Controls.Add(this.tpPrices);
			this.tcMain.Controls.Add(this.tpDescription);
			this.tcMain.Controls.Add(this.tabSEO);
			this.tcMain.Controls.Add(this.tpRelations);
			this.tcMain.Controls.Add(this.tpPictures);
			this.tcMain.Controls.Add(this.tpProperties);
			this.tcMain.Controls.Add(this.tpDiscounts);
			this.tcMain.Controls.Add(this.tpComponents);
			this.tcMain.Controls.Add(this.tbOwnFields);
			this.tcMain.Controls.Add(this.tpCategories);
			this.tcMain.Controls.Add(this.tpOtherRefers);
			this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcMain.Location = new System.Drawing.Point(0, 45);
			this.tcMain.Margin = new System.Windows.Forms.Padding(50);
			this.tcMain.Multiline = true;
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(782, 526);
			this.tcMain.TabIndex = 5;
			this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
			// 
			// tpInfo
			// 
			this.tpInfo.AutoScroll = true;
			this.tpInfo.AutoScrollMargin = new System.Drawing.Size(3, 3);
			this.tpInfo.AutoScrollMinSize = new System.Drawing.Size(679, 421);
			this.tpInfo.BackColor = System.Drawing.Color.Transparent;
			this.tpInfo.Controls.Add(this.pnl1ClientArea);
			this.tpInfo.Controls.Add(this.panel2);
			this.tpInfo.Location = new System.Drawing.Point(4, 48);
			this.tpInfo.Name = "tpInfo";
			this.tpInfo.Padding = new System.Windows.Forms.Padding(3);
			this.tpInfo.Size = new System.Drawing.Size(774, 474);
			this.tpInfo.TabIndex = 0;
			this.tpInfo.Text = "Parametry";
			this.tpInfo.UseVisualStyleBackColor = true;
			// 
			// pnl1ClientArea
			// 
			this.pnl1ClientArea.Controls.Add(this.panel3);
			this.pnl1ClientArea.Controls.Add(this.pnlParamsContainer);
			this.pnl1ClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl1ClientArea.Location = new System.Drawing.Point(3, 51);
			this.pnl1ClientArea.Name = "pnl1ClientArea";
			this.pnl1ClientArea.Padding = new System.Windows.Forms.Padding(TAB_OWNFILES, 0, TAB_OWNFILES, 0);
			this.pnl1ClientArea.Size = new System.Drawing.Size(768, 420);
			this.pnl1ClientArea.TabIndex = 16;
			this.pnl1ClientArea.Resize += new System.EventHandler(this.pnl1ClientArea_Resize);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panel5);
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(320, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(438, 420);
			this.panel3.TabIndex = 15;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.lbFlags);
			this.panel5.Controls.Add(this.ulFlags);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(0, 168);
			this.panel5.Name = "panel5";
			this.panel5.Padding = new System.Windows.Forms.Padding(TAB_OWNFILES, 0, 0, 0);
			this.panel5.Size = new System.Drawing.Size(438, 252);
			this.panel5.TabIndex = 9;
			// 
			// lbFlags
			// 
			this.lbFlags.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lbFlags.CheckOnClick = true;
			this.lbFlags.FormattingEnabled = true;
			this.lbFlags.Location = new System.Drawing.Point(13, 20);
			this.lbFlags.Name = "lbFlags";
			this.lbFlags.Size = new System.Drawing.Size(413, 156);
			this.lbFlags.Sorted = true;
			this.lbFlags.TabIndex = 36;
			this.lbFlags.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lbFlags_ItemCheck);
			this.lbFlags.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbFlags_Format);
			// 
			// ulFlags
			// 
			this.ulFlags.Dock = System.Windows.Forms.DockStyle.Top;
			this.ulFlags.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.ulFlags.GradientEndColor = System.Drawing.Color.Transparent;
			this.ulFlags.GradientHeight = 1;
			this.ulFlags.GradientLength = 80;
			this.ulFlags.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ulFlags.LineStartLeft = 0;
			this.ulFlags.LineStartTop = 14;
			this.ulFlags.Location = new System.Drawing.Point(TAB_OWNFILES, 0);
			this.ulFlags.Name = "ulFlags";
			this.ulFlags.Size = new System.Drawing.Size(428, 17);
			this.ulFlags.TabIndex = 14;
			this.ulFlags.Text = "Priznaky";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.ulPostage);
			this.panel4.Controls.Add(this.cbSupportPartialPacking);
			this.panel4.Controls.Add(this.cbAllInOnePack);
			this.panel4.Controls.Add(this.cbWholePackage);
			this.panel4.Controls.Add(this.cbOnePackage);
			this.panel4.Controls.Add(this.leItemsInPackage);
			this.panel4.Controls.Add(this.lePackageMass);
			this.panel4.Controls.Add(this.leMass);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Padding = new System.Windows.Forms.Padding(TAB_OWNFILES, 0, 0, 0);
			this.panel4.Size = new System.Drawing.Size(438, 168);
			this.panel4.TabIndex = 8;
			// 
			// ulPostage
			// 
			this.ulPostage.Dock = System.Windows.Forms.DockStyle.Top;
			this.ulPostage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.ulPostage.GradientEndColor = System.Drawing.Color.Transparent;
			this.ulPostage.GradientHeight = 1;
			this.ulPostage.GradientLength = 80;
			this.ulPostage.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ulPostage.LineStartLeft = 0;
			this.ulPostage.LineStartTop = 14;
			this.ulPostage.Location = new System.Drawing.Point(TAB_OWNFILES, 0);
			this.ulPostage.Name = "ulPostage";
			this.ulPostage.Size = new System.Drawing.Size(428, 15);
			this.ulPostage.TabIndex = 0;
			this.ulPostage.Text = "Postovne";
			// 
			// cbSupportPartialPacking
			// 
			this.cbSupportPartialPacking.AutoSize = true;
			this.cbSupportPartialPacking.Location = new System.Drawing.Point(108, 147);
			this.cbSupportPartialPacking.Name = "cbSupportPartialPacking";
			this.cbSupportPartialPacking.Size = new System.Drawing.Size(176, 21);
			this.cbSupportPartialPacking.TabIndex = 35;
			this.cbSupportPartialPacking.Text = "Prodej neuplneho baleni";
			this.cbSupportPartialPacking.UseVisualStyleBackColor = true;
			this.cbSupportPartialPacking.CheckedChanged += new System.EventHandler(this.cbSupportPartialPacking_CheckedChanged);
			// 
			// cbAllInOnePack
			// 
			this.cbAllInOnePack.AutoSize = true;
			this.cbAllInOnePack.Location = new System.Drawing.Point(108, 129);
			this.cbAllInOnePack.Name = "cbAllInOnePack";
			this.cbAllInOnePack.Size = new System.Drawing.Size(152, 21);
			this.cbAllInOnePack.TabIndex = 34;
			this.cbAllInOnePack.Text = "Vse v jednom baliku";
			this.cbAllInOnePack.UseVisualStyleBackColor = true;
			this.cbAllInOnePack.CheckedChanged += new System.EventHandler(this.cbAllInOnePack_CheckedChanged);
			// 
			// cbWholePackage
			// 
			this.cbWholePackage.AutoSize = true;
			this.cbWholePackage.Location = new System.Drawing.Point(108, 111);
			this.cbWholePackage.Name = "cbWholePackage";
			this.cbWholePackage.Size = new System.Drawing.Size(201, 21);
			this.cbWholePackage.TabIndex = 33;
			this.cbWholePackage.Text = "Prodej jen v celych balenich";
			this.cbWholePackage.UseVisualStyleBackColor = true;
			this.cbWholePackage.CheckedChanged += new System.EventHandler(this.cbWholePackage_CheckedChanged);
			// 
			// cbOnePackage
			// 
			this.cbOnePackage.AutoSize = true;
			this.cbOnePackage.Location = new System.Drawing.Point(108, 93);
			this.cbOnePackage.Name = "cbOnePackage";
			this.cbOnePackage.Size = new System.Drawing.Size(166, 21);
			this.cbOnePackage.TabIndex = 32;
			this.cbOnePackage.Text = "Vzdy samostatny balik";
			this.cbOnePackage.UseVisualStyleBackColor = true;
			this.cbOnePackage.CheckedChanged += new System.EventHandler(this.cbOnePackage_CheckedChanged);
			// 
			// leItemsInPackage
			// 
			this.leItemsInPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.leItemsInPackage.AutoUpdateInterval = 1500;
			this.leItemsInPackage.AutoUpdateValue = false;
			this.leItemsInPackage.BackColor = System.Drawing.Color.White;
			this.leItemsInPackage.CurrencyFormat = "{0} Kč";
			this.leItemsInPackage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leItemsInPackage.ForeColor = System.Drawing.SystemColors.GrayText;
			this.leItemsInPackage.IgnoreDecimalSeparator = false;
			this.leItemsInPackage.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leItemsInPackage.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leItemsInPackage.LabelSpacing = 8;
			this.leItemsInPackage.LabelText = "Pocet v baleni";
			this.leItemsInPackage.Location = new System.Drawing.Point(108, 69);
			this.leItemsInPackage.MaxLength = 20;
			this.leItemsInPackage.MinusValueEnabled = false;
			this.leItemsInPackage.Name = "leItemsInPackage";
			this.leItemsInPackage.NullString = "";
			this.leItemsInPackage.NumberFormat = "#,##0.00";
			this.leItemsInPackage.Size = new System.Drawing.Size(194, 24);
			this.leItemsInPackage.TabIndex = 30;
			this.leItemsInPackage.Text = "                               ";
			this.leItemsInPackage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.leItemsInPackage.TruncateNumberFormat = "#,##0.";
			this.leItemsInPackage.Value = -2147483648D;
			this.leItemsInPackage.OnValueChanged += new System.EventHandler(this.leItemsInPackage_OnValueChanged);
			this.leItemsInPackage.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// lePackageMass
			// 
			this.lePackageMass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lePackageMass.AutoUpdateInterval = 1500;
			this.lePackageMass.AutoUpdateValue = false;
			this.lePackageMass.BackColor = System.Drawing.Color.White;
			this.lePackageMass.CurrencyFormat = "{0} Kč";
			this.lePackageMass.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lePackageMass.ForeColor = System.Drawing.SystemColors.GrayText;
			this.lePackageMass.IgnoreDecimalSeparator = false;
			this.lePackageMass.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lePackageMass.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.lePackageMass.LabelSpacing = 8;
			this.lePackageMass.LabelText = "Hmotnost baleni";
			this.lePackageMass.Location = new System.Drawing.Point(108, 45);
			this.lePackageMass.MaxLength = 20;
			this.lePackageMass.MinusValueEnabled = false;
			this.lePackageMass.Name = "lePackageMass";
			this.lePackageMass.NullString = "";
			this.lePackageMass.NumberFormat = "#,##0.00##";
			this.lePackageMass.Size = new System.Drawing.Size(194, 24);
			this.lePackageMass.TabIndex = 29;
			this.lePackageMass.Text = "                               ";
			this.lePackageMass.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lePackageMass.TruncateNumberFormat = "#,##0.";
			this.lePackageMass.Value = -2147483648D;
			this.lePackageMass.OnValueChanged += new System.EventHandler(this.lePackageMass_OnValueChanged);
			this.lePackageMass.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// leMass
			// 
			this.leMass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.leMass.AutoUpdateInterval = 1500;
			this.leMass.AutoUpdateValue = false;
			this.leMass.BackColor = System.Drawing.Color.White;
			this.leMass.CurrencyFormat = "{0} Kč";
			this.leMass.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leMass.ForeColor = System.Drawing.SystemColors.GrayText;
			this.leMass.IgnoreDecimalSeparator = false;
			this.leMass.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leMass.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leMass.LabelSpacing = 8;
			this.leMass.LabelText = "Hmotnost";
			this.leMass.Location = new System.Drawing.Point(108, 21);
			this.leMass.MaxLength = 20;
			this.leMass.MinusValueEnabled = false;
			this.leMass.Name = "leMass";
			this.leMass.NullString = "";
			this.leMass.NumberFormat = "#,##0.00##";
			this.leMass.Size = new System.Drawing.Size(194, 24);
			this.leMass.TabIndex = 28;
			this.leMass.Text = "                               ";
			this.leMass.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.leMass.TruncateNumberFormat = "#,##0.";
			this.leMass.Value = -2147483648D;
			this.leMass.OnValueChanged += new System.EventHandler(this.leMass_OnValueChanged);
			this.leMass.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// pnlParamsContainer
			// 
			this.pnlParamsContainer.Controls.Add(this.lblNextSupply);
			this.pnlParamsContainer.Controls.Add(this.dtNextSupply);
			this.pnlParamsContainer.Controls.Add(this.btnSetupDeliveryTime);
			this.pnlParamsContainer.Controls.Add(this.avleISBN);
			this.pnlParamsContainer.Controls.Add(this.avleEAN);
			this.pnlParamsContainer.Controls.Add(this.btnResetMeasureUnits);
			this.pnlParamsContainer.Controls.Add(this.lblMernaJednotka);
			this.pnlParamsContainer.Controls.Add(this.leMernaJednotka);
			this.pnlParamsContainer.Controls.Add(this.ulParameters);
			this.pnlParamsContainer.Controls.Add(this.btnSelectVATRate);
			this.pnlParamsContainer.Controls.Add(this.lblKind);
			this.pnlParamsContainer.Controls.Add(this.lblType);
			this.pnlParamsContainer.Controls.Add(this.cbKind);
			this.pnlParamsContainer.Controls.Add(this.cbType);
			this.pnlParamsContainer.Controls.Add(this.leDeliveryTime);
			this.pnlParamsContainer.Controls.Add(this.lblAddedOn);
			this.pnlParamsContainer.Controls.Add(this.dtAddedOn);
			this.pnlParamsContainer.Controls.Add(this.btnSelectSupplier);
			this.pnlParamsContainer.Controls.Add(this.btnSelectManufacturer);
			this.pnlParamsContainer.Controls.Add(this.lePriceAmount);
			this.pnlParamsContainer.Controls.Add(this.leUnitAmount);
			this.pnlParamsContainer.Controls.Add(this.leVATRate);
			this.pnlParamsContainer.Controls.Add(this.leItemsInStore);
			this.pnlParamsContainer.Controls.Add(this.leWarranty);
			this.pnlParamsContainer.Controls.Add(this.leSupplier);
			this.pnlParamsContainer.Controls.Add(this.leManufacturer);
			this.pnlParamsContainer.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlParamsContainer.Location = new System.Drawing.Point(TAB_OWNFILES, 0);
			this.pnlParamsContainer.Name = "pnlParamsContainer";
			this.pnlParamsContainer.Padding = new System.Windows.Forms.Padding(0, 0, TAB_OWNFILES, 0);
			this.pnlParamsContainer.Size = new System.Drawing.Size(310, 420);
			this.pnlParamsContainer.TabIndex = 14;
			// 
			// lblNextSupply
			// 
			this.lblNextSupply.Location = new System.Drawing.Point(1, 364);
			this.lblNextSupply.Name = "lblNextSupply";
			this.lblNextSupply.Size = new System.Drawing.Size(114, 21);
			this.lblNextSupply.TabIndex = 167;
			this.lblNextSupply.Text = "Příští dodávka dne";
			this.lblNextSupply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dtNextSupply
			// 
			this.dtNextSupply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dtNextSupply.CustomFormat = "dd. MM. yyyy";
			this.dtNextSupply.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtNextSupply.Location = new System.Drawing.Point(121, 362);
			this.dtNextSupply.Name = "dtNextSupply";
			this.dtNextSupply.Size = new System.Drawing.Size(173, 24);
			this.dtNextSupply.TabIndex = 156;
			this.dtNextSupply.Value = new System.DateTime(2012, 6, 29, 9, 26, 31, 870);
			this.dtNextSupply.ValueChanged += new System.EventHandler(this.dtNextSupply_ValueChanged);
			// 
			// btnSetupDeliveryTime
			// 
			this.btnSetupDeliveryTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSetupDeliveryTime.Location = new System.Drawing.Point(210, 308);
			this.btnSetupDeliveryTime.Name = "btnSetupDeliveryTime";
			this.btnSetupDeliveryTime.Size = new System.Drawing.Size(84, 21);
			this.btnSetupDeliveryTime.TabIndex = 145;
			this.btnSetupDeliveryTime.Text = "Nastavit...";
			this.btnSetupDeliveryTime.UseVisualStyleBackColor = true;
			this.btnSetupDeliveryTime.Click += new System.EventHandler(this.btnSetupDeliveryTime_Click);
			// 
			// avleISBN
			// 
			this.avleISBN.AcceptsReturn = true;
			this.avleISBN.AcceptsTab = true;
			this.avleISBN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.avleISBN.EmptyText = "";
			this.avleISBN.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleISBN.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avleISBN.LabelSpacing = 8;
			this.avleISBN.LabelText = "cislo vyrobce / ISBN";
			this.avleISBN.Location = new System.Drawing.Point(120, 425);
			this.avleISBN.MaxLength = 250;
			this.avleISBN.Name = "avleISBN";
			this.avleISBN.Size = new System.Drawing.Size(174, 24);
			this.avleISBN.TabIndex = 134;
			this.avleISBN.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			this.avleISBN.Leave += new System.EventHandler(this.avleISBN_Leave);
			// 
			// avleEAN
			// 
			this.avleEAN.AcceptsReturn = true;
			this.avleEAN.AcceptsTab = true;
			this.avleEAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.avleEAN.EmptyText = "";
			this.avleEAN.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleEAN.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.avleEAN.LabelSpacing = 8;
			this.avleEAN.LabelText = "EAN (carovy kod)";
			this.avleEAN.Location = new System.Drawing.Point(120, 398);
			this.avleEAN.MaxLength = 250;
			this.avleEAN.Name = "avleEAN";
			this.avleEAN.Size = new System.Drawing.Size(174, 24);
			this.avleEAN.TabIndex = 132;
			this.avleEAN.TextChanged += new System.EventHandler(this.avleEAN_TextChanged);
			this.avleEAN.Leave += new System.EventHandler(this.avleEAN_Leave);
			// 
			// btnResetMeasureUnits
			// 
			this.btnResetMeasureUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnResetMeasureUnits.Location = new System.Drawing.Point(186, 75);
			this.btnResetMeasureUnits.Name = "btnResetMeasureUnits";
			this.btnResetMeasureUnits.Size = new System.Drawing.Size(113, 21);
			this.btnResetMeasureUnits.TabIndex = 17;
			this.btnResetMeasureUnits.Text = "Vymazat historii MJ";
			this.btnResetMeasureUnits.UseVisualStyleBackColor = true;
			this.btnResetMeasureUnits.Click += new System.EventHandler(this.btnResetMeasureUnits_Click);
			// 
			// lblMernaJednotka
			// 
			this.lblMernaJednotka.Location = new System.Drawing.Point(17, 68);
			this.lblMernaJednotka.Name = "lblMernaJednotka";
			this.lblMernaJednotka.Size = new System.Drawing.Size(100, 21);
			this.lblMernaJednotka.TabIndex = 122;
			this.lblMernaJednotka.Text = "Merna jednotka";
			this.lblMernaJednotka.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// leMernaJednotka
			// 
			this.leMernaJednotka.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.leMernaJednotka.FormattingEnabled = true;
			this.leMernaJednotka.Location = new System.Drawing.Point(123, 75);
			this.leMernaJednotka.Name = "leMernaJednotka";
			this.leMernaJednotka.Size = new System.Drawing.Size(57, 25);
			this.leMernaJednotka.Sorted = true;
			this.leMernaJednotka.TabIndex = 16;
			this.leMernaJednotka.SelectedIndexChanged += new System.EventHandler(this.leMernaJednotka_SelectedIndexChanged);
			this.leMernaJednotka.KeyDown += new System.Windows.Forms.KeyEventHandler(this.leMernaJednotka_KeyDown);
			this.leMernaJednotka.Leave += new System.EventHandler(this.leMernaJednotka_Leave);
			// 
			// ulParameters
			// 
			this.ulParameters.Dock = System.Windows.Forms.DockStyle.Top;
			this.ulParameters.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.ulParameters.GradientEndColor = System.Drawing.Color.Transparent;
			this.ulParameters.GradientHeight = 1;
			this.ulParameters.GradientLength = 80;
			this.ulParameters.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ulParameters.LineStartLeft = 0;
			this.ulParameters.LineStartTop = 14;
			this.ulParameters.Location = new System.Drawing.Point(0, 0);
			this.ulParameters.Name = "ulParameters";
			this.ulParameters.Size = new System.Drawing.Size(300, 15);
			this.ulParameters.TabIndex = 111;
			this.ulParameters.Text = "Obecne";
			// 
			// btnSelectVATRate
			// 
			this.btnSelectVATRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectVATRate.Location = new System.Drawing.Point(273, 210);
			this.btnSelectVATRate.Name = "btnSelectVATRate";
			this.btnSelectVATRate.Size = new System.Drawing.Size(27, 21);
			this.btnSelectVATRate.TabIndex = 26;
			this.btnSelectVATRate.Text = "...";
			this.btnSelectVATRate.UseVisualStyleBackColor = true;
			this.btnSelectVATRate.Click += new System.EventHandler(this.btnSelectVATRate_Click);
			// 
			// lblKind
			// 
			this.lblKind.Location = new System.Drawing.Point(14, 182);
			this.lblKind.Name = "lblKind";
			this.lblKind.Size = new System.Drawing.Size(100, 21);
			this.lblKind.TabIndex = 100;
			this.lblKind.Text = "Druh";
			this.lblKind.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(14, 155);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(100, 21);
			this.lblType.TabIndex = 99;
			this.lblType.Text = "Typ";
			this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbKind
			// 
			this.cbKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKind.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.cbKind.FormattingEnabled = true;
			this.cbKind.Location = new System.Drawing.Point(123, 183);
			this.cbKind.Name = "cbKind";
			this.cbKind.Size = new System.Drawing.Size(177, 25);
			this.cbKind.TabIndex = 21;
			this.cbKind.SelectedIndexChanged += new System.EventHandler(this.cbKind_SelectedIndexChanged);
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.cbType.FormattingEnabled = true;
			this.cbType.Location = new System.Drawing.Point(123, 156);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(177, 25);
			this.cbType.TabIndex = 20;
			this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
			// 
			// leDeliveryTime
			// 
			this.leDeliveryTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.leDeliveryTime.AutoUpdateInterval = 1500;
			this.leDeliveryTime.AutoUpdateValue = false;
			this.leDeliveryTime.BackColor = System.Drawing.Color.White;
			this.leDeliveryTime.CurrencyFormat = "{0} Kč";
			this.leDeliveryTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leDeliveryTime.ForeColor = System.Drawing.SystemColors.GrayText;
			this.leDeliveryTime.IgnoreDecimalSeparator = false;
			this.leDeliveryTime.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leDeliveryTime.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
			this.leDeliveryTime.LabelSpacing = 8;
			this.leDeliveryTime.LabelText = "Doba expedice";
			this.leDeliveryTime.Location = new System.Drawing.Point(123, 308);
			this.leDeliveryTime.MaxLength = 20;
			this.leDeliveryTime.MinusValueEnabled = false;
			this.leDeliveryTime.Name = "leDeliveryTime";
			this.leDeliveryTime.NullString = "";
			this.leDeliveryTime.NumberFormat = "#,##0.00";
			this.leDeliveryTime.Size = new System.Drawing.Size(65, 24);
			this.leDeliveryTime.TabIndex = 24;
			this.leDeliveryTime.Text = "            ";
			this.leDeliveryTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.leDeliveryTime.TruncateNumberFormat = "#,##0.";
			this.leDeliveryTime.Value = -2147483648D;
			this.leDeliveryTime.OnValueChanged += new System.EventHandler(this.leDeliveryTime_OnValueChanged);
			this.leDeliveryTime.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
			// 
			// lblAddedOn
			// 
			this.lblAddedOn.Location = new System.Drawing.Point(13, 266);
			this.lblAddedOn.Name = "lblAddedOn";
			this.lblAddedOn.Size = new System.Drawing.Size(100, 21);
			this.lblAddedOn.TabIndex = 83;
			this.lblAddedOn.Text = "Pridano dne";
			this.lblAddedOn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dtAddedOn
			// 
			this.dtAddedOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.dtAddedOn.Location = new System.Drawing.Point(121, 264);
			this.dtAddedOn.MinDate = new System.DateTime(1990, 1, 1, 0, 0, 0, 0);
			this.dtAddedOn.Name = "dtAddedOn";
			this.dtAddedOn.Size = new System.Drawing.Size(177, 24);
			this.dtAddedOn.TabIndex = 23;
			this.dtAddedOn.ValueChanged += new System.EventHandler(this.dtAddedOn_ValueChanged);
			// 
			// btnSelectSupplier
			// 
			this.btnSelectSupplier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectSupplier.Location = new System.Drawing.Point(272, 48);
			this.btnSelectSupplier.Name = "btnSelectSupplier";
			this.btnSelectSupplier.Size = new System.Drawing.Size(27, 21);
			this.btnSelectSupplier.TabIndex = 15;
			this.btnSelectSupplier.Text = "...";
			this.btnSelectSupplier.UseVisualStyleBackColor = true;
			this.btnSelectSupplier.Click += new System.EventHandler(this.btnSelectSupplier_Click);
			// 
			// btnSelectManufacturer
			// 
			this.btnSelectManufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectManufacturer.Location = new System.Drawing.Point(272, 21);
			this.btnSelectManufacturer.Name = "btnSelectManufacturer";
			this.btnSelectManufacturer.Size = new System.Drawing.Size(27, 21);
			this.btnSelectManufacturer.TabIndex = 13;
			this.btnSelectManufacturer.Text = "...";
			this.InitializeComponentPart2();
			this.InitializeComponentPart3();
			this.InitializeComponentPart4();
			this.InitializeComponentPart5();
		}
	}
}
