/*
 * Opens the configuration parameters, shop texts, discussion settings and customer communication
 * modules through the Designer harness. Each test finds controls by name, clicks or edits them,
 * and answers modal dialogs with handlers registered through OnModal before the click that opens
 * them. Results are read back through the active profile's layout tags, UserText objects, or
 * direct SQL against the shop database through DBEngine. The assembly attribute turns off parallel
 * test runs, and each test creates and disposes its own Designer. After each action that could
 * raise one, designer.Dialogs is asserted empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules.Discussions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.LayoutConfig
{
	/// <summary>
	/// The configuration parameters (LayoutModuleConfigTagProperties), the shop texts (LayoutModuleConfigTexts), the discussion settings (Quaretix.InShop.Designer.Modules.DiscussionModule) and the customer
	/// communication (Quaretix.InShop.Designer.Modules.CustomerCommunication) opened from their agenda tree items, an edit saved and read back as the shop reads it.
	/// </summary>
	[Collection("Designer")]
	public class LayoutConfigTests
	{
		/// <summary>
		/// Module IDs: each is passed to ShowTreeItem together with a tree item number, and to
		/// Module to get the control that is shown.
		/// </summary>
		static readonly Guid TagPropertiesID = new Guid("{44F601FF-0086-4025-BF10-96305F1D8D6F}");
		static readonly Guid TextsID = new Guid("{B3E1F6A2-7C48-4D19-9E25-6A0F3C8D5B71}");
		static readonly Guid DiscussionsID = new Guid("{6E2B9C41-5A07-4F3D-8B16-C4D0E7A29F53}");
		static readonly Guid CustomerCommunicationID = new Guid("{0D47A8E3-91C2-4B65-A3F8-5E1B7C2D9046}");

		/// <summary>The stored text of a user text in the profile's default language (Czech).</summary>
		static object[] StoredText(string identifier)
		{
			// Reads the language text joined to its user text, and through its language to the
			// ISObject whose external ID is 'CS'. Only the first row is read; it gives the text
			// and the use flag as a bool, or null when no row matches.
			using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
			using (IDataReader reader = db.ExecuteReader(CommandType.Text,
				"SELECT L.[strText], L.[bitUseUserText] FROM [dbo].[LAY_UserLanguageText] L INNER JOIN [dbo].[LAY_UserText] U ON U.[intIDUserText] = L.[intIDUserText] "
				+ "INNER JOIN [dbo].[Language] LA ON LA.[intIDLanguage] = L.[intIDLanguage] INNER JOIN [dbo].[ISObject] ISO ON ISO.[intIDISObject] = LA.[intIDISObject] "
				+ "WHERE U.[strUserTextIdentifier] = @identifier AND ISO.[strExternalID] = N'CS'", new SqlParameter("@identifier", identifier)))
				return reader.Read() ? new object[] { reader.GetValue(0), Convert.ToBoolean(reader.GetValue(1)) } : null;
		}

		static TreeNode Node(TreeNodeCollection nodes, string text)
		{
			// Flattens the top-level nodes and their direct children only; deeper nodes are not
			// searched.
			TreeNode[] all = nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).ToArray();
			// Exactly one node must carry the text. On failure, the message lists every node text
			// searched.
			Assert.True(all.Count(n => n.Text == text) == 1, text + " not once in: " + string.Join(", ", all.Select(n => n.Text)));
			return all.Single(n => n.Text == text);
		}

		/// <summary>A configuration value of the active profile as the business layer reads it.</summary>
		static object TagValue(Designer designer, string tag, string property)
		{
			// GetTagValue is what the shop reads. When the profile has no value of its own, it
			// gives the default, as the later test on the reset property shows.
			return designer.Layout().GetTag(tag).GetTagValue(property);
		}

		static void Click(Control control, string strip, string button)
		{
			// A missing toolstrip item makes Items[button] null, and the call then throws.
			Designer.Find<ToolStrip>(control, strip).Items[button].PerformClick();
		}

		[Fact]
		public void ATagPropertyOfAGroupIsChangedInItsDialogAndTheShopReadsIt()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(TagPropertiesID, 600100200);
				UserControl control = designer.Module(TagPropertiesID).ClientInstance;
				TreeView tags = Designer.Find<TreeView>(control, "tvTags");
				// the shop's tag groups, by their Czech names
				Assert.Equal(new[] { "Nastavení obchodu", "OpenSearch a RSS", "Sociální sítě", "Služby Heureka", "Google E-komerce", "E-mailová komunikace obchodu", "Diskuse k výrobkům",
					"Formuláře pro dotazy zákazníků", "Rozesílání novinek", "Obecná nastavení" }, tags.Nodes.Cast<TreeNode>().Select(n => n.Text));
				// Selecting the node fills dgProps with that tag's properties: column 0 holds the
				// description and column 2 the shown value.
				tags.SelectedNode = Node(tags.Nodes, "Dotaz na výrobek");
				Assert.Equal("Formuláře pro dotazy zákazníků", tags.SelectedNode.Parent.Text);
				DataGridView grid = Designer.Find<DataGridView>(control, "dgProps");
				Assert.Equal("Zobrazit formulář", grid.Rows[0].Cells[0].Value);
				Assert.Equal("Ano", grid.Rows[0].Cells[2].Value);

				// the "…" cell opens the value's dialog: a yes/no choice for a boolean property
				designer.OnModal(dialog =>
				{
					ComboBox values = Designer.Find<ComboBox>(dialog, "cbValues");
					// The boolean property's combo box holds bool items, so false is selected as a
					// value, not as text.
					values.SelectedItem = false;
					dialog.DialogResult = DialogResult.OK;
					return true;
				});
				// DataGridView has no public way to click a cell. The protected OnCellClick is
				// invoked by reflection on column 3 of row 0 to raise CellClick and open the
				// dialog.
				typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(grid, new object[] { new DataGridViewCellEventArgs(3, 0) });

				Assert.Empty(designer.Dialogs);
				// The new value shows in the grid as "Ne", and the layout reads it as false.
				Assert.Equal("Ne", grid.Rows[0].Cells[2].Value);
				Assert.Equal(false, TagValue(designer, "ProductQueryForm", "Enabled"));

				// the dialog's default button drops the profile's own value: the default applies again
				designer.OnModal(dialog =>
				{
					// The dialog reopens with the value saved by the previous step.
					Assert.Equal(false, Designer.Find<ComboBox>(dialog, "cbValues").SelectedItem);
					Designer.Find<Button>(dialog, "btnDefault").PerformClick();
					dialog.DialogResult = DialogResult.OK;
					return true;
				});
				typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(grid, new object[] { new DataGridViewCellEventArgs(3, 0) });

				Assert.Empty(designer.Dialogs);
				Assert.Equal("Ano", grid.Rows[0].Cells[2].Value);
				// After btnDefault, the property's own TagValue is null, while GetTagValue reports
				// the default true.
				Assert.Null(designer.Layout().GetTag("ProductQueryForm").GetTagProperty("Enabled").TagValue);
				Assert.Equal(true, TagValue(designer, "ProductQueryForm", "Enabled"));
			}
		}

		/// <summary>The shop's basic tags (page head, product lists) are listed under their group and a setting of theirs is saved.</summary>
		[Fact]
		public void TheShopsBasicTagsAreListedAndTheirSettingIsSaved()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(TagPropertiesID, 600100200);
				UserControl control = designer.Module(TagPropertiesID).ClientInstance;
				TreeView tags = Designer.Find<TreeView>(control, "tvTags");
				Assert.Equal("Nastavení obchodu", Node(tags.Nodes, "Základní nastavení stránek").Parent.Text);
				tags.SelectedNode = Node(tags.Nodes, "Seznamy výrobků");
				Assert.Equal("Nastavení obchodu", tags.SelectedNode.Parent.Text);

				// the product lists' view and ordering, each chosen from the values the shop knows: the price list, by catalogue number
				string[][] offered = new string[2][];
				string[] chosen = { "Ceník", "Katalogové číslo" };
				for (int row = 0; row < 2; row++)
				{
					// The for variable row is shared by every pass, but the handler runs inside
					// the same pass's cell click, so it reads that pass's row.
					designer.OnModal(dialog =>
					{
						ComboBox values = Designer.Find<ComboBox>(dialog, "cbValues");
						offered[row] = values.Items.Cast<string>().ToArray();
						values.SelectedItem = chosen[row];
						dialog.DialogResult = DialogResult.OK;
						return true;
					});
					typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(Designer.Find<DataGridView>(control, "dgProps"), new object[] { new DataGridViewCellEventArgs(3, row) });
				}

				Assert.Empty(designer.Dialogs);
				// Row 0 offered two views and row 1 offered four orderings; these are the captions
				// the dialog listed.
				Assert.Equal(new[] { "Katalog", "Ceník" }, offered[0]);
				Assert.Equal(new[] { "Název", "Název výrobku", "Katalogové číslo", "Datum přidání" }, offered[1]);
				// The shown captions are stored as other values: "Ceník" as "pricelist", and
				// "Katalogové číslo" as "ProductCatalogueNumber".
				Assert.Equal("pricelist", TagValue(designer, "Basic1", "InitialTemplate"));
				Assert.Equal("ProductCatalogueNumber", TagValue(designer, "Basic1", "ImplicitOrdering"));
			}
		}

		/// <summary>Each property of the shop's tag groups is shown with its Czech description, not its name.</summary>
		[Fact]
		public void EveryTagPropertyOfTheGroupsShowsItsDescription()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(TagPropertiesID, 600100200);
				UserControl control = designer.Module(TagPropertiesID).ClientInstance;
				TreeView tags = Designer.Find<TreeView>(control, "tvTags");
				DataGridView grid = Designer.Find<DataGridView>(control, "dgProps");
				List<string> shown = new List<string>(), undescribed = new List<string>();
				// Every tag under every group is selected in turn, and each grid row is checked.
				foreach (TreeNode tag in tags.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()))
				{
					tags.SelectedNode = tag;
					foreach (DataGridViewRow row in grid.Rows)
					{
						// row.Tag carries the property, so its Name can be compared with the
						// description shown in column 0.
						string name = ((TagProperties)row.Tag).Name, description = (string)row.Cells[0].Value;
						shown.Add(name);
						// A description that is empty or equal to the name counts as missing and
						// is recorded as "tag: name".
						if (string.IsNullOrEmpty(description) || description == name)
							undescribed.Add(tag.Text + ": " + name);
					}
				}
				// Finding one known property shows the loop saw rows, so the empty check below
				// cannot pass on an empty grid.
				Assert.Contains("OpenSearch_Enabled", shown);
				Assert.Empty(undescribed);
			}
		}

		[Fact]
		public void AnotherModuleOpensATagOfAGroupInItsOwnWindow()
		{
			using (Designer designer = new Designer())
			{
				string[] shown = null;
				designer.OnModal(form =>
				{
					DataGridView grid = Designer.Find<DataGridView>(form, "dgProps");
					// Records the window title, the selected tag's text and the first row's
					// description of the form opened by the call below.
					shown = new[] { form.Text, Designer.Find<TreeView>(form, "tvTags").SelectedNode.Text, (string)grid.Rows[0].Cells[0].Value };
					form.DialogResult = DialogResult.OK;
					return true;
				});
				// as the languages codebook asks for its group's parameters
				designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(TagPropertiesID, "ShowTagControlForm",
					"CustomerCommunication", "BetterPriceForm", "Lepší cena");

				Assert.Empty(designer.Dialogs);
				Assert.Equal(new[] { "Lepší cena", "Nalezená lepší cena", "Zobrazit formulář" }, shown);
			}
		}

		[Fact]
		public void AShopTextIsEditedAndSavedForTheLanguage()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(TextsID, 600100300);
				UserControl control = designer.Module(TextsID).ClientInstance;
				TreeView texts = Designer.Find<TreeView>(control, "tvTexts");
				// each text group once, under its name
				Assert.Equal(new[] { "Diskuse", "Formuláře zákazníků", "Rozesílání novinek", "Odběr novinek", "Obchod", "Výrobky", "Ankety", "Hlášení" },
					texts.Nodes.Cast<TreeNode>().Select(n => n.Text));
				texts.SelectedNode = Node(texts.Nodes, "Neplatný e-mail");
				Assert.Equal("Diskuse", texts.SelectedNode.Parent.Text);

				// Checking cbUseText and typing the text is expected to enable btnUpdateText,
				// which the test asserts before clicking it.
				Designer.Find<CheckBox>(control, "cbUseText").Checked = true;
				Designer.Find<TextBox>(control, "tbText").Text = "Adresa {0} není platná.";
				Button update = Designer.Find<Button>(control, "btnUpdateText");
				Assert.True(update.Enabled);
				update.PerformClick();

				Assert.Empty(designer.Dialogs);
				// The stored row holds the new text with its use flag set, and UserText reads back
				// the same text.
				Assert.Equal(new object[] { "Adresa {0} není platná.", true }, StoredText("Disc_InvalidEmail"));
				Assert.Equal("Adresa {0} není platná.", new UserText(designer.Infrastructure.BusinessCore, "Disc_InvalidEmail").GetTextValue());
			}
		}

		/// <summary>A shop text given its own wording and then reset to its default for the language: the default is shown again.</summary>
		[Fact]
		public void AShopTextResetForTheLanguageShowsItsDefaultAgain()
		{
			using (Designer designer = new Designer())
			{
				Quaretix.InShop.BusinessLayer.Language language = designer.Infrastructure.BusinessCore.ActiveLanguage;
				UserText text = new UserText(designer.Infrastructure.BusinessCore, "Disc_InvalidWWW");
				// The text is given its own wording for the active language first, so the reset
				// below has something to undo.
				text.SetTextValue("Neplatná adresa stránek.", language);
				Assert.Equal("Neplatná adresa stránek.", text.GetTextValue());
				// The language's default must be non-empty, or the equality after the reset would
				// prove nothing.
				string defaultText = text.GetUserLanguageText(language.IDLanguage).DefaultText;
				Assert.False(string.IsNullOrEmpty(defaultText));

				text.ResetTextValue(language);
				Assert.Equal(defaultText, text.GetTextValue());
			}
		}

		/// <summary>
		/// Each text the shop's pages write (templates' GetText, the poll's, discussion's and login's messages) is listed
		/// under a text group with its Czech default shown, and has its English default.
		/// </summary>
		[Fact]
		public void EveryTextOfTheShopsPagesIsListedWithItsDefaults()
		{
			string[] pageTexts = { "ShopName", "Search", "Error", "Product_InStock", "Product_NotInStock", "Product_Discussion",
				"Enquiry_Vote", "Enquiry_Code", "Enquiry_SuccessVoice", "Enquiry_UnSuccessVoice", "Enquiry_AlreadyVoted",
				"Disc_NewItem", "Disc_Name", "Disc_Email", "Disc_Subject", "Disc_Body", "Disc_Send", "Disc_InvalidEmail", "Disc_InvalidWWW",
				"Disc_SuccessUnsubscribe", "EInvalidCaptcha", "EMissingEntry", "ENotValidEntry", "EInvalidPassword", "EAccountNotFound" };
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(TextsID, 600100300);
				UserControl control = designer.Module(TextsID).ClientInstance;
				TreeView texts = Designer.Find<TreeView>(control, "tvTexts");
				ProfileLanguageCollection languages = ((Profile)designer.Infrastructure.BusinessCore.ActiveProfile).ProfileLanguages;
				int english = 0;
				// Takes the last profile language that is not the default as English. If every
				// language is the default, the ID stays 0.
				for (int i = 0; i < languages.Count; i++)
					if (!languages[i].IsDefault)
						english = languages[i].Language.IDLanguage;
				// A default equal to the language manager's string 73 is treated like an empty one
				// in the check below.
				string unset = designer.Infrastructure.LanguageManager.GetString(73);
				// each text's Czech default as the texts module shows it, and its English default
				Dictionary<string, string[]> defaults = new Dictionary<string, string[]>();
				foreach (TreeNode node in texts.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()))
				{
					texts.SelectedNode = node;
					UserText text = (UserText)node.Tag;
					UserLanguageText en = text.GetUserLanguageText(english);
					// The Czech default is taken from tbOriginalText after the node is selected.
					// The English default is null when the text has no entry for that language.
					defaults[text.UserTextIdentifier] = new[] { Designer.Find<MKHtmlTextBox>(control, "tbOriginalText").HtmlText, en == null ? null : en.DefaultText };
				}
				// Lists each page text that is missing from the tree, or that has either default
				// empty or equal to string 73.
				Assert.Empty(pageTexts.Where(t => !defaults.ContainsKey(t) || defaults[t].Any(d => string.IsNullOrEmpty(d) || d == unset)));
			}
		}

		[Fact]
		public void TheDiscussionSettingsAreSavedIntoTheForumAndItsTags()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(DiscussionsID, 21120);
				UserControl control = designer.Module(DiscussionsID).ClientInstance;
				Assert.True(Designer.Find<Panel>(control, "pDiscSettings").Visible);
				Assert.Equal("Povolit diskusi", Designer.Find<CheckBox>(control, "chbDiscEnabled").Text);
				// the forum's text groups on the texts tab (the texts module's control)
				Assert.Contains(Designer.Find<TreeView>(control, "tvTexts").Nodes.Cast<TreeNode>(), n => n.Text == "Diskuse");

				Designer.Find<CheckBox>(control, "chbDiscEnabled").Checked = true;
				Designer.Find<RadioButton>(control, "rbDiscWriteLogin").Checked = true;
				Designer.Find<CheckBox>(control, "chbDiscCaptcha").Checked = true;
				Designer.Find<RadioButton>(control, "rbDiscReplyAdmin").Checked = true;
				Designer.Find<TextBox>(control, "leDiscAdminEmail").Text = "admin@shop.test";
				Designer.Find<CheckBox>(control, "chbDiscEmail").Checked = true;
				Click(control, "tsDiscussion", "btnSave");

				Assert.Empty(designer.Dialogs);
				// The form's choices land in four tags: the write-with-login radio as
				// "writelogin", the captcha box, the admin address, and the email box as a
				// required entry.
				Assert.Equal("writelogin", TagValue(designer, "Disc_Settings", "AccessType"));
				Assert.Equal(true, TagValue(designer, "Disc_Settings", "captchaenabled"));
				Assert.Equal("admin@shop.test", TagValue(designer, "DiscussionEmailReport", "AdminAddress"));
				Assert.Equal(true, TagValue(designer, "ObligedEntriesForDiscussion", "Email"));
				Forum forum = new DiscussionCore(designer.Infrastructure.BusinessCore).GetForum("PRODUCTDISCUSSION");
				// The admin-only reply choice is stored on the forum itself, and the forum is
				// defined for the active profile.
				Assert.True(forum.AnswerOnlyAdmin);
				Assert.True(forum.ForumInProfileCollection.ForumIsDefinedForProfile(designer.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey));
			}
		}

		/// <summary>The texts module's control on the discussion settings (the forum's text groups).</summary>
		static UserControl DiscussionTexts(Designer designer)
		{
			designer.ShowTreeItem(DiscussionsID, 21120);
			Control tree = Designer.Find<TreeView>(designer.Module(DiscussionsID).ClientInstance, "tvTexts");
			// Walks up from tvTexts to the parent whose type is named TextGroupControl. If no
			// parent has that name, tree becomes null and the loop throws.
			while (tree.GetType().Name != "TextGroupControl")
				tree = tree.Parent;
			return (UserControl)tree;
		}

		/// <summary>
		/// After loading, a group node is selected: saving then (the settings' save, Ctrl+S) has no text to save.
		/// </summary>
		[Fact]
		public void SavingTheDiscussionTextsWhileAGroupIsSelectedSavesNothing()
		{
			using (Designer designer = new Designer())
			{
				UserControl texts = DiscussionTexts(designer);
				// After loading, the selected node's Tag is a group, not a text.
				Assert.IsType<TextGroup>(Designer.Find<TreeView>(texts, "tvTexts").SelectedNode.Tag);

				// SaveSettings is called by reflection, because the control's type is known only
				// at run time.
				texts.GetType().GetMethod("SaveSettings").Invoke(texts, null);

				Assert.Empty(designer.Dialogs);
			}
		}

		/// <summary>
		/// Another view of the texts is read anew; each text keeps the mark of its stored entry for the profile.
		/// </summary>
		[Fact]
		public void AnotherViewOfTheDiscussionTextsKeepsTheMarksOfTheirStoredEntries()
		{
			using (Designer designer = new Designer())
			{
				UserControl texts = DiscussionTexts(designer);
				TreeView tree = Designer.Find<TreeView>(texts, "tvTexts");
				// Each mark is a text node's caption with its ImageIndex, read from every text
				// under every group.
				Func<string[]> marks = () => tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>())
					.Select(n => n.Text + ":" + n.ImageIndex).ToArray();
				string[] shown = marks();
				// At least one mark is not 0, so an equal list afterwards is not just all zeros.
				Assert.Contains(shown, m => !m.EndsWith(":0"));

				// The view selector is a private field, reached by reflection.
				ToolStripComboBox view = (ToolStripComboBox)texts.GetType().GetField("tsSelView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(texts);
				view.SelectedIndex = 0;
				// Moving to index 0 and then to 3 makes the tree read the texts again; the marks
				// must come back the same and in the same order.
				view.SelectedIndex = 3;

				Assert.Equal(shown, marks());
			}
		}

		/// <summary>A new text linked to a group's built-in texts is made built in, and its link is stored with the group.</summary>
		[Fact]
		public void ANewTextLinkedToAGroupsBuiltInTextsIsStored()
		{
			using (Designer designer = new Designer())
			{
				TextGroup group = (TextGroup)Designer.Find<TreeView>(DiscussionTexts(designer), "tvTexts").SelectedNode.Tag;
				UserText text = designer.Layout().CreateUserText();
				// PrepareForUpdate is called on the text and on the group before they change, and
				// each is then saved.
				text.PrepareForUpdate();
				text.ISObject.TextID = "Odkaz";
				text.UserTextIdentifier = "Disc_BuiltInLink";
				text.Save(false);

				UserTextInTextGroup link = new UserTextInTextGroup(designer.Infrastructure.BusinessCore);
				link.UserText = text;
				link.TextGroup = group;
				group.PrepareForUpdate();
				group.BuiltUserTextInTextGroups.Add(link);
				group.Save();

				// The text becomes built in once the group that links it as a built-in text has
				// been saved.
				Assert.True(text.ISObject.BuiltIn);
				// Exactly one link row for the text must exist in LAY_UserTextInTextGroup.
				using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
					Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [dbo].[LAY_UserTextInTextGroup] WHERE [intIDUserText] = @id",
						new SqlParameter("@id", text.IDUserText))));
			}
		}

		[Fact]
		public void ACustomerFormsMailTextIsSaved()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(CustomerCommunicationID, 21130);
				UserControl control = designer.Module(CustomerCommunicationID).ClientInstance;
				TreeView forms = Designer.Find<TreeView>(control, "treeView1");
				// The second form node is selected; its parameters show in the dgProps control
				// embedded in this module.
				forms.SelectedNode = forms.Nodes[1];
				// the form's settings: its tag in the configuration parameters' control
				Assert.Equal("Zobrazit formulář", Designer.Find<DataGridView>(control, "dgProps").Rows[0].Cells[0].Value);

				Designer.Find<TextBox>(control, "leSubjectText").Text = "Lepší cena";
				Designer.Find<TextBox>(control, "leBodyText").Text = "Našel jsem lepší cenu.";
				Designer.Find<Button>(control, "button1").PerformClick();

				Assert.Empty(designer.Dialogs);
				// The subject and body are stored as the user texts BetterPriceFormSubject and
				// BetterPriceFormNote, each with its use flag set.
				Assert.Equal(new object[] { "Lepší cena", true }, StoredText("BetterPriceFormSubject"));
				Assert.Equal(new object[] { "Našel jsem lepší cenu.", true }, StoredText("BetterPriceFormNote"));
			}
		}
	}
}
