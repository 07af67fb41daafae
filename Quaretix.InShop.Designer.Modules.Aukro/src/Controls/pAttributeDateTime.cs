/*
 * Edits a date-and-time attribute with two pickers, one for the date and one for the time of day.
 * UpdateGui stores the column and sets the label, tooltips and unit. UpdateGuiData parses the
 * stored value and loads it into both pickers. A change in either picker, since both are wired to
 * txValue_ValueChanged, writes the combined value back and raises Changed.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	public partial class pAttributeDateTime : UserControl, IpAttribute
	{
		#region Members
		AttributeColumn column = null;
		IAuctionEditedItem auction = null;
		bool disableEvents = false;

		#endregion Members

		#region Event System.EventHandler Changed;
		public event EventHandler Changed;
		#endregion Event System.EventHandler Changed;

		#region	Constructor
		public pAttributeDateTime( )
		{
			InitializeComponent( );
		}
		#endregion Constructor


		#region Interface
		void IpAttribute.UpdateGui( AttributeColumn column )
		{
			disableEvents = true;
			try
			{
				this.column = column;
				label.Text = column.Title;
				toolTip.SetToolTip( label, column.Description );
				toolTip.SetToolTip( txValue, column.Description );
				toolTip.SetToolTip( txTime, column.Description );
				lUnit.Text = column.Unit;
			}
			finally
			{
				disableEvents = false;
			}
		}
		void IpAttribute.UpdateGuiData( IAuctionEditedItem auction )
		{
			disableEvents = true;
			try
			{
				this.auction = auction;
				DateTime date = (DateTime)StaticFunctions.ConvertValueFromString( auction.GetPropertyValue( column.AuctionFID ), typeof( DateTime ) );
				// A value earlier than the date picker's MinDate is replaced by today at midnight,
				// so the assignments below stay within the picker's range.
				if( date < txValue.MinDate ) date = System.DateTime.Now.Date;
				txValue.Value = date;
				txTime.Value = date;
			}
			finally
			{
				disableEvents = false;
			}
		}
		#endregion Interface


		#region Events
		private void txValue_ValueChanged( object sender, EventArgs e )
		{
			if( !disableEvents && auction != null )
			{
				// Only the hour and minute of txTime are used, so seconds are dropped: a time of
				// 14:35:20 is stored as 14:35.
				DateTime date = txValue.Value.Date.AddHours( txTime.Value.Hour ).AddMinutes( txTime.Value.Minute );

				
				auction.SetPropertyValue( column.AuctionFID, XmlFormatter.Format( date ) );
				
				if( Changed != null )
					Changed( this, EventArgs.Empty );
			}
		}
		#endregion Events
	}
}
