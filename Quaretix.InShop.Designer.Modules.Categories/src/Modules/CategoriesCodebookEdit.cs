/*
 * Edits one catalogue level as a page inside a master edit form. It covers the per-language name,
 * descriptions, keywords and SEO texts, the thumbnail, picture and per-language banner files, and
 * special discounts for the customer role, the anonymous account, chosen accounts and account
 * groups. UpdateGUI localizes the controls and creates the SQLFileSystem that loading and the
 * image handlers use, so it has to run before IndexChanged. IndexChanged fills the controls
 * through UpdateGUIData with disableEvents set and then clears dataChanged. Edits are written into
 * the level's LevelLangAttrs entry for the language selected in tbLangAttrs and reported through
 * DataChanged. UpdateObject saves the level, writes the held discount changes in one transaction
 * through SaveDisounts, then applies file changes and URL references.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.Designer.UrlReferences;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.ImageViewer;

using System.IO;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.Utils;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class CategoriesCodebookEdit : UserControl, IMasterEditControl
    {
        public CategoriesCodebookEdit()
        {
            // The language toolbar and the own-fields panel are built here in code, after
            // InitializeComponent, so the designer never sees them. Their events are wired to the
            // same DataChanged path the designer-made controls use.
            InitializeComponent();
            tbLangAttrs = new LangAttributesToolbar();
            // tbLangAttrs is added after panelMain and warningPanel. It shares their Controls
            // collection and docks to the top edge beside warningPanel.
            this.Controls.Add(tbLangAttrs);
            tbLangAttrs.Dock = DockStyle.Top;
            tbLangAttrs.OnAddLanguageClicked += new EventHandler(tbLangAttrs_OnAddLanguageClicked);
            tbLangAttrs.OnDeleteLanguageClicked += new EventHandler(tbLangAttrs_OnDeleteLanguageClicked);
            tbLangAttrs.OnLanguageChanged += new EventHandler(tbLangAttrs_OnLanguageChanged);
            tbLangAttrs.OnCopyDefaultLangAttrs += new EventHandler(tbLangAttrs_OnCopyDefaultLangAttrs);
            ownfields = new OwnFields();
            this.tbOwnFields.Controls.Add(ownfields);
            ownfields.Dock = DockStyle.Fill;
            // OwnFields takes the shared InstanceInfo infrastructure rather than the
            // infrastructure field. That field is still unset while the constructor runs, because
            // it is only assigned later through the Infrastructure property.
            ownfields.Infrastructure = InstanceInfo.Infrastructure;
            ownfields.OnDataChanged += new EventHandler(ownfields_datachanged);
            ownfields.OnLangAttrsChanged += new EventHandler(ownfields_OnLangAttrsChanged);
            // Clicking an empty thumbnail or picture slot in the image list reaches
            // imageListBox_MouseImageEmptyClick. That handler forwards to the matching add
            // command.
            imageListBox.MouseImageEmptyClick += new ImageListBox.OnMouseImageEmptyClick(imageListBox_MouseImageEmptyClick);            
        }

        #region IMasterEditControl Members

        public void MasterFormClosing()
        {
            // Any save state other than UNCHANGED means the form is closing with unsaved edits. In
            // that case, the files that getXhtmlBody stored while parsing description HTML are
            // deleted. After a successful UpdateObject, _insertedFiles is already empty, so saved
            // files are left in place.
            if (ActualItemObject.GetTotalSaveState() != EnumSaveState.UNCHANGED)
            {
                //pokud jsem nejake obrazky vytvoril a ulozil na webserver, tak je smazu
                this.removeInsertedFiles();
            }
        }

        void IMasterEditControl.BeforeMasterFormClosing()
        {
            // Pushes the current name, descriptions and keywords into the selected language
            // attributes before the form closes. The close logic then sees the values still
            // sitting in the controls.
            UpdateLanguageAttributeValues();
        }

        /// <summary>
        /// Returns category tree view for category codebook
        /// </summary>
        public AVCategoryTreeView CategoryTreeView
        {
            get { return categoryTreeView; }
            set { categoryTreeView = value; }
        }

        public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
        {
            // No substitution happens: the master form keeps working with the item it passed in.
            return item;
        }

        private void LoadUrlReferenceControl()
        {
            // The URL reference control is created once, on the first load, and placed on tabUrl.
            // Its ActiveLanguage is taken from the toolbar only at that moment; later calls only
            // rebind the item.
            if (urlReferenceControl == null)
            {
                urlReferenceControl = new LevelUrlControl(InstanceInfo.Infrastructure, null);
                urlReferenceControl.SliderButtonVisible = false;
                urlReferenceControl.Dock = DockStyle.Fill;
                urlReferenceControl.DataChanged += new EventHandler(urlReferenceControl_DataChanged);
                urlReferenceControl.ActiveLanguage = tbLangAttrs.GetSelectedLanguage();
                tabUrl.Controls.Add(urlReferenceControl);
            }
            // Rebinding on every load points the URL tab at the level that UpdateGUIData is
            // currently showing. When actualItem is not an ISObjectBase, the cast gives null.
            urlReferenceControl.ISObjectBase = actualItem as ISObjectBase;


        }
        void urlReferenceControl_DataChanged(object sender, EventArgs e)
        {
            // URL reference edits mark this editor dirty through the same path as every other
            // edit.
            DataChanged();
        }


        public string CurrentWindowText
        {
            get
            {
                // Picks one localized format for Add mode and another for editing, then fills it
                // with the level label for the current item.
                string result = string.Format(editorMode == EditorModes.Add ? infrastructure.LanguageManager.GetString(482) : infrastructure.LanguageManager.GetString(483),
                    InstanceInfo.GetLevelLabel4st(ActualItemObject));

                // With a non-blank name, the text becomes TaskBarTextFormat with the name as the
                // first argument and the previous result as the second. For example, a name of
                // "Shoes" gives Format(TaskBarTextFormat, "Shoes", result). A name of only spaces
                // keeps the plain result.
                if (leCategoryName.Text.Trim() != string.Empty) result = string.Format(masterEditForm.TaskBarTextFormat, leCategoryName.Text, result);

                return result;
            }
        }

        private bool GetWysiwigDesignMode()
        {
            // Reads the shared design-mode flag from the module's SQL config section under the key
            // "wysiwig". When the key has never been written, design mode is on.
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig"))
                return InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig");
            else
                return true;
        }

        private void SetWysiwigDesignMode(bool value)
        {
            // The value is written and applied at once, so the next editor opened reads the new
            // mode through GetWysiwigDesignMode.
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "wysiwig", value);
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
        }

        void weEnhancedDescription_OnSwitchMode(object sender, UIChangedEventArgs e)
        {
            // Only switches made by the user are stored. Both editors share this handler, so
            // whichever editor the user switched last decides the mode both editors open in next
            // time.
            if (e.InvokedByUser)
                SetWysiwigDesignMode(((WYSIWYGEditor)sender).DesignMode);
        }

        public void UpdateGUI()
        {
            try
            {
                // The designer leaves toolStrip2 and toolStrip3 hidden; they become visible here,
                // together with the image toolbar, once the editor is set up.
                toolStrip1.Visible = true;
                toolStrip2.Visible = true;
                toolStrip3.Visible = true;
                cbHidden.Enabled = true;
                // Calling the tab handler directly sets the master form's AcceptButton to match
                // the tab that is selected at this point.
                tbFiles_SelectedIndexChanged(null, null);

                // aktualni titulek podle akce editoru
                if (editorMode == EditorModes.Add)
                {
                    masterEditForm.HeaderText = string.Format(infrastructure.LanguageManager.GetString(482), InstanceInfo.GetLevelLabel4st(ActualItemObject));
                }
                else
                {
                    masterEditForm.HeaderText = string.Format(infrastructure.LanguageManager.GetString(483), InstanceInfo.GetLevelLabel4st(ActualItemObject));

                    // uzel ma be vyskrtnuty skryti, protoze by slo skryt i celou vetev se vsemi vyrobky, pouze dovol. polozky je mozno skryt
                    if (ActualItemObject != null && ActualItemObject.Type == (short)EnumLevelType.CATEGORY)
                    {
                        // For levels of type CATEGORY, the hidden checkbox is locked. A checked
                        // state is cleared and saved right away with Save(false), outside
                        // UpdateObject. The CheckedChanged handler also copies the new value into
                        // the level and marks the editor dirty, unless disableEvents is set.
                        cbHidden.Enabled = false;
                        if (cbHidden.Checked)
                        {
                            cbHidden.Checked = false;
                            ((Level)actualItem).Hidden = cbHidden.Checked;
                            ((Level)actualItem).Save(false);
                        }
                    }
                }

                leCategoryName.LabelText = string.Format(infrastructure.LanguageManager.GetString(485), InstanceInfo.GetLevelLabel4st(ActualItemObject));
                tbParams.Text = string.Format(infrastructure.LanguageManager.GetString(486), InstanceInfo.GetLevelLabel4st(ActualItemObject));
                tpImages.Text = infrastructure.LanguageManager.GetString(488);
                tbOwnFields.Text = infrastructure.LanguageManager.GetString(2247);

                cbHidden.Text = string.Format(infrastructure.LanguageManager.GetString(489), InstanceInfo.GetLevelLabel4st(ActualItemObject));
                cbSaleForbidden.Text = infrastructure.LanguageManager.GetString(490);
                tpDescription.Text = infrastructure.LanguageManager.GetString(491);
                tpEnhancedDescription.Text = infrastructure.LanguageManager.GetString(492); ;
                // Both editors get image insertion turned on. getXhtmlBody relies on this flag to
                // decide whether pasted images are parsed out of the HTML and stored as files. The
                // shop domain is taken from the current warehouse index.
                wysiwygEditorDescription.InsertImageEnabled = true;
                wysiwygEditorDescription.Domain = InstanceInfo.Infrastructure.ConfigManager.GetShopDomain(
                    InstanceInfo.Infrastructure.WarehouseIndex);
                wysiwygEditorEnhancedDescription.InsertImageEnabled = true;
                wysiwygEditorEnhancedDescription.Domain = InstanceInfo.Infrastructure.ConfigManager.GetShopDomain(
                    InstanceInfo.Infrastructure.WarehouseIndex);




                wysiwygEditorDescription.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;
                wysiwygEditorDescription.UpdateGui(InstanceInfo.Infrastructure.LanguageManager);
                wysiwygEditorEnhancedDescription.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;
                wysiwygEditorEnhancedDescription.UpdateGui(InstanceInfo.Infrastructure.LanguageManager);

                // The global configuration switch can turn off WYSIWYG mode for both editors,
                // whatever mode GetWysiwigDesignMode returns below.
                wysiwygEditorDescription.WysiwygModeDisabled = InstanceInfo.Infrastructure.SQLConfig.WysiwygEditorDisabled;
                wysiwygEditorEnhancedDescription.WysiwygModeDisabled = InstanceInfo.Infrastructure.SQLConfig.WysiwygEditorDisabled;


                bool designmode = GetWysiwigDesignMode();

                // Both editors are switched before the OnSwitchMode handlers are attached. As a
                // result, this programmatic switch is not written back to the SQL config.
                wysiwygEditorEnhancedDescription.SwitchMode(designmode);
                wysiwygEditorDescription.SwitchMode(designmode);
                wysiwygEditorEnhancedDescription.OnSwitchMode += new EventHandler<UIChangedEventArgs>(weEnhancedDescription_OnSwitchMode);
                wysiwygEditorDescription.OnSwitchMode += new EventHandler<UIChangedEventArgs>(weEnhancedDescription_OnSwitchMode);

                btnAddKeyWord.Text = infrastructure.LanguageManager.GetString(493);
                btnUpdateKeyWord.Text = infrastructure.LanguageManager.GetString(494);
                btnDeleteKeyWord.Text = infrastructure.LanguageManager.GetString(495);
                gbLangAttrs.Text = infrastructure.LanguageManager.GetString(496);
                gbCheckboxes.Text = string.Format(infrastructure.LanguageManager.GetString(497), InstanceInfo.GetLevelLabel4st(ActualItemObject));
                imageListBox.StrThumbnailNoItem = infrastructure.LanguageManager.GetString(LanguageConstants.Thumbnail_not_set);
                imageListBox.StrImageNoItem = infrastructure.LanguageManager.GetString(LanguageConstants.IMG_HINT_NOT_AVAIL);
                imageListBox.StrSizeFormat = infrastructure.LanguageManager.GetString(LanguageConstants.IMGINFO);
                btnAddPicture.Text = infrastructure.LanguageManager.GetString(506);
                btnAddThumbnail.Text = infrastructure.LanguageManager.GetString(507);
                btnAddBigPicture.Text = infrastructure.LanguageManager.GetString(508);
                btnDeletePicture.Text = infrastructure.LanguageManager.GetString(509);
                btnDeleteThumbnail.Text = infrastructure.LanguageManager.GetString(510);
                btnDeleteBigPicture.Text = infrastructure.LanguageManager.GetString(511);
                tpDiscounts.Text = infrastructure.LanguageManager.GetString(1450);
                tpGlobal.Text = infrastructure.LanguageManager.GetString(1437);
                ceDiscount.LabelText = infrastructure.LanguageManager.GetString(1438);
                ceGuestDiscount.LabelText = infrastructure.LanguageManager.GetString(1439);
                tpAccountGroupsDiscount.Text = infrastructure.LanguageManager.GetString(1440);
                btnAccountGroupDiscountAdd.Text = infrastructure.LanguageManager.GetString(1441);
                btnAccountGroupDiscountEdit.Text = infrastructure.LanguageManager.GetString(1457);
                btnAccountGroupDiscountDelete.Text = infrastructure.LanguageManager.GetString(1442);
                dgAccountGroupDiscount.Columns[0].HeaderText = infrastructure.LanguageManager.GetString(1446);
                dgAccountGroupDiscount.Columns[1].HeaderText = infrastructure.LanguageManager.GetString(1447);
                tpAccountDiscount.Text = infrastructure.LanguageManager.GetString(1443);
                btnAccountDiscountAdd.Text = infrastructure.LanguageManager.GetString(1444);
                btnAccountDiscountDelete.Text = infrastructure.LanguageManager.GetString(1445);
                btnAccountDiscountEdit.Text = infrastructure.LanguageManager.GetString(1457);
                dgAccountDiscount.Columns[0].HeaderText = infrastructure.LanguageManager.GetString(1448);
                dgAccountDiscount.Columns[1].HeaderText = infrastructure.LanguageManager.GetString(1449);

                // The same theme colours go to both virtual grids: odd-line background as the
                // default row colour and even-line background as the alternating row colour.
                dgAccountDiscount.DefaultCellStyle.BackColor = dgAccountGroupDiscount.DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
                dgAccountDiscount.AlternatingRowsDefaultCellStyle.BackColor = dgAccountGroupDiscount.AlternatingRowsDefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;

                // The toolbar's infrastructure is assigned only the first time, so later UpdateGUI
                // calls leave an existing one in place.
                if (tbLangAttrs.Infrastructure == null) tbLangAttrs.Infrastructure = infrastructure;

                tabSEO.Text = infrastructure.LanguageManager.GetString(2056);
                underlineLabel1.Text = infrastructure.LanguageManager.GetString(2065);
                underlineLabel2.Text = infrastructure.LanguageManager.GetString(2066);
                chbTitleEnabled.Text = infrastructure.LanguageManager.GetString(2062);
                chbFriendlyNameEnabled.Text = infrastructure.LanguageManager.GetString(2058);
                tbFriendlyName.LabelText = infrastructure.LanguageManager.GetString(2059);
                tbTitle.LabelText = infrastructure.LanguageManager.GetString(2063);
                tbPageDescription.LabelText = infrastructure.LanguageManager.GetString(2064);
                leShowUrl.LabelText = infrastructure.LanguageManager.GetString(2060);

                // A fresh SQLFileSystem replaces any earlier one. UpdateGUIData loads the level's
                // files into it, and UpdateObject applies its changes.
                sqlFileSystem = new SQLFileSystem(infrastructure);
                // Generic localization runs last, after the texts set by number above.
                infrastructure.LanguageManager.LocalizeControl(this);
            }
            catch (Exception exc)
            {
                // Failures are logged and not rethrown. Steps after the failing one are skipped,
                // and the method still returns normally.
                ProtocolSender.Instance.LogException(exc, infrastructure);
            }
        }

        /// <summary>
        /// Funkce slouzici k preneseni informace o tom, ze doslo ke zmene dat
        /// </summary>
        public void DataChanged()
        {
            // The flag is set even while events are suppressed. Only the notification to the
            // master form is held back, and IndexChanged clears the flag itself after loading.
            dataChanged = true;
            if (!disableEvents)
                masterEditForm.DataChanged();
        }

        // ZOBRazovani a manipulace s Datovymi poloskami v jazykovych mutaci

        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Shared handler for the name box, the SEO text boxes and both checkboxes.
                // Whichever control fired, it copies both checkbox states into the level. Text
                // values are copied later, when focus leaves, through
                // UpdateLanguageAttributeValues.
                if (!disableEvents)
                {
                    // Save to parent
                    ((Level)actualItem).Hidden = cbHidden.Checked;
                    ((Level)actualItem).SaleForbidden = cbSaleForbidden.Checked;
                    DataChanged();
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc);
            }
        }

        private void TextBoxLeave(object sender, EventArgs e)
        {
            // Only a sender that is a plain TextBox is trimmed. Every sender then has all current
            // editor values written into the selected language attributes.
            if (sender is System.Windows.Forms.TextBox) ((System.Windows.Forms.TextBox)sender).Text = ((System.Windows.Forms.TextBox)sender).Text.Trim();
            UpdateLanguageAttributeValues();
        }

        #endregion

        #region IInfrastructureClient Members

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        #endregion

        #region IInterModuleAccessListener Members

        public InterModuleMethodInvoker Invoker
        {
            get { return invoker; }
            set { invoker = value; }
        }
        #endregion


        #region IMasterEditControl Members

        public void IndexChanged()
        {
            // Caches that belong to one item are dropped. Description image snapshots and
            // inserted-file tracking start over for the new item. guestDiscount is cleared so that
            // GetGuestDiscount queries the anonymous account again.
            if (actualItem == null) return;

            _prevDescriptionImages = null;
            _prevEnhDescriptionImages = null;
            _insertedFiles = null;

            guestDiscount = null;

            // Suppressing events while filling controls keeps the master form from seeing the load
            // as an edit. dataChanged is reset afterwards because DataChanged still sets the flag
            // during the load.
            disableEvents = true;
            UpdateGUIData();
            disableEvents = false;
            dataChanged = false;
        }

        public void ActiveLanguageChanged()
        {
            // Moves the toolbar selection to the infrastructure's active language.
            tbLangAttrs.SelectLanguage(Infrastructure.ActiveLanguage.IDLanguage);
        }

        public void DefaultCurrencyChanged()
        {
        }
        #endregion

        private void UpdateGUIData()
        {
            // Fills the controls from actualItem and the language selected in tbLangAttrs. Work
            // that depends only on the level (files, discount objects, account lists) runs once
            // per IDLevel. Image, banner and discount displays are refreshed on every call.
            if (actualItem == null) return;
            cbHidden.Checked = ((Level)actualItem).Hidden;
            cbSaleForbidden.Checked = ((Level)actualItem).SaleForbidden;

            if (((Level)actualItem).LevelLangAttrs != null)
                tbLangAttrs.RefreshLanguages(((Level)actualItem).LevelLangAttrs);

            // A selected ID of -1 means the level has no language attributes yet. AddLangAttrs
            // adds one for the active language, selects it and calls this method again. The nested
            // call does the per-level loading, so the outer call finds lastLoadedImagesID already
            // matching.
            if (tbLangAttrs.GetSelectedLanguageID() == -1)
            {
                AddLangAttrs(infrastructure.ActiveLanguage);
            }
            else
            {
                leCategoryName.Enabled = true;
                LevelLangAttrs lla = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());

                if (lla != null)
                {
                    leCategoryName.Text = lla.Name;

                    // The helper for this level and language snapshots the existing description
                    // files once per item. It then writes the images to the designer temp folder,
                    // and both editors show local copies from that folder.
                    HtmlImageHelper imageHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage());
                    EnsurePrevDescriptionImages(imageHelper);
                    string dir = infrastructure.DesignerPaths.Temp;
                    imageHelper.SaveImagesToDir(dir);
                    wysiwygEditorDescription.LocalImages = imageHelper.GetDescriptionPictures();
                    wysiwygEditorDescription.LocalImagesRoot = dir;
                    wysiwygEditorEnhancedDescription.LocalImages = imageHelper.GetEnhancedDescriptionPictures();
                    wysiwygEditorEnhancedDescription.LocalImagesRoot = dir;

                    wysiwygEditorDescription.XhtmlBodyCode = lla.Description;
                    wysiwygEditorEnhancedDescription.XhtmlBodyCode = lla.EnhancedDescription;

                    wysiwygEditorDescription.Enabled = true;
                    wysiwygEditorEnhancedDescription.Enabled = true;

                    lbKeyWords.BeginUpdate();
                    try
                    {
                        lbKeyWords.Items.Clear();
                        // Keywords are kept as one comma-separated string; empty pieces are
                        // dropped. For example, "red,,blue" becomes the two entries "red" and
                        // "blue". Pieces are not trimmed here, so "red, blue" keeps a leading
                        // space on " blue".
                        lbKeyWords.Items.AddRange(lla.Keywords.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    finally
                    {
                        lbKeyWords.EndUpdate();
                    }
                    lbKeyWords.Enabled = true;
                    ownfields.RefreshLangData(lla);
                    UpdateKeywordButtons();
                }
                // SEO fields and the URL tab reload for the selected language; own fields reload
                // for the item.
                ShowSEOData();

                LoadUrlReferenceControl();
                ownfields.LoadData(actualItem as ISObjectBase);
            }

            // Files and discounts load only when the level ID differs from the last one loaded.
            // Switching languages on the same level therefore keeps pending discount edits and
            // pending file changes. lastLoadedImagesID starts at -1, so the first level always
            // loads.
            if (lastLoadedImagesID != ((Level)actualItem).IDLevel)
            {
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.Categories, ((Level)actualItem).IDLevel);
                lastLoadedImagesID = ((Level)actualItem).IDLevel;

                customerRole = infrastructure.BusinessCore.GetRole(EnumRole.CUSTOMER);
                // guestAccount is set here before LoadDiscountsForAccounts, because that method
                // compares each account's key against it.
                guestAccount = infrastructure.BusinessCore.GetAnonymousAccount();

                // A level still in INSERTED state is not queried for a customer-role discount.
                if (((Level)actualItem).GetTotalSaveState() != EnumSaveState.INSERTED)
                    customerRoleDiscount = customerRole.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);

                guestDiscount = GetGuestDiscount();


                LoadDiscountsForAccounts();
                LoadDiscountsForAccountGroups();
            }

            ShowImagesInListBox();
            ShowBanner();

            // Missing discount objects are shown as 0. A value of 0 also makes SaveDisounts remove
            // the discount.
            if (customerRoleDiscount != null)
                ceDiscount.Value = customerRoleDiscount.Value;
            else
                ceDiscount.Value = 0.0D;

            if (guestDiscount != null)
                ceGuestDiscount.Value = guestDiscount.Value;
            else
                ceGuestDiscount.Value = 0.0D;
        }

        private void ShowSEOData()
        {
            // With no language selected, the SEO boxes are emptied and disabled and both
            // checkboxes are cleared.
            if (ActualItemObject.LevelLangAttrs != null) tbLangAttrs.RefreshLanguages(ActualItemObject.LevelLangAttrs);
            if (tbLangAttrs.GetSelectedLanguageID() == -1)
            {
                tbFriendlyName.Text = string.Empty;
                tbTitle.Text = string.Empty;
                tbFriendlyName.Enabled = false;
                tbTitle.Enabled = false;
                tbPageDescription.Text = string.Empty;
                chbFriendlyNameEnabled.Checked = false;
                chbTitleEnabled.Checked = false;
            }
            else
            {
                LevelLangAttrs lla = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                tbFriendlyName.Text = lla.FriendlyName;
                // Checked is set before Text on purpose. chbTitle_CheckedChanged copies the
                // category name into tbTitle when the box becomes checked, and the next lines then
                // replace it with the stored title. Each checkbox state comes from whether its
                // stored value is non-empty.
                chbTitleEnabled.Checked = lla.Title != string.Empty;
                tbTitle.Enabled = chbTitleEnabled.Checked;
                tbTitle.Text = lla.Title;
                tbPageDescription.Text = lla.PageDescription;
                // Here Text is set before Checked. The friendly-name handler does nothing while
                // disableEvents is set, as it is during IndexChanged, so the stored text stays.
                chbFriendlyNameEnabled.Checked = lla.FriendlyName != string.Empty;
                tbFriendlyName.Enabled = chbFriendlyNameEnabled.Checked;
            }
        }

        private void LoadDiscountsForAccounts()
        {
            // Accounts with a discount on this level are copied into the editable list. The
            // anonymous account is skipped because its discount is edited through ceGuestDiscount.
            // Pending deletions from an earlier level are discarded.
            Quaretix.InShop.BusinessLayer.AccountCollection accounts = ((Level)actualItem).GetAccountsWithSpecialDiscount();
            accountDiscounts.Clear();
            for (int i = 0; i <= accounts.Count - 1; i++)
            {
                if (accounts[i].PrimaryKey != guestAccount.PrimaryKey)
                    accountDiscounts.Add(accounts[i]);
            }
            accountDiscountsDeleted.Clear();
            RefreshDataInGridAccountDiscounts();
        }


        private void RefreshDataInGridAccountDiscounts()
        {
            // The grid runs in virtual mode. Changing RowCount makes it ask CellValueNeeded again.
            // When the count is unchanged, for example after editing one of 3 rows, Invalidate
            // forces the repaint that shows the new value.
            if (accountDiscounts.Count != dgAccountDiscount.RowCount)
                dgAccountDiscount.RowCount = accountDiscounts.Count;
            else
                dgAccountDiscount.Invalidate();
        }

        private void LoadDiscountsForAccountGroups()
        {
            // Same load as for accounts, without an exclusion. Every account group with a discount
            // on the level is listed, and pending deletions are reset.
            AccountGroupCollection accountGroups = ((Level)actualItem).GetAccountGroupsWithSpecialDiscount();
            accountGroupDiscounts.Clear();
            for (int i = 0; i <= accountGroups.Count - 1; i++)
                accountGroupDiscounts.Add(accountGroups[i]);
            accountGroupDiscountsDeleted.Clear();
            RefreshDataInGridAccountGroupDiscounts();
        }

        private void RefreshDataInGridAccountGroupDiscounts()
        {
            if (accountGroupDiscounts.Count != dgAccountGroupDiscount.RowCount)
                dgAccountGroupDiscount.RowCount = accountGroupDiscounts.Count;
            else
                dgAccountGroupDiscount.Invalidate();
        }

        private Discount GetGuestDiscount()
        {
            // A cached guestDiscount, created by the guest box or loaded earlier, is returned as
            // is. Otherwise the anonymous account is asked, and that call may give null.
            if (guestAccount == null)
                guestAccount = infrastructure.BusinessCore.GetAnonymousAccount();

            if (guestDiscount == null)
                return guestAccount.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
            else
                return guestDiscount;
        }

        private Discount CreateGuestDiscount()
        {
            // Creates a new discount on the anonymous account for this level. The exception stops
            // the guest box handler when no anonymous account can be obtained.
            if (guestAccount == null)
                guestAccount = infrastructure.BusinessCore.GetAnonymousAccount();

            if (guestAccount == null)
                throw new Exception("Guest account is null!");

            return guestAccount.RightsHolder.AddSpecialDiscountForLevel((Level)actualItem);
        }

        private void ShowBanner()
        {
            // The banner belongs to the selected language's attributes, not to the level. The
            // picture box is cleared first, so a missing banner leaves it empty.
            pbBanner.Image = null;

            LevelLangAttrs llaBanner = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());

            if (llaBanner != null)
            {
                if (!string.IsNullOrEmpty(llaBanner.IDBanner))
                {
                    SQLFile bannerFile = null;
                    bannerFile = sqlFileSystem.GetFileByID(llaBanner.IDBanner);
                    btnDeleteBanner.Enabled = bannerFile != null;
                    if (bannerFile == null)
                    {
                        //Pokud neni soubor nacteny, tak stejne potrebuji mit objekt, ktery reprezentuje DataNull
                        bannerFile = new SQLFile();
                        bannerFile.DataAssigned = false;
                    }

                    // The full image is preferred. Without one, the link label is shown when the
                    // file's ImageType is 1, with the stored banner name as its text, and the
                    // thumbnail is used instead.
                    pbBanner.Image = bannerFile.GetImageAsImage();
                    if (pbBanner.Image != null)
                    {
                        pbBanner.Height = pbBanner.Image.Height;
                        pbBanner.Width = pbBanner.Image.Width;
                    }
                    else
                    {
                        linkLabel1.Visible = bannerFile.ImageType == 1;
                        linkLabel1.Text = llaBanner.Banner;
                        pbBanner.Image = bannerFile.GetThumbnailAsImage();

                        if (pbBanner.Image != null)
                        {
                            pbBanner.Height = pbBanner.Image.Height;
                            pbBanner.Width = pbBanner.Image.Width;
                        }
                    }
                }
            }

            if (pbBanner.Image == null)
            {
                // Without any image, the picture box is resized to the panel height minus the
                // toolbar height.
                pbBanner.Height = pBanner.Height - tsBanner.Height;
                pbBanner.Width = pBanner.Width - tsBanner.Width;
            }


            // The delete menu stays enabled while a thumbnail, a picture or a banner image exists.
            // ShowImagesInListBox sets it too, but UpdateGUIData calls ShowBanner after it, so
            // this value is the one that stays.
            btnDeletePicture.Enabled = (((Level)actualItem).Thumbnail != String.Empty || ((Level)actualItem).Picture != String.Empty) || (pbBanner.Image != null);
        }

        private void ShowImagesInListBox()
        {
            imageListBox.BeginUpdate();
            try
            {
                // The list holds at most one item, which pairs the thumbnail with the picture. It
                // stays empty when neither ID is set.
                imageListBox.Items.Clear();
                if (((Level)actualItem).IDThumbnail != String.Empty || ((Level)actualItem).IDPicture != String.Empty)
                {
                    SQLFile thumbnailFile = null;
                    SQLFile pictureFile = null;
                    if (((Level)actualItem).IDThumbnail != String.Empty)
                    {
                        thumbnailFile = sqlFileSystem.GetFileByID(((Level)actualItem).IDThumbnail);
                    }
                    if (((Level)actualItem).IDPicture != String.Empty)
                    {
                        pictureFile = sqlFileSystem.GetFileByID(((Level)actualItem).IDPicture);
                    }
                    // Each delete command is enabled only when its file was found in the loaded
                    // file system. Missing files get empty placeholders so the list item can still
                    // show the other image.
                    btnDeleteThumbnail.Enabled = thumbnailFile != null;
                    btnDeleteBigPicture.Enabled = pictureFile != null;
                    if (thumbnailFile == null)
                    {
                        //Pokud neni soubor nacteny, tak stejne potrebuji mit objekt, ktery reprezentuje DataNull
                        thumbnailFile = new SQLFile();
                        thumbnailFile.DataAssigned = false;
                    }
                    if (pictureFile == null)
                    {
                        //Pokud neni soubor nacteny, tak stejne potrebuji mit objekt, ktery reprezentuje DataNull
                        pictureFile = new SQLFile();
                        pictureFile.DataAssigned = false;
                    }
                    ImageListBoxItem item = new ImageListBoxItem(thumbnailFile, pictureFile);
                    imageListBox.Items.Add(item);
                }

                btnDeletePicture.Enabled = (((Level)actualItem).Thumbnail != String.Empty || ((Level)actualItem).Picture != String.Empty) || (pbBanner.Image != null);
            }
            finally
            {
                imageListBox.EndUpdate();
            }
        }

        public bool IsURL(string dummy)
        {
            return dummy.ToLower().StartsWith("http:");
        }

        #region IModulControl members

        #region property ActualItem
        public BaseBusinessObject ActualItem
        {
            get { return actualItem; }
            set { actualItem = value; }
        }

        public Level ActualItemObject
        {
            // The setter takes a Level but stores it in the same actualItem field as ActualItem.
            get { return (Level)actualItem; }
            set { actualItem = value; }
        }
        #endregion


        public bool UpdateObject(bool showMessage, bool checkVersion)
        {
            // check for data changes
            if (showMessage && dataChanged)
            {
                // ask if user really wants to change data
                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(69), infrastructure.LanguageManager.GetString(68), MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.No) return true;
            }


            // check for name completion for the language attribute
            for (int c = 0; c <= ((Level)actualItem).LevelLangAttrs.Count - 1; c++)
                if (((Level)actualItem).LevelLangAttrs[c].Name.Trim() == string.Empty)
                {
                    StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(267), string.Format(infrastructure.LanguageManager.GetString(528), ((Level)actualItem).LevelLangAttrs[c].Language.Name), MessageBoxButtons.OK, MessageBoxIcon.Error, infrastructure.LanguageManager);
                    tbLangAttrs.SelectLanguage(((Level)actualItem).LevelLangAttrs[c].Language.IDLanguage);
                    leCategoryName.Focus();
                    return false;
                }


            // check active controls (if there are some)
            ((Level)actualItem).Hidden = cbHidden.Checked;
            ((Level)actualItem).SaleForbidden = cbSaleForbidden.Checked;
            // Checkbox states and own fields are copied into the item just before Save, so values
            // set since the last change event are included.
            ownfields.UpdateObject(actualItem as ISObjectBase);

            try
            {
                // The level is saved before the discounts. When SaveDisounts then fails, its
                // transaction is rolled back, but the level save stays and false is returned.
                actualItem.Save(checkVersion);

                if (!SaveDisounts()) return false;

                // Files created while a new level was being added carry the ID the level had at
                // that time. They are re-pointed to the ID it has after Save before the file
                // system applies its changes.
                if (editorMode == EditorModes.Add)
                {
                    foreach (SQLFile file in sqlFileSystem.Files)
                    {
                        file.SubLevelID = ((Level)actualItem).IDLevel;
                    }
                }

                sqlFileSystem.ApplyChanges();
                urlReferenceControl.SaveData();

                // Clearing the list keeps MasterFormClosing from deleting description files that
                // are now saved.
                if (_insertedFiles != null) _insertedFiles.Clear();

                // Description files that were in the snapshot but are no longer referenced are
                // removed after the save.
                removeUnusedDescriptionImages();
                
                dataChanged = false;

                return true;
            }
            catch (EObjectOldVersion)
            {
                // On a version conflict, Yes saves again with checkVersion false; because
                // dataChanged is still set, the confirmation question appears again when
                // showMessage is true. No reloads the item through the master form and reports
                // failure.
                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(204), infrastructure.LanguageManager.GetString(205), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // save the item
                    return UpdateObject(showMessage, false);
                }
                else
                {
                    masterEditForm.RefreshActualItem();
                    return false;
                }
            }

        }



        public bool IsDataChanged
        {
            get { return dataChanged; }
        }

        public UserControl ClientUserControl
        {
            get { return this; }
        }
        #endregion

        #region IMasterEditControl Members

        public EditorModes EditorMode
        {
            get { return editorMode; }
            set { editorMode = value; }
        }

        public IMasterEditForm MasterEditForm
        {
            set { masterEditForm = value; }
        }

        public BaseBusinessObject CreateNewItem()
        {
            Level parentLevel, newLevel;

            // vyber, kde se pridava uzel
            if (((CategoriesCodebook)(masterEditForm.objCodebook)).CategoryTreeView.ViewMode == CategoryTreeViewMode.FullView)
            {
                parentLevel = ((CategoriesCodebook)(masterEditForm.objCodebook)).CategoryTreeView.GetSelectedLevel();
            }
            else
            {
                if (((CategoriesCodebook)(masterEditForm.objCodebook)).CategoryTreeView.IsRootSelected())
                {
                    parentLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevel(((CategoriesCodebook)(masterEditForm.objCodebook)).CategoryTreeView.SelectedCategoryID, false);
                }
                else
                {
                    parentLevel = ((CategoriesCodebook)(masterEditForm.objCodebook)).CategoryTreeView.GetSelectedLevel();
                }
            }

            // Without a parent, a root level is created.
            if (parentLevel == null)
            {
                newLevel = infrastructure.BusinessCore.CreateRootLevel();
            }
            else
            {
                newLevel = parentLevel.CreateSubLevel();
            }

            // The new level gets attributes for the active language, so UpdateGUIData finds a
            // selected language and does not add one.
            newLevel.AddNewLanguageAttrs(infrastructure.ActiveLanguage);

            return newLevel;
        }

        public void FocusDefaultControl()
        {
            leCategoryName.Focus();
        }

        public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
        {
            // The index and collection arguments are not used; only the category tree is
            // refreshed. The method returns true without a tree and false after refreshing it.
            if (categoryTreeView == null) return true;

            if (categoryTreeView.IsRootSelected())
            {
                categoryTreeView.RefreshTree(false);
            }
            else
            {
                categoryTreeView.RefreshLevel(categoryTreeView.SelectedNode);
            }


            return false;
        }
        #endregion

        #region Main ToolBar for LanguageAttributes methods

        private void tbLangAttrs_OnLanguageChanged(object sender, EventArgs e)
        {
            // stav dat z jazyk. mutace neni data, ktera se createuji pri akci, proto
            // DirtyData se nastavi na tu hodnosu jak by data skutecne neco zmenila
            bool dataSave = dataChanged;
            if (ownfields != null) ownfields.UpdateLangAttrs();
            this.UpdateGUIData();
            dataChanged = dataSave;
        }

        private void ownfields_datachanged(object sender, EventArgs e)
        {
            this.DataChanged();
        }
        private void ownfields_OnLangAttrsChanged(object sender, EventArgs e)
        {
            // Own-field language values are written into the selected attributes straight away,
            // together with the rest of the editor values.
            this.DataChanged();
            UpdateLanguageAttributeValues();
        }

        private void tbLangAttrs_OnAddLanguageClicked(object sender, System.EventArgs e)
        {
            // It is neccessary to use trim on the rembringed text
            LangAttrTextBoxLeave(sender, e);

            List<BaseBusinessObject> list = CodebookHelper.ShowCodebookForSelection(false, new LanguagesCodebook(), infrastructure, invoker);
            // Attributes for languages that no longer exist are pruned even when the user picks
            // nothing. An empty selection returns before the dirty notification, and only the
            // first selected language is used.
            DeleteDeletedLanguages();

            // Since this is own defined, it it neccessary to check a null return
            if (list.Count == 0) return;

            // Choosing a language the level already has just selects it; otherwise new empty
            // attributes are added for it.
            if (tbLangAttrs.LanguageExists(((Language)list[0]).IDLanguage))
            {
                tbLangAttrs.SelectLanguage(((Language)list[0]).IDLanguage);
                UpdateGUIData();
                leCategoryName.Focus();
            }
            else
            {
                ((Level)actualItem).AddNewLanguageAttrs((Language)list[0]);
                tbLangAttrs.RefreshLanguages(((Level)actualItem).LevelLangAttrs);
                tbLangAttrs.SelectLanguage(((Language)list[0]).IDLanguage);
                UpdateGUIData();
                leCategoryName.Focus();
            }
            // Aktivator pro oznameni ItemChanged
            TextBoxTextChanged(sender, e);
        }

        private void LangAttrTextBoxLeave(object sender, System.EventArgs e)
        {
            leCategoryName.Text = leCategoryName.Text.Trim();

            UpdateLanguageAttributeValues();
        }


        /// <summary>
        /// Updates language attribute values
        /// </summary>
        private void UpdateLanguageAttributeValues()
        {
            // Writes the editor contents into the attributes of the selected language.
            // getXhtmlBody parses the HTML and stores embedded images, adding new file IDs to
            // _insertedFiles. Nothing is written when no attributes match the selection.
            LevelLangAttrs lla = ((LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID()));
            if (lla != null)
            {
                lla.Name = leCategoryName.Text;
                string descriptionBody = getXhtmlBody(wysiwygEditorDescription);
                lla.Description = descriptionBody;

                string editorBody = getXhtmlBody(wysiwygEditorEnhancedDescription);
                lla.EnhancedDescription = editorBody;

                lla.Keywords = GetKeywords();
                ownfields.UpdateLanguageAttributeValues(lla);
            }
        }

        private void tbLangAttrs_OnDeleteLanguageClicked(object sender, System.EventArgs e)
        {
            // It is neccessary to use trim on the rembringed text
            LangAttrTextBoxLeave(sender, e);

            // delete only if there is some language attribute 
            if (tbLangAttrs.GetSelectedLanguageID() == -1) return;

            // Ask if user really wants to delete
            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(186), string.Format(infrastructure.LanguageManager.GetString(188), ((LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LanguageAttrs, tbLangAttrs.GetSelectedLanguageID())).Language.Name), MessageBoxButtons.YesNo, MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.Yes)
            {
                //delete images of texts
                HtmlImageHelper imageHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage());
                // The description-file snapshot is taken before the language's images are deleted,
                // so removeUnusedDescriptionImages can still compare against them after the save.
                EnsurePrevDescriptionImages(imageHelper);
                imageHelper.DeleteLangAttrs(tbLangAttrs.GetSelectedLanguageID());
                //remove current element                
                int i = tbLangAttrs.ComboBoxSelectedIndex;
                ((Level)actualItem).LevelLangAttrs.Remove(i);

                tbLangAttrs.RefreshLanguages(((Level)actualItem).LevelLangAttrs);
                tbLangAttrs.SelectLanguage(((Level)actualItem).LevelLangAttrs[0].IDLanguage);
                UpdateGUIData();
                leCategoryName.Focus();
            }
            // Aktivator pro oznameni ItemChanged
            TextBoxTextChanged(sender, e);
        }

        /// <summary>
        /// Deletes deleted languages from current item
        /// </summary>
        private void DeleteDeletedLanguages()
        {
            // Iterates backwards so Remove(i) does not shift the entries still to be checked. Here
            // deleted is true when the language still exists. For attributes [cs, en, de] and
            // languages {cs, en}, only de is removed.
            LanguageCollection languages = infrastructure.BusinessCore.GetLanguages();

            for (int i = ((Level)actualItem).LanguageAttrs.Count - 1; i >= 0; i--)
            {
                bool deleted = false;

                for (int j = 0; j <= languages.Count - 1; j++)
                {
                    if (languages[j].IDLanguage == ((Level)actualItem).LevelLangAttrs[i].Language.IDLanguage)
                    {
                        deleted = true;
                        break;
                    }
                }
                if (!deleted) ((Level)actualItem).LevelLangAttrs.Remove(i);
            }
        }
        #endregion

        #region Keywords management

        /// <summary>
        /// Updates enabled state of keyword buttons
        /// </summary>
        private void UpdateKeywordButtons()
        {
            // Adding needs a selected language. Editing and deleting need at least one selected
            // keyword.
            btnAddKeyWord.Enabled = tbLangAttrs.GetSelectedLanguageID() != -1;
            btnUpdateKeyWord.Enabled = (this.lbKeyWords.Items.Count > 0) && (this.lbKeyWords.SelectedIndex >= 0);
            btnDeleteKeyWord.Enabled = (this.lbKeyWords.Items.Count > 0) && (this.lbKeyWords.SelectedIndex >= 0);
        }

        /// <summary>
        /// Creates new keyword and adds it to listview
        /// </summary>
        private void btnAddKeyWord_Click(object sender, System.EventArgs e)
        {
            string s = "";
            // The input may hold several comma-separated keywords. Each one is trimmed and
            // compared with the list without regard to case. A match is selected; a new keyword is
            // appended and becomes the selection. For example, with the list ["Shoes"] and input
            // "shoes, boots", "Shoes" is matched and "boots" is added at index 1.
            this.lbKeyWords.SelectedItems.Clear();

            if (InputQuery.Show(infrastructure.LanguageManager.GetString(498), null, string.Format(infrastructure.LanguageManager.GetString(499), InstanceInfo.GetLevelLabel4st(ActualItemObject)), infrastructure.LanguageManager.GetString(500), string.Empty, infrastructure, out s))
            {
                bool exist = false;
                string[] ss = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tkey in ss)
                {
                    string key = tkey.Trim();
                    exist = false;
                    for (int i = 0; i <= this.lbKeyWords.Items.Count - 1; i++)
                    {
                        if (((string)this.lbKeyWords.Items[i]).ToLower().CompareTo(key.ToLower()) == 0)
                        {
                            exist = true;
                            this.lbKeyWords.SelectedIndex = i;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        this.lbKeyWords.Items.Add(key);
                        if (this.lbKeyWords.Items.IndexOf(key) > -1)
                        {
                            // ClearSelected comes first because the list allows multiple
                            // selection, so only the newly added keyword ends up selected.
                            this.lbKeyWords.ClearSelected();
                            this.lbKeyWords.SelectedIndex = this.lbKeyWords.Items.IndexOf(key);
                        }
                    }
                }

                // Save to parent

                dataChanged = true;
                if (!disableEvents)
                    masterEditForm.DataChanged();
                UpdateLanguageAttributeValues();
            }
            // Manage interface
            UpdateKeywordButtons();
        }

        private void btnUpdateKeyWord_Click(object sender, System.EventArgs e)
        {
            string oldKeywords = (string)this.lbKeyWords.SelectedItem;

            if (InputQuery.Show(infrastructure.LanguageManager.GetString(501), null, infrastructure.LanguageManager.GetString(502), infrastructure.LanguageManager.GetString(500), oldKeywords, infrastructure, out oldKeywords))
            {
                int oldItemIndex = this.lbKeyWords.SelectedIndex;
                // The selected entry is replaced by the edited text, which may hold several
                // keywords. Each one first drops any case-insensitive duplicate and is then
                // inserted at the old position, so later keywords end up before earlier ones. With
                // [a, b, c], b selected and input "x, y", the result is [a, y, x, c].
                this.lbKeyWords.Items.RemoveAt(this.lbKeyWords.SelectedIndex);

                string[] ss = oldKeywords.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string tkey in ss)
                {
                    // Smazani predesle existence klice v seznamu klicu
                    string key = tkey.Trim();
                    for (int i = this.lbKeyWords.Items.Count - 1; i >= 0; i--)
                    {
                        if (((string)this.lbKeyWords.Items[i]).ToLower().CompareTo(key.ToLower()) == 0)
                        {
                            this.lbKeyWords.Items.RemoveAt(i);
                        }
                    }
                    // Zadani noveho klice a jeho znovu zarazeni na puvodni pozici
                    this.lbKeyWords.Items.Insert(oldItemIndex, key);
                }
                this.lbKeyWords.SelectedItems.Clear();
                this.lbKeyWords.SelectedIndex = oldItemIndex;

                // save to parent

                dataChanged = true;
                if (!disableEvents)
                    masterEditForm.DataChanged();
                UpdateLanguageAttributeValues();
            }

            // zobrazovani objektu
            UpdateKeywordButtons();
        }

        private void lbKeyWords_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateKeywordButtons();
        }

        /// <summary>
        /// Deletes selected keywords
        /// </summary>
        private void btnDeleteKeyWord_Click(object sender, System.EventArgs e)
        {
            if (this.lbKeyWords.SelectedItems.Count > 0)
            {
                // The selected keywords are joined with ", " for the confirmation text. After
                // confirmation they are removed back to front, so indices still to be checked stay
                // valid, and the first remaining item is selected.
                var listOfKeywordsToRemove = new System.Text.StringBuilder();
                for (int i = 0; i <= this.lbKeyWords.SelectedItems.Count - 1; i++)
                {
                    listOfKeywordsToRemove.Append((string)this.lbKeyWords.SelectedItems[i]);
                    if (i < this.lbKeyWords.SelectedItems.Count - 1) listOfKeywordsToRemove.Append(", ");
                }

                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(504), string.Format(infrastructure.LanguageManager.GetString(503), listOfKeywordsToRemove.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    for (int i = this.lbKeyWords.Items.Count - 1; i >= 0; i--)
                    {
                        if (this.lbKeyWords.SelectedItems.IndexOf(this.lbKeyWords.Items[i]) >= 0) this.lbKeyWords.Items.RemoveAt(i);
                    }
                    this.lbKeyWords.SelectedItems.Clear();
                    if (this.lbKeyWords.Items.Count > 0) this.lbKeyWords.SelectedIndex = 0;
                }
                // Save to parent

                dataChanged = true;
                if (!disableEvents)
                    masterEditForm.DataChanged();
                UpdateLanguageAttributeValues();
            }
            UpdateKeywordButtons();
        }

        /// <summary>
        /// Constructs keywords
        /// </summary>
        private string GetKeywords()
        {
            // Joins the list with plain commas and no spaces. ["red", "blue"] becomes "red,blue",
            // and an empty list gives an empty string, which UpdateGUIData splits back into no
            // entries.
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            for (int i = 0; i <= this.lbKeyWords.Items.Count - 1; i++)
            {
                s.Append(this.lbKeyWords.Items[i]);
                if (i < this.lbKeyWords.Items.Count - 1) s.Append(",");
            }
            return s.ToString();
        }

        #endregion

        #region Images

        private string GetImageFileName(string fileName, short imageType, out bool result)
        {
            // Only the file name is kept, and its uniqueness is checked per image type; the
            // callers pass 1 for thumbnails, 0 for pictures and 2 for banners. A free name is
            // returned unchanged with result true.
            fileName = Path.GetFileName(fileName);
            result = true;

            if (ActualItemObject.PictureExists(fileName, imageType))
            {
                int i = 1;
                bool free = false;
                string newFileName = fileName;

                while (!free)
                {
                    // A counter is put before the extension until a free name is found. When
                    // "logo.png" and "logo1.png" are taken, "logo2.png" is offered.
                    newFileName = System.IO.Path.GetFileNameWithoutExtension(fileName) + i.ToString() + Path.GetExtension(fileName);
                    free = !ActualItemObject.PictureExists(newFileName, imageType);
                    i++;
                }
                string newFile = newFileName;

                InputQueryForm dialog = new InputQueryForm();
                try
                {
                    dialog.Text = infrastructure.LanguageManager.GetString(1721);
                    dialog.ThinPanel.Text = " " + infrastructure.LanguageManager.GetString(1722);
                    dialog.LabeledEdit.Text = newFileName;
                    // Tag keeps the offered name, so GetNewFileName can fall back to it and reuse
                    // its extension.
                    dialog.LabeledEdit.Tag = newFileName;
                    dialog.LabeledEdit.LabelText = infrastructure.LanguageManager.GetString(1723);
                    dialog.LabeledEdit.Leave += new EventHandler(LabeledEdit_Leave);
                    dialog.LabeledEdit.TextChanged += new EventHandler(LabeledEdit_TextChanged);

                    if (infrastructure != null)
                    {
                        dialog.ButtonOK.Text = infrastructure.LanguageManager.GetString(10);
                        dialog.ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
                    }

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The name the user typed is checked again, so the dialog comes back
                        // until a free name is chosen or the user cancels.
                        return GetImageFileName(dialog.LabeledEdit.Text, imageType, out result);
                    }

                    // Cancelling sets result false and returns an empty string; each add command
                    // then stops without changing anything.
                    result = false;
                    return string.Empty;
                }
                finally
                {
                    dialog.Dispose();
                }
            }

            return fileName;
        }

        private void LabeledEdit_TextChanged(object sender, EventArgs e)
        {
            ((AVLabeledEdit)sender).LabelText = string.
                Format(infrastructure.LanguageManager.GetString(1724),
                GetNewFileName(((AVLabeledEdit)sender).Tag.ToString(), DiacriticRemover.RemoveDiacritic(((AVLabeledEdit)sender).Text.Trim())));
        }

        private void LabeledEdit_Leave(object sender, EventArgs e)
        {
            ((AVLabeledEdit)sender).Text = GetNewFileName(((AVLabeledEdit)sender).Tag.ToString(), DiacriticRemover.RemoveDiacritic(((AVLabeledEdit)sender).Text.Trim()));
        }

        private string GetNewFileName(string oldFileName, string newFileName)
        {
            // Keeps ASCII letters, digits and underscores from the typed name without its
            // extension. Every other character becomes an underscore, and runs of underscores are
            // collapsed. The extension always comes from the old name. For example, the old name
            // "logo1.png" with typed "my logo!.jpg" gives "my_logo_.png". Nothing usable left
            // gives the old name.
            string name = System.IO.Path.GetFileNameWithoutExtension(newFileName);
            const string allowed = @"abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in name)
            {
                if (allowed.IndexOf(c) >= 0) sb.Append(c);
                else sb.Append("_");
            }
            string s = sb.ToString();
            while (s.IndexOf("__") > -1) s = s.Remove(s.IndexOf("__"), 1);
            if (s == string.Empty) s = oldFileName; else s += System.IO.Path.GetExtension(oldFileName);

            return s;
        }

        private void btnAddThumbnail_Click(object sender, System.EventArgs e)
        {
            bool isUrl;
            string fileName;
            ImageSelectorReturnType imageType;

            // The old thumbnail file is deleted before the new one is built, so a later failure or
            // a declined prompt leaves the level without a thumbnail.
            if (ImageSelector.ImageSelector.SelectImage(infrastructure, out fileName, out isUrl, out imageType, false))
            {
                string s = fileName;
                bool accepted;
                s = GetImageFileName(fileName, 1, out accepted);
                if (!accepted) return;

                if (((Level)actualItem).IDThumbnail != string.Empty)
                {
                    SQLFile sqlFile = sqlFileSystem.GetFileByID(((Level)actualItem).IDThumbnail);
                    if (sqlFile != null)
                    {
                        sqlFileSystem.DeleteFile(sqlFile.ID.ToString());
                        ((Level)actualItem).Thumbnail = string.Empty;
                        ((Level)actualItem).IDThumbnail = string.Empty;
                    }
                }

                if (imageType == ImageSelectorReturnType.FileName)
                {
                    // A local file is stored with a generated thumbnail and its full data. Its
                    // name is taken from the chosen name, and its extension and path from the
                    // source. A source "C:\img\photo.JPG" saved as "photo1.JPG" gives name
                    // "photo1", extension ".JPG" and path "C:\img".
                    SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);

                    using (MemoryStream memStream = new MemoryStream())
                    {
                        int width, height, size;
                        if (ImageProcessor.CreateThumbnailFromFile(fileName, memStream, infrastructure, out width, out height, out size))
                        {
                            sqlFile.AssignThumbnailFromStream(memStream);
                        }

                        ((Level)actualItem).IDThumbnail = sqlFile.ID.ToString();
                        ((Level)actualItem).Thumbnail = s;
                        sqlFile.OriginalFileName = Path.GetFileNameWithoutExtension(s);
                        sqlFile.OriginalExtension = Path.GetExtension(fileName);
                        sqlFile.OriginalPath = Path.GetDirectoryName(fileName);
                        sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                        sqlFile.DataAssigned = true;
                        sqlFile.AssignDataFromFile(fileName);
                        sqlFile.DataWidth = width;
                        sqlFile.DataHeight = height;
                        sqlFile.ImageType = (short)SQLFileImageType.ImageFile;
                    }
                }
                else
                {
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        bool needToCreateSingleFile = false;

                        if (isUrl)
                        {
                            int width, height, size;
                            // For a URL, result 0 stores a link with a preview. Result 1 asks
                            // whether to store the link without a preview. Result 2 only shows an
                            // error and stores nothing.
                            int createRes = ImageProcessor.CreateThumbnailFromURL(fileName, memStream, infrastructure, out width, out height, out size);
                            if (createRes == 0)
                            {
                                // jde vytvorit thumbnail
                                SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);
                                sqlFile.OriginalFileName = fileName;
                                sqlFile.OriginalExtension = ".url";
                                sqlFile.DataAssigned = true;
                                sqlFile.DataWidth = width;
                                sqlFile.DataHeight = height;
                                sqlFile.Size = size;
                                sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                sqlFile.ImageType = (short)SQLFileImageType.Url;
                                sqlFile.AssignThumbnailFromStream(memStream);

                                ((Level)actualItem).Thumbnail = sqlFile.OriginalFileName.ToString();
                                ((Level)actualItem).IDThumbnail = sqlFile.ID.ToString();
                            }
                            else if (createRes == 1)
                            {
                                // nejde vytvorit, upozorni se a mozno je url stejne ulozit jako odkaz bez nahledu
                                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), string.Format(infrastructure.LanguageManager.GetString(552), fileName), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    needToCreateSingleFile = true;
                            }
                            else if (createRes == 2)
                            {
                                // nejde z techn. duvodu nic delat, jen lze vypsat hlasku
                                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), infrastructure.LanguageManager.GetString(554), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        else needToCreateSingleFile = true;

                        // A link-only file has no size, dimensions or thumbnail; it records just
                        // the address and the ".url" extension. A selection that is neither a file
                        // nor a URL is stored this way too.
                        if (needToCreateSingleFile)
                        {
                            SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);
                            sqlFile.OriginalFileName = fileName;
                            sqlFile.OriginalExtension = ".url";
                            sqlFile.DataAssigned = true;
                            sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                            sqlFile.ImageType = (short)SQLFileImageType.Url;

                            ((Level)actualItem).Thumbnail = sqlFile.OriginalFileName.ToString();
                            ((Level)actualItem).IDThumbnail = sqlFile.ID.ToString();
                        }
                    }
                }

                dataChanged = true;
                if (!disableEvents)
                    masterEditForm.DataChanged();
                ShowImagesInListBox();
            }
        }

        private void btnAddBigPicture_Click(object sender, System.EventArgs e)
        {
            bool isUrl;
            string fileName;
            ImageSelectorReturnType imageType;

            if (ImageSelector.ImageSelector.SelectImage(infrastructure, out fileName, out isUrl, out imageType, false))
            {
                string photoFileName = fileName;
                bool accepted;
                // Same flow as the thumbnail command, but it fills Picture and IDPicture. Unlike
                // the thumbnail command, a selection that is neither a file nor a URL stores
                // nothing.
                photoFileName = GetImageFileName(fileName, 0, out accepted);
                if (!accepted) return;

                if (((Level)actualItem).IDPicture != string.Empty)
                {
                    SQLFile sqlFile = sqlFileSystem.GetFileByID(((Level)actualItem).IDPicture);
                    if (sqlFile != null)
                    {
                        sqlFileSystem.DeleteFile(sqlFile.ID.ToString());
                        ((Level)actualItem).Picture = string.Empty;
                        ((Level)actualItem).IDPicture = string.Empty;
                    }
                }

                // podle typu se vytvori obrazek
                if (imageType == ImageSelectorReturnType.FileName)
                {
                    SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);

                    using (MemoryStream memStream = new MemoryStream())
                    {
                        int width, height, size;
                        if (ImageProcessor.CreateThumbnailFromFile(fileName, memStream, infrastructure, out width, out height, out size))
                        {
                            sqlFile.AssignThumbnailFromStream(memStream);
                        }

                        ((Level)actualItem).IDPicture = sqlFile.ID.ToString();
                        ((Level)actualItem).Picture = photoFileName;
                        sqlFile.OriginalFileName = Path.GetFileNameWithoutExtension(photoFileName);
                        sqlFile.OriginalExtension = Path.GetExtension(fileName);
                        sqlFile.OriginalPath = Path.GetDirectoryName(fileName);
                        sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                        sqlFile.DataAssigned = true;
                        sqlFile.AssignDataFromFile(fileName);
                        sqlFile.DataWidth = width;
                        sqlFile.DataHeight = height;
                        sqlFile.ImageType = (short)SQLFileImageType.ImageFile;
                    }
                }
                else
                {
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        bool needToCreateSingleFile = false;

                        if (isUrl)
                        {
                            int width, height, size;
                            int createRes = ImageProcessor.CreateThumbnailFromURL(fileName, memStream, infrastructure, out width, out height, out size);
                            if (createRes == 0)
                            {
                                // jde vytvorit thumbnail
                                SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);
                                sqlFile.OriginalFileName = fileName;
                                sqlFile.OriginalExtension = ".url";
                                sqlFile.DataAssigned = true;
                                sqlFile.DataWidth = width;
                                sqlFile.DataHeight = height;
                                sqlFile.Size = size;
                                sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                sqlFile.ImageType = (short)SQLFileImageType.Url;

                                sqlFile.AssignThumbnailFromStream(memStream);

                                ((Level)actualItem).Picture = sqlFile.OriginalFileName.ToString();
                                ((Level)actualItem).IDPicture = sqlFile.ID.ToString();
                            }
                            else if (createRes == 1)
                            {
                                // nejde vytvorit, upozorni se a mozno je url stejne ulozit jako odkaz bez nahledu
                                if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), string.Format(infrastructure.LanguageManager.GetString(552), fileName), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    needToCreateSingleFile = true;
                            }
                            else if (createRes == 2)
                            {
                                // nejde z techn. duvodu nic delat, jen lze vypsat hlasku
                                StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), infrastructure.LanguageManager.GetString(554), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }

                        if (needToCreateSingleFile)
                        {
                            SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);
                            sqlFile.OriginalFileName = fileName;
                            sqlFile.OriginalExtension = ".url";
                            sqlFile.DataAssigned = true;
                            sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                            sqlFile.ImageType = (short)SQLFileImageType.Url;

                            ((Level)actualItem).Picture = sqlFile.OriginalFileName.ToString();
                            ((Level)actualItem).IDPicture = sqlFile.ID.ToString();
                        }
                    }
                }
                dataChanged = true;
                if (!disableEvents)
                    masterEditForm.DataChanged();

                ShowImagesInListBox();
            }
        }

        private void btnDeleteThumbnail_Click(object sender, System.EventArgs e)
        {
            // After confirmation, the file is removed only when it is found in the loaded file
            // system; otherwise the level keeps its IDs and nothing is marked dirty.
            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512), infrastructure.LanguageManager.GetString(513), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SQLFile sqlFile = sqlFileSystem.GetFileByID(((Level)actualItem).IDThumbnail);
                if (sqlFile != null)
                {
                    sqlFileSystem.DeleteFile(sqlFile.ID.ToString());
                    ((Level)actualItem).Thumbnail = string.Empty;
                    ((Level)actualItem).IDThumbnail = string.Empty;
                    ShowImagesInListBox();
                    dataChanged = true;
                    if (!disableEvents)
                        masterEditForm.DataChanged();
                }
            }
        }

        private void btnDeleteBigPicture_Click(object sender, System.EventArgs e)
        {
            if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512), infrastructure.LanguageManager.GetString(514), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SQLFile sqlFile = sqlFileSystem.GetFileByID(((Level)actualItem).IDPicture);
                if (sqlFile != null)
                {
                    sqlFileSystem.DeleteFile(sqlFile.ID.ToString());
                    ((Level)actualItem).Picture = string.Empty;
                    ((Level)actualItem).IDPicture = string.Empty;
                    ShowImagesInListBox();
                    dataChanged = true;
                    if (!disableEvents)
                        masterEditForm.DataChanged();
                }
            }
        }

        private void imageListBox_MouseImageClick(object sender, SQLFile sqlFile, short imgType)
        {
            // Opens a viewer for the file the user clicked in the image list.
            AsyncImageViewer viewer = new AsyncImageViewer();
            viewer.ShowImage(sqlFile, infrastructure);
        }

        private void imageListBox_MouseImageEmptyClick(Object sender, int index, short imgType)
        {
            // v przipade pouziti ceskych klaves se tato metoda spousti a lze tak vyvolat akce, ktere ani nemuzou nastat
            // nutne ustredit
            if ((imgType == (short)SQLFileImageType.Thumbnail) && (btnAddThumbnail.Enabled))
                btnAddThumbnail_Click(btnAddThumbnail, new System.EventArgs());
            else if ((imgType == (short)SQLFileImageType.Image) && (btnAddBigPicture.Enabled))
                btnAddBigPicture_Click(btnAddBigPicture, new System.EventArgs());
        }
        #endregion

        private void ceDiscount_OnValueChanged(object sender, EventArgs e)
        {
            // The discount object is created on the first edit and clamped to the range 0 to 100.
            // An entry of 150 is stored as 100 and -5 as 0. SaveDisounts removes it when it is 0.
            if (customerRoleDiscount == null)
            {
                customerRoleDiscount = customerRole.RightsHolder.AddSpecialDiscountForLevel((Level)actualItem);
            }
            customerRoleDiscount.Value = Math.Max(0, (Math.Min(100, ceDiscount.Value)));
            DataChanged();
        }

        private void ceGuestDiscount_OnValueChanged(object sender, EventArgs e)
        {
            // Same as the customer-role box, but the discount hangs on the anonymous account.
            if (guestDiscount == null)
                guestDiscount = CreateGuestDiscount();

            guestDiscount.Value = Math.Max(0, (Math.Min(100, ceGuestDiscount.Value)));
            DataChanged();
        }

        private void dgAccountDiscount_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0
                && accountDiscounts != null
                && accountDiscounts.Count > 0)
            {
                // Column 0 shows the contact address name, or the username when the account has no
                // subject or address. Column 1 shows the discount as "N%", or "0%" when there is
                // none.
                if (e.ColumnIndex == 0)
                {
                    if (accountDiscounts[e.RowIndex].Subject != null)
                    {
                        if (accountDiscounts[e.RowIndex].Subject.ContactAddress != null)
                            e.Value = accountDiscounts[e.RowIndex].Subject.ContactAddress.GetFormatAddress(Address.FormatAddressType.NAME);
                        else
                            e.Value = accountDiscounts[e.RowIndex].Username;
                    }
                    else
                        e.Value = accountDiscounts[e.RowIndex].Username;
                }
                else
                {
                    // The discount is cached in the account's Tag the first time it is needed.
                    // SaveDisounts saves only accounts whose Tag is set.
                    if (accountDiscounts[e.RowIndex].Tag == null) accountDiscounts[e.RowIndex].Tag = accountDiscounts[e.RowIndex].RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
                    Discount discount = (Discount)accountDiscounts[e.RowIndex].Tag;
                    if (discount != null)
                        e.Value = discount.Value.ToString() + "%";
                    else
                        e.Value = "0%";
                }
            }
        }

        private void btnAccountDiscountAdd_Click(object sender, System.EventArgs e)
        {
            using (AccountDiscountAddForm frm = new AccountDiscountAddForm())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    bool alreadyExists = false;
                    int alreadyExistsIndex = -1;
                    // An account already in the list is updated rather than added twice. An
                    // account re-added after being removed leaves the pending deletions so it is
                    // not removed at save.
                    for (int i = 0; i <= accountDiscounts.Count - 1; i++)
                    {
                        if (accountDiscounts[i].PrimaryKey == frm.Account.PrimaryKey)
                        {
                            alreadyExists = true;
                            alreadyExistsIndex = i;
                            break;
                        }
                    }

                    if (!alreadyExists)
                    {
                        for (int i = 0; i <= accountDiscountsDeleted.Count - 1; i++)
                        {
                            if (accountDiscountsDeleted[i].PrimaryKey == frm.Account.PrimaryKey)
                            {
                                accountDiscountsDeleted.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    // Adding the discount to the account is held until SaveDisounts writes both
                    // inside its transaction.
                    frm.Account.PrepareForUpdate();

                    Discount discount;
                    if (!alreadyExists)
                    {
                        discount = frm.Account.RightsHolder.AddSpecialDiscountForLevel((Level)actualItem);
                        discount.Value = frm.Discount;
                        accountDiscounts.Add(frm.Account);
                    }
                    else
                    {
                        discount = accountDiscounts[alreadyExistsIndex].RightsHolder.AddSpecialDiscountForLevel((Level)actualItem);
                        discount.Value = frm.Discount;
                    }

                    RefreshDataInGridAccountDiscounts();
                    DataChanged();

                    // Every new personal discount adds a notice to the warning panel above the
                    // tabs.
                    warningPanel.AddWarning(infrastructure.LanguageManager.GetString("CategoriesCodebookEdit.PersonalDiscountWarning"));
                }
            }
        }

        private void btnAccountDiscountDelete_Click(object sender, System.EventArgs e)
        {
            // The account moves from the active list to the pending deletions. The discount is
            // removed in the database only by SaveDisounts.
            Account account = accountDiscounts[dgAccountDiscount.SelectedRows[0].Index];
            account.PrepareForUpdate();
            accountDiscounts.Remove(account);
            accountDiscountsDeleted.Add(account);
            RefreshDataInGridAccountDiscounts();
            DataChanged();
        }

        private void dgAccountDiscount_SelectionChanged(object sender, EventArgs e)
        {
            // Edit and delete need a selected row in a non-empty list; the grid's double-click
            // checks this state too.
            btnAccountDiscountDelete.Enabled = btnAccountDiscountEdit.Enabled = accountDiscounts.Count > 0 && dgAccountDiscount.SelectedRows.Count > 0;
        }

        private void dgAccountGroupDiscount_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0
                && accountGroupDiscounts != null
                && accountGroupDiscounts.Count > 0)
            {
                if (e.ColumnIndex == 0)
                {
                    // Groups are shown by their TextID. The discount column and the Tag caching
                    // work as in the account grid.
                    e.Value = accountGroupDiscounts[e.RowIndex].ISObject.TextID;
                }
                else
                {
                    if (accountGroupDiscounts[e.RowIndex].Tag == null) accountGroupDiscounts[e.RowIndex].Tag = accountGroupDiscounts[e.RowIndex].RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
                    Discount discount = (Discount)accountGroupDiscounts[e.RowIndex].Tag;
                    if (discount != null)
                        e.Value = discount.Value.ToString() + "%";
                    else
                        e.Value = "0%";
                }
            }
        }

        private void dgAccountGroupDiscount_SelectionChanged(object sender, EventArgs e)
        {
            btnAccountGroupDiscountDelete.Enabled = btnAccountGroupDiscountEdit.Enabled=accountGroupDiscounts.Count > 0 && dgAccountGroupDiscount.SelectedRows.Count > 0;
        }

        private void btnAccountGroupDiscountAdd_Click(object sender, System.EventArgs e)
        {
            using (AccountGroupDiscountAddForm frm = new AccountGroupDiscountAddForm())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    bool alreadyExists = false;
                    int alreadyExistsIndex = -1;
                    // Same duplicate check and undo of pending deletion as in the account add,
                    // keyed by the group's PrimaryKey.
                    for (int i = 0; i <= accountGroupDiscounts.Count - 1; i++)
                    {
                        if (accountGroupDiscounts[i].PrimaryKey == frm.AccountGroup.PrimaryKey)
                        {
                            alreadyExists = true;
                            alreadyExistsIndex = i;
                            break;
                        }
                    }

                    if (!alreadyExists)
                    {
                        for (int i = 0; i <= accountGroupDiscountsDeleted.Count - 1; i++)
                        {
                            if (accountGroupDiscountsDeleted[i].PrimaryKey == frm.AccountGroup.PrimaryKey)
                            {
                                accountGroupDiscountsDeleted.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    frm.AccountGroup.PrepareForUpdate();

                    Discount discount;
                    if (!alreadyExists)
                    {
                        discount = frm.AccountGroup.RightsHolder.AddSpecialDiscountForLevel((Level)actualItem);
                        discount.Value = frm.Discount;
                        accountGroupDiscounts.Add(frm.AccountGroup);
                    }
                    else
                    {
                        discount = accountGroupDiscounts[alreadyExistsIndex].RightsHolder.AddSpecialDiscountForLevel((Level)actualItem);
                        discount.Value = frm.Discount;
                    }

                    RefreshDataInGridAccountGroupDiscounts();
                    DataChanged();
                }
            }
        }

        private void btnAccountGroupDiscountDelete_Click(object sender, System.EventArgs e)
        {
            // Moves the selected group to the pending deletions; nothing is written until the
            // save.
            AccountGroup accountGroup = accountGroupDiscounts[dgAccountGroupDiscount.SelectedRows[0].Index];
            accountGroup.PrepareForUpdate();
            accountGroupDiscounts.Remove(accountGroup);
            accountGroupDiscountsDeleted.Add(accountGroup);
            RefreshDataInGridAccountGroupDiscounts();
            DataChanged();
        }

        private bool SaveDisounts()
        {
            // All discount changes are written in one transaction. Any failure rolls back all of
            // them, shows the exception and returns false.
            customerRole.PrepareForUpdate();

            infrastructure.DbEngine.BeginTransaction();
            try
            {
                if (customerRoleDiscount != null)
                {
                    // A 0% customer discount is removed from the role and deleted, not saved as 0.
                    // The field is then cleared, so the next edit creates a new discount object.
                    if (customerRoleDiscount.Value == 0.0D)
                    {
                        customerRole.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
                        customerRole.Save();
                        customerRoleDiscount.SignedAsDeleted(false);
                        customerRoleDiscount.Save();
                        customerRoleDiscount = null;
                    }
                    else
                    {
                        customerRoleDiscount.Save();
                    }

                    customerRole.Save();
                }


                if (guestDiscount != null)
                {
                    // The guest discount follows the same rule: 0 removes it, and any other value
                    // saves it with the anonymous account.
                    if (guestDiscount.Value == 0)
                    {
                        guestAccount.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
                        guestDiscount.SignedAsDeleted(false);
                        guestDiscount.Save();
                        guestDiscount = null;
                    }
                    else
                        guestDiscount.Save();

                    guestAccount.Save();
                }

                foreach (Account x in accountDiscountsDeleted)
                {
                    x.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
                    x.Save();
                }

                foreach (AccountGroup x in accountGroupDiscountsDeleted)
                {
                    x.RightsHolder.RemoveSpecialDiscountForLevel((Level)actualItem);
                    x.Save();
                }

                foreach (Account x in accountDiscounts)
                {
                    // Entries whose Tag is still null were never shown or edited, so they are
                    // skipped.
                    if (x.Tag != null)
                    {
                        Discount discount = x.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
                        if (discount != null) discount.Save();
                        x.Save();
                    }
                }

                foreach (AccountGroup x in accountGroupDiscounts)
                {
                    if (x.Tag != null)
                    {
                        Discount discount = x.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
                        if (discount != null) discount.Save();
                        x.Save();
                    }
                }

                infrastructure.DbEngine.CommitTransaction();
                return true;
            }

            catch (Exception exc)
            {
                // Any exception undoes every discount write in this call, is shown to the user and
                // makes UpdateObject return false.
                infrastructure.DbEngine.RollbackTransaction();
                MessageBox.Show(exc.ToString());
                return false;
            }
        }

        private void btnAccountDiscountEdit_Click(object sender, EventArgs e)
        {
            using (AccountDiscountAddForm frm = new AccountDiscountAddForm())
            {
                Account account = accountDiscounts[dgAccountDiscount.SelectedRows[0].Index];
                frm.Account = account;
                frm.DisableAccountSelector();
                // The current value comes from the cached Tag, which is looked up first when
                // missing. Confirming changes that Discount object in place; the database write
                // happens at save.
                if (account.Tag == null) account.Tag = account.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
                frm.Discount = ((Discount)account.Tag).Value;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ((Discount)account.Tag).Value = frm.Discount;
                    RefreshDataInGridAccountDiscounts();
                    DataChanged();
                }
            }
        }

        private void btnAccountGroupDiscountEdit_Click(object sender, EventArgs e)
        {
            using (AccountGroupDiscountAddForm frm = new AccountGroupDiscountAddForm())
            {
                AccountGroup accountGroup = accountGroupDiscounts[dgAccountGroupDiscount.SelectedRows[0].Index];
                frm.AccountGroup = accountGroup;
                frm.DisableAccountSelector();
                if (accountGroup.Tag == null) accountGroup.Tag = accountGroup.RightsHolder.GetSpecialDiscountForLevel((Level)actualItem);
                frm.Discount = ((Discount)accountGroup.Tag).Value;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    ((Discount)accountGroup.Tag).Value = frm.Discount;
                    RefreshDataInGridAccountGroupDiscounts();
                    DataChanged();
                }
            }
        }

        private void dgAccountGroupDiscount_DoubleClick(object sender, EventArgs e)
        {
            // Double-click edits only when the edit button is enabled, which means a row is
            // selected.
            if (btnAccountGroupDiscountEdit.Enabled) btnAccountGroupDiscountEdit_Click(sender, e);
        }

        private void dgAccountDiscount_DoubleClick(object sender, EventArgs e)
        {
            if (btnAccountDiscountEdit.Enabled) btnAccountDiscountEdit_Click(sender, e);
        }

        private void chbTitle_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box starts the custom title from the category name. Unchecking clears
            // it and writes the empty value through tbTitle_Leave, and ShowSEOData reads an empty
            // title as unchecked.
            tbTitle.Enabled = chbTitleEnabled.Checked;

            if (chbTitleEnabled.Checked)
            {
                tbTitle.Text = leCategoryName.Text;
                tbTitle.Focus();
            }
            else
            {
                tbTitle.Text = string.Empty;
                tbTitle_Leave(sender, e);
            }
        }

        private void chbFriendlyNameEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped while events are suppressed, so loading a level does not overwrite the
            // stored friendly name with the category name.
            if (!disableEvents)
            {
                tbFriendlyName.Enabled = chbFriendlyNameEnabled.Checked;

                if (chbFriendlyNameEnabled.Checked)
                {
                    tbFriendlyName.Text = leCategoryName.Text;
                    tbFriendlyName.Focus();
                }
                else
                {
                    tbFriendlyName.Text = string.Empty;
                    tbFriendlyName_Leave(sender, e);
                }
            }
        }

        private void tbFriendlyName_Leave(object sender, EventArgs e)
        {
            // The trimmed text is written and the editor marked dirty only when it differs from
            // the stored value, so leaving an unchanged box is not an edit.
            tbFriendlyName.Text = tbFriendlyName.Text.Trim();

            LevelLangAttrs lla = ((LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID()));
            if (lla != null)
            {
                if (lla.FriendlyName != tbFriendlyName.Text)
                {
                    lla.FriendlyName = tbFriendlyName.Text;
                    DataChanged();
                }
            }
        }

        private void tbTitle_Leave(object sender, EventArgs e)
        {
            // Same rule as the friendly name: trim, then store and mark dirty only on a real
            // change.
            tbTitle.Text = tbTitle.Text.Trim();

            LevelLangAttrs lla = ((LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID()));
            if (lla != null)
            {
                if (lla.Title != tbTitle.Text)
                {
                    lla.Title = tbTitle.Text;
                    DataChanged();
                }
            }
        }

        private void tbPageDescription_Leave(object sender, EventArgs e)
        {
            // Same trim-and-compare rule for the page description.
            tbPageDescription.Text = tbPageDescription.Text.Trim();

            LevelLangAttrs lla = ((LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID()));
            if (lla != null)
            {
                if (lla.PageDescription != tbPageDescription.Text)
                {
                    lla.PageDescription = tbPageDescription.Text;
                    DataChanged();
                }
            }
        }

        private void AddLangAttrs(Language lang)
        {
            // Request to create new empty language entity
            ((Level)actualItem).AddNewLanguageAttrs(lang);
            tbLangAttrs.RefreshLanguages(((Level)actualItem).LevelLangAttrs);
            tbLangAttrs.SelectLanguage(lang.IDLanguage);
            UpdateGUIData();
            leCategoryName.Focus();
        }

        private void tbLangAttrs_OnCopyDefaultLangAttrs(object sender, EventArgs e)
        {
            // Copying needs a selected language. When that language already has texts, the user is
            // asked first, and No leaves them unchanged.
            if (tbLangAttrs.GetSelectedLanguage() != null)
            {
                if (ActualItem.ExistLangTexts(tbLangAttrs.GetSelectedLanguage()))
                {
                    if (StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(0), Infrastructure.LanguageManager.GetString(2610), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
                }
                ActualItem.CopyLangTexts(tbLangAttrs.GetSelectedLanguage());
                UpdateGUIData();
                DataChanged();
            }
        }

        private void ceDiscount_TextChanged(object sender, EventArgs e)
        {

        }

        private void CategoriesCodebookEdit_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Hovering over the control's panels moves focus to the control; focus failures
                // are logged, not raised.
                this.Focus();
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void wysiwygEditorDescription_CodeChanged(object sender, EventArgs e)
        {
            DataChanged();
        }

        private void tbFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On the parameters tab, the master form has no AcceptButton, so Enter stays in the
            // name and description editors. On other tabs, Enter presses OK.
            if (tbFiles.SelectedTab == tbParams)
                masterEditForm.AcceptButton = null;
            else
                masterEditForm.AcceptButton = masterEditForm.OKButton;
        }

        #region banner
        private void btnAddBanner_Click(object sender, EventArgs e)
        {
            bool isUrl;
            string fileName;
            ImageSelectorReturnType imageType;
            // The banner belongs to the selected language. Without attributes for that language,
            // the command does nothing.
            LevelLangAttrs llaBanner = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());

            if (llaBanner != null)
            {
                if (ImageSelector.ImageSelector.SelectImage(infrastructure, out fileName, out isUrl, out imageType, false))
                {
                    string s = fileName;
                    bool accepted;
                    // The flow matches the thumbnail command with image type 2. The URL branch
                    // passes 2 as an extra argument when creating the preview, and the old banner
                    // file is deleted before the new one is built.
                    s = GetImageFileName(fileName, 2, out accepted);
                    if (!accepted) return;

                    if (!string.IsNullOrEmpty(llaBanner.IDBanner))
                    {
                        SQLFile sqlFile = sqlFileSystem.GetFileByID(llaBanner.IDBanner);
                        if (sqlFile != null)
                        {
                            sqlFileSystem.DeleteFile(sqlFile.ID.ToString());
                            llaBanner.Banner = string.Empty;
                            llaBanner.IDBanner = string.Empty;
                        }
                    }

                    if (imageType == ImageSelectorReturnType.FileName)
                    {
                        SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);

                        using (MemoryStream memStream = new MemoryStream())
                        {
                            int width, height, size;
                            if (ImageProcessor.CreateThumbnailFromFile(fileName, memStream, infrastructure, out width, out height, out size))
                            {
                                sqlFile.AssignThumbnailFromStream(memStream);
                            }

                            llaBanner.IDBanner = sqlFile.ID.ToString();
                            llaBanner.Banner = s;
                            sqlFile.OriginalFileName = Path.GetFileNameWithoutExtension(s);
                            sqlFile.OriginalExtension = Path.GetExtension(fileName);
                            sqlFile.OriginalPath = Path.GetDirectoryName(fileName);
                            sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                            sqlFile.DataAssigned = true;
                            sqlFile.AssignDataFromFile(fileName);
                            sqlFile.DataWidth = width;
                            sqlFile.DataHeight = height;
                            sqlFile.ImageType = (short)SQLFileImageType.ImageFile;
                        }
                    }
                    else
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            bool needToCreateSingleFile = false;

                            if (isUrl)
                            {
                                int width, height, size;
                                int createRes = ImageProcessor.CreateThumbnailFromURL(fileName, memStream, infrastructure, 2, out width, out height, out size);
                                if (createRes == 0)
                                {
                                    // jde vytvorit thumbnail
                                    SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);
                                    sqlFile.OriginalFileName = fileName;
                                    sqlFile.OriginalExtension = ".url";
                                    sqlFile.DataAssigned = true;
                                    sqlFile.DataWidth = width;
                                    sqlFile.DataHeight = height;
                                    sqlFile.Size = size;
                                    sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                    sqlFile.ImageType = (short)SQLFileImageType.Url;
                                    sqlFile.AssignThumbnailFromStream(memStream);

                                    llaBanner.Banner = sqlFile.OriginalFileName.ToString();
                                    llaBanner.IDBanner = sqlFile.ID.ToString();
                                }
                                else if (createRes == 1)
                                {
                                    // nejde vytvorit, upozorni se a mozno je url stejne ulozit jako odkaz bez nahledu
                                    if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), string.Format(infrastructure.LanguageManager.GetString(552), fileName), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                        needToCreateSingleFile = true;
                                }
                                else if (createRes == 2)
                                {
                                    // nejde z techn. duvodu nic delat, jen lze vypsat hlasku
                                    StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(553), infrastructure.LanguageManager.GetString(554), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                            }

                            if (needToCreateSingleFile)
                            {
                                SQLFile sqlFile = sqlFileSystem.CreateFile(SQLLevels.Categories, ((Level)actualItem).IDLevel);
                                sqlFile.OriginalFileName = fileName;
                                sqlFile.OriginalExtension = ".url";
                                sqlFile.DataAssigned = true;
                                sqlFileSystem.SetFileDescription(sqlFile, sqlFile.OriginalExtension);
                                sqlFile.ImageType = (short)SQLFileImageType.Url;

                                llaBanner.Banner = sqlFile.OriginalFileName.ToString();
                                llaBanner.IDBanner = sqlFile.ID.ToString();
                            }
                        }
                    }

                    dataChanged = true;
                    if (!disableEvents)
                        masterEditForm.DataChanged();
                    ShowBanner();
                }
            }
        }

        private void btnDeleteBanner_Click(object sender, EventArgs e)
        {
            LevelLangAttrs llaBanner = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
            if (llaBanner != null)
            {
                // The confirmation appears only when the banner file is found in the loaded file
                // system.
                SQLFile bannerFile = sqlFileSystem.GetFileByID(llaBanner.IDBanner);
                if (bannerFile != null)
                {
                    if (StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(512), infrastructure.LanguageManager.GetString(514), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (bannerFile != null)
                        {
                            sqlFileSystem.DeleteFile(bannerFile.ID.ToString());
                            llaBanner.Banner = string.Empty;
                            llaBanner.IDBanner = string.Empty;
                            ShowBanner();
                            dataChanged = true;
                            if (!disableEvents)
                                masterEditForm.DataChanged();
                        }
                    }
                }
            }
        }

        private void pbBanner_Click(object sender, EventArgs e)
        {
            LevelLangAttrs llaBanner = (LevelLangAttrs)tbLangAttrs.GetLanguageAttribute(((Level)actualItem).LevelLangAttrs, tbLangAttrs.GetSelectedLanguageID());
            if (llaBanner != null)
            {
                // Opens a viewer for the current language's banner when its file is loaded. The
                // link label under the picture calls this same handler.
                SQLFile bannerFile = sqlFileSystem.GetFileByID(llaBanner.IDBanner);
                if (bannerFile != null)
                {
                    AsyncImageViewer viewer = new AsyncImageViewer();
                    viewer.ShowImage(bannerFile, infrastructure);
                }
            }
        }

        void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            pbBanner_Click(sender, EventArgs.Empty);
        }
        #endregion

        #region images in description

        private void EnsurePrevDescriptionImages()
        {
            // Builds a helper only when the snapshot is still missing; the overload below does the
            // work.
            if (_prevDescriptionImages == null)
            {
                HtmlImageHelper imageHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage());
                EnsurePrevDescriptionImages(imageHelper);
            }
        }

        private void EnsurePrevDescriptionImages(HtmlImageHelper imgHelper)
        {
            // Both snapshots are taken together for every language in the toolbar, so checking one
            // field is enough. They stay until IndexChanged clears them.
            if (_prevDescriptionImages == null)
            {
                _prevDescriptionImages = imgHelper.getDescriptionFiles(BusinessLayer.URLReference.EnumUrlReferenceType.DESCRIPTIONFILES, tbLangAttrs.Languages);
                _prevEnhDescriptionImages = imgHelper.getDescriptionFiles(BusinessLayer.URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES, tbLangAttrs.Languages);
            }
        }

        private string getXhtmlBody(WYSIWYGEditor editor)
        {
            // The reference type follows the editor, so the two descriptions' images are tracked
            // separately.
            var refType = BusinessLayer.URLReference.EnumUrlReferenceType.DESCRIPTIONFILES;
            if (editor == wysiwygEditorEnhancedDescription)
                refType = BusinessLayer.URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES;

            return getXhtmlBody(editor, refType);
        }

        private string getXhtmlBody(WYSIWYGEditor editor, BusinessLayer.URLReference.EnumUrlReferenceType refType)
        {
            var body = editor.XhtmlBodyCode;
            // With insertion enabled, embedded images are stored as files, and new file IDs go
            // into _insertedFiles through the ref argument. The returned body is what the language
            // attributes keep.
            if (editor.InsertImageEnabled)
            {
                HtmlImageHelper imageHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage());
                return imageHelper.ParseAndSaveImages(refType, body, true, ref _insertedFiles, false);
            }
            else
                return body;
        }

        /// <summary>
        /// Removes unused images from description or enhanced description.
        /// </summary>
        private void removeUnusedDescriptionImages()
        {
            // Files in the snapshots that the saved descriptions no longer use are removed. The
            // snapshot lists are passed by ref so the helper can update them.
            HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, infrastructure, tbLangAttrs.GetSelectedLanguage());
            imgHelper.RemoveUnusedDescriptionImages(ref _prevDescriptionImages, ref _prevEnhDescriptionImages, tbLangAttrs.Languages);
        }

        private void removeInsertedFiles()
        {
            if (_insertedFiles != null)
            {
                // Each tracked file is deleted with DeleteFileImmediately, not DeleteFile as in
                // the image commands. The list is then cleared, so a second call deletes nothing.
                foreach (Guid fileId in _insertedFiles)
                {
                    sqlFileSystem.DeleteFileImmediately(fileId);

                }
                _insertedFiles.Clear();
            }
        }
        #endregion
    }
}
