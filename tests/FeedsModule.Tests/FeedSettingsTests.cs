/*
 * Drives the XML feeds agenda through its controls the way a user would, then checks the result
 * against a fresh login. Each test opens a Designer host, finds the agenda's tree item by its
 * caption, opens it into the client panel and changes controls by name. Stored logs a separate
 * core in to read what was written, independently of the open agenda. The first test saves, closes
 * and reopens the agenda to see the saved values loaded back. The second checks that uploading
 * saves pending changes first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace InShop.Tests.FeedsModule
{
	/// <summary>
	/// The XML feeds agenda (Quaretix.InShop.Designer.Modules.XMLFeedsModule): its tree item, the shop's feed settings it shows and saves (XmlFeedSettings,
	/// read by whatever generates the feeds).
	/// </summary>
	[Collection("Designer")]
	public class FeedSettingsTests
	{
		/// <summary>
		/// Single throws when the caption is missing or appears twice, so a renamed or duplicated
		/// tree item fails here.
		/// </summary>
		static TreeItemInfo FeedsItem(Designer designer)
		{
			return designer.Manager.TreeItems.Items.Single(i => i.Text == "XML Feedy");
		}

		/// <summary>
		/// The search covers all nested controls; Single fails when the name is absent or used by
		/// more than one control.
		/// </summary>
		static T Find<T>(Control control, string name) where T : Control
		{
			return (T)control.Controls.Find(name, true).Single();
		}

		static ToolStripButton SaveButton(Control control)
		{
			// Items indexed by name gives null for an absent button, and the cast then passes that
			// null on to the caller.
			return (ToolStripButton)Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"];
		}

		static XmlFeedSettings Stored()
		{
			// This core and login are separate from the host's, so the values read here are the
			// stored ones rather than the agenda's in-memory state.
			BusinessCore core = Designer.NewCore();
			core.Login("admin", "demo");
			return core.XmlFeedSettings;
		}

		[Fact]
		public void SettingsChosenInTheAgendaAreSavedForTheShopAndShownWhenItOpensAgain()
		{
			using (Designer designer = new Designer())
			{
				TreeItemInfo item = FeedsItem(designer);
				// under the application settings, beside SEO and the search tools
				Assert.Equal(100001, item.ParentItemID);
				UserControl control = designer.Open(item);
				Assert.Same(designer.ClientPanel, control.Parent);
				Assert.Equal("Heureka.cz", Find<TabPage>(control, "tbHEUREKA").Text);
				// nothing to save yet: loading the stored values is no change
				Assert.False(SaveButton(control).Enabled);

				// Each change below counts as a pending edit. As the asserts after saving show,
				// index 2 of the title combo is stored as Text3 and index 2 of the pay combo as
				// Number2.
				Find<CheckBox>(control, "chbHidden").Checked = true;
				Find<RadioButton>(control, "rbName2UserText").Checked = true;
				Find<ComboBox>(control, "cbName2userTextNum").SelectedIndex = 2;
				Find<CheckBox>(control, "chbIncludeDepartment").Checked = false;
				Find<CheckBox>(control, "chbIncludeCategorization").Checked = true;
				Find<ComboBox>(control, "comboIncludeCategorization").SelectedIndex = 0;
				Find<CheckBox>(control, "chbSeznamCzPayClickNew").Checked = true;
				Find<CheckBox>(control, "chbSeznamCzPayClickTip").Checked = true;
				Find<ComboBox>(control, "cbHeurekaCzMaxPayValue").SelectedIndex = 2;
				Assert.True(SaveButton(control).Enabled);
				SaveButton(control).PerformClick();
				// A successful save disables the button again, meaning nothing is pending.
				Assert.False(SaveButton(control).Enabled);
			}

			XmlFeedSettings stored = Stored();
			Assert.True(stored.IncludeHidden);
			Assert.Equal("Text3", stored.TitleProperty);
			Assert.Equal("NEVER", stored.IncludeDepartmentCategory);
			Assert.Equal("ALWAYS", stored.IncludeCategorization);
			// The test does not rely on the order of the stored comma list, so the flags are
			// sorted before comparing.
			Assert.Equal(new[] { "New", "Tip" }, stored.ZboziczPayClickEnabled.Split(',').OrderBy(s => s));
			Assert.Equal("Number2", stored.HeurekaczPayClickValue);

			// A new host loads the agenda from the database, so every control must show the saved
			// value and nothing may be pending.
			using (Designer designer = new Designer())
			{
				UserControl control = designer.Open(FeedsItem(designer));
				Assert.True(Find<CheckBox>(control, "chbHidden").Checked);
				Assert.True(Find<RadioButton>(control, "rbName2UserText").Checked);
				Assert.Equal(2, Find<ComboBox>(control, "cbName2userTextNum").SelectedIndex);
				Assert.False(Find<CheckBox>(control, "chbIncludeDepartment").Checked);
				// With the department box unchecked, its combo stays disabled after loading.
				Assert.False(Find<ComboBox>(control, "comboIncludeDepartment").Enabled);
				Assert.True(Find<CheckBox>(control, "chbIncludeCategorization").Checked);
				Assert.Equal(0, Find<ComboBox>(control, "comboIncludeCategorization").SelectedIndex);
				// Flags were stored, so the flag-based option is selected; Sale was never checked
				// and stays off.
				Assert.True(Find<RadioButton>(control, "rbSeznamCzPayClickByFlag").Checked);
				Assert.True(Find<CheckBox>(control, "chbSeznamCzPayClickNew").Checked);
				Assert.True(Find<CheckBox>(control, "chbSeznamCzPayClickTip").Checked);
				Assert.False(Find<CheckBox>(control, "chbSeznamCzPayClickSale").Checked);
				Assert.Equal(2, Find<ComboBox>(control, "cbHeurekaCzMaxPayValue").SelectedIndex);
				Assert.False(SaveButton(control).Enabled);
			}
		}

		[Fact]
		public void PendingChangesAreSavedBeforeTheSettingsAreUploaded()
		{
			using (Designer designer = new Designer())
			{
				UserControl control = designer.Open(FeedsItem(designer));
				// Flipping the stored value makes this a real difference from the database.
				Find<CheckBox>(control, "chbPreparing").Checked = !Stored().IncludePreparing;
				bool preparing = Find<CheckBox>(control, "chbPreparing").Checked;

				ToolStripDropDownButton exchange = Find<ToolStrip>(control, "toolStrip1").Items.OfType<ToolStripDropDownButton>().Single();
				// Uploading with a change pending must save it first: the stored value then equals
				// the checkbox and the save button is disabled.
				exchange.DropDownItems["tsUploadAll"].PerformClick();

				Assert.Equal(preparing, Stored().IncludePreparing);
				Assert.False(SaveButton(control).Enabled);
			}
		}
	}
}
