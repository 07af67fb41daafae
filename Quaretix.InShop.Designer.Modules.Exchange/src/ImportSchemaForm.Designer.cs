namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class ImportSchemaForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeTemplate = new System.Windows.Forms.TreeView();
            this.panel6 = new System.Windows.Forms.Panel();
            this.gpProperty = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.button4 = new System.Windows.Forms.Button();
            this.txDataType = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbSource = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txDescription = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.gpObject = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.cbReferenceFields = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gpClientArea.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackColor = System.Drawing.SystemColors.Control;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.panel1);
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.Location = new System.Drawing.Point(7, 7);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(490, 336);
            this.gpClientArea.TabIndex = 65;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 54);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(490, 282);
            this.panel1.TabIndex = 66;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitContainer1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(490, 282);
            this.panel3.TabIndex = 67;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeTemplate);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel6);
            this.splitContainer1.Panel2.Controls.Add(this.panel);
            this.splitContainer1.Size = new System.Drawing.Size(490, 282);
            this.splitContainer1.SplitterDistance = 245;
            this.splitContainer1.TabIndex = 67;
            // 
            // treeTemplate
            // 
            this.treeTemplate.CheckBoxes = true;
            this.treeTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeTemplate.Location = new System.Drawing.Point(0, 0);
            this.treeTemplate.Name = "treeTemplate";
            this.treeTemplate.Size = new System.Drawing.Size(245, 282);
            this.treeTemplate.TabIndex = 4;
            this.treeTemplate.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeTemplate_AfterCheck);
            this.treeTemplate.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeTemplate_BeforeCheck);
            this.treeTemplate.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeTemplate_AfterSelect);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.gpProperty);
            this.panel6.Controls.Add(this.button4);
            this.panel6.Controls.Add(this.txDataType);
            this.panel6.Controls.Add(this.label7);
            this.panel6.Controls.Add(this.cbSource);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Controls.Add(this.txDescription);
            this.panel6.Controls.Add(this.label5);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 80);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(241, 202);
            this.panel6.TabIndex = 16;
            // 
            // gpProperty
            // 
            this.gpProperty.BackColor = System.Drawing.Color.Transparent;
            this.gpProperty.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpProperty.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpProperty.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpProperty.DrawBottomLine = false;
            this.gpProperty.DrawGradient = true;
            this.gpProperty.DrawLeftLine = false;
            this.gpProperty.DrawRightLine = false;
            this.gpProperty.DrawTopLine = false;
            this.gpProperty.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpProperty.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpProperty.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpProperty.FrameRightColor = System.Drawing.Color.Gray;
            this.gpProperty.FrameTopColor = System.Drawing.Color.Gray;
            this.gpProperty.GradientAngle = 0F;
            this.gpProperty.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpProperty.Image = null;
            this.gpProperty.ImageXPos = 1;
            this.gpProperty.ImageYPos = 0;
            this.gpProperty.Location = new System.Drawing.Point(0, 0);
            this.gpProperty.Name = "gpProperty";
            this.gpProperty.Size = new System.Drawing.Size(241, 18);
            this.gpProperty.TabIndex = 29;
            this.gpProperty.Text = "Vlastnost {0}";
            this.gpProperty.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // button4
            // 
            this.button4.Image = global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.delete;
            this.button4.Location = new System.Drawing.Point(186, 47);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(29, 23);
            this.button4.TabIndex = 27;
            this.toolTip1.SetToolTip(this.button4, "Odstranění vazby na zdrojový sloupec");
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // txDataType
            // 
            this.txDataType.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txDataType.Location = new System.Drawing.Point(9, 99);
            this.txDataType.Name = "txDataType";
            this.txDataType.ReadOnly = true;
            this.txDataType.Size = new System.Drawing.Size(206, 20);
            this.txDataType.TabIndex = 25;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 83);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "Datový typ";
            // 
            // cbSource
            // 
            this.cbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSource.FormattingEnabled = true;
            this.cbSource.Location = new System.Drawing.Point(8, 49);
            this.cbSource.Name = "cbSource";
            this.cbSource.Size = new System.Drawing.Size(171, 21);
            this.cbSource.TabIndex = 21;
            this.cbSource.SelectedIndexChanged += new System.EventHandler(this.cbSource_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 134);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Popis pole";
            // 
            // txDescription
            // 
            this.txDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txDescription.Location = new System.Drawing.Point(8, 148);
            this.txDescription.Multiline = true;
            this.txDescription.Name = "txDescription";
            this.txDescription.ReadOnly = true;
            this.txDescription.Size = new System.Drawing.Size(207, 49);
            this.txDescription.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 33);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Zdrojový sloupec";
            // 
            // panel
            // 
            this.panel.Controls.Add(this.gpObject);
            this.panel.Controls.Add(this.cbReferenceFields);
            this.panel.Controls.Add(this.label4);
            this.panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(241, 80);
            this.panel.TabIndex = 8;
            // 
            // gpObject
            // 
            this.gpObject.BackColor = System.Drawing.Color.Transparent;
            this.gpObject.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpObject.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpObject.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpObject.DrawBottomLine = false;
            this.gpObject.DrawGradient = true;
            this.gpObject.DrawLeftLine = false;
            this.gpObject.DrawRightLine = false;
            this.gpObject.DrawTopLine = false;
            this.gpObject.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpObject.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpObject.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpObject.FrameRightColor = System.Drawing.Color.Gray;
            this.gpObject.FrameTopColor = System.Drawing.Color.Gray;
            this.gpObject.GradientAngle = 0F;
            this.gpObject.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpObject.Image = null;
            this.gpObject.ImageXPos = 1;
            this.gpObject.ImageYPos = 0;
            this.gpObject.Location = new System.Drawing.Point(0, 0);
            this.gpObject.Name = "gpObject";
            this.gpObject.Size = new System.Drawing.Size(241, 18);
            this.gpObject.TabIndex = 18;
            this.gpObject.Text = "Objekt {0}";
            this.gpObject.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // cbReferenceFields
            // 
            this.cbReferenceFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReferenceFields.FormattingEnabled = true;
            this.cbReferenceFields.Location = new System.Drawing.Point(8, 38);
            this.cbReferenceFields.Name = "cbReferenceFields";
            this.cbReferenceFields.Size = new System.Drawing.Size(207, 21);
            this.cbReferenceFields.TabIndex = 17;
            this.toolTip1.SetToolTip(this.cbReferenceFields, "Referenční vlastnost pro svázání objektu se zdrojovými daty.");
            this.cbReferenceFields.SelectedIndexChanged += new System.EventHandler(this.cbReferenceFields_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Referenční vlastnost";
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(490, 282);
            this.webBrowser1.TabIndex = 65;
            // 
            // tpDesc
            // 
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.Location = new System.Drawing.Point(0, 25);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(490, 29);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.Text = "Zatrhněte vlastnost, kterou chcete namapovat na vybraný sloupec zdrojového soboru" +
    "";
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(490, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.Text = "Definice importu sloupce {0}";
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(421, 349);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(340, 349);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Storno";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // ImportSchemaForm
            // 
            this.ClientSize = new System.Drawing.Size(504, 383);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.gpClientArea);
            this.Name = "ImportSchemaForm";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 40);
            this.Text = "Definice importu";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ImportSchemaForm_Load);
            this.gpClientArea.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private GUI.Components.AVGradientPanel gpClientArea;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private GUI.Components.AVThickPanel tpHeader;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private GUI.Components.AVThinPanel tpDesc;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox txDataType;
        private System.Windows.Forms.ComboBox cbSource;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txDescription;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.ComboBox cbReferenceFields;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel6;
        private GUI.Components.AVGradientPanel gpObject;
        private System.Windows.Forms.TreeView treeTemplate;
        private GUI.Components.AVGradientPanel gpProperty;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
