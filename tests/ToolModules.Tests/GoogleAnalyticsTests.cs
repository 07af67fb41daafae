using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Quaretix.InShop.DatabaseLayer;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;
using Xunit;

namespace InShop.Tests.ToolModules
{
	/// <summary>
	/// Google Analytics (Quaretix.InShop.Designer.Modules.GoogleAnalytics): the settings opened from the agenda tree item, the tag GoogleAnalytics the page makes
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

		/// <summary>
		/// The codes of the other languages: the page's first start makes the profile's texts of its user text
		/// (DefaultTextCS/EN of the profile DEFAULTPROFILE), the grid lists the languages, a code typed in a row is
		/// saved to the profile's text of that language and read back on the next start.
		/// </summary>
		[Fact]
		public void LanguageCodesOfTheProfileAreSavedAndReadBack()
		{
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(GoogleAnalyticsID, 21150);
				UserControl control = designer.Module(GoogleAnalyticsID).ClientInstance;
				DataGridView grid = Designer.Find<DataGridView>(control, "dgvOtherLanguages");
				Assert.Equal(new[] { "Čeština (CS)", "English (EN)" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray());
				Assert.Equal(new[] { "CS", "EN" }, Texts("SELECT L.[strExternalID] FROM [dbo].[LAY_UserLanguageText] T INNER JOIN [dbo].[Language] LG ON LG.[intIDLanguage] = T.[intIDLanguage] INNER JOIN [dbo].[ISObject] L ON L.[intIDISObject] = LG.[intIDISObject] WHERE T.[intIDProfile] = (SELECT P.[intIDProfile] FROM [dbo].[LAY_Profile] P INNER JOIN [dbo].[ISObject] O ON O.[intIDISObject] = P.[intIDISObject] WHERE O.[strExternalID] = N'DEFAULTPROFILE') AND T.[intIDUserText] = (SELECT [intIDUserText] FROM [dbo].[LAY_UserText] WHERE [strUserTextIdentifier] = N'GoogleAnalytics_Code') ORDER BY 1"));

				Designer.Find<CheckBox>(control, "chbGAEnabled").Checked = true;
				Designer.Find<TextBox>(control, "txGACode").Text = "UA-1234-1";
				grid.CurrentCell = grid.Rows[1].Cells[2];
				Assert.True(grid.BeginEdit(true));
				grid.EditingControl.Text = "UA-1234-2";
				Assert.True(grid.EndEdit());
				Designer.Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"].PerformClick();
				Assert.Equal(new[] { "UA-1234-2" }, Texts("SELECT [strText] FROM [dbo].[LAY_UserLanguageText] WHERE [bitUseUserText] = 1 AND [intIDUserText] = (SELECT [intIDUserText] FROM [dbo].[LAY_UserText] WHERE [strUserTextIdentifier] = N'GoogleAnalytics_Code')"));
			}
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(GoogleAnalyticsID, 21150);
				DataGridView grid = Designer.Find<DataGridView>(designer.Module(GoogleAnalyticsID).ClientInstance, "dgvOtherLanguages");
				Assert.Equal("UA-1234-2", grid.Rows[1].Cells[2].Value);
			}
		}

		/// <summary>
		/// On a database without the user text GoogleAnalytics_Code (as installed; its rows are removed before and after):
		/// the page shown (the user text is made), another item, the page again, a CS code typed in its row and saved in
		/// the same Designer lands in the one user text's text of the profile.
		/// </summary>
		[Fact]
		public void CodeSavedInTheRunThatMadeTheUserTextIsKept()
		{
			RemoveUserText();
			using (Designer designer = new Designer())
			{
				designer.ShowTreeItem(GoogleAnalyticsID, 21150);
				designer.ShowTreeItem(new Guid("{7AFBD106-BCE1-4B51-B918-4DE4D8D6FBB0}"), 21105);
				designer.ShowTreeItem(GoogleAnalyticsID, 21150);
				UserControl control = designer.Module(GoogleAnalyticsID).ClientInstance;
				DataGridView grid = Designer.Find<DataGridView>(control, "dgvOtherLanguages");
				grid.CurrentCell = grid.Rows[0].Cells[2];
				Assert.True(grid.BeginEdit(true));
				grid.EditingControl.Text = "UA-1234-3";
				Assert.True(grid.EndEdit());
				Designer.Find<ToolStrip>(control, "toolStrip1").Items["btnSaveChanges"].PerformClick();
			}
			Assert.Equal(new[] { "UA-1234-3" }, Texts("SELECT T.[strText] FROM [dbo].[LAY_UserLanguageText] T INNER JOIN [dbo].[LAY_UserText] U ON U.[intIDUserText] = T.[intIDUserText] "
				+ "WHERE T.[bitUseUserText] = 1 AND U.[strUserTextIdentifier] = @identifier", new SqlParameter("@identifier", "GoogleAnalytics_Code")));
			RemoveUserText();
		}

		static void RemoveUserText()
		{
			using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
				db.ExecuteNonQuery(CommandType.Text, "DELETE FROM [dbo].[LAY_UserLanguageText] WHERE [intIDUserText] IN (SELECT [intIDUserText] FROM [dbo].[LAY_UserText] WHERE [strUserTextIdentifier] = @identifier); "
					+ "DELETE FROM [dbo].[ISObject] WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [dbo].[LAY_UserText] WHERE [strUserTextIdentifier] = @identifier); "
					+ "DELETE FROM [dbo].[LAY_UserText] WHERE [strUserTextIdentifier] = @identifier", new SqlParameter("@identifier", "GoogleAnalytics_Code"));
		}

		static string[] Texts(string sql, params SqlParameter[] parameters)
		{
			List<string> texts = new List<string>();
			using (DBEngine db = new DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
			using (IDataReader reader = db.ExecuteReader(CommandType.Text, sql, parameters))
				while (reader.Read())
					texts.Add(reader.GetString(0));
			return texts.ToArray();
		}
	}
}
