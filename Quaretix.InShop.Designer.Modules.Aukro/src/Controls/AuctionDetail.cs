/*
 * Shows one auction's title, prices, dates, amount and read-only description beside a column of
 * four icons. ShowAuctionInfo fills the labels and shows unset prices and dates as blank. A click
 * on any icon is passed on through EditProductProperty, with the clicked picture box as sender.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro.Controls
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Quaretix.InShop.Designer.Modules;
	using Quaretix.InShop.Modules.Aukro;

	/// <summary>
	/// Detail pane under the auctions grid: the chosen auction's main values and the icons
	/// (picEditCommonProperties, picEditAuctionState, picEditDescription, picEditPicture) that open
	/// its edit pages through EditProductProperty.
	/// </summary>
	public class AuctionDetail : UserControl
	{
		private DesignerInfrastructure infrastructure;
		private Label lblTitle;
		private Label lblInfo;
		private TextBox txtDescription;
		private FlowLayoutPanel icons;

		public event EventHandler EditProductProperty;

		public AuctionDetail()
		{
			lblTitle = new Label();
			lblTitle.Dock = DockStyle.Top;
			lblTitle.Font = new Font(Font, FontStyle.Bold);
			lblTitle.Name = "lblTitle";
			lblInfo = new Label();
			lblInfo.Dock = DockStyle.Top;
			lblInfo.Height = 48;
			lblInfo.Name = "lblInfo";
			txtDescription = new TextBox();
			txtDescription.Dock = DockStyle.Fill;
			txtDescription.Multiline = true;
			txtDescription.ReadOnly = true;
			txtDescription.ScrollBars = ScrollBars.Vertical;
			txtDescription.Name = "txtDescription";
			icons = new FlowLayoutPanel();
			icons.Dock = DockStyle.Left;
			icons.Width = 28;
			icons.FlowDirection = FlowDirection.TopDown;
			// All four icons share one image and one handler, so a subscriber can tell them apart
			// only by the sender's Name.
			foreach (string name in new string[] { "picEditCommonProperties", "picEditAuctionState", "picEditDescription", "picEditPicture" })
			{
				PictureBox pic = new PictureBox();
				pic.Name = name;
				pic.Size = new Size(24, 24);
				pic.Image = Properties.Resources.aukro32x32;
				pic.SizeMode = PictureBoxSizeMode.Zoom;
				pic.Cursor = Cursors.Hand;
				pic.Click += new EventHandler(pic_Click);
				icons.Controls.Add(pic);
			}
			// Add order matters for docking because the last added control is docked first. The
			// icons take the left strip, the two labels stack at the top, and the description
			// fills what is left.
			Controls.Add(txtDescription);
			Controls.Add(lblInfo);
			Controls.Add(lblTitle);
			Controls.Add(icons);
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set { infrastructure = value; }
		}

		public void ShowAuctionInfo(Auction auction)
		{
			lblTitle.Text = auction.Title;
			// Example: prices 100, 150 and 200, a begin and end date, and amount 3 give three
			// lines. The first has the three prices joined by " / ", the second the two dates
			// joined by " - ", and the third the 3.
			lblInfo.Text = string.Format("{0} / {1} / {2}\r\n{3} - {4}\r\n{5}",
				Shown(auction.StartPrice), Shown(auction.PriceAct), Shown(auction.BuyNowPrice), Shown(auction.BeginDate), Shown(auction.End), auction.StartAmmount);
			txtDescription.Text = auction.Description;
		}

		/// <summary>A value as the pane shows it: an unset one (Int32.MinValue, DateTime.MinValue) as nothing.</summary>
		private static string Shown(double price)
		{
			return price == Int32.MinValue ? string.Empty : price.ToString("N2");
		}

		private static string Shown(DateTime date)
		{
			return date == DateTime.MinValue ? string.Empty : date.ToString();
		}

		private void pic_Click(object sender, EventArgs e)
		{
			if (EditProductProperty != null)
				EditProductProperty(sender, e);
		}
	}
}
