/*
 * The partial ModuleControl fills its captions, combo items and tooltips from localized text, then
 * loads the stored settings and applies the theme. After that, each user edit is turned into a
 * string or flag on the shared _XmlFeedSettings object, and most handlers then call
 * SettingsOnTabChanged. Most handlers, or the accept and generate helpers they call, return early
 * while eventsDisabled is set, so filling controls from code does not write values back. Groups of
 * flag checkboxes are turned into comma-separated lists built from the checkbox names. Saving goes
 * through SaveSettings(true), either from the save button or from the save-text event, and the
 * save-text event also clears the system cache.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.XMLFeedsModule.Properties;
using Quaretix.InShop.BusinessLayer;
using System.Text.RegularExpressions;

namespace Quaretix.InShop.Designer.Modules.XMLFeedsModule {
    public partial class ModuleControl : UserControl {

        // Methods
        private void UpdateGUI() {
            // LOCALIZED TEXTS
            this.tpMain.Text = this.getText("tpMain");

            // All four info panels get the infrastructure's language manager, but only infoPanel1
            // gets a caption here.
            infoPanel1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            infoPanel2.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            infoPanel3.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            infoPanel4.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            infoPanel1.Text = this.getText("infoPanelText");
            // The caption and the tooltip share one string, looked up by a numeric id in the
            // language manager rather than by a key through getText.
            this.btnSaveChanges.Text = this.btnSaveChanges.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(3125);

            //*********************************
            tpGeneral.Text = getText ("tabGeneralCaption");
            tbZBOZICZ.Text = getText ("tabSpecialsCaption");
            tbHEUREKA.Text = getText ("tbHeurekaCzCaption");
            chbHeurekaCzParamsGenerate.Text = getText ("chbParamsGenerate");
            lbMaxClickValue.Text = getText ("maxPayValue");
            lbVideoURL.Text = getText ("videoURL");

            // Item 0 means "not defined". Items 1 to n are renamed to the "myNumber" text followed
            // by their index, so item 2 shows the prefix plus "2". This matches
            // cbHeurekaCzMaxPayValue_SelectedIndexChanged, which stores "Number" + index. The loop
            // only renames items that already exist, so the item count comes from the designer.
            cbHeurekaCzMaxPayValue.Items[0] = getText ("notDefined");
            for (int i = 1; i < cbHeurekaCzMaxPayValue.Items.Count; i++)
                cbHeurekaCzMaxPayValue.Items[i] = getText ("myNumber") + i;
            // The same scheme as above, but with the "myText" prefix, to match "Text" + index in
            // cbHeurekaCzVideoURL_SelectedIndexChanged.
            cbHeurekaCzVideoURL.Items[0] = getText ("notDefined");
            for (int i = 1; i < cbHeurekaCzVideoURL.Items.Count; i++)
                cbHeurekaCzVideoURL.Items[i] = getText ("myText") + i;

            // This assigns the caption of the same tab a second time. Because it runs later, the
            // "tbZboziCzCaption" text is the one shown.
            tbZBOZICZ.Text = getText ("tbZboziCzCaption");
            // The list is cleared and rebuilt, so running UpdateGUI again does not add items
            // twice. It ends up with 8 entries: three fixed ones at indexes 0 to 2, then user
            // texts 1 to 5 at indexes 3 to 7.
            cbAdwordsGrouping.Items.Clear ();
            cbAdwordsGrouping.Items.Add (getText ("notDefined"));
            cbAdwordsGrouping.Items.Add (getText ("FirstLevelCategory"));
            cbAdwordsGrouping.Items.Add (getText ("LastLevelCategory"));
            for (int i = 1; i <= 5; i++)
                cbAdwordsGrouping.Items.Add (getText ("myText") + i);
            // It is rebuilt the same way, with two fixed entries and then five user texts, for 7
            // items in all (indexes 2 to 6 are texts 1 to 5).
            cbAddWordsLabels.Items.Clear ();
            cbAddWordsLabels.Items.Add (getText ("notDefined"));
            cbAddWordsLabels.Items.Add (getText ("Keywords"));
            for (int i = 1; i <= 5; i++)
                cbAddWordsLabels.Items.Add (getText ("myText") + i);

            gbSeznamCzPayClick.Text = getText ("gbPayClickCaption");
            gbSeznamCzShowFirmy.Text = getText ("gbShowFirmyCaption");

            // Only the captions are localized here. The generate methods build the stored flags
            // from the controls' Name, not their Text, so captions can change without changing the
            // saved values.
            chbSeznamCzPayClickSign1.Text = getText ("myBit") + " 1";
            chbSeznamCzPayClickSign2.Text = getText ("myBit") + " 2";
            chbSeznamCzPayClickSign3.Text = getText ("myBit") + " 3";
            chbSeznamCzPayClickAction.Text = getText ("actionBit");
            chbSeznamCzPayClickNew.Text = getText ("newBit");
            chbSeznamCzPayClickOnStore.Text = getText ("onStockBit");
            chbSeznamCzPayClickPreparing.Text = getText ("preparingBit");
            chbSeznamCzPayClickSale.Text = getText ("saleBit");
            chbSeznamCzPayClickTip.Text = getText ("tipBit");

            chbSeznamCzShowFirmySign1.Text = getText ("myBit") + " 1";
            chbSeznamCzShowFirmySign2.Text = getText ("myBit") + " 2";
            chbSeznamCzShowFirmySign3.Text = getText ("myBit") + " 3";
            chbSeznamCzShowFirmyAction.Text = getText ("actionBit");
            chbSeznamCzShowFirmyNew.Text = getText ("newBit");
            chbSeznamCzShowFirmyOnStore.Text = getText ("onStockBit");
            chbSeznamCzShowFirmyPreparing.Text = getText ("preparingBit");
            chbSeznamCzShowFirmySale.Text = getText ("saleBit");
            chbSeznamCzShowFirmyTip.Text = getText ("tipBit");

            tbGOOGLE.Text = getText ("tbGoogleCaption");
            chbAdwordsEnabledSign1.Text = getText ("myBit") + " 1";
            chbAdwordsEnabledSign2.Text = getText ("myBit") + " 2";
            chbAdwordsEnabledSign3.Text = getText ("myBit") + " 3";
            chbAdwordsEnabledAction.Text = getText ("actionBit");
            chbAdwordsEnabledNew.Text = getText ("newBit");
            chbAdwordsEnabledOnStore.Text = getText ("onStockBit");
            chbAdwordsEnabledPreparing.Text = getText ("preparingBit");
            chbAdwordsEnabledSale.Text = getText ("saleBit");
            chbAdwordsEnabledTip.Text = getText ("tipBit");
            gpGoogleAdwordsTitle.Text = getText ("AdwordsTitle");
            lAdwordsGrouping.Text = getText ("AdwordsGrouping");
            lAdwordsLabels.Text = getText ("AdwordsLabels");
            rbAdwordsFlags.Text = getText ("AdwordsEnabledOnlyFlag");
            rbAdwordsAll.Text = getText ("AdwordsEnabledAll");

            //**************************

            cbSeznamCzMaxPayValue.Items[0] = getText ("notDefined");
            // This is the same index-to-number naming as the Heureka combo, and it pairs with
            // cbSeznamCzMaxPayValue_SelectedIndexChanged.
            for (int i = 1; i < cbSeznamCzMaxPayValue.Items.Count; i++ )
                cbSeznamCzMaxPayValue.Items[i] = getText ("myNumber") + i;
            lbSeznamCzMaxPayValue.Text = getText ("maxPayValue");
            chbSeznamCzParamsGenerate.Text = getText ("chbParamsGenerate");

            gpSelectToPresentTitle.Text = getText ("gbToPresent");
            chbHidden.Text = getText ("includeHidden");
            chbSaleForbidden.Text = getText ("includeSaleForbidden");
            chbPreparing.Text = getText ("includePreparing");
            chbNullPrice.Text = getText ("includeNullPrice");

            gpNameTitle.Text = getText ("gbName");
            rbName2Name.Text = getText ("itemName");
            rbName2Caption.Text = getText ("itemCaption");
            rbName2UserText.Text = getText ("userText");
            // There is no "not defined" entry here, so item i shows number i + 1. This matches
            // acceptTitleProperty, which stores "Text" + (SelectedIndex + 1).
            for (int i = 0; i < cbName2userTextNum.Items.Count; i++)
                cbName2userTextNum.Items[i] = getText ("myText") + (i + 1);
            this.chbIncludeRootCategory.Text = getText ("includeRootCategory");

            gpDescriptionTitle.Text = getText ("gbDescription");
            rbDescription2Description.Text = getText ("description");
            rbDescription2EnhancedDesc.Text = getText ("enhancedDescription");
            rbDescription2MetaDesc.Text = getText ("metaDescription");
            rbDescription2UserText.Text = getText ("userText");
            for (int i = 0; i < cbDescription2userTextNum.Items.Count; i++)
                cbDescription2userTextNum.Items[i] = getText ("myText") + (i + 1);
            chbDescriptionTrim512.Text = getText ("chbDescriptionTrim512");

            gpCategorySettingsTitle.Text = getText ("gpCategorySettingsTitle");
            rbCategory2Name.Text = getText ("categoryName");
            rbCategory2MetaTitle.Text = getText ("categoryTitle");
            rbCategory2UserText.Text = getText ("userText");
            for (int i = 0; i < cbCategory2userTextNum.Items.Count; i++)
                cbCategory2userTextNum.Items[i] = getText ("myText") + (i + 1);

            // Tooltips go through getPlainText, so HTML tags in the localized help strings are
            // turned into line breaks or removed before they are shown.
            toolTip1.SetToolTip (hlpCategory, this.getPlainText ("hlpCategory"));
            toolTip1.SetToolTip (hlpDescription, this.getPlainText ("hlpDescription"));
            toolTip1.SetToolTip (hlpHeurekaCzParamsGenerate, this.getPlainText ("hlpHeurekaCzParamsGenerate"));
            toolTip1.SetToolTip (hlpName, this.getPlainText ("hlpName"));
            toolTip1.SetToolTip (hlpSelectToPresnt, this.getPlainText ("hlpSelectToPresnt"));
            toolTip1.SetToolTip (hlpSeznamCzParamsGenerate, this.getPlainText ("hlpSeznamCzParamsGenerate"));
            toolTip1.SetToolTip (hlpSeznamCzPayClick, this.getPlainText ("hlpSeznamCzPayClick"));
            toolTip1.SetToolTip (hlpSeznamCzShowFirmy, this.getPlainText ("hlpSeznamCzShowFirmy"));
            toolTip1.SetToolTip (hlpSeznamCzPayClickValue, getPlainText ("hlpSeznamCzPayClickValue"));
            toolTip1.SetToolTip (hlpHeurekaCzPayClickValue, getPlainText ("hlpHeurekaCzPayClickValue"));
            toolTip1.SetToolTip (hlpHeurekaCzVideoURL, getPlainText ("hlpHeurekaCzVideoURL"));

            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("XmlFeeds", this);

            // Settings are loaded only after every combo has its items, including the AdWords
            // lists that were rebuilt above.
            LoadSettings ();

            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// The settings are saved first and the cache is cleared afterwards. If clearing the cache
        /// throws, the exception is logged and swallowed, so the save stays done and no exception
        /// leaves this handler.
        /// </summary>
        private void ModuleControl_SaveTextEvent(object sender) {
            SaveSettings (true);
            // updatni cache se systemovy

            try {
                InstanceInfo.Infrastructure.CacheManager.ClearCache();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException (ex, InstanceInfo.Infrastructure);
            }
        }

        private void ModuleControl_DataChangedEvent(object sender) {
            // Any data change enables the save button. Nothing in this part of the class disables
            // it again.
            this.btnSaveChanges.Enabled = true;
        }
        

        /// <summary>
        /// Maps the chosen name source to a property name: "Name", "MetaTitle" or "Text" +
        /// (SelectedIndex + 1). For example, choosing the third user text (index 2) gives "Text3".
        /// With no combo selection, SelectedIndex is -1 and the result is "Text0".
        /// </summary>
        private void acceptTitleProperty() {
            if (eventsDisabled) return;
            // The combo is disabled first and re-enabled only in the user-text branch, so it can
            // be used only while that option is chosen. This step is skipped while eventsDisabled
            // is set.
            cbName2userTextNum.Enabled = false;

            if (rbName2Name.Checked)
                _XmlFeedSettings.TitleProperty = "Name";
            else if (rbName2Caption.Checked)
                _XmlFeedSettings.TitleProperty = "MetaTitle";
            else {
                _XmlFeedSettings.TitleProperty = "Text" + (cbName2userTextNum.SelectedIndex + 1).ToString ();
                cbName2userTextNum.Enabled = true;
            }
            SettingsOnTabChanged ();
        }

        private void acceptDescriptionProperty() {
            // This runs before the eventsDisabled check, so the trim checkbox is enabled even
            // while events are off. Because of that, the Enabled test two lines below is always
            // true and the suffix depends only on Checked.
            chbDescriptionTrim512.Enabled = true;
            if (eventsDisabled) return;
            cbDescription2userTextNum.Enabled = false;
            // The suffix is added to whichever source is chosen. For example, meta description
            // with trim checked gives "MetaDescription512", and user text 2 with trim checked
            // gives "Text2512".
            string trim = (chbDescriptionTrim512.Enabled && chbDescriptionTrim512.Checked) ? "512" : string.Empty;
            if (rbDescription2Description.Checked) {
                _XmlFeedSettings.DescriptionProperty = "Description_PlainText" + trim;
            } else if (rbDescription2MetaDesc.Checked) {
                _XmlFeedSettings.DescriptionProperty = "MetaDescription" + trim;
            } else if (rbDescription2EnhancedDesc.Checked)
                _XmlFeedSettings.DescriptionProperty = "EnhancedDescription" + trim;
            else {
                _XmlFeedSettings.DescriptionProperty = "Text" + (cbDescription2userTextNum.SelectedIndex + 1).ToString () + trim;
                cbDescription2userTextNum.Enabled = true;
            }
            SettingsOnTabChanged ();
        }

        /// <summary>
        /// This follows the same pattern as acceptTitleProperty but writes TitleCategoryProperty
        /// and has no trim suffix.
        /// </summary>
        private void acceptTitleCategoryProperty() {
            if (eventsDisabled) return;
            cbCategory2userTextNum.Enabled = false;
            if (rbCategory2Name.Checked) {
                _XmlFeedSettings.TitleCategoryProperty = "Name";
            } else if (rbCategory2MetaTitle.Checked)
                _XmlFeedSettings.TitleCategoryProperty = "MetaTitle";
            else {
                _XmlFeedSettings.TitleCategoryProperty = "Text" + (cbCategory2userTextNum.SelectedIndex + 1).ToString ();
                cbCategory2userTextNum.Enabled = true;
            }
            SettingsOnTabChanged ();
        }

        private void addStringList(ref string result, string value) {
            // The first value is stored without a comma and later values are added after a comma.
            // For example, "" then "Sign1" then "Action" gives "Sign1,Action".
            // SettingsOnTabChanged runs on every append, so one generate call fires it once per
            // checked box plus once at its own end.
            result = result == string.Empty ? value : result + "," + value;
            SettingsOnTabChanged ();
        }

        /// <summary>
        /// If "all" is chosen, the string is "all". Otherwise it is the comma list of the checked
        /// flag boxes in the panel, each with its prefix removed, in the order of the panel's
        /// Controls collection. If no box is checked, it is the empty string.
        /// </summary>
        private void generatePayClick () {
            string state = string.Empty;

            if (rbSeznamCzPayClickAll.Checked) {
                state = "all";
            } else {
                foreach (Control cntrl in this.pnFlagsForSeznamCzPayClick.Controls) {
                    // Comparing the exact type name means only plain CheckBox instances count;
                    // subclasses have a different name. Only direct children of the panel are
                    // visited.
                    if (cntrl.GetType().Name == "CheckBox") {
                        CheckBox chb = (CheckBox)cntrl;
                        if (chb.Checked && chb.Name.Contains(CHB_SEZNAM_PAY_CLICK_PREFIX))
                            this.addStringList(ref state, chb.Name.Replace(CHB_SEZNAM_PAY_CLICK_PREFIX, string.Empty));
                    }
                }
            }
            _XmlFeedSettings.ZboziczPayClickEnabled = state;

            this.SettingsOnTabChanged();
        }
        /// <summary>
        /// This builds the AdWords flag string the same way as generatePayClick, but from
        /// rbAdwordsAll, pnAdwordsEnabledPanel and the CHB_GOOGLE_ADWORDS_ENABLED prefix.
        /// </summary>
        private void generateAdwordsEnabled()
        {
            string state = string.Empty;

            if (rbAdwordsAll.Checked)
            {
                state = "all";
            }
            else
            {
                foreach (Control cntrl in this.pnAdwordsEnabledPanel.Controls)
                {
                    if (cntrl.GetType().Name == "CheckBox")
                    {
                        CheckBox chb = (CheckBox)cntrl;
                        if (chb.Checked && chb.Name.Contains(CHB_GOOGLE_ADWORDS_ENABLED))
                            this.addStringList(ref state, chb.Name.Replace(CHB_GOOGLE_ADWORDS_ENABLED, string.Empty));
                    }
                }
            }
            _XmlFeedSettings.GoogleAdwordsEnabled = state;

            this.SettingsOnTabChanged();
        }

        /// <summary>
        /// There is no "all" option here, so the value is always the comma list from the group
        /// box's checked boxes, or empty if none are checked.
        /// </summary>
        private void generateShowFirmy() {
            string state = string.Empty;

            foreach (Control cntrl in this.gbSeznamCzShowFirmy.Controls) {
                if (cntrl.GetType().Name == "CheckBox") {
                    CheckBox chb = (CheckBox)cntrl;
                    if (chb.Checked && chb.Name.Contains(CHB_SEZNAM_PAY_SHOW_FIRMY))
                        this.addStringList (ref state, chb.Name.Replace (CHB_SEZNAM_PAY_SHOW_FIRMY, string.Empty));
                }
            }
            _XmlFeedSettings.ZboziczShowOnFirmyCz = state;

            this.SettingsOnTabChanged ();
        }

        /// <summary>
        /// When the option is off, the result is NEVER whatever the combo shows. When it is on,
        /// index 1 gives IFMORE, and index 0 or any other value, including -1 for no selection,
        /// gives ALWAYS.
        /// </summary>
        private XmlFeedSettings.EnumLevelInclude acceptLevelIncluded (bool isEnabled, int comboIndex) {
            if (isEnabled) {
                switch (comboIndex) {
                    case 0: return XmlFeedSettings.EnumLevelInclude.ALWAYS;

                    case 1: return XmlFeedSettings.EnumLevelInclude.IFMORE;

                    default:
                        return XmlFeedSettings.EnumLevelInclude.ALWAYS;

                }
            } else 
                return XmlFeedSettings.EnumLevelInclude.NEVER;
        }

        private void pnlClientArea_Paint(object sender, PaintEventArgs e) {
            // The gradient covers the ModuleControl's own ClientRectangle, not the bounds of the
            // panel being painted. The brush is disposed by the using block after each paint.
            ColorElementData data = ThemeColorManager.GetColorElementData(ColorElement.SlimGradientPanel);
            using (LinearGradientBrush brush2 = new LinearGradientBrush(this.ClientRectangle, data.FirstColor, data.SecondColor, data.GradientAngle)) {
                e.Graphics.FillRectangle(brush2, this.ClientRectangle);
            }
        }

        private void btnSaveChanges_Click(object sender, EventArgs e) {
            SaveSettings(true);
        }

        private void pnlDescription_Paint(object sender, PaintEventArgs e) {
            // An angle of 0 makes a horizontal gradient, from a lightened system control color to
            // transparent.
            using (LinearGradientBrush brush = new LinearGradientBrush(base.ClientRectangle, ControlPaint.LightLight(System.Drawing.SystemColors.ControlLight), System.Drawing.Color.Transparent, 0f)) {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
        }

        private string getText(string key) {
            // If there is no language manager or no selected language, every caption becomes
            // empty. Keys are looked up as "ModuleControl." + key in the "XMLFeeds" section.
            if (this._LanguageManager != null && this._LanguageManager.SelectedLanguage != null) {
                return _LanguageManager.GetString("XMLFeeds", "ModuleControl." + key);
            }
            return string.Empty;
        }

        private string getPlainText(string key) {
            string text = this.getText (key);

            // Text without "<" is returned unchanged. "\n<br>" is replaced before the bare "<br>",
            // so a break that already has a newline in front is not doubled.
            if (!string.IsNullOrEmpty (text) && text.Contains ("<")) {
                text = text.Replace ("\n<br>", "\n");
                text = text.Replace ("<br>", "\n");
                text = text.Replace ("</p>", "\n");
                // The non-greedy pattern removes each remaining tag, including tags that span
                // lines. For example, "<p>Hi</p><br>" becomes "<p>Hi\n\n" after the replacements,
                // then "Hi\n\n" here, and finally "Hi" after the trailing newlines are trimmed.
                text = Regex.Replace (text, "<(.|\\n)*?>", string.Empty);
                while (!string.IsNullOrEmpty (text) && text.EndsWith ("\n"))
                    text = text.Substring (0, text.Length -1);
            }
            return text;
        }

        #region EventHandlers

        /// <summary>
        /// Radio buttons raise CheckedChanged both when checked and when unchecked.
        /// acceptTitleProperty reads the current state of the whole group, so either call stores
        /// the same value.
        /// </summary>
        private void rbName2UserText_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            acceptTitleProperty ();
        }

        private void rbName2Caption_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            acceptTitleProperty ();
        }

        /// <summary>
        /// There is no guard here, but acceptTitleProperty checks eventsDisabled itself.
        /// </summary>
        private void rbName2Name_CheckedChanged(object sender, EventArgs e) {
            acceptTitleProperty ();
        }

        private void chbHidden_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // The sender is cast to CheckBox, so this handler can only be attached to checkboxes.
            // The same holds for the other handlers that cast their sender.
            _XmlFeedSettings.IncludeHidden = ((CheckBox)sender).Checked;
            SettingsOnTabChanged ();
        }

        private void chbSaleForbinden_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeSaleForbidden = ((CheckBox)sender).Checked;
            SettingsOnTabChanged ();
        }

        private void chbPreparing_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludePreparing = ((CheckBox)sender).Checked;
            SettingsOnTabChanged ();
        }

        private void chbNullPrice_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeNullPrice = ((CheckBox)sender).Checked;
            SettingsOnTabChanged ();
        }

        private void cbName2userTextNum_SelectedIndexChanged(object sender, EventArgs e) {
            acceptTitleProperty ();
        }

        private void rbDescription2Description512_CheckedChanged(object sender, EventArgs e) {
            // Each description control recomputes the whole property, so the source choice and the
            // trim suffix stay consistent whichever control changed.
            acceptDescriptionProperty ();
        }

        private void rbDescription2MetaDesc_CheckedChanged(object sender, EventArgs e) {
            acceptDescriptionProperty ();
        }

        private void rbDescription2EnhancedDesc_CheckedChanged(object sender, EventArgs e) {
            acceptDescriptionProperty ();
        }

        private void rbDescription2UserText_CheckedChanged(object sender, EventArgs e) {
            acceptDescriptionProperty ();
        }

        private void cbDescription2userTextNum_SelectedIndexChanged(object sender, EventArgs e) {
            acceptDescriptionProperty ();
        }

        private void rbCategory2Name_CheckedChanged(object sender, EventArgs e) {
            // These handlers have no guard of their own; acceptTitleCategoryProperty performs the
            // eventsDisabled check.
            acceptTitleCategoryProperty ();
        }

        private void rbCategory2MetaTitle_CheckedChanged(object sender, EventArgs e) {
            acceptTitleCategoryProperty ();
        }

        private void rbCategory2UserText_CheckedChanged(object sender, EventArgs e) {
            acceptTitleCategoryProperty ();
        }

        private void cbCategory2userTextNum_SelectedIndexChanged(object sender, EventArgs e) {
            acceptTitleCategoryProperty ();
        }

        private void rbIncludeDepartmentAlways_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // The enum name is stored as text, in the same form that the combo and checkbox
            // handlers further down produce through acceptLevelIncluded.
            _XmlFeedSettings.IncludeDepartmentCategory = XmlFeedSettings.EnumLevelInclude.ALWAYS.ToString();
            SettingsOnTabChanged ();
        }

        private void rbIncludeDepartmentIfMore_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeDepartmentCategory = XmlFeedSettings.EnumLevelInclude.IFMORE.ToString ();
            SettingsOnTabChanged ();
        }

        private void rbIncludeDepartmentNever_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeDepartmentCategory = XmlFeedSettings.EnumLevelInclude.NEVER.ToString ();
            SettingsOnTabChanged ();
        }

        private void rbIncludeCategarizationAlways_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeCategorization = XmlFeedSettings.EnumLevelInclude.ALWAYS.ToString ();
            SettingsOnTabChanged ();
        }

        private void rbIncludeCategarizationIfMore_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeCategorization = XmlFeedSettings.EnumLevelInclude.IFMORE.ToString ();
            SettingsOnTabChanged ();
        }

        private void rbIncludeCategarizationNever_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeCategorization = XmlFeedSettings.EnumLevelInclude.NEVER.ToString ();
            SettingsOnTabChanged ();
        }

        private void chbIncludeRootCategory_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeRootCategoryText = ((CheckBox)sender).Checked;
            SettingsOnTabChanged ();
        }

        private void chbSeznamCzPayClickMyBit1_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // Whichever flag changed, generatePayClick rebuilds the whole list from every box in
            // the panel.
            generatePayClick ();
        }

        private void chbSeznamCzPayClickMyBit2_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void chbSeznamCzPayClickMyBit3_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void chbSeznamCzPayClickAction_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void chbSeznamCzPayClickTip_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void chbSeznamCzPayClickPreparing_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void chbSeznamCzPayClickSale_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void chbSeznamCzPayClickOnStock_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void chbSeznamCzPayClickNew_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void cbSeznamCzMaxPayValue_SelectedIndexChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            int index = ((ComboBox)sender).SelectedIndex;

            // Index 3 stores "Number3". Index 0 ("not defined") or -1 (no selection) stores the
            // empty string.
            if (index > 0)
                _XmlFeedSettings.ZboziczPayClickValue = "Number" + index;
            else
                _XmlFeedSettings.ZboziczPayClickValue = string.Empty;
            SettingsOnTabChanged ();
        }

        private void chbSeznamCzShowFirmyAction_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // The whole Firmy list is rebuilt from all boxes, as with the pay-click flags.
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmyTip_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmyMyBit1_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmyMyBit2_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmyMyBit3_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmyPreparing_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmySale_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmyOnStock_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzShowFirmyNew_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            generateShowFirmy ();
        }

        private void chbSeznamCzParamsGenerate_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.ZboziczParametersEnabled = ((CheckBox)sender).Checked;
            SettingsOnTabChanged ();
        }

        private void chbHeurekaCzParamsGenerate_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.HeurekaczParametersEnabled = ((CheckBox)sender).Checked;
            SettingsOnTabChanged ();
        }

        private void cbHeurekaCzMaxPayValue_SelectedIndexChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            int index = ((ComboBox)sender).SelectedIndex;

            if (index > 0)
                _XmlFeedSettings.HeurekaczPayClickValue = "Number" + index;
            else
                _XmlFeedSettings.HeurekaczPayClickValue = string.Empty;
            SettingsOnTabChanged ();
        }

        private void cbHeurekaCzVideoURL_SelectedIndexChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            int index = ((ComboBox)sender).SelectedIndex;

            // Index 2 stores "Text2". Index 0 or -1 clears the value.
            if (index > 0)
                _XmlFeedSettings.HeurekaczVideoURL = "Text" + index;
            else
                _XmlFeedSettings.HeurekaczVideoURL = string.Empty;
            SettingsOnTabChanged ();
        }

        private void chbDescriptionTrim512_CheckedChanged(object sender, EventArgs e) {
            // Toggling trim recomputes the description property with the current source, so the
            // "512" suffix is added or removed.
            acceptDescriptionProperty ();
        }

        private void button1_Click(object sender, EventArgs e) {
        }

        private void SeznamCzPayClickAll_CheckedChanged(object sender, EventArgs e) {
            // This runs before the guard, so the panel and the fonts match the radio state even
            // while settings are being loaded.
            setupSeznamCzPayClickControls ();
            if (eventsDisabled) return;
            generatePayClick ();
        }

        private void setupSeznamCzPayClickControls() {
            // The flag panel can be used only in by-flag mode, and the chosen option is shown in
            // bold. Each call creates a new Font based on the control's current font.
            this.pnFlagsForSeznamCzPayClick.Enabled = this.rbSeznamCzPayClickByFlag.Checked;
            if (this.rbSeznamCzPayClickAll.Checked) {
                this.rbSeznamCzPayClickAll.Font = new System.Drawing.Font (this.rbSeznamCzPayClickAll.Font, System.Drawing.FontStyle.Bold);
                this.rbSeznamCzPayClickByFlag.Font = new System.Drawing.Font (this.rbSeznamCzPayClickByFlag.Font, System.Drawing.FontStyle.Regular);
            } else {
                this.rbSeznamCzPayClickAll.Font = new System.Drawing.Font (this.rbSeznamCzPayClickAll.Font, System.Drawing.FontStyle.Regular);
                this.rbSeznamCzPayClickByFlag.Font = new System.Drawing.Font (this.rbSeznamCzPayClickByFlag.Font, System.Drawing.FontStyle.Bold);
            }
        }
        /// <summary>
        /// Same as the Seznam version, except the new fonts are derived from the Seznam radio
        /// buttons' fonts, so the AdWords radios take their family and size from those controls.
        /// </summary>
        private void setupGoogleAdwordsEnabledControls()
        {
            this.pnAdwordsEnabledPanel.Enabled = this.rbAdwordsFlags.Checked;
            if (this.rbAdwordsAll.Checked)
            {
                this.rbAdwordsAll.Font = new System.Drawing.Font(this.rbSeznamCzPayClickAll.Font, System.Drawing.FontStyle.Bold);
                this.rbAdwordsFlags.Font = new System.Drawing.Font(this.rbSeznamCzPayClickByFlag.Font, System.Drawing.FontStyle.Regular);
            }
            else
            {
                this.rbAdwordsAll.Font = new System.Drawing.Font(this.rbSeznamCzPayClickAll.Font, System.Drawing.FontStyle.Regular);
                this.rbAdwordsFlags.Font = new System.Drawing.Font(this.rbSeznamCzPayClickByFlag.Font, System.Drawing.FontStyle.Bold);
            }
        }

        private void comboIncludeDepartment_SelectedIndexChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // The stored value is the enum name as text, for example "IFMORE".
            _XmlFeedSettings.IncludeDepartmentCategory = this.acceptLevelIncluded (this.chbIncludeDepartment.Checked, this.comboIncludeDepartment.SelectedIndex).ToString ();
            SettingsOnTabChanged ();
        }

        private void chbIncludeDepartment_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // Unchecking stores NEVER and disables the combo. The combo keeps its index, so
            // checking again restores the level that was chosen before.
            _XmlFeedSettings.IncludeDepartmentCategory = this.acceptLevelIncluded (this.chbIncludeDepartment.Checked, this.comboIncludeDepartment.SelectedIndex).ToString ();
            this.comboIncludeDepartment.Enabled = this.chbIncludeDepartment.Checked;
            SettingsOnTabChanged ();
        }

        private void chbIncludeCategorization_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // This follows the same pattern for categorization: the stored value comes from
            // acceptLevelIncluded and the combo follows the checkbox.
            _XmlFeedSettings.IncludeCategorization = this.acceptLevelIncluded (this.chbIncludeCategorization.Checked, this.comboIncludeCategorization.SelectedIndex).ToString ();
            this.comboIncludeCategorization.Enabled = this.chbIncludeCategorization.Checked;
            SettingsOnTabChanged ();
        }

        private void comboIncludeCategorization_SelectedIndexChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            _XmlFeedSettings.IncludeCategorization = this.acceptLevelIncluded (this.chbIncludeCategorization.Checked, this.comboIncludeCategorization.SelectedIndex).ToString ();
            SettingsOnTabChanged ();
        }

        private void rbSeznamCzPayClickByFlag_CheckedChanged(object sender, EventArgs e) {
            if (eventsDisabled) return;
            // This only regenerates the list. Panel enabling and fonts are updated in
            // SeznamCzPayClickAll_CheckedChanged.
            this.generatePayClick ();
        }

        private void hlpName_MouseHover(object sender, EventArgs e) {
            // Hovering shows the colored help icon and leaving restores the grey one. The type
            // check skips any sender that is not a PictureBox.
            if (sender is PictureBox) (sender as PictureBox).Image = Resources.bmpHelp16;
        }

        private void hlpName_MouseLeave(object sender, EventArgs e) {
            if (sender is PictureBox) (sender as PictureBox).Image = Resources.Help_grey_16x16;
        }

        #endregion EventHandlers
    }
}
