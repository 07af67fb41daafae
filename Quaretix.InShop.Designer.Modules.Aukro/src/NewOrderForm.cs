/*
 * Lists the chosen deals and, on OK, builds one order from every deal that has none yet, then
 * links those deals to it. UpdateGuiData must supply the deals before OK can do anything.
 * CreatedOrder holds the result once the dialog closes with OK.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Quaretix.InShop.BusinessLayer;
	using Quaretix.InShop.Designer.Codebooks;
	using Quaretix.InShop.Modules.Aukro;

	/// <summary>
	/// Rucni vytvoreni objednavky z vybranych obchodu, ktere se nepodarilo zpracovat automaticky:
	/// jedna objednavka, za kazdy obchod bez objednavky jedna polozka (produkt aukce, pocet, cena),
	/// obchody pak objednavku nesou.
	/// </summary>
	public class NewOrderForm : Form
	{
		/// <summary>
		/// Starts empty, so calling CreateOrder before UpdateGuiData finds nothing and returns
		/// null.
		/// </summary>
		private List<AuctionDeal> deals = new List<AuctionDeal>();
		private ListBox lstDeals;
		private Button btnOK;
		private Button btnCancel;
		private Order createdOrder;

		public NewOrderForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(400, 220);
			lstDeals = new ListBox();
			lstDeals.Name = "lstDeals";
			lstDeals.Location = new Point(8, 8);
			lstDeals.Size = new Size(384, 170);
			btnOK = new Button();
			btnOK.Name = "btnOK";
			btnOK.Location = new Point(236, 188);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel = new Button();
			btnCancel.Name = "btnCancel";
			btnCancel.Location = new Point(318, 188);
			// Cancel closes the form through its DialogResult. OK has none, so the form stays open
			// until btnOK_Click sets DialogResult after a successful save.
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(lstDeals);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		public Order CreatedOrder
		{
			get { return createdOrder; }
		}

		public void UpdateGui()
		{
			Text = InstanceInfo.Infrastructure.LanguageManager.GetString(eStringID.AgendTreeItem3Name);
			btnOK.Text = "OK";
			btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
		}

		public void UpdateGuiData(List<AuctionDeal> deals)
		{
			// The caller's list is kept, not copied. OK is enabled by any deal, even one that
			// already has an order.
			this.deals = deals;
			lstDeals.Items.Clear();
			foreach (AuctionDeal deal in deals)
				lstDeals.Items.Add(string.Format("{0}: {1} x {2:N2}", deal.ObjectDescription, deal.Count, deal.UnitPrice));
			btnOK.Enabled = deals.Count > 0;
		}

		/// <summary>
		/// Vytvori objednavku z obchodu bez objednavky; zadny takovy obchod objednavku nevytvori.
		/// </summary>
		public Order CreateOrder()
		{
			BusinessCore core = InstanceInfo.Infrastructure.BusinessCore;
			Order order = null;
			foreach (AuctionDeal deal in deals)
			{
				// Example: with deals whose IDOrder is 5, 0 and 0, the first is skipped. The
				// second sets the order's provider, transaction and comment, and the second and
				// third each add one item.
				if (deal.IDOrder > 0)
					continue;
				if (order == null)
				{
					order = core.CreateNewOrder();
					order.AuctionProvider = deal.Provider;
					order.IDAuctionTransaction = deal.DealAukroID;
					order.Comment = string.Format("{0}: {1}", deal.Provider.Name, deal.ObjectDescription);
				}
				OrderedProduct item = order.AddNewOrderedProduct();
				item.Product = deal.Auction.Product;
				item.Pieces = deal.Count;
				item.PiecePriceWithVAT = deal.UnitPrice;
			}
			if (order == null)
				return null;
			// The order is saved before any deal points to it. If every deal already had an order,
			// nothing is saved and null is returned.
			order.Save();
			foreach (AuctionDeal deal in deals)
			{
				if (deal.IDOrder > 0)
					continue;
				deal.Order = order;
				deal.Save();
			}
			return order;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				createdOrder = CreateOrder();
				// DialogResult becomes OK even when CreateOrder returned null. On an exception,
				// the error is logged and shown, and the form stays open.
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
