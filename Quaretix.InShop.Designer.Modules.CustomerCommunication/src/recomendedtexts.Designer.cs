namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
   partial class recomendedtexts
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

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
      /// This method is required for Windows Forms designer support.
      /// Do not change the method contents inside the source code editor. The Forms designer might
      /// not be able to load this method if it was changed manually.
      /// </summary>
      private void InitializeComponent()
      {
         this.leSubjectText = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
         this.leBodyText = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
         this.button1 = new System.Windows.Forms.Button();
         this.underlineLabel1 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
         this.SuspendLayout();
         // 
         // leSubjectText
         // 
         this.leSubjectText.AcceptsReturn = true;
         this.leSubjectText.AcceptsTab = true;
         this.leSubjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.leSubjectText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.leSubjectText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
         this.leSubjectText.LabelSpacing = 8;
         this.leSubjectText.LabelText = "AVLabeledEdit";
         this.leSubjectText.Location = new System.Drawing.Point(14, 53);
         this.leSubjectText.Name = "leSubjectText";
         this.leSubjectText.Size = new System.Drawing.Size(213, 20);
         this.leSubjectText.TabIndex = 0;
         this.leSubjectText.TextChanged += new System.EventHandler(this.lTagText_TextChanged);
         // 
         // leBodyText
         // 
         this.leBodyText.AcceptsReturn = true;
         this.leBodyText.AcceptsTab = true;
         this.leBodyText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.leBodyText.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.leBodyText.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
         this.leBodyText.LabelSpacing = 8;
         this.leBodyText.LabelText = "AVLabeledEdit";
         this.leBodyText.Location = new System.Drawing.Point(14, 103);
         this.leBodyText.Multiline = true;
         this.leBodyText.Name = "leBodyText";
         this.leBodyText.Size = new System.Drawing.Size(315, 83);
         this.leBodyText.TabIndex = 3;
         this.leBodyText.TextChanged += new System.EventHandler(this.lTagText_TextChanged);
         // 
         // button1
         // 
         this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this.button1.Enabled = false;
         this.button1.Location = new System.Drawing.Point(239, 53);
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size(90, 23);
         this.button1.TabIndex = 4;
         this.button1.Text = "Uložit texty";
         this.button1.UseVisualStyleBackColor = true;
         this.button1.Click += new System.EventHandler(this.button1_Click);
         // 
         // underlineLabel1
         // 
         this.underlineLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.underlineLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
         this.underlineLabel1.GradientEndColor = System.Drawing.Color.White;
         this.underlineLabel1.GradientHeight = 1;
         this.underlineLabel1.GradientLength = 80;
         this.underlineLabel1.GradientStartColor = System.Drawing.Color.Blue;
         this.underlineLabel1.LineStartLeft = 0;
         this.underlineLabel1.LineStartTop = 14;
         this.underlineLabel1.Location = new System.Drawing.Point(11, 0);
         this.underlineLabel1.Name = "underlineLabel1";
         this.underlineLabel1.Size = new System.Drawing.Size(318, 15);
         this.underlineLabel1.TabIndex = 7;
         this.underlineLabel1.Text = "Texty odesílané zprávy";
         // 
         // recomendedtexts
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.underlineLabel1);
         this.Controls.Add(this.button1);
         this.Controls.Add(this.leBodyText);
         this.Controls.Add(this.leSubjectText);
         this.Name = "recomendedtexts";
         this.Size = new System.Drawing.Size(351, 199);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion

      private GUI.Components.AVLabeledEdit leSubjectText;
      private GUI.Components.AVLabeledEdit leBodyText;
      private System.Windows.Forms.Button button1;
      private GUI.Components.UnderlineLabel underlineLabel1;

     
   }
}
