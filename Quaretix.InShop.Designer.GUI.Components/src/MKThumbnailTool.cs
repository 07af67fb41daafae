using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Makes thumbnails of pictures.
    /// </summary>
    public static class MKThumbnailTool
    {
        /// <summary>
        /// A new width x height picture with the image scaled into it (the caller keeps the aspect
        /// ratio by choosing the size).
        /// </summary>
        public static Image GenerateThumbnail(Image image, int width, int height)
        {
            Bitmap thumbnail = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(thumbnail))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, new Rectangle(0, 0, width, height));
            }
            return thumbnail;
        }
    }
}
