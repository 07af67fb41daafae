/*
 * Lets the user edit one numeric auction attribute. UpdateGui shows the column's title,
 * description and unit. UpdateGuiData then loads the auction's value as text into the edit box.
 * After that, user edits write the value back to the auction and raise Changed. The disableEvents
 * flag keeps loading from code from looking like a user edit.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	/// <summary>
	/// Edits one numeric auction attribute, showing the column's title, description and unit.
	/// </summary>
	public class pAttributeFloat : UserControl, IpAttribute
	{
		#region Private members
		private System.ComponentModel.IContainer components = null;
		private Label lUnit;
		private ToolTip toolTip;
		private LabeledCurrencyEdit txValue;

		AttributeColumn column = null;
		/// <summary>
		/// Stays null until UpdateGuiData runs, so both handlers ignore edits made before an item
		/// is bound.
		/// </summary>
		IAuctionEditedItem auction = null;
		/// <summary>
		/// Set while fields are filled from code, so that filling them neither raises Changed nor
		/// writes back.
		/// </summary>
		bool disableEvents = false;
		#endregion

		#region Construction, destruction, initialization
		public pAttributeFloat()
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
			this.lUnit.Location = new System.Drawing.Point(178, 22);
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
			this.txValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.txValue.LabelSpacing = 3;
			this.txValue.LabelText = "LabeledCurrencyEdit";
			this.txValue.Location = new System.Drawing.Point(16, 19);
			this.txValue.MaxLength = 20;
			this.txValue.MinusValueEnabled = false;
			this.txValue.Name = "txValue";
			this.txValue.NullString = "(nezadáno)";
			this.txValue.NumberFormat = "#,##0.00";
			this.txValue.Size = new System.Drawing.Size(135, 20);
			this.txValue.TabIndex = 3;
			this.txValue.Text = "(nezadáno)       ";
			this.txValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txValue.TruncateNumberFormat = "#,##0.";
			this.txValue.Value = -2147483648D;
			this.txValue.OnValueChanged += new System.EventHandler(this.txValue_OnValueChanged);
			this.txValue.TextChanged += new System.EventHandler(this.txValue_TextChanged_1);
			// 
			// pAttributeFloat
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txValue);
			this.Controls.Add(this.lUnit);
			this.Name = "pAttributeFloat";
			this.Size = new System.Drawing.Size(357, 48);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Public events
		/// <summary>
		/// Raised from both the text and value handlers, so listeners may be notified more than
		/// once for one edit.
		/// </summary>
		public event System.EventHandler Changed;
		#endregion
		#region Public methods
		void IpAttribute.UpdateGui(AttributeColumn column)
		{
			// Set before and cleared in finally, so an exception while reading the column cannot
			// leave events suppressed.
			disableEvents = true;
			try
			{
				this.column = column;
				txValue.LabelText = column.Title;
				toolTip.SetToolTip(txValue, column.Description);
				lUnit.Text = column.Unit;
			}
			finally
			{
				disableEvents = false;
			}
		}

		/// <summary>
		/// UpdateGui must run first, because column.AuctionFID is read here.
		/// </summary>
		void IpAttribute.UpdateGuiData(IAuctionEditedItem auction)
		{
			disableEvents = true;
			try
			{
				this.auction = auction;
				// Assigning Text fires the edit box's change events, which the flag suppresses
				// here.
				txValue.Text = auction.GetPropertyValue(column.AuctionFID);
			}
			finally
			{
				disableEvents = false;
			}
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Only notifies. The value is written to the auction in txValue_OnValueChanged.
		/// </summary>
		private void txValue_TextChanged_1(object sender, EventArgs e)
		{
			if (disableEvents || (auction == null))
				return;

			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		private void txValue_OnValueChanged(object sender, EventArgs e)
		{
			if (disableEvents || (auction == null))
				return;

			// The auction keeps property values as text, so the number is formatted before it is
			// stored.
			auction.SetPropertyValue(column.AuctionFID, Misc.Xml.XmlFormatter.Format(txValue.Value));
			// Raised after the write, so a listener that reads the auction sees the new value.
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
		#endregion
	}
}
