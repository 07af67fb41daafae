using System;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace InShop.Tests.ToolModules
{
	/// <summary>
	/// External tools (Quaretix.InShop.Designer.Modules.ExternalToolsSupport): the OpenSearch page opened from its agenda tree item, a value saved into the tag
	/// EXTERNALTOOLS/OpenSearch and the shop name into its user text, read back; the RSS and social-network pages
	/// open from theirs.
	/// </summary>
	[Collection("Designer")]
	public class ExternalToolsTests
	{
		static readonly Guid ExternalToolsID = new Guid("{7AFBD106-BCE1-4B51-B918-4DE4D8D6FBB0}");

		[Fact]
		public void OpenSearchSettingsAreSavedAndReadBack()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(ExternalToolsID, 21105);
				UserControl control = designer.Module(ExternalToolsID).ClientInstance;
				Assert.Equal("Vyhledávání v prohlížeči (OpenSearch)", Designer.Find<Label>(control, "lblTabDesc").Text);

				Designer.Find<TextBox>(control, "lDomainOpenSearch").Text = "shop.example.com";
				Designer.Find<TextBox>(control, "lShopNameOpenSearch").Text = "Testovací obchod";
				((ToolStrip)Designer.Find<ToolStrip>(control, "tsStrip")).Items["btnSaveChanges"].PerformClick();
				Assert.Empty(designer.Dialogs);

				LayoutModule layout = designer.Layout();
				Assert.Equal("shop.example.com", layout.GetTagGroups("EXTERNALTOOLS").Tags.FindTag("OpenSearch").GetTagValue("OpenSearch_Domain"));
				Assert.Equal("Testovací obchod", layout.GetUserText("OpenSearch_ShopName").TextValue);

				designer.ShowTreeItem(ExternalToolsID, 21106);
				Assert.Equal("RSS kanál", Designer.Find<Label>(control, "lblTabDesc").Text);
				designer.ShowTreeItem(ExternalToolsID, 21107);
				Assert.Equal("Sociální sítě", Designer.Find<Label>(control, "lblTabDesc").Text);
				Assert.Empty(designer.Dialogs);
			}
		}
	}
}
