using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Struct that contains path to the image and its size.
    /// </summary>
    public struct ImageInfo
    {
        /// <summary>
        /// path to the image
        /// </summary>
        public string Path;
        /// <summary>
        /// height of the image
        /// </summary>
        public int Height;
        /// <summary>
        /// width of the image
        /// </summary>
        public int Width;
		/// <summary>
		/// Is this image info defined?
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// An image counts as empty when the path is null or "", whatever the sizes are.
				return (string.IsNullOrEmpty(this.Path));
			}
		}
        /// <summary>
        /// constructor with all values
        /// </summary>
        /// <param name="path"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        public ImageInfo(string path, int height, int width)
        {
            Path = path;
            Height = height;
            Width = width;
        }
    }
}
