using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace InShop.Tests.CodebookModules
{
	/// <summary>
	/// Discounts (Quaretix.InShop.Designer.Modules.Discounts): the shop's volume discount tiers (from a price, up to a price, percent) in a grid,
	/// edited in place and saved together.
	/// </summary>
	[Collection("Designer")]
	public class DiscountsTests
	{
		const int VolumeDiscounts = 600000800;
		readonly ShopDatabase database;

		public DiscountsTests(ShopDatabase database)
		{
			this.database = database;
		}

		static readonly MethodInfo OnCellParsing = typeof(DataGridView).GetMethod("OnCellParsing", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>
		/// Types a value into a cell as the user does: the cell's edit, then leaving it. The framework's grid
		/// hands the typed text to CellParsing when the edit is committed; Mono's DataGridView never raises
		/// CellParsing, so that step is taken here as the framework takes it.
		/// </summary>
		static void Type(DataGridView grid, int row, int column, string text)
		{
			grid.CurrentCell = grid[column, row];
			Assert.True(grid.BeginEdit(false));
			grid.EditingControl.Text = text;
			OnCellParsing.Invoke(grid, new object[] { new DataGridViewCellParsingEventArgs(row, column, text, typeof(string), grid[column, row].InheritedStyle) });
			Assert.True(grid.EndEdit());
			Designer.Pump();
		}

		[Fact]
		public void TiersAddedAndEditedAreSavedAsVolumeDiscounts()
		{
			using (Designer designer = new Designer(database))
			{
				Assert.Equal("Množstevní slevy", designer.TreeItem(VolumeDiscounts).Text);
				UserControl module = designer.Open(VolumeDiscounts);
				DataGridView grid = Designer.Find<DataGridView>(module, "dgDiscounts");
				ToolStrip strip = Designer.Find<ToolStrip>(module, "toolStrip1");
				ToolStripItem add = strip.Items["btnAdd"], save = strip.Items["btnSaveChanges"];
				Assert.Equal(new[] { "Od částky", "Do částky", "Sleva (%)" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
				Assert.Equal(0, grid.RowCount);
				Assert.False(save.Enabled);

				// the first tier is open-ended; a new one takes over the open end, the tiers stay continuous
				add.PerformClick();
				Type(grid, 0, 2, "5");
				add.PerformClick();
				Type(grid, 0, 1, "1000");
				Type(grid, 1, 2, "150");
				Assert.Equal(2, grid.RowCount);
				Assert.Equal("neomezeně", grid[1, 1].Value);
				Assert.Equal("100%", grid[2, 1].Value);
				Assert.True(save.Enabled);

				save.PerformClick();
				Assert.False(save.Enabled);
			}

			Assert.Equal(2, (int)ShopDatabase.Scalar("SELECT COUNT(*) FROM Discount D INNER JOIN ISObject I ON I.intIDISObject = D.intIDISObject WHERE I.bitIsDeleted = 0 AND D.intDiscountType = 5"));
			Assert.Equal(5.0, (double)ShopDatabase.Scalar("SELECT numValue FROM Discount WHERE intDiscountType = 5 AND numMinimumPrice = 0 AND numMaximumPrice = 1000"));
			Assert.Equal(100.0, (double)ShopDatabase.Scalar("SELECT numValue FROM Discount WHERE intDiscountType = 5 AND numMinimumPrice = 1000"));

			// the saved tiers are what the module shows next time
			using (Designer designer = new Designer(database))
			{
				DataGridView grid = Designer.Find<DataGridView>(designer.Open(VolumeDiscounts), "dgDiscounts");
				Assert.Equal(2, grid.RowCount);
				Assert.Equal("5%", grid[2, 0].Value);
			}
		}

		[Fact]
		public void ADecimalDiscountIsReadInTheRegionalFormatWhenTheUILanguageDiffers()
		{
			// regional format German (decimal comma, '.' groups thousands), user interface English (decimal point)
			System.Threading.Thread thread = System.Threading.Thread.CurrentThread;
			System.Globalization.CultureInfo culture = thread.CurrentCulture, uiCulture = thread.CurrentUICulture;
			try
			{
				using (Designer designer = new Designer(database))
				{
					UserControl module = designer.Open(VolumeDiscounts);
					DataGridView grid = Designer.Find<DataGridView>(module, "dgDiscounts");
					Designer.Find<ToolStrip>(module, "toolStrip1").Items["btnAdd"].PerformClick();
					thread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
					thread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
					Type(grid, grid.RowCount - 1, 2, "12.5");
					Assert.Equal(12.5.ToString() + "%", grid[2, grid.RowCount - 1].Value);
				}
			}
			finally
			{
				thread.CurrentCulture = culture;
				thread.CurrentUICulture = uiCulture;
			}
		}
	}
}
