/*
 * Edits an integer attribute of an auction item as a list of checkboxes, one per option. UpdateGui
 * must run first to store the column and fill the list. UpdateGuiData then reads the stored value
 * and checks the matching options. When the user checks an item, the sum of the checked option
 * values is written back and Changed is raised. The disableEvents flag keeps checking done in code
 * from being written back.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules.Aukro;


namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	public partial class pAttributeCheckListbox : UserControl, IpAttribute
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
		public pAttributeCheckListbox( )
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
				label.Text = column.Title;
				this.toolTip.SetToolTip( this.label, column.Description );
				lUnit.Text = column.Unit;
				listBox.Items.Clear( );
				for( int i=0;i<column.Options.Count;i++ ) {
					listBox.Items.Add(column.Options[i]);
				}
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
				int AuctioValue = (int)StaticFunctions.ConvertValueFromString( auction.GetPropertyValue( column.AuctionFID ), typeof(int) );
		
				for( int i=0;i<this.listBox.Items.Count;i++ ) {
					int item = (int)XmlFormatter.Parse( ((this.listBox.Items[i]) as AttributeColumnOption).Value, typeof(int) );
					// An option is checked when every one of its bits is in the stored value: with
					// 5 stored, option 4 gives 4|5 = 5 and is checked, while option 2 gives 7 and
					// is not.
					bool chk = (item | AuctioValue) == AuctioValue;
					this.listBox.SetItemChecked( i, chk );
				}
			}
			finally
			{
				disableEvents = false;
			}
		}
		#endregion Interface

		#region Events
		private void listBox_Format( object sender, ListControlConvertEventArgs e )
		{
			e.Value = (e.ListItem as AttributeColumnOption).Description;
		}

		/// <summary>
		/// ItemCheck fires before the new state is applied, so the changed item's state comes from
		/// e.NewValue and not from GetItemChecked. Example: with options 1, 2 and 4 and only 1
		/// checked, checking 4 stores 5.
		/// </summary>
		private void listBox_ItemCheck( object sender, ItemCheckEventArgs e )
		{
			if( !disableEvents && auction != null )
			{
				int value = 0;
				for( int i = 0;i<this.listBox.Items.Count;i++ )
				{
					if( i == e.Index )
					{
						if( e.NewValue == CheckState.Checked )
							value += (int)XmlFormatter.Parse( (this.listBox.Items[i] as AttributeColumnOption).Value, typeof( int ) );
					}
					else
					{
						if( this.listBox.GetItemChecked( i ) )
							value += (int)XmlFormatter.Parse( (this.listBox.Items[i] as AttributeColumnOption).Value, typeof( int ) );
					}
				}
				auction.SetPropertyValue( column.AuctionFID, value.ToString( ) );
				
				if( Changed != null )
					Changed( this, EventArgs.Empty );
			}
		}
		#endregion Events
	}
}
