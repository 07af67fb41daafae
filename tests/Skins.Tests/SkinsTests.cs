/*
 * xUnit tests that drive the skins module through the Designer fixture, as a user would. Each test
 * builds its own Designer over the shared database of the "Designer" collection and opens the
 * module from its tree item. It queues handlers for the modal dialogs that a click will raise,
 * then clicks toolbar items or buttons. It checks the result in the module's controls, in the
 * database through LayoutModule, or in a second Designer that reopens the module after saving.
 * Nothing is cleaned up between tests, so skins and schemata cloned by one test stay in the
 * database for the later ones, and parallel runs are turned off for the assembly.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.Skins
{
	/// <summary>
	/// The skins module (LayoutModuleConfigSkins) opened from its agenda tree item: the skins of the shop, a skin cloned and deleted from
	/// the toolbar, a CSS value saved and read back, the CSS exported to a file.
	/// </summary>
	[Collection("Designer")]
	public class SkinsTests
	{
		static readonly Guid SkinsID = new Guid("{4DA283AF-F7F1-4445-868B-40DFC243E9EF}");
		const int SkinsTreeItem = 600100100;

		/// <summary>
		/// The module draws itself into ClientPanel, which the Designer hands out for layouts other
		/// than WindowsForm and ModalForm, so Single throws unless it added exactly one control.
		/// </summary>
		static Control Open(Designer designer)
		{
			designer.ShowTreeItem(SkinsID, SkinsTreeItem);
			return designer.ClientPanel.Controls.Cast<Control>().Single();
		}

		/// <summary>
		/// Every list item must be a Skin, or the cast throws; the names come back in list order,
		/// so they can be compared with the order the database gives.
		/// </summary>
		static string[] Listed(Control module)
		{
			return Designer.Find<ListBox>(module, "lbSkins").Items.Cast<Skin>().Select(s => s.ISObject.TextID).ToArray();
		}

		/// <summary>
		/// Items[button] looks the item up by name; PerformClick runs the handler at once, so any
		/// dialog it opens meets only the handlers queued before the call.
		/// </summary>
		static void Click(Control module, string strip, string button)
		{
			Designer.Find<ToolStrip>(module, strip).Items[button].PerformClick();
		}

		/// <summary>
		/// Returning true marks the dialog as handled, so the guard neither records it in Dialogs
		/// nor cancels it.
		/// </summary>
		static Func<Form, bool> Answer(DialogResult result)
		{
			return form => { form.DialogResult = result; return true; };
		}

		/// <summary>
		/// The dialog must hold exactly one control named labeledEdit, which gets the text before
		/// the dialog is confirmed with OK.
		/// </summary>
		static Func<Form, bool> Enter(string text)
		{
			return form =>
			{
				form.Controls.Find("labeledEdit", true).Single().Text = text;
				form.DialogResult = DialogResult.OK;
				return true;
			};
		}

		/// <summary>
		/// Depth-first and parent before child; the file dialogs are searched by control type and
		/// text, because their controls have no known names.
		/// </summary>
		static System.Collections.Generic.IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in All(child))
					yield return grandChild;
			}
		}

		/// <summary>
		/// The module's public CurrentCssParser is read by reflection; values set on it stay in
		/// memory until btnSave stores them.
		/// </summary>
		static EnhCSSParser Css(Control module)
		{
			return (EnhCSSParser)module.GetType().GetProperty("CurrentCssParser").GetValue(module, null);
		}

		[Fact]
		public void TheModuleListsTheSkinsOfTheShop()
		{
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				// The reference list comes straight from the database, and the module must show
				// exactly it, in the same order.
				string[] stored = designer.Layout().GetAllSkins().Cast<Skin>().Select(s => s.ISObject.TextID).ToArray();
				Assert.NotEmpty(stored);
				Assert.All(stored, name => Assert.False(string.IsNullOrEmpty(name)));
				Assert.Equal(stored, Listed(module));
				// An empty Dialogs means no dialog came up that lacked a queued handler.
				Assert.Empty(designer.Dialogs);
			}
		}

		[Fact]
		public void AClonedSkinIsListed()
		{
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				// Cloning raises two dialogs in turn: a Yes confirmation and then the name entry;
				// the queue hands them out in that order.
				designer.OnModal(Answer(DialogResult.Yes), Enter("Zimni skin"));
				Click(module, "toolStrip2", "tsCloneSkin");
				Assert.Empty(designer.Dialogs);
				// The name typed as "Zimni skin" is listed as "Zimni_skin", with the space turned
				// into an underscore.
				Assert.Contains("Zimni_skin", Listed(module));
				Assert.Contains("Zimni_skin", designer.Layout().GetAllSkins().Cast<Skin>().Select(s => s.ISObject.TextID));
			}
		}

		[Fact]
		public void ADeletedSkinLeavesTheListButABuiltInOneStays()
		{
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				ListBox skins = Designer.Find<ListBox>(module, "lbSkins");
				// The first listed skin is taken as a built-in one; one dialog is expected and
				// answered OK, and the skin must still be listed afterwards.
				string builtIn = Listed(module)[0];
				designer.OnModal(Answer(DialogResult.OK));
				Click(module, "toolStrip2", "tsDeleteSkin");
				Assert.Contains(builtIn, Listed(module));

				designer.OnModal(Answer(DialogResult.Yes), Enter("Letni"));
				Click(module, "toolStrip2", "tsCloneSkin");
				// IndexOf gives -1 if the clone is not listed, which would leave nothing selected.
				skins.SelectedIndex = Array.IndexOf(Listed(module), "Letni");
				// Deleting a cloned skin asks for one Yes confirmation.
				designer.OnModal(Answer(DialogResult.Yes));
				Click(module, "toolStrip2", "tsDeleteSkin");
				Assert.Empty(designer.Dialogs);
				Assert.DoesNotContain("Letni", Listed(module));
				Assert.DoesNotContain("Letni", designer.Layout().GetAllSkins().Cast<Skin>().Select(s => s.ISObject.TextID));
			}
		}

		[Fact]
		public void AClonedSkinWithoutAUsageConditionIsNotInTheProfile()
		{
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				designer.OnModal(Answer(DialogResult.Yes), Enter("Jarni skin"));
				Click(module, "toolStrip2", "tsCloneSkin");
				Assert.Empty(designer.Dialogs);
				Profile profile = (Profile)designer.Infrastructure.BusinessCore.ActiveProfile;
				// The profile's default skin belongs to the profile, while a fresh clone with no
				// usage condition does not.
				Assert.True(designer.Layout().GetDefaultSkin(profile).IsInProfile(profile));
				Assert.False(designer.Layout().GetAllSkins().Cast<Skin>().Single(s => s.ISObject.TextID == "Jarni_skin").IsInProfile(profile));
			}
		}

		[Fact]
		public void ACssValueOfAClonedSchemaIsSavedAndReadBack()
		{
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				designer.OnModal(Answer(DialogResult.Yes), Enter("Modre"));
				// Unlike the skin actions, schema cloning sits on a plain Button, so no ToolStrip
				// lookup is needed.
				Designer.Find<Button>(module, "tsCloneSchema").PerformClick();
				// The new schema becomes the selected one, and its directory is the entered name,
				// compared here in lower case.
				Assert.Equal("modre", ((Schema)Designer.Find<ComboBox>(module, "cbSchemata").SelectedItem).Directory.ToLower());
				Css(module).SetElementData("body", "color", "#123456");
				Click(module, "toolStrip1", "btnSave");
				Assert.Empty(designer.Dialogs);
			}
			// The first Designer has been disposed, so this value is read back from what was
			// stored, not from the earlier parser in memory.
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				Assert.Equal("modre", ((Schema)Designer.Find<ComboBox>(module, "cbSchemata").SelectedItem).Directory.ToLower());
				Assert.Equal("#123456", Css(module).GetElementData("body", "color"));
			}
		}

		[Fact]
		public void TheCssIsExportedToAFile()
		{
			// A fixed file name is deleted first, so that an export left by an earlier run cannot
			// satisfy the final check.
			string file = Path.Combine(Path.GetTempPath(), "InShopSkinsTests-export.css");
			File.Delete(file);
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				Css(module).SetElementData("h1", "color", "#654321");
				designer.OnModal(form =>
				{
					// the save dialog: the file name typed in and the dialog confirmed
					All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					// The save dialog is filled through its editable combo box, and its Save
					// button is found by its text with the mnemonic ampersand removed.
					All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
					return true;
				});
				Click(module, "toolStrip1", "btnExportCss");
				Assert.Empty(designer.Dialogs);
			}
			// The file is checked only after the Designer has been disposed.
			Assert.Contains("#654321", File.ReadAllText(file));
		}

		[Fact]
		public void TheDefaultSchemaOffersItsElementsAndColoursAndASavedColourLandsInTheFileTheShopLinks()
		{
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				ComboBox schemata = Designer.Find<ComboBox>(module, "cbSchemata");
				// Single throws unless exactly one schema has the directory "default".
				schemata.SelectedItem = schemata.Items.Cast<Schema>().Single(s => s.Directory == "default");
				// the settings tree of the shipped templates' parts and the schema's colours
				Assert.Equal(new[] { "Stránka", "Hlavička", "Levý panel", "Hlavní část", "Patička" },
					Designer.Find<TreeView>(module, "tvLevels").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
				// The colour variables are kept in the private field _colorVariables; each entry
				// is read through its CssValue property by reflection.
				System.Collections.IEnumerable colours = (System.Collections.IEnumerable)module.GetType().GetField("_colorVariables", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
				Assert.Equal(new[] { "@text", "@header", "@headertext" }, colours.Cast<object>().Select(c => (string)c.GetType().GetProperty("CssValue").GetValue(c, null)).ToArray());

				// the built-in schema is cloned for the skin's own colours, whose elements "Výchozí CSS" can reset
				Assert.False(Designer.Find<Button>(module, "btnSetDefaultCss").Enabled);
				designer.OnModal(Answer(DialogResult.Yes), Enter("Cervene"));
				Designer.Find<Button>(module, "tsCloneSchema").PerformClick();
				Assert.True(Designer.Find<Button>(module, "btnSetDefaultCss").Enabled);
				Css(module).SetElementData("#header", "background-color", "#aa0000");
				Click(module, "toolStrip1", "btnSave");
				Assert.Empty(designer.Dialogs);
			}
			using (Designer designer = new Designer())
			{
				// the shop links the default schema's style sheet and after it the skin's own (~/layout/schemata/<directory>/schema.css),
				// which holds the colour
				LayoutInfo page = new LayoutInfo();
				// SetSchemaPath fills both style sheet paths of the page for the Default skin: the
				// built-in schema's sheet and the skin's own one.
				LayoutModule.SetSchemaPath(designer.Layout().GetAllSkins().Cast<Skin>().Single(s => s.ISObject.TextID == "Default"), page);
				Assert.Equal("~/layout/schemata/default/schema.css", page.OriginalSchemaPath);
				Assert.Equal("~/layout/schemata/cervene/schema.css", page.SchemaPath.ToLower());
				// The stored sheet is looked up by level 4 and a sub-level equal to the string
				// hash code of the path below ~/layout/schemata/, here cervene/schema.css, keeping
				// the case that SchemaPath has.
				byte[] file = (byte[])designer.Infrastructure.DbEngine.ExecuteScalar(CommandType.Text, "SELECT blobData FROM DSG_SQLFS_File WHERE intLevelID = 4 AND intSubLevelID = @file",
					new SqlParameter("@file", page.SchemaPath.Substring("~/layout/schemata/".Length).GetHashCode()));
				// The pattern allows any whitespace around the brace, so only the selector and the
				// declaration have to match.
				Assert.Matches("#header\\s*{\\s*background-color: #aa0000;", Encoding.UTF8.GetString(file));
			}
		}
	

		/// <summary>
		/// Flattens the tree parent first, so a setting can be found by its text at any depth.
		/// </summary>
		static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in Nodes(node.Nodes))
					yield return child;
			}
		}

		[Fact]
		public void TheFontFamilyEditorAddsAWebFontThroughTheWizardAndTheValueIsSavedAndReadBack()
		{
			// a style sheet whose settings tree offers the body's font-family, imported into a schema of its own
			string file = Path.Combine(Path.GetTempPath(), "InShopSkinsTests-fonts.css");
			// The leading comment holds the XML that the import reads as the settings tree: a
			// level "Texty" whose element "Pismo" edits font-family of body.
			File.WriteAllText(file, "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css><levels><level name=\"Texty\"><elements>"
				+ "<element name=\"Pismo\" mode=\"1\" stylename=\"body\" elementname=\"font-family\" /></elements></level></levels></css>*/\r\n"
				+ "body { color: #111111; }\r\n");
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				designer.OnModal(Answer(DialogResult.Yes), Enter("Pisma"));
				// A schema of its own is cloned first, so the import goes into it.
				Designer.Find<Button>(module, "tsCloneSchema").PerformClick();
				designer.OnModal(form =>
				{
					All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
					return true;
				});
				Click(module, "toolStrip1", "btnImportCss");
				TreeView levels = Designer.Find<TreeView>(module, "tvLevels");
				// Selecting the node shows the editor for that setting, with the btnAddFont button
				// used below.
				levels.SelectedNode = Nodes(levels.Nodes).Single(n => n.Text == "Pismo");

				designer.OnModal(form =>
				{
					// page 1: a web font and its address; page 2: its alternatives; Next on the last page finishes
					((RadioButton)form.Controls.Find("rbWebFont", true).Single()).Checked = true;
					form.Controls.Find("eFamilyName", true).Single().Text = "Lobster";
					form.Controls.Find("eUrl", true).Single().Text = "http://fonts.googleapis.com/css?family=Lobster";
					Button next = (Button)form.Controls.Find("btnNext", true).Single();
					next.PerformClick();
					form.Controls.Find("eFamilies", true).Single().Text = "Georgia, serif";
					next.PerformClick();
					// The handler reports the dialog as handled only if the wizard closed with OK;
					// otherwise the guard records it and cancels it, and the empty-Dialogs check
					// fails.
					return form.DialogResult == DialogResult.OK;
				});
				Designer.Find<Button>(module, "btnAddFont").PerformClick();
				Click(module, "toolStrip1", "btnSave");
				Assert.Empty(designer.Dialogs);
			}
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				Assert.Equal("pisma", ((Schema)Designer.Find<ComboBox>(module, "cbSchemata").SelectedItem).Directory.ToLower());
				// The web font comes first and its alternatives follow, joined with ", ".
				Assert.Equal("Lobster, Georgia, serif", Css(module).GetElementData("body", "font-family"));
			}
		}

		[Fact]
		public void AMarginOfThreeValuesIsShownAndAChangedTopKeepsTheOtherSides()
		{
			// a style sheet whose settings tree offers the body's margin, written in its three-value form (top, sides, bottom)
			string file = Path.Combine(Path.GetTempPath(), "InShopSkinsTests-margin.css");
			// The three values mean top 10px, left and right 5px, bottom 20px.
			File.WriteAllText(file, "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css><levels><level name=\"Okraje\"><elements>"
				+ "<element name=\"Okraj\" mode=\"1\" stylename=\"body\" elementname=\"margin\" /></elements></level></levels></css>*/\r\n"
				+ "body { margin: 10px 5px 20px; }\r\n");
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				designer.OnModal(Answer(DialogResult.Yes), Enter("Okraje"));
				Designer.Find<Button>(module, "tsCloneSchema").PerformClick();
				designer.OnModal(form =>
				{
					All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
					return true;
				});
				Click(module, "toolStrip1", "btnImportCss");
				TreeView levels = Designer.Find<TreeView>(module, "tvLevels");
				levels.SelectedNode = Nodes(levels.Nodes).Single(n => n.Text == "Okraj");

				// the user enters a new top margin; the sides and the bottom stay as the style sheet has them
				TextBox top = Designer.Find<TextBox>(Designer.Find<Control>(module, "Margin"), "ceValue");
				// The editor's Value property takes a double, so it is set by reflection to 12.
				top.GetType().GetProperty("Value").SetValue(top, 12d, null);
				Click(module, "toolStrip1", "btnSave");
				Assert.Empty(designer.Dialogs);
			}
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				Assert.Equal("okraje", ((Schema)Designer.Find<ComboBox>(module, "cbSchemata").SelectedItem).Directory.ToLower());
				// Saving writes the four-value form: the new top 12px, right 5px and bottom 20px
				// as they were, and left 5px taken from the sides.
				Assert.Equal("12px 5px 20px 5px", Css(module).GetElementData("body", "margin"));
			}
		}

		[Fact]
		public void APaddingOfOneSideNotYetSetIsSavedWhenAValueIsEntered()
		{
			// a style sheet whose settings tree offers the body's left padding, which it does not set yet
			string file = Path.Combine(Path.GetTempPath(), "InShopSkinsTests-padding.css");
			// The element's name, with its leading dash, is used as it stands; the sheet itself
			// sets no padding at all.
			File.WriteAllText(file, "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css><levels><level name=\"Odsazeni\"><elements>"
				+ "<element name=\"Vlevo\" mode=\"1\" stylename=\"body\" elementname=\"-padding-left\" /></elements></level></levels></css>*/\r\n"
				+ "body { color: #222222; }\r\n");
			using (Designer designer = new Designer())
			{
				Control module = Open(designer);
				designer.OnModal(Answer(DialogResult.Yes), Enter("Odsazeni"));
				Designer.Find<Button>(module, "tsCloneSchema").PerformClick();
				designer.OnModal(form =>
				{
					All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
					return true;
				});
				Click(module, "toolStrip1", "btnImportCss");
				// The imported sheet is saved before any value is entered, so the padding is added
				// to a stored sheet that lacks it.
				Click(module, "toolStrip1", "btnSave");
				TreeView levels = Designer.Find<TreeView>(module, "tvLevels");
				levels.SelectedNode = Nodes(levels.Nodes).Single(n => n.Text == "Vlevo");

				TextBox left = Designer.Find<TextBox>(Designer.Find<Control>(module, "Padding"), "ceValue");
				left.GetType().GetProperty("Value").SetValue(left, 4d, null);
				Click(module, "toolStrip1", "btnSave");
				Assert.Empty(designer.Dialogs);
				// The value is read from the parser of the same Designer, right after saving.
				Assert.Equal("4px", Css(module).GetElementData("body", "-padding-left"));
			}
		}
	}
}
