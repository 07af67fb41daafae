using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.OrdersSettings
{
	/// <summary>
	/// Orders (Quaretix.InShop.Designer.Modules.Orders): the content tree's Orders item shows the orders with the selected order's detail (its
	/// delivery address and its payment and delivery methods); the toolbar's state menu changes the selected
	/// order's state.
	/// </summary>
	[Collection("Designer")]
	public class OrdersTests
	{
		const int TREEITEM_ORDERS = 600000300;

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

		/// <summary>
		/// The Orders module opened from its tree item, with the seeded order (number 00001) selected in its grid; a
		/// test that changes the order's state gives the state it starts from.
		/// </summary>
		static BaseCodebook OpenSeededOrder(Designer designer, out Control module, EnumOrderState? start = null)
		{
			if (start != null)
			{
				Order order = designer.Infrastructure.BusinessCore.GetOrder(Convert.ToInt32(ShopDatabase.Scalar("SELECT [intIDOrder] FROM [dbo].[Order] WHERE [strDocumentNumber] = @number", new SqlParameter("@number", "00001"))));
				order.PrepareForUpdate();
				order.OrderState = (short)start;
				order.Save(false);
			}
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

		/// <summary>
		/// The seeded order's item in the document its detail's Zboží tab shows (rendered with its gradient images in
		/// the Designer's temporary folder). Mono's WebBrowser has no engine to hold the document, so it is read from
		/// the detail's renderer.
		/// </summary>
		[Fact]
		public void TheSeededOrdersItemIsRenderedInItsDetail()
		{
			using (Designer designer = new Designer(database))
			{
				Control module;
				OpenSeededOrder(designer, out module);
				Control detail = Descendants(module).Single(c => c.GetType().Name == "OrderDetail");
				object renderer = detail.GetType().GetField("renderer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(detail);
				string document = System.Net.WebUtility.HtmlDecode((string)renderer.GetType().GetProperty("InnerHTML").GetValue(renderer, null));
				Assert.Contains("NUZ-01", document);
				Assert.Contains("Zahradní nůžky", document);
			}
		}

		/// <summary>The new order is accepted from the toolbar's state menu: the state and the acceptance date are saved.</summary>
		[Fact]
		public void OrderStateChangeIsSaved()
		{
			using (Designer designer = new Designer(database))
			{
				Control module;
				BaseCodebook codebook = OpenSeededOrder(designer, out module, EnumOrderState.ISSUED);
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

		/// <summary>
		/// An order with no payment or delivery method (as the auction connector makes one) in its edit window: the
		/// delivery state's reset button is off, as its state list is.
		/// </summary>
		[Fact]
		public void OrderWithoutDeliveryMethodHasItsDeliveryResetOff()
		{
			using (Designer designer = new Designer(database))
			{
				Order order = designer.Infrastructure.BusinessCore.CreateNewOrder();
				order.PrefillValues();
				order.Currency = designer.Infrastructure.DefaultCurrency;
				order.Save();
				Control module = designer.Open(TREEITEM_ORDERS);
				BaseCodebook codebook = (BaseCodebook)module.GetType().GetProperty("OrdersCodebook").GetValue(module, null);
				codebook.DataGrid.ClearSelection();
				codebook.DataGrid.Rows[Enumerable.Range(0, codebook.DataCollection.Count).Single(r => ((Order)codebook.DataCollection[r]).IDOrder == order.IDOrder)].Selected = true;
				Designer.Pump();
				codebook.ToolStrip.Items["btnEdit"].PerformClick();
				Designer.Pump();
				MasterEditForm form = Application.OpenForms.OfType<MasterEditForm>().Single();
				using (form)
				{
					Button reset = Descendants(form.ClientUserControl).OfType<Button>().Single(b => b.Name == "btnResetDelivery");
					reset.PerformClick();
					Assert.False(reset.Enabled);
				}
			}
		}

		/// <summary>
		/// An order with a volume discount of 100 and other discounts of 30 (as an order taken over from the shop brings
		/// them) is saved with both, each in its own column.
		/// </summary>
		[Fact]
		public void OrderIsSavedWithItsVolumeDiscountAndItsOtherDiscounts()
		{
			using (Designer designer = new Designer(database))
			{
				Order order = designer.Infrastructure.BusinessCore.CreateNewOrder();
				order.PrefillValues();
				order.Currency = designer.Infrastructure.DefaultCurrency;
				order.VolumeDiscountValue = 100;
				order.OtherDiscountsValue = 30;
				order.Save();

				Assert.Equal(100.0, Convert.ToDouble(ShopDatabase.Scalar("SELECT [numVolumeDiscountValue] FROM [dbo].[Order] WHERE [intIDOrder] = @id", new SqlParameter("@id", order.IDOrder))));
				Assert.Equal(30.0, Convert.ToDouble(ShopDatabase.Scalar("SELECT [numOtherDiscountsValue] FROM [dbo].[Order] WHERE [intIDOrder] = @id", new SqlParameter("@id", order.IDOrder))));
			}
		}

		/// <summary>
		/// The toolbar's state menu names each of the nine states differently; an order set to Odeslaná (SHIPPED) shows
		/// that text in the list's Stav cell and in its detail.
		/// </summary>
		[Fact]
		public void ShippedOrderShowsItsOwnStateText()
		{
			using (Designer designer = new Designer(database))
			{
				Control module;
				BaseCodebook codebook = OpenSeededOrder(designer, out module, EnumOrderState.ISSUED);
				ToolStripItem[] states = codebook.ToolStrip.Items.OfType<ToolStripDropDownButton>()
					.SelectMany(b => b.DropDownItems.OfType<ToolStripItem>()).Where(i => i.Tag is EnumOrderState).ToArray();
				Assert.Equal(9, states.Select(i => i.Text).Distinct().Count());
				states.First(i => (EnumOrderState)i.Tag == EnumOrderState.SHIPPED).PerformClick();
				Designer.Pump();

				int column = codebook.DataGrid.GridDefinition.Columns.FindIndex(c => c.Name == "orderstate");
				int row = Enumerable.Range(0, codebook.DataCollection.Count).Single(r => ((Order)codebook.DataCollection[r]).DocumentNumber == "00001");
				Assert.Equal("Odeslaná", codebook.DataGrid.Rows[row].Cells[column].Value);
				Assert.Equal("Odeslaná", Text(module, "leStatus"));
			}
		}

		/// <summary>
		/// The selected order's state changed in its edit window ("Upravit položku"), OK: the detail shows the saved
		/// state, and the save logs no error of the list's row cache.
		/// </summary>
		[Fact]
		public void DetailShowsTheStateSavedInTheEditor()
		{
			using (Designer designer = new Designer(database))
			{
				Control module;
				BaseCodebook codebook = OpenSeededOrder(designer, out module, EnumOrderState.ISSUED);
				codebook.ToolStrip.Items["btnEdit"].PerformClick();
				Designer.Pump();
				MasterEditForm form = Application.OpenForms.OfType<MasterEditForm>().Single();
				Descendants(form.ClientUserControl).OfType<ComboBox>().Single(c => c.Name == "cbStatus").SelectedItem = EnumOrderState.REACTION;
				// OK asks whether to save the changes: "Ano"
				Timer answer = new Timer();
				answer.Interval = 100;
				answer.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
						((Button)dialog.Controls.Find("yesButton", true).Single()).PerformClick();
				};
				answer.Start();
				((Button)form.OKButton).PerformClick();
				answer.Stop();
				Designer.Pump();
				Assert.Equal("Vyjednávaná", Text(module, "leStatus"));
				Assert.DoesNotContain("RemoveItemFromGridCache", string.Concat(Directory.GetFiles(Path.Combine(ShopDatabase.WorkDir, "Log"), "*", SearchOption.AllDirectories).Select(File.ReadAllText)));
			}
		}

		/// <summary>
		/// The selected order printed from the toolbar's print menu with the order template (the print dialog: the
		/// selected rows): Quaretix.InShop.Designer.Printing fills the template with the order and its items, writes the document it previews to
		/// the user's PrintHelper.txt.
		/// </summary>
		[Fact]
		public void SelectedOrderIsPrintedWithItsNumberAndItems()
		{
			string printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrintHelper.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(printed));
			File.Delete(printed);
			using (Designer designer = new Designer(database))
			{
				Control module;
				BaseCodebook codebook = OpenSeededOrder(designer, out module);
				ToolStripItem print = codebook.ToolStrip.Items.OfType<ToolStripDropDownButton>()
					.SelectMany(b => b.DropDownItems.OfType<ToolStripItem>())
					.First(i => i.Tag is PrinterTemplate && ((PrinterTemplate)i.Tag).Name == "OrderBase");
				Timer dialog = new Timer();
				dialog.Interval = 100;
				dialog.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Text == "OrderBase").ToArray())
						((Button)form.AcceptButton).PerformClick();
				};
				dialog.Start();
				print.PerformClick();
				dialog.Stop();
				// the document is rendered in the background; the preview it then opens needs a browser engine this
				// Mono lacks: the user cancels the progress window before it (no message is handled meanwhile, so the
				// worker's end is only handled after the cancel)
				for (DateTime end = DateTime.Now.AddSeconds(30); !File.Exists(printed) && DateTime.Now < end; )
					System.Threading.Thread.Sleep(50);
				System.Threading.Thread.Sleep(500);
				Form progress = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "PrintForm");
				((Button)progress.CancelButton).PerformClick();
				for (DateTime end = DateTime.Now.AddSeconds(30); !progress.IsDisposed && DateTime.Now < end; )
					Designer.Pump();
				Assert.True(progress.IsDisposed);

				string document = File.ReadAllText(printed);
				Assert.Contains("Objednávka č. 00001", document);
				Assert.Contains("<td>NUZ-01</td><td>Zahradní nůžky</td><td>1&nbsp;ks</td>", document);
				Assert.Contains("jan.novak@example.com", document);
			}
		}

		/// <summary>
		/// A filter added with the list's filter editor ("Datum vytvoření" >= the date its box starts on, today, as a
		/// user who picks today leaves it; named and used at once, as the name query offers): today's order 00001 (the
		/// start data's, made with the database) is listed.
		/// </summary>
		[Fact]
		public void DateFilterMadeTodayListsTodaysOrders()
		{
			using (Designer designer = new Designer(database))
			{
				Control module;
				BaseCodebook codebook = OpenSeededOrder(designer, out module);
				Timer dialogs = new Timer();
				dialogs.Interval = 100;
				dialogs.Tick += delegate
				{
					foreach (Form edit in Application.OpenForms.OfType<Quaretix.InShop.Designer.FilterEdit>().Where(f => f.Visible && f.DialogResult == DialogResult.None).ToArray())
					{
						Quaretix.InShop.Designer.SettingControls.FilterConditionRow row = Descendants(edit).OfType<Quaretix.InShop.Designer.SettingControls.FilterConditionGrid>().Single().Rows[0];
						row.Constraints.SelectedItem = row.Constraints.Items.Cast<Quaretix.InShop.Designer.Constraint>().Single(c => c.ConstraintDescription == "Datum vytvoření");
						row.SearchOperators.SelectedItem = Quaretix.InShop.Designer.EnumSearchOperator.HIGHEREQUAL;
						edit.DialogResult = DialogResult.OK;
					}
					foreach (Form query in Application.OpenForms.OfType<Quaretix.InShop.Designer.GUI.Dialogs.InputQuery>().Where(f => f.Visible).ToArray())
						query.DialogResult = DialogResult.OK;
				};
				dialogs.Start();
				Descendants(codebook.FilterToolbarControl).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripButton>()).Single(b => b.Name == "tsbAddFilter").PerformClick();
				dialogs.Stop();
				Designer.Pump();

				Assert.Contains("00001", Enumerable.Range(0, codebook.DataCollection.Count).Select(i => ((Order)codebook.DataCollection[i]).DocumentNumber));
			}
		}
	}
}
