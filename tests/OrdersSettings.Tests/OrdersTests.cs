using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Xunit;

namespace InShop.Tests.OrdersSettings
{
	/// <summary>
	/// Orders (083): the content tree's Orders item shows the orders with the selected order's detail (its
	/// delivery address and its payment and delivery methods); the toolbar's state menu changes the selected
	/// order's state.
	/// </summary>
	[Collection("Designer")]
	public class OrdersTests
	{
		const int TREEITEM_ORDERS = 600000300;
		const string ORDERS_MODULE_ID = "bd1e444f-3e8f-4637-88df-8acca26e8de9";

		readonly ShopDatabase database;

		public OrdersTests(ShopDatabase database)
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

		static string Text(Control module, string name)
		{
			return Descendants(module).Single(c => c.Name == name).Text;
		}

		/// <summary>The Orders module opened from its tree item, with the seeded order (number 00001) selected in its grid.</summary>
		static BaseCodebook OpenSeededOrder(Designer designer, out Control module)
		{
			// The user has switched the list's date filter off (the codebook's saved placement properties):
			// all orders are listed. (The SQL Server stand-in can't yet read the filter's ODBC date literals.)
			string section = "FormPlacement.OrdersCodebook." + ORDERS_MODULE_ID;
			foreach (KeyValuePair<string, bool> property in new Dictionary<string, bool> {
				{ "FilterToolbarControl.DateToolbar.WasUserChange", true }, { "FilterToolbarControl.DateToolbar.IsFilterActive", false } })
				designer.Infrastructure.SQLConfig.WriteValue(section, string.Format("Property.{0}_{1}_{2}", property.Key, Environment.MachineName, Environment.UserName), property.Value);
			module = designer.Open(TREEITEM_ORDERS);
			BaseCodebook codebook = (BaseCodebook)module.GetType().GetProperty("OrdersCodebook").GetValue(module, null);
			int row = -1;
			for (int i = 0; i < codebook.DataCollection.Count; i++)
				if (((Order)codebook.DataCollection[i]).DocumentNumber == "00001")
					row = i;
			Assert.True(row >= 0);
			Assert.True(codebook.DataGrid.Rows.Count >= 1);
			codebook.DataGrid.ClearSelection();
			codebook.DataGrid.Rows[row].Selected = true;
			Designer.Pump();
			return codebook;
		}

		[Fact]
		public void GridShowsTheSeededOrderWithItsDetail()
		{
			using (Designer designer = new Designer(database))
			{
				Control module;
				OpenSeededOrder(designer, out module);

				Assert.Contains("jan.novak@example.com", Text(module, "tbDeliveryAddress"));
				Assert.Equal("Bankovní převod", Text(module, "lePayment"));
				Assert.Equal("Česká pošta", Text(module, "leDeliveryMethod"));
			}
		}

		/// <summary>The new order is accepted from the toolbar's state menu: the state and the acceptance date are saved.</summary>
		[Fact]
		public void OrderStateChangeIsSaved()
		{
			using (Designer designer = new Designer(database))
			{
				Control module;
				BaseCodebook codebook = OpenSeededOrder(designer, out module);
				ToolStripItem accept = codebook.ToolStrip.Items.OfType<ToolStripDropDownButton>()
					.SelectMany(b => b.DropDownItems.OfType<ToolStripItem>())
					.First(i => i.Tag is EnumOrderState && (EnumOrderState)i.Tag == EnumOrderState.ACCEPTED);
				accept.PerformClick();
				Designer.Pump();

				SqlParameter number = new SqlParameter("@number", "00001");
				Assert.Equal((int)EnumOrderState.ACCEPTED, Convert.ToInt32(ShopDatabase.Scalar("SELECT [intOrderState] FROM [dbo].[Order] WHERE [strDocumentNumber] = @number", number)));
				Assert.NotEqual(DBNull.Value, ShopDatabase.Scalar("SELECT [datAcceptedOn] FROM [dbo].[Order] WHERE [strDocumentNumber] = @number", new SqlParameter("@number", "00001")));
			}
		}
	}
}
