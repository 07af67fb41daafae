/*
 * A modal dialog for picking an auction category, plus a static helper that shows it and returns
 * the pick. The constructor gets a provider through AukroBaseModule and fills a TreeControl from
 * it. AfterSelect records the chosen category and enables OK only for a node with no child nodes.
 * After an OK close, the helper returns the recorded category; otherwise it returns null.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Quaretix.InShop.Designer.GUI.Components;

    public class AuctionCategorySelector : Form
    {
        private IContainer components = null;
        private TreeControl categoryTreeView;
        private Quaretix.InShop.Modules.Aukro.AuctionProvider _provider;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;

        public Quaretix.InShop.Modules.Aukro.AuctionProvider Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        public AuctionCategorySelector()
        {
            // This call must come first because it creates btnOK and btnCancel, which the rest of
            // the constructor sets up.
            InitializeComponent();

            categoryTreeView = new TreeControl();
            this.Controls.Add(categoryTreeView);
            // Fill takes the client area inside the form's Padding. The 35-pixel bottom padding
            // set in InitializeComponent leaves a strip for the anchored OK and Cancel buttons.
            categoryTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            Quaretix.InShop.Modules.Aukro.AukroBaseModule aukroCore = new Quaretix.InShop.Modules.Aukro.AukroBaseModule(InstanceInfo.Infrastructure.BusinessCore);
            Provider = aukroCore.GetAukroczProvider();
            categoryTreeView.UpdateGuiData(Provider);
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4207);/*Výběr kategorie aukce*/
            categoryTreeView.Header = InstanceInfo.Infrastructure.LanguageManager.GetString(4206);/*Kategorie aukce*/
            categoryTreeView.TreeView.AfterSelect += new TreeViewEventHandler(CategoryTreeView_AfterSelect);
            // OK stays disabled until AfterSelect sees a leaf category.
            this.btnOK.Enabled = false;
            this.btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
            this.btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
        }

        public Quaretix.InShop.Modules.Aukro.AuctionCategory GetSelectedLevel()
        {
            // The category chosen in AfterSelect: the tree's selection is not kept once the dialog
            // has closed (Mono).
            return selectedCategory;
        }

        /// <summary>
        /// This field is overwritten on every AfterSelect, including with null. It keeps its last
        /// value after the dialog closes.
        /// </summary>
        private Quaretix.InShop.Modules.Aukro.AuctionCategory selectedCategory;

        private void CategoryTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any exception here is swallowed, and OK keeps the state it had before this event.
            try
            {
                Quaretix.InShop.Modules.Aukro.AuctionCategory category = this.categoryTreeView.GetSelectedCategory();
                selectedCategory = category;
                if (category != null)
                {
                    // Only leaf nodes can be confirmed. A group node with 5 subcategories keeps OK
                    // disabled, while a node with 0 children enables it.
                    if (this.categoryTreeView.TreeView.SelectedNode.Nodes.Count > 0)
                    {
                        this.btnOK.Enabled = false;
                    }
                    else
                    {
                        this.btnOK.Enabled = true;
                    }
                }
                else
                    this.btnOK.Enabled = false;
            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(490, 368);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(398, 368);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 21);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // AuctionCategorySelector
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(573, 397);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "AuctionCategorySelector";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 35);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AuctionCategorySelector";
            this.ResumeLayout(false);

        }

        #endregion
    }

    public static class AuctionCategorySelectorHelper
    {
        public static Quaretix.InShop.Modules.Aukro.AuctionCategory ShowDialog()
        {
            return ShowDialog(null);
        }


        /// <summary>
        /// Cancel, closing the window, or any exception while creating or showing the dialog all
        /// give null, so callers must handle null.
        /// </summary>
        public static Quaretix.InShop.Modules.Aukro.AuctionCategory ShowDialog(Form parent)
        {
            try
            {
                // The selection is read inside the using block, before the form is disposed.
                using (AuctionCategorySelector frm = new AuctionCategorySelector())
                {
                    if (frm.ShowDialog(parent) == DialogResult.OK)
                        return frm.GetSelectedLevel();
                    else
                        return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
