using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Xunit;

namespace InShop.Tests.ToolModules
{
	/// <summary>
	/// Heureka (Quaretix.InShop.Designer.Modules.Heureka): the shop-wide conversion and cart settings edited in the module's agenda and saved into the
	/// Heureka tag, read back by the cart reader; an enabled delivery without a Heureka type is refused.
	/// </summary>
	[Collection("Designer")]
	public class HeurekaTests
	{
		static readonly Guid HeurekaID = new Guid("{3C9E1B64-7A2F-4E0D-9B58-6F1D2C8A4E73}");
		const int TreeItem = 21170;

		/// <summary>The stored shop-wide value of a property of the Heureka tag.</summary>
		static object Stored(string property)
		{
			using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
				return db.ExecuteScalar(CommandType.Text, "SELECT V.[strValue] FROM [dbo].[TagPropertiesValues] V INNER JOIN [dbo].[TagProperties] P ON P.[intIDTagProperties] = V.[intIDTagProperties] WHERE P.[strName] = @name",
					new SqlParameter("@name", property));
		}

		static void Save(Control control)
		{
			((ToolStrip)Designer.Find<ToolStrip>(control, "tsStrip")).Items["btnSaveChanges"].PerformClick();
		}

		/// <summary>A delivery and a payment method of the shop, made through the business layer once.</summary>
		static void ShopMethods(Designer designer)
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			if (core.GetDeliveryMethods(false).FindByUniqueID("PICKUP") == null)
			{
				// the name in the active language, as a new text of the stored object
				DeliveryMethod delivery = core.CreateDeliveryMethod();
				delivery.ISObject.ExternalID = "PICKUP";
				delivery.Save();
				delivery.AddLanguageAttrs(core.ActiveLanguage).Name = "Osobní odběr";
				delivery.Save();
				PaymentMethod payment = core.CreatePaymentMethod();
				payment.ISObject.ExternalID = "CASH";
				payment.Save();
				payment.AddLanguageAttrs(core.ActiveLanguage).Name = "Hotově";
				payment.Save();
			}
		}

		static DataGridViewRow Row(Control control, string grid, string name)
		{
			foreach (DataGridViewRow row in Designer.Find<DataGridView>(control, grid).Rows)
				if ((string)row.Cells[1].Value == name)
					return row;
			throw new InvalidOperationException(name + " is not in " + grid);
		}

		[Fact]
		public void SettingsAreSavedAndTheCartReaderReadsThem()
		{
			using (Designer designer = new Designer())
			{
				ShopMethods(designer);
				designer.ShowTreeItem(HeurekaID, TreeItem);
				UserControl control = designer.Module(HeurekaID).ClientInstance;
				Assert.Equal("Povolit Heureka Košík", Designer.Find<CheckBox>(control, "chbHeurekaCartEnabled").Text);

				Designer.Find<CheckBox>(control, "chbConversionEnabled").Checked = true;
				Designer.Find<TextBox>(control, "txConversionKey").Text = "CONV-KEY-1";
				Designer.Find<CheckBox>(control, "chbHeurekaCartEnabled").Checked = true;
				Designer.Find<TextBox>(control, "txHeurekaCartKey").Text = "CART-KEY-1";
				// the pickup bound to Heureka's personal pickup (1), cash to its cash on delivery (2)
				DataGridViewRow delivery = Row(control, "dgvDelivery", "Osobní odběr");
				delivery.Cells["colDeliveryEnabled"].Value = true;
				delivery.Cells["colDeliveryHeurekaType"].Value = "1";
				DataGridViewRow payment = Row(control, "dgvPayments", "Hotově");
				payment.Cells["colPaymentEnabled"].Value = true;
				payment.Cells["colPaymentHeurekaType"].Value = "2";
				// Heureka's first order state is the shop's accepted order
				DataGridViewRow state = Designer.Find<DataGridView>(control, "dgvStates").Rows[0];
				state.Cells["colStateEnabled"].Value = true;
				state.Cells["colOrderState"].Value = (int)EnumOrderState.ACCEPTED;
				Save(control);

				Assert.Empty(designer.Dialogs);
				Assert.Equal("CONV-KEY-1", Stored("ConversionKey"));
				Assert.Equal("True", Stored("ConversionEnabled"));
				// what the shop reads: HeurekaCartReader over the layout module
				dynamic cart = designer.ModuleType(HeurekaID, "Quaretix.InShop.Designer.Modules.Heureka.HeurekaCartReader")
					.GetMethod("LoadHeurekaInfrastructure").Invoke(null, new object[] { designer.Layout() });
				Assert.Equal("CART-KEY-1", (string)cart.Key);
				Assert.True((bool)cart.CartEnabled);
				dynamic pickup = cart.FindDeliveryBinding("PICKUP");
				Assert.True((bool)pickup.Enabled);
				Assert.Equal("1", (string)pickup.HeurekaType);
				Assert.Equal("1", (string)cart.FindOrderBinding((int)EnumOrderState.ACCEPTED, pickup).HeurekaState);
			}
		}

		[Fact]
		public void AnEnabledDeliveryWithoutAHeurekaTypeIsRefused()
		{
			using (Designer designer = new Designer())
			{
				ShopMethods(designer);
				designer.ShowTreeItem(HeurekaID, TreeItem);
				UserControl control = designer.Module(HeurekaID).ClientInstance;
				Designer.Find<CheckBox>(control, "chbHeurekaCartEnabled").Checked = true;
				Designer.Find<TextBox>(control, "txHeurekaCartKey").Text = "REFUSED-KEY";
				DataGridViewRow delivery = Row(control, "dgvDelivery", "Osobní odběr");
				delivery.Cells["colDeliveryEnabled"].Value = true;
				delivery.Cells["colDeliveryHeurekaType"].Value = "";
				Save(control);

				Assert.Contains(designer.Dialogs, d => d.Contains("Povolená doprava inShopu musí mít přiřazen typ dopravy Heureka"));
				Assert.NotEqual("REFUSED-KEY", Stored("CartKey"));
				// closing the Designer: the unsaved changes are dropped
				designer.OnModal(form =>
				{
					form.DialogResult = DialogResult.No;
					return true;
				});
			}
		}
	}
}
