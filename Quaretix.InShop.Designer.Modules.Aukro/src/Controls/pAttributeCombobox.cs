/*
 * Edits an auction item attribute as a single choice from the column's options in a drop-down
 * list. UpdateGui stores the column and fills the list. UpdateGuiData then selects the option
 * whose value matches the stored one. Choosing an option writes its Value string back and raises
 * Changed. The disableEvents flag keeps the selection made by UpdateGuiData from being written
 * back.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Misc.Xml;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Modules.Aukro;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	public partial class pAttributeCombobox : UserControl, IpAttribute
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
		public pAttributeCombobox( )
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
				this.toolTip.SetToolTip( this.label, column.Description );
				lUnit.Text = column.Unit;
				comboBox.Items.Clear( );
				for( int i=0;i<column.Options.Count;i++ ) {
					comboBox.Items.Add(column.Options[i]);
				}
			}
			finally
			{
				disableEvents = false;
			}
		}
		#endregion Interface

		#region Events
		private void bindAttribute_OnChange( object sender, EventArgs e )
		{
			if( Changed != null )
				Changed( sender, e );
		}
		#endregion Events

		void IpAttribute.UpdateGuiData( IAuctionEditedItem auction )
		{
			this.disableEvents = true;
			this.auction = auction;
			try
			{
				int AuctioValue = (int)StaticFunctions.ConvertValueFromString( auction.GetPropertyValue( column.AuctionFID ), typeof(int) );
		
				for( int i=0;i<this.comboBox.Items.Count;i++ ) {
					int item = (int)XmlFormatter.Parse( ((this.comboBox.Items[i]) as AttributeColumnOption).Value, typeof(int) );
					// Both sides are compared as integers and the first match wins; if no option
					// matches, the selection is left unchanged.
					if( item == AuctioValue )
					{
						this.comboBox.SelectedIndex = i;
						break;
					}
				}
			}
			finally
			{
				disableEvents = false;
			}
		}

		#region Events

		/// <summary>
		/// Each option is shown by its Description while the list item stays the
		/// AttributeColumnOption, so SelectedItem can be cast back to it.
		/// </summary>
		private void listBox_Format( object sender, ListControlConvertEventArgs e )
		{
			e.Value = ((e.ListItem) as AttributeColumnOption).Description;
		}

		private void comboBox_SelectedIndexChanged( object sender, EventArgs e )
		{
			if( !disableEvents && auction != null )
			{
				// The option's Value string is stored as it is, without the integer parse used
				// when reading.
				string value = ((comboBox.SelectedItem)as AttributeColumnOption).Value;
				
				auction.SetPropertyValue( column.AuctionFID, value  );
				
				if( Changed != null )
					Changed( this, EventArgs.Empty );
			}
		}
		#endregion Events
		
	}
}
