using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.DataExchange {
    partial class MailingPreviewForm {
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpClientArea;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeader;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpDesc;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Button bContinue;
        private System.Windows.Forms.Button bCancel;

        private System.ComponentModel.IContainer components = null;

        // <summary>
        // Clean up any resources being used.
        // </summary>
        // <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // <summary>
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent() {
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.bContinue = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.gpClientArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpClientArea
            // 
            this.gpClientArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.webBrowser1);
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
            this.gpClientArea.Location = new System.Drawing.Point(7, 8);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(754, 558);
            this.gpClientArea.TabIndex = 3;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 51);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 23);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(752, 505);
            this.webBrowser1.TabIndex = 2;
            // 
            // tpDesc
            // 
            this.tpDesc.BackColor = System.Drawing.SystemColors.Control;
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
            this.tpDesc.Location = new System.Drawing.Point(0, 29);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(752, 22);
            this.tpDesc.TabIndex = 1;
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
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
            this.tpHeader.Size = new System.Drawing.Size(752, 29);
            this.tpHeader.TabIndex = 0;
            this.tpHeader.Text = "Náhled informační zprávy";
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // bContinue
            // 
            this.bContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bContinue.Location = new System.Drawing.Point(509, 572);
            this.bContinue.Name = "bContinue";
            this.bContinue.Size = new System.Drawing.Size(139, 27);
            this.bContinue.TabIndex = 4;
            this.bContinue.Text = "Pokračovat v odesilani";
            this.bContinue.UseVisualStyleBackColor = true;
            this.bContinue.Click += new System.EventHandler(this.bContinue_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(654, 572);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(95, 27);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Zrušit";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // MailingPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 612);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bContinue);
            this.Controls.Add(this.gpClientArea);
            this.Name = "MailingPreviewForm";
            this.Padding = new System.Windows.Forms.Padding(7, 8, 7, 46);
            this.Text = "Náhled informační zprávy";
            this.Shown += new System.EventHandler(this.MailingPreviewForm_Shown);
            this.gpClientArea.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
