namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
   partial class ModuleControl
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
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Poslat dotaz na výrobek");
         System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Našli jste lepší cenu?");
         System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Doporučit výrobek");
         treeView1 = new System.Windows.Forms.TreeView();
         panel5 = new System.Windows.Forms.Panel();
         panel1 = new System.Windows.Forms.Panel();
         pTags = new System.Windows.Forms.Panel();
         pText = new System.Windows.Forms.Panel();
         toolStrip1 = new System.Windows.Forms.ToolStrip();
         infoPanel1 = new Designer.GUI.Components.InfoPanel();
         avThickPanel1 = new Designer.GUI.Components.AVThickPanel();
         btnShowInfoPanel = new System.Windows.Forms.Button();
         lblHeaderSubtitle = new System.Windows.Forms.Label();
         panel5.SuspendLayout();
         panel1.SuspendLayout();
         avThickPanel1.SuspendLayout();
         SuspendLayout();
         //
         // treeView1
         //
         treeView1.Dock = System.Windows.Forms.DockStyle.Left;
         treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,((byte)(238)));
         treeView1.ItemHeight = 18;
         treeView1.Location = new System.Drawing.Point(0, 5);
         treeView1.Name = "treeView1";
         treeNode1.Name = "nodQueryForm";
         treeNode1.Text = "Poslat dotaz na výrobek";
         treeNode2.Name = "nodBetterPrice";
         treeNode2.Text = "Našli jste lepší cenu?";
         treeNode3.Name = "nodRecommendation";
         treeNode3.Text = "Doporučit výrobek";
         treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1, treeNode2,
            treeNode3});
         treeView1.ShowNodeToolTips = true;
         treeView1.Size = new System.Drawing.Size(189, 309);
         treeView1.TabIndex = 0;
         treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
         treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
         //
         // panel5
         //
         panel5.Controls.Add(avThickPanel1);
         panel5.Dock = System.Windows.Forms.DockStyle.Top;
         panel5.Location = new System.Drawing.Point(0, 0);
         panel5.Name = "panel5";
         panel5.Size = new System.Drawing.Size(771, 26);
         panel5.TabIndex = 3;
         //
         // panel1
         //
         panel1.AutoScroll = true;
         panel1.Controls.Add(pTags);
         panel1.Controls.Add(pText);
         panel1.Controls.Add(treeView1);
         panel1.Dock = System.Windows.Forms.DockStyle.Fill;
         panel1.Location = new System.Drawing.Point(0, 139);
         panel1.Name = "panel1";
         panel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
         panel1.Size = new System.Drawing.Size(771, 314);
         panel1.TabIndex = 4;
         //
         // pTags
         //
         pTags.BackColor = System.Drawing.SystemColors.Window;
         pTags.Dock = System.Windows.Forms.DockStyle.Fill;
         pTags.Location = new System.Drawing.Point(189, 5);
         pTags.Name = "pTags";
         pTags.Size = new System.Drawing.Size(582, 92);
         pTags.TabIndex = 4;
         pTags.Paint += new System.Windows.Forms.PaintEventHandler(this.pTags_Paint);
         //
         // pText
         //
         pText.BackColor = System.Drawing.SystemColors.Window;
         pText.Dock = System.Windows.Forms.DockStyle.Bottom;
         pText.Location = new System.Drawing.Point(189, 97);
         pText.Name = "pText";
         pText.Size = new System.Drawing.Size(582, 217);
         pText.TabIndex = 3;
         //
         // toolStrip1
         //
         toolStrip1.Location = new System.Drawing.Point(0, 26);
         toolStrip1.Name = "toolStrip1";
         toolStrip1.Size = new System.Drawing.Size(771, 25);
         toolStrip1.TabIndex = 5;
         toolStrip1.Text = "toolStrip1";
         //
         // infoPanel1
         //
         infoPanel1.DefaultParagraphBottomMargin = 10F;
         infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
         infoPanel1.HelpTopic = null;
         infoPanel1.LanguageManager = null;
         infoPanel1.Location = new System.Drawing.Point(0, 51);
         infoPanel1.Name = "infoPanel1";
         infoPanel1.Owner = null;
         infoPanel1.ResourceManager = null;
         infoPanel1.Size = new System.Drawing.Size(771, 88);
         infoPanel1.TabIndex = 6;
         infoPanel1.CloseClicked += new System.EventHandler(this.infoPanel1_CloseClicked);
         //
         // avThickPanel1
         //
         avThickPanel1.BackColor = System.Drawing.SystemColors.ControlDark;
         avThickPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
         avThickPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
         avThickPanel1.Controls.Add(btnShowInfoPanel);
         avThickPanel1.Controls.Add(lblHeaderSubtitle);
         avThickPanel1.Dock = System.Windows.Forms.DockStyle.Top;
         avThickPanel1.DoubleBufferedEnabled = true;
         avThickPanel1.DrawBottomLine = true;
         avThickPanel1.DrawGradient = false;
         avThickPanel1.DrawLeftLine = true;
         avThickPanel1.DrawRightLine = true;
         avThickPanel1.DrawTopLine = true;
         avThickPanel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
         avThickPanel1.ForeColor = System.Drawing.Color.White;
         avThickPanel1.FrameBottomColor = System.Drawing.Color.Gray;
         avThickPanel1.FrameLeftColor = System.Drawing.Color.Gray;
         avThickPanel1.FrameRightColor = System.Drawing.Color.Gray;
         avThickPanel1.FrameTopColor = System.Drawing.Color.Gray;
         avThickPanel1.GradientAngle = 90F;
         avThickPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
         avThickPanel1.Image = null;
         avThickPanel1.ImageXPos = 4;
         avThickPanel1.ImageYPos = 3;
         avThickPanel1.Location = new System.Drawing.Point(0, 0);
         avThickPanel1.Name = "avThickPanel1";
         avThickPanel1.Size = new System.Drawing.Size(771, 25);
         avThickPanel1.TabIndex = 1;
         avThickPanel1.Text = "Komunikace se zákazníkem";
         avThickPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
         //
         // btnShowInfoPanel
         //
         btnShowInfoPanel.BackColor = System.Drawing.Color.Transparent;
         btnShowInfoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
         btnShowInfoPanel.Dock = System.Windows.Forms.DockStyle.Right;
         btnShowInfoPanel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224,224,224);
         btnShowInfoPanel.FlatAppearance.BorderSize = 0;
         btnShowInfoPanel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
         btnShowInfoPanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         btnShowInfoPanel.Image = Properties.Resources.btnQuestionMark_ArrowDown_20x20;
         btnShowInfoPanel.Location = new System.Drawing.Point(746, 0);
         btnShowInfoPanel.Margin = new System.Windows.Forms.Padding(0);
         btnShowInfoPanel.Name = "btnShowInfoPanel";
         btnShowInfoPanel.Size = new System.Drawing.Size(25, 25);
         btnShowInfoPanel.TabIndex = 4;
         btnShowInfoPanel.UseVisualStyleBackColor = false;
         btnShowInfoPanel.Visible = false;
         btnShowInfoPanel.Click += new System.EventHandler(this.btnShowInfoPanel_Click);
         //
         // lblHeaderSubtitle
         //
         lblHeaderSubtitle.AutoSize = true;
         lblHeaderSubtitle.Font = new System.Drawing.Font("Arial", 12F);
         lblHeaderSubtitle.Location = new System.Drawing.Point(240, 4);
         lblHeaderSubtitle.Name = "lblHeaderSubtitle";
         lblHeaderSubtitle.Size = new System.Drawing.Size(50, 18);
         lblHeaderSubtitle.TabIndex = 0;
         lblHeaderSubtitle.Text = "label1";
         //
         // ModuleControl
         //
         AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         BackColor = System.Drawing.SystemColors.Window;
         Controls.Add(panel1);
         Controls.Add(infoPanel1);
         Controls.Add(toolStrip1);
         Controls.Add(panel5);
         Name = "ModuleControl";
         Size = new System.Drawing.Size(771, 453);
         panel5.ResumeLayout(false);
         panel1.ResumeLayout(false);
         avThickPanel1.ResumeLayout(false);
         avThickPanel1.PerformLayout();
         ResumeLayout(false);
         PerformLayout();

      }

      #endregion

      private System.Windows.Forms.TreeView treeView1;
      private System.Windows.Forms.Panel panel5;
      private GUI.Components.AVThickPanel avThickPanel1;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel pTags;
      private System.Windows.Forms.Panel pText;
      private System.Windows.Forms.ToolStrip toolStrip1;
      private System.Windows.Forms.Label lblHeaderSubtitle;
      private GUI.Components.InfoPanel infoPanel1;
      private System.Windows.Forms.Button btnShowInfoPanel;
   }
}
