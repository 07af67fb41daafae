/*
 * Shows a wizard page where the user picks how imported products are placed in the catalog: not at
 * all, into a department with one of its child categorizations, or into one chosen category, plus
 * a drop option and a supplier filter. On its first call LoadConfig fills the department, supplier
 * and drop-way lists and then restores the saved choices from the module's SQL configuration
 * section. ValidateForm checks that the chosen option has its inputs. Only then does it call
 * FillData, which builds a SpecialImportProduct on the ImportData received by LoadConfig and
 * writes the same choices back through SaveSqlCfg. The radio button and checkbox handlers keep the
 * enabled state of the inputs in line with the current selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;

using Quaretix.InShop.Designer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.Exchange
    {
        /// <summary>
        /// The wizard drives the page through the IWizzardItem members. Between calls, the state
        /// lives in the controls, in importData, in FirstRun and in lCategory.Tag.
        /// </summary>
        public class ProductImport : System.Windows.Forms.UserControl, IWizzardItem
        {
            /// <summary>
            /// Assigned on every LoadConfig call and read by FillData, so FillData needs LoadConfig
            /// to have run at least once.
            /// </summary>
            private ImportData importData;
            private System.Windows.Forms.CheckBox chbInsertOnlyNew;
            private System.Windows.Forms.RadioButton rbNotInsert;
            private System.Windows.Forms.RadioButton rbInsertToDep;
            private System.Windows.Forms.ComboBox cbDepartment;
            private System.Windows.Forms.ComboBox cbCategorization;
            private System.Windows.Forms.Label lInsertDep;
            private System.Windows.Forms.Label lCategoriazation;
            private System.Windows.Forms.RadioButton rbInsertIntoCat;
            /// <summary>
            /// The category picked for the "into category" option is kept as a Level in Tag. Text
            /// only shows its path, and no code here reads Text back.
            /// </summary>
            private AVLabeledEdit lCategory;
            private System.Windows.Forms.Button btnSelCat;
            private System.Windows.Forms.Label lDropWay;
            private System.Windows.Forms.ComboBox cbDropWay;
            private System.Windows.Forms.Button btnEnhFilters;
            private System.Windows.Forms.CheckBox chbDropInLevels;
            private System.Windows.Forms.CheckBox chbSupplier;
            private System.Windows.Forms.ComboBox cbSuppliers;
            private System.Windows.Forms.CheckBox chbDropOtherSuppliers;
            private System.Windows.Forms.CheckBox chbWriteSupplier;

            /// <summary>
            /// Stays true until the first LoadConfig has finished restoring. Later calls then skip
            /// list building and restoring, so the values the user has already set are kept.
            /// </summary>
            bool FirstRun = true;


            /// <summary> 
            /// Required designer variable.
            /// </summary>
            private System.ComponentModel.Container components = null;

            /// <summary>
            /// Only creates the controls. The texts, lists and default choice are set by
            /// LoadConfig, so until then the page shows the designer's texts.
            /// </summary>
            public ProductImport()
            {
                
                // This call is required by the Windows.Forms Designer.
                InitializeComponent();
                
            }

            #region IWizzardItem Members

            /// <summary>
            /// On success this also calls FillData, which hands the choices to the import and saves
            /// them. Nothing is committed while the page is invalid.
            /// </summary>
            bool IWizzardItem.ValidateForm()
            {
                // Each checked radio button overwrites res. If none is checked, res stays false,
                // but UpdateGui checks rbNotInsert, so one is normally checked.
                bool res = false;
                if (this.rbNotInsert.Checked)
                    res = true;
                // The department option needs both a department and a categorization. A department
                // without child levels gives an empty categorization list, so this check fails.
                if (this.rbInsertToDep.Checked)
                    res = (this.cbDepartment.SelectedItem != null && this.cbCategorization.SelectedItem != null);
                // Tag is set only by btnSelCat_Click or by LoadSqlCfg, so this option passes only
                // after a category was picked or restored.
                if (this.rbInsertIntoCat.Checked)
                    res = (lCategory.Tag != null);

                // The supplier filter adds its own requirement on top of whichever placement
                // option is chosen.
                if (res)
                    if (this.chbSupplier.Checked)
                        res = (this.cbSuppliers.SelectedItem != null);

                // Example: department option with a department and categorization selected and the
                // supplier filter on with a supplier selected gives true, so the conditions are
                // built and saved. With the filter on and an empty supplier list, the warning is
                // shown instead and false is returned.
                if (res)
                    ((IWizzardItem)this).FillData();
                else
                    StandardHTMLDialog.Show(
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2385),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2386),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                return res;
            }

            /// <summary>
            /// The page expects to sit on a WizzForm. The picture flag is set on every call, not
            /// only the first.
            /// </summary>
            void IWizzardItem.LoadConfig(IExchangeData ExchangeData)
            {
                (this.ParentForm as WizzForm).PictureVisible = true;
                if (FirstRun)
                {
                    // UpdateGui must run before LoadSqlCfg. It fills the supplier list that
                    // LoadSqlCfg searches by key, and it sets the default radio button that a
                    // missing or unknown InsertWay value leaves in place.
                    UpdateGui();

                    // BeginUpdate only suspends redrawing. Selection events still fire while the
                    // list is filled.
                    cbDepartment.BeginUpdate();
                    try
                    {
                        // Departments are the direct children of the level root. They must be
                        // listed before LoadSqlCfg, which can only restore a department that is
                        // already in the list.
                        cbDepartment.Items.Clear();
                        // The departments are taken fresh from the business core. Later calls
                        // reuse this list until the control is recreated.
                        LevelCollection levels = InstanceInfo.Infrastructure.BusinessCore.GetLevelRoot().ChildLevels;
                        for (int i = 0; i < levels.Count; i++)
                            cbDepartment.Items.Add(levels[i]);
                        // Selecting the first department raises cbDepartment_SelectedIndexChanged.
                        // That is how cbCategorization gets its items before LoadSqlCfg tries to
                        // match a saved categorization.
                        if (cbDepartment.Items.Count > 0)
                            cbDepartment.SelectedIndex = 0;
                    }
                    finally
                    {
                        // In finally, so redrawing resumes even if reading the levels throws.
                        cbDepartment.EndUpdate();
                    }
                }
                // The drop-way choice is shown only for a simple import. It is still passed on in
                // FillData whatever the mode.
                importData = ExchangeData as ImportData;
                // The label and the combo box follow the same condition, so they are shown or
                // hidden together.
                this.cbDropWay.Visible = (importData.ImportMode == DataExchange.EnumImportMode.ALL);
                this.lDropWay.Visible = (importData.ImportMode == DataExchange.EnumImportMode.ALL);

                // Restoring comes after the lists are filled and after importData is set, so that
                // saved keys can be matched against listed items.
                if (FirstRun)
                {
                    LoadSqlCfg();
                    // Cleared only after LoadSqlCfg returns normally.
                    FirstRun = false;
                }
            }

            /// <summary>
            /// Ulozi hodnoty dialogu do konfigurace
            /// </summary>
            private void SaveSqlCfg()
            {
                // The codes 0, 1 and 2 match the switch in LoadSqlCfg and the SpecialWay values in
                // FillData. If no radio button is checked, nothing is written and the earlier
                // InsertWay stays in the configuration.
                if (this.rbNotInsert.Checked)
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(),"InsertWay" , 0);
                if (this.rbInsertToDep.Checked)
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(),"InsertWay" , 1);
                if (this.rbInsertIntoCat.Checked)
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(),"InsertWay" , 2);

                // The configuration stores PrimaryKey, because LoadSqlCfg matches on it. FillData
                // passes IDLevel to the import instead. 0 means none selected.
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "Department", (this.cbDepartment.SelectedItem!=null ? (this.cbDepartment.SelectedItem as Level).PrimaryKey : 0));
                // Like Department, this stores PrimaryKey, or 0 when the list is empty, for
                // example for a department with no child levels.
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "Categorization" , (this.cbCategorization.SelectedItem != null ? (this.cbCategorization.SelectedItem as Level).PrimaryKey : 0));
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "Category", (this.lCategory.Tag != null ? (this.lCategory.Tag as Level).PrimaryKey : 0));
                // Booleans are written with WriteValue and read back with ReadBoolean.
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "OnlyNewProducts", this.chbInsertOnlyNew.Checked);
                // This is the list position, not the enum value, and it is -1 when nothing is
                // selected. LoadSqlCfg turns -1 back into 0.
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "DropWay", this.cbDropWay.SelectedIndex);

                // Writing 0 when the filter is off makes LoadSqlCfg leave the supplier checkbox
                // unchecked.
                if (this.chbSupplier.Checked)
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "Supplier", (this.cbSuppliers.SelectedItem !=null ? (this.cbSuppliers.SelectedItem as Supplier).PrimaryKey : 0));
                else
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "Supplier", 0);
                // Saved whatever the state of the filter. LoadSqlCfg restores it separately, and
                // FillData ignores it while the filter is off.
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "WriteSupplier", this.chbWriteSupplier.Checked);
            }

            /// <summary>
            /// Nacte hodnoty ze SQLConfigu
            /// </summary>
            private void LoadSqlCfg()
            {
                // Every key is checked with ValueExists first, so with an empty configuration all
                // the defaults from UpdateGui and LoadConfig stay in place.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "InsertWay"))
                {
                    int result = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "InsertWay");
                    switch (result)
                    {
                        case 0 :
                            // Setting Checked raises CheckedChanged, which runs
                            // rbInsertIntoCat_CheckedChanged and updates which inputs are enabled.
                            this.rbNotInsert.Checked = true;
                            break;
                        case 1 :
                            this.rbInsertToDep.Checked = true;
                            break;
                        case 2 : 
                            this.rbInsertIntoCat.Checked = true;
                            break;
                    }
                }
                // Department must be restored before Categorization. Changing the department
                // clears and refills cbCategorization, which would discard a categorization
                // restored earlier.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "Department"))
                {
                    int id = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "Department");
                    // A saved key that matches no listed level is ignored, and the first entry
                    // stays selected.
                    for (int i = 0; i < this.cbDepartment.Items.Count;i++)
                        if ((this.cbDepartment.Items[i] as Level).PrimaryKey == id)
                        {
                            // Example: a saved key that matches the third department selects index
                            // 2. The selection handler then refills cbCategorization with that
                            // department's child levels and selects the first of them.
                            this.cbDepartment.SelectedIndex = i;
                            break;
                        }
                }
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "Supplier"))
                {
                    int id = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "Supplier");
                    // The supplier filter is switched on only when the saved key matches a listed
                    // supplier. SaveSqlCfg writes 0 when the filter is off, so the filter stays
                    // off next time unless some supplier's key is 0.
                    for (int i = 0; i < this.cbSuppliers.Items.Count; i++)
                        if ((this.cbSuppliers.Items[i] as Supplier).PrimaryKey == id)
                        {
                            // Checking the box runs chbSupplier_CheckedChanged, which enables the
                            // supplier list and the write-supplier box.
                            this.cbSuppliers.SelectedIndex = i;
                            this.chbSupplier.Checked = true;
                            break;
                        }
                }
                // The match is searched only among the child levels of the department restored
                // above. A key from another department matches nothing, and the first child stays
                // selected.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "Categorization"))
                {
                    int id = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "Categorization");
                    for (int i = 0; i < this.cbCategorization.Items.Count; i++)
                        if ((this.cbCategorization.Items[i] as Level).PrimaryKey == id)
                        {
                            this.cbCategorization.SelectedIndex = i;
                            break;
                        }
                }
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "Category"))
                {
                    int id = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "Category");
                    // 0 is what SaveSqlCfg writes when no category was chosen.
                    if (id > 0)
                    {
                        // If the saved category can no longer be loaded, the failure is swallowed
                        // and the category stays unset. ValidateForm then refuses the "into
                        // category" option until a new one is picked.
                        try
                        {
                            // The level is loaded again by its saved key rather than taken from a
                            // list, because the category can sit anywhere in the tree.
                            Level level = InstanceInfo.Infrastructure.BusinessCore.GetLevel(id,true);
                            // The same display text as btnSelCat_Click sets, so a restored
                            // category looks the same as one picked by hand.
                            lCategory.Text = level.GetLevelPath();
                            lCategory.Tag = level;
                        }
                        catch (Exception) {}
                    }
                }
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "OnlyNewProducts"))
                {
                    chbInsertOnlyNew.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "OnlyNewProducts");
                }
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "WriteSupplier"))
                {
                    chbWriteSupplier.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(InstanceInfo.GetSQLConfigModuleSectionName(), "WriteSupplier");
                }
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "DropWay"))
                {
                    // The value is a position in the list that UpdateGui builds. Changing the
                    // order of those items changes the meaning of values already saved. A value of
                    // -1 leaves nothing selected, so it is reset to the first option.
                    cbDropWay.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "DropWay");
                    if (cbDropWay.SelectedIndex < 0)
                        cbDropWay.SelectedIndex = 0;
                }
            }

            /// <summary>
            /// Builds the conditions for the import from the current controls. Values for the
            /// options that are not selected are still filled from the controls; SpecialWay tells
            /// the import which of them apply.
            /// </summary>
            void IWizzardItem.FillData()
            {
                // A new object on each call, so a repeated ValidateForm replaces the earlier
                // conditions instead of changing them in place.
                SpecialImportProduct _specialProducts = new SpecialImportProduct();
                // These pass IDLevel and fall back to 0 when nothing is chosen. An empty
                // categorization list therefore gives Categorization 0.
                _specialProducts.Categorization = (cbCategorization.SelectedItem != null ? (cbCategorization.SelectedItem as Level).IDLevel : 0);
                _specialProducts.Department = (cbDepartment.SelectedItem != null ? (cbDepartment.SelectedItem as Level).IDLevel : 0);
                _specialProducts.Category = (lCategory.Tag != null ? (lCategory.Tag as Level).IDLevel : 0);
                // Same 0/1/2 codes as InsertWay in the configuration.
                if (rbNotInsert.Checked)
                    _specialProducts.SpecialWay = 0;
                if (rbInsertToDep.Checked)
                    _specialProducts.SpecialWay = 1;
                if (rbInsertIntoCat.Checked)
                    _specialProducts.SpecialWay = 2;
                _specialProducts.OnlyNew = this.chbInsertOnlyNew.Checked;
                _specialProducts.DropInLevels = this.chbDropInLevels.Checked;
                // The index follows the order in which UpdateGui adds the enum values: 0 DELETE, 1
                // DELETESELDEPARTMENT, 2 DELETEINLEVELS.
                _specialProducts.DropWay = this.cbDropWay.SelectedIndex;
                if (this.chbSupplier.Checked)
                {
                    // An empty SupplierTextID means the import is not limited to one supplier.
                    // Writing the supplier to products is forced off in that case.
                    _specialProducts.SupplierTextID = (this.cbSuppliers.SelectedItem != null ? (this.cbSuppliers.SelectedItem as Supplier).UniqueID : string.Empty);
                    // The import gets the supplier's UniqueID, while the configuration stores its
                    // PrimaryKey for matching in LoadSqlCfg.
                    _specialProducts.WriteSupplierToProduct = chbWriteSupplier.Checked;
                }
                else
                {
                    _specialProducts.SupplierTextID = string.Empty;
                    _specialProducts.WriteSupplierToProduct = false;
                }
                // Written to the ImportData from the most recent LoadConfig call.
                importData.SpecialConds = _specialProducts;
                // Saved only after the conditions are set, so the configuration holds the same
                // choices that were handed to the import.
                SaveSqlCfg();
            }

            bool IWizzardItem.CancelAction()
            {
                // Nothing is committed before ValidateForm succeeds, so there is nothing to undo
                // and cancelling is always allowed.
                return true;
            }

            /// <summary>
            /// Sets the localized texts, the default choice (no placement) and the supplier and
            /// drop-way lists. It must run once, before the saved configuration is read.
            /// </summary>
            private void UpdateGui()
            {
                // These replace the designer's fixed texts with strings from the language manager.
                this.rbNotInsert.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2372);
                this.rbInsertToDep.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2373);
                this.lInsertDep.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2374);
                this.lCategoriazation.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2375);
                this.rbInsertIntoCat.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2376);
                
                // The edit control has its own label, set through LabelText rather than Text.
                lCategory.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(2377);
                
                this.chbInsertOnlyNew.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2378);

                this.lDropWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2379);

                // Paired with the EndUpdate in the finally block at the end of this method.
                this.cbDropWay.BeginUpdate();
                
                // Checking this button raises CheckedChanged, and the handler disables the
                // department, category and drop inputs until another option is chosen.
                this.rbNotInsert.Checked = true;

                this.chbDropInLevels.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2384);

                this.chbSupplier.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2770);
                this.chbDropOtherSuppliers.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2771);
                this.chbWriteSupplier.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2772);
                try
                {
                    // When no suppliers exist, nothing is selected, and ValidateForm rejects the
                    // page while the supplier filter is checked.
                    cbSuppliers.Items.Clear();
                    // Items are cleared before BeginUpdate, so the list does not keep entries from
                    // earlier.
                    cbSuppliers.BeginUpdate();
                    // The suppliers are read once per control, on the first LoadConfig.
                    SupplierCollection supps = InstanceInfo.Infrastructure.BusinessCore.GetSuppliers();
                    for (int i = 0; i < supps.Count; i++)
                        cbSuppliers.Items.Add(supps[i]);
                    // Preselecting the first supplier means that ValidateForm accepts the filter
                    // as soon as at least one supplier exists.
                    if (cbSuppliers.Items.Count > 0)
                        cbSuppliers.SelectedIndex = 0;
                }
                finally
                {
                    cbSuppliers.EndUpdate();
                }

                try
                {
                    // The designer's string items are replaced by enum values. cbDropWay_Format
                    // turns these into localized text, and the order of the list is the index
                    // saved as DropWay.
                    this.cbDropWay.Items.Clear();
                    this.cbDropWay.Items.Add(SpecialProductImport.EnumDropWay.DELETE);
                    this.cbDropWay.Items.Add(SpecialProductImport.EnumDropWay.DELETESELDEPARTMENT);
                    this.cbDropWay.Items.Add(SpecialProductImport.EnumDropWay.DELETEINLEVELS);
                    // The first drop option is the default, used when no DropWay is saved.
                    this.cbDropWay.SelectedIndex = 0;
                }
                finally
                {
                    this.cbDropWay.EndUpdate();
                }
    
            }
            
            #endregion

            private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
            {
            
            }

            private void rbInsertToDep_CheckedChanged(object sender, System.EventArgs e)
            {
                
            }

            /// <summary>
            /// This handler is attached to all three radio buttons. It enables only the inputs that
            /// belong to the selected option. The drop options are disabled when products are not
            /// placed at all.
            /// </summary>
            private void rbInsertIntoCat_CheckedChanged(object sender, System.EventArgs e)
            {
                // The handler reads all three buttons rather than the sender. Switching options
                // raises it for both the old and the new button, and whichever call runs last
                // leaves a consistent state.
                this.cbDepartment.Enabled = this.rbInsertToDep.Checked;
                this.cbCategorization.Enabled = this.rbInsertToDep.Checked;
                this.lCategoriazation.Enabled = this.rbInsertToDep.Checked;
                this.lInsertDep.Enabled = this.rbInsertToDep.Checked;

                // Example: with rbInsertToDep checked, the department and categorization inputs
                // are enabled, the category box and its button are disabled, and the drop options
                // are enabled.
                this.lCategory.Enabled = this.rbInsertIntoCat.Checked;
                this.btnSelCat.Enabled = this.rbInsertIntoCat.Checked;
                
                // These are disabled only when products are not placed. They stay enabled for both
                // placement options.
                this.chbInsertOnlyNew.Enabled = !this.rbNotInsert.Checked;
                this.chbDropInLevels.Enabled = !this.rbNotInsert.Checked;
                this.lDropWay.Enabled = !this.rbNotInsert.Checked;
                this.cbDropWay.Enabled = !this.rbNotInsert.Checked;
                this.btnEnhFilters.Enabled = !this.rbNotInsert.Checked;
                
            }

            private void chbInsertOnlyNew_CheckedChanged(object sender, System.EventArgs e)
            {
                
            }

            private void cbDropWay_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                
            }

            /// <summary>
            /// Shows the level's Name instead of the object's ToString text in the list.
            /// </summary>
            private void cbDepartment_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
            {
                Level listItem = e.ListItem as Level;
                e.Value = listItem.Name;
            }

            /// <summary>
            /// The selection is null while the list is being cleared, and the categorization list
            /// is left untouched then. A new department resets the categorization to its first
            /// child level.
            /// </summary>
            private void cbDepartment_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                if (cbDepartment.SelectedItem != null)
                {
                    Level dep = (cbDepartment.SelectedItem as Level);
                    cbCategorization.BeginUpdate();
                    try
                    {
                        // The old department's categorizations are removed. With no child levels,
                        // the list stays empty and nothing is selected.
                        cbCategorization.Items.Clear();
                        for (int i = 0; i < dep.ChildLevels.Count; i++)
                            cbCategorization.Items.Add(dep.ChildLevels[i]);
                        if (cbCategorization.Items.Count > 0)
                            cbCategorization.SelectedIndex = 0;
                    }
                    finally
                    {
                        cbCategorization.EndUpdate();
                    }
                }
            }

            private void cbCategorization_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
            {
                // Like the department list, this shows the level's Name.
                e.Value = (e.ListItem as Level).Name;
            }

            private void cbDropWay_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
            {
                // Guards against the designer's string items, which are shown as they are until
                // UpdateGui replaces them.
                if (e.ListItem is SpecialProductImport.EnumDropWay)
                    switch ((SpecialProductImport.EnumDropWay)e.ListItem)
                    {
                        case SpecialProductImport.EnumDropWay.DELETE :
                            // The texts come from the language manager and match the three enum
                            // values added by UpdateGui.
                            e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2381);
                            break;
                        case SpecialProductImport.EnumDropWay.DELETESELDEPARTMENT:
                            e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2382);
                            break;
                        case SpecialProductImport.EnumDropWay.DELETEINLEVELS :
                            e.Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2383);
                            break;
                    }
            }

            /// <summary>
            /// Cancelling the selector returns null, and the previously chosen category is kept.
            /// The Level is kept in Tag, and ValidateForm, FillData and SaveSqlCfg read it from
            /// there.
            /// </summary>
            private void btnSelCat_Click(object sender, System.EventArgs e)
            {
                // The selector is shown with the parent form as its owner.
                Level sel = CategorySelectorHelper.ShowDialog(this.ParentForm);

                if (sel != null)
                {
                    // Tag is the value the other methods read, and the text only shows the path of
                    // the chosen level.
                    lCategory.Tag = sel;
                    lCategory.Text = sel.GetLevelPath();
                }
            }

            private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
            {
            
            }

            private void btnEnhFilters_Click(object sender, System.EventArgs e)
            {
            
            }

            private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
            {
            
            }

            /// <summary>
            /// chbDropOtherSuppliers is disabled in the designer, so its checked state only follows
            /// the supplier filter and the user cannot change it.
            /// </summary>
            private void chbSupplier_CheckedChanged(object sender, System.EventArgs e)
            {
                // The selected supplier is kept while the list is disabled. FillData ignores it
                // then.
                this.cbSuppliers.Enabled = chbSupplier.Checked;
                // It is not saved or passed to FillData. It only shows the state that goes with
                // the supplier filter.
                this.chbDropOtherSuppliers.Checked = chbSupplier.Checked;
                // Disabling leaves the checked state as it is. SaveSqlCfg still saves it, and
                // FillData forces it off while the filter is off.
                this.chbWriteSupplier.Enabled = chbSupplier.Checked;
            }

            private void cbSuppliers_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
            {
                // Shows the supplier's Name in the list.
                e.Value = (e.ListItem as Supplier).Name;
            }

            #region Component Designer generated code
            /// <summary> 
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose( bool disposing )
            {
                // InitializeComponent never assigns components, so it stays null here.
                // base.Dispose still disposes the child controls.
                if( disposing && components != null )
                {
                    components.Dispose();
                }
                base.Dispose( disposing );
            }

            /// <summary> 
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.chbInsertOnlyNew = new System.Windows.Forms.CheckBox();
                this.rbNotInsert = new System.Windows.Forms.RadioButton();
                this.rbInsertToDep = new System.Windows.Forms.RadioButton();
                this.cbDepartment = new System.Windows.Forms.ComboBox();
                this.cbCategorization = new System.Windows.Forms.ComboBox();
                this.lInsertDep = new System.Windows.Forms.Label();
                this.lCategoriazation = new System.Windows.Forms.Label();
                this.rbInsertIntoCat = new System.Windows.Forms.RadioButton();
                this.btnSelCat = new System.Windows.Forms.Button();
                this.lDropWay = new System.Windows.Forms.Label();
                this.cbDropWay = new System.Windows.Forms.ComboBox();
                this.btnEnhFilters = new System.Windows.Forms.Button();
                this.chbDropInLevels = new System.Windows.Forms.CheckBox();
                this.lCategory = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
                this.chbSupplier = new System.Windows.Forms.CheckBox();
                this.cbSuppliers = new System.Windows.Forms.ComboBox();
                this.chbDropOtherSuppliers = new System.Windows.Forms.CheckBox();
                this.chbWriteSupplier = new System.Windows.Forms.CheckBox();
                this.SuspendLayout();
                // 
                // chbInsertOnlyNew
                // 
                this.chbInsertOnlyNew.AutoSize = true;
                this.chbInsertOnlyNew.Location = new System.Drawing.Point(3, 157);
                this.chbInsertOnlyNew.Name = "chbInsertOnlyNew";
                this.chbInsertOnlyNew.Size = new System.Drawing.Size(174, 17);
                this.chbInsertOnlyNew.TabIndex = 10;
                this.chbInsertOnlyNew.Text = "Zařazovat pouze nové výrobky";
                this.chbInsertOnlyNew.UseVisualStyleBackColor = true;
                this.chbInsertOnlyNew.CheckedChanged += new System.EventHandler(this.chbInsertOnlyNew_CheckedChanged);
                // 
                // rbNotInsert
                // 
                this.rbNotInsert.AutoSize = true;
                this.rbNotInsert.Location = new System.Drawing.Point(3, 3);
                this.rbNotInsert.Name = "rbNotInsert";
                this.rbNotInsert.Size = new System.Drawing.Size(185, 17);
                this.rbNotInsert.TabIndex = 12;
                this.rbNotInsert.TabStop = true;
                this.rbNotInsert.Text = "Výrobky nezařazovat do kategorií";
                this.rbNotInsert.UseVisualStyleBackColor = true;
                this.rbNotInsert.CheckedChanged += new System.EventHandler(this.rbInsertIntoCat_CheckedChanged);
                // 
                // rbInsertToDep
                // 
                this.rbInsertToDep.AutoSize = true;
                this.rbInsertToDep.Location = new System.Drawing.Point(3, 26);
                this.rbInsertToDep.Name = "rbInsertToDep";
                this.rbInsertToDep.Size = new System.Drawing.Size(200, 17);
                this.rbInsertToDep.TabIndex = 13;
                this.rbInsertToDep.TabStop = true;
                this.rbInsertToDep.Text = "Výrobky řadit do vybraného oddělení";
                this.rbInsertToDep.UseVisualStyleBackColor = true;
                this.rbInsertToDep.CheckedChanged += new System.EventHandler(this.rbInsertIntoCat_CheckedChanged);
                // 
                // cbDepartment
                // 
                this.cbDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cbDepartment.FormattingEnabled = true;
                this.cbDepartment.Location = new System.Drawing.Point(147, 54);
                this.cbDepartment.Name = "cbDepartment";
                this.cbDepartment.Size = new System.Drawing.Size(202, 21);
                this.cbDepartment.TabIndex = 14;
                this.cbDepartment.SelectedIndexChanged += new System.EventHandler(this.cbDepartment_SelectedIndexChanged);
                this.cbDepartment.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbDepartment_Format);
                // 
                // cbCategorization
                // 
                this.cbCategorization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cbCategorization.FormattingEnabled = true;
                this.cbCategorization.Location = new System.Drawing.Point(147, 81);
                this.cbCategorization.Name = "cbCategorization";
                this.cbCategorization.Size = new System.Drawing.Size(202, 21);
                this.cbCategorization.TabIndex = 15;
                this.cbCategorization.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbCategorization_Format);
                // 
                // lInsertDep
                // 
                this.lInsertDep.AutoSize = true;
                this.lInsertDep.Location = new System.Drawing.Point(90, 57);
                this.lInsertDep.Name = "lInsertDep";
                this.lInsertDep.Size = new System.Drawing.Size(51, 13);
                this.lInsertDep.TabIndex = 16;
                this.lInsertDep.Text = "Oddělení";
                // 
                // lCategoriazation
                // 
                this.lCategoriazation.AutoSize = true;
                this.lCategoriazation.Location = new System.Drawing.Point(9, 84);
                this.lCategoriazation.Name = "lCategoriazation";
                this.lCategoriazation.Size = new System.Drawing.Size(132, 13);
                this.lCategoriazation.TabIndex = 17;
                this.lCategoriazation.Text = "Kategorie hledat v členění";
                // 
                // rbInsertIntoCat
                // 
                this.rbInsertIntoCat.AutoSize = true;
                this.rbInsertIntoCat.Location = new System.Drawing.Point(3, 108);
                this.rbInsertIntoCat.Name = "rbInsertIntoCat";
                this.rbInsertIntoCat.Size = new System.Drawing.Size(190, 17);
                this.rbInsertIntoCat.TabIndex = 18;
                this.rbInsertIntoCat.TabStop = true;
                this.rbInsertIntoCat.Text = "Výrobky řadit do vybrané kategorie";
                this.rbInsertIntoCat.UseVisualStyleBackColor = true;
                this.rbInsertIntoCat.CheckedChanged += new System.EventHandler(this.rbInsertIntoCat_CheckedChanged);
                // 
                // btnSelCat
                // 
                this.btnSelCat.Location = new System.Drawing.Point(318, 129);
                this.btnSelCat.Name = "btnSelCat";
                this.btnSelCat.Size = new System.Drawing.Size(31, 23);
                this.btnSelCat.TabIndex = 21;
                this.btnSelCat.Text = "...";
                this.btnSelCat.UseVisualStyleBackColor = true;
                this.btnSelCat.Click += new System.EventHandler(this.btnSelCat_Click);
                // 
                // lDropWay
                // 
                this.lDropWay.AutoSize = true;
                this.lDropWay.Location = new System.Drawing.Point(0, 214);
                this.lDropWay.Name = "lDropWay";
                this.lDropWay.Size = new System.Drawing.Size(263, 13);
                this.lDropWay.TabIndex = 22;
                this.lDropWay.Text = "Výrobky, které nejsou definovány v importním souboru";
                // 
                // cbDropWay
                // 
                this.cbDropWay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                this.cbDropWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cbDropWay.FormattingEnabled = true;
                this.cbDropWay.Items.AddRange(new object[] {
            "Odstranit z katalogu",
            "Odstranit z katalogu, pokud jsou zařazené do vybraného oddělení",
            "Odstranit pouze z vybraného oddělení, ponechat v ostatních"});
                this.cbDropWay.Location = new System.Drawing.Point(3, 230);
                this.cbDropWay.Name = "cbDropWay";
                this.cbDropWay.Size = new System.Drawing.Size(309, 21);
                this.cbDropWay.TabIndex = 23;
                this.cbDropWay.SelectedIndexChanged += new System.EventHandler(this.cbDropWay_SelectedIndexChanged);
                this.cbDropWay.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbDropWay_Format);
                // 
                // btnEnhFilters
                // 
                this.btnEnhFilters.Location = new System.Drawing.Point(245, 153);
                this.btnEnhFilters.Name = "btnEnhFilters";
                this.btnEnhFilters.Size = new System.Drawing.Size(104, 23);
                this.btnEnhFilters.TabIndex = 24;
                this.btnEnhFilters.Text = "Rozšířené filtry..";
                this.btnEnhFilters.UseVisualStyleBackColor = true;
                this.btnEnhFilters.Visible = false;
                this.btnEnhFilters.Click += new System.EventHandler(this.btnEnhFilters_Click);
                // 
                // chbDropInLevels
                // 
                this.chbDropInLevels.AutoSize = true;
                this.chbDropInLevels.Location = new System.Drawing.Point(3, 180);
                this.chbDropInLevels.Name = "chbDropInLevels";
                this.chbDropInLevels.Size = new System.Drawing.Size(311, 30);
                this.chbDropInLevels.TabIndex = 26;
                this.chbDropInLevels.Text = "Odstranit původní zařazení výrobku v rámci vybrané úrovně\r\n a v jejich podúrovních";
                this.chbDropInLevels.UseVisualStyleBackColor = true;
                this.chbDropInLevels.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
                // 
                // lCategory
                // 
                this.lCategory.AcceptsReturn = true;
                this.lCategory.AcceptsTab = true;
                this.lCategory.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
                this.lCategory.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
                this.lCategory.LabelSpacing = 8;
                this.lCategory.LabelText = "Kategorie";
                this.lCategory.Location = new System.Drawing.Point(83, 131);
                this.lCategory.Name = "lCategory";
                this.lCategory.Size = new System.Drawing.Size(229, 20);
                this.lCategory.TabIndex = 19;
                // 
                // chbSupplier
                // 
                this.chbSupplier.AutoSize = true;
                this.chbSupplier.Location = new System.Drawing.Point(0, 265);
                this.chbSupplier.Name = "chbSupplier";
                this.chbSupplier.Size = new System.Drawing.Size(140, 17);
                this.chbSupplier.TabIndex = 28;
                this.chbSupplier.Text = "Import podle dodavatele";
                this.chbSupplier.UseVisualStyleBackColor = true;
                this.chbSupplier.CheckedChanged += new System.EventHandler(this.chbSupplier_CheckedChanged);
                // 
                // cbSuppliers
                // 
                this.cbSuppliers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cbSuppliers.Enabled = false;
                this.cbSuppliers.FormattingEnabled = true;
                this.cbSuppliers.Location = new System.Drawing.Point(147, 263);
                this.cbSuppliers.Name = "cbSuppliers";
                this.cbSuppliers.Size = new System.Drawing.Size(202, 21);
                this.cbSuppliers.TabIndex = 29;
                this.cbSuppliers.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbSuppliers_Format);
                // 
                // chbDropOtherSuppliers
                // 
                this.chbDropOtherSuppliers.AutoSize = true;
                this.chbDropOtherSuppliers.Enabled = false;
                this.chbDropOtherSuppliers.Location = new System.Drawing.Point(21, 288);
                this.chbDropOtherSuppliers.Name = "chbDropOtherSuppliers";
                this.chbDropOtherSuppliers.Size = new System.Drawing.Size(211, 17);
                this.chbDropOtherSuppliers.TabIndex = 30;
                this.chbDropOtherSuppliers.Text = "Neodstraňovat zboží jiných dodavatelů";
                this.chbDropOtherSuppliers.UseVisualStyleBackColor = true;
                this.chbDropOtherSuppliers.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
                // 
                // chbWriteSupplier
                // 
                this.chbWriteSupplier.AutoSize = true;
                this.chbWriteSupplier.Enabled = false;
                this.chbWriteSupplier.Location = new System.Drawing.Point(21, 307);
                this.chbWriteSupplier.Name = "chbWriteSupplier";
                this.chbWriteSupplier.Size = new System.Drawing.Size(301, 17);
                this.chbWriteSupplier.TabIndex = 31;
                this.chbWriteSupplier.Text = "U importovaných výrobků zapisovat dodavatele k výrobku";
                this.chbWriteSupplier.UseVisualStyleBackColor = true;
                // 
                // ProductImport
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.chbWriteSupplier);
                this.Controls.Add(this.chbDropOtherSuppliers);
                this.Controls.Add(this.cbSuppliers);
                this.Controls.Add(this.chbSupplier);
                this.Controls.Add(this.btnEnhFilters);
                this.Controls.Add(this.chbDropInLevels);
                this.Controls.Add(this.cbDropWay);
                this.Controls.Add(this.lDropWay);
                this.Controls.Add(this.btnSelCat);
                this.Controls.Add(this.lCategory);
                this.Controls.Add(this.rbInsertIntoCat);
                this.Controls.Add(this.lCategoriazation);
                this.Controls.Add(this.lInsertDep);
                this.Controls.Add(this.cbCategorization);
                this.Controls.Add(this.cbDepartment);
                this.Controls.Add(this.rbInsertToDep);
                this.Controls.Add(this.rbNotInsert);
                this.Controls.Add(this.chbInsertOnlyNew);
                this.Name = "ProductImport";
                this.Size = new System.Drawing.Size(349, 329);
                this.ResumeLayout(false);
                this.PerformLayout();

            }
            #endregion


        }
    }
