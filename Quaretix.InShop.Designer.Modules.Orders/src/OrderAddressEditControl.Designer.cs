namespace Quaretix.InShop.Designer.Modules.Orders
{
	partial class OrderAddressEditControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactFax;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactPhone;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactDic;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactIc;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactEmail;
		private System.Windows.Forms.Button btnContactCountry;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactState;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactCountry;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactZip;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactCity;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactCo;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactCp;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactStreet;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactTitleAfter;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactSurname;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactFirstName;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactTitle;
		private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleContactCompanyName;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnContactCountry = new System.Windows.Forms.Button();
			this.avleContactFax = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactPhone = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactDic = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactIc = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactEmail = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactState = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactCountry = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactZip = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactCity = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactCo = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactCp = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactStreet = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactTitleAfter = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactSurname = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactFirstName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactTitle = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.avleContactCompanyName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.SuspendLayout();
			// 
			// btnContactCountry
			// 
			this.btnContactCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnContactCountry.Location = new System.Drawing.Point(111, 214);
			this.btnContactCountry.Name = "btnContactCountry";
			this.btnContactCountry.Size = new System.Drawing.Size(22, 21);
			this.btnContactCountry.TabIndex = 184;
			this.btnContactCountry.Text = "…";
			this.btnContactCountry.UseVisualStyleBackColor = true;
			this.btnContactCountry.Click += new System.EventHandler(this.btnContactCountry_Click);
			// 
			// avleContactFax
			// 
			this.avleContactFax.AcceptsReturn = true;
			this.avleContactFax.AcceptsTab = true;
			this.avleContactFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactFax.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactFax.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactFax.LabelSpacing = 0;
			this.avleContactFax.LabelText = "Fax";
			this.avleContactFax.Location = new System.Drawing.Point(127, 293);
			this.avleContactFax.Name = "avleContactFax";
			this.avleContactFax.Size = new System.Drawing.Size(120, 20);
			this.avleContactFax.TabIndex = 188;
			this.avleContactFax.TextChanged += new System.EventHandler(this.avleContactFax_TextChanged);
			// 
			// avleContactPhone
			// 
			this.avleContactPhone.AcceptsReturn = true;
			this.avleContactPhone.AcceptsTab = true;
			this.avleContactPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactPhone.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactPhone.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactPhone.LabelSpacing = 0;
			this.avleContactPhone.LabelText = "Telefon";
			this.avleContactPhone.Location = new System.Drawing.Point(3, 293);
			this.avleContactPhone.Name = "avleContactPhone";
			this.avleContactPhone.Size = new System.Drawing.Size(118, 20);
			this.avleContactPhone.TabIndex = 187;
			this.avleContactPhone.TextChanged += new System.EventHandler(this.avleContactPhone_TextChanged);
			// 
			// avleContactDic
			// 
			this.avleContactDic.AcceptsReturn = true;
			this.avleContactDic.AcceptsTab = true;
			this.avleContactDic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactDic.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactDic.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactDic.LabelSpacing = 0;
			this.avleContactDic.LabelText = "DIČ";
			this.avleContactDic.Location = new System.Drawing.Point(127, 58);
			this.avleContactDic.Name = "avleContactDic";
			this.avleContactDic.Size = new System.Drawing.Size(120, 20);
			this.avleContactDic.TabIndex = 173;
			this.avleContactDic.TextChanged += new System.EventHandler(this.avleContactDic_TextChanged);
			// 
			// avleContactIc
			// 
			this.avleContactIc.AcceptsReturn = true;
			this.avleContactIc.AcceptsTab = true;
			this.avleContactIc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactIc.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactIc.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactIc.LabelSpacing = 0;
			this.avleContactIc.LabelText = "IČO";
			this.avleContactIc.Location = new System.Drawing.Point(3, 58);
			this.avleContactIc.Name = "avleContactIc";
			this.avleContactIc.Size = new System.Drawing.Size(118, 20);
			this.avleContactIc.TabIndex = 172;
			this.avleContactIc.TextChanged += new System.EventHandler(this.avleContactIc_TextChanged);
			// 
			// avleContactEmail
			// 
			this.avleContactEmail.AcceptsReturn = true;
			this.avleContactEmail.AcceptsTab = true;
			this.avleContactEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactEmail.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactEmail.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactEmail.LabelSpacing = 0;
			this.avleContactEmail.LabelText = "Mail";
			this.avleContactEmail.Location = new System.Drawing.Point(3, 254);
			this.avleContactEmail.Name = "avleContactEmail";
			this.avleContactEmail.Size = new System.Drawing.Size(244, 20);
			this.avleContactEmail.TabIndex = 186;
			this.avleContactEmail.TextChanged += new System.EventHandler(this.avleContactEmail_TextChanged);
			// 
			// avleContactState
			// 
			this.avleContactState.AcceptsReturn = true;
			this.avleContactState.AcceptsTab = true;
			this.avleContactState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactState.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactState.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactState.LabelSpacing = 0;
			this.avleContactState.LabelText = "Stat";
			this.avleContactState.Location = new System.Drawing.Point(139, 214);
			this.avleContactState.Name = "avleContactState";
			this.avleContactState.Size = new System.Drawing.Size(108, 20);
			this.avleContactState.TabIndex = 185;
			this.avleContactState.TextChanged += new System.EventHandler(this.avleContactState_TextChanged);
			// 
			// avleContactCountry
			// 
			this.avleContactCountry.AcceptsReturn = true;
			this.avleContactCountry.AcceptsTab = true;
			this.avleContactCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactCountry.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactCountry.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactCountry.LabelSpacing = 0;
			this.avleContactCountry.LabelText = "Zeme";
			this.avleContactCountry.Location = new System.Drawing.Point(3, 214);
			this.avleContactCountry.Name = "avleContactCountry";
			this.avleContactCountry.ReadOnly = true;
			this.avleContactCountry.Size = new System.Drawing.Size(102, 20);
			this.avleContactCountry.TabIndex = 183;
			this.avleContactCountry.TextChanged += new System.EventHandler(this.avleContactCountry_TextChanged);
			// 
			// avleContactZip
			// 
			this.avleContactZip.AcceptsReturn = true;
			this.avleContactZip.AcceptsTab = true;
			this.avleContactZip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactZip.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactZip.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactZip.LabelSpacing = 0;
			this.avleContactZip.LabelText = "PSC";
			this.avleContactZip.Location = new System.Drawing.Point(172, 175);
			this.avleContactZip.Name = "avleContactZip";
			this.avleContactZip.Size = new System.Drawing.Size(75, 20);
			this.avleContactZip.TabIndex = 182;
			this.avleContactZip.TextChanged += new System.EventHandler(this.avleContactZip_TextChanged);
			// 
			// avleContactCity
			// 
			this.avleContactCity.AcceptsReturn = true;
			this.avleContactCity.AcceptsTab = true;
			this.avleContactCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactCity.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactCity.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactCity.LabelSpacing = 0;
			this.avleContactCity.LabelText = "Mesto";
			this.avleContactCity.Location = new System.Drawing.Point(3, 175);
			this.avleContactCity.Name = "avleContactCity";
			this.avleContactCity.Size = new System.Drawing.Size(163, 20);
			this.avleContactCity.TabIndex = 181;
			this.avleContactCity.TextChanged += new System.EventHandler(this.avleContactCity_TextChanged);
			// 
			// avleContactCo
			// 
			this.avleContactCo.AcceptsReturn = true;
			this.avleContactCo.AcceptsTab = true;
			this.avleContactCo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactCo.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactCo.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactCo.LabelSpacing = 0;
			this.avleContactCo.LabelText = "c.o.";
			this.avleContactCo.Location = new System.Drawing.Point(139, 136);
			this.avleContactCo.Name = "avleContactCo";
			this.avleContactCo.Size = new System.Drawing.Size(52, 20);
			this.avleContactCo.TabIndex = 179;
			this.avleContactCo.TextChanged += new System.EventHandler(this.avleContactCo_TextChanged);
			// 
			// avleContactCp
			// 
			this.avleContactCp.AcceptsReturn = true;
			this.avleContactCp.AcceptsTab = true;
			this.avleContactCp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactCp.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactCp.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactCp.LabelSpacing = 0;
			this.avleContactCp.LabelText = "c.p.";
			this.avleContactCp.Location = new System.Drawing.Point(197, 136);
			this.avleContactCp.Name = "avleContactCp";
			this.avleContactCp.Size = new System.Drawing.Size(50, 20);
			this.avleContactCp.TabIndex = 180;
			this.avleContactCp.TextChanged += new System.EventHandler(this.avleContactCp_TextChanged);
			// 
			// avleContactStreet
			// 
			this.avleContactStreet.AcceptsReturn = true;
			this.avleContactStreet.AcceptsTab = true;
			this.avleContactStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactStreet.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactStreet.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactStreet.LabelSpacing = 0;
			this.avleContactStreet.LabelText = "Ulice";
			this.avleContactStreet.Location = new System.Drawing.Point(3, 136);
			this.avleContactStreet.Name = "avleContactStreet";
			this.avleContactStreet.Size = new System.Drawing.Size(130, 20);
			this.avleContactStreet.TabIndex = 178;
			this.avleContactStreet.TextChanged += new System.EventHandler(this.avleContactStreet_TextChanged);
			// 
			// avleContactTitleAfter
			// 
			this.avleContactTitleAfter.AcceptsReturn = true;
			this.avleContactTitleAfter.AcceptsTab = true;
			this.avleContactTitleAfter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactTitleAfter.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactTitleAfter.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactTitleAfter.LabelSpacing = 0;
			this.avleContactTitleAfter.LabelText = "Titul";
			this.avleContactTitleAfter.Location = new System.Drawing.Point(209, 97);
			this.avleContactTitleAfter.Name = "avleContactTitleAfter";
			this.avleContactTitleAfter.Size = new System.Drawing.Size(38, 20);
			this.avleContactTitleAfter.TabIndex = 177;
			this.avleContactTitleAfter.TextChanged += new System.EventHandler(this.avleContactTitleAfter_TextChanged);
			// 
			// avleContactSurname
			// 
			this.avleContactSurname.AcceptsReturn = true;
			this.avleContactSurname.AcceptsTab = true;
			this.avleContactSurname.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactSurname.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactSurname.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactSurname.LabelSpacing = 0;
			this.avleContactSurname.LabelText = "Prijmeni";
			this.avleContactSurname.Location = new System.Drawing.Point(137, 97);
			this.avleContactSurname.Name = "avleContactSurname";
			this.avleContactSurname.Size = new System.Drawing.Size(66, 20);
			this.avleContactSurname.TabIndex = 176;
			this.avleContactSurname.TextChanged += new System.EventHandler(this.avleContactSurname_TextChanged);
			// 
			// avleContactFirstName
			// 
			this.avleContactFirstName.AcceptsReturn = true;
			this.avleContactFirstName.AcceptsTab = true;
			this.avleContactFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactFirstName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactFirstName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactFirstName.LabelSpacing = 0;
			this.avleContactFirstName.LabelText = "Jmeno";
			this.avleContactFirstName.Location = new System.Drawing.Point(44, 97);
			this.avleContactFirstName.Name = "avleContactFirstName";
			this.avleContactFirstName.Size = new System.Drawing.Size(89, 20);
			this.avleContactFirstName.TabIndex = 175;
			this.avleContactFirstName.TextChanged += new System.EventHandler(this.avleContactFirstName_TextChanged);
			// 
			// avleContactTitle
			// 
			this.avleContactTitle.AcceptsReturn = true;
			this.avleContactTitle.AcceptsTab = true;
			this.avleContactTitle.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactTitle.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactTitle.LabelSpacing = 0;
			this.avleContactTitle.LabelText = "Titul";
			this.avleContactTitle.Location = new System.Drawing.Point(3, 97);
			this.avleContactTitle.Name = "avleContactTitle";
			this.avleContactTitle.Size = new System.Drawing.Size(35, 20);
			this.avleContactTitle.TabIndex = 174;
			this.avleContactTitle.TextChanged += new System.EventHandler(this.avleContactTitle_TextChanged);
			// 
			// avleContactCompanyName
			// 
			this.avleContactCompanyName.AcceptsReturn = true;
			this.avleContactCompanyName.AcceptsTab = true;
			this.avleContactCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avleContactCompanyName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.avleContactCompanyName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.avleContactCompanyName.LabelSpacing = 0;
			this.avleContactCompanyName.LabelText = "Firma";
			this.avleContactCompanyName.Location = new System.Drawing.Point(3, 19);
			this.avleContactCompanyName.Name = "avleContactCompanyName";
			this.avleContactCompanyName.Size = new System.Drawing.Size(244, 20);
			this.avleContactCompanyName.TabIndex = 171;
			this.avleContactCompanyName.TextChanged += new System.EventHandler(this.avleContactCompanyName_TextChanged);
			// 
			// OrderAddressEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.avleContactFax);
			this.Controls.Add(this.avleContactPhone);
			this.Controls.Add(this.avleContactDic);
			this.Controls.Add(this.avleContactIc);
			this.Controls.Add(this.avleContactEmail);
			this.Controls.Add(this.btnContactCountry);
			this.Controls.Add(this.avleContactState);
			this.Controls.Add(this.avleContactCountry);
			this.Controls.Add(this.avleContactZip);
			this.Controls.Add(this.avleContactCity);
			this.Controls.Add(this.avleContactCo);
			this.Controls.Add(this.avleContactCp);
			this.Controls.Add(this.avleContactStreet);
			this.Controls.Add(this.avleContactTitleAfter);
			this.Controls.Add(this.avleContactSurname);
			this.Controls.Add(this.avleContactFirstName);
			this.Controls.Add(this.avleContactTitle);
			this.Controls.Add(this.avleContactCompanyName);
			this.Name = "OrderAddressEditControl";
			this.Size = new System.Drawing.Size(250, 318);
			this.Load += new System.EventHandler(this.OrderAddressEditControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
