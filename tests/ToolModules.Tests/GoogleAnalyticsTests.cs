using System;
using System.Data;
using Quaretix.InShop.DatabaseLayer;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace InShop.Tests.ToolModules
{
	/// <summary>
	/// Google Analytics (033): the settings opened from the agenda tree item, the tag GoogleAnalytics the page makes
	/// on its first start; tracking enabled without a code is refused, with a code saved and read back.
	/// </summary>
	[Collection("Designer")]
	public class GoogleAnalyticsTests
	{
		static readonly Guid GoogleAnalyticsID = new Guid("{4DBC5695-874A-48D4-8299-655512FD827B}");

		[Fact]
		public void TrackingCodeIsRequiredSavedAndReadBack()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(GoogleAnalyticsID, 21150);
				UserControl control = designer.Module(GoogleAnalyticsID).ClientInstance;
				CheckBox enabled = Designer.Find<CheckBox>(control, "chbGAEnabled");
				Assert.Equal("Povolit Google Analytics", enabled.Text);
				ToolStripItem save = Designer.Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"];

				enabled.Checked = true;
				save.PerformClick();
				Assert.Contains(designer.Dialogs, d => d.Contains("Zadejte sledovací kód Google Analytics."));
				using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
					Assert.Equal(0, db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [dbo].[TagPropertiesValues] V INNER JOIN [dbo].[TagProperties] P ON P.[intIDTagProperties] = V.[intIDTagProperties] INNER JOIN [dbo].[Tag] T ON T.[intIDTag] = P.[intIDTag] WHERE T.[strName] = N'GoogleAnalytics'"));

				Designer.Find<TextBox>(control, "txGACode").Text = " UA-1234-1 ";
				save.PerformClick();
				Tag tag = designer.Layout().GetTagGroups("GoogleAnalytics").Tags.FindTag("GoogleAnalytics");
				Assert.Equal(true, tag.GetTagValue("Enabled"));
				Assert.Equal("UA-1234-1", tag.GetTagValue("Code"));
			}
		}
	}
}
