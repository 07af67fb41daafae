/*
 * Provides the edit page for one auction: four labelled fields and a multi-line description,
 * loaded from and stored back to the auction being edited. A new auction is built from the Product
 * property and the active category, and its description is filled from a template. The field
 * captions come from the auction provider's attribute columns. CheckData validates the entry
 * before StoreData writes it back.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Quaretix.InShop.BusinessLayer;
	using Quaretix.InShop.Designer.Codebooks;
	using Quaretix.InShop.Designer.GUI.Components;
	using Quaretix.InShop.Modules.Aukro;

	/// <summary>
	/// Editace aukce: nazev, pocet kusu, vyvolavaci cena, cena Kup ted a popis. Nova aukce vznika
	/// z produktu (Product) v kategorii vybrane ve stromu a jeji popis se vyplni sablonou.
	/// Popisky poli jsou nazvy parametru aukcniho serveru (AttributeColumn.Title).
	/// </summary>
	public class AuctionCodebookEdit : CodebookEditControl
	{
		private Product product;
		private AVLabeledEdit leTitle;
		private AVLabeledEdit leAmmount;
		private LabeledCurrencyEdit ceStartPrice;
		private LabeledCurrencyEdit ceBuyNowPrice;
		private TextBox txtDescription;

		public AuctionCodebookEdit()
		{
			// Rows 0 to 3 hold the title, the amount and two prices. The description box is placed
			// by hand on row 4, at 18 + 4 * ROW_HEIGHT, and is anchored on all sides so it grows
			// with the page.
			leTitle = AddTextField("leTitle", 0, 400);
			leAmmount = AddTextField("leAmmount", 1, 100);
			ceStartPrice = AddNumberField("ceStartPrice", 2, 120);
			ceBuyNowPrice = AddNumberField("ceBuyNowPrice", 3, 120);
			txtDescription = new TextBox();
			txtDescription.Name = "txtDescription";
			txtDescription.Multiline = true;
			txtDescription.ScrollBars = ScrollBars.Vertical;
			txtDescription.Location = new Point(FIELD_LEFT, 18 + 4 * ROW_HEIGHT);
			txtDescription.Size = new Size(400, 120);
			txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtDescription.TextChanged += new EventHandler(OnFieldChanged);
			Size = new Size(424, 340);
			Controls.Add(txtDescription);
		}

		/// <summary>
		/// Produkt, ze ktereho CreateNewItem udela novou aukci.
		/// </summary>
		public Product Product
		{
			get { return product; }
			set { product = value; }
		}

		public Auction ActualAuction
		{
			get { return ActualItem as Auction; }
		}

		public override void UpdateGUI()
		{
			AuctionProvider provider = InstanceInfo.Instance != null ? InstanceInfo.Instance.AuctionProvider : null;
			// With no instance, no provider or no column for a parameter, the caption is left
			// empty instead of failing.
			leTitle.LabelText = ParamTitle(provider, Auction.AUCTIONPARAM_TITLE);
			leAmmount.LabelText = ParamTitle(provider, Auction.AUCTIONPARAM_AMMOUNT);
			ceStartPrice.LabelText = ParamTitle(provider, Auction.AUCTIONPARAM_STARTPRICE);
			ceBuyNowPrice.LabelText = ParamTitle(provider, Auction.AUCTIONPARAM_BUYNOW);
		}

		private static string ParamTitle(AuctionProvider provider, int param)
		{
			AttributeColumn column = provider != null ? provider.GetAttributeColumn(param) : null;
			return column != null ? column.Title : string.Empty;
		}

		public override BaseBusinessObject CreateNewItem()
		{
			AuctionCategory category = InstanceInfo.Instance.ActiveCategory;
			// Without a Product set or an active category, no auction is made and null is
			// returned.
			if (product == null || category == null)
				return null;
			Auction auction = category.CreateNewAuction(product);
			AuctionsCodebook.UpdateDescriptionByTemplate(auction);
			return auction;
		}

		protected override void LoadData()
		{
			leTitle.Text = ActualAuction.Title;
			leAmmount.Text = ActualAuction.StartAmmount.ToString();
			ceStartPrice.Value = ActualAuction.StartPrice;
			ceBuyNowPrice.Value = ActualAuction.BuyNowPrice;
			txtDescription.Text = ActualAuction.Description;
		}

		protected override bool CheckData(bool showMessage)
		{
			int ammount;
			if (leTitle.Text.Trim().Length == 0)
				return RefuseEmpty(showMessage, leTitle, 742);
			// The amount must parse as a whole number above zero. "3" passes, while "0", "-2",
			// "2.5" and an empty field are refused. The prices are not checked.
			if (!int.TryParse(leAmmount.Text, out ammount) || ammount <= 0)
				return RefuseEmpty(showMessage, leAmmount, 1139);
			return true;
		}

		protected override void StoreData()
		{
			ActualAuction.Title = leTitle.Text.Trim();
			// int.Parse throws on any text that CheckData refuses, so this relies on CheckData
			// having passed. The title is stored trimmed and the description as typed.
			ActualAuction.StartAmmount = int.Parse(leAmmount.Text);
			ActualAuction.StartPrice = ceStartPrice.Value;
			ActualAuction.BuyNowPrice = ceBuyNowPrice.Value;
			ActualAuction.Description = txtDescription.Text;
		}

		public override string CurrentWindowText
		{
			// With no auction loaded, the window text is empty.
			get { return ActualAuction != null ? ActualAuction.Title : string.Empty; }
		}
	}
}
