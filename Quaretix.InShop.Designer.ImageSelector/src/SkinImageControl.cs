/*
 * A user control that lists skin images in an owner-drawn drop-down, each row showing a framed
 * thumbnail beside text lines taken from the image's stored file. Assigning Infrastructure starts
 * everything: it builds the layout module and a SQL file system loaded from the skin image level,
 * reads the localized size format, then fills the combo. Each row pairs a layout image with the
 * SQL file found by its Guid, and images without a matching file are left out. ImageID exposes the
 * selected image's id, and DataChanged is raised on every selection change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.ImageSelector
{
	public partial class SkinImageControl : UserControl
	{
		/// <summary>
		/// Size of the box that thumbnails are centred in; the drawn frame is 16 pixels larger each
		/// way, 96 by 76.
		/// </summary>
		private const int THUMBNAIL_WIDTH = 80;
		private const int THUMBNAIL_HEIGHT = 60;

		private DesignerInfrastructure infrastructure;
		private LayoutModule.LayoutModule layoutModule;
		private SQLFileSystem sqlFileSystem;

		public SkinImageControl()
		{
			InitializeComponent();
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			// Order matters: files must be loaded before LoadImages resolves images against them,
			// and the size format is set before rows are drawn. A null value only stores null and
			// leaves existing items in place.
			set
			{
				infrastructure = value;

				if(infrastructure != null)
				{
					CreateComponentsEx();
					UpdateGUI();
					LoadImages();
				}
			}
		}

		private void CreateComponentsEx()
		{
			// Create layout module and load the skin files from database
			layoutModule = new LayoutModule.LayoutModule(infrastructure.DbEngine, infrastructure.LogObject, infrastructure.CacheManager, infrastructure.BusinessCore);
			sqlFileSystem = new SQLFileSystem(infrastructure);
			// LoadImages depends on these loaded files, because GetFileByID resolves each image's
			// Guid from them.
			sqlFileSystem.LoadFilesFromLevel(SQLLevels.SkinImages, 0);
		}

		private void LoadImages()
		{
			// Load the images
			LayoutModule.ImageCollection images = layoutModule.GetAllImages();

			// Begin the update
			cbImages.BeginUpdate();
			// EndUpdate sits in finally so the combo resumes drawing even if loading throws;
			// selecting the first row at the end raises DataChanged through SelectedIndexChanged.
			try
			{
				// Clear the combo
				cbImages.Items.Clear();

				// Iterate through the images
				for(int i = 0; i < images.Count; i++)
				{
					// A row is added only when the image's Guid resolves to a SQL file.
					DataHolder holder = new DataHolder();
					holder.SqlFile = sqlFileSystem.GetFileByID(images[i].Guid);
					holder.Image = images[i];

					// Add the image
					if(holder.SqlFile != null) cbImages.Items.Add(holder);
				}

				// Select the first image
				if(cbImages.Items.Count > 0) cbImages.SelectedIndex = 0;
			}
			finally
			{
				// End the update
				cbImages.EndUpdate();
			}
		}

		private void UpdateGUI()
		{
			// Replaces the built-in default with localized string 551, which is formatted with
			// width, height and the file size text, in that order.
			strSizeFormat = infrastructure.LanguageManager.GetString(551);
		}

		/// <summary>
		/// Used as is if UpdateGUI has not run.
		/// </summary>
		private string strSizeFormat = "{0}x{1} pixelu, {2}";

		private void cbImages_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Draw the background
			e.DrawBackground();

			// A negative index means there is no item to draw; the background is still painted
			// first.
			if(e.Index < 0) return;
			DataHolder item = (DataHolder)cbImages.Items[e.Index];

			// Draw the item
			if(e.Index >= 0 && cbImages.Items.Count > 0)
			{
				// Draw the border at the bottom
				e.Graphics.DrawLine(SystemPens.ControlLight, new Point(e.Bounds.X, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

				// A thumbnail image is created only when the file has one assigned and is disposed
				// after drawing; otherwise DrawImage gets null and picks a fallback.
				if(item.SqlFile != null && item.SqlFile.IsThumbnailAssigned())
				{
					using(Image image = item.SqlFile.GetThumbnailAsImage())
					{
						DrawImage(e, item.SqlFile, e.Bounds, image);
					}
				}
				else
					DrawImage(e, item.SqlFile, e.Bounds, null);
			}
		}

		private void DrawImage(DrawItemEventArgs e, SQLFile file, Rectangle bounds, Image image)
		{
			// Frame inset 5 and 7 from the row's corner: a row at (0,0) gets a 96x76 frame at
			// (5,7), which fits inside the 93-pixel item height. A file with data but no thumbnail
			// gets the globe resource instead.
			Rectangle rc = new Rectangle(bounds.X + 5, bounds.Y + 7, THUMBNAIL_WIDTH + 16, THUMBNAIL_HEIGHT + 16);

			// Use the default image for data without a thumbnail
			if(image == null && file != null && file.DataAssigned) image = Properties.Resources.globe48;

			using(Pen pen = new Pen(Color.Gray))
			{
				using(LinearGradientBrush brush = new LinearGradientBrush(rc, SystemColors.ControlLightLight, SystemColors.ControlLight, 90.0f))
				{
				    // Draw the rectangle
					GraphicUtils.DrawRoundRectangle(e.Graphics, pen, brush, (float)rc.X, (float)rc.Y, (float)rc.Width, (float)rc.Height, 8.0f);

					// Check for assigned data
					if ((file!=null)&&(file.DataAssigned))
					{

						// Draw the thumbnail
						if(image != null)
						{
							// Get the pos
							int x = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
							// Centres the image in the 80x60 box that starts 13 and 15 pixels into
							// the row, 8 pixels inside the frame; a 48x48 image in a row at (0,0)
							// lands at (29,21).
							int y = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;

							// Draw the image
							e.Graphics.DrawImage(image, x, y, image.Width, image.Height);

							// Draw the texts
							StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
							// Each line of text is kept on one line and cut with an ellipsis; the
							// text column starts 110 pixels right of the row edge and is the row
							// width minus 120 wide.
							format.Trimming = StringTrimming.EllipsisCharacter;

							// Init
							rc = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);

							// File name
							using(Font font = new Font(Font, FontStyle.Bold))
							{
								// Selected rows use the highlight text colour so the text stays
								// readable on the highlighted background that DrawBackground
								// paints.
								using(SolidBrush textBrush = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText))
								{
									e.Graphics.DrawString(file.OriginalFileName, font, textBrush, rc, format);

									// Description
									rc = new Rectangle(rc.X, rc.Y + 20, rc.Width, rc.Height);
									// Lines step 20 pixels down from the top: name, description,
									// size, then original path.
									e.Graphics.DrawString(file.FileDescription, this.Font, textBrush, rc, format);

									// Size
									rc = new Rectangle(rc.X, rc.Y + 20, rc.Width, rc.Height);
									// The size line is drawn, and later lines moved down, only
									// when both data dimensions are positive; otherwise the path
									// takes its place.
									if (file.DataWidth > 0 && file.DataHeight > 0)
									{
										e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), this.Font, textBrush, rc, format);
										rc = new Rectangle(rc.X, rc.Y + 20, rc.Width, rc.Height);
									}

									// Original path
									e.Graphics.DrawString(file.OriginalPath, this.Font, textBrush, rc, format);
								}
							}

							image.Dispose();
						}
						else
						{
							// Draw the texts
							StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
							// Same text layout as the thumbnail branch, without the original path
							// line.
							format.Trimming = StringTrimming.EllipsisCharacter;

							// Init
							rc = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);

							// File name
							using(Font font = new Font(Font, FontStyle.Bold))
							{
								using(SolidBrush textBrush = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText))
								{
									e.Graphics.DrawString(file.OriginalFileName, font, textBrush, rc, format);

									// Description
									rc = new Rectangle(rc.X, rc.Y + 20, rc.Width, rc.Height);
									e.Graphics.DrawString(file.FileDescription, this.Font, textBrush, rc, format);

									// Size
									rc = new Rectangle(rc.X, rc.Y + 20, rc.Width, rc.Height);
									if (file.DataWidth > 0 && file.DataHeight > 0)
									{
										e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), this.Font, textBrush, rc, format);
										rc = new Rectangle(rc.X, rc.Y + 20, rc.Width, rc.Height);
									}
								}
							}						
						}
					}
					else
					{
						// Reached when the row has no file or the file has no data: the none
						// resource is centred like a thumbnail and only localized string 1423 is
						// printed.
						image = Properties.Resources.none48; 

						// Get the pos
						int x = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
						int y = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;

						// Draw the image
						e.Graphics.DrawImage(image, x, y, image.Width, image.Height);

						// Draw the texts
						StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
						format.Trimming = StringTrimming.EllipsisCharacter;

						// Init
						rc = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);

						// Description
						using(Font font = new Font(Font, FontStyle.Bold))
						{
							using(SolidBrush textBrush = new SolidBrush((e.State & DrawItemState.Selected) == DrawItemState.Selected ? SystemColors.HighlightText : SystemColors.ControlText))
							{
								e.Graphics.DrawString(infrastructure.LanguageManager.GetString(1423), font, textBrush, rc, format);
							}
						}

						image.Dispose();
					}
				}
			}
		}

		public int ImageID
		{
			get
			{
				// int.MinValue marks no selection, which holds before Infrastructure is set or
				// when no image had a matching file.
				if(cbImages.SelectedItem == null) return int.MinValue;
				return ((DataHolder)cbImages.SelectedItem).Image.IDImage;
			}
		}

		// Data holder
		private class DataHolder
		{
			/// <summary>
			/// Pairs the layout image, whose IDImage ImageID returns, with its SQL file, which
			/// supplies the thumbnail and text drawn for the row.
			/// </summary>
			public SQLFile SqlFile;
			public LayoutModule.Image Image;
		}

		public event EventHandler DataChanged;

		/// <summary>
		/// Raised for every index change, including the first selection made by LoadImages; the
		/// combo, not this control, is passed as sender.
		/// </summary>
		private void cbImages_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Fire the event
			if(DataChanged != null) DataChanged(sender, new EventArgs());
		}
	}
}
