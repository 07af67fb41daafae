using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.SQLFS;
using Xunit;

namespace InShop.Tests.DesignerUtilities
{
	/// <summary>
	/// The Designer's file store (DSG_SQLFS_* procedures): files are created in one store, saved with
	/// ApplyChanges and read by another store level by level, their data only when first needed.
	/// </summary>
	[Collection(DesignerSetup.Collection)]
	public class FileStoreTests
	{
		readonly DesignerSetup setup;

		public FileStoreTests(DesignerSetup setup)
		{
			this.setup = setup;
		}

		static byte[] Picture(int width, int height)
		{
			using (Bitmap bitmap = new Bitmap(width, height))
			using (MemoryStream ms = new MemoryStream())
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(Color.SteelBlue);
				bitmap.Save(ms, ImageFormat.Bmp);
				return ms.ToArray();
			}
		}

		[Fact]
		public void FileIsStoredReadLazilyChangedAndDeleted()
		{
			// A category picture as the category editor stores it: data, thumbnail, size.
			byte[] data = Picture(400, 200);
			Assert.True(data.Length > 70000);
			SQLFileSystem store = new SQLFileSystem(setup.Infrastructure);
			SQLFile file = store.CreateFile("logo", ".bmp", "/tmp/logo.bmp", SQLLevels.Categories, 42);
			using (MemoryStream thumbnail = new MemoryStream())
			{
				int width, height, size;
				Assert.True(ImageProcessor.CreateThumbnailFromStream(new MemoryStream(data), thumbnail, out width, out height, out size));
				file.AssignThumbnailFromStream(thumbnail);
				file.DataWidth = width;
				file.DataHeight = height;
			}
			file.AssignDataFromArray(data);
			store.CreateFile(SQLLevels.Categories, 43).AssignDataFromArray(new byte[] { 1, 2, 3 });
			store.ApplyChanges();
			Assert.False(file.IsNew);

			SQLFileSystem reader = new SQLFileSystem(setup.Infrastructure);
			reader.LoadFilesFromLevel(SQLLevels.Categories, 42);
			SQLFile read = reader.Files.Single();
			Assert.Equal(file.ID, read.ID);
			Assert.Equal("logo", read.OriginalFileName);
			Assert.Equal(".bmp", read.OriginalExtension);
			Assert.Equal(data.Length, read.Size);
			Assert.Equal(400, read.DataWidth);
			Assert.Equal(file.DataHashCode, read.DataHashCode);
			Assert.False(read.Changed);
			using (Image thumbnail = read.GetThumbnailAsImage())
				Assert.Equal(new Size(80, 40), thumbnail.Size);
			// The data (read in 32 KB pieces) comes only when asked for.
			Assert.Equal(data, read.Data);
			Assert.False(read.Changed);

			reader.LoadFilesFromLevel(SQLLevels.Categories, -1);
			Assert.Equal(2, reader.Files.Count);

			// A changed file is updated in place; a deleted one is gone for the next reader.
			reader.GetFileByID(file.ID.ToString()).AssignDataFromArray(new byte[] { 9, 8, 7 });
			reader.ApplyChanges();
			SQLFileSystem again = new SQLFileSystem(setup.Infrastructure);
			again.LoadFilesFromLevel(SQLLevels.Categories, 42);
			Assert.Equal(new byte[] { 9, 8, 7 }, again.Files.Single().Data);
			again.DeleteFile(file.ID.ToString());
			again.ApplyChanges();
			again.LoadFilesFromLevel(SQLLevels.Categories, 42);
			Assert.Empty(again.Files);
			again.DeleteFileImmediately(SQLLevels.Categories, 43);
			again.LoadFilesFromLevel(SQLLevels.Categories, -1);
			Assert.Empty(again.Files);
		}

		[Fact]
		public void NewDataForAStoredFileIsSavedAsGiven()
		{
			SQLFileSystem store = new SQLFileSystem(setup.Infrastructure);
			store.CreateFile(SQLLevels.Products, 44).AssignDataFromArray(new byte[] { 1, 2, 3 });
			store.ApplyChanges();

			// a stored picture replaced from a file before its data was read
			SQLFileSystem editor = new SQLFileSystem(setup.Infrastructure);
			editor.LoadFilesFromLevel(SQLLevels.Products, 44);
			editor.Files.Single().AssignDataFromStream(new MemoryStream(new byte[] { 4, 5 }));
			editor.ApplyChanges();
			store.LoadFilesFromLevel(SQLLevels.Products, 44);
			Assert.Equal(new byte[] { 4, 5 }, store.Files.Single().Data);
		}

		[Fact]
		public void AFileDatedWithTheDatabaseMinimumIsSaved()
		{
			SQLFileSystem store = new SQLFileSystem(setup.Infrastructure);
			SQLFile file = store.CreateFile(SQLLevels.Products, 45);
			file.AssignDataFromArray(new byte[] { 6 });
			// as a file stored with the database's minimum date is read back
			file.ChangedOn = DateTime.MinValue;
			store.ApplyChanges();
			store.LoadFilesFromLevel(SQLLevels.Products, 45);
			Assert.Equal(new byte[] { 6 }, store.Files.Single().Data);
		}

		[Fact]
		public void APaletteImageIsDecoded()
		{
			SQLFile file = new SQLFile();
			using (Bitmap gif = new Bitmap(3, 2))
			using (MemoryStream ms = new MemoryStream())
			{
				gif.Save(ms, ImageFormat.Gif);
				file.AssignDataFromArray(ms.ToArray());
			}
			using (Image image = file.GetImageAsImage())
				Assert.Equal(new Size(3, 2), image.Size);
		}
	}
}
