/*
 * Adds a surcharge through the extra pays codebook's edit form and checks the saved row directly
 * in the database. The group combo in the codebook's own toolbar picks the group before the add
 * form is created. A first save without an amount must raise a dialog containing "Zadejte", and a
 * second save, with the amount filled in, stores the surcharge.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Xunit;

namespace InShop.Tests.ToolModules
{
	/// <summary>
	/// Extra pays (Quaretix.InShop.Designer.Modules.ExtraPay): the surcharge codebook opened from its agenda tree item lists the surcharge groups; a
	/// surcharge without an amount is refused, with one it is saved into the selected group and read back.
	/// </summary>
	[Collection("Designer")]
	public class ExtraPayTests
	{
		static readonly Guid ExtraPayID = new Guid("{A1BD0C09-FC05-41B7-A0C1-0EC7B3316058}");

		[Fact]
		public void SurchargeIsSavedIntoItsGroupAndReadBack()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(ExtraPayID, 600000900);
				BaseCodebook codebook = designer.Module(ExtraPayID).ClientInstance.Controls.OfType<BaseCodebook>().Single();
				ToolStripComboBox groups = codebook.UserToolStrip.Items.OfType<ToolStripComboBox>().Single();
				Assert.Equal(new object[] { "Doprava", "Platba", "Příplatek 3", "Příplatek 4", "Příplatek 5" }, groups.Items.Cast<object>().ToArray());
				// Index 1 selects the second listed group, "Platba", into which the surcharge is
				// saved.
				groups.SelectedIndex = 1;

				MasterEditForm form = codebook.GetMasterEditFormForEdit(EditorModes.Add, 0);
				// The form is prepared by the codebook and shown, owned by the Designer's form,
				// before its fields are filled.
				codebook.PrepareMasterEditForm(form);
				UserControl edit = form.ClientUserControl;
				form.Show(designer.Form);
				Designer.Find<TextBox>(edit, "leDescription").Text = "Dobírka";
				Designer.Find<RadioButton>(edit, "rbAbsolute").Checked = true;
				((IMasterEditForm)form).Save();
				Assert.Contains(designer.Dialogs, d => d.Contains("Zadejte"));

				Designer.Find<LabeledCurrencyEdit>(edit, "ceWithoutVat").Value = 40;
				((IMasterEditForm)form).Save();
				form.ForceClose();

				using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
				using (IDataReader reader = db.ExecuteReader(CommandType.Text, "SELECT D.[intDiscountType], D.[numValue], D.[bitIsAbsolute] FROM [dbo].[Discount] D INNER JOIN [dbo].[ISObject] I ON I.[intIDISObject] = D.[intIDISObject] WHERE I.[strTextID] = @text",
					new SqlParameter("@text", "Dobírka")))
				{
					Assert.True(reader.Read());
					Assert.Equal(102, Convert.ToInt32(reader[0]));
					// The amount of 40 entered without VAT is stored negated, as -40, and the
					// absolute radio button sets bitIsAbsolute.
					Assert.Equal(-40m, Convert.ToDecimal(reader[1]));
					Assert.True(Convert.ToBoolean(reader[2]));
				}
			}
		}
	}
}
