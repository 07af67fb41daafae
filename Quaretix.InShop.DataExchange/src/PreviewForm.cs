/*
 * Shows the mailing preview dialog for Url. Result becomes true only if the dialog closes with OK.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
	{
	public class PreviewForm
		{
		public string Url;

		public void ShowPreviewForm()
			{
			MailingPreviewForm form = new MailingPreviewForm();
			form.ShopUrl = Url;
			if (System.Windows.Forms.DialogResult.OK == form.ShowDialog())
				Result = true;
			}
		public bool Result = false;

		}
	}
