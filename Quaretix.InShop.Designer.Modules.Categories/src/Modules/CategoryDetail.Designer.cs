namespace Quaretix.InShop.Designer.Modules
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;

    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.ImageViewer;
    using Quaretix.InShop.Designer.Modules.Properties;
    using Quaretix.InShop.Designer.SQLFS;

    public class CategoryDetail : System.Windows.Forms.UserControl
    {
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
        private System.Windows.Forms.TextBox tbCategoryPath;
        private System.Windows.Forms.PictureBox pbCategoryImage;
        private System.Windows.Forms.TextBox tbCategoryName;
        private System.Windows.Forms.Panel pnlClientArea;
        private System.Windows.Forms.Panel pnlFirstLine;
        private System.Windows.Forms.Panel pnlParams;
        private System.Windows.Forms.Label lblSaleForbiddenValue;
        private System.Windows.Forms.Label lblSaleForbidden;
        private System.Windows.Forms.Label lblHiddenValue;
        private System.Windows.Forms.Label lblHidden;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpParameters;
        private System.Windows.Forms.Panel pnlDescriptions;
        private System.Windows.Forms.Panel pnlEnhancedDescription;
        private System.Windows.Forms.TextBox tbEnhancedDescription;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpEnhancedDescription;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.TextBox tbDescription;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDescription;
        private System.Windows.Forms.Panel pnlKeywords;
        private System.Windows.Forms.TextBox tbKeywords;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpKeywords;
        private System.Windows.Forms.Panel pnlPicture;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPicture;
        private ImageListBox imageListBox;
        private DesignerInfrastructure infrastructure;
        private SQLFileSystem sqlFileSystem;
        private Level selLevel;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlClientArea = new System.Windows.Forms.Panel();
            this.pnlPicture = new System.Windows.Forms.Panel();
            this.imageListBox = new Quaretix.InShop.Designer.GUI.Components.ImageListBox();
            this.gpPicture = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlDescriptions = new System.Windows.Forms.Panel();
            this.pnlEnhancedDescription = new System.Windows.Forms.Panel();
            this.tbEnhancedDescription = new System.Windows.Forms.TextBox();
            this.gpEnhancedDescription = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.gpDescription = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlFirstLine = new System.Windows.Forms.Panel();
            this.pnlKeywords = new System.Windows.Forms.Panel();
            this.tbKeywords = new System.Windows.Forms.TextBox();
            this.gpKeywords = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlParams = new System.Windows.Forms.Panel();
            this.lblSaleForbiddenValue = new System.Windows.Forms.Label();
            this.lblSaleForbidden = new System.Windows.Forms.Label();
            this.lblHiddenValue = new System.Windows.Forms.Label();
            this.lblHidden = new System.Windows.Forms.Label();
            this.gpParameters = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tbCategoryPath = new System.Windows.Forms.TextBox();
            this.pbCategoryImage = new System.Windows.Forms.PictureBox();
            this.tbCategoryName = new System.Windows.Forms.TextBox();
            this.avGradientPanel2.SuspendLayout();
            this.pnlClientArea.SuspendLayout();
            this.pnlPicture.SuspendLayout();
            this.pnlDescriptions.SuspendLayout();
            this.pnlEnhancedDescription.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            this.pnlFirstLine.SuspendLayout();
            this.pnlKeywords.SuspendLayout();
            this.pnlParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCategoryImage)).BeginInit();
            this.SuspendLayout();
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.BackColor = System.Drawing.Color.White;
            this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel2.Controls.Add(this.pnlClientArea);
            this.avGradientPanel2.Controls.Add(this.tbCategoryPath);
            this.avGradientPanel2.Controls.Add(this.pbCategoryImage);
            this.avGradientPanel2.Controls.Add(this.tbCategoryName);
            this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel2.DrawBottomLine = true;
            this.avGradientPanel2.DrawGradient = false;
            this.avGradientPanel2.DrawLeftLine = true;
            this.avGradientPanel2.DrawRightLine = true;
            this.avGradientPanel2.DrawTopLine = true;
            this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.GradientAngle = 90F;
            this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel2.Image = null;
            this.avGradientPanel2.ImageXPos = 4;
            this.avGradientPanel2.ImageYPos = 3;
            this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel2.Name = "avGradientPanel2";
            this.avGradientPanel2.Size = new System.Drawing.Size(663, 314);
            this.avGradientPanel2.TabIndex = 6;
            this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlClientArea.AutoScroll = true;
            this.pnlClientArea.Controls.Add(this.pnlPicture);
            this.pnlClientArea.Controls.Add(this.pnlDescriptions);
            this.pnlClientArea.Controls.Add(this.pnlFirstLine);
            this.pnlClientArea.Location = new System.Drawing.Point(9, 57);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Size = new System.Drawing.Size(645, 246);
            this.pnlClientArea.TabIndex = 14;
            this.pnlClientArea.Resize += new System.EventHandler(this.pnlClientArea_Resize);
            // 
            // pnlPicture
            // 
            this.pnlPicture.Controls.Add(this.imageListBox);
            this.pnlPicture.Controls.Add(this.gpPicture);
            this.pnlPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPicture.Location = new System.Drawing.Point(0, 123);
            this.pnlPicture.MinimumSize = new System.Drawing.Size(0, 50);
            this.pnlPicture.Name = "pnlPicture";
            this.pnlPicture.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.pnlPicture.Size = new System.Drawing.Size(645, 123);
            this.pnlPicture.TabIndex = 4;
            // 
            // imageListBox
            // 
            this.imageListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.imageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.imageListBox.FormattingEnabled = true;
            this.imageListBox.ItemHeight = 95;
            this.imageListBox.Location = new System.Drawing.Point(0, 25);
            this.imageListBox.Name = "imageListBox";
            this.imageListBox.Size = new System.Drawing.Size(645, 95);
            this.imageListBox.StrImageNoItem = "Obrazek neni k dispozici.";
            this.imageListBox.StrSizeFormat = "{0}x{1} pixelu, {2} kB";
            this.imageListBox.StrThumbnailNoItem = "Obrazek neni k dispozici.";
            this.imageListBox.TabIndex = 14;
            this.imageListBox.MouseImageClick += new Quaretix.InShop.Designer.GUI.Components.ImageListBox.OnMouseImageClick(this.imageListBox_MouseImageClick);
            // 
            // gpPicture
            // 
            this.gpPicture.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpPicture.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpPicture.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpPicture.DrawBottomLine = false;
            this.gpPicture.DrawGradient = true;
            this.gpPicture.DrawLeftLine = false;
            this.gpPicture.DrawRightLine = false;
            this.gpPicture.DrawTopLine = false;
            this.gpPicture.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpPicture.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpPicture.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpPicture.FrameRightColor = System.Drawing.Color.Gray;
            this.gpPicture.FrameTopColor = System.Drawing.Color.Gray;
            this.gpPicture.GradientAngle = 0F;
            this.gpPicture.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpPicture.Image = null;
            this.gpPicture.ImageXPos = 4;
            this.gpPicture.ImageYPos = 3;
            this.gpPicture.Location = new System.Drawing.Point(0, 10);
            this.gpPicture.Name = "gpPicture";
            this.gpPicture.Size = new System.Drawing.Size(645, 15);
            this.gpPicture.TabIndex = 13;
            this.gpPicture.Text = "Obrazek";
            this.gpPicture.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlDescriptions
            // 
            this.pnlDescriptions.Controls.Add(this.pnlEnhancedDescription);
            this.pnlDescriptions.Controls.Add(this.pnlDescription);
            this.pnlDescriptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescriptions.Location = new System.Drawing.Point(0, 63);
            this.pnlDescriptions.MinimumSize = new System.Drawing.Size(0, 60);
            this.pnlDescriptions.Name = "pnlDescriptions";
            this.pnlDescriptions.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.pnlDescriptions.Size = new System.Drawing.Size(645, 60);
            this.pnlDescriptions.TabIndex = 1;
            // 
            // pnlEnhancedDescription
            // 
            this.pnlEnhancedDescription.Controls.Add(this.tbEnhancedDescription);
            this.pnlEnhancedDescription.Controls.Add(this.gpEnhancedDescription);
            this.pnlEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEnhancedDescription.Location = new System.Drawing.Point(310, 10);
            this.pnlEnhancedDescription.Name = "pnlEnhancedDescription";
            this.pnlEnhancedDescription.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlEnhancedDescription.Size = new System.Drawing.Size(335, 50);
            this.pnlEnhancedDescription.TabIndex = 7;
            // 
            // tbEnhancedDescription
            // 
            this.tbEnhancedDescription.BackColor = System.Drawing.SystemColors.Window;
            this.tbEnhancedDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbEnhancedDescription.Location = new System.Drawing.Point(10, 15);
            this.tbEnhancedDescription.Multiline = true;
            this.tbEnhancedDescription.Name = "tbEnhancedDescription";
            this.tbEnhancedDescription.ReadOnly = true;
            this.tbEnhancedDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbEnhancedDescription.Size = new System.Drawing.Size(325, 35);
            this.tbEnhancedDescription.TabIndex = 23;
            this.tbEnhancedDescription.Text = "description";
            // 
            // gpEnhancedDescription
            // 
            this.gpEnhancedDescription.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpEnhancedDescription.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpEnhancedDescription.DrawBottomLine = false;
            this.gpEnhancedDescription.DrawGradient = true;
            this.gpEnhancedDescription.DrawLeftLine = false;
            this.gpEnhancedDescription.DrawRightLine = false;
            this.gpEnhancedDescription.DrawTopLine = false;
            this.gpEnhancedDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpEnhancedDescription.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpEnhancedDescription.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpEnhancedDescription.FrameRightColor = System.Drawing.Color.Gray;
            this.gpEnhancedDescription.FrameTopColor = System.Drawing.Color.Gray;
            this.gpEnhancedDescription.GradientAngle = 0F;
            this.gpEnhancedDescription.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpEnhancedDescription.Image = null;
            this.gpEnhancedDescription.ImageXPos = 4;
            this.gpEnhancedDescription.ImageYPos = 3;
            this.gpEnhancedDescription.Location = new System.Drawing.Point(10, 0);
            this.gpEnhancedDescription.Name = "gpEnhancedDescription";
            this.gpEnhancedDescription.Size = new System.Drawing.Size(325, 15);
            this.gpEnhancedDescription.TabIndex = 12;
            this.gpEnhancedDescription.Text = "Rozsireny popis";
            this.gpEnhancedDescription.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlDescription
            // 
            this.pnlDescription.Controls.Add(this.tbDescription);
            this.pnlDescription.Controls.Add(this.gpDescription);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDescription.Location = new System.Drawing.Point(0, 10);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.pnlDescription.Size = new System.Drawing.Size(310, 50);
            this.pnlDescription.TabIndex = 6;
            // 
            // tbDescription
            // 
            this.tbDescription.BackColor = System.Drawing.SystemColors.Window;
            this.tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDescription.Location = new System.Drawing.Point(0, 15);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ReadOnly = true;
            this.tbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDescription.Size = new System.Drawing.Size(300, 35);
            this.tbDescription.TabIndex = 23;
            this.tbDescription.Text = "description";
            // 
            // gpDescription
            // 
            this.gpDescription.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpDescription.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpDescription.DrawBottomLine = false;
            this.gpDescription.DrawGradient = true;
            this.gpDescription.DrawLeftLine = false;
            this.gpDescription.DrawRightLine = false;
            this.gpDescription.DrawTopLine = false;
            this.gpDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpDescription.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpDescription.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpDescription.FrameRightColor = System.Drawing.Color.Gray;
            this.gpDescription.FrameTopColor = System.Drawing.Color.Gray;
            this.gpDescription.GradientAngle = 0F;
            this.gpDescription.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpDescription.Image = null;
            this.gpDescription.ImageXPos = 4;
            this.gpDescription.ImageYPos = 3;
            this.gpDescription.Location = new System.Drawing.Point(0, 0);
            this.gpDescription.Name = "gpDescription";
            this.gpDescription.Size = new System.Drawing.Size(300, 15);
            this.gpDescription.TabIndex = 12;
            this.gpDescription.Text = "Popis";
            this.gpDescription.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlFirstLine
            // 
            this.pnlFirstLine.Controls.Add(this.pnlKeywords);
            this.pnlFirstLine.Controls.Add(this.pnlParams);
            this.pnlFirstLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFirstLine.Location = new System.Drawing.Point(0, 0);
            this.pnlFirstLine.Name = "pnlFirstLine";
            this.pnlFirstLine.Size = new System.Drawing.Size(645, 63);
            this.pnlFirstLine.TabIndex = 0;
            // 
            // pnlKeywords
            // 
            this.pnlKeywords.Controls.Add(this.tbKeywords);
            this.pnlKeywords.Controls.Add(this.gpKeywords);
            this.pnlKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlKeywords.Location = new System.Drawing.Point(310, 0);
            this.pnlKeywords.Name = "pnlKeywords";
            this.pnlKeywords.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlKeywords.Size = new System.Drawing.Size(335, 63);
            this.pnlKeywords.TabIndex = 26;
            // 
            // tbKeywords
            // 
            this.tbKeywords.BackColor = System.Drawing.SystemColors.Window;
            this.tbKeywords.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbKeywords.Location = new System.Drawing.Point(10, 15);
            this.tbKeywords.Multiline = true;
            this.tbKeywords.Name = "tbKeywords";
            this.tbKeywords.ReadOnly = true;
            this.tbKeywords.Size = new System.Drawing.Size(325, 48);
            this.tbKeywords.TabIndex = 23;
            this.tbKeywords.Text = "keywords";
            // 
            // gpKeywords
            // 
            this.gpKeywords.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpKeywords.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpKeywords.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpKeywords.DrawBottomLine = false;
            this.gpKeywords.DrawGradient = true;
            this.gpKeywords.DrawLeftLine = false;
            this.gpKeywords.DrawRightLine = false;
            this.gpKeywords.DrawTopLine = false;
            this.gpKeywords.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpKeywords.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpKeywords.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpKeywords.FrameRightColor = System.Drawing.Color.Gray;
            this.gpKeywords.FrameTopColor = System.Drawing.Color.Gray;
            this.gpKeywords.GradientAngle = 0F;
            this.gpKeywords.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpKeywords.Image = null;
            this.gpKeywords.ImageXPos = 4;
            this.gpKeywords.ImageYPos = 3;
            this.gpKeywords.Location = new System.Drawing.Point(10, 0);
            this.gpKeywords.Name = "gpKeywords";
            this.gpKeywords.Size = new System.Drawing.Size(325, 15);
            this.gpKeywords.TabIndex = 12;
            this.gpKeywords.Text = "Klíčová slova";
            this.gpKeywords.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlParams
            // 
            this.pnlParams.Controls.Add(this.lblSaleForbiddenValue);
            this.pnlParams.Controls.Add(this.lblSaleForbidden);
            this.pnlParams.Controls.Add(this.lblHiddenValue);
            this.pnlParams.Controls.Add(this.lblHidden);
            this.pnlParams.Controls.Add(this.gpParameters);
            this.pnlParams.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlParams.Location = new System.Drawing.Point(0, 0);
            this.pnlParams.Name = "pnlParams";
            this.pnlParams.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.pnlParams.Size = new System.Drawing.Size(310, 63);
            this.pnlParams.TabIndex = 1;
            // 
            // lblSaleForbiddenValue
            // 
            this.lblSaleForbiddenValue.AutoSize = true;
            this.lblSaleForbiddenValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSaleForbiddenValue.Location = new System.Drawing.Point(195, 36);
            this.lblSaleForbiddenValue.Name = "lblSaleForbiddenValue";
            this.lblSaleForbiddenValue.Size = new System.Drawing.Size(29, 13);
            this.lblSaleForbiddenValue.TabIndex = 16;
            this.lblSaleForbiddenValue.Text = "Ano";
            // 
            // lblSaleForbidden
            // 
            this.lblSaleForbidden.AutoSize = true;
            this.lblSaleForbidden.Location = new System.Drawing.Point(6, 36);
            this.lblSaleForbidden.Name = "lblSaleForbidden";
            this.lblSaleForbidden.Size = new System.Drawing.Size(160, 13);
            this.lblSaleForbidden.TabIndex = 15;
            this.lblSaleForbidden.Text = "Zakázat nákup zboží z kategorie";
            // 
            // lblHiddenValue
            // 
            this.lblHiddenValue.AutoSize = true;
            this.lblHiddenValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblHiddenValue.Location = new System.Drawing.Point(195, 21);
            this.lblHiddenValue.Name = "lblHiddenValue";
            this.lblHiddenValue.Size = new System.Drawing.Size(29, 13);
            this.lblHiddenValue.TabIndex = 14;
            this.lblHiddenValue.Text = "Ano";
            // 
            // lblHidden
            // 
            this.lblHidden.AutoSize = true;
            this.lblHidden.Location = new System.Drawing.Point(6, 21);
            this.lblHidden.Name = "lblHidden";
            this.lblHidden.Size = new System.Drawing.Size(181, 13);
            this.lblHidden.TabIndex = 13;
            this.lblHidden.Text = "Skryvat kategorii ve vypisu kategorii";
            // 
            // gpParameters
            // 
            this.gpParameters.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpParameters.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpParameters.DrawBottomLine = false;
            this.gpParameters.DrawGradient = true;
            this.gpParameters.DrawLeftLine = false;
            this.gpParameters.DrawRightLine = false;
            this.gpParameters.DrawTopLine = false;
            this.gpParameters.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpParameters.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpParameters.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpParameters.FrameRightColor = System.Drawing.Color.Gray;
            this.gpParameters.FrameTopColor = System.Drawing.Color.Gray;
            this.gpParameters.GradientAngle = 0F;
            this.gpParameters.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpParameters.Image = null;
            this.gpParameters.ImageXPos = 1;
            this.gpParameters.ImageYPos = 0;
            this.gpParameters.Location = new System.Drawing.Point(0, 0);
            this.gpParameters.Name = "gpParameters";
            this.gpParameters.Size = new System.Drawing.Size(300, 15);
            this.gpParameters.TabIndex = 12;
            this.gpParameters.Text = "Parametry";
            this.gpParameters.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tbCategoryPath
            // 
            this.tbCategoryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCategoryPath.BackColor = System.Drawing.SystemColors.Window;
            this.tbCategoryPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCategoryPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbCategoryPath.Location = new System.Drawing.Point(60, 35);
            this.tbCategoryPath.Multiline = true;
            this.tbCategoryPath.Name = "tbCategoryPath";
            this.tbCategoryPath.ReadOnly = true;
            this.tbCategoryPath.Size = new System.Drawing.Size(587, 28);
            this.tbCategoryPath.TabIndex = 12;
            // 
            // pbCategoryImage
            // 
            this.pbCategoryImage.BackColor = System.Drawing.Color.Transparent;
            this.pbCategoryImage.Location = new System.Drawing.Point(15, 12);
            this.pbCategoryImage.Name = "pbCategoryImage";
            this.pbCategoryImage.Size = new System.Drawing.Size(39, 33);
            this.pbCategoryImage.TabIndex = 4;
            this.pbCategoryImage.TabStop = false;
            // 
            // tbCategoryName
            // 
            this.tbCategoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCategoryName.BackColor = System.Drawing.SystemColors.Window;
            this.tbCategoryName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCategoryName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbCategoryName.Location = new System.Drawing.Point(60, 12);
            this.tbCategoryName.Name = "tbCategoryName";
            this.tbCategoryName.ReadOnly = true;
            this.tbCategoryName.Size = new System.Drawing.Size(590, 20);
            this.tbCategoryName.TabIndex = 3;
            this.tbCategoryName.Text = "Categoryname";
            // 
            // CategoryDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.avGradientPanel2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "CategoryDetail";
            this.Size = new System.Drawing.Size(663, 314);
            this.avGradientPanel2.ResumeLayout(false);
            this.avGradientPanel2.PerformLayout();
            this.pnlClientArea.ResumeLayout(false);
            this.pnlPicture.ResumeLayout(false);
            this.pnlDescriptions.ResumeLayout(false);
            this.pnlEnhancedDescription.ResumeLayout(false);
            this.pnlEnhancedDescription.PerformLayout();
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            this.pnlFirstLine.ResumeLayout(false);
            this.pnlKeywords.ResumeLayout(false);
            this.pnlKeywords.PerformLayout();
            this.pnlParams.ResumeLayout(false);
            this.pnlParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCategoryImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CategoryDetail(DesignerInfrastructure infrastructure)
        {
            InitializeComponent();
            this.infrastructure = infrastructure;
            gpParameters.Text = infrastructure.LanguageManager.GetString(LanguageConstants.Parameters);
            gpKeywords.Text = infrastructure.LanguageManager.GetString(LanguageConstants.Keywords);
            gpDescription.Text = infrastructure.LanguageManager.GetString(LanguageConstants.Description);
            gpEnhancedDescription.Text = infrastructure.LanguageManager.GetString(LanguageConstants.EnhancedDescription);
            lblHidden.Text = String.Format(infrastructure.LanguageManager.GetString(LanguageConstants.HideLevel), InstanceInfo.GetLevelLabel4st(selLevel));            
            lblSaleForbidden.Text = infrastructure.LanguageManager.GetString(LanguageConstants.LevelSaleForbidden);
            gpPicture.Text = infrastructure.LanguageManager.GetString(LanguageConstants.Image);
            imageListBox.StrThumbnailNoItem = infrastructure.LanguageManager.GetString(LanguageConstants.Thumbnail_not_set);
            imageListBox.StrImageNoItem = infrastructure.LanguageManager.GetString(LanguageConstants.IMG_HINT_NOT_AVAIL);
            imageListBox.StrSizeFormat = infrastructure.LanguageManager.GetString(LanguageConstants.IMGINFO);
            sqlFileSystem = new SQLFileSystem(infrastructure);
            ThemeColorManager.ThemeForm(this);
        }

        public void ShowLevelDetails(Level level, AVCategoryTreeView treeView)
        {
            int labelState = 0;

            selLevel = level;

            if (level == null)
            {
                Visible = false;
                return;
            }
            Visible = true;
            
            string levelName = string.Empty;
            Level levelSrc = level;
            if (levelSrc.SelectedLevelLangAttrs != null)
            {
                levelName = levelSrc.Name;
                labelState = 0;
            }
            else
            {
                LevelLangAttrs temp = levelSrc.GetLevelLangAttrs(infrastructure.DefaultLanguage.IDLanguage);
                if (temp != null)
                {
                    levelName = temp.Name;
                    labelState = 1;
                }
                else
                {
                    levelName = infrastructure.LanguageManager.GetString(LanguageConstants.Not_culture_dependant);
                    labelState = 2;
                }
            }

            tbCategoryName.Text = levelName;

            if (treeView != null)
            {
                tbCategoryPath.Text = treeView.GetSelectedNodeFullPath(" > ");
            }
            else
            {
                tbCategoryPath.Text = string.Empty;
            }

            lblHiddenValue.Text = level.Hidden ? InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConstants.Yes) : InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConstants.No);
            lblSaleForbiddenValue.Text = level.SaleForbidden ? InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConstants.Yes) : InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConstants.No);
            
            tbKeywords.Text = GetKeywords(level);
            try
            {
                tbDescription.Text = level.Description;
            }
            catch
            {
                tbDescription.Text = string.Empty;
            }
            try
            {
                tbEnhancedDescription.Text = level.EnhancedDescription;
            }
            catch
            {
                tbEnhancedDescription.Text = string.Empty;
            }

            pnlDescriptions.Visible = tbDescription.Text.Trim() != string.Empty || tbEnhancedDescription.Text.Trim() != string.Empty;
            pbCategoryImage.Image = GetCategoryIcon(level);
            tbCategoryName.ForeColor = (labelState == 0 ? SystemColors.ControlText : Color.FromArgb(90, 90, 90));            
            ShowImagesInListBox(level);
        }


        /// <summary>
        /// Urci, jestli je dany retezec URL (podpora pouze v tomto smeru, nepotvrzuje to, jestli je retezec opravdu URL ve smyslu
        /// existujici URL!
        /// </summary>
        private bool IsURL(String dummy)
        {
            return dummy.ToLower().StartsWith("http:");
        }

        private void ShowImagesInListBox(Level level)
        {
            if (level.IDThumbnail != string.Empty || level.IDPicture != string.Empty)
            {
                sqlFileSystem.Clear();
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.Categories, level.IDLevel);

                imageListBox.BeginUpdate();
                try
                {                    
                    imageListBox.Items.Clear();
                    if (level.IDThumbnail != string.Empty || level.IDPicture != string.Empty)
                    {
                        SQLFile thumbNailFile = null;
                        SQLFile imageFile = null;

                        if (level.IDThumbnail != string.Empty)
                        {
                            thumbNailFile = sqlFileSystem.GetFileByID(level.IDThumbnail);
                        }
                        if (level.IDPicture != string.Empty)
                        {
                            imageFile = sqlFileSystem.GetFileByID(level.IDPicture);
                        }

                        if (thumbNailFile == null)
                        {
                            thumbNailFile = new SQLFile { DataAssigned = false };
                        }
                        if (imageFile == null)
                        {
                            imageFile = new SQLFile { DataAssigned = false };
                        }

                        ImageListBoxItem item = new ImageListBoxItem(thumbNailFile, imageFile);
                        imageListBox.Items.Add(item);
                        pnlPicture.Visible = true;
                    }
                }
                finally
                {
                    imageListBox.EndUpdate();
                }
            }
            else
            {
                pnlPicture.Visible = false;
            }
        }

        public string GetKeywords(Level level)
        {
            try
            {
                if (level == null || level.Keywords == null || level.Keywords.Trim() == string.Empty)
                    return string.Empty;
            }
            catch
            {
                return string.Empty;
            }

            string[] keys = level.Keywords.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var stringBuilder = new StringBuilder();
            for (var counter = 0; counter <= keys.Length - 1; counter++)
            {
                stringBuilder.Append(keys[counter]);
                if (counter != keys.Length - 1) stringBuilder.Append(", ");
            }

            return stringBuilder.ToString();
        }

        private void pnlClientArea_Resize(object sender, EventArgs e)
        {
            pnlDescriptions.Height = (pnlClientArea.ClientSize.Height - pnlFirstLine.Height) / 2;
            pnlPicture.Height = pnlDescriptions.Height - 1;

            pnlParams.Width = pnlFirstLine.Width / 2;
            pnlDescription.Width = pnlParams.Width;
        }

        private Image GetCategoryIcon(Level level)
        {
            string imageFile = string.Empty;
            Image result = null;
            switch (level.Type)
            {
                case (int)EnumLevelType.DEPARTMENT:
                    result = Resources.cube_red_32;
                    imageFile = "cube_red_32.png";
                    break;

                case (int)EnumLevelType.CATEGORIZATION:
                    result = Resources.cube_orange_32;
                    imageFile = "cube_orange_32.png";
                    break;

                case (int)EnumLevelType.CATEGORY:
                    result = Resources.folder_32;
                    imageFile = "folder_32.png";

                    if (level.SaleForbidden)
                    {
                        result = Resources.folder_blue_32;
                        imageFile = "folder_blue_32.png";
                    }
                    if (level.Hidden)
                    {
                        result = Resources.folder_red_32;
                        imageFile = "folder_red_32.png";
                    }

                    break;
            }
            return result;
        }

        private void imageListBox_MouseImageClick(object sender, SQLFile sqlFile, short imgType)
        {
            var imageViewer = new AsyncImageViewer();
            imageViewer.ShowImage(sqlFile, infrastructure);
        }
    }
}
