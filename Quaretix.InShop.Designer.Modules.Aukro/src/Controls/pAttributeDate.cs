/*
 * Edits one date attribute of an auction item. UpdateGui binds the column title, description and
 * unit, and UpdateGuiData then loads the item's value for that column into the picker. UpdateGui
 * must run first because UpdateGuiData reads column. While either method sets controls,
 * disableEvents is raised so that only user edits write the formatted date back and raise Changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	/// <summary>
	/// A date-time settings control.
	/// </summary>

	public partial class pAttributeDate : UserControl, IpAttribute
	{
		private AttributeColumn column = null;
		private IAuctionEditedItem auction = null;
		private bool disableEvents = false;

		public pAttributeDate()
		{
			InitializeComponent();
		}

		void IpAttribute.UpdateGui(AttributeColumn column)
		{
			this.column = column;
			disableEvents = true;
			try
			{
				label.Text = column.Title;
				toolTip.SetToolTip(label, column.Description);
				toolTip.SetToolTip(txValue, column.Description);
				lUnit.Text = column.Unit;
			}
			finally
			{
				disableEvents = false;
			}
		}

		void IpAttribute.UpdateGuiData(IAuctionEditedItem auction)
		{
			this.auction = auction;
			disableEvents = true;
			try
			{
				var value = (DateTime)StaticFunctions.ConvertValueFromString(auction.GetPropertyValue(column.AuctionFID), typeof(DateTime));
				// Dates earlier than the picker's minimum date are replaced by now, e.g. an
				// unset stored value.
				if (value < txValue.MinDate) value = DateTime.Now;
				txValue.Value = value;
			}
			finally
			{
				disableEvents = false;
			}
		}

		public event EventHandler Changed;

		private void txValue_ValueChanged(object sender, EventArgs e)
		{
			// Nothing is written until UpdateGuiData has supplied an item.
			if (!disableEvents && auction != null)
			{
				auction.SetPropertyValue(column.AuctionFID, XmlFormatter.Format(txValue.Value));
				if (Changed != null) Changed(this, EventArgs.Empty);
			}
		}
	}
}
