/*
 * Read-only dialog that shows one auction deal as three lines of text. UpdateGui sets the
 * localized title and button text, and UpdateGuiData fills the text box. Neither is called by the
 * constructor, so callers run both before ShowDialog.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Quaretix.InShop.Modules.Aukro;

	/// <summary>
	/// Kontakt na kupujiciho obchodu: jeho prihlaseni a ID u aukcniho serveru, aukce, pocet a cena.
	/// </summary>
	public class ShowContactForm : Form
	{
		private TextBox txtContact;
		private Button btnClose;

		public ShowContactForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(340, 180);
			txtContact = new TextBox();
			txtContact.Name = "txtContact";
			txtContact.Multiline = true;
			txtContact.ReadOnly = true;
			txtContact.Location = new Point(8, 8);
			txtContact.Size = new Size(324, 130);
			btnClose = new Button();
			btnClose.Name = "btnClose";
			btnClose.Location = new Point(256, 146);
			// The one button returns OK and serves as both the accept and the cancel button, so
			// Enter and Escape also close the dialog.
			btnClose.DialogResult = DialogResult.OK;
			Controls.Add(txtContact);
			Controls.Add(btnClose);
			AcceptButton = btnClose;
			CancelButton = btnClose;
		}

		public void UpdateGui()
		{
			Text = InstanceInfo.Infrastructure.LanguageManager.GetString(eStringID.AgendTreeItem3Name);
			btnClose.Text = "OK";
		}

		public void UpdateGuiData(AuctionDeal deal)
		{
			// A null deal leaves the previous text in place.
			if (deal == null)
				return;
			Auction auction = deal.Auction;
			// Price is shown as stored, not recomputed. Count 2, UnitPrice 150 and Price 300 give
			// a last line of 2 x 150.00 = 300.00 in an English culture, and a deal without an
			// auction gives an empty second line.
			txtContact.Text = string.Format("{0} ({1})\r\n{2}\r\n{3} x {4:N2} = {5:N2}",
				deal.ObjectDescription, deal.BuyerAukroID, auction != null ? auction.Title : string.Empty,
				deal.Count, deal.UnitPrice, deal.Price);
		}
	}
}
