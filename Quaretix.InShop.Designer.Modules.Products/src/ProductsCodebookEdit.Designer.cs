namespace Quaretix.InShop.Designer.Modules
{
    partial class ProductsCodebookEdit
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductsCodebookEdit));
            this.btnSelectManufacturer.UseVisualStyleBackColor = true;
            this.btnSelectManufacturer.Click += new System.EventHandler(this.btnSelectManufacturer_Click);
            // 
            // lePriceAmount
            // 
            this.lePriceAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lePriceAmount.AutoUpdateInterval = 1500;
            this.lePriceAmount.AutoUpdateValue = false;
            this.lePriceAmount.BackColor = System.Drawing.Color.White;
            this.lePriceAmount.CurrencyFormat = "{0} Kč";
            this.lePriceAmount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePriceAmount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lePriceAmount.IgnoreDecimalSeparator = false;
            this.lePriceAmount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePriceAmount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePriceAmount.LabelSpacing = 8;
            this.lePriceAmount.LabelText = "Minimalni mnozstvi";
            this.lePriceAmount.Location = new System.Drawing.Point(123, 129);
            this.lePriceAmount.MaxLength = 20;
            this.lePriceAmount.MinusValueEnabled = false;
            this.lePriceAmount.Name = "lePriceAmount";
            this.lePriceAmount.NullString = "";
            this.lePriceAmount.NumberFormat = "#,##0.00";
            this.lePriceAmount.Size = new System.Drawing.Size(57, 24);
            this.lePriceAmount.TabIndex = 19;
            this.lePriceAmount.Text = "            ";
            this.lePriceAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lePriceAmount.TruncateNumberFormat = "#,##0.";
            this.lePriceAmount.Value = -2147483648;
            this.lePriceAmount.OnValueChanged += new System.EventHandler(this.lePriceAmount_OnValueChanged);
            this.lePriceAmount.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // leUnitAmount
            // 
            this.leUnitAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leUnitAmount.AutoUpdateInterval = 1500;
            this.leUnitAmount.AutoUpdateValue = false;
            this.leUnitAmount.BackColor = System.Drawing.Color.White;
            this.leUnitAmount.CurrencyFormat = "{0} Kč";
            this.leUnitAmount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leUnitAmount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leUnitAmount.IgnoreDecimalSeparator = false;
            this.leUnitAmount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leUnitAmount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leUnitAmount.LabelSpacing = 8;
            this.leUnitAmount.LabelText = "Jednotka ceny";
            this.leUnitAmount.Location = new System.Drawing.Point(123, 102);
            this.leUnitAmount.MaxLength = 20;
            this.leUnitAmount.MinusValueEnabled = false;
            this.leUnitAmount.Name = "leUnitAmount";
            this.leUnitAmount.NullString = "";
            this.leUnitAmount.NumberFormat = "#,##0.00";
            this.leUnitAmount.Size = new System.Drawing.Size(57, 24);
            this.leUnitAmount.TabIndex = 18;
            this.leUnitAmount.Text = "            ";
            this.leUnitAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leUnitAmount.TruncateNumberFormat = "#,##0.";
            this.leUnitAmount.Value = -2147483648;
            this.leUnitAmount.OnValueChanged += new System.EventHandler(this.leUnitAmount_OnValueChanged);
            this.leUnitAmount.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // leVATRate
            // 
            this.leVATRate.AcceptsReturn = true;
            this.leVATRate.AcceptsTab = true;
            this.leVATRate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leVATRate.BackColor = System.Drawing.SystemColors.Control;
            this.leVATRate.EmptyText = "";
            this.leVATRate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leVATRate.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leVATRate.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leVATRate.LabelSpacing = 8;
            this.leVATRate.LabelText = "Danova sazba";
            this.leVATRate.Location = new System.Drawing.Point(122, 210);
            this.leVATRate.Name = "leVATRate";
            this.leVATRate.ReadOnly = true;
            this.leVATRate.Size = new System.Drawing.Size(145, 24);
            this.leVATRate.TabIndex = 25;
            this.leVATRate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.leVATRate_KeyDown);
            // 
            // leItemsInStore
            // 
            this.leItemsInStore.AutoUpdateInterval = 1500;
            this.leItemsInStore.AutoUpdateValue = false;
            this.leItemsInStore.BackColor = System.Drawing.Color.White;
            this.leItemsInStore.CurrencyFormat = "{0} Kč";
            this.leItemsInStore.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leItemsInStore.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leItemsInStore.IgnoreDecimalSeparator = false;
            this.leItemsInStore.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leItemsInStore.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leItemsInStore.LabelSpacing = 8;
            this.leItemsInStore.LabelText = "Pocet MJ na sklade";
            this.leItemsInStore.Location = new System.Drawing.Point(122, 335);
            this.leItemsInStore.MaxLength = 20;
            this.leItemsInStore.MinusValueEnabled = false;
            this.leItemsInStore.Name = "leItemsInStore";
            this.leItemsInStore.NullString = "";
            this.leItemsInStore.NumberFormat = "#,##0.00";
            this.leItemsInStore.Size = new System.Drawing.Size(66, 24);
            this.leItemsInStore.TabIndex = 27;
            this.leItemsInStore.Text = "            ";
            this.leItemsInStore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leItemsInStore.TruncateNumberFormat = "#,##0.";
            this.leItemsInStore.Value = -2147483648;
            this.leItemsInStore.OnValueChanged += new System.EventHandler(this.leItemsInStore_OnValueChanged);
            this.leItemsInStore.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // leWarranty
            // 
            this.leWarranty.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leWarranty.AutoUpdateInterval = 1500;
            this.leWarranty.AutoUpdateValue = false;
            this.leWarranty.BackColor = System.Drawing.Color.White;
            this.leWarranty.CurrencyFormat = "{0} Kč";
            this.leWarranty.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leWarranty.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leWarranty.IgnoreDecimalSeparator = false;
            this.leWarranty.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leWarranty.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leWarranty.LabelSpacing = 8;
            this.leWarranty.LabelText = "Zaruka";
            this.leWarranty.Location = new System.Drawing.Point(123, 237);
            this.leWarranty.MaxLength = 20;
            this.leWarranty.MinusValueEnabled = false;
            this.leWarranty.Name = "leWarranty";
            this.leWarranty.NullString = "";
            this.leWarranty.NumberFormat = "#,##0.00";
            this.leWarranty.Size = new System.Drawing.Size(57, 24);
            this.leWarranty.TabIndex = 22;
            this.leWarranty.Text = "            ";
            this.leWarranty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leWarranty.TruncateNumberFormat = "#,##0.";
            this.leWarranty.Value = -2147483648;
            this.leWarranty.OnValueChanged += new System.EventHandler(this.leWarranty_OnValueChanged);
            this.leWarranty.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            // 
            // leSupplier
            // 
            this.leSupplier.AcceptsReturn = true;
            this.leSupplier.AcceptsTab = true;
            this.leSupplier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leSupplier.BackColor = System.Drawing.SystemColors.Control;
            this.leSupplier.EmptyText = "";
            this.leSupplier.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leSupplier.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leSupplier.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leSupplier.LabelSpacing = 8;
            this.leSupplier.LabelText = "Dodavatel";
            this.leSupplier.Location = new System.Drawing.Point(123, 48);
            this.leSupplier.Name = "leSupplier";
            this.leSupplier.ReadOnly = true;
            this.leSupplier.Size = new System.Drawing.Size(144, 24);
            this.leSupplier.TabIndex = 14;
            this.leSupplier.KeyDown += new System.Windows.Forms.KeyEventHandler(this.leSupplier_KeyDown);
            // 
            // leManufacturer
            // 
            this.leManufacturer.AcceptsReturn = true;
            this.leManufacturer.AcceptsTab = true;
            this.leManufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leManufacturer.BackColor = System.Drawing.SystemColors.Control;
            this.leManufacturer.EmptyText = "";
            this.leManufacturer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leManufacturer.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leManufacturer.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leManufacturer.LabelSpacing = 8;
            this.leManufacturer.LabelText = "Vyrobce";
            this.leManufacturer.Location = new System.Drawing.Point(123, 21);
            this.leManufacturer.Name = "leManufacturer";
            this.leManufacturer.ReadOnly = true;
            this.leManufacturer.Size = new System.Drawing.Size(144, 24);
            this.leManufacturer.TabIndex = 12;
            this.leManufacturer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.leManufacturer_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.leCatalogueNumber);
            this.panel2.Controls.Add(this.leProductName);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(768, 48);
            this.panel2.TabIndex = 17;
            // 
            // leCatalogueNumber
            // 
            this.leCatalogueNumber.AcceptsReturn = true;
            this.leCatalogueNumber.AcceptsTab = true;
            this.leCatalogueNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.leCatalogueNumber.BackColor = System.Drawing.Color.LightSalmon;
            this.leCatalogueNumber.EmptyText = "";
            this.leCatalogueNumber.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leCatalogueNumber.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leCatalogueNumber.LabelSpacing = 0;
            this.leCatalogueNumber.LabelText = "Katalogove cislo";
            this.leCatalogueNumber.Location = new System.Drawing.Point(589, 17);
            this.leCatalogueNumber.Name = "leCatalogueNumber";
            this.leCatalogueNumber.Size = new System.Drawing.Size(169, 24);
            this.leCatalogueNumber.TabIndex = TAB_COMPONENTS;
            this.leCatalogueNumber.TextChanged += new System.EventHandler(this.RequiredTextChanged);
            this.leCatalogueNumber.Leave += new System.EventHandler(this.leCatalogueNumber_Leave);
            // 
            // leProductName
            // 
            this.leProductName.AcceptsReturn = true;
            this.leProductName.AcceptsTab = true;
            this.leProductName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leProductName.BackColor = System.Drawing.Color.LightSalmon;
            this.leProductName.EmptyText = "";
            this.leProductName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leProductName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leProductName.LabelSpacing = 0;
            this.leProductName.LabelText = "Nazev";
            this.leProductName.Location = new System.Drawing.Point(9, 17);
            this.leProductName.MaxLength = 250;
            this.leProductName.Name = "leProductName";
            this.leProductName.Size = new System.Drawing.Size(571, 24);
            this.leProductName.TabIndex = TAB_OWNFILES;
            this.leProductName.TextChanged += new System.EventHandler(this.RequiredTextChanged);
            this.leProductName.Leave += new System.EventHandler(this.leProductName_Leave);
            // 
            // tpPrices
            // 
            this.tpPrices.Controls.Add(this.tcPriceLists);
            this.tpPrices.Controls.Add(this.pBasicPrices);
            this.tpPrices.Controls.Add(this.tsPriceCurrency);
            this.tpPrices.Controls.Add(this.panel23);
            this.tpPrices.Location = new System.Drawing.Point(4, 48);
            this.tpPrices.Name = "tpPrices";
            this.tpPrices.Padding = new System.Windows.Forms.Padding(3);
            this.tpPrices.Size = new System.Drawing.Size(774, 474);
            this.tpPrices.TabIndex = 2;
            this.tpPrices.Text = "Ceny";
            this.tpPrices.UseVisualStyleBackColor = true;
            // 
            // tcPriceLists
            // 
            this.tcPriceLists.Controls.Add(this.tabPage3);
            this.tcPriceLists.Controls.Add(this.tpAmountPrices);
            this.tcPriceLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPriceLists.Location = new System.Drawing.Point(3, 118);
            this.tcPriceLists.Name = "tcPriceLists";
            this.tcPriceLists.SelectedIndex = 0;
            this.tcPriceLists.Size = new System.Drawing.Size(768, 323);
            this.tcPriceLists.TabIndex = 18;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dgPriceLists);
            this.tabPage3.Controls.Add(this.tsPriceLists);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(760, 293);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Všechny ceníky";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dgPriceLists
            // 
            this.dgPriceLists.AllowUserToAddRows = false;
            this.dgPriceLists.AllowUserToResizeRows = false;
            this.dgPriceLists.BackgroundColor = System.Drawing.Color.White;
            this.dgPriceLists.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgPriceLists.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgPriceLists.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column4,
            this.Column1,
            this.Column2,
            this.Column3});
            this.dgPriceLists.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPriceLists.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgPriceLists.Location = new System.Drawing.Point(3, 30);
            this.dgPriceLists.MultiSelect = false;
            this.dgPriceLists.Name = "dgPriceLists";
            this.dgPriceLists.RowHeadersVisible = false;
            this.dgPriceLists.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgPriceLists.Size = new System.Drawing.Size(754, 260);
            this.dgPriceLists.TabIndex = 15;
            this.dgPriceLists.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgPriceLists_CellBeginEdit);
            this.dgPriceLists.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPriceLists_CellClick);
            this.dgPriceLists.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPriceLists_CellContentClick);
            this.dgPriceLists.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPriceLists_CellEndEdit);
            this.dgPriceLists.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgPriceLists_CellParsing);
            this.dgPriceLists.SelectionChanged += new System.EventHandler(this.dgPriceLists_SelectionChanged);
            this.dgPriceLists.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgPriceLists_KeyPress);
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Column4";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.Width = 20;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.FillWeight = 50F;
            this.Column1.HeaderText = "PriceListName";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.FillWeight = 25F;
            this.Column2.HeaderText = "Price";
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.FillWeight = 25F;
            this.Column3.HeaderText = "Cena s DPH";
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tsPriceLists
            // 
            this.tsPriceLists.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsPriceLists.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripSelectPriceList,
            this.btnNakupniCenik,
            this.btnKoncovyCenik,
            this.btnDoporucenyKoncovyCenik});
            this.tsPriceLists.Location = new System.Drawing.Point(3, 3);
            this.tsPriceLists.Name = "tsPriceLists";
            this.tsPriceLists.Size = new System.Drawing.Size(754, 27);
            this.tsPriceLists.TabIndex = 16;
            this.tsPriceLists.Text = "toolStrip1";
            // 
            // stripSelectPriceList
            // 
            this.stripSelectPriceList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stripSelectPriceList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripEndPrice,
            this.stripBuying,
            this.stripRecPrice});
            this.stripSelectPriceList.Image = ((System.Drawing.Image)(resources.GetObject("stripSelectPriceList.Image")));
            this.stripSelectPriceList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stripSelectPriceList.Name = "stripSelectPriceList";
            this.stripSelectPriceList.Size = new System.Drawing.Size(241, 24);
            this.stripSelectPriceList.Text = "Použít vybraný ceník jako výchozí";
            // 
            // stripEndPrice
            // 
            this.stripEndPrice.Image = ((System.Drawing.Image)(Quaretix.InShop.Designer.Modules.Properties.Resources.square_yellow));
            this.stripEndPrice.Name = "stripEndPrice";
            this.stripEndPrice.Size = new System.Drawing.Size(255, 24);
            this.stripEndPrice.Text = "Koncový ceník";
            this.stripEndPrice.Click += new System.EventHandler(this.btnKoncovyCenik_Click);
            // 
            // stripBuying
            // 
            this.stripBuying.Image = ((System.Drawing.Image)(Quaretix.InShop.Designer.Modules.Properties.Resources.square_red));
            this.stripBuying.Name = "stripBuying";
            this.stripBuying.Size = new System.Drawing.Size(255, 24);
            this.stripBuying.Text = "Nákupní ceník";
            this.stripBuying.Click += new System.EventHandler(this.btnNakupniCenik_Click);
            // 
            // stripRecPrice
            // 
            this.stripRecPrice.Image = ((System.Drawing.Image)(Quaretix.InShop.Designer.Modules.Properties.Resources.square_green));
            this.stripRecPrice.Name = "stripRecPrice";
            this.stripRecPrice.Size = new System.Drawing.Size(255, 24);
            this.stripRecPrice.Text = "Doporučený koncový ceník";
            this.stripRecPrice.Click += new System.EventHandler(this.btnDoporucenyKoncovyCenik_Click);
            //
            // btnNakupniCenik
            //
            this.btnNakupniCenik.Image = ((System.Drawing.Image)(resources.GetObject("btnNakupniCenik.Image")));
            this.btnNakupniCenik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNakupniCenik.Name = "btnNakupniCenik";
            this.btnNakupniCenik.Size = new System.Drawing.Size(122, 24);
            this.btnNakupniCenik.Text = "Nakupni cenik";
            this.btnNakupniCenik.Visible = false;
            this.btnNakupniCenik.Click += new System.EventHandler(this.btnNakupniCenik_Click);
            // 
            // btnKoncovyCenik
            // 
            this.btnKoncovyCenik.Image = ((System.Drawing.Image)(resources.GetObject("btnKoncovyCenik.Image")));
            this.btnKoncovyCenik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnKoncovyCenik.Name = "btnKoncovyCenik";
            this.btnKoncovyCenik.Size = new System.Drawing.Size(123, 24);
            this.btnKoncovyCenik.Text = "Koncový ceník";
            this.btnKoncovyCenik.Visible = false;
            this.btnKoncovyCenik.Click += new System.EventHandler(this.btnKoncovyCenik_Click);
            // 
            // btnDoporucenyKoncovyCenik
            // 
            this.btnDoporucenyKoncovyCenik.Image = ((System.Drawing.Image)(resources.GetObject("btnDoporucenyKoncovyCenik.Image")));
            this.btnDoporucenyKoncovyCenik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDoporucenyKoncovyCenik.Name = "btnDoporucenyKoncovyCenik";
            this.btnDoporucenyKoncovyCenik.Size = new System.Drawing.Size(206, 24);
            this.btnDoporucenyKoncovyCenik.Text = "Doporuceny koncovy cenik";
            this.btnDoporucenyKoncovyCenik.Visible = false;
            this.btnDoporucenyKoncovyCenik.Click += new System.EventHandler(this.btnDoporucenyKoncovyCenik_Click);
            // 
            // tpAmountPrices
            // 
            this.tpAmountPrices.Controls.Add(this.dgAmountPrices);
            this.tpAmountPrices.Controls.Add(this.tsAmountPrices);
            this.tpAmountPrices.Location = new System.Drawing.Point(4, 26);
            this.tpAmountPrices.Name = "tpAmountPrices";
            this.tpAmountPrices.Padding = new System.Windows.Forms.Padding(3);
            this.tpAmountPrices.Size = new System.Drawing.Size(760, 293);
            this.tpAmountPrices.TabIndex = 1;
            this.tpAmountPrices.Text = "Množstevní ceny";
            this.tpAmountPrices.UseVisualStyleBackColor = true;
            // 
            // dgAmountPrices
            // 
            this.dgAmountPrices.AllowUserToAddRows = false;
            this.dgAmountPrices.AllowUserToDeleteRows = false;
            this.dgAmountPrices.AllowUserToResizeRows = false;
            this.dgAmountPrices.BackgroundColor = System.Drawing.Color.White;
            this.dgAmountPrices.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgAmountPrices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgAmountPrices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn4,
            this.colMinAmount,
            this.colAmountPrice,
            this.colAmountPriceWithVat});
            this.dgAmountPrices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgAmountPrices.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgAmountPrices.Location = new System.Drawing.Point(3, 30);
            this.dgAmountPrices.MultiSelect = false;
            this.dgAmountPrices.Name = "dgAmountPrices";
            this.dgAmountPrices.RowHeadersVisible = false;
            this.dgAmountPrices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgAmountPrices.Size = new System.Drawing.Size(754, 260);
            this.dgAmountPrices.TabIndex = 16;
            this.dgAmountPrices.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgAmountPrices_CellBeginEdit);
            this.dgAmountPrices.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgAmountPrices_CellEndEdit);
            this.dgAmountPrices.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgPriceLists_CellParsing);
            this.dgAmountPrices.NewRowNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgAmountPrices_NewRowNeeded);
            this.dgAmountPrices.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgAmountPrices_RowLeave);
            this.dgAmountPrices.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgAmountPrices_RowValidated);
            this.dgAmountPrices.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgAmountPrices_RowValidating);
            this.dgAmountPrices.SelectionChanged += new System.EventHandler(this.dgAmountPrices_SelectionChanged);
            this.dgAmountPrices.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgAmountPrices_KeyDown);
            this.dgAmountPrices.Validating += new System.ComponentModel.CancelEventHandler(this.dgAmountPrices_Validating);
            // 
            // dataGridViewImageColumn4
            // 
            this.dataGridViewImageColumn4.HeaderText = "";
            this.dataGridViewImageColumn4.Name = "dataGridViewImageColumn4";
            this.dataGridViewImageColumn4.ReadOnly = true;
            this.dataGridViewImageColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn4.Width = 20;
            // 
            // colMinAmount
            // 
            this.colMinAmount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMinAmount.FillWeight = 30F;
            this.colMinAmount.HeaderText = "MinAmount";
            this.colMinAmount.Name = "colMinAmount";
            this.colMinAmount.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colAmountPrice
            // 
            this.colAmountPrice.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAmountPrice.FillWeight = 25F;
            this.colAmountPrice.HeaderText = "Price";
            this.colAmountPrice.Name = "colAmountPrice";
            this.colAmountPrice.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colAmountPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colAmountPriceWithVat
            // 
            this.colAmountPriceWithVat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAmountPriceWithVat.FillWeight = 25F;
            this.colAmountPriceWithVat.HeaderText = "Cena s DPH";
            this.colAmountPriceWithVat.Name = "colAmountPriceWithVat";
            this.colAmountPriceWithVat.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colAmountPriceWithVat.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tsAmountPrices
            // 
            this.tsAmountPrices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAmountPrice,
            this.btnDeleteAmountPrice});
            this.tsAmountPrices.Location = new System.Drawing.Point(3, 3);
            this.tsAmountPrices.Name = "tsAmountPrices";
            this.tsAmountPrices.Size = new System.Drawing.Size(754, 27);
            this.tsAmountPrices.TabIndex = 17;
            this.tsAmountPrices.Text = "tsAmountPrices";
            // 
            // btnAddAmountPrice
            // 
            this.btnAddAmountPrice.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAmountPrice.Image")));
            this.btnAddAmountPrice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAmountPrice.Name = "btnAddAmountPrice";
            this.btnAddAmountPrice.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnAddAmountPrice.Size = new System.Drawing.Size(57, 24);
            this.btnAddAmountPrice.Text = "Add";
            this.btnAddAmountPrice.Click += new System.EventHandler(this.btnAddAmountPrice_Click);
            // 
            // btnDeleteAmountPrice
            // 
            this.btnDeleteAmountPrice.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteAmountPrice.Image")));
            this.btnDeleteAmountPrice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteAmountPrice.Name = "btnDeleteAmountPrice";
            this.btnDeleteAmountPrice.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnDeleteAmountPrice.Size = new System.Drawing.Size(73, 24);
            this.btnDeleteAmountPrice.Text = "Delete";
            this.btnDeleteAmountPrice.Click += new System.EventHandler(this.btnDeleteAmountPrice_Click);
            // 
            // pBasicPrices
            // 
            this.pBasicPrices.Controls.Add(this.ceRecPriceWithVat);
            this.pBasicPrices.Controls.Add(this.ceBuyingPriceWithVat);
            this.pBasicPrices.Controls.Add(this.lBuyingPrice);
            this.pBasicPrices.Controls.Add(this.ceBuyingPrice);
            this.pBasicPrices.Controls.Add(this.lRecPrice);
            this.pBasicPrices.Controls.Add(this.ceRecPrice);
            this.pBasicPrices.Controls.Add(this.lEndPrice);
            this.pBasicPrices.Controls.Add(this.ceEndPriceWithVat);
            this.pBasicPrices.Controls.Add(this.ceEndPrice);
            this.pBasicPrices.Controls.Add(this.lblWithVat2);
            this.pBasicPrices.Controls.Add(this.lblWithoutVat2);
            this.pBasicPrices.Controls.Add(this.lblWithVat1);
            this.pBasicPrices.Controls.Add(this.lblWithoutVat1);
            this.pBasicPrices.Dock = System.Windows.Forms.DockStyle.Top;
            this.pBasicPrices.Location = new System.Drawing.Point(3, 31);
            this.pBasicPrices.Name = "pBasicPrices";
            this.pBasicPrices.Size = new System.Drawing.Size(768, 87);
            this.pBasicPrices.TabIndex = 19;
            // 
            // ceRecPriceWithVat
            // 
            this.ceRecPriceWithVat.AutoUpdateInterval = 1500;
            this.ceRecPriceWithVat.AutoUpdateValue = false;
            this.ceRecPriceWithVat.CurrencyFormat = "{0} Kč";
            this.ceRecPriceWithVat.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceRecPriceWithVat.IgnoreDecimalSeparator = false;
            this.ceRecPriceWithVat.Location = new System.Drawing.Point(275, 50);
            this.ceRecPriceWithVat.MaxLength = 20;
            this.ceRecPriceWithVat.MinusValueEnabled = false;
            this.ceRecPriceWithVat.Name = "ceRecPriceWithVat";
            this.ceRecPriceWithVat.NullString = "(nezadáno)";
            this.ceRecPriceWithVat.NumberFormat = "#,##0.00";
            this.ceRecPriceWithVat.Size = new System.Drawing.Size(100, 24);
            this.ceRecPriceWithVat.TabIndex = 7;
            this.ceRecPriceWithVat.Text = "(nezadáno)       ";
            this.ceRecPriceWithVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRecPriceWithVat.TruncateNumberFormat = "#,##0.";
            this.ceRecPriceWithVat.Value = -2147483648;
            this.ceRecPriceWithVat.OnValueChanged += new System.EventHandler(this.ceRecPriceWithVat_OnValueChanged);
            // 
            // ceBuyingPriceWithVat
            // 
            this.ceBuyingPriceWithVat.AutoUpdateInterval = 1500;
            this.ceBuyingPriceWithVat.AutoUpdateValue = false;
            this.ceBuyingPriceWithVat.CurrencyFormat = "{0} Kč";
            this.ceBuyingPriceWithVat.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceBuyingPriceWithVat.IgnoreDecimalSeparator = false;
            this.ceBuyingPriceWithVat.Location = new System.Drawing.Point(597, 24);
            this.ceBuyingPriceWithVat.MaxLength = 20;
            this.ceBuyingPriceWithVat.MinusValueEnabled = false;
            this.ceBuyingPriceWithVat.Name = "ceBuyingPriceWithVat";
            this.ceBuyingPriceWithVat.NullString = "(nezadáno)";
            this.ceBuyingPriceWithVat.NumberFormat = "#,##0.00";
            this.ceBuyingPriceWithVat.Size = new System.Drawing.Size(100, 24);
            this.ceBuyingPriceWithVat.TabIndex = 6;
            this.ceBuyingPriceWithVat.Text = "(nezadáno)       ";
            this.ceBuyingPriceWithVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingPriceWithVat.TruncateNumberFormat = "#,##0.";
            this.ceBuyingPriceWithVat.Value = -2147483648;
            this.ceBuyingPriceWithVat.OnValueChanged += new System.EventHandler(this.ceBuyingPriceWithVat_OnValueChanged);
            // 
            // lBuyingPrice
            // 
            this.lBuyingPrice.AutoSize = true;
            this.lBuyingPrice.Location = new System.Drawing.Point(404, 27);
            this.lBuyingPrice.Name = "lBuyingPrice";
            this.lBuyingPrice.Size = new System.Drawing.Size(90, 17);
            this.lBuyingPrice.TabIndex = 5;
            this.lBuyingPrice.Text = "Nákupní cena";
            // 
            // ceBuyingPrice
            // 
            this.ceBuyingPrice.AutoUpdateInterval = 1500;
            this.ceBuyingPrice.AutoUpdateValue = false;
            this.ceBuyingPrice.CurrencyFormat = "{0} Kč";
            this.ceBuyingPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceBuyingPrice.IgnoreDecimalSeparator = false;
            this.ceBuyingPrice.Location = new System.Drawing.Point(492, 24);
            this.ceBuyingPrice.MaxLength = 20;
            this.ceBuyingPrice.MinusValueEnabled = false;
            this.ceBuyingPrice.Name = "ceBuyingPrice";
            this.ceBuyingPrice.NullString = "(nezadáno)";
            this.ceBuyingPrice.NumberFormat = "#,##0.00";
            this.ceBuyingPrice.Size = new System.Drawing.Size(100, 24);
            this.ceBuyingPrice.TabIndex = 4;
            this.ceBuyingPrice.Text = "(nezadáno)       ";
            this.ceBuyingPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingPrice.TruncateNumberFormat = "#,##0.";
            this.ceBuyingPrice.Value = -2147483648;
            this.ceBuyingPrice.OnValueChanged += new System.EventHandler(this.ceBuyingPrice_OnValueChanged);
            // 
            // lRecPrice
            // 
            this.lRecPrice.AutoSize = true;
            this.lRecPrice.Location = new System.Drawing.Point(16, 53);
            this.lRecPrice.Name = "lRecPrice";
            this.lRecPrice.Size = new System.Drawing.Size(174, 17);
            this.lRecPrice.TabIndex = 3;
            this.lRecPrice.Text = "Doporučená koncová cena";
            // 
            // ceRecPrice
            // 
            this.ceRecPrice.AutoUpdateInterval = 1500;
            this.ceRecPrice.AutoUpdateValue = false;
            this.ceRecPrice.CurrencyFormat = "{0} Kč";
            this.ceRecPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceRecPrice.IgnoreDecimalSeparator = false;
            this.ceRecPrice.Location = new System.Drawing.Point(169, 50);
            this.ceRecPrice.MaxLength = 20;
            this.ceRecPrice.MinusValueEnabled = false;
            this.ceRecPrice.Name = "ceRecPrice";
            this.ceRecPrice.NullString = "(nezadáno)";
            this.ceRecPrice.NumberFormat = "#,##0.00";
            this.ceRecPrice.Size = new System.Drawing.Size(100, 24);
            this.ceRecPrice.TabIndex = 2;
            this.ceRecPrice.Text = "(nezadáno)       ";
            this.ceRecPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRecPrice.TruncateNumberFormat = "#,##0.";
            this.ceRecPrice.Value = -2147483648;
            this.ceRecPrice.OnValueChanged += new System.EventHandler(this.ceRecPrice_OnValueChanged);
            this.ceRecPrice.TextChanged += new System.EventHandler(this.ceRecPrice_TextChanged);
            // 
            // lEndPrice
            // 
            this.lEndPrice.AutoSize = true;
            this.lEndPrice.Location = new System.Drawing.Point(16, 27);
            this.lEndPrice.Name = "lEndPrice";
            this.lEndPrice.Size = new System.Drawing.Size(95, 17);
            this.lEndPrice.TabIndex = 1;
            this.lEndPrice.Text = "Koncová cena";
            // 
            // ceEndPriceWithVat
            // 
            this.ceEndPriceWithVat.AutoUpdateInterval = 1500;
            this.ceEndPriceWithVat.AutoUpdateValue = false;
            this.ceEndPriceWithVat.CurrencyFormat = "{0} Kč";
            this.ceEndPriceWithVat.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceEndPriceWithVat.IgnoreDecimalSeparator = false;
            this.ceEndPriceWithVat.Location = new System.Drawing.Point(275, 24);
            this.ceEndPriceWithVat.MaxLength = 20;
            this.ceEndPriceWithVat.MinusValueEnabled = false;
            this.ceEndPriceWithVat.Name = "ceEndPriceWithVat";
            this.ceEndPriceWithVat.NullString = "(nezadáno)";
            this.ceEndPriceWithVat.NumberFormat = "#,##0.00";
            this.ceEndPriceWithVat.Size = new System.Drawing.Size(100, 24);
            this.ceEndPriceWithVat.TabIndex = 0;
            this.ceEndPriceWithVat.Text = "(nezadáno)       ";
            this.ceEndPriceWithVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceEndPriceWithVat.TruncateNumberFormat = "#,##0.";
            this.ceEndPriceWithVat.Value = -2147483648;
            this.ceEndPriceWithVat.OnValueChanged += new System.EventHandler(this.ceEndPriceWithVat_OnValueChanged);
            // 
            // ceEndPrice
            // 
            this.ceEndPrice.AutoUpdateInterval = 1500;
            this.ceEndPrice.AutoUpdateValue = false;
            this.ceEndPrice.CurrencyFormat = "{0} Kč";
            this.ceEndPrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ceEndPrice.IgnoreDecimalSeparator = false;
            this.ceEndPrice.Location = new System.Drawing.Point(169, 24);
            this.ceEndPrice.MaxLength = 20;
            this.ceEndPrice.MinusValueEnabled = false;
            this.ceEndPrice.Name = "ceEndPrice";
            this.ceEndPrice.NullString = "(nezadáno)";
            this.ceEndPrice.NumberFormat = "#,##0.00";
            this.ceEndPrice.Size = new System.Drawing.Size(100, 24);
            this.ceEndPrice.TabIndex = 0;
            this.ceEndPrice.Text = "(nezadáno)       ";
            this.ceEndPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceEndPrice.TruncateNumberFormat = "#,##0.";
            this.ceEndPrice.Value = -2147483648;
            this.ceEndPrice.OnValueChanged += new System.EventHandler(this.ceEndPrice_OnValueChanged);
            this.ceEndPrice.TextChanged += new System.EventHandler(this.ceEndPrice_TextChanged);
            // 
            // lblWithVat2
            // 
            this.lblWithVat2.AutoSize = true;
            this.lblWithVat2.Location = new System.Drawing.Point(616, 7);
            this.lblWithVat2.Name = "lblWithVat2";
            this.lblWithVat2.Size = new System.Drawing.Size(61, 17);
            this.lblWithVat2.TabIndex = TAB_OWNFILES;
            this.lblWithVat2.Text = "with VAT";
            // 
            // lblWithoutVat2
            // 
            this.lblWithoutVat2.AutoSize = true;
            this.lblWithoutVat2.Location = new System.Drawing.Point(511, 7);
            this.lblWithoutVat2.Name = "lblWithoutVat2";
            this.lblWithoutVat2.Size = new System.Drawing.Size(82, 17);
            this.lblWithoutVat2.TabIndex = 9;
            this.lblWithoutVat2.Text = "without VAT";
            // 
            // lblWithVat1
            // 
            this.lblWithVat1.AutoSize = true;
            this.lblWithVat1.Location = new System.Drawing.Point(292, 7);
            this.lblWithVat1.Name = "lblWithVat1";
            this.lblWithVat1.Size = new System.Drawing.Size(61, 17);
            this.lblWithVat1.TabIndex = 8;
            this.lblWithVat1.Text = "with VAT";
            // 
            // lblWithoutVat1
            // 
            this.lblWithoutVat1.AutoSize = true;
            this.lblWithoutVat1.Location = new System.Drawing.Point(187, 7);
            this.lblWithoutVat1.Name = "lblWithoutVat1";
            this.lblWithoutVat1.Size = new System.Drawing.Size(82, 17);
            this.lblWithoutVat1.TabIndex = 8;
            this.lblWithoutVat1.Text = "without VAT";
            // 
            // tsPriceCurrency
            // 
            this.tsPriceCurrency.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblCurrency,
            this.cbCurrencies});
            this.tsPriceCurrency.Location = new System.Drawing.Point(3, 3);
            this.tsPriceCurrency.Name = "tsPriceCurrency";
            this.tsPriceCurrency.Size = new System.Drawing.Size(768, 28);
            this.tsPriceCurrency.TabIndex = 6;
            this.tsPriceCurrency.Text = "toolStrip4";
            // 
            // lblCurrency
            // 
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblCurrency.Padding = new System.Windows.Forms.Padding(0, 0, TAB_OWNFILES, 0);
            this.lblCurrency.Size = new System.Drawing.Size(119, 25);
            this.lblCurrency.Text = "Ceny pro měnu";
            // 
            // cbCurrencies
            // 
            this.cbCurrencies.AutoSize = false;
            this.cbCurrencies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCurrencies.Name = "cbCurrencies";
            this.cbCurrencies.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cbCurrencies.Size = new System.Drawing.Size(160, 28);
            this.cbCurrencies.SelectedIndexChanged += new System.EventHandler(this.cbCurrencies_SelectedIndexChanged);
            this.cbCurrencies.Click += new System.EventHandler(this.cbCurrencies_Click);
            // 
            // panel23
            // 
            this.panel23.Controls.Add(this.rbAllPrice);
            this.panel23.Controls.Add(this.rbOnlyEndPrice);
            this.panel23.Controls.Add(this.lPrice);
            this.panel23.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel23.Location = new System.Drawing.Point(3, 441);
            this.panel23.Name = "panel23";
            this.panel23.Size = new System.Drawing.Size(768, 30);
            this.panel23.TabIndex = 17;
            this.panel23.Visible = false;
            // 
            // rbAllPrice
            // 
            this.rbAllPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rbAllPrice.AutoSize = true;
            this.rbAllPrice.Location = new System.Drawing.Point(571, 4);
            this.rbAllPrice.Name = "rbAllPrice";
            this.rbAllPrice.Size = new System.Drawing.Size(168, 21);
            this.rbAllPrice.TabIndex = 3;
            this.rbAllPrice.TabStop = true;
            this.rbAllPrice.Text = "Zobrazit všechny ceny";
            this.rbAllPrice.UseVisualStyleBackColor = true;
            this.rbAllPrice.CheckedChanged += new System.EventHandler(this.chbShowPrices_CheckedChanged);
            // 
            // rbOnlyEndPrice
            // 
            this.rbOnlyEndPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.rbOnlyEndPrice.AutoSize = true;
            this.rbOnlyEndPrice.Location = new System.Drawing.Point(367, 4);
            this.rbOnlyEndPrice.Name = "rbOnlyEndPrice";
            this.rbOnlyEndPrice.Size = new System.Drawing.Size(219, 21);
            this.rbOnlyEndPrice.TabIndex = 2;
            this.rbOnlyEndPrice.TabStop = true;
            this.rbOnlyEndPrice.Text = "Zobrazit pouze koncovou cenu";
            this.rbOnlyEndPrice.UseVisualStyleBackColor = true;
            this.rbOnlyEndPrice.CheckedChanged += new System.EventHandler(this.rbOnlyEndPrice_CheckedChanged);
            // 
            // lPrice
            // 
            this.lPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lPrice.AutoSize = true;
            this.lPrice.Location = new System.Drawing.Point(3, TAB_OWNFILES);
            this.lPrice.Name = "lPrice";
            this.lPrice.Size = new System.Drawing.Size(42, 17);
            this.lPrice.TabIndex = 0;
            this.lPrice.Text = "label5";
            this.lPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lPrice.Visible = false;
            // 
            // tpDescription
            // 
            this.tpDescription.Controls.Add(this.panel6);
            this.tpDescription.Location = new System.Drawing.Point(4, 48);
            this.tpDescription.Name = "tpDescription";
            this.tpDescription.Padding = new System.Windows.Forms.Padding(3);
            this.tpDescription.Size = new System.Drawing.Size(774, 474);
            this.tpDescription.TabIndex = 3;
            this.tpDescription.Text = "Popis";
            this.tpDescription.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.splitter1);
            this.panel6.Controls.Add(this.panel21);
            this.panel6.Controls.Add(this.panel20);
            this.panel6.Controls.Add(this.panel22);
            this.panel6.Controls.Add(this.label3);
            this.panel6.Controls.Add(this.label2);
            this.panel6.Controls.Add(this.label1);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(3, 3);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.panel6.Size = new System.Drawing.Size(768, 468);
            this.panel6.TabIndex = 1;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(5, 185);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(758, 4);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel21
            // 
            this.panel21.Controls.Add(this.weEnhancedDescription);
            this.panel21.Controls.Add(this.panel19);
            this.panel21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel21.Location = new System.Drawing.Point(5, 185);
            this.panel21.Name = "panel21";
            this.panel21.Size = new System.Drawing.Size(758, 283);
            this.panel21.TabIndex = 122;
            this.panel21.Paint += new System.Windows.Forms.PaintEventHandler(this.panel21_Paint);
            // 
            // weEnhancedDescription
            // 
            this.weEnhancedDescription.DesignMode = true;
            this.weEnhancedDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weEnhancedDescription.Domain = null;
            this.weEnhancedDescription.FormPlacementManager = null;
            this.weEnhancedDescription.HtmlBodyCode = "<DIV></DIV>";
            this.weEnhancedDescription.InsertImageEnabled = false;
            this.weEnhancedDescription.IsFullScreenEnabled = true;
            this.weEnhancedDescription.KeepSourceInTextMode = true;
            this.weEnhancedDescription.LocalImages = null;
            this.weEnhancedDescription.LocalImagesRoot = null;
            this.weEnhancedDescription.Location = new System.Drawing.Point(0, 27);
            this.weEnhancedDescription.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.weEnhancedDescription.Name = "weEnhancedDescription";
            this.weEnhancedDescription.Size = new System.Drawing.Size(758, 256);
            this.weEnhancedDescription.TabIndex = 14;
            this.weEnhancedDescription.WarnOnDataLost = true;
            this.weEnhancedDescription.WasImageInserted = false;
            this.weEnhancedDescription.WysiwygModeDisabled = false;
            this.weEnhancedDescription.XhtmlBodyCode = "<div></div>";
            this.weEnhancedDescription.OnWarning += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.WYSIWYGEditor.WarningEventArgs>(this.weEnhancedDescription_OnWarning);
            this.weEnhancedDescription.CodeChanged += new System.EventHandler(this.weEnhancedDescription_CodeChanged);
            this.weEnhancedDescription.Leave += new System.EventHandler(this.tbEnhancedDescription_Leave);
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.ulEnhancedDescription);
            this.panel19.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel19.Location = new System.Drawing.Point(0, 0);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(758, 27);
            this.panel19.TabIndex = 121;
            // 
            // ulEnhancedDescription
            // 
            this.ulEnhancedDescription.AutoSize = true;
            this.ulEnhancedDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ulEnhancedDescription.Location = new System.Drawing.Point(3, TAB_COMPONENTS);
            this.ulEnhancedDescription.Name = "ulEnhancedDescription";
            this.ulEnhancedDescription.Size = new System.Drawing.Size(116, 17);
            this.ulEnhancedDescription.TabIndex = 117;
            this.ulEnhancedDescription.Text = "Rozsireny popis";
            // 
            // panel20
            // 
            this.panel20.Controls.Add(this.weDescription);
            this.panel20.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel20.Location = new System.Drawing.Point(5, 42);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(758, 143);
            this.panel20.TabIndex = 120;
            // 
            // weDescription
            // 
            this.weDescription.DesignMode = true;
            this.weDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weDescription.Domain = null;
            this.weDescription.FormPlacementManager = null;
            this.weDescription.HtmlBodyCode = "<DIV></DIV>";
            this.weDescription.InsertImageEnabled = false;
            this.weDescription.IsFullScreenEnabled = true;
            this.weDescription.KeepSourceInTextMode = true;
            this.weDescription.LocalImages = null;
            this.weDescription.LocalImagesRoot = null;
            this.weDescription.Location = new System.Drawing.Point(0, 0);
            this.weDescription.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.weDescription.Name = "weDescription";
            this.weDescription.Size = new System.Drawing.Size(758, 143);
            this.weDescription.TabIndex = 0;
            this.weDescription.WarnOnDataLost = true;
            this.weDescription.WasImageInserted = false;
            this.weDescription.WysiwygModeDisabled = false;
            this.weDescription.XhtmlBodyCode = "<div></div>";
            this.weDescription.OnWarning += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.WYSIWYGEditor.WarningEventArgs>(this.weDescription_OnWarning);
            this.weDescription.CodeChanged += new System.EventHandler(this.weEnhancedDescription_CodeChanged);
            this.weDescription.Leave += new System.EventHandler(this.tbDescription_Leave);
            // 
            // panel22
            // 
            this.panel22.Controls.Add(this.ulDescription);
            this.panel22.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel22.Location = new System.Drawing.Point(5, 14);
            this.panel22.Name = "panel22";
            this.panel22.Size = new System.Drawing.Size(758, 28);
            this.panel22.TabIndex = 120;
            // 
            // ulDescription
            // 
            this.ulDescription.AutoSize = true;
            this.ulDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ulDescription.Location = new System.Drawing.Point(3, 12);
            this.ulDescription.Name = "ulDescription";
            this.ulDescription.Size = new System.Drawing.Size(45, 17);
            this.ulDescription.TabIndex = 0;
            this.ulDescription.Text = "Popis";
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(5, TAB_COMPONENTS);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(758, 3);
            this.label3.TabIndex = 117;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(5, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(758, 3);
            this.label2.TabIndex = 115;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(758, 3);
            this.label1.TabIndex = 114;
            // 
            // tabSEO
            // 
            this.tabSEO.Controls.Add(this.panel8);
            this.tabSEO.Controls.Add(this.panel1);
            this.tabSEO.Location = new System.Drawing.Point(4, 48);
            this.tabSEO.Name = "tabSEO";
            this.tabSEO.Padding = new System.Windows.Forms.Padding(3);
            this.tabSEO.Size = new System.Drawing.Size(774, 474);
            this.tabSEO.TabIndex = 9;
            this.tabSEO.Text = "SEO";
            this.tabSEO.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.panel12);
            this.panel8.Controls.Add(this.panel17);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(3, 3);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(524, 468);
            this.panel8.TabIndex = 18;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.tbPageDescription);
            this.panel12.Controls.Add(this.tbTitle);
            this.panel12.Controls.Add(this.chbTitleEnabled);
            this.panel12.Controls.Add(this.underlineLabel2);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Location = new System.Drawing.Point(0, 189);
            this.panel12.Name = "panel12";
            this.panel12.Padding = new System.Windows.Forms.Padding(0, 0, TAB_OWNFILES, 0);
            this.panel12.Size = new System.Drawing.Size(524, 279);
            this.panel12.TabIndex = 17;
            // 
            // tbPageDescription
            // 
            this.tbPageDescription.AcceptsReturn = true;
            this.tbPageDescription.AcceptsTab = true;
        }
    }
}
