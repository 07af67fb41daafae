using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class WizardForm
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
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.btnStorno = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.gpClientArea.SuspendLayout();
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
            this.gpClientArea.Size = new System.Drawing.Size(497, 278);
            this.gpClientArea.TabIndex = 65;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Location = new System.Drawing.Point(0, 44);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(497, 234);
            this.panel1.TabIndex = 66;
            // 
            // tpDesc
            // 
            this.tpDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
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
            this.tpDesc.Location = new System.Drawing.Point(1, 25);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(495, 19);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.Text = "avThinPanel1";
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
            this.tpHeader.Size = new System.Drawing.Size(497, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnStorno
            // 
            this.btnStorno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStorno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnStorno.Location = new System.Drawing.Point(429, 291);
            this.btnStorno.Name = "btnStorno";
            this.btnStorno.Size = new System.Drawing.Size(75, 23);
            this.btnStorno.TabIndex = 66;
            this.btnStorno.Text = "Storno";
            this.btnStorno.UseVisualStyleBackColor = true;
            this.btnStorno.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrevious.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnPrevious.Location = new System.Drawing.Point(253, 291);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(89, 23);
            this.btnPrevious.TabIndex = 67;
            this.btnPrevious.Text = "Předcházející";
            this.btnPrevious.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnNext.Location = new System.Drawing.Point(348, 291);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 68;
            this.btnNext.Text = "Další";
            this.btnNext.UseVisualStyleBackColor = true;
            // 
            // WizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 325);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnStorno);
            this.Controls.Add(this.gpClientArea);
            this.Name = "WizardForm";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 40);
            this.Text = "WizardForm";
            this.gpClientArea.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private AVGradientPanel gpClientArea;
        private System.Windows.Forms.Panel panel1;
        private AVThinPanel tpDesc;
        private AVThickPanel tpHeader;
        private System.Windows.Forms.Button btnStorno;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
    }
}
