/*
 * A WinForms control that edits one auction-item attribute in a numeric edit box with a caption,
 * tooltip and unit label. The host first supplies the attribute description, then the item whose
 * value is shown. Both steps set disableEvents while they write to the child controls, so the
 * control's own change handlers stay silent. Text edits only notify Changed listeners. A committed
 * value is formatted and written back to the item before listeners are notified.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Quaretix.InShop.Misc.Xml;
    using Quaretix.InShop.Modules.Aukro;
    using Quaretix.InShop.Designer.GUI.Components;

    /// <summary>
    /// Edits one whole-number attribute of an auction item. UpdateGui must run before
    /// UpdateGuiData, because the data step reads column.AuctionFID.
    /// </summary>
    public class pAttributeInt : UserControl, IpAttribute
    {
        private IContainer components = null;
        private Label lUnit;
        private ToolTip toolTip;
        private LabeledCurrencyEdit txValue;
        /// <summary>
        /// Set by UpdateGui; it supplies the title, description and unit, and the AuctionFID key
        /// used to read and write the item.
        /// </summary>
        private AttributeColumn column = null;
        /// <summary>
        /// Stays null until UpdateGuiData runs; both edit handlers do nothing while it is null.
        /// </summary>
        private Quaretix.InShop.Modules.Aukro.IAuctionEditedItem auction = null;
        /// <summary>
        /// Backing delegate for Changed; it is invoked directly with this control as the sender.
        /// </summary>
        private EventHandler changed = null;
        private bool disableEvents = false;

        public pAttributeInt()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region IpAttribute Members

        void IpAttribute.UpdateGui(AttributeColumn column)
        {
            // Raised while the caption, tooltip and unit are assigned, so the handlers ignore any
            // events those assignments raise.
            this.disableEvents = true;
            try
            {
                this.column = column;
                this.txValue.LabelText = column.Title;
                this.toolTip.SetToolTip(this.txValue, column.Description);
                this.lUnit.Text = column.Unit;
            }
            finally
            {
                this.disableEvents = false;
            }
        }

        void IpAttribute.UpdateGuiData(IAuctionEditedItem auction)
        {
            // Raised while the stored value is loaded so the resulting text change neither raises
            // Changed nor writes back to the item; finally clears it even if loading throws.
            this.disableEvents = true;
            try
            {
                this.auction = auction;
                this.txValue.Text = auction.GetPropertyValue(column.AuctionFID);
            }
            finally
            {
                this.disableEvents = false;
            }
        }

        public event EventHandler Changed
        {
            add { changed += value; }
            remove { changed -= value; }
        }
        #endregion  IpAttribute Members

        private void txValue_TextChanged_1(object sender, EventArgs e)
        {
            // Typing only notifies listeners; the item is written when the edit reports a new
            // value. Nothing fires before an item is bound.
            if (this.disableEvents == false && this.auction != null)
            {
                if (changed != null) changed(this, EventArgs.Empty);
            }
        }

        private void txValue_OnValueChanged(object sender, EventArgs e)
        {
            if (this.disableEvents == false && this.auction != null)
            {
                // The value is stored as text formatted by XmlFormatter.
                this.auction.SetPropertyValue(this.column.AuctionFID, Quaretix.InShop.Misc.Xml.XmlFormatter.Format(this.txValue.Value));
                if (changed != null) changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets up the layout. The edit shows whole numbers with group separators and rejects minus
        /// values. Both edit events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lUnit = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.SuspendLayout();
            // 
            // lUnit
            // 
            this.lUnit.AutoSize = true;
            this.lUnit.Location = new System.Drawing.Point(175, 19);
            this.lUnit.Name = "lUnit";
            this.lUnit.Size = new System.Drawing.Size(28, 13);
            this.lUnit.TabIndex = 2;
            this.lUnit.Text = "lUnit";
            // 
            // txValue
            // 
            this.txValue.CurrencyFormat = "{0}";
            this.txValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txValue.IgnoreDecimalSeparator = false;
            this.txValue.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.txValue.LabelSpacing = 3;
            this.txValue.LabelText = "LabeledCurrencyEdit";
            this.txValue.Location = new System.Drawing.Point(16, 16);
            this.txValue.MaxLength = 20;
            this.txValue.MinusValueEnabled = false;
            this.txValue.Name = "txValue";
            this.txValue.NullString = "(nezadáno)";
            this.txValue.NumberFormat = "#,##0";
            this.txValue.Size = new System.Drawing.Size(135, 20);
            this.txValue.TabIndex = 3;
            this.txValue.Text = "(nezadáno)       ";
            this.txValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txValue.TruncateNumberFormat = "#,##0";
            this.txValue.Value = -2147483648D;
            this.txValue.OnValueChanged += new System.EventHandler(this.txValue_OnValueChanged);
            this.txValue.TextChanged += new System.EventHandler(this.txValue_TextChanged_1);
            // 
            // pAttributeInt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txValue);
            this.Controls.Add(this.lUnit);
            this.Name = "pAttributeInt";
            this.Size = new System.Drawing.Size(357, 49);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
