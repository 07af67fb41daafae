/*
 * Hosts a category tree view with a toolbar and context menu above it and, in the compact view,
 * department and categorization combo boxes below it that filter what the tree shows. The
 * constructor builds the tree view in code and applies the view mode stored in the SQL config, and
 * SetViewMode writes the mode back each time it runs. In the compact view, picking a department
 * reloads the categorizations, and picking a categorization sets the tree's filter ID and
 * refreshes it. AfterSelect decides which add, edit, delete and move commands apply to the
 * selected level type. Toolbar buttons, context menu items and keys share the same handlers, and
 * most handlers log exceptions through ProtocolSender instead of passing them on.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.BusinessLayer;

using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Implements category tree viewer which is a part of category edit control.
    /// </summary>
    public partial class CategoryTreeViewControl : UserControl
    {
        #region Constants
        
        /// <summary>
        /// Represents configuration key name for the key which stores mode of category tree view
        /// </summary>
        private const string CONFIG_VIEWMODE_KEY_NAME = "TreeViewMode";
        
        #endregion

        #region Members

        /// <summary>
        /// Created in CreateComponents rather than in InitializeComponent and placed inside
        /// gpCategories; callers outside this control reach it through the CategoryTreeView
        /// property.
        /// </summary>
        private AVCategoryTreeView categoryTreeView;

        /// <summary>
        /// True only while SetViewMode runs, set in its try block and cleared in its finally block.
        /// cbCategorization_SelectedIndexChanged skips its refresh while this is set, so filling
        /// the combo boxes during a mode switch does not reload the tree for each selection;
        /// SetViewMode calls LoadTree once at the end instead.
        /// </summary>
        private bool loadingData = false;

        /// <summary>
        /// Stores last node on which was mouse pointed.
        /// </summary>
        private TreeNode lastHoverNode = null;

        #endregion

        #region Properties
        
        /// <summary>
        /// Returns category tree view instance
        /// </summary>
        public AVCategoryTreeView CategoryTreeView { get { return categoryTreeView; } }

        /// <summary>
        /// Gets or sets header text
        /// </summary>
        public string HeaderText { get { return tpCategoryHeader.Text; } set { tpCategoryHeader.Text = value; } }

        /// <summary>
        /// Gets or sets slim header text
        /// </summary>
        public string SlimHeaderText { get { return tpCategorySlimHeader.Text; } set { tpCategorySlimHeader.Text = value; } }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the CategoryTreeViewControl class.
        /// </summary>
        public CategoryTreeViewControl()
        {
            // Must come first, because CreateComponents reads the controls built here: their
            // images, tooltips and heights.
            InitializeComponent();

            // Besides setting texts, this creates the tree view and applies the saved view mode,
            // so the tree is already loaded when the constructor finishes.
            CreateComponents();
            
            // Called after CreateComponents, so the tree view created in code is already one of
            // this control's children at this point.
            ThemeColorManager.ThemeForm(this);

            InstanceInfo.Infrastructure.SetHelpTopic(this, "katalog\\oddeleni.html");
        }
        #endregion

        #region Gui methods

        /// <summary>
        /// Vytvori nazvy jazykove zavislych komponent
        /// </summary>
        private void CreateComponents()
        {
            // Each caption is looked up in the language manager by its numeric string ID. The two
            // thin panels, whose text is Near-aligned, get a leading space in front of their
            // caption; the labels and the thick header take the string exactly as returned.
            tpCategorySlimHeader.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(441);
            tpDepartmentSelection.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(442);
            lblDepartment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(443);
            lblCategorization.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(444);
            tpCategoryHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(445);

            // The refresh button shows only an image, so it gets a tooltip alone; this tooltip is
            // copied further down to become the context menu's Refresh caption.
            tsbRefresh.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(446);

            // The Add drop-down shows image and text, and both use the same string; the tooltip is
            // later copied to tsmiAdd.
            tsbAdd.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(447);
            tsbAdd.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(447);
            // These three drop-down item texts are copied to the matching context menu items
            // further down, so changing them here changes both menus.
            tsbiDepartment.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(448);
            tsbiCategorization.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(449);
            tsbiCategory.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(450);

            // Delete is an image-only button, so only its tooltip is set; tsmiDelete later takes
            // this tooltip as its caption.
            tsbDelete.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(452);

            // The view items use one string for text and tooltip. SetViewMode reuses the same two
            // string IDs when it builds tsbView's tooltip.
            tsbiComplete.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(454);
            tsbiComplete.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(454);

            tsbiCompact.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(455);
            tsbiCompact.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(455);

            // Up and Down are image-only; their tooltips also become the Up and Down context menu
            // captions.
            tsbUp.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(459);
            tsbDown.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(460);

            // This item's tooltip and caption come from two different string IDs, and its image
            // comes from the project resources instead of the designer resources.
            tsmiDeleteAllEmptySubCategories.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(533);
            tsmiDeleteAllEmptySubCategories.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(463);
            tsmiDeleteAllEmptySubCategories.Image = Properties.Resources.smazat_prazdne_kategorie;

            // nazvy polozek kontexoveho menu
            tsmiRefresh.Text = tsbRefresh.ToolTipText;
            // The block copies texts and images from the toolbar to the context menu, so it must
            // stay after the toolbar assignments above. Captions taken from image-only buttons
            // come from their ToolTipText, because those buttons have no localized Text.
            tsmiRefresh.Image = tsbRefresh.Image;
            // Add copies the tooltip, which holds the same string as tsbAdd.Text.
            tsmiAdd.Text = tsbAdd.ToolTipText;
            tsmiAdd.Image = tsbAdd.Image;
            tsmiDelete.Text = tsbDelete.ToolTipText;
            tsmiDelete.Image = tsbDelete.Image;
            // For the three add items the drop-down Text is copied, together with the images
            // loaded from the designer resources.
            tsmiDepartment.Text = tsbiDepartment.Text;
            tsmiDepartment.Image = tsbiDepartment.Image;
            tsmiCategorization.Text = tsbiCategorization.Text;
            tsmiCategorization.Image = tsbiCategorization.Image;
            tsmiCategory.Text = tsbiCategory.Text;
            tsmiCategory.Image = tsbiCategory.Image;
            // Up and Down reuse the toolbar tooltips set a few lines above.
            tsmiUp.Text = tsbUp.ToolTipText;
            tsmiUp.Image = tsbUp.Image;
            tsmiDown.Text = tsbDown.ToolTipText;
            tsmiDown.Image = tsbDown.Image;

            // Expand and collapse exist only in the context menu, so they get their own strings
            // instead of copying a toolbar item.
            tsmiExpandAll.Text = Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure.LanguageManager.GetString(461);
            tsmiContractAll.Text = Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure.LanguageManager.GetString(462);

            // A chained assignment: one string becomes the menu caption, the button text and the
            // button tooltip.
            tsmiEdit.Text = btnEdit.Text = btnEdit.ToolTipText = Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure.LanguageManager.GetString(2027);

            // CategoryTreeView control

            categoryTreeView = new AVCategoryTreeView();
            // KeyDown maps keys to commands, DoubleClick opens the edit form, AfterSelect updates
            // which commands are available, and MouseDown selects the node under a right-click.
            categoryTreeView.KeyDown += new KeyEventHandler(categoryTreeView_KeyDown);

            this.categoryTreeView.DoubleClick += new EventHandler(this.categoryTreeView_DoubleClick);

            this.categoryTreeView.AfterSelect += new TreeViewEventHandler(this.categoryTreeView_AfterSelect);
            
            // Added after the designer's header, toolbar and slim header; anchoring on all four
            // sides keeps its margins fixed when gpCategories resizes.
            this.gpCategories.Controls.Add(categoryTreeView);
            categoryTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // Set before SetViewMode runs at the end of this method, because SetViewMode calls
            // GetDepartments and LoadTree on the tree view.
            categoryTreeView.Infrastructure = InstanceInfo.Infrastructure;
            // The tree sits just under the three stacked headers. With the designer sizes (toolbar
            // 25, header 24, slim header 19, panel 342 by 442) the bounds come to x 1, y 68, width
            // 340, height 442 minus 68 minus 1, which is 373, leaving a one-pixel border for the
            // panel frame on the left, right and bottom.
            categoryTreeView.SetBounds( 1, tsCategoryToolStrip.Height + tpCategoryHeader.Height + tpCategorySlimHeader.Height, gpCategories.Width-2, gpCategories.Height - tsCategoryToolStrip.Height - tpCategoryHeader.Height - tpCategorySlimHeader.Height - 1 );
            
            // Right-clicks are handled here so the node under the pointer is already selected when
            // the context menu opens.
            categoryTreeView.MouseDown += new MouseEventHandler(categoryTreeView_MouseDown);
            
            // The context menu is shared by every node; categoriesContextMenu_Opened and
            // AfterSelect adjust its items to the current selection.
            categoryTreeView.ContextMenuStrip = categoriesContextMenu;

            // Prepare image list
            imageList.Images.Add(Properties.Resources.category_root);
            // Images take indices in the order they are added.
            imageList.Images.Add(Properties.Resources.shadow_cube_red);
            imageList.Images.Add(Properties.Resources.shadow_cube_orange);
            imageList.Images.Add(Properties.Resources.folder);
            imageList.Images.Add(Properties.Resources.cube_bw);
            imageList.Images.Add(Properties.Resources.folder_bw);
            imageList.Images.Add(Properties.Resources.folder_red);
            imageList.Images.Add(Properties.Resources.folder_blue);
            // The list holds eight images at indices 0 to 7, starting with category_root at 0, and
            // is assigned only after all of them are added. Reordering the Add calls changes the
            // index of each image.
            categoryTreeView.ImageList = imageList;

            // Tag is used as a flag: false here, and set to true by SetViewMode once it has loaded
            // the department list for the compact view.
            gpDepartments.Tag = false;

            // SimpleView is the default when the key does not exist. Any stored value other than
            // FullView, an unknown number included, also falls back to SimpleView; for example, a
            // stored 7 gives the compact view.
            int viewMode = (int)CategoryTreeViewMode.SimpleView;
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), CONFIG_VIEWMODE_KEY_NAME))
                viewMode = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), CONFIG_VIEWMODE_KEY_NAME);
            
            // SetViewMode also writes the mode back, so after the first construction the key
            // always exists.
            if (viewMode == (int)CategoryTreeViewMode.FullView)
                SetViewMode(CategoryTreeViewMode.FullView);
            else
                SetViewMode(CategoryTreeViewMode.SimpleView);
        }

        #region View Methods

        /// <summary>
        /// Nastavi pohled v kategoriich
        /// </summary>
        /// <param name="mode">jeden z pohledu CategoryTreeViewMode</param>
        private void SetViewMode(CategoryTreeViewMode mode)
        {
            // Reset to the default cursor in the finally block, even when loading fails.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Blocks the categorization combo's handler for the whole switch; see the field
                // comment.
                loadingData = true;

                // Saved only when the tree view's SaveNodeStates is on, and before ViewMode
                // changes and LoadTree rebuilds the nodes.
                if (categoryTreeView.SaveNodeStates)
                    categoryTreeView.DoSaveNodeStates();
                                
                // The full view hides the selector panel and leaves the tree view's
                // SelectedDepartmentID and SelectedCategoryID as they were.
                if (mode == CategoryTreeViewMode.FullView)
                {
                    // Full view
                    gpDepartments.Visible = false;
              
                    categoryTreeView.ViewMode = CategoryTreeViewMode.FullView;

                    // The tooltip fills the format string 458 with the same string as the
                    // tsbiComplete item.
                    tsbView.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(456); // Kompletni
                    tsbView.ToolTipText = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(458), InstanceInfo.Infrastructure.LanguageManager.GetString(454));
                    
                    // The two view items act as a radio pair: exactly one is checked after each
                    // call.
                    tsbiComplete.Checked = true;
                    tsbiCompact.Checked = false;
                }
                else
                {
                    // Simple view
                    tsbView.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(457); // Kompaktni
                    // Same pattern as the full view, using the tsbiCompact string.
                    tsbView.ToolTipText = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(458), InstanceInfo.Infrastructure.LanguageManager.GetString(455));
                    
                    tsbiComplete.Checked = false;
                    tsbiCompact.Checked = true;

                    // ViewMode is set before the combo boxes are filled.
                    categoryTreeView.ViewMode = CategoryTreeViewMode.SimpleView;
                    
                    // Selecting a department inside this call fires
                    // cbDepartment_SelectedIndexChanged, which sets SelectedDepartmentID and
                    // reloads the categorizations. Their handler is skipped because loadingData is
                    // true.
                    LoadAvailableDepartments();
          
                    gpDepartments.Tag = true;

                    // Both IDs are read back from the combo boxes here, because the categorization
                    // handler was suppressed; -1 is stored when a combo box has no selection.
                    Level selectedDepartment = GetSelectedDepartment();
                    categoryTreeView.SelectedDepartmentID = selectedDepartment != null ? selectedDepartment.IDLevel : -1;

                    Level selectedCategorization = GetSelectedCategorization();
                    categoryTreeView.SelectedCategoryID = selectedCategorization != null ? selectedCategorization.IDLevel : -1;
                    
                    // The panel is shown only after both combo boxes are filled.
                    gpDepartments.Visible = true;
                }

                // A single load for both modes, after all filter IDs are set.
                categoryTreeView.LoadTree();

                // Written on every call, the call made during construction included, as the int
                // value of the enum, which matches the ReadInteger in CreateComponents.
                int viewConfigValue = (int)mode;
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), CONFIG_VIEWMODE_KEY_NAME, viewConfigValue);
            }
            finally
            {
                // Runs even if LoadTree or the config write throws. The exception itself is not
                // caught here: the view menu handlers log it, while a failure during construction
                // reaches the constructor's caller.
                loadingData = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Nacte seznam dostupnych oddeleni
        /// </summary>
        private void LoadAvailableDepartments()
        {
            // BeginUpdate and EndUpdate wrap the rebuild so the list is not repainted for each
            // item; EndUpdate runs in the finally block.
            Cursor.Current = Cursors.WaitCursor;
            cbDepartment.BeginUpdate();
            // The current selection's ID is taken before Clear wipes it; -1 means nothing was
            // selected, as on the first load.
            int activeLevelId = (this.GetSelectedDepartment() == null) ? -1 : this.GetSelectedDepartment().IDLevel;

            try
            {
                cbDepartment.Items.Clear();

                // The list comes from the tree view and is added in the order returned.
                List<Level> departments = categoryTreeView.GetDepartments();

                foreach (Level department in departments)
                {
                    cbDepartment.Items.Add(department);
                }
            }
            finally
            {
                // If the remembered ID is in the new list it is selected again; otherwise
                // SetSelectedDepartment changes nothing. With nothing remembered, the first item
                // is chosen. Example: first load, -1, index 0.
                if(activeLevelId != -1)
                    SetSelectedDepartment(activeLevelId);
                else if (cbDepartment.Items.Count > 0)
                    cbDepartment.SelectedIndex = 0;

                // Ended only after the selection is set, so the selection change and the handlers
                // it fires happen inside the update block.
                cbDepartment.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Nacte seznam dostupnych cleneni pro vybrane oddeleni
        /// </summary>
        private void LoadAvailableCategorizations()
        {
            // Same BeginUpdate and EndUpdate pairing as for the departments; EndUpdate runs in the
            // finally block.
            Cursor.Current = Cursors.WaitCursor;
            cbCategorization.BeginUpdate();

            // Read before the list is cleared. With no department selected, the list stays empty
            // and the else branch below runs.
            Level selectedDepartment = GetSelectedDepartment();

            try
            {
                cbCategorization.Items.Clear();

                if (selectedDepartment != null)
                {
                    // Categorizations are asked for per department.
                    List<Level> categorizations = categoryTreeView.GetCategorizations(selectedDepartment);

                    foreach (Level categorization in categorizations)
                    {
                        cbCategorization.Items.Add(categorization);
                    }
                }
            }
            finally
            {

                // Unlike departments, no previous categorization is remembered: the first item is
                // always selected, which fires cbCategorization_SelectedIndexChanged and refreshes
                // the tree unless loadingData is set.
                if (cbCategorization.Items.Count > 0)
                {
                    cbCategorization.SelectedIndex = 0;
                    categoryTreeView.Enabled = true;
                }
                else
                {
                    // With no categorization the filter becomes -1, the tree is refreshed from its
                    // cache and disabled, so no command can act on stale nodes.
                    categoryTreeView.SelectedCategoryID = -1;
                    categoryTreeView.RefreshTree(false); //clear without refresh from source
                    categoryTreeView.Enabled = false;
                }

                cbCategorization.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Vrati prave nactene oddeleni nebo null
        /// </summary>
        /// <returns></returns>
        private Level GetSelectedDepartment()
        {
            // The combo box holds only Level objects added by LoadAvailableDepartments, so the
            // cast holds for any selected item.
            if (cbDepartment.SelectedItem != null)
                return (Level)cbDepartment.SelectedItem;
            return null;
        }

        /// <summary>
        /// Najde a nastavi dane oddeleni jako aktivni
        /// </summary>
        /// <param name="departmentID">pk Levelu</param>
        private void SetSelectedDepartment(int departmentID)
        {
            // A linear search by IDLevel: the first match wins, and the call returns without
            // changes when none matches. Setting SelectedIndex fires
            // cbDepartment_SelectedIndexChanged only if the index actually changes.
            for (int i = 0; i <= cbDepartment.Items.Count - 1; i++)
            {
                if (((Level)cbDepartment.Items[i]).IDLevel == departmentID)
                {
                    cbDepartment.SelectedIndex = i;
                    return;
                }
            }

        }

        /// <summary>
        /// Vrati prave nactene cleneni nebo null
        /// </summary>
        /// <returns></returns>
        private Level GetSelectedCategorization()
        {
            // Same pattern as GetSelectedDepartment, for the categorization combo box.
            if (cbCategorization.SelectedItem != null)
                return (Level)cbCategorization.SelectedItem;
            return null;
        }

        /// <summary>
        /// Najde a nastavi dane cleneni jako aktivni
        /// </summary>
        /// <param name="categorizationID">pk Levelu</param>
        private void SetSelectedCategorization(int categorizationID)
        {
            // A linear search by IDLevel that stops at the first match and does nothing when none
            // is found.
            for (int i = 0; i <= cbCategorization.Items.Count - 1; i++)
            {
                if (((Level)cbCategorization.Items[i]).IDLevel == categorizationID)
                {
                    cbCategorization.SelectedIndex = i;
                    return;
                }
            }
        }

        #endregion

        #endregion

        #region Public methods
        /// <summary>
        /// Called by main category edit control, when it's shown.
        /// </summary>
        public void LoadSettings()
        {
            try
            {

            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Called by main category edit control, when it's hidden. Saves node states.
        /// </summary>
        public void SaveSettings()
        {
            // Unlike SetViewMode, this saves node states without checking the tree view's
            // SaveNodeStates flag.
            categoryTreeView.DoSaveNodeStates();
        }

        /// <summary>
        /// Prohledá podkategorie v aktuální kategorii a vymaže je pokud neobsahují produkty ani přiřazené atributy.
        /// Jinak pracuje rekurzivně.
        /// </summary>
        /// <param name="counter">počítadlo smazaných</param>
        /// <param name="wait">wait form</param>
        private void SearchAndDelete(ref int counter, WaitFormHelper wait)
        {
            // Exceptions are logged here and not rethrown, so the caller's catch and its rollback
            // do not run for them, and the caller goes on to commit what was saved.
            try
            {
                //levels
                Level cat = categoryTreeView.GetSelectedLevel();
                // The progress bar moves one step before and after each query and once for each
                // deleted level.
                wait.IncreaseProgressBarValue(1);
                // The empty levels are searched for from the currently selected level; the wait
                // helper is passed by reference.
                List<Level> list = categoryTreeView.GetListOfEmptyLevels(cat, ref wait);
                wait.IncreaseProgressBarValue(1);

                // Deleting empty levels can leave their parents empty, so the query repeats after
                // each pass until it returns nothing. Each pass marks every listed level deleted,
                // saves it, counts it, then refreshes the tree and fetches the selected level
                // again. Example: two levels in the first pass and one in the second give counter
                // 3, and the third query ends the loop.
                while (list.Count > 0)
                {
                    foreach (Level item in list)
                    {
                        wait.IncreaseProgressBarValue(1);
                        item.SignedAsDeleted(false);
                        item.Save();
                        counter++;
                    }
                    list.Clear();
                    this.categoryTreeView.RefreshTree(false);
                    cat = categoryTreeView.GetSelectedLevel();
                    list = categoryTreeView.GetListOfEmptyLevels(cat, ref wait);
                    wait.IncreaseProgressBarValue(1);
                }
                // pokud je kategorie ,ktera zbyla po mazani prazdnou bude znovu smazana
                if (cat.Type == (short)EnumLevelType.CATEGORY && (cat.ChildLevels == null || cat.ChildLevels.Count == 0) && (cat.ProductsInLevel == null || cat.ProductsInLevel.Count == 0))
                {
                    // Only a CATEGORY-type selection is removed, and only when it has neither
                    // child levels nor products, null counting as none. This deletion is not added
                    // to counter, so the caller reports only the levels deleted in the loop.
                    cat.SignedAsDeleted(false);
                    cat.Save();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Check if the transaction started in edit form is active
        /// </summary>
        /// <returns></returns>
        private bool CheckTransaction()
        {
            // When a transaction is already open, a question dialog is shown and true is returned
            // whatever button is pressed; callers then return without doing anything.
            if (InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.IsTransactionActive)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3512), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                return true;
            }
            else
                return false;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Hides toolstrip buttons except the first two and the last one.
        /// </summary>
        public void HideToolBarButtons()
        {
            try
            {
                // The loop relies on the designer's item order. With its ten items (0 Refresh, 1
                // separator, 2 Add, 3 Edit, 4 Delete, 5 separator, 6 Up, 7 Down, 8 separator, 9
                // View), indices 2 to 8 are hidden, leaving Refresh, the first separator and View.
                for (int i = 2; i <= tsCategoryToolStrip.Items.Count - 2; i++)
                    tsCategoryToolStrip.Items[i].Visible = false;


            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// <see cref="Control.KeyDown">KeyDown</see>
        /// </summary>
        private void categoryTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Keys do nothing without a selected node. Return and F2 go through btnEdit_Click,
                // which reloads only the edited node; Delete goes through the same confirmation
                // dialogs as the toolbar button.
                if (categoryTreeView.SelectedNode != null)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        // Edit selected node
                        btnEdit_Click(sender, EventArgs.Empty);
                        // Marking the key handled keeps the tree view from also processing it.
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.F2)
                    {
                        // Edit selected node
                        btnEdit_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.Delete)
                    {
                        // Delete selected node
                        tsbDelete_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                    }
                    if (e.KeyCode == Keys.Insert)
                    {
                        // Add node
                        tsbAdd_Click(sender, EventArgs.Empty);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }


        private void tsbAdd_Click(object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// <see cref="Control.MouseDown">MouseDown</see>
        /// </summary>
        private void categoryTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A right-click selects the node under the pointer before the context menu opens;
                // the resulting AfterSelect sets which menu items are shown and enabled for that
                // node.
                if (e.Button == MouseButtons.Right)
                {
                    // Kaklnu pravym mysitkem select na node, na ktery mam pravym mysitkem kliknuto
                    TreeNode evtNode = categoryTreeView.GetNodeAt(e.X, e.Y);

                    // Skipped when the node is already selected, so AfterSelect is not raised
                    // again. A click on empty space leaves the selection unchanged.
                    if (evtNode != null && !evtNode.IsSelected)
                        categoryTreeView.SelectedNode = evtNode;
                }
                else
                    base.OnMouseDown(e);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// <see cref="TreeView.AfterSelect">ucCT_CompleteViewTreeView::AfterSelect</see>
        /// </summary>
        private void categoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                Level level = null;
                level = categoryTreeView.GetSelectedLevel();
                short levelType;
                // A node without a Tag is treated as the root; for any other node the type comes
                // from the selected Level.
                if (e.Node.Tag == null)
                    levelType = (short)EnumLevelType.ROOT;
                else
                    levelType = level.Type;

                switch (levelType)
                {
                    // The root can never be deleted. In the full view only a department can be
                    // added under it; in the compact view department and categorization come from
                    // the combo boxes, so only a category can be added.
                    case (short)EnumLevelType.ROOT:
                        if (categoryTreeView.ViewMode == CategoryTreeViewMode.FullView)
                        {
                            tsbDelete.Enabled = false;
                            tsbiDepartment.Visible = true;
                            tsbiCategorization.Visible = false;
                            tsbiCategory.Visible = false;
                            tsmiDepartment.Visible = true;
                            tsmiCategorization.Visible = false;
                            tsmiCategory.Visible = false;
                            tsmiEdit.Enabled = btnEdit.Enabled = true;
                        }
                        else
                        {
                            tsbDelete.Enabled = false;
                            tsbiDepartment.Visible = false;
                            tsbiCategorization.Visible = false;
                            tsbiCategory.Visible = true;
                            tsmiDepartment.Visible = false;
                            tsmiCategorization.Visible = false;
                            tsmiCategory.Visible = true;
                            tsmiEdit.Enabled = btnEdit.Enabled = true;
                        }
                        break;
                    // Under a department only a categorization can be added. Edit and delete are
                    // enabled for every non-root type.
                    case (short)EnumLevelType.DEPARTMENT:
                        tsmiEdit.Enabled = btnEdit.Enabled = tsbDelete.Enabled = true;
                        tsbiDepartment.Visible = false;
                        tsbiCategorization.Visible = true;
                        tsbiCategory.Visible = false;
                        tsmiDepartment.Visible = false;
                        tsmiCategorization.Visible = true;
                        tsmiCategory.Visible = false;
                        break;
                    // Categorizations and categories both allow only a category to be added
                    // beneath them. A type matching no case leaves every item as the last
                    // selection set it.
                    case (short)EnumLevelType.CATEGORIZATION:
                        tsmiEdit.Enabled = btnEdit.Enabled = tsbDelete.Enabled = true;
                        tsbiDepartment.Visible = false;
                        tsbiCategorization.Visible = false;
                        tsbiCategory.Visible = true;
                        tsmiDepartment.Visible = false;
                        tsmiCategorization.Visible = false;
                        tsmiCategory.Visible = true;
                        break;
                    case (short)EnumLevelType.CATEGORY:
                        tsmiEdit.Enabled = btnEdit.Enabled = tsbDelete.Enabled = true;
                        tsbiDepartment.Visible = false;
                        tsbiCategorization.Visible = false;
                        tsbiCategory.Visible = true;
                        tsmiDepartment.Visible = false;
                        tsmiCategorization.Visible = false;
                        tsmiCategory.Visible = true;
                        break;
                }
                // Move is allowed only toward an existing sibling. Example: the first of three
                // siblings has Up disabled and Down enabled; a node with no Level gets both
                // disabled.
                if (level == null)
                {
                    tsbUp.Enabled = false;
                    tsbDown.Enabled = false;
                }
                else
                {
                    tsbUp.Enabled = e.Node.PrevNode != null;
                    tsbDown.Enabled = e.Node.NextNode != null;
                }
                // The context menu copies the toolbar's enabled state, so these lines must follow
                // the switch and the sibling checks. Edit was already set for both menus inside
                // the switch.
                tsmiDelete.Enabled = tsbDelete.Enabled;
                tsmiUp.Enabled = tsbUp.Enabled;
                tsmiDown.Enabled = tsbDown.Enabled;
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ComboBox.SelectedIndexChanged">cbDepartment::SelectedIndexChanged</see>
        /// </summary>
        private void cbDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The new department becomes the tree's filter, and reloading the categorizations
                // selects the first one, which refreshes the tree through the categorization
                // handler.
                categoryTreeView.SelectedDepartmentID = GetSelectedDepartment().IDLevel;
                LoadAvailableCategorizations();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ComboBox.DrawItem">cbDepartment::DrawItem</see>
        /// </summary>
        private void cbDepartment_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // This handler draws items for both combo boxes. The background is drawn before
                // the index check, so an empty entry (index -1) is still painted.
                e.DrawBackground();

                if (e.Index == -1) return;

                // Every item gets the same cube icon, drawn 2 px from the left edge; the text
                // starts 23 px in. Example: with bounds at X 0, the icon is at 2 and the text at
                // 23.
                e.Graphics.DrawImage(Properties.Resources.cube, e.Bounds.X + 2, e.Bounds.Y);

                Color foreColor;

                // Selected items use the highlight text color so they stay readable on the
                // highlight background.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    foreColor = SystemColors.HighlightText;
                else
                    foreColor = SystemColors.ControlText;

                StringFormat sf = new StringFormat();

                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;

                RectangleF r = new RectangleF(e.Bounds.X + 23, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

                string name = string.Empty;
                // If the level has its language attributes selected, its Name is used; otherwise
                // the default language's attributes are looked up; if those are missing too, the
                // fallback string 505 is shown.
                if (((Level)((ComboBox)sender).Items[e.Index]).SelectedLevelLangAttrs != null)
                {
                    name = ((Level)((ComboBox)sender).Items[e.Index]).Name;
                }
                else
                {
                    LevelLangAttrs levelLangAttrs = ((Level)((ComboBox)sender).Items[e.Index]).GetLevelLangAttrs(InstanceInfo.Infrastructure.DefaultLanguage.IDLanguage);
                    if (levelLangAttrs != null)
                    {
                        name = levelLangAttrs.Name;
                    }
                    else
                        name = InstanceInfo.Infrastructure.LanguageManager.GetString(505);
                }

                e.Graphics.DrawString(name, this.Font, new SolidBrush(foreColor), r, sf);
                e.DrawFocusRectangle();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// <see cref="ToolStripButton.Click">tsbiComplete::Click</see> a <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiFullView::Click</see>
        /// </summary>
        private void tsbiComplete_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from SetViewMode is logged here; loadingData and the cursor are
                // already reset by its finally block.
                SetViewMode(CategoryTreeViewMode.FullView);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// <see cref="ToolStripButton.Click">tsbiCompact_Click::Click</see> a <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiWorkView::Click</see>
        /// </summary>
        private void tsbiCompact_Click(object sender, EventArgs e)
        {
            try
            {
                SetViewMode(CategoryTreeViewMode.SimpleView);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ToolStripButton.Click">tsbRefresh::Click</see> a <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiRefresh::Click</see>
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // The tree is refreshed from its cache, then the module registered under this GUID
                // is asked to run its Refresh method. The F5 context menu item shares this
                // handler.
                categoryTreeView.RefreshTree(false);
                Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("2691A3A4-0AF7-462b-9BC8-71919F7EB9AF"), "Refresh");
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// <see cref="ComboBox.SelectedIndexChanged">ucCatalog::cbCategorization::SelectedIndexChanged</see>
        /// </summary>
        private void cbCategorization_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored during SetViewMode, which sets the filter and loads the tree itself.
                if (!loadingData)
                {
                    categoryTreeView.SelectedCategoryID = GetSelectedCategorization().IDLevel;
                    categoryTreeView.RefreshTree(false);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// <see cref="ToolStripButton.Click">tsbUp::Click</see> a <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiUp::Click</see>
        /// </summary>
        private void tsbUp_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected node moves one place up among its siblings, and the tree is
                // refreshed afterwards. Example: index 2 becomes index 1. AfterSelect disables
                // this command for a node with no previous sibling.
                categoryTreeView.MoveNodeInSameLevel(categoryTreeView.SelectedNode, categoryTreeView.SelectedNode.Index - 1);
                categoryTreeView.RefreshTree(false);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ToolStripButton.Click">tsbDown::Click</see> a <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiDown::Click</see>
        /// </summary>
        private void tsbDown_Click(object sender, EventArgs e)
        {
            try
            {
                // Mirrors tsbUp_Click with index plus one; disabled for a node with no next
                // sibling.
                categoryTreeView.MoveNodeInSameLevel(categoryTreeView.SelectedNode, categoryTreeView.SelectedNode.Index + 1);
                categoryTreeView.RefreshTree(false);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiExpandAll::Click</see>
        /// </summary>
        private void tsmiExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                categoryTreeView.ExpandAll();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiContractAll::Click</see>
        /// </summary>
        private void tsmiContractAll_Click(object sender, EventArgs e)
        {
            try
            {
                categoryTreeView.CollapseAll();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiDepartment::Click</see>
        /// </summary>
        private void tsmiDepartment_Click(object sender, EventArgs e)
        {
            try
            {
                // Shared by the toolbar drop-down item and the context menu item. A failure shows
                // the message with string 3512, the same one CheckTransaction uses, and is then
                // logged.
                categoryTreeView.DoCreateNewNode(EnumLevelType.DEPARTMENT);
            }
            catch (Exception ex)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3512), MessageBoxButtons.OK);


                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiCategorization::Click</see>
        /// </summary>
        private void tsmiCategorization_Click(object sender, EventArgs e)
        {
            try
            {
                // Same flow as tsmiDepartment_Click, for a categorization.
                categoryTreeView.DoCreateNewNode(EnumLevelType.CATEGORIZATION);
            }
            catch (Exception ex)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3512), MessageBoxButtons.OK);

                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiCategory::Click</see>
        /// </summary>
        private void tsmiCategory_Click(object sender, EventArgs e)
        {
            try
            {
                // After the category is created, the module under this GUID is asked to run
                // RefreshCategory; that call is skipped when creation throws.
                categoryTreeView.DoCreateNewNode(EnumLevelType.CATEGORY);
                Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure.ModuleManager.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("1D518F87-CD77-405d-97EE-C0621487B75A"), "RefreshCategory");
            }
            catch (Exception ex)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3512), MessageBoxButtons.OK);

                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void tsmiDeleteAllEmptySubCategories_Click(object sender, EventArgs e)
        {
            // Created before the try block so the catch and finally blocks can hide and dispose
            // it.
            WaitFormHelper wait = new WaitFormHelper(Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure, false);
            int counter = 0;
            try
            {
                // The transaction check runs before the confirmation dialog and again after it,
                // just before BeginTransaction. The finally block still refreshes the tree when
                // either check returns early.
                if (CheckTransaction())
                {
                    return;
                }
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(525), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(532), categoryTreeView.SelectedNode.Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (CheckTransaction())
                    {
                        return;
                    }

                    // All saves made in SearchAndDelete belong to this transaction; it is
                    // committed after the wait form is hidden and rolled back in the catch block.
                    InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.BeginTransaction();

                    wait.SetInfoLabel(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3513), categoryTreeView.SelectedNode.Text));
                    // The bar is given a maximum of 100; SearchAndDelete moves it one step at a
                    // time.
                    wait.SetProgressBarMaxValue(100);
                    wait.SetProgressBarValue(0);
                    wait.Show();

                    SearchAndDelete(ref counter, wait);

                    wait.Hide();

                    InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.CommitTransaction();

                    // Zero and non-zero counts use different message strings, both formatted with
                    // the count.
                    if (counter == 0)
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3515), counter.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3514), counter.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only exceptions that reach this method land here; the ones SearchAndDelete
                // catches itself do not.
                InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
                wait.Hide();
                wait.Dispose();

                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                // Runs on every path: early return, success and failure.
                this.categoryTreeView.RefreshTree(false);
                if (wait != null)
                    wait.Dispose();
            }
        }

        /// <summary>
        /// <see cref="ToolStripButton.Click">tsbDelete::Click</see> a <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiDelete::Click</see>
        /// </summary>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The first confirmation names the selected node's text.
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(525), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(524), categoryTreeView.SelectedNode.Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LevelCollection childLevels = categoryTreeView.GetSelectedLevel().ChildLevels;

                    //uzivatelsky prompt, pokud ma podkategorie
                    bool userConfirm = true;
                    // A second confirmation is asked only when the selected level has child
                    // levels.
                    if (childLevels.Count > 0)
                        userConfirm = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(525), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2336), categoryTreeView.SelectedNode.Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

                    if (userConfirm)
                    {
                        Level level = categoryTreeView.GetSelectedLevel();
                        // Marking the level deleted does not remove it; the removal happens in
                        // Save below.
                        level.SignedAsDeleted(false);
                        try
                        {
                            level.Save();
                        }
                        catch (Misc.Exceptions.ESQLError ex)
                        {
                            // Database errors are told apart by substrings in the message or the
                            // inner message; since && binds tighter than ||, the inner message is
                            // read only when it exists. Each of the three known codes shows its
                            // own message, and any other error is rethrown to the outer catch,
                            // which only logs it.
                            if (ex.Message.Contains("EDELETELASTCATEGORIZATION") || ex.InnerException != null && ex.InnerException.Message.Contains("EDELETELASTCATEGORIZATION"))
                            {
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2264), InstanceInfo.Infrastructure.LanguageManager.GetString(2265), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (ex.Message.Contains("EDELETELASTDEPARTMENT") || ex.InnerException != null && ex.InnerException.Message.Contains("EDELETELASTDEPARTMENT"))
                            {
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2264), InstanceInfo.Infrastructure.LanguageManager.GetString(2266), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (ex.Message.Contains("EDELETEPROFILELEVEL") || ex.InnerException != null && ex.InnerException.Message.Contains("EDELETEPROFILELEVEL"))
                            {
                                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2264), InstanceInfo.Infrastructure.LanguageManager.GetString(2420), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                                throw ex;
                        }
                        catch (Misc.Exceptions.EDeleteBuiltInObject exc)
                        {
                            // An attempt to delete a built-in object shows a message naming the
                            // node and is also logged.
                            StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2264), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2419), categoryTreeView.SelectedNode.Text), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
                        }

                        // After a delete, or after one of the handled errors, the tree is
                        // refreshed and its first root node selected, which raises AfterSelect. A
                        // rethrown error skips this.
                        categoryTreeView.RefreshTree(false);
                        categoryTreeView.SelectedNode = categoryTreeView.Nodes[0];

                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ToolStripMenuItem.Click">ucCatalog::tsmiEdit::Click</see>
        /// </summary>
        private void tsmiEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // After the edit form closes, every module is notified through the broadcast name
                // and RefreshCategoryTree, unlike btnEdit_Click, which reloads only the edited
                // node.
                CodebookHelper.ShowEditFormForOneItem(this.categoryTreeView.GetSelectedLevel(), typeof(CategoriesCodebookEdit), typeof(CategoriesCodebookEdit).Name, InstanceInfo.Infrastructure);

                InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "RefreshCategoryTree");
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="Control.DoubleClick">ucCatalog::categoryTreeView::DoubleClick</see>
        /// </summary>
        private void categoryTreeView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Double-click takes the broadcast path of tsmiEdit_Click, while Return and F2 use
                // btnEdit_Click.
                tsmiEdit_Click(sender, e);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// <see cref="ToolStripMenuItem.Click">ucCatalog::btnEdit::Click</see>
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The node and its level are taken before the form opens and used afterwards, so
                // RefreshLevel reloads just that node by the level's PrimaryKey.
                TreeNode selNode = categoryTreeView.SelectedNode;
                Level selLevel = this.CategoryTreeView.GetSelectedLevel();
                CodebookHelper.ShowEditFormForOneItem(this.categoryTreeView.GetSelectedLevel(), typeof(CategoriesCodebookEdit), typeof(CategoriesCodebookEdit).Name, InstanceInfo.Infrastructure);
                this.CategoryTreeView.RefreshLevel(selNode, new int[] { selLevel.PrimaryKey });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void CategoryTreeViewControl_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Focus moves to the tree when the pointer enters the control, so keyboard input
                // such as KeyDown goes to the tree.
                if (sender is UserControl)
                {
                    UserControl uc = sender as UserControl;
                    categoryTreeView.Focus();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void tsmiAukroAddAuction_Click(object sender, EventArgs e)
        {
            WaitFormHelper wait = new WaitFormHelper(Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure, false);
            int counter = 0;
            ProductCollection products;
            try
            {
                // The collection is created again after confirmation; the products gathered below
                // go into the second instance.
                products = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore, "products");

                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(525), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4239), categoryTreeView.SelectedNode.Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    // The wait form is shown only while products are gathered and is hidden by the
                    // inner finally block, even if gathering throws.
                    wait.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(4240));
                    wait.SetProgressBarMaxValue(100);
                    wait.SetProgressBarValue(0);
                    wait.Show();
                    try
                    {
                        products = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore, "products");
                        products.ManuallyFilled = true;

                        // This cast expects a LevelTag on the selected node, while
                        // categoriesContextMenu_Opened also accepts a TreeItem.
                        Level level = ((AVCategoryTreeView.LevelTag)categoryTreeView.SelectedNode.Tag).Level;
                        AddProductToCollectionForAuction(products, level);
                    }
                    finally
                    {
                        wait.Hide();
                    }

                    // Runs after the wait form is hidden: the gathered products are passed to the
                    // CreateAuctions method of the module under this GUID.
                    InstanceInfo.Invoker.InvokeModuleMethod(new Guid("{1D518F87-CD77-405d-97EE-C0621487B444}"), "CreateAuctions", products);
                }
            }
            catch (Exception ex)
            {
                InstanceInfo.Infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
                wait.Hide();
                wait.Dispose();

                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                // As in the bulk delete, the tree is refreshed and the wait helper disposed on
                // every path.
                this.categoryTreeView.RefreshTree(false);
                if (wait != null)
                    wait.Dispose();
            }
        }


        /// <summary>
        /// Walks the tree depth-first: a level's own products are added before those of its
        /// children, which are visited in order. Example: a level with 2 products and one child
        /// holding 3 adds 5, the parent's first.
        /// </summary>
        private static void AddProductToCollectionForAuction(ProductCollection collection, Level level)
        {
            Product p;
            if (level != null)
            {
                for (int i = 0; i < level.ProductsInLevel.Count; i++)
                {
                    p = level.ProductsInLevel[i] as Product;
                    collection.Add(p);
                }
            }

            for (int i = 0; i < level.ChildLevels.Count; i++)
            {
                AddProductToCollectionForAuction(collection, level.ChildLevels[i] as Level);
            }
        }

        private void categoriesContextMenu_Opened(object sender, EventArgs e)
        {
            // Runs each time the menu opens. The auction item's caption is filled with the level
            // name when the Tag is a LevelTag or a TreeItem wrapping a Level; otherwise the
            // caption keeps its previous text.
            if (categoryTreeView.SelectedNode != null && categoryTreeView.SelectedNode.Tag != null)
            {
                Level level = null;
                if (categoryTreeView.SelectedNode.Tag is AVCategoryTreeView.LevelTag)
                    level = ((AVCategoryTreeView.LevelTag)categoryTreeView.SelectedNode.Tag).Level;
                else if (categoryTreeView.SelectedNode.Tag is Quaretix.InShop.BusinessLayer.TreeItem)
                {
                    level = ((Quaretix.InShop.BusinessLayer.TreeItem)categoryTreeView.SelectedNode.Tag).Dataobject as Level;
                }

                if (level != null)
                {
                    tsmiAukroAddAuction.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(4241), level.Name);
                }
            }
        }
        #endregion

        #region Protected/internal methods
        /// <summary>
        /// With clearCache true, the department list is reloaded first, keeping the current
        /// department when its ID is still present, and both filter IDs are pushed to the tree
        /// view, -1 for an empty combo box; the tree is then refreshed with the same flag.
        /// Reloading the departments can itself trigger an earlier refresh through the
        /// categorization handler, since loadingData is false here.
        /// </summary>
        internal void RefreshTree(bool clearCache)
        {
            if (clearCache)
            {
                this.LoadAvailableDepartments();

                Level selectedDepartment = GetSelectedDepartment();
                categoryTreeView.SelectedDepartmentID = selectedDepartment != null ? selectedDepartment.IDLevel : -1;

                Level selectedCategorization = GetSelectedCategorization();
                categoryTreeView.SelectedCategoryID = selectedCategorization != null ? selectedCategorization.IDLevel : -1;
            }
                

            // With clearCache false, only the tree view is refreshed; the combo boxes are left as
            // they are.
            CategoryTreeView.RefreshTree(clearCache);
        }
        #endregion
    }
}
