using System;
using System.Drawing;
using System.IO;

namespace Quaretix.Utils
{
	/// <summary>
	/// Cteni vlozenych zdroju (embedded resources) sestavy.
	/// </summary>
	public static class ResourceHelper
	{
		/// <summary>
		/// Obrazek vlozeny v sestave typu type pod jmenem resourceName; null, kdyz tam neni.
		/// </summary>
		public static Image GetImage(Type type, string resourceName)
		{
			using (Stream stream = type.Assembly.GetManifestResourceStream(resourceName))
			{
				if (stream == null)
					return null;

				using (Image image = Image.FromStream(stream))
					return new Bitmap(image);
			}
		}
	}
}
