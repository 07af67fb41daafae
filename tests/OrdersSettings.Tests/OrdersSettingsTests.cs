using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Xunit;

namespace InShop.Tests.OrdersSettings
{
	/// <summary>
	/// Settings (Quaretix.InShop.Designer.Modules.Settings): the order numbering page under the content tree's Orders item saves the order settings
	/// and the order number mask the next order's number is made by (Quaretix.InShop.Modules.OrderNumber).
	/// </summary>
	[Collection("Designer")]
	public class OrdersSettingsTests
	{
		const int TREEITEM_ORDERNUMBERS = 900120;

		readonly ShopDatabase database;

		public OrdersSettingsTests(ShopDatabase database)
		{
			this.database = database;
		}

		static IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				yield return control;
				foreach (Control child in Descendants(control))
					yield return child;
			}
		}

		static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				yield return item;
				if (item is ToolStripDropDownItem)
					foreach (ToolStripItem child in Items(((ToolStripDropDownItem)item).DropDownItems))
						yield return child;
			}
		}

		static ToolStripItem Item(Control module, string name)
		{
			return Descendants(module).OfType<ToolStrip>().SelectMany(s => Items(s.Items)).Single(i => i.Name == name);
		}

		static ToolStripItem SaveButton(Control module)
		{
			return Item(module, "btnSaveChanges");
		}

		/// <summary>A global order setting (the days an order stays open) typed on the page is saved and read back.</summary>
		[Fact]
		public void OrderSettingIsSavedAndReadBack()
		{
			using (Designer designer = new Designer(database))
			{
				Control module = designer.Open(TREEITEM_ORDERNUMBERS);
				Descendants(module).Single(c => c.Name == "leExpirationTime").Text = "14";
				ToolStripItem save = SaveButton(module);
				Assert.True(save.Enabled);
				save.PerformClick();

				GlobalSettSection settings = new GlobalSettSection(designer.Infrastructure.BusinessCore, "ORDERSETTINGS");
				Assert.Equal(14, Convert.ToInt32(settings.FindValue("GENERAL", "EXPIRATIONTIME")));
			}
		}

		/// <summary>A text added to the order number on the page is saved; the next order's number is the next counter followed by it.</summary>
		[Fact]
		public void NextOrderNumberFollowsTheSavedMask()
		{
			using (Designer designer = new Designer(database))
			{
				Control module = designer.Open(TREEITEM_ORDERNUMBERS);
				Item(module, "btnUserText").PerformClick();
				Descendants(module).OfType<TextBox>().Single(t => t.Name == "tbUserText").Text = "-E";
				SaveButton(module).PerformClick();

				BusinessCore core = designer.Infrastructure.BusinessCore;
				int last = Convert.ToInt32(ShopDatabase.Scalar("SELECT MAX([intDocumentCounter]) FROM [dbo].[Order]"));
				core.ReadOrdernumberClass();
				Order order = core.CreateNewOrder();
				order.Currency = designer.Infrastructure.DefaultCurrency;
				order.Save();

				Assert.Equal((last + 1).ToString("d5") + "-E", ShopDatabase.Scalar("SELECT [strDocumentNumber] FROM [dbo].[Order] WHERE [intIDOrder] = @id", new SqlParameter("@id", order.PrimaryKey)));
			}
		}
	}
}
