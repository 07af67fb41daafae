/*
 * Writes backup files into a fresh folder and points the Designer's backup path setting at it. It
 * then opens the restore wizard through the inter-module invoker and drives it from a modal
 * handler. The handler waits for the list to finish checking each file, records every file's
 * state, selects one file and clicks Next. The invoker's return value is the chosen path, or null
 * when the wizard is cancelled. The wizard's extension and identifier constants are read by
 * reflection, so the written files match what the module looks for.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace InShop.Tests.LayoutConfig
{
	/// <summary>
	/// The backup restore module (Quaretix.InShop.Designer.Modules.BackupRestore): its wizard lists the backups of a folder with their state, and returns the one
	/// chosen.
	/// </summary>
	[Collection("Designer")]
	public class BackupRestoreTests
	{
		static readonly Guid BackupRestoreID = new Guid("{8C2E5D17-46B9-4F0A-9E3C-71D2A6B8F405}");

		/// <summary>A backup file: the data, the XML description, its length + 3, the identifier at the end.</summary>
		static void WriteBackup(string file, string dbVersion, string identifier)
		{
			// Only the version inside dbversion and the trailing identifier differ between the
			// files written here; the rest of the description is fixed.
			byte[] description = Encoding.UTF8.GetBytes("<backup><desc>Before the sale</desc><dbversion>" + dbVersion
				+ "</dbversion><datetime>12/01/2026 10:30:00</datetime></backup>");
			using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
			{
				// A zero-filled block comes first, so the description starts at byte 64.
				writer.Write(new byte[64]);
				writer.Write(description);
				// BinaryWriter writes the long as eight little-endian bytes; with a 120-byte
				// description the value is 123. The ASCII identifier follows directly and ends the
				// file.
				writer.Write((long)description.Length + 3);
				writer.Write(Encoding.ASCII.GetBytes(identifier));
			}
		}

		[Fact]
		public void TheWizardListsTheFoldersBackupsWithTheirStateAndReturnsTheChosenOne()
		{
			using (Designer designer = new Designer())
			{
				Type wizardType = designer.ModuleType(BackupRestoreID, "Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages.Wizard");
				string extension = (string)wizardType.GetField("BACKUP_EXTENSION").GetValue(null);
				string identifier = (string)wizardType.GetField("BACKUP_FILE_IDENTIFIER").GetValue(null);
				// Deleting the folder first means the list holds exactly the two files written
				// here, whatever earlier runs left behind.
				string folder = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "backups");
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
				Directory.CreateDirectory(folder);
				// the program's own version (major.minor), as the page compares it
				Version version = Assembly.LoadFile(Application.ExecutablePath).GetName().Version;
				WriteBackup(Path.Combine(folder, "a-current" + extension), version.Major + "." + version.Minor, identifier);
				// This file has the same version as the first one, so only the foreign identifier
				// can make it unsupported.
				WriteBackup(Path.Combine(folder, "b-foreign" + extension), version.Major + "." + version.Minor, "SOMETHING-ELSE-ENTIRELY");
				// The path is written and applied before the call that opens the wizard.
				designer.Infrastructure.SQLConfig.WriteValue("BackupAndRestore", "backuppath", folder);
				designer.Infrastructure.SQLConfig.ApplyChanges();

				string[] states = null;
				bool nextEnabled = false;
				// The handler is registered before the invoke that opens the wizard, so it is in
				// place when the wizard shows.
				designer.OnModal(wizard =>
				{
					ListView files = Designer.Find<ListView>(wizard, "lvFiles");
					// Polls up to 100 times with 50 ms sleeps, about five seconds, while any row's
					// state column still reads Neznámý. DoEvents lets the wizard process its
					// pending messages in between, so the states can update.
					for (int i = 0; i < 100 && files.Items.Cast<ListViewItem>().Any(item => item.SubItems[1].Text == "Neznámý"); i++)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					// Sorting makes the comparison independent of the list's row order; the a- and
					// b- prefixes fix the expected order.
					states = files.Items.Cast<ListViewItem>().Select(item => item.Text + ": " + item.SubItems[1].Text).OrderBy(t => t).ToArray();
					files.Items.Cast<ListViewItem>().Single(item => item.Text.StartsWith("a-current")).Selected = true;
					// Next is read after the selection and before the click.
					nextEnabled = Designer.Find<Button>(wizard, "btnNext").Enabled;
					Designer.Find<Button>(wizard, "btnNext").PerformClick();
					return true;
				});
				object chosen = designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(BackupRestoreID, "ShowRestoreWizard");

				Assert.Empty(designer.Dialogs);
				// Both files carry the same version, so the different states come from the
				// identifier alone.
				Assert.Equal(new[] { "a-current" + extension + ": V pořádku", "b-foreign" + extension + ": Nepodporovaný" }, states);
				Assert.True(nextEnabled);
				Assert.Equal(Path.Combine(folder, "a-current" + extension), chosen);
			}
		}

		/// <summary>A backup the page does not support cannot be chosen: Next stays off.</summary>
		[Fact]
		public void AnUnsupportedBackupIsNotReturned()
		{
			using (Designer designer = new Designer())
			{
				Type wizardType = designer.ModuleType(BackupRestoreID, "Quaretix.InShop.Designer.Modules.BackupRestore.WizardPages.Wizard");
				// File.Create overwrites the file of an earlier run, so the folder holds the one
				// file that Items[0] below refers to.
				string folder = Path.Combine(Path.GetTempPath(), ShopDatabase.DatabaseName, "foreign-backups");
				Directory.CreateDirectory(folder);
				// This backup has both an old version and a foreign identifier.
				WriteBackup(Path.Combine(folder, "foreign" + wizardType.GetField("BACKUP_EXTENSION").GetValue(null)), "1.0", "SOMETHING-ELSE-ENTIRELY");
				designer.Infrastructure.SQLConfig.WriteValue("BackupAndRestore", "backuppath", folder);
				designer.Infrastructure.SQLConfig.ApplyChanges();

				designer.OnModal(wizard =>
				{
					ListView files = Designer.Find<ListView>(wizard, "lvFiles");
					// The same wait as in the test above, for the only row.
					for (int i = 0; i < 100 && files.Items[0].SubItems[1].Text == "Neznámý"; i++)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					files.Items[0].Selected = true;
					// the user goes on where he can, else he cancels
					Button next = Designer.Find<Button>(wizard, "btnNext");
					// If Next were enabled and the wizard returned the file, the null assertion
					// below would fail.
					if (next.Enabled)
						next.PerformClick();
					else
						wizard.DialogResult = DialogResult.Cancel;
					return true;
				});

				Assert.Null(designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(BackupRestoreID, "ShowRestoreWizard"));
				Assert.Empty(designer.Dialogs);
			}
		}
	}
}
