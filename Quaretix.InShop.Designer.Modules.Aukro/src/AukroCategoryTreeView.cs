/*
 * A tree view whose context menu holds one localized item. The menu opens only when the selected
 * node's Tag is an AuctionCategory with at least one attribute in AllAttributes. Clicking the item
 * opens a DefaultLevelAttrsForm modally, filled from that category.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using Quaretix.InShop.Modules.Aukro;

    public class AukroCategoryTreeView : TreeView
    {
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // AukroCategoryTreeView
            // 
            this.ContextMenuStrip = this.contextMenuStrip;
            this.LineColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);

        }

        public AukroCategoryTreeView()
        {
            InitializeComponent();
            ToolStripMenuItem mVars = new ToolStripMenuItem();
            mVars.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4213/*Nastavení výchozích atributů*/);
            mVars.Click += new EventHandler(menu_Click);
            contextMenuStrip.Items.Add(mVars);
        }
        
        private void menu_Click(object sender, EventArgs e)
        {
            // This handler runs only from the menu, and Opening lets the menu show only when a
            // node is selected, so SelectedNode is read here without a null check.
            if (this.SelectedNode.Tag is AuctionCategory)
            {
                DefaultLevelAttrsForm frm = new DefaultLevelAttrsForm();
                frm.UpdateGuiData(this.SelectedNode.Tag as AuctionCategory);
                frm.ShowDialog();
            }
        }

        private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool visible =   this.SelectedNode != null  // musí byt vybrany
                          && (this.SelectedNode.Tag) is AuctionCategory // a vybrany je to typ AuctionCategory
                          && (this.SelectedNode.Tag as AuctionCategory).AllAttributes.Count > 0;

            // Cancelling keeps the menu from appearing at all, for example on a category whose
            // AllAttributes is empty or on a node whose Tag is not a category.
            e.Cancel = !visible;
        }        
    }
}
