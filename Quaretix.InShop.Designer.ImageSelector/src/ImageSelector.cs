/*
 * Shows a modal image-selection dialog and turns its outcome into out parameters. The two shorter
 * overloads forward to the full one. By default they show the remote address option, use filter
 * text id 0 and pass an empty original file name. When the dialog returns OK, its selected source
 * decides which child control supplies fileName and which return type is reported. On any other
 * result the method returns false and the outputs keep their reset values.
 */
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.ImageSelector
{
	public static class ImageSelector
	{
		public static bool SelectImage(DesignerInfrastructure infrastructure, out string fileName, out bool checkURL, out ImageSelectorReturnType returnType, bool showSkinImageControl)
		{
			return SelectImage(infrastructure, out fileName, out checkURL, out returnType, showSkinImageControl, true, 0);
		}

		public static bool SelectImage(DesignerInfrastructure infrastructure, out string fileName, out bool checkURL, out ImageSelectorReturnType returnType, bool showSkinImageControl, bool ShowRemoteUrl, int FilterTextID)
		{
			return SelectImage(infrastructure, string.Empty, out fileName, out checkURL, out returnType, showSkinImageControl, ShowRemoteUrl, FilterTextID);
		}

		public static bool SelectImage(DesignerInfrastructure infrastructure, string originalFileName, out string fileName, out bool checkURL, out ImageSelectorReturnType returnType, bool showSkinImageControl, bool ShowRemoteUrl, int FilterTextID)
		{
            bool res = false;

			// Outputs are reset first, so a cancelled dialog yields an empty name, no URL check
			// and the FileName type.
			fileName = string.Empty;
			checkURL = false;
			returnType = ImageSelectorReturnType.FileName;
			
			ImageSelectorForm dlg = new ImageSelectorForm(showSkinImageControl, ShowRemoteUrl, FilterTextID);
			dlg.OriginalFileName = originalFileName;
			dlg.Infrastructure = infrastructure;

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				// The dialog's source: 0 is a local file, 1 is a web address, and any other is a
				// skin image.
				if(dlg.SelectedSource() == 0)
				{
					returnType = ImageSelectorReturnType.FileName;
					fileName = dlg.ImageFileControl.FileName;
				}
				else if(dlg.SelectedSource() == 1)
				{
					returnType = ImageSelectorReturnType.URL;
					fileName = dlg.ImageURLControl.URL;
					checkURL = dlg.ImageURLControl.CheckUrl;
				}
				else
				{
					returnType = ImageSelectorReturnType.SkinImage;
					// ImageID is int.MinValue when nothing is selected, so in that case fileName
					// becomes the text "-2147483648".
					fileName = dlg.SkinImageControl.ImageID.ToString();
				}

				res = true;
			}

			return res;
		}
	}
}
