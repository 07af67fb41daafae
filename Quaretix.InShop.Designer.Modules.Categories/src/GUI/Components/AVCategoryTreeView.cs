/*
 * Displays the business layer's level hierarchy (departments, categorizations and categories) as a
 * WinForms tree, and lets the user rename, create, reorder, move and copy levels and assign
 * products by drag and drop. LoadTree builds a bold root node and wraps each level in a LevelTag.
 * InsertNode then builds nodes eagerly down to a depth limit set by the view mode, and
 * BeforeExpand fills in deeper children on demand; LevelTag.GetChildLevels caches each level's
 * children. Expanded nodes are stored in SQLConfig as a pipe-separated ID list, written by
 * DoSaveNodeStates before every rebuild and read back by LoadTree and RefreshLevel. OnDragOver
 * decides the allowed effect from modifier keys and level types, and OnDragDrop dispatches to the
 * move, copy and reorder methods, which renumber and save every sibling and then rebuild a branch
 * or the whole tree.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.GUI;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Summary description for AVCategoryTreeView.
    /// </summary>
    public class AVCategoryTreeView : TreeView
    {
        /// <summary>
        /// Depth limits for eager node building. InsertNode keeps recursing while a child tag's
        /// Deep is below the limit, so FullView (limit 4) builds nodes at depths 1 to 4 and
        /// SimpleView (limit 2) builds depths 1 and 2. Deeper nodes appear only when listed as
        /// expanded or when BeforeExpand loads them. LevelTag.GetChildLevels also uses these values
        /// to size the tree it fetches for a root tag.
        /// </summary>
        public const int COMPACT_TREE_DEEP = 2;
        public const int COMPLETE_TREE_DEEP = 4;
        /// <summary>
        /// Must be assigned through Infrastructure before LoadTree(Language). Without it LoadTree
        /// returns without building anything, while most other members dereference it directly.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        /// <summary>
        /// The single top-level node created by LoadTree. It can't be collapsed, renamed or
        /// dragged. Its tag holds the global root level even in SimpleView, where the children it
        /// displays belong to the selected categorization.
        /// </summary>
        private TreeNode rootNode;

        /// <summary>
        /// The ViewMode placeholder receives the enum name, so SimpleView with department 5 and
        /// categorization 9 uses section
        /// Modules.GUI.CategoryTreeView.ViewMode:SimpleView.Department:5.Categorization:9, while
        /// FullView shares one section. The value under ExpandedNodes lists the expanded level IDs,
        /// each followed by a pipe, such as 1|12|57|.
        /// </summary>
        private const string SQLCONFIG_SECTION_NAME = "Modules.GUI.CategoryTreeView.ViewMode:{0}.Department:{1}.Categorization:{2}";
        private const string SQLCONFIG_SECTION_NAME_FULLVIEW = "Modules.GUI.CategoryTreeView.ViewMode:{0}";
        private const string SQLCONFIG_KEY_NAME = "ExpandedNodes";

        /// <summary>
        /// Defaults to FullView. The two IDs below matter only in SimpleView, where -1 or an
        /// unknown ID makes LoadTree fall back to the first department and its first categorization
        /// and write their IDs back into these fields.
        /// </summary>
        private CategoryTreeViewMode viewMode = CategoryTreeViewMode.FullView;
        private int selectedDepartmentID = -1;
        private int selectedCategoryID = -1;

        /// <summary>
        /// When false, expansion state is neither read from nor written to SQLConfig, and
        /// InsertNode leaves each node's expanded state as the TreeView creates it.
        /// </summary>
        private bool saveNodeStates = true;

        private bool acceptDragDropOperations = true;

        /// <summary>
        /// Node picked up in OnItemDrag. OnDragOver and OnDragDrop compare against it for in-tree
        /// operations, and it is not cleared after the drop.
        /// </summary>
        private TreeNode draggedItem;

        /// <summary>
        /// Original colors and font of each checked node, saved by OnAfterCheck so that unchecking
        /// can restore them. LoadTree empties it because the nodes it refers to are discarded.
        /// </summary>
        private List<NodeStyleContainer> nodeStyles;

        /// <summary>
        /// Accumulator for GetListOfEmptyLevels. Nothing shown clears it, so entries from earlier
        /// calls remain and the same instance is returned each time.
        /// </summary>
        private List<Level> listOfEmptyLevels = new List<Level>();

        private TreeNode lastOverNode = null;

        
        /// <summary>
        /// Konstruktor.
        /// </summary>
		public AVCategoryTreeView()
		{
            // LabelEdit and AllowDrop start enabled. AcceptDragDropOperations can later block both
            // dragging and label editing.
            BackColor = SystemColors.Window;

            this.BorderStyle = BorderStyle.None;
            this.AllowDrop = true;
            this.ShowRootLines = false;
            this.ShowLines = false;
            this.LabelEdit = true;

            nodeStyles = new List<NodeStyleContainer>();

            InitializeComponent();
		}

        protected override void WndProc(ref Message messg)
        {
            base.WndProc(ref messg);
        }

        protected override void NotifyInvalidate(Rectangle invalidatedArea)
        {
            base.NotifyInvalidate(invalidatedArea);
        }

        public override void Refresh() 
        {
            base.Refresh();
        }

        /// <summary>
        /// Gets or sets a value that indicates whether accept user's drag&drop operations.
        /// </summary>
        public bool AcceptDragDropOperations
        {
            get
            {
                return acceptDragDropOperations;
            }
            // Keeping AllowDrop in step with the flag stops drag events from reaching the control
            // when operations are off. The drag handlers also check the flag themselves.
            set
            {
                acceptDragDropOperations = value;

                this.AllowDrop = value;
            }
        }

        /// <summary>
        /// The root is the only top-level node, so collapsing it would hide the whole tree; every
        /// other node may collapse.
        /// </summary>
        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);

            //Je aktualni node rootNodem?
            //	 -> nesmi se nodeCollapsnout
            if (e.Node == rootNode)
                e.Cancel = true;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);

        }

        /// <summary>
        /// With drag-and-drop operations off, label editing is blocked too. Otherwise every node
        /// except the root may be renamed, and AVCategoryTreeView_AfterLabelEdit stores the new
        /// name.
        /// </summary>
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            if (!acceptDragDropOperations)
                e.CancelEdit = true;
            else
            {
                base.OnBeforeLabelEdit(e);

                e.CancelEdit = e.Node == rootNode;
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            this.Cursor = Cursors.Default;

            if (lastOverNode != null)
            {
                lastOverNode.NodeFont = new Font(lastOverNode.NodeFont, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Only left-button drags of non-root nodes start an operation. The dragged node is
        /// selected first so GetSelectedLevel reflects it during the drag. The TreeNode itself is
        /// the payload, which OnDragOver and OnDragDrop recognise by the absence of
        /// BaseCodebook.DragData.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (!acceptDragDropOperations)
                return;

            if (e.Button == MouseButtons.Left)
            {

                //Set the drag node and initiate the DragDrop
                draggedItem = (TreeNode)e.Item;

                if (draggedItem != rootNode)
                {
                    SetSelectedLevel((draggedItem.Tag as LevelTag).Level.IDLevel);
                    DoDragDrop(draggedItem, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);

                }
            }

            base.OnItemDrag(e);
        }

        /// <summary>
        /// Two kinds of payload arrive here: BaseCodebook.DragData carrying products, and a
        /// TreeNode from OnItemDrag. OnDragOver has already fixed the effect, so this method only
        /// dispatches on e.Effect.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            //Is acceptDragDropOperations on?
            //	 -> execute drop (drag & drop)
            if (!acceptDragDropOperations)
                return;

            // During a Link drag, AVCategoryTreeView_GiveFeedback may have set the cursor to
            // UpArrow, so it is reset before any work is done.
            this.Cursor = Cursors.Default;

            base.OnDragDrop(e);

            // Drop coordinates arrive in screen space and must be converted to client space before
            // GetNodeAt can find the node.
            Point targetPoint = PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = GetNodeAt(targetPoint.X, targetPoint.Y);

            if (e.Data.GetDataPresent(typeof(BaseCodebook.DragData)))
            {
                if (targetNode != null)
                {
                    BaseCodebook.DragData drgData;
                    drgData = (BaseCodebook.DragData)e.Data.GetData(typeof(BaseCodebook.DragData));

                    // Product drops are matched case-insensitively on DragName, and any other
                    // DragData name is ignored. After the loop, the selected node's product search
                    // is refreshed. OnDragOver keeps SelectedNode on the node under the cursor, so
                    // that node is the drop target.
                    if (drgData.DragName.ToUpper() == "PRODUCT")
                    {
                        // The target must carry a LevelTag. OnDragOver has already rejected
                        // categorizations, so products land on departments or categories.
                        Level level = (targetNode.Tag as LevelTag).Level;
                        Product product = null;
                        for (int i = 0; i < drgData.Data.Length; ++i)
                        {
                            product = drgData.Data[i] as Product;

                            // Any effect other than Copy (in practice Move, chosen with Shift)
                            // first removes the product from all its current levels, so it ends up
                            // only in the target. Copy keeps the existing levels and adds one
                            // more.
                            if (e.Effect != DragDropEffects.Copy)
                                product.Inlevels.ClearItems();
                            product.AddNewLevel(level);
                            // Each product is saved on its own. Its Inlevels is refreshed
                            // afterwards so the in-memory list matches what was stored.
                            product.PrepareForUpdate();
                            product.Save();
                            product.Inlevels.Refresh();
                        }

                        (SelectedNode.Tag as LevelTag).Level.SearchProducts.Refresh();
                    }

                }
            }
            else
            {
                // Tree-node drops on empty space or on the dragged node itself are ignored. When
                // the target is the dragged node's current parent, Move and Copy pass the parent's
                // own Index and Link passes 0, moving the node first among its siblings. Otherwise
                // Move and Copy pass 0, placing the node first among the target's children, and
                // Link passes the target sibling's Index. Any effect other than Move or Link (Copy
                // here) clones the subtree.
                if (targetNode != null && targetNode != draggedItem)
                {
                    //drop into different level
                    if (e.Effect == DragDropEffects.Move)
                        MoveNodeToAnotherLevel(draggedItem, targetNode, draggedItem.Parent == targetNode ? targetNode.Index : 0);
                    else if (e.Effect == DragDropEffects.Link)
                        MoveNodeInSameLevel(draggedItem, targetNode == draggedItem.Parent ? 0 : targetNode.Index);
                    else
                        CopyNodeToAnotherLevel(draggedItem, targetNode, draggedItem.Parent == targetNode ? targetNode.Index : 0);
                }
            }
            if (lastOverNode != null)
            {
                lastOverNode.NodeFont = new Font(lastOverNode.NodeFont, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Only product payloads are accepted on entry: Copy by default, Move when Shift is held
        /// (KeyState bit 4). Tree-node drags start at None and get their real effect from
        /// OnDragOver, which recomputes it on every mouse move.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            if (!acceptDragDropOperations)
                return;

            DragDropEffects effect = DragDropEffects.None;
            if (drgevent.Data.GetDataPresent(typeof(BaseCodebook.DragData)))
            {
                //produkt
                BaseCodebook.DragData dragData;
                dragData = (BaseCodebook.DragData)drgevent.Data.GetData(typeof(BaseCodebook.DragData));

                if (dragData.DragName.ToUpper() == "PRODUCT")
                {
                    effect = DragDropEffects.Copy;
                    //povoleni i move
                    if ((drgevent.KeyState & 4) == 4)
                    {
                        effect = DragDropEffects.Move;
                    }
                }
            }

            drgevent.Effect = effect;
        }

        /// <summary>
        /// Recomputes the permitted effect on every move and selects the node under the cursor as
        /// live feedback. KeyState bit 4 is Shift and bit 8 is Ctrl. For tree-node drags, Shift
        /// means reorder (Link), Ctrl means copy, and no modifier means move.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (!acceptDragDropOperations)
                return;

            DragDropEffects effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(BaseCodebook.DragData)))
            {
                //produkt
                BaseCodebook.DragData dragData;
                dragData = (BaseCodebook.DragData)e.Data.GetData(typeof(BaseCodebook.DragData));

                if (dragData.DragName.ToUpper() == "PRODUCT")
                {
                    effect = DragDropEffects.Copy;

                    Point targetPoint = PointToClient(new Point(e.X, e.Y));
                    TreeNode targetNode = GetNodeAt(targetPoint.X, targetPoint.Y);
                    // OnDragDrop relies on this selection when it refreshes SelectedNode's product
                    // search. With no node under the cursor, SelectedNode becomes null.
                    SelectedNode = targetNode;

                    if (targetNode != null)
                    {
                        // Categorization nodes never accept products. Departments and categories
                        // accept Copy, or Move with Shift.
                        int nodeType = (targetNode.Tag as LevelTag).Level.Type;

                        if (nodeType == (int)EnumLevelType.CATEGORIZATION)
                        {
                            effect = DragDropEffects.None;
                        }
                        else
                        {
                            //povoleni i move
                            if ((e.KeyState & 4) == 4)
                            {
                                effect = DragDropEffects.Move;
                            }
                        }
                    }
                }
            }
            else
            {

                //strom - zmena poradi podkategorií nebo
                //prenos pod jinou kategorii

                Point targetPoint = PointToClient(new Point(e.X, e.Y));
                TreeNode targetNode = GetNodeAt(targetPoint.X, targetPoint.Y);
                SelectedNode = targetNode;

                // A node dropped on itself, or on empty space, keeps the effect None.
                if (targetNode != null &&
                    targetNode != draggedItem)
                {                  
                    //if link
                    if ((e.KeyState & 4) == 4)
                    {
                        // Reordering with Shift is offered only onto a sibling or onto the shared
                        // parent. MoveNodeInSameLevel then places the node at that sibling's
                        // index, or first when the target is the parent.
                        if (targetNode.Parent == draggedItem.Parent ||
                            targetNode == draggedItem.Parent)
                            effect = DragDropEffects.Link;
                    }
                    else
                    {
                        //test on acceptability
                        //	Mohou se odchytit jen nody a parents children,
                        //	parent items jine nemuzou a ostatni nejsou akceptovany ani pres children
                        
                        TreeNode parentNode = targetNode;
                        // Becomes true when the dragged node is a CATEGORY ancestor of the target.
                        // The effect then stays None, so a category can't be dropped into its own
                        // subtree.
                        bool done = false;

                        // In SimpleView the root's displayed children belong to the selected
                        // categorization, so any node may be moved onto the root, or copied with
                        // Ctrl. In FullView a root target always ends with None, because the check
                        // further down excludes it.
                        if (parentNode == rootNode &&
                            viewMode == CategoryTreeViewMode.SimpleView)
                        {
                            //cilem presunu je root a to neni podporovano u compact view
                            if ((e.KeyState & 8) == 8)
                                effect = DragDropEffects.Copy;
                            else
                                effect = DragDropEffects.Move;
                        }
                        else
                        {
                            //Looping to upper parent if exist, 
                            //	until not finished or null

                            while (parentNode != null)
                            {
                                // Climbs from the target through consecutive CATEGORY ancestors
                                // only, stopping at the root, at the top, or at the first ancestor
                                // of another type. Example: dragging category A onto its
                                // grandchild C climbs C, then B, then A, finds A and sets done. A
                                // categorization dropped into its own subtree is still rejected
                                // below, because categorizations may only land on departments.
                                parentNode = parentNode.Parent;

                                //Adding deeper
                                if (parentNode == rootNode || parentNode == null)
                                    break;

                                if ((parentNode.Tag as LevelTag).Level.Type == (int)EnumLevelType.CATEGORY)
                                {
                                    if (parentNode == draggedItem)
                                    {
                                        done = true;
                                        break;
                                    }
                                }
                                else
                                    break;
                            }

                            //Just test if dragged subcategory to some other subcategory
                            if (!done)
                            {
                                if (targetNode != rootNode)
                                {
                                    // Any dragged type without a case here, departments included,
                                    // keeps the effect None. In the allowed pairs, Ctrl selects
                                    // Copy and otherwise Move is used.
                                    switch ((draggedItem.Tag as LevelTag).Level.Type)
                                    {
                                        case (int)EnumLevelType.CATEGORY:
                                            // A subcategory may only be dropped on a categorization
                                            // or on another subcategory that is not below it. A
                                            // categorization may only be dropped on a department.
                                            if ((targetNode.Tag as LevelTag).Level.Type == (int)EnumLevelType.CATEGORIZATION ||
                                                (targetNode.Tag as LevelTag).Level.Type == (int)EnumLevelType.CATEGORY)
                                            {
                                                if ((e.KeyState & 8) == 8)
                                                    effect = DragDropEffects.Copy;
                                                else
                                                    effect = DragDropEffects.Move;
                                            }
                                            break;

                                        case (int)EnumLevelType.CATEGORIZATION:
                                            if ((targetNode.Tag as LevelTag).Level.Type == (int)EnumLevelType.DEPARTMENT)
                                            {
                                                if ((e.KeyState & 8) == 8)
                                                    effect = DragDropEffects.Copy;
                                                else
                                                    effect = DragDropEffects.Move;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The base handler runs after the effect is set, so DragOver subscribers see the
            // computed effect and may override it.
            e.Effect = effect;

            base.OnDragOver(e);
        }

        /// <summary>
        /// Loads tree from database.
        /// </summary>
		public void LoadTree()
        {
            // Always loads the active language. SelectedLang is set before the call, and the
            // overload recomputes it anyway.
            SelectedLang = true;
            LoadTree(InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
        }

        public void LoadTree(Language Language)
        {
            // Rebuilds every node from the level root. SelectedLangObject is stored even when
            // Infrastructure is missing and nothing gets loaded.
            SelectedLangObject = Language;
            if (this.infrastructure == null)
                return;

            if (Language.IDLanguage == infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
            {
                SelectedLang = true;
            }
            else
            {
                SelectedLang = false;
            }

            //Vyprazdím úložiště
            nodeStyles.Clear();

            // The selected level's ID is captured before Nodes.Clear so the finally block can
            // restore the selection by ID, since every TreeNode object is recreated.
            int selectedLevelID = GetSelectedLevel() == null ? -1 : GetSelectedLevel().IDLevel;

            //Root selected
            Level rootLevel = infrastructure.BusinessCore.GetLevelRoot();
            string expandedNodes = string.Empty;

            // Failures while reading the saved state are swallowed and a null value is treated as
            // empty. The tree then falls back to depth-based expansion only.
            if (saveNodeStates)
            {
                try
                {
                    if (viewMode == CategoryTreeViewMode.SimpleView)
                        expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME, viewMode.ToString(), selectedDepartmentID, selectedCategoryID), SQLCONFIG_KEY_NAME);
                    else
                        expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME_FULLVIEW, viewMode.ToString()), SQLCONFIG_KEY_NAME);
                }
                catch
                { }

                if (expandedNodes == null)
                    expandedNodes = string.Empty;
            }
            else
                expandedNodes = string.Empty;

            // This return happens before Nodes.Clear, so previously built nodes stay on screen,
            // although nodeStyles has already been emptied.
            if (rootLevel == null)//Není rootLevel? - such situation can be, but this is not indication of wrong configuration
            {   
                return;
            }

            // Child levels are restricted to the current language and ordered by the LevelOrdering
            // constraint before any children are fetched.
            rootLevel.ChildLevels.ViewFilter.ForCurrentLang = true;

            rootLevel.ChildLevels.ViewFilter.Ordering.Add(new Ordering(infrastructure.BusinessCore.Config.GetConstraint("LevelOrdering")));
            rootLevel.ChildLevels.DynamicSql.ForCurrentLang = true;

            // BeginUpdate suppresses redraws while nodes are added. EndUpdate sits in finally so
            // drawing resumes even if loading throws.
            BeginUpdate();

            try
            {
                Nodes.Clear();

                //Insert root node
                rootNode = Nodes.Add(infrastructure.LanguageManager.GetString(440));
                rootNode.ImageIndex = 0;
                rootNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                rootNode.Text += " ";
                rootNode.ForeColor = SystemColors.Highlight;

                // Root tag with Deep 0 and Root true, wrapping the global root level. In FullView,
                // InsertNode lists the departments directly under the root node from it.
                LevelTag levelTag = new LevelTag(rootLevel, 0, true);
                rootNode.Tag = levelTag;

                if (viewMode == CategoryTreeViewMode.FullView)
                {
                    InsertNode(levelTag, rootNode, expandedNodes);
                }
                else //simple view
                {
                    // SimpleView shows one categorization. The stored department and
                    // categorization IDs are looked up; if one is missing, the first child is used
                    // and its ID is written back, which later config sections and root drops then
                    // use. The categorization's tag is marked as root, so its children appear
                    // directly under the root node.
                    Level departmentSelected = levelTag.Level.ChildLevels.FindByPrimaryKey(selectedDepartmentID) as Level;

                    if ((departmentSelected == null) && (rootLevel.ChildLevels.Count > 0))
                    {
                        departmentSelected = rootLevel.ChildLevels[0] as Level;
                        selectedDepartmentID = departmentSelected.IDLevel;
                    }

                    if (departmentSelected != null)
                    {
                        Level categorization = departmentSelected.ChildLevels.FindByPrimaryKey(selectedCategoryID) as Level;

                        if (categorization == null && (departmentSelected.ChildLevels.Count > 0))
                        {
                            categorization = departmentSelected.ChildLevels[0] as Level;
                            selectedCategoryID = categorization.IDLevel;
                        }

                        if (categorization != null)
                        {
                            LevelTag newLevelTag = new LevelTag(categorization, 0, true);
                            InsertNode(newLevelTag, rootNode, expandedNodes);
                        }
                    }
                }

                // Expanding the root after filling it keeps the top-level children visible
                // whatever the saved state says.
                rootNode.Expand();
            }
            finally
            {
                this.EndUpdate();

                // With no previous selection, the root node is selected. If the previous ID no
                // longer exists in the built nodes, SetSelectedLevel selects nothing.
                if (selectedLevelID != -1)
                    SetSelectedLevel(selectedLevelID);
                else
                {
                    if (this.Nodes.Count > 0)
                        this.SelectedNode = this.Nodes[0];
                }
            }
        }

        /// <summary>
        /// Refreshes text in node.
        /// </summary>
        private void UpdateNodeText(TreeNode node)
        {
            //Set text in node
            Level levelChecked = (node.Tag as LevelTag).Level;
            // Text follows a fallback chain. For the active language it uses the level's Name.
            // Otherwise it uses the attributes for SelectedLangObject, then DefaultLevelLangAttrs.
            // When a name is missing, language string 505 is shown and typeHighlight becomes 2,
            // which selects Maroon text and icon 4 or 5.
            string strText = string.Empty;
            int typeHighlight = 0; // 0-normal, 1-notactvelang, 2-notexist

            if (SelectedLang)
            {
                if (levelChecked.Name != null)
                {
                    strText = levelChecked.Name;
                    typeHighlight = 0;
                }
                else
                {
                    strText = infrastructure.LanguageManager.GetString(505);
                    typeHighlight = 2;
                }
            }
            else
            {
                LevelLangAttrs levelLangAttrs = levelChecked.GetLevelLangAttrs(SelectedLangObject);
                if (levelLangAttrs != null)
                {
                    if (levelLangAttrs.Name != null)
                    {
                        typeHighlight = 0;
                        strText = levelLangAttrs.Name;
                    }
                    else
                    {
                        strText = infrastructure.LanguageManager.GetString(505);
                        typeHighlight = 2;
                    }
                }
                else
                {
                    if (levelChecked.DefaultLevelLangAttrs != null)
                    {
                        strText = levelChecked.DefaultLevelLangAttrs.Name;
                        typeHighlight = 0;
                    }
                    else
                    {
                        strText = infrastructure.LanguageManager.GetString(505);
                        typeHighlight = 2;
                    }
                }
            }

            node.Text = strText;

            // Departments get bold Maroon text and icon 1, and categorizations bold text and icon
            // 2. Other levels get icon 3 unless Hidden (red, bold, icon 6) or SaleForbidden (blue,
            // bold, icon 7); Hidden wins when both are set. CreateChildTreeNode repeats the same
            // table, so the two must change together.
            if (levelChecked.Type == (int)EnumLevelType.DEPARTMENT)
            {
                node.NodeFont = new Font(this.Font, FontStyle.Bold);
                switch (typeHighlight)
                {
                    default:
                        node.ForeColor = Color.Maroon;
                        node.ImageIndex = 1;
                        break;
                    case 1:
                        node.ForeColor = Color.FromArgb(90, 90, 90);
                        node.ImageIndex = 4;
                        break;
                    case 2:
                        node.ForeColor = Color.Maroon;
                        node.ImageIndex = 4;
                        break;
                }
            }
            else if (levelChecked.Type == (int)EnumLevelType.CATEGORIZATION)
            {
                node.NodeFont = new Font(this.Font, FontStyle.Bold);
                switch (typeHighlight)
                {
                    default:
                        node.ImageIndex = 2;
                        break;
                    case 1:
                        node.ForeColor = Color.FromArgb(90, 90, 90);
                        node.ImageIndex = 4;
                        break;
                    case 2:
                        node.ForeColor = Color.Maroon;
                        node.ImageIndex = 4;
                        break;
                }
            }
            else
            {
                switch (typeHighlight)
                {
                    default:
                        if (levelChecked.Hidden)
                        {
                            node.ImageIndex = 6;
                            node.ForeColor = Color.Red;
                            node.NodeFont = new Font(this.Font, FontStyle.Bold);
                        }
                        else if (levelChecked.SaleForbidden)
                        {
                            node.ImageIndex = 7;
                            node.ForeColor = Color.Blue;
                            node.NodeFont = new Font(this.Font, FontStyle.Bold);
                        }
                        else
                        {
                            node.ImageIndex = 3;
                            node.ForeColor = SystemColors.ControlText;
                            node.NodeFont = this.Font;
                        }
                        break;
                    case 1:
                        node.ForeColor = Color.FromArgb(90, 90, 90);
                        node.ImageIndex = 5;
                        break;
                    case 2:
                        node.ForeColor = Color.Maroon;
                        node.ImageIndex = 5;
                        break;
                }
            }
            // Mirroring ImageIndex keeps the icon from changing when the node is selected.
            node.SelectedImageIndex = node.ImageIndex;
        }

        /// <summary>
        /// Inserts node with all childs nodes
        /// </summary>
        private void InsertNode(LevelTag levelTag, TreeNode parentNode, string expandedNodes)
        {
            //load all children
            List<LevelTag> items = levelTag.GetChildLevels();

            // Builds child nodes in the order GetChildLevels returns them. It recurses when a
            // child is listed in expandedNodes or is shallower than the view depth. The leading
            // pipe makes the ID match exact: with expandedNodes 12|57|, the searched text is
            // |12|57|, so |57| matches while ID 5, searched as |5|, does not.
            for (int i = 0; i < items.Count; i++)
            {
                LevelTag subLevelTag = items[i];
                //Create a new tree node
                TreeNode childNode = CreateChildTreeNode(parentNode, subLevelTag);

                // Example in SimpleView (limit 2): a child at Deep 1 recurses and gets its Deep 2
                // children, which are not descended into unless their ID is listed as expanded.
                int viewDeep = viewMode == CategoryTreeViewMode.FullView ? COMPLETE_TREE_DEEP : COMPACT_TREE_DEEP;
              
                if (("|" + expandedNodes).IndexOf("|" + subLevelTag.Level.IDLevel.ToString() + "|") > -1 || subLevelTag.Deep < viewDeep )
                {
                    InsertNode(subLevelTag, childNode, expandedNodes);
                }

                // Only when node states are saved does the stored list decide expansion. Unlisted
                // children are collapsed explicitly, so a node built eagerly because of its depth
                // still shows closed.
                if (saveNodeStates)
                {
                    if (("|" + expandedNodes).IndexOf("|" + subLevelTag.Level.IDLevel.ToString() + "|") > -1)
                        childNode.Expand();
                    else
                        childNode.Collapse();
                }
            }
        }

        /// <summary>
        /// Creates a node in the correct position.
        /// </summary>
        private TreeNode CreateChildTreeNode(TreeNode parentNode, LevelTag subLevelTag)
        {
            // Unlike UpdateNodeText, the text here comes from Level.Name alone. For the active
            // language a null name shows language string 505, and for other languages a null or
            // empty name does; either case sets typeHighlight to 2.
            int typeHighlight = 0;

            string strText = subLevelTag.Level.Name;
            if (subLevelTag.Level.IsActiveLang)
            {
                if (subLevelTag.Level.Name != null)
                {
                    strText = subLevelTag.Level.Name;
                    typeHighlight = 0;
                }
                else
                {
                    strText = infrastructure.LanguageManager.GetString(505);
                    typeHighlight = 2;
                }
            }
            else
            {
                strText = subLevelTag.Level.Name;
                if (string.IsNullOrEmpty(strText))
                {
                    strText = strText = infrastructure.LanguageManager.GetString(505);
                    typeHighlight = 2;
                }
            }

            // In checkbox mode, checking a node turns its font bold in OnAfterCheck, so the label
            // is padded with spaces in advance to fit the bold width. Example: a bold width of 60,
            // a regular width of 50 and a space 4 wide give (60 - 50) / (4 - 2) = 5 spaces;
            // PadRight adds one more, so the text grows by six characters. The Graphics object
            // comes from the control's handle and is disposed in finally.
            if (this.CheckBoxes)
            {
                Graphics g = Graphics.FromHwnd(this.Handle);
                try
                {
                    //Zarovnáváme na šířku textu v bold
                    int numSpaces = (int)((g.MeasureString(strText, new Font(this.Font, FontStyle.Bold)).Width
                                             - g.MeasureString(strText, this.Font).Width)
                                             / (g.MeasureString(" ", this.Font).Width - 2));
                    strText = strText.PadRight(strText.Length + numSpaces + 1, ' ');
                }
                finally
                {
                    if (g != null)
                        g.Dispose();
                }
            }

            // The node is appended at the end of parentNode.Nodes, so its position follows the
            // order of the calls, not any sorting here.
            TreeNode newNode = parentNode.Nodes.Add(strText);

            if (subLevelTag.Level.Type == (int)EnumLevelType.DEPARTMENT)
            {
                newNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                switch (typeHighlight)
                {
                    default:
                        newNode.ForeColor = Color.Maroon;
                        newNode.ImageIndex = 1;
                        break;
                    case 1:
                        newNode.ForeColor = Color.FromArgb(90, 90, 90);
                        newNode.ImageIndex = 4;
                        break;
                    case 2:
                        newNode.ForeColor = Color.Maroon;
                        newNode.ImageIndex = 4;
                        break;
                }
            }
            else if (subLevelTag.Level.Type == (int)EnumLevelType.CATEGORIZATION)
            {
                newNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                switch (typeHighlight)
                {
                    default:
                        newNode.ImageIndex = 2;
                        break;
                    case 1:
                        newNode.ForeColor = Color.FromArgb(90, 90, 90);
                        newNode.ImageIndex = 4;
                        break;
                    case 2:
                        newNode.ForeColor = Color.Maroon;
                        newNode.ImageIndex = 4;
                        break;
                }
            }
            else
            {
                switch (typeHighlight)
                {
                    default:
                        if (subLevelTag.Level.Hidden)
                        {
                            newNode.ImageIndex = 6;
                            newNode.ForeColor = Color.Red;
                            newNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                        }
                        else if (subLevelTag.Level.SaleForbidden)
                        {
                            newNode.ImageIndex = 7;
                            newNode.ForeColor = Color.Blue;
                            newNode.NodeFont = new Font(this.Font, FontStyle.Bold);
                        }
                        else
                        {
                            newNode.ImageIndex = 3;
                            newNode.ForeColor = SystemColors.ControlText;
                            newNode.NodeFont = this.Font;
                        }
                        break;
                    case 1:
                        newNode.ForeColor = Color.FromArgb(90, 90, 90);
                        newNode.ImageIndex = 5;
                        break;
                    case 2:
                        newNode.ForeColor = Color.Maroon;
                        newNode.ImageIndex = 5;
                        break;
                }
            }
            newNode.SelectedImageIndex = newNode.ImageIndex;

            // Most of the class casts Tag to LevelTag directly, so every level node needs this
            // tag.
            newNode.Tag = subLevelTag;

            return newNode;

        }

        /// <summary>
        /// Returns department list.
        /// </summary>
        public List<Level> GetDepartments()
        {
            // Reads the root afresh from BusinessCore on each call and keeps only DEPARTMENT
            // children, in collection order. It needs Infrastructure set and an existing root.
            List<Level> departments = new List<Level>();

            Level root = infrastructure.BusinessCore.GetLevelRoot();

            for (int i = 0; i <= root.ChildLevels.Count - 1; i++)
            {
                Level Dep = root.ChildLevels[i] as Level;
                if (Dep.Type == (int)EnumLevelType.DEPARTMENT)
                    departments.Add(Dep);
            }

            return departments;
        }

        /// <summary>
        /// Returns category list in department.
        /// </summary>
        public List<Level> GetCategorizations(Level department)
        {
            // Returns only the direct children of the given department whose type is
            // CATEGORIZATION, in collection order.
            List<Level> categorizations = new List<Level>();

            for (int i = 0; i <= department.ChildLevels.Count - 1; i++)
            {
                if (((Level)department.ChildLevels[i]).Type == (int)EnumLevelType.CATEGORIZATION)
                    categorizations.Add((Level)department.ChildLevels[i]);
            }

            return categorizations;
        }

        /// <summary>
        /// Returns list of empty level.
        /// </summary>
        public List<Level> GetListOfEmptyLevels(Level startLevel, ref WaitFormHelper wait)
        {
            // Walks depth-first below startLevel. The progress bar advances once per visited
            // level, inner levels are only descended into, and a leaf is collected when it is a
            // CATEGORY whose Inlevels is null or empty. Example: starting at a department holding
            // one categorization with two leaf categories, one of which has products, the bar
            // advances three times and one level is added.
            LevelCollection levels = startLevel.ChildLevels;

            foreach (Level level in levels)
            {
                wait.IncreaseProgressBarValue(1);

                if (level.ChildLevels.Count > 0)
                    GetListOfEmptyLevels(level, ref wait);
                else
                {
                    if ((level.Inlevels == null || level.Inlevels.Count == 0) && level.Type == (int)EnumLevelType.CATEGORY)
                        listOfEmptyLevels.Add(level);
                }
            }

            return listOfEmptyLevels;
        }

        /// <summary>
        /// Gets or sets Infrastructure.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        /// <summary>
        /// Gets or sets info, that indicates view mode.
        /// </summary>
        public CategoryTreeViewMode ViewMode
        {
            get
            {
                // Changing the mode takes effect on the next LoadTree. It also switches which
                // config section holds the expansion state.
                return viewMode;
            }
            set
            {
                viewMode = value;
            }
        }

        /// <summary>
        /// Gets or sets selected department ID.
        /// </summary>
        public int SelectedDepartmentID
        {
            get
            {
                // Read by LoadTree in SimpleView and used in the config section name. LoadTree may
                // replace it with the first department's ID when the ID is not found.
                return selectedDepartmentID;
            }
            set
            {
                selectedDepartmentID = value;
            }
        }

        /// <summary>
        /// Gets or sets selected category ID.
        /// </summary>
        public int SelectedCategoryID
        {
            get
            {
                // Also used as the new parent level when a level is dropped on, or created under,
                // the root node in SimpleView.
                return selectedCategoryID;
            }
            set
            {
                selectedCategoryID = value;
            }
        }

        /// <summary>
        /// Gets a reference to Level object. Returns null if nothing selected.
        /// </summary>
        public Level GetSelectedLevel()
        {
            //Je Node selected a Je Tag v Node Inicializován? => vrať jeho Data.
            if ((SelectedNode != null) && (SelectedNode.Tag != null))
            {
                // A node whose Tag is not a LevelTag yields null, as does no selection.
                if (SelectedNode.Tag is LevelTag)
                    return (SelectedNode.Tag as LevelTag).Level;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Makes the same checks as GetSelectedLevel but returns the tag itself, which also carries
        /// Deep.
        /// </summary>
        public LevelTag GetSelectedLevelTag()
        {
            //Je Node selected a Je Tag v Node Inicializován? => vrať jeho Data.
            if ((SelectedNode != null) && (SelectedNode.Tag != null))
            {
                if (SelectedNode.Tag is LevelTag)
                    return SelectedNode.Tag as LevelTag;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Gets a reference to Level object from node. Returns null if node is null.
        /// </summary>
        public Level GetLevel(TreeNode node)
        {
            //Je Node selected a Je Tag v Node Inicializován? => vrať jeho Data.
            if ((node != null) && (node.Tag != null))
            {
                if (node.Tag is LevelTag)
                    return (node.Tag as LevelTag).Level;
                else
                    return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Return true if root node is selected.
        /// </summary>
        public bool IsRootSelected()
        {
            // Compares references, so before the first load, with both values null, it also
            // returns true.
            return (this.SelectedNode == rootNode);
        }

        /// <summary>
        /// Gets or sets value that indicates whether save node states to user cfg.
        /// </summary>
        public bool SaveNodeStates
        {
            get
            {
                return saveNodeStates;
            }
            set
            {
                saveNodeStates = value;
            }
        }

        /// <summary>
        /// Selects the node of the level with given ID.
        /// </summary>
        public void SetSelectedLevel(int levelID)
        {
            // Only nodes already built can be found, so a level inside a branch that is not yet
            // loaded stays unselected.
            CheckLevel(Nodes, levelID);
        }

        /// <summary>
        /// Tags may be a TreeItem or a LevelTag. On a match the node is selected and scrolled into
        /// view, with EnsureVisible failures ignored. The true result then stops the loop at every
        /// level of the recursion.
        /// </summary>
        private bool CheckLevel(TreeNodeCollection nodes, int levelID)
        {
            bool founded = false;

            foreach (TreeNode item in nodes)
            {
                Level itemLevel;
                if (item.Tag != null)
                {
                    if (item.Tag is TreeItem)
                        itemLevel = (Level)((TreeItem)item.Tag).Dataobject;
                    else
                        itemLevel = (item.Tag as LevelTag).Level;

                    if (itemLevel.IDLevel == levelID)
                    {
                        SelectedNode = item;
                        try
                        {
                            item.EnsureVisible();
                        }
                        catch (Exception)
                        {

                        }
                        founded = true;

                        break;
                    }
                }

                // A node's children are searched right after the node itself, so the first match
                // in pre-order wins.
                if (item.Nodes.Count > 0)
                {
                    founded = CheckLevel(item.Nodes, levelID);
                    if (founded)
                        break;
                }
            }

            return founded;
        }

        /// <summary>
        /// Saves expanded nodes to user cfg.
        /// </summary>
        public void DoSaveNodeStates()
        {
            // Writes only when at least one expanded node was found. A fully collapsed tree
            // therefore leaves the previously stored value unchanged.
            if (!saveNodeStates)
                return;

            // Collects in pre-order: with the root level 1 and node 12 expanded, the text is
            // 1|12|, the format InsertNode searches.
            StringBuilder heap = new StringBuilder();
            SaveNodeState(heap, Nodes);

            if (heap.Length > 0)
            {
                if (viewMode == CategoryTreeViewMode.SimpleView)
                    infrastructure.SQLConfig.WriteValue(string.Format(SQLCONFIG_SECTION_NAME, viewMode.ToString(), selectedDepartmentID, selectedCategoryID), SQLCONFIG_KEY_NAME, heap.ToString());
                else
                    infrastructure.SQLConfig.WriteValue(string.Format(SQLCONFIG_SECTION_NAME_FULLVIEW, viewMode.ToString()), SQLCONFIG_KEY_NAME, heap.ToString());
            }
        }

        /// <summary>
        /// Does nothing once the control is disposed. Any exception is logged through
        /// ProtocolSender with the text built so far, the node count and the disposed flag, and the
        /// partial text stays in heap for the caller.
        /// </summary>
        private void SaveNodeState(StringBuilder heap, TreeNodeCollection nodes)
        {
            TreeNode currentTreeNode;
            try
            {

                //opraveno zablokování catalogu pri jeho vypínaní a restartu
                if (!this.IsDisposed)
                {
                    foreach (TreeNode currentTreeNode_loopVariable in nodes)
                    {
                        currentTreeNode = currentTreeNode_loopVariable;
                        if (currentTreeNode != null && currentTreeNode.Tag != null)
                        {
                            if (currentTreeNode.IsExpanded)
                            {
                                if (currentTreeNode.Tag is LevelTag)
                                {
                                    heap.Append(((LevelTag)(currentTreeNode.Tag)).Level.IDLevel);
                                    heap.Append("|");
                                }
                            }
                        }

                        if (currentTreeNode.Nodes.Count > 0)
                            SaveNodeState(heap, currentTreeNode.Nodes);
                    }
                }
            }
            catch (Exception ex)
            {
                Quaretix.InShop.Designer.Codebooks.ProtocolSender.Instance.LogException(ex, infrastructure, "\n heap: " + heap.ToString() + "\n nodes.count: " + nodes.Count + "\n IsDisposed: " + this.IsDisposed);
            }
        }

        /// <summary>
        /// Reparents node's level under newParent's level and renumbers the whole target sibling
        /// list. The current children of newParent are listed, and the moved level is inserted at
        /// newIndex or appended when newIndex is past the end. Each entry is then saved with
        /// Ordering (position + 1) × 10000, so three entries get 10000, 20000 and 30000.
        /// </summary>
        public void MoveNodeToAnotherLevel(TreeNode node, TreeNode newParent, int newIndex)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                TreeNodeCollection siblings = newParent.Nodes;
                List<Level> listLevels = new List<Level>();

                int i;

                for (i = 0; i <= siblings.Count - 1; i++)
                    listLevels.Add((siblings[i].Tag as LevelTag).Level);

                Level currentLevel = (node.Tag as LevelTag).Level;

                // Example: with two existing children, newIndex 0 inserts first, and newIndex 2 or
                // more appends as the third entry.
                if (newIndex > (listLevels.Count - 1))
                    listLevels.Add(currentLevel);
                else
                    listLevels.Insert(newIndex, currentLevel);

                for (i = 0; i <= listLevels.Count - 1; i++)
                {
                    listLevels[i].PrepareForUpdate();
                    // Every sibling is saved, not only the moved level, because all their Ordering
                    // values are rewritten.
                    listLevels[i].Ordering = (i + 1) * 10000;

                    if (listLevels[i] == currentLevel)
                    {
                        // rootNode's tag holds the global root level. A level dropped on the root
                        // is therefore parented to the categorization that SelectedCategoryID
                        // names, fetched from BusinessCore.
                        if (newParent == rootNode)
                            currentLevel.ParentLevel = infrastructure.BusinessCore.GetLevel(selectedCategoryID, true);
                        else
                            currentLevel.ParentLevel = (newParent.Tag as LevelTag).Level;
                    }

                    listLevels[i].Save();
                }
            }
            finally
            {
                // Runs even when a save fails. node.Parent is still the old parent here, because
                // the TreeNode itself was never moved. A reorder under the same non-root parent
                // rebuilds only that branch; every other case saves expansion state and reloads
                // the whole tree.
                if (node.Parent == newParent && newParent != rootNode)
                {
                    RefreshLevel(newParent);
                }
                else
                {
                    DoSaveNodeStates();
                    LoadTree();
                }
                Cursor.Current = Cursors.Default;
            }




        }

        /// <summary>
        /// Uses the same renumbering as MoveNodeToAnotherLevel, but inserts and saves a clone made
        /// by CloneItem under the target's level; the original stays where it was. For the root
        /// node, newParentLevel is the global root level, and the ParentLevel assignment below
        /// replaces it with the selected categorization.
        /// </summary>
        public void CopyNodeToAnotherLevel(TreeNode node, TreeNode newParent, int newIndex)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                TreeNodeCollection siblings = newParent.Nodes;
                List<Level> listLevels = new List<Level>();

                int i;

                for (i = 0; i <= siblings.Count - 1; i++)
                    listLevels.Add((siblings[i].Tag as LevelTag).Level);

                Level currentLevel = (node.Tag as LevelTag).Level;
                Level newParentLevel = (newParent.Tag as LevelTag).Level;
                Level recursiveClone = currentLevel.CloneItem(newParentLevel, true, true);

                if (newIndex > (listLevels.Count - 1))
                    listLevels.Add(recursiveClone);
                else
                    listLevels.Insert(newIndex, recursiveClone);

                for (i = 0; i <= listLevels.Count - 1; i++)
                {
                    listLevels[i].PrepareForUpdate();
                    listLevels[i].Ordering = (i + 1) * 10000;

                    if (listLevels[i] == recursiveClone)
                    {
                        if (newParent == rootNode)
                            recursiveClone.ParentLevel = infrastructure.BusinessCore.GetLevel(selectedCategoryID, true);
                        else
                            recursiveClone.ParentLevel = (newParent.Tag as LevelTag).Level;
                    }
                    listLevels[i].Save();
                }
            }
            finally
            {
                if (node.Parent == newParent && newParent != rootNode)
                {
                    RefreshLevel(newParent);
                }
                else
                {
                    DoSaveNodeStates();
                    LoadTree();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reorders node among its siblings: its level is removed at node.Index and reinserted at
        /// newIndex. Example: with siblings A, B, C, D and B moved to newIndex 3, removal leaves A,
        /// C, D; 3 is past the end, so B is appended and the orderings become A 10000, C 20000, D
        /// 30000, B 40000. node must have a parent, which holds because OnItemDrag never drags the
        /// root.
        /// </summary>
        public void MoveNodeInSameLevel(TreeNode node, int newIndex)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                TreeNodeCollection siblings = node.Parent.Nodes;
                List<Level> listLevels = new List<Level>();

                int i;

                for (i = 0; i <= siblings.Count - 1; i++)
                    listLevels.Add((siblings[i].Tag as LevelTag).Level);

                Level currentLevel = (node.Tag as LevelTag).Level;
                listLevels.RemoveAt(node.Index);

                if (newIndex > (listLevels.Count - 1))
                    listLevels.Add(currentLevel);
                else
                    listLevels.Insert(newIndex, currentLevel);

                for (i = 0; i <= listLevels.Count - 1; i++)
                {
                    listLevels[i].PrepareForUpdate();
                    listLevels[i].Ordering = (i + 1) * 10000;

                    listLevels[i].Save();
                }
            }
            finally
            {
                // For the root, RefreshLevel would rebuild from the global root level's tag, which
                // in SimpleView would not list the categorization's children. Children of the root
                // therefore trigger a full reload, and other parents are rebuilt in place.
                if (node.Parent == rootNode)
                {
                    DoSaveNodeStates();
                    LoadTree();
                }
                else
                    RefreshLevel(node.Parent);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the children of one node. The optional selectedLevel argument sets which level
        /// to reselect afterwards. Without it, the current selection's ID is used, or -1, which
        /// selects the first top-level node.
        /// </summary>
        public void RefreshLevel(TreeNode node, params int[] selectedLevel)
        {
            int oldSelectedLevel;

            if (selectedLevel.Length == 0)
                oldSelectedLevel = GetSelectedLevel() == null ? -1 : GetSelectedLevel().IDLevel;
            else
                oldSelectedLevel = selectedLevel[0];

            try
            {
                // State is saved before the children are cleared, because clearing discards the
                // expanded flags that the read-back below depends on.
                DoSaveNodeStates();
                node.Nodes.Clear();

                if (node.Tag is LevelTag)
                {
                    LevelTag levelTag = node.Tag as LevelTag;

                    // The level is refreshed from its source before InsertNode rebuilds the
                    // children through the tag's GetChildLevels.
                    levelTag.Level.Refresh();

                    string expandedNodes;

                    if (saveNodeStates)
                    {
                        if (viewMode == CategoryTreeViewMode.SimpleView)
                            expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME, viewMode.ToString(), selectedDepartmentID, selectedCategoryID), SQLCONFIG_KEY_NAME);
                        else
                            expandedNodes = infrastructure.SQLConfig.ReadString(string.Format(SQLCONFIG_SECTION_NAME_FULLVIEW, viewMode.ToString()), SQLCONFIG_KEY_NAME);

                        if (expandedNodes == null)
                            expandedNodes = string.Empty;
                    }
                    else
                        expandedNodes = string.Empty;

                    InsertNode(levelTag, node, expandedNodes);
                }
            }
            finally
            {
                if (oldSelectedLevel != -1)
                    SetSelectedLevel(oldSelectedLevel);
                else
                {
                    if (this.Nodes.Count > 0)
                        this.SelectedNode = this.Nodes[0];
                }
            }
        }

        /// <summary>
        /// Saves expansion first so the reload can restore it. With clearCache, cached level,
        /// language-attribute, in-level, refinement and discount objects are evicted, and the level
        /// root is released so LoadTree's GetLevelRoot loads it again.
        /// </summary>
        public void RefreshTree(bool clearCache)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DoSaveNodeStates();

                if (clearCache)
                {
                    // These types are evicted as subitems of cached collections through
                    // BasicCollection. The name list below covers the same types plus
                    // LevelPropertyTextValueRefinement.
                    Type[] typesArray = {
                                            typeof(Level),
                                            typeof(LevelLangAttrs),
                                            typeof(Inlevels),
                                            typeof(LevelPropertyRefinement),
                                            /*TMP*/
                                            typeof(Discount),
                                            typeof(DiscountForRightsHolder),
                                            typeof(DiscountForAccount),
                                            typeof(DiscountForAccountGroup)
                                        };

                    // Splitting on semicolons yields nine type names for the cache manager's
                    // eviction by name.
                    string[] charse = "Level;LevelLangAttrs;InLevels;LevelPropertyRefinement;LevelPropertyTextValueRefinement;Discount;DiscountForRightsHolder;DiscountForAccount;DiscountForAccountGroup".Split(';');


                    infrastructure.CacheManager.RemoveAllByObjectTypes(charse);

                    BasicCollection.RemoveFromCacheBySubitemTypes(typesArray, infrastructure.BusinessCore);

                    InstanceInfo.Infrastructure.BusinessCore.ReleaseLevelRoot();
                }
                LoadTree();

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reapplies text, color and icon to the selected node after its level changed, using the
        /// language rules in UpdateNodeText.
        /// </summary>
        public void RefreshSelectedCategory()
        {
            TreeNode selectedTreeNode = SelectedNode;
            if (selectedTreeNode != null)
                UpdateNodeText(selectedTreeNode);
        }

        /// <summary>
        /// Walks from the selected node up to, but not including, the root, prepending each
        /// ancestor. Example: with Dept, Cat, Sub selected and separator " / ", the text grows from
        /// Sub to "Cat / Sub" to "Dept / Cat / Sub". No selection, or the root, returns the root's
        /// text, which ends with the space LoadTree appended.
        /// </summary>
        public string GetSelectedNodeFullPath(string separator)
        {
            if (SelectedNode == null || SelectedNode == rootNode)
                return rootNode.Text;

            StringBuilder sb = new StringBuilder();
            TreeNode node = SelectedNode;
            while (node != null && node != rootNode)
            {
                if (sb.Length == 0)
                    sb.Append(node.Text);
                else
                    sb.Insert(0, node.Text + separator);

                node = node.Parent;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the node's displayed text, including any checkbox padding added by
        /// CreateChildTreeNode.
        /// </summary>
        public string GetSelectedLevelName()
        {
            if (SelectedNode == null || SelectedNode == rootNode)
                return rootNode.Text;

            return SelectedNode.Text;
        }

        /// <summary>
        /// Creates and saves a sublevel of the selected level, or of the selected categorization
        /// when the root is selected in SimpleView. It then adds a node and starts label editing so
        /// the user can rename the level at once. The default name depends on the type
        /// CreateSubLevel gave the new level.
        /// </summary>
        public void DoCreateNewNode(EnumLevelType levelType)
        {
            Level newLevelMaster;
            if (viewMode == CategoryTreeViewMode.FullView)
                newLevelMaster = GetSelectedLevel().CreateSubLevel();
            else
            {
                if (SelectedNode == rootNode)
                    newLevelMaster = infrastructure.BusinessCore.GetLevel(selectedCategoryID, false);
                else
                    newLevelMaster = GetSelectedLevel();

                if (newLevelMaster != null)
                    newLevelMaster = newLevelMaster.CreateSubLevel();
            }

            newLevelMaster.PrepareForUpdate();

            // The default name is stored as attributes of the active language, so it shows in the
            // tree when the active language is displayed.
            LevelLangAttrs levelLangAttrs = newLevelMaster.AddNewLanguageAttrs(infrastructure.ActiveLanguage) as LevelLangAttrs;

            levelLangAttrs.PrepareForUpdate();
            switch (newLevelMaster.Type)
            {
                default:
                    levelLangAttrs.Name = infrastructure.LanguageManager.GetString(521);
                    break;
                case (int)EnumLevelType.DEPARTMENT:
                    levelLangAttrs.Name = infrastructure.LanguageManager.GetString(522);
                    break;
                case (int)EnumLevelType.CATEGORIZATION:
                    levelLangAttrs.Name = infrastructure.LanguageManager.GetString(523);
                    break;
            }

            newLevelMaster.Save();

            bool createVirtual = false;
            // A new department is saved together with one sublevel of its own. The whole tree is
            // then reloaded and the new node looked up by ID, replacing the node created just
            // before.
            if (newLevelMaster.Type == (int)EnumLevelType.DEPARTMENT)
            {
                Level newLevelVirtual = newLevelMaster.CreateSubLevel();
                newLevelVirtual.Name = infrastructure.LanguageManager.GetString(531);
                newLevelVirtual.Save();

                createVirtual = true;
            }

            LevelTag newLevelTag = new LevelTag(newLevelMaster, GetSelectedLevelTag().Deep, false);
            TreeNode newTreeNode = CreateChildTreeNode(SelectedNode, newLevelTag);

            if (createVirtual)
            {
                RefreshTree(false);
                newTreeNode = GetLevelNode(newLevelMaster.IDLevel);
            }

            // The node is selected before editing starts, so the edited label and GetSelectedLevel
            // refer to the same level.
            if (newTreeNode != null)
            {
                this.SelectedNode = newTreeNode;
                newTreeNode.BeginEdit();
            }
        }

        public TreeNode GetLevelNode(int levelID)
        {
            // Performs the same pre-order search as CheckLevel but returns the node without
            // selecting it. Returns null when the level has no built node.
            return ScanLevel(Nodes, levelID);
        }

        private TreeNode ScanLevel(TreeNodeCollection nodes, int levelID)
        {
            TreeNode founded = null;

            foreach (TreeNode item in nodes)
            {
                Level itemLevel;
                if (item.Tag != null)
                {
                    if (item.Tag is TreeItem)
                        itemLevel = (Level)((TreeItem)item.Tag).Dataobject;
                    else
                        itemLevel = (item.Tag as LevelTag).Level;

                    if (itemLevel.IDLevel == levelID)
                    {
                        founded = item;

                        break;
                    }
                }

                if (item.Nodes.Count > 0)
                {
                    founded = ScanLevel(item.Nodes, levelID);
                    if (founded != null)
                        break;
                }
            }

            return founded;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
        }

        /// <summary>
        /// Categorization nodes and nodes without a level can't be checked, so user clicks and
        /// ClearCheckBoxes leave them unchecked.
        /// </summary>
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);

            Level t = GetLevel(e.Node);
            if (t == null)
                e.Cancel = true;
            else
                e.Cancel = t.Type == (int)EnumLevelType.CATEGORIZATION;
        }

        /// <summary>
        /// On check, the node's current colors and font are saved into nodeStyles, and the node is
        /// highlighted with Info colors in bold. On uncheck, the saved style is restored and its
        /// entry removed.
        /// </summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);

            NodeStyleContainer nodeStyle = GetNodeStyle(e.Node);

            if (e.Node.Checked)
            {
                if (nodeStyle == null)
                {
                    nodeStyle = new NodeStyleContainer();
                    nodeStyles.Add(nodeStyle);
                }

                nodeStyle.BackColor = e.Node.BackColor;
                nodeStyle.ForeColor = e.Node.ForeColor;
                nodeStyle.Font = e.Node.NodeFont;
                nodeStyle.Node = e.Node;

                e.Node.BackColor = SystemColors.Info;
                e.Node.ForeColor = SystemColors.InfoText;

                // NodeFont is null when the node uses the control's font, so the bold font is then
                // built from this.Font.
                if (e.Node.NodeFont != null)
                {
                    e.Node.NodeFont = new Font(e.Node.NodeFont, FontStyle.Bold);
                }
                else
                {
                    e.Node.NodeFont = new Font(this.Font, FontStyle.Bold);
                }
            }
            else
            {
                if (nodeStyle != null)
                {
                    e.Node.BackColor = nodeStyle.BackColor;
                    e.Node.ForeColor = nodeStyle.ForeColor;
                    e.Node.NodeFont = nodeStyle.Font;
                    nodeStyles.Remove(nodeStyle);
                }
            }


        }

        /// <summary>
        /// Searches by node reference. Returns null when the node was never checked or has already
        /// been restored.
        /// </summary>
        private NodeStyleContainer GetNodeStyle(TreeNode node)
        {
            NodeStyleContainer foundedStyle = null;

            foreach (NodeStyleContainer style in nodeStyles)
            {
                if (style.Node == node)
                {
                    foundedStyle = style;
                    break;
                }
            }

            return foundedStyle;
        }

        /// <summary>
        /// Selection is refused when CanSelectItem is false, and always in checkbox mode, so clicks
        /// there only toggle check marks. The base handler, and with it BeforeSelect subscribers,
        /// runs only when selection is allowed.
        /// </summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (!CanSelectItem)
                e.Cancel = true;
            else
            {
                if (this.CheckBoxes)
                {
                    e.Cancel = true;
                }
                else
                    base.OnBeforeSelect(e);
            }

        }

        /// <summary>
        /// Unchecks every node recursively. Each change goes through OnAfterCheck, which restores
        /// the style saved at check time.
        /// </summary>
        public void ClearCheckBoxes()
        {
            ClearCheckBoxesInLevel(this.Nodes);
        }

        private void ClearCheckBoxesInLevel(TreeNodeCollection nodes)
        {
            foreach (TreeNode item in nodes)
            {
                item.Checked = false;
                if (item.Nodes.Count > 0)
                    ClearCheckBoxesInLevel(item.Nodes);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

        }

        /// <summary>
        /// Read only by OnBeforeSelect. It blocks selection without affecting checking or dragging.
        /// </summary>
        bool canSelectItem = true;
        public bool CanSelectItem
        {
            get { return canSelectItem; }
            set { canSelectItem = value; }
        }

        /// <summary>
        /// True when the displayed language is the active one. LoadTree sets it, and UpdateNodeText
        /// uses it to choose between Level.Name and the attributes of SelectedLangObject.
        /// </summary>
        private bool SelectedLang = false;
        private Language SelectedLangObject = null;
        #region Component Designer generated code

        /// <summary>
        /// Wires label editing, lazy expansion, drag cursor feedback and mouse leave to the
        /// handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.LineColor = System.Drawing.Color.Black;
            this.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.AVCategoryTreeView_AfterLabelEdit);
            this.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.AVCategoryTreeView_BeforeExpand);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.AVCategoryTreeView_GiveFeedback);
            this.MouseLeave += new EventHandler(AVCategoryTreeView_MouseLeave);

            this.ResumeLayout(false);

        }
       
        #region Events handlers

        /// <summary>
        /// Node mouse leaving.
        /// </summary>
        private void AVCategoryTreeView_MouseLeave(object sender, EventArgs e)
        {
            if (lastOverNode != null)
            {
                lastOverNode.NodeFont = new Font(lastOverNode.NodeFont, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Editace kategorie textu v aktuální jazyce
        /// </summary>
        private void AVCategoryTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Stores an edited name for the active language. e.Label is null when an edit ends
            // without a change, and blank or unchanged labels are rejected too; cancelling the
            // edit restores the old text.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if ((e.Label != null) &&
                    (e.Label.Trim() != string.Empty) && 
                    (e.Label.Trim() != e.Node.Text.Trim()) &&
                    (!e.CancelEdit))
                {
                    Level level = (e.Node.Tag as LevelTag).Level;

                    level.PrepareForUpdate();

                    LevelLangAttrs levelLangAttrs = null;

                    //najde jazik ve kterem se zmena provádí
                    for (int i = 0; i <= level.LevelLangAttrs.Count - 1; i++)
                    {
                        // Searches the level's attributes for the active language. When none
                        // exist, new attributes are added, and the node is restyled after saving.
                        if (level.LevelLangAttrs[i].IDLanguage == infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
                        {
                            levelLangAttrs = level.LevelLangAttrs[i];
                            break;

                        }
                    }

                    //pokud jazyk neexistuje
                    //-> zalozi novy
                    bool createNewLevelLangAttrs = false;
                    if (levelLangAttrs == null)
                    {
                        levelLangAttrs = level.AddNewLanguageAttrs(infrastructure.ActiveLanguage) as LevelLangAttrs;
                        createNewLevelLangAttrs = true;
                    }


                    //nastavi text
                    levelLangAttrs.Name = e.Label.Trim();

                    //ulozi
                    level.Save();

                    e.CancelEdit = false;

                    // After new attributes are added, the level is refreshed from its source and
                    // UpdateNodeText reapplies text and style. Otherwise the label the user typed
                    // is kept as displayed.
                    if (createNewLevelLangAttrs)
                    {
                        level.Refresh();
                        UpdateNodeText(e.Node);
                    }
                }
                else
                {
                    //Not accepted empty category names
                    e.CancelEdit = true;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Before expanding subnodes - do lazy load.
        /// </summary>
        private void AVCategoryTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Loads children lazily. Before a node opens, each child whose tag hasn't loaded its
            // own children gets them built, so the revealed children show expand glyphs. The
            // expandedNodes text passed holds only the child's own ID, which no grandchild
            // matches, so deeper building follows the Deep limit alone. With saveNodeStates, the
            // new grandchildren are collapsed.
            if (e.Node != null)
            {
                Cursor cursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    if (e.Node.Nodes.Count > 0)
                    {
                        for (int i = 0; i < e.Node.Nodes.Count; ++i)
                        {
                            LevelTag childTag = e.Node.Nodes[i].Tag as LevelTag;
                            // Every child node is built with a LevelTag, so childTag is expected
                            // to be non-null here.
                            if (!childTag.ChildLoaded)
                                InsertNode(childTag, e.Node.Nodes[i], childTag.Level.IDLevel.ToString() + "|");
                        }
                    }
                }
                finally
                {
                    // The previous cursor is restored in finally, even if loading throws.
                    Cursor = cursor;
                }
            }

        }

        /// <summary>
        /// Link drags (Shift reorder) show an UpArrow by setting the control's Cursor. That cursor
        /// persists until OnDragDrop or OnDragLeave set it back to Default.
        /// </summary>
        private void AVCategoryTreeView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (e.Effect == DragDropEffects.Link)
            {
                e.UseDefaultCursors = false;
                Cursor = Cursors.UpArrow;
            }
            else
                e.UseDefaultCursors = true;
        }

        #endregion

        #endregion Component Designer generated code

        #region info tag about node

        /// <summary>
        /// Instance of this class is registred to Tag property of node. This object contains all neccessary information.
        /// </summary>
        public class LevelTag
        {

            /// <summary>
            /// True for the tags LoadTree passes to InsertNode. For those, GetChildLevels fetches a
            /// whole subtree with one GetTree call instead of a single level.
            /// </summary>
            private bool root;
            public bool Root
            {
                get { return root; }
                set { root = value; }
            }

            /// <summary>
            /// Distance from the starting tag. LoadTree's tags have Deep 0, and each child tag gets
            /// its parent's Deep plus one; InsertNode compares this value with the view depth.
            /// </summary>
            private int deep;
            public int Deep
            {
                get { return deep; }
                set { deep = value; }
            }

            /// <summary>
            /// Set only by the TreeItem constructor. Its sub-items are children already fetched by
            /// a GetTree call, which GetChildLevels reuses.
            /// </summary>
            private TreeItem item;

            /// <summary>
            /// Gets or sets a reference to underlying collections TreeItem.
            /// </summary>
            public TreeItem Item
            {
                get { return item; }
                set { item = value; }
            }

            private Level level;

            /// <summary>
            /// Gets or sets reference to Level from underlying collection.
            /// </summary>
            /// <remarks>
            /// 	<para>
            /// After refreshing or when sorting Tree this object must be updated.
            /// </para>
            /// </remarks>
            public Level Level
            {
                get { return level; }
                set { level = value; }
            }

            public LevelTag FindChildByIDLevel(int IDLevel)
            {
                // Loads the children if needed, then scans them in order. Returns null when no
                // child has that ID.
                GetChildLevels();

                for (int i = 0; i < _ChildLevels.Count; i++)
                {
                    if (_ChildLevels[i].Level.IDLevel == IDLevel)
                        return _ChildLevels[i];
                }

                return null;
            }


            //Jestlize item nemá child levely jsou null, jinak je tady uložen seznam
            private List<LevelTag> _ChildLevels = null;
            /// <summary>
            /// True once GetChildLevels has run, even if it found no children. BeforeExpand uses it
            /// to avoid building a branch twice.
            /// </summary>
            public bool ChildLoaded
            {
                get
                {
                    return _ChildLevels != null;
                }
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public LevelTag(TreeItem item, int deep, bool root)
            {
                this.Item = item;
                this.Deep = deep;

                // Level comes from the item's Dataobject, so a Dataobject that is not a Level
                // leaves Level null.
                this.Level = item.Dataobject as Level;
                this.Root = root;
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public LevelTag(Level level, int deep, bool root)
            {
                this.Level = level;
                this.Root = root;
                this.Deep = deep;
            }

            public List<LevelTag> GetChildLevels()
            {
                // Loads this tag's children once and caches them. Later calls return the same list
                // even if the underlying level has changed since.
                List<LevelTag> childs = null;
                if (_ChildLevels != null)
                {
                    return _ChildLevels;
                }
                else
                {
                    //load all children
                    _ChildLevels = new List<LevelTag>();
                    if (this.Root)
                    {
                        // A root tag fetches a tree of depth 4 when it wraps the ROOT level and
                        // depth 2 otherwise, such as a categorization in SimpleView. It first adds
                        // a LevelDepth filter value compared with HIGHER against that depth. Each
                        // top-level tree item becomes a child tag at Deep + 1.
                        int viewDeep = Level.Type == (int)EnumLevelType.ROOT ? COMPLETE_TREE_DEEP : COMPACT_TREE_DEEP;

                        WhereFilterValue valueParam = Level.ChildLevels.ViewFilter.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("LevelDepth"));
                        valueParam.Value = viewDeep;
                        valueParam.CompareOperator = EnumCompareOperator.HIGHER;

                        Tree items = Level.ChildLevels.GetTree(viewDeep);
                        for (int i = 0; i < items.Count; ++i)
                        {
                            TreeItem item = items.GetSubItem(i);
                            LevelTag subLevelTag = new LevelTag(item, this.Deep + 1, false);
                            _ChildLevels.Add(subLevelTag);
                        }
                    }
                    else if ((Item == null) || (this.Deep > Item.Collection.DynamicSql.LevelsCount - 1))
                    {
                        // Runs for tags without a TreeItem, or deeper than the fetched tree holds.
                        // With LevelsCount 4, tags up to Deep 3 read their TreeItem's sub-items,
                        // while a tag at Deep 4 lists Level.ChildLevels for the current language.
                        Level.ChildLevels.DynamicSql.ForCurrentLang = true;
                        for (int i = 0; i < Level.ChildLevels.Count; ++i)
                        {
                            LevelTag subLevelTag = new LevelTag(Level.ChildLevels[i] as Level, this.Deep + 1, false);
                            _ChildLevels.Add(subLevelTag);
                        }
                    }
                    else
                    {
                        // Otherwise the children are the sub-items of this tag's TreeItem, each
                        // wrapped at Deep + 1.
                        for (int i = 0; i < Item.Count; ++i)
                        {
                            TreeItem item = Item.GetSubItem(i);
                            LevelTag subLevelTag = new LevelTag(item, this.Deep + 1, false);
                            _ChildLevels.Add(subLevelTag);
                        }
                    }
                    childs = _ChildLevels;
                }

                return childs;
            }

        }

        #endregion
    }
}
