namespace Quaretix.InShop.Designer.Modules
{
    partial class AddressEdit
    {
        public event System.EventHandler OnTextBoxLeave;
        public event System.EventHandler OnTextBoxTextChanged;

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if ((disposing && this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnCountries = new System.Windows.Forms.Button();
            this.lblCountry = new System.Windows.Forms.Label();
            this.cbCountry = new System.Windows.Forms.ComboBox();
            this.pnlElements = new System.Windows.Forms.Panel();
            this.lblPostAcademicTitle = new System.Windows.Forms.Label();
            this.tbPostAcademicTitle = new System.Windows.Forms.TextBox();
            this.lblPreAcademicTitle = new System.Windows.Forms.Label();
            this.tbPreAcademicTitle = new System.Windows.Forms.TextBox();
            this.lblSurname = new System.Windows.Forms.Label();
            this.tbSurname = new System.Windows.Forms.TextBox();
            this.lblFirstname = new System.Windows.Forms.Label();
            this.tbFirstname = new System.Windows.Forms.TextBox();
            this.lblFax = new System.Windows.Forms.Label();
            this.tbFax = new System.Windows.Forms.TextBox();
            this.lblCellphone = new System.Windows.Forms.Label();
            this.tbCellphone = new System.Windows.Forms.TextBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.tbPhone = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.lblState = new System.Windows.Forms.Label();
            this.tbState = new System.Windows.Forms.TextBox();
            this.lblZipCode = new System.Windows.Forms.Label();
            this.tbZipCode = new System.Windows.Forms.TextBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.lblStreetNum2 = new System.Windows.Forms.Label();
            this.tbStreetNum2 = new System.Windows.Forms.TextBox();
            this.lblStreetNum = new System.Windows.Forms.Label();
            this.tbStreetNum = new System.Windows.Forms.TextBox();
            this.lblStreet = new System.Windows.Forms.Label();
            this.tbStreet = new System.Windows.Forms.TextBox();
            this.pnlElements.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCountries
            // 
            this.btnCountries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCountries.BackColor = System.Drawing.SystemColors.Control;
            this.btnCountries.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCountries.Location = new System.Drawing.Point(276, 122);
            this.btnCountries.Name = "btnCountries";
            this.btnCountries.Size = new System.Drawing.Size(27, 21);
            this.btnCountries.TabIndex = 12;
            this.btnCountries.Text = "...";
            this.btnCountries.UseVisualStyleBackColor = false;
            this.btnCountries.Click += new System.EventHandler(this.btnCountries_Click);
            // 
            // lblCountry
            // 
            this.lblCountry.BackColor = System.Drawing.Color.Transparent;
            this.lblCountry.Location = new System.Drawing.Point(0, 109);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(100, 12);
            this.lblCountry.TabIndex = 95;
            this.lblCountry.Text = "Zeme";
            // 
            // cbCountry
            // 
            this.cbCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCountry.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Location = new System.Drawing.Point(0, 123);
            this.cbCountry.Name = "cbCountry";
            this.cbCountry.Size = new System.Drawing.Size(273, 21);
            this.cbCountry.TabIndex = 11;
            this.cbCountry.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbCountry_DrawItem);
            this.cbCountry.SelectedIndexChanged += new System.EventHandler(this.cbCountry_SelectedIndexChanged);
            // 
            // pnlElements
            // 
            this.pnlElements.BackColor = System.Drawing.Color.Transparent;
            this.pnlElements.Controls.Add(this.lblPostAcademicTitle);
            this.pnlElements.Controls.Add(this.tbPostAcademicTitle);
            this.pnlElements.Controls.Add(this.lblPreAcademicTitle);
            this.pnlElements.Controls.Add(this.tbPreAcademicTitle);
            this.pnlElements.Controls.Add(this.lblSurname);
            this.pnlElements.Controls.Add(this.tbSurname);
            this.pnlElements.Controls.Add(this.lblFirstname);
            this.pnlElements.Controls.Add(this.tbFirstname);
            this.pnlElements.Controls.Add(this.lblFax);
            this.pnlElements.Controls.Add(this.tbFax);
            this.pnlElements.Controls.Add(this.lblCellphone);
            this.pnlElements.Controls.Add(this.tbCellphone);
            this.pnlElements.Controls.Add(this.lblPhone);
            this.pnlElements.Controls.Add(this.tbPhone);
            this.pnlElements.Controls.Add(this.lblEmail);
            this.pnlElements.Controls.Add(this.tbEmail);
            this.pnlElements.Controls.Add(this.btnCountries);
            this.pnlElements.Controls.Add(this.lblCountry);
            this.pnlElements.Controls.Add(this.cbCountry);
            this.pnlElements.Controls.Add(this.lblState);
            this.pnlElements.Controls.Add(this.tbState);
            this.pnlElements.Controls.Add(this.lblZipCode);
            this.pnlElements.Controls.Add(this.tbZipCode);
            this.pnlElements.Controls.Add(this.lblCity);
            this.pnlElements.Controls.Add(this.tbCity);
            this.pnlElements.Controls.Add(this.lblStreetNum2);
            this.pnlElements.Controls.Add(this.tbStreetNum2);
            this.pnlElements.Controls.Add(this.lblStreetNum);
            this.pnlElements.Controls.Add(this.tbStreetNum);
            this.pnlElements.Controls.Add(this.lblStreet);
            this.pnlElements.Controls.Add(this.tbStreet);
            this.pnlElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlElements.Location = new System.Drawing.Point(0, 0);
            this.pnlElements.Name = "pnlElements";
            this.pnlElements.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.pnlElements.Size = new System.Drawing.Size(306, 270);
            this.pnlElements.TabIndex = 88;
            // 
            // lblPostAcademicTitle
            // 
            this.lblPostAcademicTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPostAcademicTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblPostAcademicTitle.Location = new System.Drawing.Point(241, 2);
            this.lblPostAcademicTitle.Name = "lblPostAcademicTitle";
            this.lblPostAcademicTitle.Size = new System.Drawing.Size(60, 12);
            this.lblPostAcademicTitle.TabIndex = 112;
            this.lblPostAcademicTitle.Text = "Titul";
            // 
            // tbPostAcademicTitle
            // 
            this.tbPostAcademicTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPostAcademicTitle.Location = new System.Drawing.Point(242, 16);
            this.tbPostAcademicTitle.Name = "tbPostAcademicTitle";
            this.tbPostAcademicTitle.Size = new System.Drawing.Size(60, 20);
            this.tbPostAcademicTitle.TabIndex = 4;
            this.tbPostAcademicTitle.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbPostAcademicTitle.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblPreAcademicTitle
            // 
            this.lblPreAcademicTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblPreAcademicTitle.Location = new System.Drawing.Point(0, 2);
            this.lblPreAcademicTitle.Name = "lblPreAcademicTitle";
            this.lblPreAcademicTitle.Size = new System.Drawing.Size(36, 12);
            this.lblPreAcademicTitle.TabIndex = 110;
            this.lblPreAcademicTitle.Text = "Titul";
            // 
            // tbPreAcademicTitle
            // 
            this.tbPreAcademicTitle.Location = new System.Drawing.Point(0, 16);
            this.tbPreAcademicTitle.Name = "tbPreAcademicTitle";
            this.tbPreAcademicTitle.Size = new System.Drawing.Size(36, 20);
            this.tbPreAcademicTitle.TabIndex = 1;
            this.tbPreAcademicTitle.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbPreAcademicTitle.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblSurname
            // 
            this.lblSurname.BackColor = System.Drawing.Color.Transparent;
            this.lblSurname.Location = new System.Drawing.Point(117, 2);
            this.lblSurname.Name = "lblSurname";
            this.lblSurname.Size = new System.Drawing.Size(121, 12);
            this.lblSurname.TabIndex = 108;
            this.lblSurname.Text = "surname";
            // 
            // tbSurname
            // 
            this.tbSurname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSurname.Location = new System.Drawing.Point(117, 16);
            this.tbSurname.Name = "tbSurname";
            this.tbSurname.Size = new System.Drawing.Size(121, 20);
            this.tbSurname.TabIndex = 3;
            this.tbSurname.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbSurname.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblFirstname
            // 
            this.lblFirstname.BackColor = System.Drawing.Color.Transparent;
            this.lblFirstname.Location = new System.Drawing.Point(41, 2);
            this.lblFirstname.Name = "lblFirstname";
            this.lblFirstname.Size = new System.Drawing.Size(72, 12);
            this.lblFirstname.TabIndex = 106;
            this.lblFirstname.Text = "name";
            // 
            // tbFirstname
            // 
            this.tbFirstname.Location = new System.Drawing.Point(40, 16);
            this.tbFirstname.Name = "tbFirstname";
            this.tbFirstname.Size = new System.Drawing.Size(73, 20);
            this.tbFirstname.TabIndex = 2;
            this.tbFirstname.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbFirstname.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblFax
            // 
            this.lblFax.BackColor = System.Drawing.Color.Transparent;
            this.lblFax.Location = new System.Drawing.Point(0, 230);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(100, 12);
            this.lblFax.TabIndex = 104;
            this.lblFax.Text = "fax";
            // 
            // tbFax
            // 
            this.tbFax.Location = new System.Drawing.Point(0, 244);
            this.tbFax.Name = "tbFax";
            this.tbFax.Size = new System.Drawing.Size(138, 20);
            this.tbFax.TabIndex = 16;
            this.tbFax.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbFax.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblCellphone
            // 
            this.lblCellphone.BackColor = System.Drawing.Color.Transparent;
            this.lblCellphone.Location = new System.Drawing.Point(144, 194);
            this.lblCellphone.Name = "lblCellphone";
            this.lblCellphone.Size = new System.Drawing.Size(100, 12);
            this.lblCellphone.TabIndex = 102;
            this.lblCellphone.Text = "mob";
            // 
            // tbCellphone
            // 
            this.tbCellphone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCellphone.Location = new System.Drawing.Point(144, 207);
            this.tbCellphone.Name = "tbCellphone";
            this.tbCellphone.Size = new System.Drawing.Size(159, 20);
            this.tbCellphone.TabIndex = 15;
            this.tbCellphone.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbCellphone.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblPhone
            // 
            this.lblPhone.BackColor = System.Drawing.Color.Transparent;
            this.lblPhone.Location = new System.Drawing.Point(0, 193);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(100, 12);
            this.lblPhone.TabIndex = 100;
            this.lblPhone.Text = "phone";
            // 
            // tbPhone
            // 
            this.tbPhone.Location = new System.Drawing.Point(0, 207);
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(138, 20);
            this.tbPhone.TabIndex = 14;
            this.tbPhone.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbPhone.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblEmail
            // 
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Location = new System.Drawing.Point(0, 156);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(100, 12);
            this.lblEmail.TabIndex = 98;
            this.lblEmail.Text = "mail";
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEmail.Location = new System.Drawing.Point(0, 170);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(303, 20);
            this.tbEmail.TabIndex = 13;
            this.tbEmail.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbEmail.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblState
            // 
            this.lblState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblState.BackColor = System.Drawing.Color.Transparent;
            this.lblState.Location = new System.Drawing.Point(205, 73);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(96, 12);
            this.lblState.TabIndex = 93;
            this.lblState.Text = "Stat";
            // 
            // tbState
            // 
            this.tbState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbState.Location = new System.Drawing.Point(205, 87);
            this.tbState.Name = "tbState";
            this.tbState.Size = new System.Drawing.Size(97, 20);
            this.tbState.TabIndex = 10;
            this.tbState.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbState.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblZipCode
            // 
            this.lblZipCode.BackColor = System.Drawing.Color.Transparent;
            this.lblZipCode.Location = new System.Drawing.Point(0, 73);
            this.lblZipCode.Name = "lblZipCode";
            this.lblZipCode.Size = new System.Drawing.Size(45, 12);
            this.lblZipCode.TabIndex = 91;
            this.lblZipCode.Text = "PSC";
            // 
            // tbZipCode
            // 
            this.tbZipCode.Location = new System.Drawing.Point(0, 87);
            this.tbZipCode.Name = "tbZipCode";
            this.tbZipCode.Size = new System.Drawing.Size(45, 20);
            this.tbZipCode.TabIndex = 8;
            this.tbZipCode.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbZipCode.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblCity
            // 
            this.lblCity.Location = new System.Drawing.Point(51, 73);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(147, 12);
            this.lblCity.TabIndex = 89;
            this.lblCity.Text = "Mesto";
            // 
            // tbCity
            // 
            this.tbCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCity.Location = new System.Drawing.Point(51, 87);
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(147, 20);
            this.tbCity.TabIndex = 9;
            this.tbCity.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbCity.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblStreetNum2
            // 
            this.lblStreetNum2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStreetNum2.BackColor = System.Drawing.Color.Transparent;
            this.lblStreetNum2.Location = new System.Drawing.Point(257, 37);
            this.lblStreetNum2.Name = "lblStreetNum2";
            this.lblStreetNum2.Size = new System.Drawing.Size(44, 12);
            this.lblStreetNum2.TabIndex = 87;
            this.lblStreetNum2.Text = "c.o.";
            // 
            // tbStreetNum2
            // 
            this.tbStreetNum2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStreetNum2.Location = new System.Drawing.Point(257, 51);
            this.tbStreetNum2.Name = "tbStreetNum2";
            this.tbStreetNum2.Size = new System.Drawing.Size(45, 20);
            this.tbStreetNum2.TabIndex = 7;
            this.tbStreetNum2.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbStreetNum2.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblStreetNum
            // 
            this.lblStreetNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStreetNum.BackColor = System.Drawing.Color.Transparent;
            this.lblStreetNum.Location = new System.Drawing.Point(206, 37);
            this.lblStreetNum.Name = "lblStreetNum";
            this.lblStreetNum.Size = new System.Drawing.Size(45, 12);
            this.lblStreetNum.TabIndex = 85;
            this.lblStreetNum.Text = "c.p.";
            // 
            // tbStreetNum
            // 
            this.tbStreetNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStreetNum.Location = new System.Drawing.Point(206, 51);
            this.tbStreetNum.Name = "tbStreetNum";
            this.tbStreetNum.Size = new System.Drawing.Size(45, 20);
            this.tbStreetNum.TabIndex = 6;
            this.tbStreetNum.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbStreetNum.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // lblStreet
            // 
            this.lblStreet.BackColor = System.Drawing.Color.Transparent;
            this.lblStreet.Location = new System.Drawing.Point(0, 37);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Size = new System.Drawing.Size(100, 12);
            this.lblStreet.TabIndex = 83;
            this.lblStreet.Text = "Street";
            // 
            // tbStreet
            // 
            this.tbStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStreet.Location = new System.Drawing.Point(0, 51);
            this.tbStreet.Name = "tbStreet";
            this.tbStreet.Size = new System.Drawing.Size(201, 20);
            this.tbStreet.TabIndex = 5;
            this.tbStreet.Leave += new System.EventHandler(this.TextBoxLeave);
            this.tbStreet.TextChanged += new System.EventHandler(this.tbPreAcademicTitle_TextChanged);
            // 
            // AddressEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlElements);
            this.MaximumSize = new System.Drawing.Size(1000, 1800);
            this.MinimumSize = new System.Drawing.Size(200, 270);
            this.Name = "AddressEdit";
            this.Size = new System.Drawing.Size(306, 270);
            this.pnlElements.ResumeLayout(false);
            this.pnlElements.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCountries;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.ComboBox cbCountry;
        private System.Windows.Forms.Panel pnlElements;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.TextBox tbState;
        private System.Windows.Forms.Label lblZipCode;
        private System.Windows.Forms.TextBox tbZipCode;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.TextBox tbCity;
        private System.Windows.Forms.Label lblStreetNum2;
        private System.Windows.Forms.TextBox tbStreetNum2;
        private System.Windows.Forms.Label lblStreetNum;
        private System.Windows.Forms.TextBox tbStreetNum;
        private System.Windows.Forms.Label lblStreet;
        private System.Windows.Forms.TextBox tbStreet;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.TextBox tbFax;
        private System.Windows.Forms.Label lblCellphone;
        private System.Windows.Forms.TextBox tbCellphone;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox tbPhone;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Label lblSurname;
        private System.Windows.Forms.TextBox tbSurname;
        private System.Windows.Forms.Label lblFirstname;
        private System.Windows.Forms.TextBox tbFirstname;
        private System.Windows.Forms.Label lblPostAcademicTitle;
        private System.Windows.Forms.TextBox tbPostAcademicTitle;
        private System.Windows.Forms.Label lblPreAcademicTitle;
        private System.Windows.Forms.TextBox tbPreAcademicTitle;
        private System.ComponentModel.IContainer components = null;
    }
}
