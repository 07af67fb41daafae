/*
 * Drives the designer's languages codebook. PrepareData loads the languages into DataCollection,
 * and PrepareGUI and UpdateContextMenu add the commands that set the default language and open the
 * input-language settings. DataCollection is indexed by grid row in the click handler, cell
 * painting and editor creation. Adding a language first passes CheckRestrictions and can prefill a
 * new editor form. Deletion is guarded before the attempt by CanDeleteItem and afterwards by
 * mapping specific SQL errors to localized dialogs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Codebooks.Languages;
using Quaretix.InShop.Misc.Exceptions;


namespace Quaretix.InShop.Designer.Codebooks
{
    public class LanguagesCodebook : BaseCodebook
    {
        /// <summary>
        /// Editor control type that Activator instantiates for every new MasterEditForm; it needs a
        /// public parameterless constructor.
        /// </summary>
        private Type CLIENT_USER_CONTROL_TYPE = typeof(LanguagesCodebookEdit);
        /// <summary>
        /// Toolbar button created once by PrepareGUI; the null check there relies on this starting
        /// as null.
        /// </summary>
        private ToolStripButton mnDefaultLanguage = null;

        private ToolStripButton mnSettingLang = null;

        /// <summary>
        /// Returns null when an Edit-mode form for the same primary key is already open, after
        /// restoring and focusing it, so callers must check for null. Otherwise a new form is bound
        /// to this codebook and its DataCollection.
        /// </summary>
        public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
        {
            if (editorMode == EditorModes.Edit)
            {                
                MasterEditForm master = GetOpenedMasterForm(((BaseBusinessObject)DataCollection[index]).PrimaryKey);
                if (master != null)
                {
                    if (master.WindowState == FormWindowState.Minimized)
                        master.WindowState = FormWindowState.Normal;
                    master.Activate();

                    return null;
                }                
            }

            MasterEditForm editorForm = new MasterEditForm(this.GetType().Name, Infrastructure, Infrastructure.InterModuleMethodInvoker, editorMode);
            editorForm.Codebook = this;
            editorForm.DataCollection = DataCollection;
            // In Add mode the index is ignored, so AddItem can pass default(int), which is 0,
            // without pointing the form at row 0.
            if (editorMode != EditorModes.Add)
                editorForm.Index = index;

            editorForm.ClientUserControl = (UserControl)Activator.CreateInstance(CLIENT_USER_CONTROL_TYPE);

            return editorForm;
            
        }

        /// <summary>
        /// Applies the base sync setup first, then overrides it: sync disabled, full download, and
        /// both full and change uploads under the "SETTINGS" sync type.
        /// </summary>
        protected override void SetSyncStructure()
        {
            base.SetSyncStructure();

            syncStructure.SyncType = "SETTINGS";
            syncStructure.SyncEnabled = false;
            syncStructure.DownloadAll = true;
            syncStructure.DownloadChanges = false;
            syncStructure.UploadChanges = true;
            syncStructure.UploadAll = true;
        }

        /// <summary>
        /// Does nothing if the restriction check fails or the dialog is not confirmed with OK. With
        /// PrefillLang set, it builds its own Add-mode form instead of using the base dialog.
        /// </summary>
        public override void AddItem()
        {
            if (CheckRestrictions())
            {
                LangSystemForm form = new LangSystemForm();
                form.Infrastructure = Infrastructure;

                if (form.ShowDialog() == DialogResult.OK)
                {

                    if (form.PrefillLang)
                    {
                        MasterEditForm langMasterEditForm = GetMasterEditFormForEdit(EditorModes.Add, default(int));
                        // Only Edit mode can yield null, so this guard does not trigger for the
                        // Add form built above.
                        if (langMasterEditForm == null) return;

                        if (form.SelectLang != null)
                        {

                            Language lang = (langMasterEditForm.ClientUserControl as LanguagesCodebookEdit).ActualItem as Language;
                            lang.Name = form.SelectLang.DisplayName;
                            // ExternalID is the upper-cased two-letter name; for example "de"
                            // becomes "DE", and the flag lookup below then tries
                            // ApplicationRoot\flags\DE.png.
                            lang.ISObject.ExternalID = form.SelectLang.TwoLetterISOLanguageName.ToUpper();

                            //pouzijeme ikonku, pokud ji máme
                            String flag = Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "flags");
                            flag = Path.Combine(flag, lang.ISObject.ExternalID + ".png");
                            // A missing flag file is not an error; the language is simply created
                            // without an icon.
                            if (System.IO.File.Exists(flag))
                            {
                                (langMasterEditForm.ClientUserControl as LanguagesCodebookEdit).AddFlag(flag);
                            }


                            (langMasterEditForm.ClientUserControl as LanguagesCodebookEdit).UpdateGuiData();

                            // zaznmenat GUI data changed
                            (langMasterEditForm.ClientUserControl as LanguagesCodebookEdit).DataChanged();
                        }

                        // The form is shown modeless with the codebook's parent form as owner, so
                        // this method returns while editing continues.
                        PrepareMasterEditForm(langMasterEditForm);
                        langMasterEditForm.Show(this.ParentForm);
                        return;
                    }
                    else
                    {
                        //Standardní dialog
                        base.AddItem();
                    }
                }
            }
        }

        /// <summary>
        /// Refuses to delete the default language and explains why; every other language passes to
        /// the normal deletion path.
        /// </summary>
        public override bool CanDeleteItem(BaseBusinessObject obj)
        {
            if ((obj as Language).IsDefault)
            {
                StandardHTMLDialog.Show(
                    Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.Attention),
                    String.Format(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.LanguageCannotBeDeleted), (obj as Language).Name),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Turns database errors whose message mentions DEFAULTLANGUAGE or INPUTLANGUAGE into
        /// localized dialogs and returns true to report them as handled. Any other exception,
        /// including other ESQLError messages, goes to the base handler.
        /// </summary>
        protected override bool CatchDeleteException(BaseBusinessObject bo, Exception e)
        {
            if (e is ESQLError)
            {
                if (e.Message.Contains("DEFAULTLANGUAGE"))
                {
                    StandardHTMLDialog.Show(
                        Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.Attention),
                        String.Format(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.LanguageCannotBeDeleted), (bo as Language).Name),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;
                }
                if (e.Message.Contains("INPUTLANGUAGE"))
                {
                    StandardHTMLDialog.Show(
                        Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.Attention),
                        String.Format(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.LanguageIsInputLanguage), (bo as Language).Name),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;
                }
            }
            return base.CatchDeleteException(bo, e);
        }
        /// <summary>
        /// Delegates to the base DeleteItem with a language-specific confirmation text.
        /// </summary>
        public override void DeleteItem()
        {
            DeleteItem(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.RemoveLanguage));
        }

        /// <summary>
        /// Extends the base GUI with a header, right-side info panel, row image and two toolbar
        /// buttons. The null checks stop repeated calls from inserting duplicate buttons.
        /// </summary>
        public override void PrepareGUI()
        {

            base.PrepareGUI();
            HeaderText = Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.Languages);
            InfoPanelPosition = InfoPanelPositionEnum.RIGHT;

            ImageList.Images.Add(Properties.Resources.kostka);


            if (mnDefaultLanguage == null)
            {
                mnDefaultLanguage = new ToolStripButton(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.SetAsBasicLanguage));
                mnDefaultLanguage.Image = Properties.Resources.asterisk_orange;

                // Both buttons are inserted at index 3. The settings button inserted later pushes
                // this one to index 4, so it ends up to the right.
                ToolStrip.Items.Insert(3, mnDefaultLanguage);

                mnDefaultLanguage.Click += new EventHandler(mnDefaultLanguage_Click);
            }

            if (mnSettingLang == null)
            {
                mnSettingLang = new ToolStripButton(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.SettingInputLanguage));
                mnSettingLang.Image = Properties.Resources.cog_edit;
                mnSettingLang.ToolTipText = Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.SettingInputLanguageCAPTION);
                ToolStrip.Items.Insert(3, mnSettingLang);
                mnSettingLang.Click += new EventHandler(mnSettingLang_Click);
            }

        }

        /// <summary>
        /// Replaces DataCollection with a sorted collection of all languages and runs the
        /// restriction check, which may show a warning. Any failure is only logged, leaving the
        /// previous collection in place.
        /// </summary>
        public override void PrepareData()
        {
            try
            {
                DataCollection = new SortedCollection(Infrastructure.BusinessCore.GetLanguages());               
                
                CheckRestrictions();                               
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }

        }

        /// <summary>
        /// Inserts the separator at 2 and then the item at 2, so the item sits above the separator.
        /// A new item is created on each call and shares the toolbar button's click handler.
        /// </summary>
        protected override void UpdateContextMenu()
        {
            base.UpdateContextMenu();
            ContextMenuStrip.Items.Insert(2, new ToolStripSeparator());
            ToolStripItem mnDefLanguage = new ToolStripButton(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.SetAsBasicLanguage));
            mnDefLanguage.Name = "tsSetBasicLanguage";
            mnDefLanguage.Click += new EventHandler(mnDefaultLanguage_Click);
            mnDefLanguage.ToolTipText = Infrastructure.LanguageManager.GetString("LanguagesCodebook.tsSetBasicLanguage.ToolTip");
            ContextMenuStrip.Items.Insert(2, mnDefLanguage);
        }

        /// <summary>
        /// Empty caption until Infrastructure is set, so the property can be read before
        /// initialization.
        /// </summary>
        public override string ModalWindowCaption
        {
            get
            {
                if (Infrastructure != null)
                    return Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.LanguagesCaption);
                else
                    return String.Empty;
            }
        }


        /// <summary>
        /// Form-designer setup; only sets autoscale dimensions and the control name.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LanguagesCodebook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "LanguagesCodebook";
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Otestuje restrikce
        /// </summary>
        private bool CheckRestrictions()
        {
            // Starts true and becomes false only when a "language_count" restriction is exceeded.
            // Demo mode, unloaded data or no proxy list skip the check. Exceptions are logged and
            // still return true.
            bool toReturn = true;
            try
            {
                MSRestrictions.Instance.TryLoadData();
                if (MSRestrictions.Instance.IsDemo)
                {
                }
                else
                {
                    if (MSRestrictions.Instance.Loaded && MSRestrictions.Instance.RestrictionProxyList != null)
                    {
                        foreach (MSRestrictionProxy prox in MSRestrictions.Instance.RestrictionProxyList)
                        {
                            if (prox.Key == "language_count")
                            {
                                int actualCount = GetActiveLanguageCount();
                                int count = (int)prox.Value;

                                // The check is strict: with a limit of 3, three active languages
                                // pass and four fail.
                                if (actualCount > count)
                                {
                                    toReturn = false;
                                    StandardHTMLDialog.Show(
                                        Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.Attention),
                                        string.Format(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.RestrictionLanguageCountError), Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.RestrictionLanguageCountCaption), actualCount, count, MSRestrictions.Instance.Licence, prox.Licence)
                                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }

                                // Only the first "language_count" entry is evaluated; later
                                // entries with the same key are ignored.
                                break;
                            }
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }

            return toReturn;
        }

        /// <summary>
        /// Counts the active profile's languages rather than DataCollection. Returns 0 when there
        /// is no active LayoutModule.Profile, no language list, or an exception, which is logged.
        /// </summary>
        private int GetActiveLanguageCount()
        {
            int number = 0;
            try
            {
                if (Infrastructure.BusinessCore.ActiveProfile != null && Infrastructure.BusinessCore.ActiveProfile is LayoutModule.Profile)
                {
                    if ((Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile).ProfileLanguages != null)
                    {
                        number = ((Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile).ProfileLanguages).Count;
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }

            return number;
        }

        /// <summary>
        /// Acts on the first selected grid row, using its index directly into DataCollection.
        /// Clearing IsDefault on every language before setting the chosen one leaves exactly one
        /// default. The whole collection is then saved and the grid refreshed.
        /// </summary>
        private void mnDefaultLanguage_Click(object sender, EventArgs e)
        {
            if (DataGrid.SelectedRows.Count > 0)
            {
                Language selRow = DataCollection[DataGrid.SelectedRows[0].Index] as Language;
                if (StandardHTMLDialog.Show(
                    Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.Attention),
                    String.Format(Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.SetAsBasic), selRow.Name),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    for (int i = 0; i < DataCollection.Count; i++)
                    {
                        (DataCollection[i] as Language).IsDefault = false;
                    }

                    selRow.IsDefault = true;
                    DataCollection.SaveCollection();

                    RefreshGrid();
                }
            }
        }

        /// <summary>
        /// Asks another module, identified by the GUID, to run "ShowTagControlForm" with the
        /// arguments shown, passing a localized info message; this codebook does no further work
        /// here.
        /// </summary>
        private void mnSettingLang_Click(object sender, EventArgs e)
        {
            Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(
                 new Guid("{44F601FF-0086-4025-BF10-96305F1D8D6F}"),
                 "ShowTagControlForm",
                 "GeneralSetting",
                 "LanguageSelection",
                 Infrastructure.LanguageManager.GetString(StandardLanguageStringsEnum.InputLanguageDesignerInfoMessage));
        }

        /// <summary>
        /// After base painting, the default language's row gets bold maroon text on light green.
        /// Other rows are tinted only as described below.
        /// </summary>
        protected override void PaintCellBitmap(object sender, PaintCellBitmapEventArgs e)
        {
            base.PaintCellBitmap(sender, e);
            if (((Language)DataCollection[e.GridViewCellPaintingEventArgs.RowIndex]).IsDefault)
            {
                e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.LightGreen;
                e.GridViewCellPaintingEventArgs.CellStyle.Font = new Font(e.GridViewCellPaintingEventArgs.CellStyle.Font, FontStyle.Bold);
                e.GridViewCellPaintingEventArgs.CellStyle.ForeColor = Color.Maroon;
            }
            else
            {
                // A non-default language missing from the active profile's languages gets a pale
                // red background. Without an active Profile with a language list the row is left as is.
                LayoutModule.Profile activeProfile = Infrastructure.BusinessCore.ActiveProfile as LayoutModule.Profile;
                // The profile lookup matches by IDLanguage, not by name or ExternalID.
                if (activeProfile != null && activeProfile.ProfileLanguages != null && activeProfile.ProfileLanguages.FindBylanguage(((Language)DataCollection[e.GridViewCellPaintingEventArgs.RowIndex]).IDLanguage) == null)
                {
                    e.GridViewCellPaintingEventArgs.CellStyle.BackColor = Color.FromArgb(255, 230, 230);
                }

            }
            // Every row uses image index 0, the first image in the list, whatever the row's state.
            e.ImageIndex = 0;
        }

        /// <summary>
        /// Prefixes seven spaces to each base cell value; a null value becomes just the seven
        /// spaces.
        /// </summary>
        protected override void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            base.CellValueNeeded(sender, e);
            e.Value = "       " + e.Value;
        }
    }
}
