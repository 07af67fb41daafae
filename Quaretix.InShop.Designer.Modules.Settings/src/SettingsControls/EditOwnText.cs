/*
 * A fixed-size name dialog. The constructor localizes the captions, and OK stays disabled while
 * the trimmed text is empty. Clicking OK stores the trimmed text, which callers then read back
 * through OwnTextName.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules.Settings;

namespace Quaretix.InShop.Designer.Modules.Settings.SettingsControls
{
	public partial class EditOwnText : Form
	{
		private string  _OwnTextName;

		public string OwnTextName
		{
			get 
			{
                return _OwnTextName;
			}
			set
			{
                _OwnTextName = value;
                // Pre-fills the edit box, so the name given by the caller appears for editing.
                leOwnTextName.Text = _OwnTextName;
			}
		}

		public EditOwnText()
		{
			InitializeComponent();

            btnEOTOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
            btnEOTCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
            leOwnTextName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1729);
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1728);

            // Run once so that OK starts disabled when the box is empty; the handler ignores its
            // null arguments.
            leOwnTextName_TextChanged(null, null);
		}

		private void btnEOTOK_Click(object sender, EventArgs e)
		{
			try
			{
				// Text that is only whitespace leaves the previous name in place, although the
				// button's DialogResult still closes the dialog with OK.
				if (leOwnTextName.Text.Trim().Length > 0)
					_OwnTextName = leOwnTextName.Text.Trim();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

        private void leOwnTextName_TextChanged(object sender, EventArgs e)
        {
            btnEOTOK.Enabled = leOwnTextName.Text.Trim() != string.Empty;
        }
    }
}
