/*
 * Edits a free-text attribute of an auction item in a labelled text box. UpdateGui stores the
 * column and sets the label, tooltip and unit. UpdateGuiData then loads the stored string into the
 * box.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	public partial class pAttributeString : UserControl, IpAttribute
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
		public pAttributeString( )
		{
			InitializeComponent( );
		}
		#endregion Constructor
		#region interface
		void IpAttribute.UpdateGui( AttributeColumn column )
		{
			disableEvents = true;
			try
			{
				this.column = column;
				this.txValue.LabelText = column.Title;
				this.toolTip.SetToolTip( this.txValue, column.Description );
				this.lUnit.Text = column.Unit;
			}
			finally
			{
				disableEvents = false;
			}
		}
		void IpAttribute.UpdateGuiData( IAuctionEditedItem auction )
		{
			disableEvents = true;
			this.auction = auction;
			try
			{
				this.txValue.Text = auction.GetPropertyValue( column.AuctionFID );
			}
			finally
			{
				disableEvents = false;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Every text change, each keystroke included, writes the whole text back to the auction
		/// item and raises Changed. Loading the text in UpdateGuiData is skipped through
		/// disableEvents.
		/// </summary>
		private void txValue_TextChanged( object sender, EventArgs e )
		{
			if( !disableEvents && auction != null )
			{
				auction.SetPropertyValue( column.AuctionFID, txValue.Text  );
				
				if( Changed != null )
					Changed( this, EventArgs.Empty );
			}
		}
		#endregion Events
		
	}
}
