/*
 * Shows auction categories in a tree under a header bar, a toolbar with a refresh button, and a
 * slim caption. UpdateGuiData fills the tree from an auction provider. It adds one localized base
 * node and places beneath it the trees built from each root category's child categories.
 * PopulateTree recurses through each tree item to build the nodes. GetSelectedCategory and the
 * TreeView property let callers read the selection, and a right click moves the selection to the
 * clicked node.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GuiComp = Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.Aukro;
using BL = Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Aukro.Properties;

namespace Quaretix.InShop.Designer.Modules.Aukro {
    public class TreeControl : UserControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GuiComp.AVThinPanel tpCategorySlimHeader;
        private ToolStrip tsCategoryToolStrip;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator2;
        private GuiComp.AVThickPanel tpCategoryHeader;
        private AukroCategoryTreeView treeCategories;
        /// <summary>
        /// Set by UpdateGuiData to the provider the tree was last filled from.
        /// </summary>
        private AuctionProvider _Provider = null;

        /// <summary>
        /// Construktor
        /// </summary>
        public TreeControl() {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts replace the designer's
            // placeholder captions for both header panels.
            tpCategorySlimHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4205); // "Seznam oddělení";
            treeCategories.MouseDown += new MouseEventHandler(treeCategories_MouseDown);
            Header = InstanceInfo.Infrastructure.LanguageManager.GetString(4221);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeControl));
            this.tpCategorySlimHeader = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tsCategoryToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tpCategoryHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.treeCategories = new Quaretix.InShop.Designer.Modules.Aukro.AukroCategoryTreeView();
            this.tsCategoryToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpCategorySlimHeader
            // 
            this.tpCategorySlimHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpCategorySlimHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpCategorySlimHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpCategorySlimHeader.DoubleBufferedEnabled = true;
            this.tpCategorySlimHeader.DrawBottomLine = true;
            this.tpCategorySlimHeader.DrawGradient = true;
            this.tpCategorySlimHeader.DrawLeftLine = false;
            this.tpCategorySlimHeader.DrawRightLine = false;
            this.tpCategorySlimHeader.DrawTopLine = true;
            this.tpCategorySlimHeader.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCategorySlimHeader.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCategorySlimHeader.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpCategorySlimHeader.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpCategorySlimHeader.GradientAngle = 90F;
            this.tpCategorySlimHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpCategorySlimHeader.Image = null;
            this.tpCategorySlimHeader.ImageXPos = 4;
            this.tpCategorySlimHeader.ImageYPos = 3;
            this.tpCategorySlimHeader.Location = new System.Drawing.Point(0, 49);
            this.tpCategorySlimHeader.Name = "tpCategorySlimHeader";
            this.tpCategorySlimHeader.Size = new System.Drawing.Size(331, 19);
            this.tpCategorySlimHeader.TabIndex = 11;
            this.tpCategorySlimHeader.Text = "Oddeleni";
            this.tpCategorySlimHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tsCategoryToolStrip
            // 
            this.tsCategoryToolStrip.AutoSize = false;
            this.tsCategoryToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsCategoryToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh,
            this.toolStripSeparator2});
            this.tsCategoryToolStrip.Location = new System.Drawing.Point(0, 24);
            this.tsCategoryToolStrip.Name = "tsCategoryToolStrip";
            this.tsCategoryToolStrip.Size = new System.Drawing.Size(331, 25);
            this.tsCategoryToolStrip.TabIndex = 10;
            this.tsCategoryToolStrip.Text = "toolStrip1";
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbRefresh.Image")));
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tpCategoryHeader
            // 
            this.tpCategoryHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpCategoryHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpCategoryHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpCategoryHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpCategoryHeader.DoubleBufferedEnabled = true;
            this.tpCategoryHeader.DrawBottomLine = false;
            this.tpCategoryHeader.DrawGradient = false;
            this.tpCategoryHeader.DrawLeftLine = true;
            this.tpCategoryHeader.DrawRightLine = true;
            this.tpCategoryHeader.DrawTopLine = true;
            this.tpCategoryHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpCategoryHeader.ForeColor = System.Drawing.Color.White;
            this.tpCategoryHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpCategoryHeader.GradientAngle = 90F;
            this.tpCategoryHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpCategoryHeader.Image = null;
            this.tpCategoryHeader.ImageXPos = 4;
            this.tpCategoryHeader.ImageYPos = 3;
            this.tpCategoryHeader.Location = new System.Drawing.Point(0, 0);
            this.tpCategoryHeader.Name = "tpCategoryHeader";
            this.tpCategoryHeader.Size = new System.Drawing.Size(331, 24);
            this.tpCategoryHeader.TabIndex = 9;
            this.tpCategoryHeader.Text = "Header";
            this.tpCategoryHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // treeCategories
            // 
            this.treeCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeCategories.Location = new System.Drawing.Point(0, 68);
            this.treeCategories.Name = "treeCategories";
            this.treeCategories.Size = new System.Drawing.Size(331, 375);
            this.treeCategories.TabIndex = 12;
            // 
            // TreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeCategories);
            this.Controls.Add(this.tpCategorySlimHeader);
            this.Controls.Add(this.tsCategoryToolStrip);
            this.Controls.Add(this.tpCategoryHeader);
            this.Name = "TreeControl";
            this.Size = new System.Drawing.Size(331, 443);
            this.tsCategoryToolStrip.ResumeLayout(false);
            this.tsCategoryToolStrip.PerformLayout();
            this.ResumeLayout(false);

}

        #endregion

        // skip right mouse button click
        private void treeCategories_MouseDown(object sender, MouseEventArgs e) {
            // A right click selects the node under the pointer when there is one and it is not
            // already selected; a right click on empty space leaves the selection unchanged. Other
            // buttons are passed to the control's own OnMouseDown.
            if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                TreeNode node = treeCategories.GetNodeAt(e.X, e.Y);
                if (node != null && !node.IsSelected)
                    treeCategories.SelectedNode = node;
            }
            else
                base.OnMouseDown(e);
        }

        /// <summary>
        /// Rebuilds the tree from scratch on each call. Old nodes are cleared and a new two-image
        /// list is attached: index 0 is for nodes with children and index 1 for leaves, matching
        /// the choice PopulateTree makes.
        /// </summary>
        public void UpdateGuiData(AuctionProvider provider) {
            _Provider = provider;
            ProviderAuctionCategoryCollection rootCategories = provider.GetRootCategories();
            treeCategories.Nodes.Clear();
            ImageList iml = new ImageList();
            treeCategories.ImageList = iml;
            iml.Images.Add(Resources.folder_bw);
            iml.Images.Add(Resources.folder);
            TreeNode baseNode = treeCategories.Nodes.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(4180)); // "Všechna oddělení");
            // Each root category's ChildCategories tree is added beneath the base node. With no
            // root categories, the base node is left without children but is still expanded and
            // selected.
            for(int i = 0; i < rootCategories.Count; i++) {
                BL.Tree tree = ((AuctionCategory) rootCategories[i]).ChildCategories.GetTree(99);
                PopulateTree(tree, baseNode);
            }
            baseNode.Expand();
            treeCategories.SelectedNode = baseNode;
        }

        public string Header {
            get {
                return tpCategoryHeader.Text;
            }
            set {
                tpCategoryHeader.Text = value;
            }
        }

        /// <summary>
        /// Returns the selected node's Tag as an AuctionCategory. The result is null when nothing
        /// is selected, and also for the base node, whose Tag UpdateGuiData never sets.
        /// </summary>
        public AuctionCategory GetSelectedCategory() {
            AuctionCategory aCat;
            if (this.TreeView.SelectedNode != null)
                aCat = this.TreeView.SelectedNode.Tag as AuctionCategory;
            else
                aCat = null;
            return aCat;
        }

        public TreeView TreeView {
            get { return treeCategories; }
        }

        /// <summary>
        /// Adds a node for treeItem, tags it with the item's data object, and then recurses into
        /// each sub-item in order. For example, an item with two leaf sub-items gets image 0 and
        /// two child nodes, each with image 1. A null parentNode puts the node at the tree's top
        /// level.
        /// </summary>
        private void PopulateTree(BL.TreeItem treeItem, TreeNode parentNode) {
            TreeNode node = new TreeNode();
            if (treeItem.Nodes.Length > 0)
                node.ImageIndex = 0;
            else
                node.ImageIndex = 1;
            node.Tag = treeItem.Dataobject;
            node.Text = ((AuctionCategory)treeItem.Dataobject).Name;
            if (parentNode == null)
                treeCategories.Nodes.Add(node);
            else
                parentNode.Nodes.Add(node);
            for (int i = 0; i < treeItem.Nodes.Length; i++) {
                PopulateTree(treeItem.GetSubItem(i), node);
            }
        }
    }
}
