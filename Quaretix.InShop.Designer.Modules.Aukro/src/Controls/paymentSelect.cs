/*
 * Edits one delivery way as a single row: a checkbox for whether it is enabled, and three currency
 * edits for first price, next price and packing count. UpdateGuiData binds an IAukroDeliveryWay
 * and copies its values in, with disableEvents set so those assignments neither write back nor
 * raise OnChange. After binding, each value change writes straight into the bound delivery way and
 * raises OnChange, while text changes only raise OnChange. Until UpdateGuiData has run,
 * _DeliveryWay is null and every handler does nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Aukro.Controls;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
    public partial class paymentSelect : UserControl
    {
        /// <summary>
        /// po zmene
        /// </summary>
        public event EventHandler OnChange;

        /// <summary>
        /// Set only while UpdateGuiData copies values in, and checked by every handler before
        /// acting.
        /// </summary>
        private bool disableEvents = false;

        /// <summary>
        /// text zaskrtavaciho pole
        /// </summary>
        public string LabelText
        {
            get { return chbTitle.Text; }
            set { chbTitle.Text = value;}
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        public paymentSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The bound delivery way. The value handlers write into this object directly rather than
        /// into a copy kept by the control.
        /// </summary>
        private Quaretix.InShop.Modules.Aukro.IAukroDeliveryWay _DeliveryWay;

        /// <summary>
        /// updatuje nastaveni podle zpusobu doruceni
        /// </summary>
        /// <param name="deliveryWay">zpusob doruceni</param>
        public void UpdateGuiData(Quaretix.InShop.Modules.Aukro.IAukroDeliveryWay deliveryWay)
        {
            disableEvents = true;

            this._DeliveryWay = deliveryWay;

            this.chbTitle.Checked = deliveryWay.Enabled;

            txFirstPrice.Value = deliveryWay.FirstPrice;
            txNextPrice.Value = deliveryWay.NextPrice;
            txCount.Value = deliveryWay.PackingCount;

            // All three edits are enabled only when the checkbox shows the delivery way as
            // enabled.
            this.txFirstPrice.Enabled = this.txNextPrice.Enabled = this.txCount.Enabled = this.chbTitle.Checked;
            // A free delivery way gets read-only edits, even though they may still be enabled.
            if (deliveryWay.IsFree)
            {
                this.txFirstPrice.ReadOnly = true;
                this.txNextPrice.ReadOnly = true;
                this.txCount.ReadOnly = true;
            }
            disableEvents = false;
        }


        /// <summary>
        /// nastaveni hodnoty checkboxu 
        /// </summary>
        private void chbTitle_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents && this._DeliveryWay != null)
            {
                // Checking the box clamps the values to usable ones: negative prices become 0 and
                // a count below 1 becomes 1. For example, a count of Int32.MinValue becomes 1.
                if (chbTitle.Checked)
                {
                    if (txFirstPrice.Value < 0) txFirstPrice.Value = 0;
                    if (txNextPrice.Value < 0) txNextPrice.Value = 0;
                    if (txCount.Value < 1) txCount.Value = 1;

                    this.txFirstPrice.Enabled = true;
                    this.txNextPrice.Enabled = true;
                    this.txCount.Enabled = true;
                }
                else
                {
                    // Unchecking writes Int32.MinValue into all three edits, the same value they
                    // start with in the designer.
                    txFirstPrice.Value = Int32.MinValue;
                    txNextPrice.Value = Int32.MinValue;
                    txCount.Value = Int32.MinValue;

                    this.txFirstPrice.Enabled = false;
                    this.txNextPrice.Enabled = false;
                    this.txCount.Enabled = false;
                }
                if (OnChange != null) OnChange(this, new EventArgs());
            }
        }

        /// <summary>
        /// Wired to the TextChanged event of all three edits, so typing raises OnChange before any
        /// value is stored.
        /// </summary>
        private void txFirstPrice_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents && this._DeliveryWay != null)
            {
                if (OnChange != null) OnChange(this, new EventArgs());
            }
        }

        private void txFirstPrice_OnValueChanged(object sender, EventArgs e)
        {
            if (!disableEvents && this._DeliveryWay != null)
            {
                this._DeliveryWay.FirstPrice = txFirstPrice.Value;
                if (OnChange != null) OnChange(this, new EventArgs());
            }
        }

        private void txNextPrice_OnValueChanged(object sender, EventArgs e)
        {
            if (!disableEvents && this._DeliveryWay != null)
            {
                this._DeliveryWay.NextPrice = txNextPrice.Value;
                if (OnChange != null) OnChange(this, new EventArgs());
            }
        }

        private void txCount_OnValueChanged(object sender, EventArgs e)
        {
            if (!disableEvents && this._DeliveryWay != null)
            {
                // Convert.ToInt32 rounds the double to the nearest integer, with ties going to the
                // even number. For example, 2.5 gives 2 and 3.5 gives 4.
                this._DeliveryWay.PackingCount = Convert.ToInt32(txCount.Value);

                if (OnChange != null) OnChange(this, new EventArgs());
            }
        }
    }
}
