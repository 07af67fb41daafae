/*
 * A user control that edits one integer auction attribute as a set of bit flags in a checked list.
 * UpdateGui must run first: it stores the column, sets the label, tooltip and unit, and fills the
 * list with the column's options. UpdateGuiData then reads the auction's value and checks every
 * option whose flag shares a bit with it. When the user toggles an item, the value is rebuilt from
 * the checked options, written back to the auction, and Changed is raised.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Xml;

namespace Quaretix.InShop.Designer.Modules.Aukro.Controls {
  public partial class pAttributeRadioboxList: UserControl, IpAttribute {

    // Fields
    // ------
    AttributeColumn column = null;
    IAuctionEditedItem auction = null;
    /// <summary>
    /// Set while either update method fills or checks items, so those programmatic changes are not
    /// written back to the auction.
    /// </summary>
    private bool disableEvents = false;

    // Events
    // ------
    public event EventHandler Changed;

    // Constructor
    // ------------
    public pAttributeRadioboxList() {
      InitializeComponent();
    }

    // IpAttribute Members
    // ----------------------
    void IpAttribute.UpdateGui(AttributeColumn column) {
      disableEvents = true;
      try{
        this.column = column;
        this.label.Text = column.Title;
        this.toolTip.SetToolTip(this.label, column.Description);
        this.lUnit.Text = column.Unit;

        listBox.Items.Clear();
        for (int i = 0; i < column.Options.Count; i++) {
          listBox.Items.Add(column.Options[i]);
        }
      }
      finally {
        disableEvents = false;
      }
    }

    void IpAttribute.UpdateGuiData(IAuctionEditedItem auction) {
      disableEvents = true;
      this.auction = auction;
      try {
        // Relies on column from UpdateGui having been set. For example, a stored 6 checks an
        // option with value 4 (4 & 6 = 4), and leaves an option with value 1 unchecked.
        int parameter = (int)StaticFunctions.ConvertValueFromString(auction.GetPropertyValue(column.AuctionFID), typeof(int));

        for (int i = 0; i < listBox.Items.Count; i++) {
          int flag = (int)XmlFormatter.Parse((listBox.Items[i] as AttributeColumnOption).Value, typeof(int));
          bool check = (flag & parameter) != 0;
          listBox.SetItemChecked(i, check);
        }
      }
      finally{
        disableEvents = false;
      }
    }

    // listBox
    private void listBox_Format(object sender, ListControlConvertEventArgs e) {
      e.Value = (e.ListItem as AttributeColumnOption).Description;
    }

    private void listBox_ItemCheck(object sender, ItemCheckEventArgs e) {
      // Until UpdateGuiData has supplied an auction, user clicks only change the list.
      if ((!disableEvents) && (auction != null)) {
        int result = 0;
        for (int i=0; i < listBox.Items.Count; i++) {
          // ItemCheck fires before the state changes, so the toggled item uses e.NewValue while
          // every other item uses its current state.
          bool isChecked = (i == e.Index) ? (e.NewValue == CheckState.Checked) : listBox.GetItemChecked(i);
          if (isChecked) {
            // Checked options with values 1 and 4 give 5, which is written back as the decimal
            // string "5".
            result += (int)XmlFormatter.Parse((listBox.Items[i] as AttributeColumnOption).Value, typeof(int));
          }
        }
        auction.SetPropertyValue(column.AuctionFID, result.ToString());
        if (Changed != null) Changed(this, EventArgs.Empty);
      }
    }
  }
}
