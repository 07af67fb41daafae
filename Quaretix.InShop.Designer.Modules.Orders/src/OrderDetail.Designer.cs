namespace Quaretix.InShop.Designer.Modules.Orders {
    partial class OrderDetail {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderDetail));
            this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlClientArea = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.wbOrderedProducts = new System.Windows.Forms.WebBrowser();
            this.gpProducts = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlOptionalFields = new System.Windows.Forms.Panel();
            this.pnlComment = new System.Windows.Forms.Panel();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.gpComment = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlPicture = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.leDeliveryMethodStatus = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pbDeliveryStatus = new System.Windows.Forms.PictureBox();
            this.ulPostage = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.leDeliveryMethod = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePostageVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePostagePriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePostagePrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ulPacking = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lePackingVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePackingPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDeliveryMethodPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leDeliveryMethodPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePackingPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpDeliveryMethod = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lePaymentVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pbPaymentStatus = new System.Windows.Forms.PictureBox();
            this.leVarSymbol = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePaymentStatus = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePaymentAccepted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePaymentIssued = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePaymentPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpPaymentMethod = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lePaymentPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lePayment = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlDescriptions = new System.Windows.Forms.Panel();
            this.pnlEnhancedDescription = new System.Windows.Forms.Panel();
            this.leMerchantPriceAndPaymentVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpPayment = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.leMerchantPriceAndPayment = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pnlPrices = new System.Windows.Forms.Panel();
            this.leMerchantPriceVAT = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leMerchantPrice = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpPrices = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlFirstLine = new System.Windows.Forms.Panel();
            this.pnlKeywords = new System.Windows.Forms.Panel();
            this.tbDeliveryAddress = new System.Windows.Forms.TextBox();
            this.gpDeliveryAddress = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tbInvoiceAddress = new System.Windows.Forms.TextBox();
            this.gpInvoiceAddress = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.pnlParams = new System.Windows.Forms.Panel();
            this.pbAuctionProvider = new System.Windows.Forms.PictureBox();
            this.lbAuctionTransaction = new System.Windows.Forms.LinkLabel();
            this.lePreorder = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.pbOrderStatus = new System.Windows.Forms.PictureBox();
            this.leAccounted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leCancelled = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leStatus = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leExecuted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leAccepted = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leCreatedOn = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpParameters = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tbCategoryPath = new System.Windows.Forms.TextBox();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.tbItemName = new System.Windows.Forms.TextBox();
            this.lblDeliveryPointName = new System.Windows.Forms.Label();
            this.avGradientPanel2.SuspendLayout();
            this.pnlClientArea.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlComment.SuspendLayout();
            this.pnlPicture.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeliveryStatus)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaymentStatus)).BeginInit();
            this.pnlDescriptions.SuspendLayout();
            this.pnlEnhancedDescription.SuspendLayout();
            this.pnlPrices.SuspendLayout();
            this.pnlFirstLine.SuspendLayout();
            this.pnlKeywords.SuspendLayout();
            this.pnlParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAuctionProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.BackColor = System.Drawing.Color.White;
            this.avGradientPanel2.BackgroundImageEnabled = false;
            this.avGradientPanel2.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel2.Controls.Add(this.pnlClientArea);
            this.avGradientPanel2.Controls.Add(this.tbCategoryPath);
            this.avGradientPanel2.Controls.Add(this.pbImage);
            this.avGradientPanel2.Controls.Add(this.tbItemName);
            this.avGradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel2.DoubleBufferedEnabled = true;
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
            this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel2.Name = "avGradientPanel2";
            this.avGradientPanel2.Size = new System.Drawing.Size(715, 767);
            this.avGradientPanel2.TabIndex = 6;
            this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.ThemesEnabled = true;
            this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlClientArea
            // 
            this.pnlClientArea.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlClientArea.AutoScroll = true;
            this.pnlClientArea.Controls.Add(this.panel3);
            this.pnlClientArea.Controls.Add(this.pnlPicture);
            this.pnlClientArea.Controls.Add(this.pnlDescriptions);
            this.pnlClientArea.Controls.Add(this.pnlFirstLine);
            this.pnlClientArea.Location = new System.Drawing.Point(9, 57);
            this.pnlClientArea.Name = "pnlClientArea";
            this.pnlClientArea.Size = new System.Drawing.Size(697, 699);
            this.pnlClientArea.TabIndex = 14;
            this.pnlClientArea.Resize += new System.EventHandler(this.pnlClientArea_Resize);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.wbOrderedProducts);
            this.panel3.Controls.Add(this.gpProducts);
            this.panel3.Controls.Add(this.pnlOptionalFields);
            this.panel3.Controls.Add(this.pnlComment);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 465);
            this.panel3.MinimumSize = new System.Drawing.Size(0, 50);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panel3.Size = new System.Drawing.Size(680, 278);
            this.panel3.TabIndex = 5;
            // 
            // wbOrderedProducts
            // 
            this.wbOrderedProducts.AllowWebBrowserDrop = false;
            this.wbOrderedProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbOrderedProducts.IsWebBrowserContextMenuEnabled = false;
            this.wbOrderedProducts.Location = new System.Drawing.Point(0, 193);
            this.wbOrderedProducts.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbOrderedProducts.Name = "wbOrderedProducts";
            this.wbOrderedProducts.Size = new System.Drawing.Size(680, 85);
            this.wbOrderedProducts.TabIndex = 14;
            this.wbOrderedProducts.WebBrowserShortcutsEnabled = false;
            this.wbOrderedProducts.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.wbOrderedProducts_DocumentCompleted);
            this.wbOrderedProducts.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.wbOrderedProducts_Navigating);
            this.wbOrderedProducts.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.wbOrderedProducts_PreviewKeyDown);
            // 
            // gpProducts
            // 
            this.gpProducts.BackgroundImageEnabled = false;
            this.gpProducts.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpProducts.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpProducts.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpProducts.DoubleBufferedEnabled = true;
            this.gpProducts.DrawBottomLine = false;
            this.gpProducts.DrawGradient = true;
            this.gpProducts.DrawLeftLine = false;
            this.gpProducts.DrawRightLine = false;
            this.gpProducts.DrawTopLine = false;
            this.gpProducts.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpProducts.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpProducts.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpProducts.FrameRightColor = System.Drawing.Color.Gray;
            this.gpProducts.FrameTopColor = System.Drawing.Color.Gray;
            this.gpProducts.GradientAngle = 0F;
            this.gpProducts.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpProducts.Image = null;
            this.gpProducts.ImageXPos = 4;
            this.gpProducts.ImageYPos = 3;
            this.gpProducts.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpProducts.Location = new System.Drawing.Point(0, 178);
            this.gpProducts.Name = "gpProducts";
            this.gpProducts.Size = new System.Drawing.Size(680, 15);
            this.gpProducts.TabIndex = 13;
            this.gpProducts.Text = "Vyrobky v objednavce";
            this.gpProducts.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpProducts.ThemesEnabled = true;
            this.gpProducts.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlOptionalFields
            // 
            this.pnlOptionalFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOptionalFields.Location = new System.Drawing.Point(0, 78);
            this.pnlOptionalFields.Name = "pnlOptionalFields";
            this.pnlOptionalFields.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.pnlOptionalFields.Size = new System.Drawing.Size(680, 100);
            this.pnlOptionalFields.TabIndex = 15;
            // 
            // pnlComment
            // 
            this.pnlComment.Controls.Add(this.tbComment);
            this.pnlComment.Controls.Add(this.gpComment);
            this.pnlComment.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlComment.Location = new System.Drawing.Point(0, 10);
            this.pnlComment.Name = "pnlComment";
            this.pnlComment.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.pnlComment.Size = new System.Drawing.Size(680, 68);
            this.pnlComment.TabIndex = 16;
            // 
            // tbComment
            // 
            this.tbComment.BackColor = System.Drawing.SystemColors.Window;
            this.tbComment.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbComment.Location = new System.Drawing.Point(0, 15);
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.ReadOnly = true;
            this.tbComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbComment.Size = new System.Drawing.Size(680, 43);
            this.tbComment.TabIndex = 16;
            // 
            // gpComment
            // 
            this.gpComment.BackgroundImageEnabled = false;
            this.gpComment.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpComment.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpComment.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpComment.DoubleBufferedEnabled = true;
            this.gpComment.DrawBottomLine = false;
            this.gpComment.DrawGradient = true;
            this.gpComment.DrawLeftLine = false;
            this.gpComment.DrawRightLine = false;
            this.gpComment.DrawTopLine = false;
            this.gpComment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpComment.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpComment.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpComment.FrameRightColor = System.Drawing.Color.Gray;
            this.gpComment.FrameTopColor = System.Drawing.Color.Gray;
            this.gpComment.GradientAngle = 0F;
            this.gpComment.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpComment.Image = null;
            this.gpComment.ImageXPos = 4;
            this.gpComment.ImageYPos = 3;
            this.gpComment.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpComment.Location = new System.Drawing.Point(0, 0);
            this.gpComment.Name = "gpComment";
            this.gpComment.Size = new System.Drawing.Size(680, 15);
            this.gpComment.TabIndex = 15;
            this.gpComment.Text = "poznamka";
            this.gpComment.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpComment.ThemesEnabled = true;
            this.gpComment.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlPicture
            // 
            this.pnlPicture.Controls.Add(this.tableLayoutPanel1);
            this.pnlPicture.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPicture.Location = new System.Drawing.Point(0, 296);
            this.pnlPicture.MinimumSize = new System.Drawing.Size(0, 50);
            this.pnlPicture.Name = "pnlPicture";
            this.pnlPicture.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.pnlPicture.Size = new System.Drawing.Size(680, 169);
            this.pnlPicture.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 10);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(680, 159);
            this.tableLayoutPanel1.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel2);
            this.panel2.Controls.Add(this.gpDeliveryMethod);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(275, 3);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel2.Size = new System.Drawing.Size(402, 153);
            this.panel2.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel5, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(5, 15);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(397, 138);
            this.tableLayoutPanel2.TabIndex = 15;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblDeliveryPointName);
            this.panel4.Controls.Add(this.leDeliveryMethodStatus);
            this.panel4.Controls.Add(this.pbDeliveryStatus);
            this.panel4.Controls.Add(this.ulPostage);
            this.panel4.Controls.Add(this.leDeliveryMethod);
            this.panel4.Controls.Add(this.lePostageVAT);
            this.panel4.Controls.Add(this.lePostagePriceVAT);
            this.panel4.Controls.Add(this.lePostagePrice);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(198, 138);
            this.panel4.TabIndex = 0;
            // 
            // leDeliveryMethodStatus
            // 
            this.leDeliveryMethodStatus.AcceptsReturn = true;
            this.leDeliveryMethodStatus.AcceptsTab = true;
            this.leDeliveryMethodStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leDeliveryMethodStatus.BackColor = System.Drawing.SystemColors.Window;
            this.leDeliveryMethodStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leDeliveryMethodStatus.EmptyText = "";
            this.leDeliveryMethodStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodStatus.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodStatus.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryMethodStatus.LabelSpacing = 26;
            this.leDeliveryMethodStatus.LabelText = "Stav dopravy";
            this.leDeliveryMethodStatus.Location = new System.Drawing.Point(112, 18);
            this.leDeliveryMethodStatus.Name = "leDeliveryMethodStatus";
            this.leDeliveryMethodStatus.ReadOnly = true;
            this.leDeliveryMethodStatus.Size = new System.Drawing.Size(83, 14);
            this.leDeliveryMethodStatus.TabIndex = 88;
            this.leDeliveryMethodStatus.Text = "Prijata";
            // 
            // pbDeliveryStatus
            // 
            this.pbDeliveryStatus.BackColor = System.Drawing.Color.Transparent;
            this.pbDeliveryStatus.Image = ((System.Drawing.Image)(resources.GetObject("pbDeliveryStatus.Image")));
            this.pbDeliveryStatus.Location = new System.Drawing.Point(92, 17);
            this.pbDeliveryStatus.Name = "pbDeliveryStatus";
            this.pbDeliveryStatus.Size = new System.Drawing.Size(16, 16);
            this.pbDeliveryStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbDeliveryStatus.TabIndex = 89;
            this.pbDeliveryStatus.TabStop = false;
            // 
            // ulPostage
            // 
            this.ulPostage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPostage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPostage.GradientEndColor = System.Drawing.Color.White;
            this.ulPostage.GradientHeight = 1;
            this.ulPostage.GradientLength = 80;
            this.ulPostage.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPostage.LineStartLeft = 0;
            this.ulPostage.LineStartTop = 14;
            this.ulPostage.Location = new System.Drawing.Point(6, 51);
            this.ulPostage.Name = "ulPostage";
            this.ulPostage.Size = new System.Drawing.Size(186, 15);
            this.ulPostage.TabIndex = 93;
            this.ulPostage.Text = "Postovne";
            // 
            // leDeliveryMethod
            // 
            this.leDeliveryMethod.AcceptsReturn = true;
            this.leDeliveryMethod.AcceptsTab = true;
            this.leDeliveryMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leDeliveryMethod.BackColor = System.Drawing.SystemColors.Window;
            this.leDeliveryMethod.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leDeliveryMethod.EmptyText = "";
            this.leDeliveryMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethod.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethod.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryMethod.LabelSpacing = 8;
            this.leDeliveryMethod.LabelText = "Zpusob dopravy";
            this.leDeliveryMethod.Location = new System.Drawing.Point(94, 3);
            this.leDeliveryMethod.Name = "leDeliveryMethod";
            this.leDeliveryMethod.ReadOnly = true;
            this.leDeliveryMethod.Size = new System.Drawing.Size(101, 14);
            this.leDeliveryMethod.TabIndex = 85;
            this.leDeliveryMethod.Text = "Dobirka";
            // 
            // lePostageVAT
            // 
            this.lePostageVAT.AcceptsReturn = true;
            this.lePostageVAT.AcceptsTab = true;
            this.lePostageVAT.BackColor = System.Drawing.SystemColors.Window;
            this.lePostageVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePostageVAT.EmptyText = "";
            this.lePostageVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostageVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostageVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePostageVAT.LabelSpacing = 8;
            this.lePostageVAT.LabelText = "Sazba DPH";
            this.lePostageVAT.Location = new System.Drawing.Point(105, 97);
            this.lePostageVAT.Name = "lePostageVAT";
            this.lePostageVAT.ReadOnly = true;
            this.lePostageVAT.Size = new System.Drawing.Size(67, 14);
            this.lePostageVAT.TabIndex = 92;
            this.lePostageVAT.Text = "0%";
            this.lePostageVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePostagePriceVAT
            // 
            this.lePostagePriceVAT.AcceptsReturn = true;
            this.lePostagePriceVAT.AcceptsTab = true;
            this.lePostagePriceVAT.BackColor = System.Drawing.SystemColors.Window;
            this.lePostagePriceVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePostagePriceVAT.EmptyText = "";
            this.lePostagePriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePostagePriceVAT.LabelSpacing = 8;
            this.lePostagePriceVAT.LabelText = "Postovne s DPH";
            this.lePostagePriceVAT.Location = new System.Drawing.Point(105, 83);
            this.lePostagePriceVAT.Name = "lePostagePriceVAT";
            this.lePostagePriceVAT.ReadOnly = true;
            this.lePostagePriceVAT.Size = new System.Drawing.Size(67, 14);
            this.lePostagePriceVAT.TabIndex = 91;
            this.lePostagePriceVAT.Text = "0 kc";
            this.lePostagePriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePostagePrice
            // 
            this.lePostagePrice.AcceptsReturn = true;
            this.lePostagePrice.AcceptsTab = true;
            this.lePostagePrice.BackColor = System.Drawing.SystemColors.Window;
            this.lePostagePrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePostagePrice.EmptyText = "";
            this.lePostagePrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePostagePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePostagePrice.LabelSpacing = 8;
            this.lePostagePrice.LabelText = "Postovne";
            this.lePostagePrice.Location = new System.Drawing.Point(105, 69);
            this.lePostagePrice.Name = "lePostagePrice";
            this.lePostagePrice.ReadOnly = true;
            this.lePostagePrice.Size = new System.Drawing.Size(67, 14);
            this.lePostagePrice.TabIndex = 90;
            this.lePostagePrice.Text = "9999 kc";
            this.lePostagePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ulPacking);
            this.panel5.Controls.Add(this.lePackingVAT);
            this.panel5.Controls.Add(this.lePackingPriceVAT);
            this.panel5.Controls.Add(this.leDeliveryMethodPrice);
            this.panel5.Controls.Add(this.leDeliveryMethodPriceVAT);
            this.panel5.Controls.Add(this.lePackingPrice);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(198, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(199, 138);
            this.panel5.TabIndex = 1;
            // 
            // ulPacking
            // 
            this.ulPacking.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPacking.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPacking.GradientEndColor = System.Drawing.Color.White;
            this.ulPacking.GradientHeight = 1;
            this.ulPacking.GradientLength = 80;
            this.ulPacking.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPacking.LineStartLeft = 0;
            this.ulPacking.LineStartTop = 14;
            this.ulPacking.Location = new System.Drawing.Point(6, 51);
            this.ulPacking.Name = "ulPacking";
            this.ulPacking.Size = new System.Drawing.Size(187, 15);
            this.ulPacking.TabIndex = 96;
            this.ulPacking.Text = "Balne";
            // 
            // lePackingVAT
            // 
            this.lePackingVAT.AcceptsReturn = true;
            this.lePackingVAT.AcceptsTab = true;
            this.lePackingVAT.BackColor = System.Drawing.SystemColors.Window;
            this.lePackingVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePackingVAT.EmptyText = "";
            this.lePackingVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePackingVAT.LabelSpacing = 8;
            this.lePackingVAT.LabelText = "Sazba DPH";
            this.lePackingVAT.Location = new System.Drawing.Point(111, 97);
            this.lePackingVAT.Name = "lePackingVAT";
            this.lePackingVAT.ReadOnly = true;
            this.lePackingVAT.Size = new System.Drawing.Size(70, 14);
            this.lePackingVAT.TabIndex = 95;
            this.lePackingVAT.Text = "0%";
            this.lePackingVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePackingPriceVAT
            // 
            this.lePackingPriceVAT.AcceptsReturn = true;
            this.lePackingPriceVAT.AcceptsTab = true;
            this.lePackingPriceVAT.BackColor = System.Drawing.SystemColors.Window;
            this.lePackingPriceVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePackingPriceVAT.EmptyText = "";
            this.lePackingPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePackingPriceVAT.LabelSpacing = 8;
            this.lePackingPriceVAT.LabelText = "Balne s DPH";
            this.lePackingPriceVAT.Location = new System.Drawing.Point(111, 83);
            this.lePackingPriceVAT.Name = "lePackingPriceVAT";
            this.lePackingPriceVAT.ReadOnly = true;
            this.lePackingPriceVAT.Size = new System.Drawing.Size(70, 14);
            this.lePackingPriceVAT.TabIndex = 94;
            this.lePackingPriceVAT.Text = "0 kc";
            this.lePackingPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // leDeliveryMethodPrice
            // 
            this.leDeliveryMethodPrice.AcceptsReturn = true;
            this.leDeliveryMethodPrice.AcceptsTab = true;
            this.leDeliveryMethodPrice.BackColor = System.Drawing.SystemColors.Window;
            this.leDeliveryMethodPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leDeliveryMethodPrice.EmptyText = "";
            this.leDeliveryMethodPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryMethodPrice.LabelSpacing = 8;
            this.leDeliveryMethodPrice.LabelText = "Celkova cena";
            this.leDeliveryMethodPrice.Location = new System.Drawing.Point(126, 3);
            this.leDeliveryMethodPrice.MaximumSize = new System.Drawing.Size(70, 0);
            this.leDeliveryMethodPrice.Name = "leDeliveryMethodPrice";
            this.leDeliveryMethodPrice.ReadOnly = true;
            this.leDeliveryMethodPrice.Size = new System.Drawing.Size(59, 14);
            this.leDeliveryMethodPrice.TabIndex = 86;
            this.leDeliveryMethodPrice.Text = "0 kc";
            this.leDeliveryMethodPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // leDeliveryMethodPriceVAT
            // 
            this.leDeliveryMethodPriceVAT.AcceptsReturn = true;
            this.leDeliveryMethodPriceVAT.AcceptsTab = true;
            this.leDeliveryMethodPriceVAT.BackColor = System.Drawing.SystemColors.Window;
            this.leDeliveryMethodPriceVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leDeliveryMethodPriceVAT.EmptyText = "";
            this.leDeliveryMethodPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDeliveryMethodPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDeliveryMethodPriceVAT.LabelSpacing = 8;
            this.leDeliveryMethodPriceVAT.LabelText = "Celkova cena s DPH";
            this.leDeliveryMethodPriceVAT.Location = new System.Drawing.Point(126, 18);
            this.leDeliveryMethodPriceVAT.MaximumSize = new System.Drawing.Size(70, 0);
            this.leDeliveryMethodPriceVAT.Name = "leDeliveryMethodPriceVAT";
            this.leDeliveryMethodPriceVAT.ReadOnly = true;
            this.leDeliveryMethodPriceVAT.Size = new System.Drawing.Size(59, 14);
            this.leDeliveryMethodPriceVAT.TabIndex = 87;
            this.leDeliveryMethodPriceVAT.Text = "0 kc";
            this.leDeliveryMethodPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePackingPrice
            // 
            this.lePackingPrice.AcceptsReturn = true;
            this.lePackingPrice.AcceptsTab = true;
            this.lePackingPrice.BackColor = System.Drawing.SystemColors.Window;
            this.lePackingPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePackingPrice.EmptyText = "";
            this.lePackingPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePackingPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePackingPrice.LabelSpacing = 8;
            this.lePackingPrice.LabelText = "Balne";
            this.lePackingPrice.Location = new System.Drawing.Point(111, 69);
            this.lePackingPrice.Name = "lePackingPrice";
            this.lePackingPrice.ReadOnly = true;
            this.lePackingPrice.Size = new System.Drawing.Size(70, 14);
            this.lePackingPrice.TabIndex = 93;
            this.lePackingPrice.Text = "0 kc";
            this.lePackingPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gpDeliveryMethod
            // 
            this.gpDeliveryMethod.BackgroundImageEnabled = false;
            this.gpDeliveryMethod.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpDeliveryMethod.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpDeliveryMethod.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpDeliveryMethod.DoubleBufferedEnabled = true;
            this.gpDeliveryMethod.DrawBottomLine = false;
            this.gpDeliveryMethod.DrawGradient = true;
            this.gpDeliveryMethod.DrawLeftLine = false;
            this.gpDeliveryMethod.DrawRightLine = false;
            this.gpDeliveryMethod.DrawTopLine = false;
            this.gpDeliveryMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpDeliveryMethod.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpDeliveryMethod.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpDeliveryMethod.FrameRightColor = System.Drawing.Color.Gray;
            this.gpDeliveryMethod.FrameTopColor = System.Drawing.Color.Gray;
            this.gpDeliveryMethod.GradientAngle = 0F;
            this.gpDeliveryMethod.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpDeliveryMethod.Image = null;
            this.gpDeliveryMethod.ImageXPos = 4;
            this.gpDeliveryMethod.ImageYPos = 3;
            this.gpDeliveryMethod.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpDeliveryMethod.Location = new System.Drawing.Point(5, 0);
            this.gpDeliveryMethod.Name = "gpDeliveryMethod";
            this.gpDeliveryMethod.Size = new System.Drawing.Size(397, 15);
            this.gpDeliveryMethod.TabIndex = 14;
            this.gpDeliveryMethod.Text = "Dorucovaci metoda, postovne a balne";
            this.gpDeliveryMethod.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpDeliveryMethod.ThemesEnabled = true;
            this.gpDeliveryMethod.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lePaymentVAT);
            this.panel1.Controls.Add(this.pbPaymentStatus);
            this.panel1.Controls.Add(this.leVarSymbol);
            this.panel1.Controls.Add(this.lePaymentStatus);
            this.panel1.Controls.Add(this.lePaymentAccepted);
            this.panel1.Controls.Add(this.lePaymentIssued);
            this.panel1.Controls.Add(this.lePaymentPriceVAT);
            this.panel1.Controls.Add(this.gpPaymentMethod);
            this.panel1.Controls.Add(this.lePaymentPrice);
            this.panel1.Controls.Add(this.lePayment);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.panel1.Size = new System.Drawing.Size(266, 153);
            this.panel1.TabIndex = 0;
            // 
            // lePaymentVAT
            // 
            this.lePaymentVAT.AcceptsReturn = true;
            this.lePaymentVAT.AcceptsTab = true;
            this.lePaymentVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentVAT.BackColor = System.Drawing.SystemColors.Window;
            this.lePaymentVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePaymentVAT.EmptyText = "";
            this.lePaymentVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentVAT.LabelSpacing = 8;
            this.lePaymentVAT.LabelText = "Sazba DPH";
            this.lePaymentVAT.Location = new System.Drawing.Point(99, 61);
            this.lePaymentVAT.MaximumSize = new System.Drawing.Size(70, 0);
            this.lePaymentVAT.Name = "lePaymentVAT";
            this.lePaymentVAT.ReadOnly = true;
            this.lePaymentVAT.Size = new System.Drawing.Size(70, 14);
            this.lePaymentVAT.TabIndex = 48;
            this.lePaymentVAT.Text = "0 kc";
            this.lePaymentVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // pbPaymentStatus
            // 
            this.pbPaymentStatus.BackColor = System.Drawing.Color.Transparent;
            this.pbPaymentStatus.Image = ((System.Drawing.Image)(resources.GetObject("pbPaymentStatus.Image")));
            this.pbPaymentStatus.Location = new System.Drawing.Point(96, 131);
            this.pbPaymentStatus.Name = "pbPaymentStatus";
            this.pbPaymentStatus.Size = new System.Drawing.Size(16, 16);
            this.pbPaymentStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbPaymentStatus.TabIndex = 59;
            this.pbPaymentStatus.TabStop = false;
            // 
            // leVarSymbol
            // 
            this.leVarSymbol.AcceptsReturn = true;
            this.leVarSymbol.AcceptsTab = true;
            this.leVarSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leVarSymbol.BackColor = System.Drawing.SystemColors.Window;
            this.leVarSymbol.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leVarSymbol.EmptyText = "";
            this.leVarSymbol.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leVarSymbol.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leVarSymbol.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leVarSymbol.LabelSpacing = 8;
            this.leVarSymbol.LabelText = "Variabilni symbol";
            this.leVarSymbol.Location = new System.Drawing.Point(96, 113);
            this.leVarSymbol.Name = "leVarSymbol";
            this.leVarSymbol.ReadOnly = true;
            this.leVarSymbol.Size = new System.Drawing.Size(160, 14);
            this.leVarSymbol.TabIndex = 58;
            this.leVarSymbol.Text = "12346";
            // 
            // lePaymentStatus
            // 
            this.lePaymentStatus.AcceptsReturn = true;
            this.lePaymentStatus.AcceptsTab = true;
            this.lePaymentStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentStatus.BackColor = System.Drawing.SystemColors.Window;
            this.lePaymentStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePaymentStatus.EmptyText = "";
            this.lePaymentStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentStatus.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentStatus.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentStatus.LabelSpacing = 28;
            this.lePaymentStatus.LabelText = "Stav platby";
            this.lePaymentStatus.Location = new System.Drawing.Point(116, 132);
            this.lePaymentStatus.Name = "lePaymentStatus";
            this.lePaymentStatus.ReadOnly = true;
            this.lePaymentStatus.Size = new System.Drawing.Size(140, 14);
            this.lePaymentStatus.TabIndex = 56;
            this.lePaymentStatus.Text = "Prijata";
            // 
            // lePaymentAccepted
            // 
            this.lePaymentAccepted.AcceptsReturn = true;
            this.lePaymentAccepted.AcceptsTab = true;
            this.lePaymentAccepted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentAccepted.BackColor = System.Drawing.SystemColors.Window;
            this.lePaymentAccepted.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePaymentAccepted.EmptyText = "";
            this.lePaymentAccepted.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentAccepted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentAccepted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentAccepted.LabelSpacing = 8;
            this.lePaymentAccepted.LabelText = "Prijata dne";
            this.lePaymentAccepted.Location = new System.Drawing.Point(96, 99);
            this.lePaymentAccepted.Name = "lePaymentAccepted";
            this.lePaymentAccepted.ReadOnly = true;
            this.lePaymentAccepted.Size = new System.Drawing.Size(160, 14);
            this.lePaymentAccepted.TabIndex = 54;
            this.lePaymentAccepted.Text = "12.12.2006 15:44:52";
            // 
            // lePaymentIssued
            // 
            this.lePaymentIssued.AcceptsReturn = true;
            this.lePaymentIssued.AcceptsTab = true;
            this.lePaymentIssued.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentIssued.BackColor = System.Drawing.SystemColors.Window;
            this.lePaymentIssued.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePaymentIssued.EmptyText = "";
            this.lePaymentIssued.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentIssued.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentIssued.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentIssued.LabelSpacing = 8;
            this.lePaymentIssued.LabelText = "Zadana dne";
            this.lePaymentIssued.Location = new System.Drawing.Point(96, 85);
            this.lePaymentIssued.Name = "lePaymentIssued";
            this.lePaymentIssued.ReadOnly = true;
            this.lePaymentIssued.Size = new System.Drawing.Size(160, 14);
            this.lePaymentIssued.TabIndex = 52;
            this.lePaymentIssued.Text = "12.12.2006 15:44:52";
            // 
            // lePaymentPriceVAT
            // 
            this.lePaymentPriceVAT.AcceptsReturn = true;
            this.lePaymentPriceVAT.AcceptsTab = true;
            this.lePaymentPriceVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentPriceVAT.BackColor = System.Drawing.SystemColors.Window;
            this.lePaymentPriceVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePaymentPriceVAT.EmptyText = "";
            this.lePaymentPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentPriceVAT.LabelSpacing = 8;
            this.lePaymentPriceVAT.LabelText = "Poplatek s DPH";
            this.lePaymentPriceVAT.Location = new System.Drawing.Point(99, 47);
            this.lePaymentPriceVAT.MaximumSize = new System.Drawing.Size(70, 0);
            this.lePaymentPriceVAT.Name = "lePaymentPriceVAT";
            this.lePaymentPriceVAT.ReadOnly = true;
            this.lePaymentPriceVAT.Size = new System.Drawing.Size(70, 14);
            this.lePaymentPriceVAT.TabIndex = 47;
            this.lePaymentPriceVAT.Text = "0 kc";
            this.lePaymentPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gpPaymentMethod
            // 
            this.gpPaymentMethod.BackgroundImageEnabled = false;
            this.gpPaymentMethod.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpPaymentMethod.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpPaymentMethod.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpPaymentMethod.DoubleBufferedEnabled = true;
            this.gpPaymentMethod.DrawBottomLine = false;
            this.gpPaymentMethod.DrawGradient = true;
            this.gpPaymentMethod.DrawLeftLine = false;
            this.gpPaymentMethod.DrawRightLine = false;
            this.gpPaymentMethod.DrawTopLine = false;
            this.gpPaymentMethod.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpPaymentMethod.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpPaymentMethod.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpPaymentMethod.FrameRightColor = System.Drawing.Color.Gray;
            this.gpPaymentMethod.FrameTopColor = System.Drawing.Color.Gray;
            this.gpPaymentMethod.GradientAngle = 0F;
            this.gpPaymentMethod.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpPaymentMethod.Image = null;
            this.gpPaymentMethod.ImageXPos = 4;
            this.gpPaymentMethod.ImageYPos = 3;
            this.gpPaymentMethod.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPaymentMethod.Location = new System.Drawing.Point(0, 0);
            this.gpPaymentMethod.Name = "gpPaymentMethod";
            this.gpPaymentMethod.Size = new System.Drawing.Size(261, 15);
            this.gpPaymentMethod.TabIndex = 14;
            this.gpPaymentMethod.Text = "Platba";
            this.gpPaymentMethod.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPaymentMethod.ThemesEnabled = true;
            this.gpPaymentMethod.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lePaymentPrice
            // 
            this.lePaymentPrice.AcceptsReturn = true;
            this.lePaymentPrice.AcceptsTab = true;
            this.lePaymentPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePaymentPrice.BackColor = System.Drawing.SystemColors.Window;
            this.lePaymentPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePaymentPrice.EmptyText = "";
            this.lePaymentPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePaymentPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePaymentPrice.LabelSpacing = 8;
            this.lePaymentPrice.LabelText = "Poplatek";
            this.lePaymentPrice.Location = new System.Drawing.Point(99, 33);
            this.lePaymentPrice.MaximumSize = new System.Drawing.Size(70, 0);
            this.lePaymentPrice.Name = "lePaymentPrice";
            this.lePaymentPrice.ReadOnly = true;
            this.lePaymentPrice.Size = new System.Drawing.Size(70, 14);
            this.lePaymentPrice.TabIndex = 46;
            this.lePaymentPrice.Text = "1000 kc";
            this.lePaymentPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lePayment
            // 
            this.lePayment.AcceptsReturn = true;
            this.lePayment.AcceptsTab = true;
            this.lePayment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePayment.BackColor = System.Drawing.SystemColors.Window;
            this.lePayment.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePayment.EmptyText = "";
            this.lePayment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePayment.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePayment.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePayment.LabelSpacing = 8;
            this.lePayment.LabelText = "Zpusob platby";
            this.lePayment.Location = new System.Drawing.Point(99, 19);
            this.lePayment.Name = "lePayment";
            this.lePayment.ReadOnly = true;
            this.lePayment.Size = new System.Drawing.Size(157, 14);
            this.lePayment.TabIndex = 45;
            this.lePayment.Text = "Posta";
            // 
            // pnlDescriptions
            // 
            this.pnlDescriptions.Controls.Add(this.pnlEnhancedDescription);
            this.pnlDescriptions.Controls.Add(this.pnlPrices);
            this.pnlDescriptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescriptions.Location = new System.Drawing.Point(0, 226);
            this.pnlDescriptions.MinimumSize = new System.Drawing.Size(0, 60);
            this.pnlDescriptions.Name = "pnlDescriptions";
            this.pnlDescriptions.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.pnlDescriptions.Size = new System.Drawing.Size(680, 70);
            this.pnlDescriptions.TabIndex = 1;
            // 
            // pnlEnhancedDescription
            // 
            this.pnlEnhancedDescription.Controls.Add(this.leMerchantPriceAndPaymentVAT);
            this.pnlEnhancedDescription.Controls.Add(this.gpPayment);
            this.pnlEnhancedDescription.Controls.Add(this.leMerchantPriceAndPayment);
            this.pnlEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEnhancedDescription.Location = new System.Drawing.Point(310, 10);
            this.pnlEnhancedDescription.Name = "pnlEnhancedDescription";
            this.pnlEnhancedDescription.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlEnhancedDescription.Size = new System.Drawing.Size(370, 60);
            this.pnlEnhancedDescription.TabIndex = 7;
            // 
            // leMerchantPriceAndPaymentVAT
            // 
            this.leMerchantPriceAndPaymentVAT.AcceptsReturn = true;
            this.leMerchantPriceAndPaymentVAT.AcceptsTab = true;
            this.leMerchantPriceAndPaymentVAT.BackColor = System.Drawing.SystemColors.Window;
            this.leMerchantPriceAndPaymentVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leMerchantPriceAndPaymentVAT.EmptyText = "";
            this.leMerchantPriceAndPaymentVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPriceAndPaymentVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPriceAndPaymentVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMerchantPriceAndPaymentVAT.LabelSpacing = 8;
            this.leMerchantPriceAndPaymentVAT.LabelText = "Celkova cena objednavky s DPH";
            this.leMerchantPriceAndPaymentVAT.Location = new System.Drawing.Point(200, 33);
            this.leMerchantPriceAndPaymentVAT.Name = "leMerchantPriceAndPaymentVAT";
            this.leMerchantPriceAndPaymentVAT.ReadOnly = true;
            this.leMerchantPriceAndPaymentVAT.Size = new System.Drawing.Size(93, 14);
            this.leMerchantPriceAndPaymentVAT.TabIndex = 24;
            this.leMerchantPriceAndPaymentVAT.Text = "0 kc";
            this.leMerchantPriceAndPaymentVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gpPayment
            // 
            this.gpPayment.BackgroundImageEnabled = false;
            this.gpPayment.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpPayment.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpPayment.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpPayment.DoubleBufferedEnabled = true;
            this.gpPayment.DrawBottomLine = false;
            this.gpPayment.DrawGradient = true;
            this.gpPayment.DrawLeftLine = false;
            this.gpPayment.DrawRightLine = false;
            this.gpPayment.DrawTopLine = false;
            this.gpPayment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpPayment.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpPayment.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpPayment.FrameRightColor = System.Drawing.Color.Gray;
            this.gpPayment.FrameTopColor = System.Drawing.Color.Gray;
            this.gpPayment.GradientAngle = 0F;
            this.gpPayment.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpPayment.Image = null;
            this.gpPayment.ImageXPos = 4;
            this.gpPayment.ImageYPos = 3;
            this.gpPayment.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPayment.Location = new System.Drawing.Point(10, 0);
            this.gpPayment.Name = "gpPayment";
            this.gpPayment.Size = new System.Drawing.Size(360, 15);
            this.gpPayment.TabIndex = 12;
            this.gpPayment.Text = "Celkova cena objednavky";
            this.gpPayment.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPayment.ThemesEnabled = true;
            this.gpPayment.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // leMerchantPriceAndPayment
            // 
            this.leMerchantPriceAndPayment.AcceptsReturn = true;
            this.leMerchantPriceAndPayment.AcceptsTab = true;
            this.leMerchantPriceAndPayment.BackColor = System.Drawing.SystemColors.Window;
            this.leMerchantPriceAndPayment.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leMerchantPriceAndPayment.EmptyText = "";
            this.leMerchantPriceAndPayment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPriceAndPayment.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPriceAndPayment.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMerchantPriceAndPayment.LabelSpacing = 8;
            this.leMerchantPriceAndPayment.LabelText = "Celkova cena objednavky";
            this.leMerchantPriceAndPayment.Location = new System.Drawing.Point(200, 18);
            this.leMerchantPriceAndPayment.Name = "leMerchantPriceAndPayment";
            this.leMerchantPriceAndPayment.ReadOnly = true;
            this.leMerchantPriceAndPayment.Size = new System.Drawing.Size(93, 14);
            this.leMerchantPriceAndPayment.TabIndex = 23;
            this.leMerchantPriceAndPayment.Text = "0 kc";
            this.leMerchantPriceAndPayment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // pnlPrices
            // 
            this.pnlPrices.Controls.Add(this.leMerchantPriceVAT);
            this.pnlPrices.Controls.Add(this.leMerchantPrice);
            this.pnlPrices.Controls.Add(this.gpPrices);
            this.pnlPrices.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlPrices.Location = new System.Drawing.Point(0, 10);
            this.pnlPrices.Name = "pnlPrices";
            this.pnlPrices.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.pnlPrices.Size = new System.Drawing.Size(310, 60);
            this.pnlPrices.TabIndex = 6;
            // 
            // leMerchantPriceVAT
            // 
            this.leMerchantPriceVAT.AcceptsReturn = true;
            this.leMerchantPriceVAT.AcceptsTab = true;
            this.leMerchantPriceVAT.BackColor = System.Drawing.SystemColors.Window;
            this.leMerchantPriceVAT.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leMerchantPriceVAT.EmptyText = "";
            this.leMerchantPriceVAT.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMerchantPriceVAT.LabelSpacing = 8;
            this.leMerchantPriceVAT.LabelText = "Cena obsahu objednavky s DPH";
            this.leMerchantPriceVAT.Location = new System.Drawing.Point(180, 33);
            this.leMerchantPriceVAT.Name = "leMerchantPriceVAT";
            this.leMerchantPriceVAT.ReadOnly = true;
            this.leMerchantPriceVAT.Size = new System.Drawing.Size(93, 14);
            this.leMerchantPriceVAT.TabIndex = 20;
            this.leMerchantPriceVAT.Text = "0 kc";
            this.leMerchantPriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // leMerchantPrice
            // 
            this.leMerchantPrice.AcceptsReturn = true;
            this.leMerchantPrice.AcceptsTab = true;
            this.leMerchantPrice.BackColor = System.Drawing.SystemColors.Window;
            this.leMerchantPrice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leMerchantPrice.EmptyText = "";
            this.leMerchantPrice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMerchantPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMerchantPrice.LabelSpacing = 8;
            this.leMerchantPrice.LabelText = "Cena obsahu objednavky";
            this.leMerchantPrice.Location = new System.Drawing.Point(180, 18);
            this.leMerchantPrice.Name = "leMerchantPrice";
            this.leMerchantPrice.ReadOnly = true;
            this.leMerchantPrice.Size = new System.Drawing.Size(93, 14);
            this.leMerchantPrice.TabIndex = 18;
            this.leMerchantPrice.Text = "0 kc";
            this.leMerchantPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gpPrices
            // 
            this.gpPrices.BackgroundImageEnabled = false;
            this.gpPrices.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpPrices.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpPrices.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpPrices.DoubleBufferedEnabled = true;
            this.gpPrices.DrawBottomLine = false;
            this.gpPrices.DrawGradient = true;
            this.gpPrices.DrawLeftLine = false;
            this.gpPrices.DrawRightLine = false;
            this.gpPrices.DrawTopLine = false;
            this.gpPrices.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpPrices.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpPrices.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpPrices.FrameRightColor = System.Drawing.Color.Gray;
            this.gpPrices.FrameTopColor = System.Drawing.Color.Gray;
            this.gpPrices.GradientAngle = 0F;
            this.gpPrices.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpPrices.Image = null;
            this.gpPrices.ImageXPos = 4;
            this.gpPrices.ImageYPos = 3;
            this.gpPrices.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPrices.Location = new System.Drawing.Point(0, 0);
            this.gpPrices.Name = "gpPrices";
            this.gpPrices.Size = new System.Drawing.Size(300, 15);
            this.gpPrices.TabIndex = 12;
            this.gpPrices.Text = "Cena obsahu";
            this.gpPrices.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPrices.ThemesEnabled = true;
            this.gpPrices.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlFirstLine
            // 
            this.pnlFirstLine.Controls.Add(this.pnlKeywords);
            this.pnlFirstLine.Controls.Add(this.pnlParams);
            this.pnlFirstLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFirstLine.Location = new System.Drawing.Point(0, 0);
            this.pnlFirstLine.Name = "pnlFirstLine";
            this.pnlFirstLine.Size = new System.Drawing.Size(680, 226);
            this.pnlFirstLine.TabIndex = 0;
            // 
            // pnlKeywords
            // 
            this.pnlKeywords.Controls.Add(this.tbDeliveryAddress);
            this.pnlKeywords.Controls.Add(this.gpDeliveryAddress);
            this.pnlKeywords.Controls.Add(this.tbInvoiceAddress);
            this.pnlKeywords.Controls.Add(this.gpInvoiceAddress);
            this.pnlKeywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlKeywords.Location = new System.Drawing.Point(310, 0);
            this.pnlKeywords.Name = "pnlKeywords";
            this.pnlKeywords.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlKeywords.Size = new System.Drawing.Size(370, 226);
            this.pnlKeywords.TabIndex = 26;
            // 
            // tbDeliveryAddress
            // 
            this.tbDeliveryAddress.BackColor = System.Drawing.SystemColors.Window;
            this.tbDeliveryAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDeliveryAddress.Location = new System.Drawing.Point(10, 128);
            this.tbDeliveryAddress.Multiline = true;
            this.tbDeliveryAddress.Name = "tbDeliveryAddress";
            this.tbDeliveryAddress.ReadOnly = true;
            this.tbDeliveryAddress.Size = new System.Drawing.Size(360, 98);
            this.tbDeliveryAddress.TabIndex = 25;
            this.tbDeliveryAddress.Text = "FIRMA,\r\nJmeno prijmeni\r\nUlice a cp\r\nPSC MESTO STAT\r\nEMAIL TELEFON";
            // 
            // gpDeliveryAddress
            // 
            this.gpDeliveryAddress.BackgroundImageEnabled = false;
            this.gpDeliveryAddress.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpDeliveryAddress.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpDeliveryAddress.DoubleBufferedEnabled = true;
            this.gpDeliveryAddress.DrawBottomLine = false;
            this.gpDeliveryAddress.DrawGradient = true;
            this.gpDeliveryAddress.DrawLeftLine = false;
            this.gpDeliveryAddress.DrawRightLine = false;
            this.gpDeliveryAddress.DrawTopLine = false;
            this.gpDeliveryAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpDeliveryAddress.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpDeliveryAddress.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpDeliveryAddress.FrameRightColor = System.Drawing.Color.Gray;
            this.gpDeliveryAddress.FrameTopColor = System.Drawing.Color.Gray;
            this.gpDeliveryAddress.GradientAngle = 0F;
            this.gpDeliveryAddress.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpDeliveryAddress.Image = null;
            this.gpDeliveryAddress.ImageXPos = 4;
            this.gpDeliveryAddress.ImageYPos = 3;
            this.gpDeliveryAddress.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpDeliveryAddress.Location = new System.Drawing.Point(10, 113);
            this.gpDeliveryAddress.Name = "gpDeliveryAddress";
            this.gpDeliveryAddress.Size = new System.Drawing.Size(360, 15);
            this.gpDeliveryAddress.TabIndex = 24;
            this.gpDeliveryAddress.Text = "Dorucovaci adresa";
            this.gpDeliveryAddress.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpDeliveryAddress.ThemesEnabled = true;
            this.gpDeliveryAddress.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tbInvoiceAddress
            // 
            this.tbInvoiceAddress.BackColor = System.Drawing.SystemColors.Window;
            this.tbInvoiceAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbInvoiceAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbInvoiceAddress.Location = new System.Drawing.Point(10, 15);
            this.tbInvoiceAddress.Multiline = true;
            this.tbInvoiceAddress.Name = "tbInvoiceAddress";
            this.tbInvoiceAddress.ReadOnly = true;
            this.tbInvoiceAddress.Size = new System.Drawing.Size(360, 98);
            this.tbInvoiceAddress.TabIndex = 23;
            this.tbInvoiceAddress.Text = "FIRMA,\r\nJmeno prijmeni\r\nUlice a cp\r\nPSC MESTO STAT\r\nEMAIL TELEFON";
            // 
            // gpInvoiceAddress
            // 
            this.gpInvoiceAddress.BackgroundImageEnabled = false;
            this.gpInvoiceAddress.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpInvoiceAddress.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpInvoiceAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpInvoiceAddress.DoubleBufferedEnabled = true;
            this.gpInvoiceAddress.DrawBottomLine = false;
            this.gpInvoiceAddress.DrawGradient = true;
            this.gpInvoiceAddress.DrawLeftLine = false;
            this.gpInvoiceAddress.DrawRightLine = false;
            this.gpInvoiceAddress.DrawTopLine = false;
            this.gpInvoiceAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpInvoiceAddress.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpInvoiceAddress.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpInvoiceAddress.FrameRightColor = System.Drawing.Color.Gray;
            this.gpInvoiceAddress.FrameTopColor = System.Drawing.Color.Gray;
            this.gpInvoiceAddress.GradientAngle = 0F;
            this.gpInvoiceAddress.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpInvoiceAddress.Image = null;
            this.gpInvoiceAddress.ImageXPos = 4;
            this.gpInvoiceAddress.ImageYPos = 3;
            this.gpInvoiceAddress.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpInvoiceAddress.Location = new System.Drawing.Point(10, 0);
            this.gpInvoiceAddress.Name = "gpInvoiceAddress";
            this.gpInvoiceAddress.Size = new System.Drawing.Size(360, 15);
            this.gpInvoiceAddress.TabIndex = 12;
            this.gpInvoiceAddress.Text = "Fakturacni adresa";
            this.gpInvoiceAddress.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpInvoiceAddress.ThemesEnabled = true;
            this.gpInvoiceAddress.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlParams
            // 
            this.pnlParams.Controls.Add(this.pbAuctionProvider);
            this.pnlParams.Controls.Add(this.lbAuctionTransaction);
            this.pnlParams.Controls.Add(this.lePreorder);
            this.pnlParams.Controls.Add(this.pbOrderStatus);
            this.pnlParams.Controls.Add(this.leAccounted);
            this.pnlParams.Controls.Add(this.leCancelled);
            this.pnlParams.Controls.Add(this.leStatus);
            this.pnlParams.Controls.Add(this.leExecuted);
            this.pnlParams.Controls.Add(this.leAccepted);
            this.pnlParams.Controls.Add(this.leCreatedOn);
            this.pnlParams.Controls.Add(this.gpParameters);
            this.pnlParams.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlParams.Location = new System.Drawing.Point(0, 0);
            this.pnlParams.Name = "pnlParams";
            this.pnlParams.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.pnlParams.Size = new System.Drawing.Size(310, 226);
            this.pnlParams.TabIndex = 1;
            // 
            // pbAuctionProvider
            // 
            this.pbAuctionProvider.Image = global::Quaretix.InShop.Designer.Modules.Orders.Properties.Resources.aukro32x32;
            this.pbAuctionProvider.Location = new System.Drawing.Point(6, 188);
            this.pbAuctionProvider.Name = "pbAuctionProvider";
            this.pbAuctionProvider.Size = new System.Drawing.Size(32, 32);
            this.pbAuctionProvider.TabIndex = 48;
            this.pbAuctionProvider.TabStop = false;
            // 
            // lbAuctionTransaction
            // 
            this.lbAuctionTransaction.AutoSize = true;
            this.lbAuctionTransaction.Location = new System.Drawing.Point(44, 197);
            this.lbAuctionTransaction.Name = "lbAuctionTransaction";
            this.lbAuctionTransaction.Size = new System.Drawing.Size(53, 13);
            this.lbAuctionTransaction.TabIndex = 47;
            this.lbAuctionTransaction.TabStop = true;
            this.lbAuctionTransaction.Text = "linkLabel1";
            // 
            // lePreorder
            // 
            this.lePreorder.AcceptsReturn = true;
            this.lePreorder.AcceptsTab = true;
            this.lePreorder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePreorder.BackColor = System.Drawing.SystemColors.Window;
            this.lePreorder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lePreorder.EmptyText = "";
            this.lePreorder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePreorder.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePreorder.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePreorder.LabelSpacing = 8;
            this.lePreorder.LabelText = "preorder";
            this.lePreorder.Location = new System.Drawing.Point(150, 129);
            this.lePreorder.Name = "lePreorder";
            this.lePreorder.ReadOnly = true;
            this.lePreorder.Size = new System.Drawing.Size(150, 14);
            this.lePreorder.TabIndex = 39;
            this.lePreorder.Text = "Ne";
            // 
            // pbOrderStatus
            // 
            this.pbOrderStatus.BackColor = System.Drawing.Color.Transparent;
            this.pbOrderStatus.Image = ((System.Drawing.Image)(resources.GetObject("pbOrderStatus.Image")));
            this.pbOrderStatus.Location = new System.Drawing.Point(150, 74);
            this.pbOrderStatus.Name = "pbOrderStatus";
            this.pbOrderStatus.Size = new System.Drawing.Size(16, 16);
            this.pbOrderStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbOrderStatus.TabIndex = 31;
            this.pbOrderStatus.TabStop = false;
            // 
            // leAccounted
            // 
            this.leAccounted.AcceptsReturn = true;
            this.leAccounted.AcceptsTab = true;
            this.leAccounted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leAccounted.BackColor = System.Drawing.SystemColors.Window;
            this.leAccounted.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leAccounted.EmptyText = "";
            this.leAccounted.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leAccounted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leAccounted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leAccounted.LabelSpacing = 8;
            this.leAccounted.LabelText = "Zuctovano";
            this.leAccounted.Location = new System.Drawing.Point(150, 114);
            this.leAccounted.Name = "leAccounted";
            this.leAccounted.ReadOnly = true;
            this.leAccounted.Size = new System.Drawing.Size(150, 14);
            this.leAccounted.TabIndex = 24;
            this.leAccounted.Text = "Ne";
            // 
            // leCancelled
            // 
            this.leCancelled.AcceptsReturn = true;
            this.leCancelled.AcceptsTab = true;
            this.leCancelled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leCancelled.BackColor = System.Drawing.SystemColors.Window;
            this.leCancelled.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leCancelled.EmptyText = "";
            this.leCancelled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leCancelled.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leCancelled.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leCancelled.LabelSpacing = 8;
            this.leCancelled.LabelText = "Zadost o storno objednavky";
            this.leCancelled.Location = new System.Drawing.Point(150, 99);
            this.leCancelled.Name = "leCancelled";
            this.leCancelled.ReadOnly = true;
            this.leCancelled.Size = new System.Drawing.Size(150, 14);
            this.leCancelled.TabIndex = 22;
            this.leCancelled.Text = "Ano";
            // 
            // leStatus
            // 
            this.leStatus.AcceptsReturn = true;
            this.leStatus.AcceptsTab = true;
            this.leStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leStatus.BackColor = System.Drawing.SystemColors.Window;
            this.leStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leStatus.EmptyText = "";
            this.leStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leStatus.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leStatus.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leStatus.LabelSpacing = 28;
            this.leStatus.LabelText = "Stav objednavky";
            this.leStatus.Location = new System.Drawing.Point(170, 75);
            this.leStatus.Name = "leStatus";
            this.leStatus.ReadOnly = true;
            this.leStatus.Size = new System.Drawing.Size(126, 14);
            this.leStatus.TabIndex = 20;
            this.leStatus.Text = "Stornována na základě požadavku zákazníka";
            // 
            // leExecuted
            // 
            this.leExecuted.AcceptsReturn = true;
            this.leExecuted.AcceptsTab = true;
            this.leExecuted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leExecuted.BackColor = System.Drawing.SystemColors.Window;
            this.leExecuted.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leExecuted.EmptyText = "";
            this.leExecuted.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leExecuted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leExecuted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leExecuted.LabelSpacing = 8;
            this.leExecuted.LabelText = "Datum vyrizeni objednavky";
            this.leExecuted.Location = new System.Drawing.Point(150, 51);
            this.leExecuted.Name = "leExecuted";
            this.leExecuted.ReadOnly = true;
            this.leExecuted.Size = new System.Drawing.Size(150, 14);
            this.leExecuted.TabIndex = 18;
            this.leExecuted.Text = "10.1.2005 13:15:22";
            // 
            // leAccepted
            // 
            this.leAccepted.AcceptsReturn = true;
            this.leAccepted.AcceptsTab = true;
            this.leAccepted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leAccepted.BackColor = System.Drawing.SystemColors.Window;
            this.leAccepted.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leAccepted.EmptyText = "";
            this.leAccepted.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leAccepted.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leAccepted.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leAccepted.LabelSpacing = 8;
            this.leAccepted.LabelText = "Datum prijeti objednavky";
            this.leAccepted.Location = new System.Drawing.Point(150, 36);
            this.leAccepted.Name = "leAccepted";
            this.leAccepted.ReadOnly = true;
            this.leAccepted.Size = new System.Drawing.Size(150, 14);
            this.leAccepted.TabIndex = 16;
            this.leAccepted.Text = "10.1.2005 13:15:22";
            // 
            // leCreatedOn
            // 
            this.leCreatedOn.AcceptsReturn = true;
            this.leCreatedOn.AcceptsTab = true;
            this.leCreatedOn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leCreatedOn.BackColor = System.Drawing.SystemColors.Window;
            this.leCreatedOn.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leCreatedOn.EmptyText = "";
            this.leCreatedOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leCreatedOn.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leCreatedOn.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leCreatedOn.LabelSpacing = 8;
            this.leCreatedOn.LabelText = "Datum vytvoreni objedavky";
            this.leCreatedOn.Location = new System.Drawing.Point(150, 21);
            this.leCreatedOn.Name = "leCreatedOn";
            this.leCreatedOn.ReadOnly = true;
            this.leCreatedOn.Size = new System.Drawing.Size(150, 14);
            this.leCreatedOn.TabIndex = 13;
            this.leCreatedOn.Text = "10.1.2005 13:15:22";
            // 
            // gpParameters
            // 
            this.gpParameters.BackgroundImageEnabled = false;
            this.gpParameters.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpParameters.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpParameters.DoubleBufferedEnabled = true;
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
            this.gpParameters.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpParameters.Location = new System.Drawing.Point(0, 0);
            this.gpParameters.Name = "gpParameters";
            this.gpParameters.Size = new System.Drawing.Size(300, 15);
            this.gpParameters.TabIndex = 12;
            this.gpParameters.Text = "Zakladni parametry";
            this.gpParameters.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpParameters.ThemesEnabled = true;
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
            this.tbCategoryPath.Size = new System.Drawing.Size(639, 28);
            this.tbCategoryPath.TabIndex = 12;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Location = new System.Drawing.Point(15, 12);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(39, 33);
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // tbItemName
            // 
            this.tbItemName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbItemName.BackColor = System.Drawing.SystemColors.Window;
            this.tbItemName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbItemName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tbItemName.Location = new System.Drawing.Point(60, 12);
            this.tbItemName.Name = "tbItemName";
            this.tbItemName.ReadOnly = true;
            this.tbItemName.Size = new System.Drawing.Size(642, 20);
            this.tbItemName.TabIndex = 3;
            this.tbItemName.Text = "Categoryname";
            // 
            // lblDeliveryPointName
            // 
            this.lblDeliveryPointName.AutoSize = true;
            this.lblDeliveryPointName.Location = new System.Drawing.Point(4, 35);
            this.lblDeliveryPointName.Name = "lblDeliveryPointName";
            this.lblDeliveryPointName.Size = new System.Drawing.Size(10, 13);
            this.lblDeliveryPointName.TabIndex = 98;
            this.lblDeliveryPointName.Text = " ";
            // 
            // OrderDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.avGradientPanel2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "OrderDetail";
            this.Size = new System.Drawing.Size(715, 767);
            this.avGradientPanel2.ResumeLayout(false);
            this.avGradientPanel2.PerformLayout();
            this.pnlClientArea.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlComment.ResumeLayout(false);
            this.pnlComment.PerformLayout();
            this.pnlPicture.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDeliveryStatus)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPaymentStatus)).EndInit();
            this.pnlDescriptions.ResumeLayout(false);
            this.pnlEnhancedDescription.ResumeLayout(false);
            this.pnlEnhancedDescription.PerformLayout();
            this.pnlPrices.ResumeLayout(false);
            this.pnlPrices.PerformLayout();
            this.pnlFirstLine.ResumeLayout(false);
            this.pnlKeywords.ResumeLayout(false);
            this.pnlKeywords.PerformLayout();
            this.pnlParams.ResumeLayout(false);
            this.pnlParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAuctionProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel avGradientPanel2;
        private System.Windows.Forms.TextBox tbCategoryPath;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.TextBox tbItemName;
        private System.Windows.Forms.Panel pnlClientArea;
        private System.Windows.Forms.Panel pnlFirstLine;
        private System.Windows.Forms.Panel pnlParams;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpParameters;
        private System.Windows.Forms.Panel pnlDescriptions;
        private System.Windows.Forms.Panel pnlEnhancedDescription;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPayment;
        private System.Windows.Forms.Panel pnlPrices;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPrices;
        private System.Windows.Forms.Panel pnlKeywords;
        private System.Windows.Forms.TextBox tbInvoiceAddress;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpInvoiceAddress;
        private System.Windows.Forms.Panel pnlPicture;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leExecuted;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leAccepted;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leCreatedOn;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leAccounted;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leCancelled;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leStatus;
        private System.Windows.Forms.TextBox tbDeliveryAddress;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDeliveryAddress;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leMerchantPriceAndPaymentVAT;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leMerchantPriceAndPayment;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leMerchantPriceVAT;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leMerchantPrice;
        private System.Windows.Forms.PictureBox pbOrderStatus;
        private System.Windows.Forms.Panel panel3;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpProducts;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePaymentPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePayment;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePaymentPriceVAT;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePaymentVAT;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpDeliveryMethod;
        private System.Windows.Forms.Panel panel1;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPaymentMethod;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePaymentIssued;
        private System.Windows.Forms.PictureBox pbPaymentStatus;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leVarSymbol;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePaymentStatus;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePaymentAccepted;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel4;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDeliveryMethodStatus;
        private System.Windows.Forms.PictureBox pbDeliveryStatus;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePostagePrice;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDeliveryMethod;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePostageVAT;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePostagePriceVAT;
        private System.Windows.Forms.Panel panel5;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePackingVAT;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePackingPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePackingPriceVAT;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDeliveryMethodPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit leDeliveryMethodPriceVAT;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulPostage;
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulPacking;
        private System.Windows.Forms.WebBrowser wbOrderedProducts;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lePreorder;
        private System.Windows.Forms.Panel pnlOptionalFields;
        private System.Windows.Forms.Panel pnlComment;
        private System.Windows.Forms.TextBox tbComment;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpComment;
        private System.Windows.Forms.PictureBox pbAuctionProvider;
        private System.Windows.Forms.LinkLabel lbAuctionTransaction;
        private System.Windows.Forms.Label lblDeliveryPointName;
    }
}
