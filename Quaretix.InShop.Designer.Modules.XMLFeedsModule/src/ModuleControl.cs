/*
 * Provides a WinForms control that edits the XML feed export settings. Values are read from the
 * shared XmlFeedSettings object into the controls and written back to it. LoadSettings fills the
 * controls while eventsDisabled is set, so change handlers do not enable the save button during
 * loading. Once the user edits something, SettingsOnTabChanged enables btnSaveChanges.
 * SaveSettings then stores the settings, asking first unless forced. A data exchange toolbar is
 * built in the constructor, and its BeforeAction hook saves pending changes before sync and upload
 * actions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Languages;

namespace Quaretix.InShop.Designer.Modules.XMLFeedsModule
{
	public partial class ModuleControl : UserControl
	{
        /// <summary>
        /// Name prefixes for the flag checkboxes. Removing the prefix from a checkbox name gives
        /// the flag token that is looked up in the stored comma-separated list. For example,
        /// chbSeznamCzPayClickSale gives Sale.
        /// </summary>
        public const string CHB_SEZNAM_PAY_CLICK_PREFIX = "chbSeznamCzPayClick";
        public const string CHB_SEZNAM_PAY_SHOW_FIRMY = "chbSeznamCzShowFirmy";
        public const string CHB_GOOGLE_ADWORDS_ENABLED = "chbAdwordsEnabled";

        /// <summary>
        /// While true, SettingsOnTabChanged ignores change notifications. LoadSettings sets it
        /// while it fills controls programmatically.
        /// </summary>
        private bool eventsDisabled = false;
        /// <summary>
        /// Splitting on ';' gives five property paths: the visibility of the four info panels and
        /// the width of the first one. LoadUserSettings restores only these paths.
        /// </summary>
        private string[] _SaveProperties = (@"infoPanel1.Visible;infoPanel2.Visible;infoPanel3.Visible;infoPanel4.Visible;infoPanel1.Width").Split(';');

        private Languages.LanguageManager _LanguageManager;
        /// <summary>
        /// Assigning a new manager re-runs UpdateGUI, so the control is refreshed with the manager
        /// that was just set.
        /// </summary>
        public Languages.LanguageManager LanguageManager
        {
            get
            {
                return _LanguageManager;
            }
            set
            {
                _LanguageManager = value;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Shared settings object taken from the business core in the constructor. Every show
        /// method reads from it, and SaveSettings persists it.
        /// </summary>
        private XmlFeedSettings _XmlFeedSettings;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private System.Windows.Forms.TabControl tcXMLFeeds;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.TabPage tbZBOZICZ;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbSelectToPresnt;
        private System.Windows.Forms.CheckBox chbNullPrice;
        private System.Windows.Forms.CheckBox chbPreparing;
        private System.Windows.Forms.CheckBox chbSaleForbidden;
        private System.Windows.Forms.CheckBox chbHidden;
        private System.Windows.Forms.CheckBox chbIncludeRootCategory;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbDescription;
        private System.Windows.Forms.RadioButton rbDescription2UserText;
        private System.Windows.Forms.RadioButton rbDescription2MetaDesc;
        private System.Windows.Forms.RadioButton rbDescription2EnhancedDesc;
        private System.Windows.Forms.RadioButton rbDescription2Description;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbName;
        private System.Windows.Forms.RadioButton rbName2Caption;
        private System.Windows.Forms.RadioButton rbName2UserText;
        private System.Windows.Forms.RadioButton rbName2Name;
        private System.Windows.Forms.Panel pnZboziCZ;
        private System.Windows.Forms.RadioButton rbCategory2UserText;
        private System.Windows.Forms.RadioButton rbCategory2MetaTitle;
        private System.Windows.Forms.RadioButton rbCategory2Name;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbSeznamCzPayClick;
        private System.Windows.Forms.Label lbSeznamCzMaxPayValue;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickSign1;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickNew;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickOnStore;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickSale;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickPreparing;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickTip;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickAction;
        private System.Windows.Forms.ComboBox cbSeznamCzMaxPayValue;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbSeznamCzShowFirmy;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmyNew;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmyOnStore;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmySale;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmyPreparing;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmyTip;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmyAction;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmySign1;
        private System.Windows.Forms.ComboBox cbCategory2userTextNum;
        private System.Windows.Forms.ComboBox cbName2userTextNum;
        private System.Windows.Forms.ComboBox cbDescription2userTextNum;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickSign3;
        private System.Windows.Forms.CheckBox chbSeznamCzPayClickSign2;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmySign3;
        private System.Windows.Forms.CheckBox chbSeznamCzShowFirmySign2;
        private System.Windows.Forms.CheckBox chbSeznamCzParamsGenerate;
        private System.Windows.Forms.CheckBox chbHeurekaCzParamsGenerate;
        private System.Windows.Forms.ComboBox cbHeurekaCzMaxPayValue;
        private System.Windows.Forms.Label lbMaxClickValue;
        private System.Windows.Forms.ComboBox cbHeurekaCzVideoURL;
        private System.Windows.Forms.Label lbVideoURL;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
        private System.Windows.Forms.CheckBox chbDescriptionTrim512;
        private System.Windows.Forms.TabPage tbHEUREKA;
        private System.Windows.Forms.ToolTip toolTip1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gbCategorySettings;
        private System.Windows.Forms.PictureBox hlpDescription;
        private System.Windows.Forms.PictureBox hlpCategory;
        private System.Windows.Forms.PictureBox hlpSelectToPresnt;
        private System.Windows.Forms.PictureBox hlpName;
        private System.Windows.Forms.PictureBox hlpSeznamCzParamsGenerate;
        private System.Windows.Forms.PictureBox hlpSeznamCzShowFirmy;
        private System.Windows.Forms.PictureBox hlpSeznamCzPayClick;
        private System.Windows.Forms.PictureBox hlpHeurekaCzParamsGenerate;
        private System.Windows.Forms.PictureBox hlpSeznamCzPayClickValue;
        private System.Windows.Forms.PictureBox hlpHeurekaCzVideoURL;
        private System.Windows.Forms.PictureBox hlpHeurekaCzPayClickValue;
        private System.Windows.Forms.Panel pnTopSeparator;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.Label lblSelectToPresent;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblUseAsCategoryName;
        private System.Windows.Forms.ComboBox comboIncludeCategorization;
        private System.Windows.Forms.CheckBox chbIncludeCategorization;
        private System.Windows.Forms.ComboBox comboIncludeDepartment;
        private System.Windows.Forms.CheckBox chbIncludeDepartment;
        private System.Windows.Forms.Label lblIncludeInPath;
        private System.Windows.Forms.Label label2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpSelectToPresentTitle;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpNameTitle;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDescriptionTitle;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpCategorySettingsTitle;
        private System.Windows.Forms.Label lblSubtitle;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel2;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel3;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpSeznamCzPayClickTitle;
        private System.Windows.Forms.RadioButton rbSeznamCzPayClickByFlag;
        private System.Windows.Forms.RadioButton rbSeznamCzPayClickAll;
        private System.Windows.Forms.Panel pnFlagsForSeznamCzPayClick;
        private System.Windows.Forms.Label lbSeznamCzShowFirmy;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpSeznamCzShowFirmyTitle;
        private System.Windows.Forms.Panel pnGeneral;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TabPage tbGOOGLE;
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel4;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel1;
        private System.Windows.Forms.PictureBox hlpAdwordsLabels;
        private System.Windows.Forms.ComboBox cbAddWordsLabels;
        private System.Windows.Forms.Label lAdwordsLabels;
        private System.Windows.Forms.RadioButton rbAdwordsFlags;
        private System.Windows.Forms.RadioButton rbAdwordsAll;
        private System.Windows.Forms.Panel pnAdwordsEnabledPanel;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledSign1;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledAction;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledSign3;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledTip;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledSign2;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledPreparing;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledSale;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledNew;
        private System.Windows.Forms.CheckBox chbAdwordsEnabledOnStore;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpGoogleAdwordsTitle;
        private System.Windows.Forms.PictureBox hlpGoogleAdwords;
        private System.Windows.Forms.PictureBox hlpAdwordsGroup;
        private System.Windows.Forms.ComboBox cbAdwordsGrouping;
        private System.Windows.Forms.Label lAdwordsGrouping;
        private System.Windows.Forms.PictureBox hlpAdwordsEnabled;

        /// <summary>
        /// Building the control does not fill the settings controls. LoadSettings has to be called
        /// separately to show the stored values.
        /// </summary>
        public ModuleControl()
        {
            // Both references are taken before InitializeComponent, so they are already set when
            // designer-created controls exist.
            _LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            _XmlFeedSettings = InstanceInfo.Infrastructure.BusinessCore.XmlFeedSettings;

            InitializeComponent();

            //datove strip
            Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip des = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip();
            // The data exchange strip is added to the existing toolbar. Its BeforeAction event
            // lets this control save before a strip button acts.
            toolStrip1.Items.Add(des);
            Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure structure = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure();
            des.BeforeAction += BeforeAction;

            // The strip is configured for full download, full upload and upload of changes, with
            // download of changes and sync turned off.
            structure.DownloadAll = true;
            structure.SyncType = "LAYOUT";
            structure.UploadAll = true;
            structure.UploadChanges = true;
            structure.DownloadChanges = false;
            structure.SyncEnabled = false;
            des.Infrastructure = InstanceInfo.Infrastructure;
            // LoadStrips runs only after Infrastructure has been assigned to the strip.
            des.LoadStrips(structure);
            UpdateGUI();
            // Disabled last so that nothing set during construction leaves the control marked as
            // changed.
            btnSaveChanges.Enabled = false;
        }

        /// <summary>
        /// Copies every stored value into its control. Settings stored as strings are mapped to
        /// radio buttons, checkbox sets or combo indexes.
        /// </summary>
        public void LoadSettings()
        {
            // Suppresses change marking while controls are set from code. The finally block clears
            // the flag again even if a step throws.
            eventsDisabled = true;
            try
            {

                // Restores the saved info panel layout before the settings values are shown.
                LoadUserSettings();

                chbHidden.Checked = _XmlFeedSettings.IncludeHidden;
                chbNullPrice.Checked = _XmlFeedSettings.IncludeNullPrice;
                chbPreparing.Checked = _XmlFeedSettings.IncludePreparing;
                chbSaleForbidden.Checked = _XmlFeedSettings.IncludeSaleForbidden;

                showTitleProperty();
                showDescriptionProperty();
                showTitleCategoryProperty();

                XmlFeedSettings.EnumLevelInclude enu = XmlFeedSettings.EnumLevelInclude.IFMORE;
                // The stored text is upper-cased before it is matched against the enum names. A
                // value that does not match, including an empty one, keeps the default
                // IFMORE instead of throwing from Enum.Parse.
                if (Enum.IsDefined(typeof(XmlFeedSettings.EnumLevelInclude), _XmlFeedSettings.IncludeDepartmentCategory.ToUpper()))
                    enu = (XmlFeedSettings.EnumLevelInclude)Enum.Parse(typeof(XmlFeedSettings.EnumLevelInclude), _XmlFeedSettings.IncludeDepartmentCategory.ToUpper());
                // The same enum mapping is applied to the department level here and to the
                // categorization level below, each with its own checkbox and combo pair.
                showLevelInclude(enu, chbIncludeDepartment, comboIncludeDepartment);

                enu = XmlFeedSettings.EnumLevelInclude.IFMORE;
                if (Enum.IsDefined(typeof(XmlFeedSettings.EnumLevelInclude), _XmlFeedSettings.IncludeCategorization.ToUpper()))
                    enu = (XmlFeedSettings.EnumLevelInclude)Enum.Parse(typeof(XmlFeedSettings.EnumLevelInclude), _XmlFeedSettings.IncludeCategorization.ToUpper());
                showLevelInclude(enu, chbIncludeCategorization, comboIncludeCategorization);

                chbIncludeRootCategory.Checked = _XmlFeedSettings.IncludeRootCategoryText;

                // Sets the pay-per-click radios and flag checkboxes, then the maximum value combo
                // below.
                showZboziczPayClickEnabled();
                // The digit at position 6 of the stored text picks the combo index, with 0x30
                // ('0') subtracted. For example, Number2 has '2' (0x32) there, and 0x32 - 0x30
                // gives index 2. Any text without Number selects index 0.
                if (_XmlFeedSettings.ZboziczPayClickValue.Contains("Number")) 
                    cbSeznamCzMaxPayValue.SelectedIndex = _XmlFeedSettings.ZboziczPayClickValue[6] - 0x30;
                else 
                    cbSeznamCzMaxPayValue.SelectedIndex = 0;

                // The comma list is matched exactly and case-sensitively. For example, Sale,New
                // checks chbSeznamCzShowFirmySale and chbSeznamCzShowFirmyNew and unchecks every
                // other matching checkbox.
                string[] checkArr = _XmlFeedSettings.ZboziczShowOnFirmyCz.Split(',');
                foreach (Control c in gbSeznamCzShowFirmy.Controls)
                {
                    // Only direct children of the group panel are visited. The type name must be
                    // exactly CheckBox, so subclasses are skipped.
                    if (c.GetType().Name == "CheckBox")
                    {
                        CheckBox chb = (CheckBox)c;
                        // Checkboxes whose names lack the prefix are left untouched.
                        if (chb.Name.Contains(CHB_SEZNAM_PAY_SHOW_FIRMY))
                            chb.Checked = isInArray(checkArr, chb.Name.Replace(CHB_SEZNAM_PAY_SHOW_FIRMY, string.Empty));
                    }
                }

                chbSeznamCzParamsGenerate.Checked = _XmlFeedSettings.ZboziczParametersEnabled;
                chbHeurekaCzParamsGenerate.Checked = _XmlFeedSettings.HeurekaczParametersEnabled;

                // Uses the same digit-at-position-6 rule as the Zbozi value, applied to the
                // Heureka pay-click combo.
                if (_XmlFeedSettings.HeurekaczPayClickValue.Contains("Number")) 
                    cbHeurekaCzMaxPayValue.SelectedIndex = _XmlFeedSettings.HeurekaczPayClickValue[6] - 0x30;
                else 
                    cbHeurekaCzMaxPayValue.SelectedIndex = 0;

                // The digit follows the four letters of Text. For example, Text3 gives '3' - 0x30,
                // which is index 3. Any other value selects index 0.
                if (_XmlFeedSettings.HeurekaczVideoURL.Contains("Text"))
                    cbHeurekaCzVideoURL.SelectedIndex = _XmlFeedSettings.HeurekaczVideoURL[4] - 0x30;
                else
                    cbHeurekaCzVideoURL.SelectedIndex = 0;

                showGoogleAdwordsEnabled();

                // Index 0 is the default and index 1 is keywords, so user texts are shifted up by
                // one. For example, Text2 gives 2 + 1, which is index 3.
                if (_XmlFeedSettings.GoogleAdwordsLabels.Contains("Text"))
                    cbAddWordsLabels.SelectedIndex = _XmlFeedSettings.GoogleAdwordsLabels[4] - 0x30 + 1;
                else
                {
                    // Lower-casing makes the keywords match case-insensitive. Unknown values fall
                    // back to index 0.
                    switch (_XmlFeedSettings.GoogleAdwordsLabels.ToLower())
                    {
                        case "keywords":
                            cbAddWordsLabels.SelectedIndex = 1;
                            break;
                        default:
                            cbAddWordsLabels.SelectedIndex = 0;
                            break;
                    }
                }

                // Indexes 1 and 2 are used by the two category levels, and user texts are shifted
                // by two. For example, Text1 gives 1 + 2, which is index 3.
                if (_XmlFeedSettings.GoogleAdwordsGrouping.Contains("Text"))
                    cbAdwordsGrouping.SelectedIndex = _XmlFeedSettings.GoogleAdwordsGrouping[4] - 0x30 + 2;
                else
                {
                    // Matched case-insensitively after lower-casing. Any unrecognised grouping
                    // selects index 0.
                    switch (_XmlFeedSettings.GoogleAdwordsGrouping.ToLower())
                    {
                        case "firstlevelcategory":
                            cbAdwordsGrouping.SelectedIndex = 1;
                            break;
                        case "lastlevelcategory":
                            cbAdwordsGrouping.SelectedIndex = 2;
                            break;
                        default:
                            cbAdwordsGrouping.SelectedIndex = 0;
                            break;
                    }
                }

            }
            finally
            {
                // Runs whether loading finished or threw, so later user edits mark the control as
                // changed again.
                eventsDisabled = false;
            }
        }

        /// <summary>
        /// The value all, in any letter case, selects the All radio. Anything else is treated as a
        /// comma list of flags.
        /// </summary>
        private void showZboziczPayClickEnabled()
        {
            // In the all case the flags panel is disabled and its checkboxes keep whatever state
            // they had.
            if (_XmlFeedSettings.ZboziczPayClickEnabled.ToLower() == "all")
            {
                rbSeznamCzPayClickAll.Checked = true;
                pnFlagsForSeznamCzPayClick.Enabled = false;
            }
            else
            {
                pnFlagsForSeznamCzPayClick.Enabled = true;
                rbSeznamCzPayClickByFlag.Checked = true;
                // Each pay-click checkbox is checked only if its name without the prefix appears
                // exactly in this list.
                string[] checkArr = _XmlFeedSettings.ZboziczPayClickEnabled.Split(',');

                foreach (Control c in pnFlagsForSeznamCzPayClick.Controls)
                {
                    if (c.GetType().Name == "CheckBox")
                    {
                        CheckBox chb = (CheckBox)c;
                        if (chb.Name.Contains(CHB_SEZNAM_PAY_CLICK_PREFIX))
                            chb.Checked = isInArray(checkArr, chb.Name.Replace(CHB_SEZNAM_PAY_CLICK_PREFIX, string.Empty));
                    }
                }
            }

            // Called after both branches, so the dependent controls follow the radio state that
            // was just set.
            setupSeznamCzPayClickControls();
        }

        /// <summary>
        /// Works the same way as the pay-click version, using the AdWords panel, radios and prefix.
        /// </summary>
        private void showGoogleAdwordsEnabled()
        {
            // all, in any letter case, disables the flag panel. Any other text is split on commas
            // and matched against the checkbox name suffixes.
            if (_XmlFeedSettings.GoogleAdwordsEnabled.ToLower() == "all")
            {
                rbAdwordsAll.Checked = true;
                pnAdwordsEnabledPanel.Enabled = false;
            }
            else
            {
                pnAdwordsEnabledPanel.Enabled = true;
                rbAdwordsFlags.Checked = true;
                string[] checkArr = _XmlFeedSettings.GoogleAdwordsEnabled.Split(',');

                foreach (Control c in pnAdwordsEnabledPanel.Controls)
                {
                    if (c.GetType().Name == "CheckBox")
                    {
                        CheckBox chb = (CheckBox)c;
                        if (chb.Name.Contains(CHB_GOOGLE_ADWORDS_ENABLED))
                            chb.Checked = isInArray(checkArr, chb.Name.Replace(CHB_GOOGLE_ADWORDS_ENABLED, string.Empty));
                    }
                }
            }

            // Called for both the all case and the flags case.
            setupGoogleAdwordsEnabledControls();
        }

        public void ShowSettingsTab(int tabID)
        {
        }

        /// <summary>
        /// Called when a setting changes. It enables saving unless LoadSettings is currently
        /// filling the controls.
        /// </summary>
        public void SettingsOnTabChanged()
        {
            if (!eventsDisabled)
                btnSaveChanges.Enabled = true;
        }

        /// <summary>
        /// Clears the pending-change state without saving anything.
        /// </summary>
        public void SettingsOnTabNotChanged()
        {
            btnSaveChanges.Enabled = false;
        }

        /// <summary>
        /// Handles clicks on the data exchange strip before its action runs. When changes are
        /// pending, it saves them without asking if the clicked button is tsSync, tsUploadAll or
        /// tsUploadChanges.
        /// </summary>
        private void BeforeAction(object sender, EventArgs e)
        {
            // btnSaveChanges.Enabled doubles as the unsaved-changes flag, so nothing is saved when
            // there are no pending edits.
            if (sender != null && sender is ToolStripButton && btnSaveChanges.Enabled)
            {
                if (((sender as ToolStripButton).Name == "tsSync")
                    || ((sender as ToolStripButton).Name == "tsUploadAll")
                    || ((sender as ToolStripButton).Name == "tsUploadChanges")
                    )
                {
                    SaveSettings(true);
                }
            }
        }

        /// <summary>
        /// Resets the user text combo to disabled at index 0, then selects the radio matching the
        /// stored category title source. An unknown value checks no radio.
        /// </summary>
        private void showTitleCategoryProperty()
        {
            cbCategory2userTextNum.Enabled = false;
            cbCategory2userTextNum.SelectedIndex = 0;
            // The match is exact and case-sensitive. Only MetaTitle, Name and Text1 to Text5 are
            // recognised.
            switch (_XmlFeedSettings.TitleCategoryProperty)
            {
                case "MetaTitle":
                    rbCategory2MetaTitle.Checked = true;
                    break;
                case "Name":
                    rbCategory2Name.Checked = true;
                    break;
                case "Text1":
                case "Text2":
                case "Text3":
                case "Text4":
                case "Text5":
                    cbCategory2userTextNum.Enabled = true;
                    rbCategory2UserText.Checked = true;
                    try
                    {
                        // 49 is the code of '1', so Text1 gives index 0 and Text3 gives 51 - 49 =
                        // 2. If the combo has fewer items, the exception is swallowed and index 0
                        // stays selected.
                        cbCategory2userTextNum.SelectedIndex = _XmlFeedSettings.TitleCategoryProperty[4] - 49;
                    }
                    catch
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the description source and the 512 trim option. The trim checkbox is enabled only
        /// for the plain-text description.
        /// </summary>
        private void showDescriptionProperty()
        {
            cbDescription2userTextNum.SelectedIndex = 0;
            chbDescriptionTrim512.Enabled = false;
            cbDescription2userTextNum.Enabled = false;
            // The 512 marker is removed before matching, so Description_PlainText512 still selects
            // the plain description radio. The marker is read again at the end.
            switch (_XmlFeedSettings.DescriptionProperty.Replace("512", string.Empty))
            {
                case "Description_PlainText":
                    rbDescription2Description.Checked = true;
                    chbDescriptionTrim512.Enabled = true;
                    break;
                case "MetaDescription":
                    rbDescription2MetaDesc.Checked = true;
                    break;
                case "EnhancedDescription":
                    chbDescriptionTrim512.Enabled = false;
                    rbDescription2EnhancedDesc.Checked = true;
                    break;
                case "Text1":
                case "Text2":
                case "Text3":
                case "Text4":
                case "Text5":
                    chbDescriptionTrim512.Enabled = false;
                    cbDescription2userTextNum.Enabled = true;
                    rbDescription2UserText.Checked = true;
                    try
                    {
                        // Reads the digit at position 4 of the stored text, where the 512 marker
                        // would only follow. For example, Text2 gives '2' - 49, which is index 1.
                        cbDescription2userTextNum.SelectedIndex = _XmlFeedSettings.DescriptionProperty[4] - 49;
                    }
                    catch
                    {
                    }
                    break;
            }

            // Set whatever source was chosen, so a stored 512 marker shows as checked even when
            // the checkbox is disabled.
            chbDescriptionTrim512.Checked = _XmlFeedSettings.DescriptionProperty.Contains("512");
        }

        /// <summary>
        /// Maps the stored product title source to the name radios. Unknown values leave the radios
        /// as they were and the user text combo disabled at index 0.
        /// </summary>
        private void showTitleProperty()
        {
            cbName2userTextNum.Enabled = false;
            cbName2userTextNum.SelectedIndex = 0;
            switch (_XmlFeedSettings.TitleProperty)
            {
                case "MetaTitle":
                    // The stored value MetaTitle is shown by the rbName2Caption radio.
                    rbName2Caption.Checked = true;
                    break;
                case "Name":
                    rbName2Name.Checked = true;
                    break;
                case "Text1":
                case "Text2":
                case "Text3":
                case "Text4":
                case "Text5":
                    rbName2UserText.Checked = true;
                    cbName2userTextNum.Enabled = true;
                    try
                    {
                        // Uses the same digit-at-position-4 rule as the category title. For
                        // example, Text5 gives 53 - 49, which is index 4. Out-of-range selections
                        // are swallowed.
                        cbName2userTextNum.SelectedIndex = _XmlFeedSettings.TitleProperty[4] - 49;
                    }
                    catch
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows one level-include setting on a checkbox and combo pair. LoadSettings uses it for
        /// both department and categorization.
        /// </summary>
        private void showLevelInclude(XmlFeedSettings.EnumLevelInclude levelinclude, CheckBox checkBox, ComboBox combo)
        {
            // Index 0 means always and index 1 means only if filled. NEVER clears the
            // checkbox and disables the combo, leaving it at index 0.
            switch (levelinclude)
            {
                case XmlFeedSettings.EnumLevelInclude.ALWAYS:
                    checkBox.Checked = true;
                    combo.SelectedIndex = 0;
                    combo.Enabled = true;
                    break;
                case XmlFeedSettings.EnumLevelInclude.IFMORE:
                    checkBox.Checked = true;
                    combo.SelectedIndex = 1;
                    combo.Enabled = true;
                    break;
                case XmlFeedSettings.EnumLevelInclude.NEVER:
                    checkBox.Checked = false;
                    combo.SelectedIndex = 0;
                    combo.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// A linear search with exact, case-sensitive string equality. An empty array returns
        /// false.
        /// </summary>
        private bool isInArray(string[] array, string value)
        {
            foreach (string item in array)
            {
                if (item == value)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// With force false, settings are stored only when changes are pending and the user answers
        /// Yes. With force true, both checks are skipped.
        /// </summary>
        public void SaveSettings(bool force)
        {
            // The layout of the info panels is saved on every call, even when the settings
            // themselves are not saved.
            SaveUserSettings();
            // When there are no pending changes and the call is not forced, the method returns
            // without saving.
            if (!force)
            {
                if (btnSaveChanges.Enabled)
                {
                    string msg = getText("msgQuerySaveChanges");
                    string caption = getText("captionQuerySaveChanges");
                    if (MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                }
                else
                    return;
            }

            // Persists the shared settings object that the show methods read from.
            _XmlFeedSettings.Save(true);

            // Clears the pending-change state after a successful save.
            btnSaveChanges.Enabled = false;
        }

        /// <summary>
        /// Restores only the property paths listed in _SaveProperties onto this control.
        /// </summary>
        private void LoadUserSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, string.Empty, _SaveProperties);
        }

        /// <summary>
        /// Called with no property list, unlike LoadUserSettings.
        /// </summary>
        private void SaveUserSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, string.Empty);
        }
    }
}
