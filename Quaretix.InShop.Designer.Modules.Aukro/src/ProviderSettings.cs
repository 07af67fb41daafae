/*
 * Edits the auction provider's login name, password, WebAPI key and preferred city in a fixed-size
 * dialog. UpdateGuiData must run before the dialog is shown: it keeps the provider object and
 * fills the boxes from it. The OK handler then writes the boxes back into that same object, calls
 * Save and only then closes the dialog with OK.
 */
namespace Quaretix.InShop.Designer.Modules.Aukro
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Quaretix.InShop.Modules.Aukro;

	/// <summary>
	/// Prihlasovaci udaje poskytovatele aukci (uzivatel, heslo, WebAPI klic) a mesto, ktere se
	/// predvyplni novym aukcim (PreferredCity). Prazdne heslo ponecha ulozeny hash.
	/// </summary>
	public class ProviderSettings : Form
	{
		/// <summary>
		/// Set only by UpdateGuiData; btnOK_Click dereferences it, so pressing OK before that call
		/// throws NullReferenceException.
		/// </summary>
		private AuctionProvider provider;
		private TextBox txtUserName;
		private TextBox txtPassword;
		private TextBox txtWebAPIkey;
		private TextBox txtCity;
		private Button btnOK;
		private Button btnCancel;

		public ProviderSettings()
		{
			Text = "Aukro";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(300, 210);
			// Rows 0 to 3 sit 40 pixels apart, so row 3 places its box at y 150, just above the
			// buttons at y 176.
			txtUserName = AddField("txtUserName", 0, "Login");
			txtPassword = AddField("txtPassword", 1, InstanceInfo.Infrastructure.LanguageManager.GetString(eStringID.PasswordLabel));
			txtPassword.UseSystemPasswordChar = true;
			txtWebAPIkey = AddField("txtWebAPIkey", 2, "WebAPI");
			txtCity = AddField("txtCity", 3, InstanceInfo.Infrastructure.LanguageManager.GetString(124));
			btnOK = new Button();
			btnOK.Name = "btnOK";
			btnOK.Text = "OK";
			btnOK.Location = new Point(132, 176);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel = new Button();
			btnCancel.Name = "btnCancel";
			btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
			btnCancel.Location = new Point(214, 176);
			// Cancel closes the dialog through its DialogResult and never touches the provider.
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// Places a caption label 16 pixels above a 280-wide text box in the given row. For row 2
		/// the label lands at y 94 and the box at y 110.
		/// </summary>
		private TextBox AddField(string name, int row, string caption)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(10, 14 + row * 40);
			label.AutoSize = true;
			TextBox edit = new TextBox();
			edit.Name = name;
			edit.Location = new Point(10, 30 + row * 40);
			edit.Width = 280;
			Controls.Add(label);
			Controls.Add(edit);
			return edit;
		}

		public void UpdateGuiData(AuctionProvider provider)
		{
			this.provider = provider;
			txtUserName.Text = provider.UserName;
			// The box always starts empty, so the stored value never reaches the screen.
			txtPassword.Text = string.Empty;
			txtWebAPIkey.Text = provider.WebAPIkey;
			txtCity.Text = provider.PreferredCity;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			provider.UserName = txtUserName.Text;
			// Any typed text, even a single space, replaces the stored password.
			if (txtPassword.Text.Length > 0)
				provider.UserPassword = txtPassword.Text;
			provider.WebAPIkey = txtWebAPIkey.Text;
			provider.PreferredCity = txtCity.Text;
			// If Save throws, DialogResult stays unset and the dialog remains open, with the edits
			// already copied into the provider.
			provider.Save();
			DialogResult = DialogResult.OK;
		}
	}
}
