/*
 * Lays out the product editor's page-detail fields, keyword list, relations grid, picture list and
 * parameter panels, and hooks up their event handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules {
    /// <summary>
    /// Product codebook editor
    /// </summary>
    public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener {

        /// <summary>
        /// Every control field must already be constructed before this runs, because each statement
        /// sets properties on it or attaches handlers to it.
        /// </summary>
        private void InitializeComponentPart3() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductsCodebookEdit));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbPageDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPageDescription.EmptyText = "";
            this.tbPageDescription.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.tbPageDescription.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.tbPageDescription.LabelSpacing = 8;
            this.tbPageDescription.LabelText = "Popis stránky";
            this.tbPageDescription.Location = new System.Drawing.Point(18, 146);
            this.tbPageDescription.MaxLength = 250;
            this.tbPageDescription.Multiline = true;
            this.tbPageDescription.Name = "tbPageDescription";
            this.tbPageDescription.Size = new System.Drawing.Size(496, 109);
            this.tbPageDescription.TabIndex = 15;
            this.tbPageDescription.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.tbPageDescription.Leave += new System.EventHandler(this.tbPageDescription_Leave);
            // 
            // tbTitle
            // 
            this.tbTitle.AcceptsReturn = true;
            this.tbTitle.AcceptsTab = true;
            this.tbTitle.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitle.EmptyText = "";
            this.tbTitle.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.tbTitle.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbTitle.LabelSpacing = 8;
            this.tbTitle.LabelText = "Vlastní titulek";
            this.tbTitle.Location = new System.Drawing.Point(87, 66);
            this.tbTitle.MaxLength = 250;
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(427, 24);
            this.tbTitle.TabIndex = 14;
            this.tbTitle.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.tbTitle.Leave += new System.EventHandler(this.tbTitle_Leave);
            // 
            // chbTitleEnabled
            // 
            this.chbTitleEnabled.AutoSize = true;
            this.chbTitleEnabled.Location = new System.Drawing.Point(15, 29);
            this.chbTitleEnabled.Name = "chbTitleEnabled";
            this.chbTitleEnabled.Size = new System.Drawing.Size(296, 21);
            this.chbTitleEnabled.TabIndex = 13;
            this.chbTitleEnabled.Text = "Požít jiný titulek stránky než název výrobku";
            this.chbTitleEnabled.UseVisualStyleBackColor = true;
            this.chbTitleEnabled.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // underlineLabel2
            // 
            this.underlineLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.underlineLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel2.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel2.GradientHeight = 1;
            this.underlineLabel2.GradientLength = 80;
            this.underlineLabel2.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.underlineLabel2.LineStartLeft = 0;
            this.underlineLabel2.LineStartTop = 14;
            this.underlineLabel2.Location = new System.Drawing.Point(0, 0);
            this.underlineLabel2.Name = "underlineLabel2";
            this.underlineLabel2.Size = new System.Drawing.Size(514, 15);
            this.underlineLabel2.TabIndex = 111;
            this.underlineLabel2.Text = "Parametry stránky detailu výrobku";

            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.avleEnhancedProductName);
            this.panel17.Controls.Add(this.leShowUrl);
            this.panel17.Controls.Add(this.tbFriendlyName);
            this.panel17.Controls.Add(this.chbFriendlyNameEnabled);
            this.panel17.Controls.Add(this.underlineLabel1);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel17.Location = new System.Drawing.Point(0, 0);
            this.panel17.Name = "panel17";
            this.panel17.Padding = new System.Windows.Forms.Padding(0, 0, TAB_OWNFILES, 0);
            this.panel17.Size = new System.Drawing.Size(524, 189);
            this.panel17.TabIndex = 16;
            // 
            // avleEnhancedProductName
            // 
            this.avleEnhancedProductName.AcceptsReturn = true;
            this.avleEnhancedProductName.AcceptsTab = true;
            this.avleEnhancedProductName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avleEnhancedProductName.EmptyText = "";
            this.avleEnhancedProductName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.avleEnhancedProductName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.avleEnhancedProductName.LabelSpacing = 8;
            this.avleEnhancedProductName.LabelText = "zkraceny nazev";
            this.avleEnhancedProductName.Location = new System.Drawing.Point(15, 48);
            this.avleEnhancedProductName.MaxLength = 250;
            this.avleEnhancedProductName.Name = "avleEnhancedProductName";
            this.avleEnhancedProductName.Size = new System.Drawing.Size(499, 24);
            this.avleEnhancedProductName.TabIndex = 113;
            this.avleEnhancedProductName.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.avleEnhancedProductName.Leave += new System.EventHandler(this.avleShortProductName_Leave);
            // 
            // leShowUrl
            // 
            this.leShowUrl.AcceptsReturn = true;
            this.leShowUrl.AcceptsTab = true;
            this.leShowUrl.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.leShowUrl.EmptyText = "";
            this.leShowUrl.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.leShowUrl.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leShowUrl.LabelSpacing = 8;
            this.leShowUrl.LabelText = "Ukazka";
            this.leShowUrl.Location = new System.Drawing.Point(15, 154);
            this.leShowUrl.MaxLength = 250;
            this.leShowUrl.Name = "leShowUrl";
            this.leShowUrl.Size = new System.Drawing.Size(499, 24);
            this.leShowUrl.TabIndex = 12;
            this.leShowUrl.Visible = false;
            // 
            // tbFriendlyName
            // 
            this.tbFriendlyName.AcceptsReturn = true;
            this.tbFriendlyName.AcceptsTab = true;
            this.tbFriendlyName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFriendlyName.EmptyText = "";
            this.tbFriendlyName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.tbFriendlyName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.tbFriendlyName.LabelSpacing = 8;
            this.tbFriendlyName.LabelText = "Vlastní text";
            this.tbFriendlyName.Location = new System.Drawing.Point(78, 98);
            this.tbFriendlyName.MaxLength = 250;
            this.tbFriendlyName.Name = "tbFriendlyName";
            this.tbFriendlyName.Size = new System.Drawing.Size(436, 24);
            this.tbFriendlyName.TabIndex = TAB_COMPONENTS;
            this.tbFriendlyName.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.tbFriendlyName.Leave += new System.EventHandler(this.tbFriendlyName_Leave);
            // 
            // chbFriendlyNameEnabled
            // 
            this.chbFriendlyNameEnabled.AutoSize = true;
            this.chbFriendlyNameEnabled.Location = new System.Drawing.Point(15, 75);
            this.chbFriendlyNameEnabled.Name = "chbFriendlyNameEnabled";
            this.chbFriendlyNameEnabled.Size = new System.Drawing.Size(423, 21);
            this.chbFriendlyNameEnabled.TabIndex = TAB_OWNFILES;
            this.chbFriendlyNameEnabled.Text = "Vkládat do odkazu vlastní text místo automaticky generovaného";
            this.chbFriendlyNameEnabled.UseVisualStyleBackColor = true;
            this.chbFriendlyNameEnabled.CheckedChanged += new System.EventHandler(this.chbFriendlyNameEnabled_CheckedChanged);
            // 
            // underlineLabel1
            // 
            this.underlineLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.underlineLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.underlineLabel1.GradientEndColor = System.Drawing.Color.Transparent;
            this.underlineLabel1.GradientHeight = 1;
            this.underlineLabel1.GradientLength = 80;
            this.underlineLabel1.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.underlineLabel1.LineStartLeft = 0;
            this.underlineLabel1.LineStartTop = 14;
            this.underlineLabel1.Location = new System.Drawing.Point(0, 0);
            this.underlineLabel1.Name = "underlineLabel1";
            this.underlineLabel1.Size = new System.Drawing.Size(514, 15);
            this.underlineLabel1.TabIndex = 111;
            this.underlineLabel1.Text = "Odkaz na detail výrobku";

            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbKeyWords);
            this.panel1.Controls.Add(this.panel7);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.ulKeywords);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(527, 3);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.panel1.Size = new System.Drawing.Size(244, 468);
            this.panel1.TabIndex = 17;
            // 
            // lbKeyWords
            // 
            this.lbKeyWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbKeyWords.FormattingEnabled = true;
            this.lbKeyWords.ItemHeight = 17;
            this.lbKeyWords.Location = new System.Drawing.Point(5, 23);
            this.lbKeyWords.Name = "lbKeyWords";
            this.lbKeyWords.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbKeyWords.Size = new System.Drawing.Size(234, 421);
            this.lbKeyWords.TabIndex = 16;
            this.lbKeyWords.SelectedIndexChanged += new System.EventHandler(this.lbKeyWords_SelectedIndexChanged);
            this.lbKeyWords.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbKeyWords_KeyUp);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.btnUpdateKeyWord);
            this.panel7.Controls.Add(this.btnDeleteKeyWord);
            this.panel7.Controls.Add(this.btnAddKeyWord);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(5, 444);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(234, 24);
            this.panel7.TabIndex = 116;
            // 
            // btnUpdateKeyWord
            // 
            this.btnUpdateKeyWord.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnUpdateKeyWord.Location = new System.Drawing.Point(80, 3);
            this.btnUpdateKeyWord.Name = "btnUpdateKeyWord";
            this.btnUpdateKeyWord.Size = new System.Drawing.Size(75, 21);
            this.btnUpdateKeyWord.TabIndex = 18;
            this.btnUpdateKeyWord.Text = "Upravit...";
            this.btnUpdateKeyWord.UseVisualStyleBackColor = true;
            this.btnUpdateKeyWord.Click += new System.EventHandler(this.btnUpdateKeyWord_Click);
            // 
            // btnDeleteKeyWord
            // 
            this.btnDeleteKeyWord.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDeleteKeyWord.Location = new System.Drawing.Point(158, 3);
            this.btnDeleteKeyWord.Name = "btnDeleteKeyWord";
            this.btnDeleteKeyWord.Size = new System.Drawing.Size(75, 21);
            this.btnDeleteKeyWord.TabIndex = 19;
            this.btnDeleteKeyWord.Text = "Odstranit...";
            this.btnDeleteKeyWord.UseVisualStyleBackColor = true;
            this.btnDeleteKeyWord.Click += new System.EventHandler(this.btnDeleteKeyWord_Click);
            // 
            // btnAddKeyWord
            // 
            this.btnAddKeyWord.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAddKeyWord.Location = new System.Drawing.Point(2, 3);
            this.btnAddKeyWord.Name = "btnAddKeyWord";
            this.btnAddKeyWord.Size = new System.Drawing.Size(75, 21);
            this.btnAddKeyWord.TabIndex = 17;
            this.btnAddKeyWord.Text = "Pridat...";
            this.btnAddKeyWord.UseVisualStyleBackColor = true;
            this.btnAddKeyWord.Click += new System.EventHandler(this.btnAddKeyWord_Click);
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(5, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 3);
            this.label4.TabIndex = 115;
            // 
            // ulKeywords
            // 
            this.ulKeywords.Dock = System.Windows.Forms.DockStyle.Top;
            this.ulKeywords.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulKeywords.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulKeywords.GradientHeight = 1;
            this.ulKeywords.GradientLength = 80;
            this.ulKeywords.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ulKeywords.LineStartLeft = 0;
            this.ulKeywords.LineStartTop = 14;
            this.ulKeywords.Location = new System.Drawing.Point(5, 5);
            this.ulKeywords.Name = "ulKeywords";
            this.ulKeywords.Size = new System.Drawing.Size(234, 15);
            this.ulKeywords.TabIndex = 112;
            this.ulKeywords.Text = "Klíčová slova";

            // 
            // tpRelations
            // 
            this.tpRelations.Controls.Add(this.tcRelationTypes);
            this.tpRelations.Location = new System.Drawing.Point(4, 48);
            this.tpRelations.Name = "tpRelations";
            this.tpRelations.Padding = new System.Windows.Forms.Padding(3);
            this.tpRelations.Size = new System.Drawing.Size(774, 474);
            this.tpRelations.TabIndex = 4;
            this.tpRelations.Text = "Vazby";
            this.tpRelations.UseVisualStyleBackColor = true;
            // 
            // tcRelationTypes
            // 
            this.tcRelationTypes.Controls.Add(this.tabPage1);
            this.tcRelationTypes.Controls.Add(this.tabPage2);
            this.tcRelationTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcRelationTypes.Location = new System.Drawing.Point(3, 3);
            this.tcRelationTypes.Name = "tcRelationTypes";
            this.tcRelationTypes.SelectedIndex = 0;
            this.tcRelationTypes.Size = new System.Drawing.Size(768, 468);
            this.tcRelationTypes.TabIndex = 12;
            this.tcRelationTypes.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tcRelationTypes_Selecting);
            this.tcRelationTypes.Selected += new System.Windows.Forms.TabControlEventHandler(this.tcRelationTypes_Selected);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panelRelations);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(760, 438);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panelRelations
            // 
            this.panelRelations.Controls.Add(this.dgRelations);
            this.panelRelations.Controls.Add(this.tsRelations);
            this.panelRelations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRelations.Location = new System.Drawing.Point(3, 3);
            this.panelRelations.Name = "panelRelations";
            this.panelRelations.Size = new System.Drawing.Size(754, 432);
            this.panelRelations.TabIndex = 12;
            // 
            // dgRelations
            // 
            this.dgRelations.AllowDrop = true;
            this.dgRelations.AllowUserToAddRows = false;
            this.dgRelations.AllowUserToDeleteRows = false;
            this.dgRelations.AllowUserToResizeRows = false;
            this.dgRelations.BackgroundColor = System.Drawing.Color.White;
            this.dgRelations.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgRelations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgRelations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn1,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            this.dgRelations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgRelations.Location = new System.Drawing.Point(0, 27);
            this.dgRelations.MultiSelect = false;
            this.dgRelations.Name = "dgRelations";
            this.dgRelations.RowHeadersVisible = false;
            this.dgRelations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgRelations.ShowCellToolTips = false;
            this.dgRelations.Size = new System.Drawing.Size(754, 405);
            this.dgRelations.TabIndex = TAB_COMPONENTS;
            this.dgRelations.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgRelations_CellBeginEdit);
            this.dgRelations.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRelations_CellEndEdit);
            this.dgRelations.CellErrorTextNeeded += new System.Windows.Forms.DataGridViewCellErrorTextNeededEventHandler(this.dgRelations_CellErrorTextNeeded);
            this.dgRelations.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgRelations_CellPainting);
            this.dgRelations.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgRelations_CellToolTipTextNeeded);
            this.dgRelations.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgRelations_CellValueChanged);
            this.dgRelations.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgRelations_CurrentCellDirtyStateChanged);
            this.dgRelations.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgRelations_EditingControlShowing);
            this.dgRelations.NewRowNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgRelations_NewRowNeeded);
            this.dgRelations.SelectionChanged += new System.EventHandler(this.dgRelations_SelectionChanged);
            this.dgRelations.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgRelations_DragDrop);
            this.dgRelations.DragOver += new System.Windows.Forms.DragEventHandler(this.dgRelations_DragOver);
            this.dgRelations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgRelations_KeyDown);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "Column4";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewImageColumn1.Width = 20;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.FillWeight = 50F;
            this.dataGridViewTextBoxColumn1.HeaderText = "ProductName";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.FillWeight = 25F;
            this.dataGridViewTextBoxColumn2.HeaderText = "CatalogueNumber";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.FillWeight = 25F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Manufacturer";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tsRelations
            // 
            this.tsRelations.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsRelations.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddRelation,
            this.btnDeleteRelation,
            this.toolStripSeparator4,
            this.btnUp,
            this.btnDown,
            this.toolStripSeparator3,
            this.lblRelations,
            this.cbRelations,
            this.tsbBindCopy});
            this.tsRelations.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tsRelations.Location = new System.Drawing.Point(0, 0);
            this.tsRelations.Name = "tsRelations";
            this.tsRelations.Size = new System.Drawing.Size(754, 27);
            this.tsRelations.TabIndex = TAB_OWNFILES;
            this.tsRelations.Text = "toolStrip1";
            // 
            // btnAddRelation
            // 
            this.btnAddRelation.Image = (System.Drawing.Image) (resources.GetObject("btnAddRelation.Image"));
            this.btnAddRelation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddRelation.Name = "btnAddRelation";
            this.btnAddRelation.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnAddRelation.Size = new System.Drawing.Size(57, 24);
            this.btnAddRelation.Text = "Add";
            this.btnAddRelation.Click += new System.EventHandler(this.btnAddRelation_Click);
            // 
            // btnDeleteRelation
            // 
            this.btnDeleteRelation.Image = (System.Drawing.Image) (resources.GetObject("btnDeleteRelation.Image"));
            this.btnDeleteRelation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteRelation.Name = "btnDeleteRelation";
            this.btnDeleteRelation.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnDeleteRelation.Size = new System.Drawing.Size(73, 24);
            this.btnDeleteRelation.Text = "Delete";
            this.btnDeleteRelation.Click += new System.EventHandler(this.btnDeleteRelation_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // btnUp
            // 
            this.btnUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUp.Image = (System.Drawing.Image) (resources.GetObject("btnUp.Image"));
            this.btnUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUp.Name = "btnUp";
            this.btnUp.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnUp.Size = new System.Drawing.Size(23, 24);
            this.btnUp.Text = "Presunout nahoru";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDown.Image = (System.Drawing.Image) (resources.GetObject("btnDown.Image"));
            this.btnDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDown.Name = "btnDown";
            this.btnDown.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnDown.Size = new System.Drawing.Size(23, 24);
            this.btnDown.Text = "Presunout dolu";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // lblRelations
            // 
            this.lblRelations.Name = "lblRelations";
            this.lblRelations.Padding = new System.Windows.Forms.Padding(0, 0, TAB_OWNFILES, 0);
            this.lblRelations.Size = new System.Drawing.Size(147, 25);
            this.lblRelations.Text = "Vztah mezi vyrobky";
            this.lblRelations.Visible = false;
            // 
            // cbRelations
            // 
            this.cbRelations.AutoSize = false;
            this.cbRelations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRelations.Name = "cbRelations";
            this.cbRelations.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.cbRelations.Size = new System.Drawing.Size(160, 28);
            this.cbRelations.Visible = false;
            this.cbRelations.SelectedIndexChanged += new System.EventHandler(this.cbRelations_SelectedIndexChanged);
            // 
            // tsbBindCopy
            // 
            this.tsbBindCopy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbBindCopyItem,
            this.tsbBindCopyTable});
            this.tsbBindCopy.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.ico_join_one;
            this.tsbBindCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBindCopy.Name = "tsbBindCopy";
            this.tsbBindCopy.Size = new System.Drawing.Size(127, 24);
            this.tsbBindCopy.Text = "Zpětné vazby";
            // 
            // tsbBindCopyItem
            // 
            this.tsbBindCopyItem.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.ico_join_one;
            this.tsbBindCopyItem.Name = "tsbBindCopyItem";
            this.tsbBindCopyItem.Size = new System.Drawing.Size(360, 24);
            this.tsbBindCopyItem.Text = "Vytvořit zpětnou vazbu";
            this.tsbBindCopyItem.Click += new System.EventHandler(this.tsbBindCopyItem_Click);
            // 
            // tsbBindCopyTable
            // 
            this.tsbBindCopyTable.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.ico_join_all;
            this.tsbBindCopyTable.Name = "tsbBindCopyTable";
            this.tsbBindCopyTable.Size = new System.Drawing.Size(360, 24);
            this.tsbBindCopyTable.Text = "Vytvořit vazby i u všech výrobků v seznamu";
            this.tsbBindCopyTable.Click += new System.EventHandler(this.tsbBindCopyTable_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(760, 438);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;

            // 
            // tpPictures
            // 
            this.tpPictures.Controls.Add(this.imageListBox);
            this.tpPictures.Controls.Add(this.toolStrip1);
            this.tpPictures.Location = new System.Drawing.Point(4, 48);
            this.tpPictures.Name = "tpPictures";
            this.tpPictures.Padding = new System.Windows.Forms.Padding(3);
            this.tpPictures.Size = new System.Drawing.Size(774, 474);
            this.tpPictures.TabIndex = 5;
            this.tpPictures.Text = "Obrazky";
            this.tpPictures.UseVisualStyleBackColor = true;
            // 
            // imageListBox
            // 
            this.imageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.imageListBox.FormattingEnabled = true;
            this.imageListBox.ItemHeight = 95;
            this.imageListBox.Location = new System.Drawing.Point(3, 28);
            this.imageListBox.Name = "imageListBox";
            this.imageListBox.Size = new System.Drawing.Size(768, 443);
            this.imageListBox.StrImageNoItem = "Obrazek neni k dispozici.";
            this.imageListBox.StrSizeFormat = "{0}x{1} pixelu, {2} kB";
            this.imageListBox.StrThumbnailNoItem = "Obrazek neni k dispozici.";
            this.imageListBox.TabIndex = TAB_COMPONENTS;
            this.imageListBox.MouseImageClick += new Quaretix.InShop.Designer.GUI.Components.ImageListBox.OnMouseImageClick(this.imageListBox_MouseImageClick);
            this.imageListBox.MouseImageEmptyClick += new Quaretix.InShop.Designer.GUI.Components.ImageListBox.OnMouseImageEmptyClick(this.imageListBox_MouseImageEmptyClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddPicture,
            this.btnDeletePicture});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(768, 25);
            this.toolStrip1.TabIndex = TAB_OWNFILES;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddPicture
            // 
            this.btnAddPicture.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddThumbnail,
            this.btnAddBigPicture,
            this.btnGenerateImage});
            this.btnAddPicture.Image = (System.Drawing.Image) (resources.GetObject("btnAddPicture.Image"));
            this.btnAddPicture.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddPicture.Name = "btnAddPicture";
            this.btnAddPicture.Size = new System.Drawing.Size(143, 22);
            this.btnAddPicture.Text = "Priradit obrazek";
            this.btnAddPicture.DropDownOpened += new System.EventHandler(this.btnAddPicture_DropDownOpened);
            // 
            // btnAddThumbnail
            // 
            this.btnAddThumbnail.Image = (System.Drawing.Image) (resources.GetObject("btnAddThumbnail.Image"));
            this.btnAddThumbnail.Name = "btnAddThumbnail";
            this.btnAddThumbnail.Size = new System.Drawing.Size(255, 24);
            this.btnAddThumbnail.Text = "Priradit nahledovy obrazek";
            this.btnAddThumbnail.Click += new System.EventHandler(this.btnAddThumbnail_Click);
            // 
            // btnAddBigPicture
            // 
            this.btnAddBigPicture.Image = (System.Drawing.Image) (resources.GetObject("btnAddBigPicture.Image"));
            this.btnAddBigPicture.Name = "btnAddBigPicture";
            this.btnAddBigPicture.Size = new System.Drawing.Size(255, 24);
            this.btnAddBigPicture.Text = "Priradit obrazek";
            this.btnAddBigPicture.Click += new System.EventHandler(this.btnAddBigPicture_Click);
            // 
            // btnGenerateImage
            // 
            this.btnGenerateImage.Name = "btnGenerateImage";
            this.btnGenerateImage.Size = new System.Drawing.Size(255, 24);
            this.btnGenerateImage.Text = "Vygenerovat náhled";
            this.btnGenerateImage.Click += new System.EventHandler(this.btnGenerateImage_Click);
            // 
            // btnDeletePicture
            // 
            this.btnDeletePicture.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDeleteThumbnail,
            this.btnDeleteBigPicture});
            this.btnDeletePicture.Image = (System.Drawing.Image) (resources.GetObject("btnDeletePicture.Image"));
            this.btnDeletePicture.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeletePicture.Name = "btnDeletePicture";
            this.btnDeletePicture.Size = new System.Drawing.Size(156, 22);
            this.btnDeletePicture.Text = "Odstranit obrazek";
            // 
            // btnDeleteThumbnail
            // 
            this.btnDeleteThumbnail.Image = (System.Drawing.Image) (resources.GetObject("btnDeleteThumbnail.Image"));
            this.btnDeleteThumbnail.Name = "btnDeleteThumbnail";
            this.btnDeleteThumbnail.Size = new System.Drawing.Size(196, 24);
            this.btnDeleteThumbnail.Text = "Odstranit nahled";
            this.btnDeleteThumbnail.Click += new System.EventHandler(this.btnDeleteThumbnail_Click);
            // 
            // btnDeleteBigPicture
            // 
            this.btnDeleteBigPicture.Image = (System.Drawing.Image) (resources.GetObject("btnDeleteBigPicture.Image"));
            this.btnDeleteBigPicture.Name = "btnDeleteBigPicture";
            this.btnDeleteBigPicture.Size = new System.Drawing.Size(196, 24);
            this.btnDeleteBigPicture.Text = "Odstranit obrazek";
            this.btnDeleteBigPicture.Click += new System.EventHandler(this.btnDeleteBigPicture_Click);
            // 
            // tpProperties
            // 
            this.tpProperties.Controls.Add(this.tcProperties);
            this.tpProperties.Location = new System.Drawing.Point(4, 48);
            this.tpProperties.Name = "tpProperties";
            this.tpProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tpProperties.Size = new System.Drawing.Size(774, 474);
            this.tpProperties.TabIndex = 6;
            this.tpProperties.Text = "Vlastnosti";
            this.tpProperties.UseVisualStyleBackColor = true;
            // 
            // tcProperties
            // 
            this.tcProperties.Controls.Add(this.tpParameters);
            this.tcProperties.Controls.Add(this.tpSelectableProperty);
            this.tcProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcProperties.Location = new System.Drawing.Point(3, 3);
            this.tcProperties.Name = "tcProperties";
            this.tcProperties.SelectedIndex = 0;
            this.tcProperties.Size = new System.Drawing.Size(768, 468);
            this.tcProperties.TabIndex = TAB_OWNFILES;
            // 
            // tpParameters
            // 
            this.tpParameters.Controls.Add(this.panel9);
            this.tpParameters.Location = new System.Drawing.Point(4, 26);
            this.tpParameters.Name = "tpParameters";
            this.tpParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tpParameters.Size = new System.Drawing.Size(760, 438);
            this.tpParameters.TabIndex = 0;
            this.tpParameters.Text = "Parametry";
            this.tpParameters.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.PropertiesVerticalSplitter);
            this.panel9.Controls.Add(this.panel11);
            this.panel9.Controls.Add(this.pnlParams);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(3, 3);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(754, 432);
            this.panel9.TabIndex = 2;
            // 
            // PropertiesVerticalSplitter
            // 
            this.PropertiesVerticalSplitter.Location = new System.Drawing.Point(242, 0);
            this.PropertiesVerticalSplitter.Name = "PropertiesVerticalSplitter";
            this.PropertiesVerticalSplitter.Size = new System.Drawing.Size(4, 432);
            this.PropertiesVerticalSplitter.TabIndex = 4;
            this.PropertiesVerticalSplitter.TabStop = false;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel11.Controls.Add(this.panel26);
            this.panel11.Controls.Add(this.PropertiesHorizontalSplitter);
            this.panel11.Controls.Add(this.pnlPropertyClientArea);
            this.panel11.Controls.Add(this.tsParamsInfo);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(242, 0);
            this.panel11.Name = "panel11";
            this.panel11.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.panel11.Size = new System.Drawing.Size(512, 432);
            this.panel11.TabIndex = 3;
            // 
            // panel26
            // 
            this.panel26.BackColor = System.Drawing.SystemColors.Window;
            this.panel26.Controls.Add(this.pnlParamInfo);
            this.panel26.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel26.Location = new System.Drawing.Point(1, 364);
            this.panel26.Name = "panel26";
            this.panel26.Size = new System.Drawing.Size(510, 64);
            this.panel26.TabIndex = 6;
            // 
            // pnlParamInfo
            // 
            this.pnlParamInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlParamInfo.Controls.Add(this.leDesc);
            this.pnlParamInfo.Controls.Add(this.leMeasurementUnit);
            this.pnlParamInfo.Controls.Add(this.ulPropInfo);
            this.pnlParamInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlParamInfo.Location = new System.Drawing.Point(0, 0);
            this.pnlParamInfo.Name = "pnlParamInfo";
            this.pnlParamInfo.Size = new System.Drawing.Size(510, 64);
            this.pnlParamInfo.TabIndex = 4;
            // 
            // leDesc
            // 
            this.leDesc.AcceptsReturn = true;
            this.leDesc.AcceptsTab = true;
            this.leDesc.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.leDesc.BackColor = System.Drawing.SystemColors.Window;
            this.leDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leDesc.EmptyText = "";
            this.leDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.leDesc.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.leDesc.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDesc.LabelSpacing = 8;
            this.leDesc.LabelText = "Popis";
            this.leDesc.Location = new System.Drawing.Point(93, 39);
            this.leDesc.Multiline = true;
            this.leDesc.Name = "leDesc";
            this.leDesc.ReadOnly = true;
            this.leDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.leDesc.Size = new System.Drawing.Size(512, 18);
            this.leDesc.TabIndex = 17;
            // 
            // leMeasurementUnit
            // 
            this.leMeasurementUnit.AcceptsReturn = true;
            this.leMeasurementUnit.AcceptsTab = true;
            this.leMeasurementUnit.BackColor = System.Drawing.SystemColors.Window;
            this.leMeasurementUnit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.leMeasurementUnit.EmptyText = "";
            this.leMeasurementUnit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.leMeasurementUnit.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.leMeasurementUnit.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMeasurementUnit.LabelSpacing = 8;
            this.leMeasurementUnit.LabelText = "Merna jednotka";
            this.leMeasurementUnit.Location = new System.Drawing.Point(93, 21);
            this.leMeasurementUnit.Name = "leMeasurementUnit";
            this.leMeasurementUnit.ReadOnly = true;
            this.leMeasurementUnit.Size = new System.Drawing.Size(100, 17);
            this.leMeasurementUnit.TabIndex = 14;
            // 
            // ulPropInfo
            // 
            this.ulPropInfo.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPropInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPropInfo.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulPropInfo.GradientHeight = 1;
            this.ulPropInfo.GradientLength = 80;
            this.ulPropInfo.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPropInfo.LineStartLeft = 0;
            this.ulPropInfo.LineStartTop = 14;
            this.ulPropInfo.Location = new System.Drawing.Point(9, 0);
            this.ulPropInfo.Name = "ulPropInfo";
            this.ulPropInfo.Size = new System.Drawing.Size(512, 15);
            this.ulPropInfo.TabIndex = 13;
            this.ulPropInfo.Text = "Vlastnosti parametru vyrobku";
            // 
            // PropertiesHorizontalSplitter
            // 
            this.PropertiesHorizontalSplitter.BackColor = System.Drawing.SystemColors.Window;
            this.PropertiesHorizontalSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PropertiesHorizontalSplitter.Location = new System.Drawing.Point(1, 428);
            this.PropertiesHorizontalSplitter.Name = "PropertiesHorizontalSplitter";
            this.PropertiesHorizontalSplitter.Size = new System.Drawing.Size(510, 3);
            this.PropertiesHorizontalSplitter.TabIndex = 5;
            this.PropertiesHorizontalSplitter.TabStop = false;
            this.PropertiesHorizontalSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplittersMoved);
            // 
            // pnlPropertyClientArea
            // 
            this.pnlPropertyClientArea.BackColor = System.Drawing.SystemColors.Window;
            this.pnlPropertyClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPropertyClientArea.Location = new System.Drawing.Point(1, 26);
            this.pnlPropertyClientArea.Name = "pnlPropertyClientArea";
            this.pnlPropertyClientArea.Size = new System.Drawing.Size(510, 405);
            this.pnlPropertyClientArea.TabIndex = 14;
            // 
            // tsParamsInfo
            // 
            this.tsParamsInfo.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsParamsInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.lblParameterInfo,
            this.lblParameterName,
            this.tsEditParam});
            this.tsParamsInfo.Location = new System.Drawing.Point(1, 1);
            this.tsParamsInfo.Name = "tsParamsInfo";
            this.tsParamsInfo.Size = new System.Drawing.Size(510, 25);
            this.tsParamsInfo.TabIndex = 13;
            this.tsParamsInfo.Text = "toolStrip3";
            this.tsParamsInfo.Resize += new System.EventHandler(this.tsParamsInfo_Resize);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(5, 22);
            // 
            // lblParameterInfo
            // 
            this.lblParameterInfo.Image = (System.Drawing.Image) (resources.GetObject("lblParameterInfo.Image"));
            this.lblParameterInfo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.lblParameterInfo.Name = "lblParameterInfo";
            this.lblParameterInfo.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblParameterInfo.Padding = new System.Windows.Forms.Padding(TAB_OWNFILES, 0, 0, 0);
            this.lblParameterInfo.Size = new System.Drawing.Size(229, 22);
            this.lblParameterInfo.Text = "Nastavení parametru výrobku";
            this.lblParameterInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParameterName
            // 
            this.lblParameterName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
            this.lblParameterName.Name = "lblParameterName";
            this.lblParameterName.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblParameterName.Size = new System.Drawing.Size(50, 22);
            this.lblParameterName.Text = "Nazev";
            this.lblParameterName.TextChanged += new System.EventHandler(this.lblParameterName_TextChanged);
            // 
            // tsEditParam
            // 
            this.tsEditParam.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsEditParam.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEditParam.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.editovat_detail_10;
            this.tsEditParam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEditParam.Name = "tsEditParam";
            this.tsEditParam.Size = new System.Drawing.Size(23, 22);
            this.tsEditParam.Text = "tsEditParam";
            this.tsEditParam.Click += new System.EventHandler(this.tsEditParam_Click);
            // 
            // pnlParams
            // 
            this.pnlParams.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlParams.Controls.Add(this.panel10);
            this.pnlParams.Controls.Add(this.tsParamsBtns);
            this.pnlParams.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlParams.Location = new System.Drawing.Point(0, 0);
            this.pnlParams.Name = "pnlParams";
            this.pnlParams.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.pnlParams.Size = new System.Drawing.Size(242, 432);
            this.pnlParams.TabIndex = 1;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.Window;
            this.panel10.Controls.Add(this.dgParameters);
            this.panel10.Controls.Add(this.lbParameters);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(1, 1);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(240, 430);
            this.panel10.TabIndex = 2;
            // 
            // dgParameters
            // 
            this.dgParameters.AllowUserToAddRows = false;
            this.dgParameters.AllowUserToDeleteRows = false;
            this.dgParameters.AllowUserToOrderColumns = true;
            this.dgParameters.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dgParameters.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgParameters.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgParameters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgParameters.Collection = null;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgParameters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParameters1,
            this.colParameters2,
            this.colParameters3});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgParameters.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgParameters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgParameters.EmptyText = "nejsou záznamy";
            this.dgParameters.EnableSorting = true;
            this.dgParameters.Location = new System.Drawing.Point(0, 0);
            this.dgParameters.MultiSelect = false;
            this.dgParameters.Name = "dgParameters";
            this.dgParameters.PageSize = 5000;
            this.dgParameters.ReadOnly = true;
            this.dgParameters.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgParameters.RowHeadersVisible = false;
            this.dgParameters.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgParameters.ShowEditingIcon = false;
            this.dgParameters.Size = new System.Drawing.Size(240, 430);
            this.dgParameters.SortDirection = Quaretix.InShop.Designer.GUI.Components.SortDirection.Ascending;
            this.dgParameters.SortedColumn = -1;
            this.dgParameters.TabIndex = 13;
            this.dgParameters.VirtualMode = true;
            this.dgParameters.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgParameters_CellBeginEdit);
            this.dgParameters.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgParameters_CellContentClick);
            this.dgParameters.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgParameters_CellFormatting);
            this.dgParameters.SelectionChanged += new System.EventHandler(this.dgParameters_SelectionChanged);
            this.dgParameters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgParameters_KeyDown);
            this.dgParameters.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dgParameters_PreviewKeyDown);
            // 
            // colParameters1
            // 
            this.colParameters1.HeaderText = "";
            this.colParameters1.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.kostka;
            this.colParameters1.Name = "colParameters1";
            this.colParameters1.ReadOnly = true;
            this.colParameters1.Width = 20;
            // 
            // colParameters2
            // 
            this.colParameters2.DataPropertyName = "PropertyName";
            this.colParameters2.HeaderText = "Název";
            this.colParameters2.Name = "colParameters2";
            this.colParameters2.ReadOnly = true;
            // 
            // colParameters3
            // 
            this.colParameters3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colParameters3.DataPropertyName = "ParamValue";
            this.colParameters3.HeaderText = "Hodnota";
            this.colParameters3.Name = "colParameters3";
            this.colParameters3.ReadOnly = true;
            // 
            // lbParameters
            // 
            this.lbParameters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbParameters.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbParameters.FormattingEnabled = true;
            this.lbParameters.ItemHeight = 18;
            this.lbParameters.Location = new System.Drawing.Point(0, 0);
            this.lbParameters.Name = "lbParameters";
            this.lbParameters.Size = new System.Drawing.Size(240, 430);
            this.lbParameters.TabIndex = 12;
            this.lbParameters.Visible = false;
            this.lbParameters.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbParameters_DrawItem);
            this.lbParameters.SelectedIndexChanged += new System.EventHandler(this.lbParameters_SelectedIndexChanged);
            // 
            // tsParamsBtns
            // 
            this.tsParamsBtns.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsParamsBtns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddParameter,
            this.btnDeleteParameter,
            this.tsParamUp,
            this.tsParamDown,
            this.btnRefresh,
            this.btnAddFromGroup});
            this.tsParamsBtns.Location = new System.Drawing.Point(1, 1);
            this.tsParamsBtns.Name = "tsParamsBtns";
            this.tsParamsBtns.Size = new System.Drawing.Size(240, 25);
            this.tsParamsBtns.TabIndex = TAB_COMPONENTS;
            this.tsParamsBtns.Text = "toolStrip2";
            this.tsParamsBtns.Visible = false;
            // 
            // btnAddParameter
            // 
            this.btnAddParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddParameter.Image = (System.Drawing.Image) (resources.GetObject("btnAddParameter.Image"));
            this.btnAddParameter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddParameter.Name = "btnAddParameter";
            this.btnAddParameter.Size = new System.Drawing.Size(23, 22);
            this.btnAddParameter.Text = "Pridat";
            this.btnAddParameter.Click += new System.EventHandler(this.btnAddParameter_Click);
            // 
            // btnDeleteParameter
            // 
            this.btnDeleteParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDeleteParameter.Image = (System.Drawing.Image) (resources.GetObject("btnDeleteParameter.Image"));
            this.btnDeleteParameter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteParameter.Name = "btnDeleteParameter";
            this.btnDeleteParameter.Size = new System.Drawing.Size(23, 22);
            this.btnDeleteParameter.Text = "Odstranit";
            this.btnDeleteParameter.Click += new System.EventHandler(this.btnDeleteParameter_Click);
            // 
            // tsParamUp
            // 
            this.tsParamUp.DataGrid = null;
            this.tsParamUp.Direction = Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip.EnumDirection.UP;
            this.tsParamUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsParamUp.DownImage = (System.Drawing.Image) (resources.GetObject("tsParamUp.DownImage"));
            this.tsParamUp.DownText = null;
            this.tsParamUp.Image = (System.Drawing.Image) (resources.GetObject("tsParamUp.Image"));
            this.tsParamUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsParamUp.ListBox = this.lbParameters;
            this.tsParamUp.Name = "tsParamUp";
            this.tsParamUp.Size = new System.Drawing.Size(23, 22);
            this.tsParamUp.Text = null;
            this.tsParamUp.UpImage = (System.Drawing.Image) (resources.GetObject("tsParamUp.UpImage"));
            this.tsParamUp.UpText = null;
            // 
            // tsParamDown
            // 
            this.tsParamDown.DataGrid = null;
            this.tsParamDown.Direction = Quaretix.InShop.Designer.GUI.Components.MKMoveToolStrip.EnumDirection.DOWN;
            this.tsParamDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsParamDown.DownImage = (System.Drawing.Image) (resources.GetObject("tsParamDown.DownImage"));
            this.tsParamDown.DownText = null;
            this.tsParamDown.Image = (System.Drawing.Image) (resources.GetObject("tsParamDown.Image"));
            this.tsParamDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsParamDown.ListBox = this.lbParameters;
            this.tsParamDown.Name = "tsParamDown";
            this.tsParamDown.Size = new System.Drawing.Size(23, 22);
            this.tsParamDown.Text = null;
            this.tsParamDown.UpImage = (System.Drawing.Image) (resources.GetObject("tsParamDown.UpImage"));
            this.tsParamDown.UpText = null;
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.refresh_01;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(23, 22);
            this.btnRefresh.Text = "refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnAddFromGroup
            // 
            this.btnAddFromGroup.Image = (System.Drawing.Image) (resources.GetObject("btnAddFromGroup.Image"));
            this.btnAddFromGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddFromGroup.Name = "btnAddFromGroup";
            this.btnAddFromGroup.Size = new System.Drawing.Size(142, 24);
            this.btnAddFromGroup.Text = "Načíst ze skupiny";
            this.btnAddFromGroup.Click += new System.EventHandler(this.btnAddFromGroup_Click);
            // 
            // tpSelectableProperty
            // 
            this.tpSelectableProperty.Controls.Add(this.panel15);
            this.tpSelectableProperty.Controls.Add(this.SelectablePropertiesVerticalSplitter);
            this.tpSelectableProperty.Controls.Add(this.panel14);
            this.tpSelectableProperty.Controls.Add(this.pnlSelectableProps);
            this.tpSelectableProperty.Location = new System.Drawing.Point(4, 26);
            this.tpSelectableProperty.Name = "tpSelectableProperty";
            this.tpSelectableProperty.Padding = new System.Windows.Forms.Padding(3);
            this.tpSelectableProperty.Size = new System.Drawing.Size(760, 438);
            this.tpSelectableProperty.TabIndex = 1;
            this.tpSelectableProperty.Text = "Vlastnosti";
            this.tpSelectableProperty.UseVisualStyleBackColor = true;
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel15.Controls.Add(this.panel24);
            this.panel15.Controls.Add(this.panel25);
            this.panel15.Controls.Add(this.SelectablePropertiesHorizontalSplitter);
            this.panel15.Controls.Add(this.pnlPropertyInfo);
            this.panel15.Controls.Add(this.tsPropsInfo);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel15.Location = new System.Drawing.Point(227, 3);
            this.panel15.Name = "panel15";
        }
    }
}
