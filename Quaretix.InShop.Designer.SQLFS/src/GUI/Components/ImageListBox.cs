/*
 * Shows a list whose rows each pair two files side by side: a left slot for
 * ImageListBoxItem.ThumbnailFile and a right slot for PictureFile. OnDrawItem splits each row in
 * half, and DrawImage paints a rounded frame in each slot with the file's thumbnail, a fallback
 * icon from the assembly's embedded resources, or a placeholder. Next to the frame it writes the
 * file's text lines. The mouse handlers hit-test the same frame geometry through
 * GetItemUnderMouseCursor, so the hand cursor and the two click events line up with what is drawn.
 * The placeholder titles and the size-line format can be changed through properties.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.IO;
using System.Resources;
using Quaretix.InShop.Designer.SQLFS;
using System.Drawing.Imaging;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Every entry in Items must be an ImageListBoxItem, since drawing and hit-testing cast without
    /// checking.
    /// </summary>
    public class ImageListBox : ListBox
    {

        /// <summary>
        /// Width of the area a slot image is centred in; for a 48x48 icon, imageX = bounds.X + 13 +
        /// (80 - 48) / 2 = bounds.X + 29, putting the icon's centre at bounds.X + 53, the middle of
        /// the 96-wide frame starting at bounds.X + 5.
        /// </summary>
        private const int THUMBNAIL_WIDTH = 80;
        /// <summary>
        /// Vertical counterpart: imageY = bounds.Y + 15 + (60 - 48) / 2 = bounds.Y + 21, centring a
        /// 48-high icon at bounds.Y + 45, the middle of the 76-high frame starting at bounds.Y + 7.
        /// </summary>
        private const int THUMBNAIL_HEIGHT = 60;

        /// <summary>
        /// Title drawn in a left slot that has no file or no data; replaceable through
        /// StrThumbnailNoItem.
        /// </summary>
        private string strThumbnailNoItem = "Obrazek neni k dispozici.";
        /// <summary>
        /// Title drawn in a right slot that has no file or no data; replaceable through
        /// StrImageNoItem.
        /// </summary>
        private string strImageNoItem = "Obrazek neni k dispozici.";
        /// <summary>
        /// Composite format for the size line: {0} is DataWidth, {1} DataHeight and {2} the text
        /// from GetFileSizeString.
        /// </summary>
        private string strSizeFormat = @"{0}x{1} pixelu, {2}";

        /// <summary>
        /// imgType is 1 when the click hit the left slot and 2 for the right slot; the handler
        /// receives the SQLFile stored in that slot.
        /// </summary>
        public delegate void OnMouseImageClick(object sender, SQLFile sqlFile, short imgType);
        /// <summary>
        /// Raised for a slot whose SQLFile exists but has DataAssigned false; index is the row
        /// under the pointer, so the handler can fill that item.
        /// </summary>
        public delegate void OnMouseImageEmptyClick(object sender, int index, short imgType);

        public event OnMouseImageClick MouseImageClick;
        public event OnMouseImageEmptyClick MouseImageEmptyClick;

        public ImageListBox():base()
        {

            // Fixed owner drawing makes OnDrawItem paint every row at one height; 95 pixels leaves
            // room for the 76-pixel frame drawn 7 pixels down, plus the separator line on the
            // bottom pixel.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.ItemHeight = 95;

            // Double buffering avoids flicker from the gradients, frames and text layered in each
            // row.
            this.DoubleBuffered = true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Slot widths are half the row width, so a width change moves both frames and all
            // text; the whole control is repainted, not only the newly exposed area.
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Resets the hand cursor that OnMouseMove may have left set.
            this.Cursor = Cursors.Default;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            short imgtype = 0;
            SQLFile sqlFile = GetItemUnderMouseCursor(e, out imgtype);
            // The hand cursor appears only over a slot frame whose file has a thumbnail; frames
            // without one, gaps and empty space keep the default cursor.
            if (sqlFile != null && sqlFile.IsThumbnailAssigned())
            {
                this.Cursor = Cursors.Hand;
            }
            else
                this.Cursor = Cursors.Default;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Only left clicks raise the image events.
            if(e.Button != MouseButtons.Left)
                return;

            // The hit test runs only when at least one handler is attached.
            if ((MouseImageClick != null) || (MouseImageEmptyClick != null))
            {

                short imgtype = 0;
                SQLFile sqlFile = GetItemUnderMouseCursor(e, out imgtype);
                // A slot counts as an image click when its file has a thumbnail, or when its
                // ImageType is 1 even without a thumbnail. Otherwise the empty-click event fires
                // only for a file that exists with DataAssigned false; a slot holding null raises
                // neither event.
                if ((sqlFile != null) && (sqlFile.IsThumbnailAssigned() || sqlFile.ImageType == 1))
                {
                    if (MouseImageClick != null)
                        MouseImageClick(this, sqlFile, imgtype);
                }
                else
                    if ((sqlFile != null) && !sqlFile.DataAssigned && (MouseImageEmptyClick != null))
                        MouseImageEmptyClick(this, IndexFromPoint(e.X, e.Y), imgtype);
            }
        }

        /// <summary>
        /// Returns the SQLFile of the slot frame under the pointer and sets imgtype to 1 for the
        /// left frame and 2 for the right one. Off any row or between frames it returns null with
        /// imgtype 0; over a frame whose slot holds null it returns null with imgtype 1 or 2.
        /// </summary>
        private SQLFile GetItemUnderMouseCursor(MouseEventArgs e, out short imgtype)
        {
            SQLFile retFile=null;
            imgtype = 0;

            // IndexFromPoint gives ListBox.NoMatches (-1) when no row is under the point, which
            // the next check filters out.
            int i = IndexFromPoint(e.X, e.Y);
            if (i >= 0)
            {
                Rectangle iRect = GetItemRectangle(i);
                // Halving the row rectangle yields the left slot; with a 400-pixel row the left
                // frame spans x 5 to 101, and after shifting by 200 the right frame spans 205 to
                // 301.
                iRect.Width = iRect.Width/2;
                // Same 96x76 frame at offset (5, 7) that DrawImage paints, so the clickable area
                // matches the drawing; changing one without the other misaligns them.
                Rectangle thR = new Rectangle(iRect.X + 5, iRect.Y + 7, 96, 76);
                
                // Strict comparisons leave the frame's edge pixels outside the hit area.
                if (e.X > thR.Left && e.Y > thR.Top && e.X < thR.Right && e.Y < thR.Bottom)
                {
                    //thumbnail
                    retFile = ((ImageListBoxItem)Items[i]).ThumbnailFile;
                    imgtype = 1;
                }
                else
                {
                    // Moves the rectangle onto the right half before building the second frame.
                    iRect.X += iRect.Width;
                    thR = new Rectangle(iRect.X + 5, iRect.Y + 7, 96, 76);
                    if (e.X > thR.Left && e.Y > thR.Top && e.X < thR.Right && e.Y < thR.Bottom)
                    {
                        retFile = ((ImageListBoxItem)Items[i]).PictureFile;
                        imgtype = 2;
                    }
                        
                }
            }

            return retFile;
        }


        /// <summary>
        /// Skips index -1, which ListBox passes when it has no item to draw. Otherwise it paints,
        /// in this order, the background, a gradient over the top third of unselected rows, a
        /// separator on the row's last pixel, and then the two slots.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (e.Index >= 0 && Items.Count > 0)
            {
                Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height / 3);
                e.DrawBackground();

                // Selected rows keep the highlight fill from DrawBackground, and only unselected
                // rows get the gradient.
                if ((e.State & DrawItemState.Selected) != DrawItemState.Selected)
                {
                    using (LinearGradientBrush LGB = new LinearGradientBrush(bounds, SystemColors.ControlLight,
                        SystemColors.ControlLightLight, 90))
                        e.Graphics.FillRectangle(LGB, bounds);
                }

                e.Graphics.DrawLine(new Pen(Color.Black), new Point(e.Bounds.X, e.Bounds.Bottom - 1), new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

                // Cast assumes the item is an ImageListBoxItem.
                ImageListBoxItem item = (ImageListBoxItem)Items[e.Index];

                // Both halves go through DrawImage even without a thumbnail, so the frame and
                // placeholder still appear. A null ThumbnailFile or PictureFile is drawn as an
                // empty slot.
                if (item.ThumbnailFile != null && item.ThumbnailFile.IsThumbnailAssigned())
                {
                    // A new Image is decoded from the thumbnail bytes on every paint and released
                    // when this block ends.
                    using (Image itemImage = item.ThumbnailFile.GetThumbnailAsImage())
                    {
                        DrawImage(e, item.ThumbnailFile, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height), itemImage, true);
                    }
                }
                else
                    DrawImage(e, item.ThumbnailFile, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height), null, true);

                if (item.PictureFile != null && item.PictureFile.IsThumbnailAssigned())
                {
                    // The picture slot also draws its file's thumbnail bytes rather than decoding
                    // the full Data.
                    using (Image itemImage = item.PictureFile.GetThumbnailAsImage())
                    {
                        DrawImage(e, item.PictureFile, new Rectangle(e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y, e.Bounds.Width /2 , e.Bounds.Height), itemImage, false);
                    }
                }
                else
                {
                    DrawImage(e, item.PictureFile, new Rectangle(e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y, e.Bounds.Width / 2, e.Bounds.Height), null, false);

                }
            }
        }
        

        /// <summary>
        /// Paints one slot: a rounded 96x76 frame at (5, 7) inside bounds, then one of three
        /// layouts. A file with data and an image gets the image centred in the frame plus up to
        /// four text lines. A file with data but no loadable image gets the text without the path.
        /// A null file, or one without data, gets the none48 icon and the placeholder title picked
        /// by thumbnail.
        /// </summary>
        private void DrawImage(DrawItemEventArgs e, SQLFile file, Rectangle bounds, Image image, bool thumbnail )
        {
            Rectangle itemRect = new Rectangle(bounds.X + 5, bounds.Y + 7, 96, 76);
 
            // A file with data but no thumbnail falls back to the embedded globe icon, so the slot
            // still shows a picture.
            if (image == null && file != null && file.DataAssigned)
                image = GetResourceImage("Resources.globe48.png");

            using (Pen pen = new Pen(Color.Gray))
            {
                using (LinearGradientBrush LGB2 = new LinearGradientBrush(itemRect, SystemColors.ControlLightLight,
                    SystemColors.ControlLight, 90))
                {

                    // The frame is drawn first so the image and text land on top of it.
                    GraphicUtils.DrawRoundRectangle(e.Graphics, pen, LGB2, itemRect.X, itemRect.Y, itemRect.Width, itemRect.Height, 8);

                    if (file != null && file.DataAssigned)
                    {
                        if (image != null)
                        {
                            // Centres the image in an 80x60 area at (13, 15), which sits 8 pixels
                            // inside the frame on every side; an image larger than 80x60 gets a
                            // negative offset and extends beyond that area.
                            int imageX = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
                            int imageY = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;

                            e.Graphics.DrawImage(image, imageX, imageY, image.Width, image.Height);

                            // NoWrap with ellipsis trimming keeps each entry on one line and
                            // shortens long text with an ellipsis instead of wrapping.
                            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
                            stringFormat.Trimming = StringTrimming.EllipsisCharacter;


                            // The text column starts 110 pixels in and ends 10 pixels before the
                            // slot's right edge, so a 300-pixel slot gives a 180-pixel column.
                            // Lines then step down 20 pixels at a time.
                            itemRect = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
                            using (Font titleFont = new Font(Font, FontStyle.Bold))
                            {
                                // Selected rows use the highlight text colour so the text stays
                                // readable on the selection background.
                                using (SolidBrush textBrush = new SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText))
                                {
                                    e.Graphics.DrawString(file.OriginalFileName, titleFont, textBrush, itemRect, stringFormat);

                                    itemRect = new Rectangle(itemRect.X, itemRect.Y + 20, itemRect.Width, itemRect.Height);
                                    e.Graphics.DrawString(file.FileDescription, Font, textBrush, itemRect, stringFormat);

                                    itemRect = new Rectangle(itemRect.X, itemRect.Y + 20, itemRect.Width, itemRect.Height);
                                    // The size line appears only when both dimensions are
                                    // positive, and their initial int.MinValue counts as unknown;
                                    // when it is skipped, the path moves up into its place.
                                    if (file.DataWidth > 0 && file.DataHeight > 0)
                                    {
                                        e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, textBrush, itemRect, stringFormat);
                                        itemRect = new Rectangle(itemRect.X, itemRect.Y + 20, itemRect.Width, itemRect.Height);
                                    }

                                    e.Graphics.DrawString(file.OriginalPath, Font, textBrush, itemRect, stringFormat);
                                }
                            }
                            
                            // Releases the image after drawing, which covers the globe icon loaded
                            // above.
                            image.Dispose();
                        }
                        else
                        {
                            // Reached when the globe icon could not be loaded: the same text lines
                            // are drawn without an image, and the path is left out.
                            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
                            stringFormat.Trimming = StringTrimming.EllipsisCharacter;


                            itemRect = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
                            using (Font titleFont = new Font(Font, FontStyle.Bold))
                            {
                                using (SolidBrush textBrush = new SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText))
                                {
                                    e.Graphics.DrawString(file.OriginalFileName, titleFont, textBrush, itemRect, stringFormat);

                                    itemRect = new Rectangle(itemRect.X, itemRect.Y + 20, itemRect.Width, itemRect.Height);
                                    e.Graphics.DrawString(file.FileDescription, Font, textBrush, itemRect, stringFormat);

                                    itemRect = new Rectangle(itemRect.X, itemRect.Y + 20, itemRect.Width, itemRect.Height);
                                    if (file.DataWidth > 0 && file.DataHeight > 0)
                                    {
                                        e.Graphics.DrawString(string.Format(strSizeFormat, file.DataWidth, file.DataHeight, file.GetFileSizeString()), Font, textBrush, itemRect, stringFormat);
                                        itemRect = new Rectangle(itemRect.X, itemRect.Y + 20, itemRect.Width, itemRect.Height);
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // Null file or no data: only the embedded none48 icon and the placeholder
                        // title are shown.
                        image = GetResourceImage("Resources.none48.png");

                        int imageX = bounds.X + 13 + (THUMBNAIL_WIDTH - image.Width) / 2;
                        int imageY = bounds.Y + 15 + (THUMBNAIL_HEIGHT - image.Height) / 2;

                        e.Graphics.DrawImage(image, imageX, imageY, image.Width, image.Height);

                        StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
                        stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                        itemRect = new Rectangle(bounds.X + THUMBNAIL_WIDTH + 30, bounds.Y + 7, bounds.Width - THUMBNAIL_WIDTH - 40, 30);
                        using (Font titleFont = new Font(Font, FontStyle.Bold))
                        {
                            using (SolidBrush textBrush = new SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? SystemColors.HighlightText : SystemColors.ControlText))
                            {
                                // thumbnail is true for the left slot and chooses between the two
                                // configurable placeholder texts.
                                e.Graphics.DrawString(thumbnail ? strThumbnailNoItem : strImageNoItem, titleFont, textBrush, itemRect, stringFormat);
                            }
                        }
                        image.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Loads a PNG embedded in this control's assembly; the manifest name is the fixed
        /// namespace prefix followed by name. Any failure to build the bitmap, including a null
        /// stream for a missing resource, yields null.
        /// </summary>
        private Image GetResourceImage(string name)
        {
            Image img = null;

            Assembly myAssembly = this.GetType().Assembly;
            string res = "Quaretix.InShop.Designer.SQLFS." + name;
            Stream myStream = myAssembly.GetManifestResourceStream(res);
            

            try
            {
                img = new Bitmap(myStream);
            }
            catch 
            {
                img = null;
            }

            return img;
        }

        public string StrThumbnailNoItem
        {
            get
            {
                return strThumbnailNoItem;
            }
            set
            {
                strThumbnailNoItem = value;
            }
        }

        public string StrImageNoItem
        {
            get
            {
                return strImageNoItem;
            }
            set
            {
                strImageNoItem = value;
            }
        }

        /// <summary>
        /// A new format may use argument indexes 0 to 2 only; a higher index makes string.Format
        /// throw during painting.
        /// </summary>
        public string StrSizeFormat
        {
            get
            {
                return strSizeFormat;
            }
            set
            {
                strSizeFormat = value;
            }
        }
    }

    /// <summary>
    /// One row of ImageListBox: the file for the left slot and the file for the right slot. Either
    /// may be null, which draws a placeholder and raises no click event for that slot.
    /// </summary>
    public class ImageListBoxItem
    {
        private SQLFile thumbnailFile;
        private SQLFile pictureFile;
        public bool Selected;
  
        public ImageListBoxItem(SQLFile thumbnailFile, SQLFile pictureFile)
        {
            this.thumbnailFile = thumbnailFile;
            this.pictureFile = pictureFile;
        }

        public SQLFile ThumbnailFile
        {
            get
            {
                return thumbnailFile;
            }
            set
            {
                thumbnailFile = value;
            }
        }

        public SQLFile PictureFile
        {
            get
            {
                return pictureFile;
            }
            set
            {
                pictureFile = value;
            }
        }

    }
}
