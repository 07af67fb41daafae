/*
 * A user control for entering an image web address, with a clear button and a checkbox whose state
 * the owner reads through CheckUrl. DataChanged fires when the text changes by typing, clearing or
 * the normalisation on leaving the box. It does not fire when the owner sets URL, because that
 * setter holds a counter that suppresses the event.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.ImageSelector
{
	public enum ImageSelectorReturnType { FileName, URL, SkinImage };

	public class ImageURLControl : System.Windows.Forms.UserControl
	{
		private DesignerInfrastructure infrastructure;

		#region Events
		public event EventHandler DataChanged;
		#endregion

		#region UI Events

		/// <summary>
		/// True when no lock is held, which is when DataChanged may be raised.
		/// </summary>
		private bool eventsLocked() {return _eventsLock == 0;}
		private void lockEvents() {_eventsLock++;}
		/// <summary>
		/// Locks nest, so two lockEvents calls need two unlocks; the counter never drops below
		/// zero.
		/// </summary>
		private void unlockEvents() {if (_eventsLock > 0) _eventsLock--;}
		private int _eventsLock = 0;
		#endregion

		#region Form members

		private System.Windows.Forms.TextBox tbURL;
		private System.Windows.Forms.Label lblURL;
		private System.Windows.Forms.CheckBox cbCheckAddress;
		protected System.Windows.Forms.Button btnClear;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructor & Destrulctor

		public ImageURLControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}
		#endregion Constructor & Destrulctor

		public DesignerInfrastructure Infrastructure
		{
			get
			{
				return infrastructure;
			}
			set
			{
				infrastructure = value;
				// UpdateGUI dereferences the infrastructure, so assigning null skips it and keeps
				// the current labels.
				if (infrastructure != null) UpdateGUI();
			}
		}

		private void UpdateGUI()
		{
			lblURL.Text = infrastructure.LanguageManager.GetString(LanguageIndex.ImageSelectorGeneral_URL);
			cbCheckAddress.Text = infrastructure.LanguageManager.GetString(LanguageIndex.ImageSelectorGeneral_CheckURL);
		}

		#region UI Events

		private void tbURL_TextChanged(object sender, EventArgs e)
		{
			// Visibility is updated even while events are locked, so a URL set by the owner still
			// shows or hides the clear button.
			btnClear.Visible = (tbURL.Text != String.Empty);
			if (!eventsLocked()) return;

			if (DataChanged != null) DataChanged(sender, new EventArgs());
		}

		private void tbURL_Leave(object sender, EventArgs e)
		{
			tbURL.Text = tbURL.Text.Trim();
			if (tbURL.Text != null)
			{
				if (tbURL.Text != String.Empty && !tbURL.Text.ToLower().StartsWith("http:") && !tbURL.Text.ToLower().StartsWith("https:"))
					tbURL.Text = "http://" + tbURL.Text;
			}
		}
		#endregion

		#region Properties

		public String URL
		{
			get { return tbURL.Text; }
			set
			{
				// The lock covers only this assignment, so the owner's own update does not come
				// back to it as DataChanged.
				lockEvents();
				tbURL.Text = value;
				unlockEvents();
			}
		}

		#endregion

		#region Public methods
		public Boolean CheckUrl
		{
			get { return cbCheckAddress.Checked; }
		}
		#endregion

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			// Clear raises TextChanged, so owners get DataChanged and the button hides.
			tbURL.Clear();
		}
		/// <summary>
		/// Uvolnění prostředků používaných aplikací
		/// </summary>
		/// <param name="disposing">Pokud má být uvolněn i spravovaný prostředek, potom je hodnota true, jinak false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbURL = new System.Windows.Forms.TextBox();
			this.lblURL = new System.Windows.Forms.Label();
			this.cbCheckAddress = new System.Windows.Forms.CheckBox();
			this.btnClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbURL
			// 
			this.tbURL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.tbURL.Location = new System.Drawing.Point(0, 15);
			this.tbURL.Name = "tbURL";
			this.tbURL.Size = new System.Drawing.Size(343, 21);
			this.tbURL.TabIndex = 3;
			this.tbURL.TextChanged += new System.EventHandler(this.tbURL_TextChanged);
			this.tbURL.Leave += new System.EventHandler(this.tbURL_Leave);
			// 
			// lblURL
			// 
			this.lblURL.AutoSize = true;
			this.lblURL.Location = new System.Drawing.Point(0, 0);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(26, 13);
			this.lblURL.TabIndex = 2;
			this.lblURL.Text = "URL";
			// 
			// cbCheckAddress
			// 
			this.cbCheckAddress.AutoSize = true;
			this.cbCheckAddress.Checked = true;
			this.cbCheckAddress.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCheckAddress.Location = new System.Drawing.Point(0, 42);
			this.cbCheckAddress.Name = "cbCheckAddress";
			this.cbCheckAddress.Size = new System.Drawing.Size(161, 17);
			this.cbCheckAddress.TabIndex = 4;
			this.cbCheckAddress.Text = "Overit url a stahnout nahled";
			this.cbCheckAddress.UseVisualStyleBackColor = true;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClear.BackColor = System.Drawing.SystemColors.Control;
			this.btnClear.Location = new System.Drawing.Point(346, 15);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(23, 21);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "×";
			this.btnClear.UseVisualStyleBackColor = false;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// ImageURLControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.cbCheckAddress);
			this.Controls.Add(this.tbURL);
			this.Controls.Add(this.lblURL);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "ImageURLControl";
			this.Size = new System.Drawing.Size(372, 102);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
