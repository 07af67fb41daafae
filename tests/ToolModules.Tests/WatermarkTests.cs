/*
 * Drives the watermark settings window through the Designer's inter-module invoker, answering each
 * modal dialog with a callback registered by OnModal before the call that opens it. The first test
 * sets text options on the first tab and confirms them. It then checks the WATERMARKING section
 * and reopens the window to read the saved setting back. That setting is passed to a Watermark
 * created from the module's type, and the test counts changed pixels of a gray picture. The second
 * test checks that the logo-adjust checkbox is stored and shown again when the window reopens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Xunit;

namespace InShop.Tests.ToolModules
{
	/// <summary>
	/// Watermarking (Quaretix.InShop.Designer.Modules.Watermarking): the settings window the products codebook opens by name, its settings saved into the
	/// section WATERMARKING (a change of the first tab carried to the next), read back and applied to a picture.
	/// </summary>
	[Collection("Designer")]
	public class WatermarkTests
	{
		static readonly Guid WatermarkID = new Guid("{72175AA7-5021-451B-ACBD-2B5AF56B77D7}");

		/// <summary>
		/// Returns whatever the module method returns; the tests expect true after OK and false
		/// after Cancel.
		/// </summary>
		static object ShowWindow(Designer designer)
		{
			// as ProductsCodebook.menuWatermarkingSetting_Click does
			return designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("WatermarkSettingModule", "ShowWindow");
		}

		/// <summary>Pixels of the area that differ from the background.</summary>
		static int Marked(Bitmap image, Rectangle area, Color background)
		{
			// Compares whole ARGB values, so a change in alpha or any one channel counts; Right
			// and Bottom are exclusive, e.g. Rectangle(200, 100, 200, 100) scans x 200..399 and y
			// 100..199.
			int count = 0;
			for (int y = area.Top; y < area.Bottom; y++)
				for (int x = area.Left; x < area.Right; x++)
					if (image.GetPixel(x, y).ToArgb() != background.ToArgb())
						count++;
			return count;
		}

		[Fact]
		public void SettingsAreSavedReadBackAndMarkAPicture()
		{
			using (Designer designer = new Designer())
			{
				// The handler must be registered before ShowWindow, because the window is modal
				// and the call returns only after the handler has closed it.
				designer.OnModal(form =>
				{
					Control large = Designer.Find<Control>(form, "settingControl1");
					Designer.Find<ComboBox>(large, "cbTextType").SelectedIndex = 1;
					Designer.Find<TextBox>(large, "tbText").Text = "InShop";
					// "Vlevo nahoře"
					Designer.Find<ComboBox>(large, "cbTextPosition").SelectedIndex = 0;
					Designer.Find<Button>(form, "btnOK").PerformClick();
					return true;
				});
				// Clicking OK closes the dialog with a true result, and no dialog is expected to
				// remain in designer.Dialogs afterwards.
				Assert.Equal(true, ShowWindow(designer));
				Assert.Empty(designer.Dialogs);

				GlobalSettSection section = designer.Infrastructure.BusinessCore.GetGlobalSettSection("WATERMARKING");
				Assert.Equal("InShop", section.FindValue("FULL", "Text"));
				// THUMB holds the same text although only the first tab's controls were edited.
				Assert.Equal("InShop", section.FindValue("THUMB", "Text"));
				Assert.Equal(true, section.FindValue("BASIC", "Enabled"));

				dynamic loaded = null;
				designer.OnModal(form =>
				{
					// Setting 0 is read from the reopened window, so it reflects what was loaded
					// from the section, not what was typed.
					loaded = ((dynamic)form).Settings.GetSetting(0);
					form.DialogResult = DialogResult.Cancel;
					return true;
				});
				Assert.Equal(false, ShowWindow(designer));
				Assert.Equal("InShop", (string)loaded.Text);

				dynamic watermark = Activator.CreateInstance(designer.ModuleType(WatermarkID, "Quaretix.InShop.Modules.Watermarking.Watermark"));
				watermark.SetOptions(loaded, "www.example.com");
				Color gray = Color.FromArgb(128, 128, 128);
				using (Bitmap picture = new Bitmap(400, 200))
				{
					using (Graphics g = Graphics.FromImage(picture))
						g.Clear(gray);
					using (Bitmap marked = (Bitmap)watermark.GetImage(picture))
					{
						// The text sits top-left, so the top-left quarter (200x100 of the 400x200
						// picture) needs over 100 changed pixels and the bottom-right quarter
						// none.
						Assert.True(Marked(marked, new Rectangle(0, 0, 200, 100), gray) > 100);
						Assert.Equal(0, Marked(marked, new Rectangle(200, 100, 200, 100), gray));
					}
					// GetImage leaves its source untouched: the original picture must still be
					// entirely gray.
					Assert.Equal(0, Marked(picture, new Rectangle(0, 0, 400, 200), gray));
				}
			}
		}

		[Fact]
		public void TheLogosAdjustmentToTheBackgroundIsShownAsSaved()
		{
			using (Designer designer = new Designer())
			{
				designer.OnModal(form =>
				{
					Designer.Find<CheckBox>(Designer.Find<Control>(form, "settingControl1"), "chkAdjustLogo").Checked = true;
					Designer.Find<Button>(form, "btnOK").PerformClick();
					return true;
				});
				Assert.Equal(true, ShowWindow(designer));
				Assert.Equal(true, designer.Infrastructure.BusinessCore.GetGlobalSettSection("WATERMARKING").FindValue("FULL", "AdjustLogoColorToBackground"));

				bool shown = false;
				designer.OnModal(form =>
				{
					shown = Designer.Find<CheckBox>(Designer.Find<Control>(form, "settingControl1"), "chkAdjustLogo").Checked;
					form.DialogResult = DialogResult.Cancel;
					return true;
				});
				Assert.Equal(false, ShowWindow(designer));
				Assert.Empty(designer.Dialogs);
				Assert.True(shown);
			}
		}
	}
}
