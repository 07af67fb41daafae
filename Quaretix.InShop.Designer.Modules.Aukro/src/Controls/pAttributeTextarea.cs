/*
 * A Windows Forms control that shows one attribute value in a multiline labeled edit box, with the
 * column's title, description tooltip and unit label. Through IpAttribute, the host first passes
 * the AttributeColumn and then the edited auction item. The control stores both and loads the
 * item's value for the column's AuctionFID. Later typing writes the text back to that item and
 * raises Changed. The disableEvents flag, shared with the TextChanged handler, keeps fills made
 * from code from being written back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    /// <summary>
    /// Multiline editor for one attribute. UpdateGui must be called before UpdateGuiData, because
    /// loading the value reads column.AuctionFID.
    /// </summary>
    public class pAttributeTextarea : UserControl, IpAttribute
    {
        private System.ComponentModel.IContainer components = null;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit txValue;
        private System.Windows.Forms.Label lUnit;
        private System.Windows.Forms.ToolTip toolTip;

        private AttributeColumn column = null;
        private IAuctionEditedItem auction = null;
        /// <summary>
        /// Set only inside the try blocks below; each finally clears it, so an exception during a
        /// fill does not leave later user edits ignored.
        /// </summary>
        private bool disableEvents = false;

        public pAttributeTextarea()
        {
            InitializeComponent();
        }

        /// <summary>
        /// components owns the tooltip, so disposing it releases the tooltip; the base Dispose
        /// handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txValue = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lUnit = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txValue
            // 
            this.txValue.AcceptsReturn = true;
            this.txValue.AcceptsTab = true;
            this.txValue.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.txValue.LabelSpacing = 3;
            this.txValue.LabelText = "AVLabeledEdit";
            this.txValue.Location = new System.Drawing.Point(16, 29);
            this.txValue.Multiline = true;
            this.txValue.Name = "txValue";
            this.txValue.Size = new System.Drawing.Size(283, 105);
            this.txValue.TabIndex = 0;
            this.txValue.TextChanged += new System.EventHandler(this.txValue_TextChanged);
            // 
            // lUnit
            // 
            this.lUnit.AutoSize = true;
            this.lUnit.Location = new System.Drawing.Point(326, 32);
            this.lUnit.Name = "lUnit";
            this.lUnit.Size = new System.Drawing.Size(28, 13);
            this.lUnit.TabIndex = 2;
            this.lUnit.Text = "lUnit";
            // 
            // pAttributeTextarea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lUnit);
            this.Controls.Add(this.txValue);
            this.Name = "pAttributeTextarea";
            this.Size = new System.Drawing.Size(357, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region IpAttribute Members
        void IpAttribute.UpdateGui(AttributeColumn column)
        {
            // Stops txValue_TextChanged from writing back to the auction while the control is
            // filled from code.
            disableEvents = true;

            try
            {
                this.column = column;
                txValue.LabelText = column.Title;
                toolTip.SetToolTip(txValue, column.Description);
                lUnit.Text = column.Unit;
            }
            finally
            { disableEvents = false; }
        }

        void IpAttribute.UpdateGuiData(IAuctionEditedItem auction)
        {
            disableEvents = true;
            // Set before the text is loaded, so later user edits go to this item.
            this.auction = auction;

            try
            {
                // If UpdateGui was never called, column is null and this throws, but auction has
                // already been set and the finally still clears disableEvents.
                txValue.Text = auction.GetPropertyValue(column.AuctionFID);
            }
            finally
            { disableEvents = false; }
        }

        private EventHandler changed;
        /// <summary>
        /// Lock-free add and remove. The CompareExchange loop retries until no other thread has
        /// changed the handler list in between.
        /// </summary>
        public event EventHandler Changed
        {
            add
            {

                System.EventHandler handler = changed;

                System.EventHandler previous;

                do
                {

                    previous = handler;

                    // Combine builds a new delegate, and CompareExchange stores it only if changed
                    // still equals previous; with no handlers yet, previous is null and the result
                    // is just value.
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref changed, (System.EventHandler)System.Delegate.Combine(previous, value), previous);

                } while ((object)handler != (object)previous);
            }
            remove
            {
                System.EventHandler handler = changed;

                System.EventHandler previous;
                do
                {
                    previous = handler;

                    // Removing a handler that is not in the list returns previous unchanged, and
                    // removing the last handler leaves changed null.
                    handler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref changed,

                    (System.EventHandler)System.Delegate.Remove(previous, value),

                    previous);

                } while ((object)handler != (object)previous);
            }
        }

        /// <summary>
        /// Only user edits made after an item is loaded reach the auction and raise Changed. Fills
        /// made from code are skipped.
        /// </summary>
        private void txValue_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents && 
                auction != null)
            {
                // The item is updated before Changed is raised, so listeners reading the item see
                // the new text.
                auction.SetPropertyValue(column.AuctionFID, txValue.Text);
                //test null
                
                if (changed != null) 
                { changed(this, System.EventArgs.Empty); } 
            }
        }
        #endregion
    }
}
