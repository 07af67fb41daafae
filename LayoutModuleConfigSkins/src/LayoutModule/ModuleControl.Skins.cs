/*
 * Builds and drives the skin part of the layout module's configuration control. It fills the
 * profile, skin and template set lists, marks each skin by how the selected profile's usage
 * conditions refer to it, and redraws the skin list from that mark. It also reacts to selection
 * changes by loading the matching template set, schemata and usage conditions. The shared counter
 * eventsLock is raised whenever the code itself changes controls, so change handlers can tell
 * those changes from user edits. The save button's Enabled state serves as the unsaved-changes
 * flag that the skin selection handler checks before letting the user switch skins.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;

#region Export/Import S3D enhancements


#endregion   // Export/Import S3D enhancements

using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;



namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Summary description for ModuleControl.
    /// </summary>    
    public partial class ModuleControl : System.Windows.Forms.UserControl, Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ICssSettingsParentWindow
    {
        #region Private methods
        /// <summary>
        /// Refresh GUI translations and other GUI settings
        /// </summary>
        private void UpdateGUI()
        {
            // Raise eventsLock while texts and selections are set, so handlers that check it do
            // not treat those changes as user edits. The finally block always lowers it again,
            // even if a lookup throws.
            eventsLock++;
            try
            {
                toolStrip3.Visible = true;

                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("normal", this, "LayoutModuleConfigSkins.ModuleControl");

                ulLayout.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2314);

                avThickPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1435);    // Přednabízená nastavení CSS
                tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1092);      // Struktura                
                tpSlimStructure.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1094);
                tpSlimSkins.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1095);
                tsbSetDefaultSkin.ToolTipText = tsbSetDefaultSkin.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1102);
                tpScheme.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1206);
                tpTemplatesSet.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1207);
                tpSlimSkins.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1095);

                tpColors.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1475);    // Barvy
                tpImages.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1425);     // Obrázky                
                btnChangeImage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1427);
                btnRemoveImage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1428);
                lblImageWidth.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1429);
                lblImageHeight.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1430);
                btnSetDefaultSize.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1431);
                btnSetDefaultSize.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(1432);
                tsShowPictsLabel.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1209);

                strSizeFormat = InstanceInfo.Infrastructure.LanguageManager.GetString(551);     // Image info
                leImageName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(555);
                leImageType.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(556);
                leImageSize.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(557);
                leImagePath.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(558);

                tpCssSettingsTitle.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1483);    // Styly CSS designu              
                tpTemplateStruct.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1484);    // Struktura
                tpElementSettings.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1485);    // Nastavení elementů
                lbImages.ItemHeight = 115;
                tpPreview.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1491);              // Náhled                
                btnSetDefaultCss.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1490);

                // Panel with language, language flags, language selector
                btnProfLanguages.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1613);

                lblImageWarning.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1433);

                btnSave.ToolTipText = btnSave.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1505);
                tpSkinUsageCondition.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1508);

                btnExportCss.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1526);
                btnExportCss.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(1527);
                btnImportCss.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1528);
                btnImportCss.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(1529);


                leDefaultPriceList.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1717);    // GUI: Default Price List
                leDefaultCategory.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1718);     // GUI: Default Category


                // Panel with chained buttons to open images folder
                btnMerchantImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1210);
                btnMarksImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2241);
                btnNavigateImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1211);
                btnOtherImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1212);
                btnAllImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1213);
                // Starts with the merchant image group selected, after all group buttons have
                // their texts.
                SelectImageGroup(btnMerchantImgs);


                tsSelCssLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1214);
                tsSelCssCombo.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(1215));
                tsSelCssCombo.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(1216));
                tsSelCssLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2240);
                // This selection change happens while eventsLock is raised.
                tsSelCssCombo.SelectedIndex = 0;
                // Called after the items are added, so the combo width is set from the translated
                // texts.
                AVLabeledEdit.SetWidthOfComboBox(tsSelCssCombo);


                // The items are replaced by index, so cbSelCss must already hold at least two
                // items. Index 1 (basic) becomes the initial choice.
                cbSelCss.Items[0] = getText("cbSelCss.Items:all");
                cbSelCss.Items[1] = getText("cbSelCss.Items:basic");
                cbSelCss.SelectedIndex = 1;                

                toolTip1.SetToolTip(cbSelCss, getText("cbSelCss.ToolTip"));
                toolTip1.SetToolTip(tsCloneSchema, InstanceInfo.Infrastructure.LanguageManager.GetString(2315));
                tsCloneSkin.AutoToolTip = true;
                tsCloneSkin.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2316);

                avLayout.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2321);
                avSchemaPanel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2320);
                toolTip1.SetToolTip(tsDeleteSchema, InstanceInfo.Infrastructure.LanguageManager.GetString(2317));
                tsDeleteSkin.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(2318);
                tsDeleteSkin.AutoToolTip = true;

                toolTip1.SetToolTip(btnPosLayout, InstanceInfo.Infrastructure.LanguageManager.GetString(2319));

                // info panel
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigSkins.InfoText");


                // Color coding of GUI
                ThemeColorManager.ThemeForm(this);
                // Runs after ThemeForm, so this back color is not overwritten by the theme.
                btnPosLayout.BackColor = this.panel16.BackColor;
                toolStrip1.Visible = true;
                toolStrip2.Visible = true;
                toolStrip3.Visible = true;
            }
            finally
            {
                eventsLock--;
            }
        }

        /// <summary>
        /// Returns text from tool continer.
        /// </summary>
        /// <param name="key">Key to text.</param>
        /// <returns>Text.</returns>
        private string getText(string key)
        {
            // Falls back to an empty string when no translation is found.
            return getText(key, String.Empty);
        }
        /// <summary>
        /// Returns text.
        /// </summary>
        /// <param name="key">Text key.</param>
        /// <param name="defValue">Default value.</param>
        /// <returns>Text.</returns>
        private string getText(string key, string defValue)
        {
            // The key is looked up under the "Normal" group with the prefix
            // "LayoutModuleConfigSkins.ModuleControl.". For example, "QuerySaveChanges" becomes
            // "LayoutModuleConfigSkins.ModuleControl.QuerySaveChanges". A missing language manager
            // or an empty result returns defValue.
            string text = String.Empty;
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                text = InstanceInfo.Infrastructure.LanguageManager.GetString("Normal", "LayoutModuleConfigSkins.ModuleControl." + key);
            }

            if (string.IsNullOrEmpty(text)) return defValue;
            return text;
        }

        /// <summary>
        /// Loads profiles.
        /// </summary>
        private void LoadProfiles()
        {
            // The profiles field keeps the same order as cbProfiles.Items. Other methods rely on
            // that and use profiles[cbProfiles.SelectedIndex].
            profiles = layoutModule.GetProfiles();
            this.cbProfiles.BeginUpdate();
            try
            {
                this.cbProfiles.Items.Clear();
                for (int i = 0; i <= profiles.Count - 1; i++)
                    this.cbProfiles.Items.Add(((Profile)profiles[i]).ISObject.TextID);
                // Selecting the first profile is done inside BeginUpdate/EndUpdate. An empty
                // profile list leaves the combo with no selection.
                if (profiles.Count > 0) this.cbProfiles.SelectedIndex = 0;
            }
            finally
            {
                this.cbProfiles.EndUpdate();
            }

        }


        /// <summary>
        /// Loads all skins from database.
        /// </summary>
        public void ShowSkinsInSelectedProfile()
        {
            // Remember the current selection so it can be restored after the list is rebuilt.
            int lbSelectinIndex = this.lbSkins.SelectedIndex;
            int lbFirstUsableSkin = 0;

            // All skins are listed, but their marks depend only on the conditions of the profile
            // selected in cbProfiles.
            skins = layoutModule.GetAllSkins();
            this.lbSkins.BeginUpdate();
            try
            {
                this.lbSkins.Items.Clear();
                bool bDefaultFinnaly = false;
                for (int i = 0; i <= skins.Count - 1; i++)
                {
                    this.lbSkins.Items.Add(skins[i]);
                    Skin skin = (Skin)skins[i];
                    // The active profile is set from the combo selection before its conditions are
                    // read. This requires a profile to be selected.
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = (Profile)profiles[cbProfiles.SelectedIndex];
                    SkinUsageConditionCollection cond = ((Profile)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile).AllSkinUsageConditions;
                    // SetSkinTag returns true only for the skin that has a default condition. Its
                    // index is kept so that skin can become the initial selection.
                    if (SetSkinTag(skin, cond))
                    {
                        bDefaultFinnaly = true;
                        lbFirstUsableSkin = i;
                    }
                }
                // If no listed skin is marked as default, the first skin gets a default condition.
                if (!bDefaultFinnaly)
                {
                    SetFirstSkinAsDefault();
                }


                // A previous selection is restored only while it is still inside the new list.
                // With no previous selection, the default skin is chosen, or index 0 if none was
                // found. A previous index past the end of the list leaves nothing selected.
                if (lbSelectinIndex >= 0)
                {
                    if (lbSkins.Items.Count - 1 >= lbSelectinIndex)
                        this.lbSkins.SelectedIndex = lbSelectinIndex;
                }
                else if (lbSkins.Items.Count > 0)
                    this.lbSkins.SelectedIndex = lbFirstUsableSkin;


                UpdateSetDefaultUsageCondidionButton();
            }
            finally
            {
                this.lbSkins.EndUpdate();
            }
        }

        /// <summary>
        /// Nastavi prvni Skin jako defaultni za vsech podminek.
        /// </summary>
        private void SetFirstSkinAsDefault()
        {
            // Does nothing for an empty list. Otherwise it creates a default condition for the
            // active profile and saves it through the first skin.
            if (lbSkins.Items.Count == 0) return;
            SkinUsageCondition suc = new SkinUsageCondition(InstanceInfo.Infrastructure.BusinessCore);
            suc.Profile = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile;
            suc.Skin = lbSkins.Items[0] as Skin;
            suc.IsDefault = true;
            (lbSkins.Items[0] as Skin).AllSkinUsageConditions.Add(suc);
            (lbSkins.Items[0] as Skin).Save();

        }


        /// <summary>
        /// Returns selected Skin.
        /// </summary>
        public Skin SelectedSkin
        {
            get
            {
                return getSelectedSkin();
            }
        }

        /// <summary>
        /// Returns actual schema.
        /// </summary>
        public Schema ActualSchema
        {
            get
            {
                return getActualSchema();
            }
        }
        private Schema getActualSchema()
        {
            // The cast passes null through when no schema is selected.
            return (Schema)cbSchemata.SelectedItem;
        }

        /// <summary>
        /// Nastavuje Tag objektu Skins.
        /// 
        ///  tag = 0 ... Skin neni uveden v kontextu podminek pouziti.
        ///  tag = 1 ... Skin je uveden v kontextu podminek pouziti.
        ///  tag = 2 ... Skin je uveden v kontextu podminek pouziti a je default.
        /// </summary>
        /// <param name="skin">Třída skin.</param>
        /// <param name="cond">Podmínky skinu.</param>
        /// <returns>True pokud je Skin Default.</returns>
        private static bool SetSkinTag(Skin skin, SkinUsageConditionCollection cond)
        {
            // Writes the mark only when Tag is still null. A skin that is already tagged keeps its
            // mark and returns false, so callers must clear Tag before recomputing. Example: cond
            // holds a non-default entry for skin 5 and a default entry for skin 7. Skin 5 gets 1,
            // skin 7 gets 2 and returns true, and any other skin gets 0.
            bool returnValue = false;
            if (skin.Tag == null)
            {
                if (cond.Count == 0)
                    skin.Tag = 0;
                else
                {
                    skin.Tag = 0;
                    for (int j = 0; j <= cond.Count - 1; j++)
                    {
                        if (((SkinUsageCondition)cond[j]).IDSkin == skin.PrimaryKey)
                        {
                            // A match that is not default is marked 1, but the loop keeps scanning
                            // in case a later entry for the same skin is the default.
                            skin.Tag = 1;
                            if (((SkinUsageCondition)cond[j]).IsDefault)
                            {
                                returnValue = true;
                                skin.Tag = 2;
                                break;
                            }
                        }
                    }
                }
            }

            return returnValue;
        }
        #endregion

        #region Combobox & List box events

        private void cbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Properties are shown first. The skin list then reads cbProfiles.SelectedIndex to
            // pick the profile whose conditions mark the skins.
            this.ShowSelectedProfileProperties();
            this.ShowSkinsInSelectedProfile();
        }

        private void urlReferenceControl_DataChanged(object sender, System.EventArgs e)
        {
            // Enabling the save button is what flags unsaved changes for
            // lbSkins_SelectedIndexChanged.
            btnSave.Enabled = true;
        }

        private void lbSkins_Format(object sender, ListControlConvertEventArgs e)
        {
            // The list shows each skin's TextID. The owner-draw handler below draws the same text.
            e.Value = ((Skin)e.ListItem).ISObject.TextID;
        }



        private void ShowSkinUsageConditions()
        {
            // Returns early when the skin list is empty, but a non-empty list with no selection
            // still passes a null skin.
            if (skins.Count == 0)
                return;
            Skin skin = this.lbSkins.SelectedItem as Skin;

            // The codebook is created and placed into the usage-condition tab only once. Later
            // calls only rebind the skin and profile and reload its data.
            if (skinUsageConditionCodebook == null)
            {
                skinUsageConditionCodebook = new SkinUsageConditionCodebook();
                skinUsageConditionCodebook.LayoutModule = layoutModule;

                Codebooks.CodebookHelper.InstantiateCodebook(tpSkinUsageCondition, false, skinUsageConditionCodebook, InstanceInfo.Infrastructure, InstanceInfo.Infrastructure.InterModuleMethodInvoker);
            }

            skinUsageConditionCodebook.Skin = skin;
            skinUsageConditionCodebook.Profile = (Profile)profiles[cbProfiles.SelectedIndex];
            skinUsageConditionCodebook.PrepareData();
        }


        private void lbSkins_SelectedIndexChanged(object sender, EventArgs e)
        {
            // isRetry is set while the selection is put back after Cancel. That reassignment fires
            // this handler again, and the nested call skips all processing.
            if (!isRetry)
            {
                // If there is any change needs user response
                if (btnSave.Enabled && eventsLock == 0)
                {
                    // The prompt appears only when there are unsaved changes and the change did
                    // not come from code running under eventsLock. Yes saves first, No continues
                    // and drops the changes, and Cancel restores the previous skin and stops.
                    switch (GUI.Dialogs.StandardHTMLDialog.Show(ParentForm.Text + " - " + InstanceInfo.Infrastructure.LanguageManager.GetString(1506),
                        getText("QuerySaveChanges"),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            btnSave_Click(btnSave, EventArgs.Empty);
                            break;
                        case DialogResult.Cancel:
                            isRetry = true;
                            this.lbSkins.SelectedItem = activeSkin;
                            isRetry = false;
                            return;
                    }
                }

                // Everything below changes other controls, so eventsLock stops their handlers from
                // writing back into the skin or flagging changes.
                eventsLock++;
                try
                {
                    btnPosLayout.Tag = null;

                    // activeSkin records the accepted selection and is the skin restored when the
                    // user cancels.
                    activeSkin = this.lbSkins.SelectedItem as Skin;


                    UpdateSetDefaultUsageCondidionButton();

                    // Vybrat correct Template Set (i kdyz uz spravnej ma byt) a preference formatu nabidkovejch seznamu ve skinu
                    SelectTemplateSet();
                    // The template set is chosen first, because the preferred schemata and the
                    // default schema depend on it.
                    ShowPrefferedSchemata();
                    // Actual schema - default schema in selected template set. Must be after ShowPrefferedSchemata();
                    SelectSchema();

                    // The business core's active skin is updated before the usage-condition
                    // codebook is rebound to the same skin.
                    InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = activeSkin;

                    // The save button is disabled last, so any enabling done by the steps above is
                    // cleared for the newly loaded skin.
                    ShowSkinUsageConditions();
                    // Save button disable after changes - obviously here we must reset changes
                    btnSave.Enabled = false;
                }
                finally
                {
                    eventsLock--;
                }
            }
            // Clears the flag at the end of every call, including the nested call made during a
            // Cancel revert.
            isRetry = false;
        }

        /// <summary>
        /// Selects template set based on skin property.
        /// </summary>
        /// <returns>True, if template set was found, otherwise false.</returns>
        private bool SelectTemplateSet()
        {
            // Template sets are matched by PrimaryKey, not by object identity. Returns false and
            // leaves the combo unchanged when no skin is selected or no set matches.
            if (lbSkins.SelectedItem == null) return false;
            for (int i = 0; i <= this.cbTemplateSets.Items.Count - 1; i++)
            {
                if (((TemplateSet)cbTemplateSets.Items[i]).PrimaryKey == ((Skin)lbSkins.SelectedItem).TemplateSet.PrimaryKey)
                {
                    // The index is assigned only when it differs, which avoids an extra
                    // SelectedIndexChanged for a set that is already shown.
                    if (cbTemplateSets.SelectedIndex != i) cbTemplateSets.SelectedIndex = i;
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Draws Skins in Skin listbox.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event arguments.</param>
        private void lbSkins_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The background is drawn even for index -1, which the list box passes when it has no
            // item to draw.
            e.DrawBackground();
            if (e.Index == -1)
                return;

            // Tag must already be set by SetSkinTag, because it is unboxed as an int and used as
            // an index into ilImages (0, 1 or 2).
            Skin skin = (Skin)lbSkins.Items[e.Index];

            using (SolidBrush br = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : this.ForeColor))
            {
                // A skin marked 2 (the default) gets a light red background when it is not
                // selected, so the selection highlight still shows.
                if ((int)skin.Tag == 2 && (e.State & DrawItemState.Selected) != DrawItemState.Selected)
                {
                    using (SolidBrush br1 = new SolidBrush(Color.FromArgb(255, 220, 220)))
                    {
                        e.Graphics.FillRectangle(br1, e.Bounds);
                    }
                }
                e.Graphics.DrawImage(ilImages.Images[(int)skin.Tag], e.Bounds.X + 2, e.Bounds.Y + 1);
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    sf.Trimming = StringTrimming.EllipsisCharacter;

                    // The text starts 20 pixels in, to leave room for the icon drawn at X + 2.
                    // Long names are cut off with an ellipsis instead of wrapping.
                    Rectangle rect = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
                    // The default skin (mark 2) is drawn in bold.
                    using (Font fnt = new Font(this.Font, (FontStyle)((int)skin.Tag == 2 ? FontStyle.Bold : FontStyle.Regular)))
                    {
                        e.Graphics.DrawString(skin.ISObject.TextID, fnt, br, rect, sf);
                    }
                }

            }
            // The focus rectangle is drawn last, on top of the background and the text.
            e.DrawFocusRectangle();
        }



        /// <summary>
        /// Obnovuje vzhled pro ovladaci tlacitko Default
        /// </summary>
        private void UpdateSetDefaultUsageCondidionButton()
        {
            // The Default button is enabled only when a skin is selected and that skin is not
            // already the default (mark 2).
            tsbSetDefaultSkin.Enabled = this.lbSkins.SelectedIndex >= 0 && (int)((Skin)this.lbSkins.Items[this.lbSkins.SelectedIndex]).Tag != 2;
        }

        private void tsbSetDefaultSkin_Click(object sender, EventArgs e)
        {
            SetDefaultSkinUsageCondition();
        }

        /// <summary>
        /// Sets actually selected Skin as Default.
        /// </summary>
        private void SetDefaultSkinUsageCondition()
        {
            // The wait cursor is restored in the finally block, even when saving throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = (Profile)profiles[cbProfiles.SelectedIndex];
                InstanceInfo.Infrastructure.BusinessCore.ActiveSkin = (Skin)lbSkins.SelectedItem;
                SkinUsageConditionCollection ViewsCond = ((Profile)profiles[cbProfiles.SelectedIndex]).AllSkinUsageConditions;
                // Only the first default condition found is removed, and the profile is saved
                // before the new default is added.
                for (int j = 0; j <= ViewsCond.Count - 1; j++)
                {
                    if (((SkinUsageCondition)ViewsCond[j]).IsDefault)
                    {
                        ((Profile)profiles[cbProfiles.SelectedIndex]).DeleteSkinUsageCondition(ViewsCond[j] as SkinUsageCondition);
                        ((Profile)profiles[cbProfiles.SelectedIndex]).Save(false);
                        break;
                    }
                }
                // The new default condition links the selected profile to the selected skin and is
                // saved through the profile.
                SkinUsageCondition newUsageCondition = layoutModule.CreateSkinUsageCondition();
                newUsageCondition.PrepareForUpdate();
                newUsageCondition.IsDefault = true;
                newUsageCondition.Profile = (Profile)profiles[cbProfiles.SelectedIndex];
                newUsageCondition.Skin = (Skin)lbSkins.SelectedItem;
                ((Profile)profiles[cbProfiles.SelectedIndex]).AddNewSkinUsageCondition(newUsageCondition);
                ((Profile)profiles[cbProfiles.SelectedIndex]).Save();
                bool bDefault = false;
                // Every mark is cleared first, because SetSkinTag leaves already tagged skins
                // unchanged. The marks are then recomputed from the same ViewsCond collection.
                for (int i = 0; i < lbSkins.Items.Count; i++)
                {
                    (lbSkins.Items[i] as Skin).Tag = null;
                    if (SetSkinTag(lbSkins.Items[i] as Skin, ViewsCond)) bDefault = true;
                }

                // If no skin comes out as default, the first skin is made default so the profile
                // still has one.
                if (!bDefault) SetFirstSkinAsDefault();

                // Refresh repaints the owner-drawn items, so the new icons, bold text and
                // highlight appear.
                this.lbSkins.Refresh();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion


        /// <summary>
        /// Marks data as changed and enables the save button.
        /// </summary>
        public void DataChange()
        {
            // Enabling the save button is the unsaved-changes flag that the skin selection handler
            // checks.
            btnSave.Enabled = true;
        }


        private void cbSchemata_Format(object sender, ListControlConvertEventArgs e)
        {
            // The selected skin's default schema is shown with string 1523 appended after three
            // spaces. Other schemata show only their TextID.
            if (this.lbSkins.SelectedItem != null && ((Schema)e.ListItem).PrimaryKey == ((Skin)this.lbSkins.SelectedItem).DefaultSchema.PrimaryKey)
                e.Value = ((Schema)e.ListItem).ISObject.TextID + "   " + InstanceInfo.Infrastructure.LanguageManager.GetString(1523);
            else
                e.Value = ((Schema)e.ListItem).ISObject.TextID;
        }




        #region Panel "Template sets"
        /// <summary>
        /// Loads all templates sets.
        /// </summary>
        private void ShowTemplateSets()
        {
            // The combo is rebuilt from layoutModule each time, and the first set is selected when
            // any exist.
            this.cbTemplateSets.BeginUpdate();
            try
            {
                this.cbTemplateSets.Items.Clear();
                TemplateSetCollection sets = layoutModule.GetTemplateSets();
                for (int i = 0; i <= sets.Count - 1; i++)
                {
                    this.cbTemplateSets.Items.Add(sets[i]);
                }
                if (this.cbTemplateSets.Items.Count > 0) this.cbTemplateSets.SelectedIndex = 0;
            }
            finally
            {
                this.cbTemplateSets.EndUpdate();
            }
        }

        private void cbTemplateSets_Format(object sender, ListControlConvertEventArgs e)
        {
            // Same marking as for schemata: the selected skin's DefaultTemplateSet, matched by
            // PrimaryKey, gets string 1523 appended.
            if (this.lbSkins.SelectedItem != null && ((TemplateSet)e.ListItem).PrimaryKey == ((Skin)this.lbSkins.SelectedItem).DefaultTemplateSet.PrimaryKey)
                e.Value = ((TemplateSet)e.ListItem).Name + "   " + InstanceInfo.Infrastructure.LanguageManager.GetString(1523);
            else
                e.Value = ((TemplateSet)e.ListItem).Name;
        }

        private void cbTemplateSets_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only a change made by the user (eventsLock is 0) with a skin selected is written
            // into that skin and flags unsaved changes. Changes made by SelectTemplateSet skip
            // this step.
            if (this.lbSkins.SelectedItem != null && eventsLock == 0)
            {
                ((Skin)this.lbSkins.SelectedItem).TemplateSet = (TemplateSet)this.cbTemplateSets.SelectedItem;
                btnSave.Enabled = true;
            }
            // Image group visibility and the schema list follow the shown template set whether or
            // not the change came from the user.
            updateImageGroupVisibility(this.cbTemplateSets.SelectedItem as TemplateSet);
            ShowPrefferedSchemata();
        }

        #endregion

    }
}
