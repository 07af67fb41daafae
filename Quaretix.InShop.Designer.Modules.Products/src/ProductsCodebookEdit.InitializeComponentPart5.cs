/*
 * Releases the control's owned components and builds the component-group editing area, the tab
 * pages, the extra grid columns and the warning panel, wiring each control's events to handlers.
 * It ends by resuming layout on every container and ending initialization of the grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Resources;
using System.Data.Sql;

using Ui = Quaretix.InShop.Designer.GUI.Components;

using Quaretix.InShop.Designer.Filters;


using Quaretix.InShop.Designer.GUI.Components;
using System.Data.SqlClient;

using System.Security.AccessControl;
using Quaretix.InShop.Designer.ImageViewer;
using Quaretix.InShop.Designer.Modules.Properties;




namespace Quaretix.InShop.Designer.Modules
{
    public partial class ProductsCodebookEdit

    {

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit Dispose call, and skipped when
            // none were created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the base control is released even when components is null.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductsCodebookEdit));
            this.ulAssemblyParams.Location = new System.Drawing.Point(3, 36);
            this.ulAssemblyParams.Name = "ulAssemblyParams";
            this.ulAssemblyParams.Size = new System.Drawing.Size(468, 16);
            this.ulAssemblyParams.TabIndex = 15;
            this.ulAssemblyParams.Text = "Parametry vyrobku" /*no translate*/;
            this.panel27.Controls.Add(this.cbDiscountApplyWay);
            this.panel27.Controls.Add(this.cbUseGivenPrice);
            this.panel27.Controls.Add(this.leAmount);
            this.panel27.Controls.Add(this.btnSetDefaultAssProduct);
            this.panel27.Controls.Add(this.lePriceVAT);
            this.panel27.Controls.Add(this.lblDiscountApplyWay);
            this.panel27.Controls.Add(this.lePrice);
            this.panel27.Controls.Add(this.cbIncludeInWeightCalculator);
            this.panel27.Controls.Add(this.lblPriceRounding);
            this.panel27.Controls.Add(this.cbPriceRounding);
            this.panel27.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel27.Location = new System.Drawing.Point(0, 223);
            this.panel27.Name = "panel27";
            this.panel27.Size = new System.Drawing.Size(550, 152);
            this.panel27.TabIndex = 28;
            // 
            // cbDiscountApplyWay
            // 
            this.cbDiscountApplyWay.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.cbDiscountApplyWay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDiscountApplyWay.FormattingEnabled = true;
            this.cbDiscountApplyWay.Location = new System.Drawing.Point(121, 70);
            this.cbDiscountApplyWay.Name = "cbDiscountApplyWay";
            this.cbDiscountApplyWay.Size = new System.Drawing.Size(206, 25);
            this.cbDiscountApplyWay.TabIndex = 26;
            this.cbDiscountApplyWay.SelectedIndexChanged += new System.EventHandler(this.cbDiscountApplyWay_SelectedIndexChanged);
            // 
            // cbUseGivenPrice
            // 
            this.cbUseGivenPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.cbUseGivenPrice.Location = new System.Drawing.Point(14, 20);
            this.cbUseGivenPrice.Name = "cbUseGivenPrice";
            this.cbUseGivenPrice.Size = new System.Drawing.Size(326, 17);
            this.cbUseGivenPrice.TabIndex = 20;
            this.cbUseGivenPrice.Text = "Pouzit cenu uvedenou u sestavy" /*no translate*/;
            this.cbUseGivenPrice.UseVisualStyleBackColor = true;
            this.cbUseGivenPrice.CheckedChanged += new System.EventHandler(this.cbUseGivenPrice_CheckedChanged);
            // 
            // leAmount
            // 
            this.leAmount.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.leAmount.AutoUpdateInterval = 1500;
            this.leAmount.AutoUpdateValue = false;
            this.leAmount.CurrencyFormat = "{0}";
            this.leAmount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leAmount.IgnoreDecimalSeparator = false;
            this.leAmount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leAmount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leAmount.LabelSpacing = 8;
            this.leAmount.LabelText = "Mnozstvi" /*no translate*/;
            this.leAmount.Location = new System.Drawing.Point(438, 70);
            this.leAmount.MaxLength = 20;
            this.leAmount.MinusValueEnabled = false;
            this.leAmount.Name = "leAmount";
            this.leAmount.NullString = "";
            this.leAmount.NumberFormat = "#,##0.00";
            this.leAmount.Size = new System.Drawing.Size(99, 24);
            this.leAmount.TabIndex = 22;
            this.leAmount.Text = "             ";
            this.leAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leAmount.TruncateNumberFormat = "#,##0.";
            this.leAmount.Value = -2147483648;
            this.leAmount.OnValueChanged += new System.EventHandler(this.leAmount_OnValueChanged);
            this.leAmount.TextChanged += new System.EventHandler(this.leAmount_TextChanged);
            // 
            // btnSetDefaultAssProduct
            // 
            this.btnSetDefaultAssProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)

                        ));
            this.btnSetDefaultAssProduct.BackColor = System.Drawing.SystemColors.Control;
            this.btnSetDefaultAssProduct.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSetDefaultAssProduct.Location = new System.Drawing.Point(379, 6);
            this.btnSetDefaultAssProduct.Name = "btnSetDefaultAssProduct";
            this.btnSetDefaultAssProduct.Size = new System.Drawing.Size(168, 24);
            this.btnSetDefaultAssProduct.TabIndex = 19;
            this.btnSetDefaultAssProduct.Text = "Nastavit vyrobek jako implicitni" /*no translate*/;
            this.btnSetDefaultAssProduct.UseVisualStyleBackColor = false;
            this.btnSetDefaultAssProduct.Click += new System.EventHandler(this.btnSetDefaultAssProduct_Click);
            // 
            // lePriceVAT
            // 
            this.lePriceVAT.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.lePriceVAT.AutoUpdateInterval = 1500;
            this.lePriceVAT.AutoUpdateValue = false;
            this.lePriceVAT.CurrencyFormat = "{0} Kč";
            this.lePriceVAT.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lePriceVAT.IgnoreDecimalSeparator = false;
            this.lePriceVAT.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePriceVAT.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePriceVAT.LabelSpacing = 8;
            this.lePriceVAT.LabelText = "Cena s DPH" /*no translate*/;
            this.lePriceVAT.Location = new System.Drawing.Point(438, 126);
            this.lePriceVAT.MaxLength = 20;
            this.lePriceVAT.MinusValueEnabled = false;
            this.lePriceVAT.Name = "lePriceVAT";
            this.lePriceVAT.NullString = "(nezadáno)";
            this.lePriceVAT.NumberFormat = "#,##0.00";
            this.lePriceVAT.Size = new System.Drawing.Size(99, 24);
            this.lePriceVAT.TabIndex = 23;
            this.lePriceVAT.Text = "(nezadáno)      ";
            this.lePriceVAT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lePriceVAT.TruncateNumberFormat = "#,##0.";
            this.lePriceVAT.Value = -2147483648;
            this.lePriceVAT.OnValueChanged += new System.EventHandler(this.cbUseGivenPrice_CheckedChanged);
            this.lePriceVAT.TextChanged += new System.EventHandler(this.lePriceVAT_TextChanged);
            // 
            // lblDiscountApplyWay
            // 
            this.lblDiscountApplyWay.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.lblDiscountApplyWay.AutoSize = true;
            this.lblDiscountApplyWay.Location = new System.Drawing.Point(31, 73);
            this.lblDiscountApplyWay.Name = "lblDiscountApplyWay";
            this.lblDiscountApplyWay.Size = new System.Drawing.Size(83, 17);
            this.lblDiscountApplyWay.TabIndex = 18;
            this.lblDiscountApplyWay.Text = "Aplikace slev" /*no translate*/;
            // 
            // lePrice
            // 
            this.lePrice.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.lePrice.AutoUpdateInterval = 1500;
            this.lePrice.AutoUpdateValue = false;
            this.lePrice.CurrencyFormat = "{0} Kč";
            this.lePrice.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lePrice.IgnoreDecimalSeparator = false;
            this.lePrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePrice.LabelSpacing = 8;
            this.lePrice.LabelText = "Cena" /*no translate*/;
            this.lePrice.Location = new System.Drawing.Point(438, 97);
            this.lePrice.MaxLength = 20;
            this.lePrice.MinusValueEnabled = false;
            this.lePrice.Name = "lePrice";
            this.lePrice.NullString = "(nezadáno)";
            this.lePrice.NumberFormat = "#,##0.00";
            this.lePrice.Size = new System.Drawing.Size(99, 24);
            this.lePrice.TabIndex = 24;
            this.lePrice.Text = "(nezadáno)      ";
            this.lePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lePrice.TruncateNumberFormat = "#,##0.";
            this.lePrice.Value = -2147483648;
            this.lePrice.OnValueChanged += new System.EventHandler(this.cbUseGivenPrice_CheckedChanged);
            this.lePrice.TextChanged += new System.EventHandler(this.lePrice_TextChanged);
            // 
            // cbIncludeInWeightCalculator
            // 
            this.cbIncludeInWeightCalculator.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.cbIncludeInWeightCalculator.Location = new System.Drawing.Point(14, 43);
            this.cbIncludeInWeightCalculator.Name = "cbIncludeInWeightCalculator";
            this.cbIncludeInWeightCalculator.Size = new System.Drawing.Size(523, 21);
            this.cbIncludeInWeightCalculator.TabIndex = 21;
            this.cbIncludeInWeightCalculator.Text = "Do vypoctu hmotnosti zaradit i hmotnost komponent" /*no translate*/;
            this.cbIncludeInWeightCalculator.UseVisualStyleBackColor = true;
            this.cbIncludeInWeightCalculator.CheckedChanged += new System.EventHandler(this.cbIncludeInWeightCalculator_CheckedChanged);
            // 
            // lblPriceRounding
            // 
            this.lblPriceRounding.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.lblPriceRounding.AutoSize = true;
            this.lblPriceRounding.Location = new System.Drawing.Point(31, 102);
            this.lblPriceRounding.Name = "lblPriceRounding";
            this.lblPriceRounding.Size = new System.Drawing.Size(102, 17);
            this.lblPriceRounding.TabIndex = 20;
            this.lblPriceRounding.Text = "Zaokrouhlovani" /*no translate*/;
            // 
            // cbPriceRounding
            // 
            this.cbPriceRounding.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.cbPriceRounding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPriceRounding.FormattingEnabled = true;
            this.cbPriceRounding.Location = new System.Drawing.Point(121, 99);
            this.cbPriceRounding.Name = "cbPriceRounding";
            this.cbPriceRounding.Size = new System.Drawing.Size(206, 25);
            this.cbPriceRounding.TabIndex = 25;
            this.cbPriceRounding.SelectedIndexChanged += new System.EventHandler(this.cbPriceRounding_SelectedIndexChanged);
            // 
            // AssemblyHorizontalSplitter
            // 
            this.AssemblyHorizontalSplitter.BackColor = System.Drawing.SystemColors.Window;
            this.AssemblyHorizontalSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.AssemblyHorizontalSplitter.Location = new System.Drawing.Point(1, 89);
            this.AssemblyHorizontalSplitter.MinSize = 90;
            this.AssemblyHorizontalSplitter.Name = "AssemblyHorizontalSplitter";
            this.AssemblyHorizontalSplitter.Size = new System.Drawing.Size(550, 3);
            this.AssemblyHorizontalSplitter.TabIndex = 5;
            this.AssemblyHorizontalSplitter.TabStop = false;
            this.AssemblyHorizontalSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplittersMoved);
            // 
            // pnlAssProps
            // 
            this.pnlAssProps.BackColor = System.Drawing.SystemColors.Window;
            this.pnlAssProps.Controls.Add(this.chbRequired);
            this.pnlAssProps.Controls.Add(this.cbCanChooseMoreParts);
            this.pnlAssProps.Controls.Add(this.cbCanChooseDifferentAmountThanDefault);
            this.pnlAssProps.Controls.Add(this.cbChoosingType);
            this.pnlAssProps.Controls.Add(this.leDefaultAmount);
            this.pnlAssProps.Controls.Add(this.lblChoosingType);
            this.pnlAssProps.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAssProps.Location = new System.Drawing.Point(1, 1);
            this.pnlAssProps.Name = "pnlAssProps";
            this.pnlAssProps.Size = new System.Drawing.Size(550, 88);
            this.pnlAssProps.TabIndex = 3;
            // 
            // chbRequired
            // 
            this.chbRequired.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)

                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chbRequired.Location = new System.Drawing.Point(206, 5);
            this.chbRequired.Name = "chbRequired";
            this.chbRequired.Size = new System.Drawing.Size(552, 17);
            this.chbRequired.TabIndex = 15;
            this.chbRequired.Text = "Výběr komponenty ze skupiny není povinný" /*no translate*/;
            this.chbRequired.UseVisualStyleBackColor = true;
            this.chbRequired.CheckedChanged += new System.EventHandler(this.chbRequired_CheckedChanged);
            // 
            // cbCanChooseMoreParts
            // 
            this.cbCanChooseMoreParts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)

                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCanChooseMoreParts.Location = new System.Drawing.Point(206, 51);
            this.cbCanChooseMoreParts.Name = "cbCanChooseMoreParts";
            this.cbCanChooseMoreParts.Size = new System.Drawing.Size(326, 17);
            this.cbCanChooseMoreParts.TabIndex = 17;
            this.cbCanChooseMoreParts.Text = "Zakaznik si muze vybrat vice prvku skupiny" /*no translate*/;
            this.cbCanChooseMoreParts.UseVisualStyleBackColor = true;
            this.cbCanChooseMoreParts.CheckedChanged += new System.EventHandler(this.cbCanChooseMoreParts_CheckedChanged);
            // 
            // cbCanChooseDifferentAmountThanDefault
            // 
            this.cbCanChooseDifferentAmountThanDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)

                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCanChooseDifferentAmountThanDefault.Location = new System.Drawing.Point(206, 28);
            this.cbCanChooseDifferentAmountThanDefault.Name = "cbCanChooseDifferentAmountThanDefault";
            this.cbCanChooseDifferentAmountThanDefault.Size = new System.Drawing.Size(326, 17);
            this.cbCanChooseDifferentAmountThanDefault.TabIndex = 16;
            this.cbCanChooseDifferentAmountThanDefault.Text = "Zakaznik si muze zvolit jiny pocet vyrobku nez je vychozi pocet" /*no translate*/;
            this.cbCanChooseDifferentAmountThanDefault.UseVisualStyleBackColor = true;
            this.cbCanChooseDifferentAmountThanDefault.CheckedChanged += new System.EventHandler(this.cbCanChooseDifferentAmountThanDefault_CheckedChanged);
            // 
            // cbChoosingType
            // 
            this.cbChoosingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbChoosingType.FormattingEnabled = true;
            this.cbChoosingType.Location = new System.Drawing.Point(9, 21);
            this.cbChoosingType.Name = "cbChoosingType";
            this.cbChoosingType.Size = new System.Drawing.Size(186, 25);
            this.cbChoosingType.TabIndex = 13;
            this.cbChoosingType.SelectedIndexChanged += new System.EventHandler(this.cbChoosingType_SelectedIndexChanged);
            // 
            // leDefaultAmount
            // 
            this.leDefaultAmount.AutoUpdateInterval = 1500;
            this.leDefaultAmount.AutoUpdateValue = false;
            this.leDefaultAmount.CurrencyFormat = "{0}";
            this.leDefaultAmount.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leDefaultAmount.IgnoreDecimalSeparator = false;
            this.leDefaultAmount.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefaultAmount.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.leDefaultAmount.LabelSpacing = 0;
            this.leDefaultAmount.LabelText = "Pocet instanci" /*no translate*/;
            this.leDefaultAmount.Location = new System.Drawing.Point(9, 60);
            this.leDefaultAmount.MaxLength = 14;
            this.leDefaultAmount.MinusValueEnabled = false;
            this.leDefaultAmount.Name = "leDefaultAmount";
            this.leDefaultAmount.NullString = "";
            this.leDefaultAmount.NumberFormat = "#,##0.00";
            this.leDefaultAmount.Size = new System.Drawing.Size(63, 24);
            this.leDefaultAmount.TabIndex = 0;
            this.leDefaultAmount.Text = "          ";
            this.leDefaultAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leDefaultAmount.TruncateNumberFormat = "#,##0.";
            this.leDefaultAmount.Value = -2147483648;
            this.leDefaultAmount.OnValueChanged += new System.EventHandler(this.leDefaultAmount_OnValueChanged);
            this.leDefaultAmount.TextChanged += new System.EventHandler(this.leDefaultAmount_TextChanged);
            // 
            // lblChoosingType
            // 
            this.lblChoosingType.AutoSize = true;
            this.lblChoosingType.Location = new System.Drawing.Point(9, 6);
            this.lblChoosingType.Name = "lblChoosingType";
            this.lblChoosingType.Size = new System.Drawing.Size(80, 17);
            this.lblChoosingType.TabIndex = 2;
            this.lblChoosingType.Text = "Typ vyberu" /*no translate*/;
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.lblAssemblyInfo,
            this.lblAssemblyName});
            this.toolStrip2.Location = new System.Drawing.Point(1, 1);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip2.Size = new System.Drawing.Size(550, 25);
            this.toolStrip2.TabIndex = 12;
            this.toolStrip2.Text = "toolStrip3";
            this.toolStrip2.Visible = false;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(5, 22);
            // 
            // lblAssemblyInfo
            // 
            this.lblAssemblyInfo.Image = ((System.Drawing.Image)(resources.GetObject("lblAssemblyInfo.Image")));
            this.lblAssemblyInfo.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.lblAssemblyInfo.Name = "lblAssemblyInfo";
            this.lblAssemblyInfo.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblAssemblyInfo.Padding = new System.Windows.Forms.Padding(TAB_OWNFILES, 0, 0, 0);
            this.lblAssemblyInfo.Size = new System.Drawing.Size(233, 22);
            this.lblAssemblyInfo.Text = "Nastavení skupiny komponent";
            this.lblAssemblyInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAssemblyName
            // 
            this.lblAssemblyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblAssemblyName.Name = "lblAssemblyName";
            this.lblAssemblyName.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblAssemblyName.Size = new System.Drawing.Size(53, 22);
            this.lblAssemblyName.Text = "Nazev" /*no translate*/;
            // 
            // AssemblyVerticalSplitter
            // 
            this.AssemblyVerticalSplitter.Location = new System.Drawing.Point(216, 3);
            this.AssemblyVerticalSplitter.Name = "AssemblyVerticalSplitter";
            this.AssemblyVerticalSplitter.Size = new System.Drawing.Size(3, 468);
            this.AssemblyVerticalSplitter.TabIndex = 6;
            this.AssemblyVerticalSplitter.TabStop = false;
            this.AssemblyVerticalSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplittersMoved);
            // 
            // pnlAss
            // 
            this.pnlAss.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlAss.Controls.Add(this.panel18);
            this.pnlAss.Controls.Add(this.toolStrip3);
            this.pnlAss.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlAss.Location = new System.Drawing.Point(3, 3);
            this.pnlAss.Name = "pnlAss";
            this.pnlAss.Padding = new System.Windows.Forms.Padding(1);
            this.pnlAss.Size = new System.Drawing.Size(213, 468);
            this.pnlAss.TabIndex = 4;
            // 
            // panel18
            // 
            this.panel18.BackColor = System.Drawing.SystemColors.Window;
            this.panel18.Controls.Add(this.lbAssemblies);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel18.Location = new System.Drawing.Point(1, 28);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(211, 439);
            this.panel18.TabIndex = 2;
            // 
            // lbAssemblies
            // 
            this.lbAssemblies.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbAssemblies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbAssemblies.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbAssemblies.FormattingEnabled = true;
            this.lbAssemblies.ItemHeight = 18;
            this.lbAssemblies.Location = new System.Drawing.Point(0, 0);
            this.lbAssemblies.Name = "lbAssemblies";
            this.lbAssemblies.Size = new System.Drawing.Size(211, 439);
            this.lbAssemblies.TabIndex = TAB_COMPONENTS;
            this.lbAssemblies.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbAssemblies_DrawItem);
            this.lbAssemblies.SelectedIndexChanged += new System.EventHandler(this.lbAssemblies_SelectedIndexChanged);
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAssembly,
            this.btnDeleteAssembly,
            this.toolStripSeparator1,
            this.btnAssUp,
            this.btnAssDown});
            this.toolStrip3.Location = new System.Drawing.Point(1, 1);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(211, 27);
            this.toolStrip3.TabIndex = TAB_OWNFILES;
            this.toolStrip3.Text = "toolStrip2";
            // 
            // btnAddAssembly
            // 
            this.btnAddAssembly.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAssembly.Image")));
            this.btnAddAssembly.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAssembly.Name = "btnAddAssembly";
            this.btnAddAssembly.Size = new System.Drawing.Size(68, 24);
            this.btnAddAssembly.Text = "Pridat" /*no translate*/;
            this.btnAddAssembly.Click += new System.EventHandler(this.btnAddAssembly_Click);
            // 
            // btnDeleteAssembly
            // 
            this.btnDeleteAssembly.Enabled = false;
            this.btnDeleteAssembly.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteAssembly.Image")));
            this.btnDeleteAssembly.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteAssembly.Name = "btnDeleteAssembly";
            this.btnDeleteAssembly.Size = new System.Drawing.Size(90, 24);
            this.btnDeleteAssembly.Text = "Odstranit" /*no translate*/;
            this.btnDeleteAssembly.Click += new System.EventHandler(this.btnDeleteAssembly_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // btnAssUp
            // 
            this.btnAssUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAssUp.Enabled = false;
            this.btnAssUp.Image = ((System.Drawing.Image)(resources.GetObject("btnAssUp.Image")));
            this.btnAssUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAssUp.Name = "btnAssUp";
            this.btnAssUp.Size = new System.Drawing.Size(23, 24);
            this.btnAssUp.Text = "toolStripButton1";
            this.btnAssUp.Click += new System.EventHandler(this.btnAssUp_Click);
            // 
            // btnAssDown
            // 
            this.btnAssDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAssDown.Enabled = false;
            this.btnAssDown.Image = ((System.Drawing.Image)(resources.GetObject("btnAssDown.Image")));
            this.btnAssDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAssDown.Name = "btnAssDown";
            this.btnAssDown.Size = new System.Drawing.Size(23, 24);
            this.btnAssDown.Text = "toolStripButton1";
            this.btnAssDown.Click += new System.EventHandler(this.btnAssDown_Click);
            // 
            // tbOwnFields
            // 
            this.tbOwnFields.Location = new System.Drawing.Point(4, 48);
            this.tbOwnFields.Name = "tbOwnFields";
            this.tbOwnFields.Padding = new System.Windows.Forms.Padding(3);
            this.tbOwnFields.Size = new System.Drawing.Size(774, 474);
            this.tbOwnFields.TabIndex = TAB_OWNFILES;
            this.tbOwnFields.Text = "tabPage1" /*no translate*/;
            this.tbOwnFields.UseVisualStyleBackColor = true;
            this.tbOwnFields.Leave += new System.EventHandler(this.tbOwnFields_Leave);
            // 
            // tpCategories
            // 
            this.tpCategories.Location = new System.Drawing.Point(4, 48);
            this.tpCategories.Name = "tpCategories";
            this.tpCategories.Padding = new System.Windows.Forms.Padding(3);
            this.tpCategories.Size = new System.Drawing.Size(774, 474);
            this.tpCategories.TabIndex = 1;
            this.tpCategories.Text = "Zařazení výrobku do kategorií" /*no translate*/;
            this.tpCategories.UseVisualStyleBackColor = true;
            // 
            // tpOtherRefers
            // 
            this.tpOtherRefers.Location = new System.Drawing.Point(4, 48);
            this.tpOtherRefers.Name = "tpOtherRefers";
            this.tpOtherRefers.Padding = new System.Windows.Forms.Padding(3);
            this.tpOtherRefers.Size = new System.Drawing.Size(774, 474);
            this.tpOtherRefers.TabIndex = TAB_COMPONENTS;
            this.tpOtherRefers.Text = "Další soubory" /*no translate*/;
            this.tpOtherRefers.UseVisualStyleBackColor = true;
            // 
            // timeFocusSender
            // 
            this.timeFocusSender.Interval = 1;
            this.timeFocusSender.Tick += new System.EventHandler(this.timeFocusSender_Tick);
            // 
            // dataGridViewImageColumn3
            // 
            this.dataGridViewImageColumn3.HeaderText = "";
            this.dataGridViewImageColumn3.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.kostka;
            this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
            this.dataGridViewImageColumn3.ReadOnly = true;
            this.dataGridViewImageColumn3.Width = 20;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.FillWeight = 50F;
            this.dataGridViewTextBoxColumn4.HeaderText = "ProductName" /*no translate*/;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.FillWeight = 25F;
            this.dataGridViewTextBoxColumn5.HeaderText = "CatalogueNumber" /*no translate*/;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.FillWeight = 25F;
            this.dataGridViewTextBoxColumn6.HeaderText = "Manufacturer" /*no translate*/;
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn9.FillWeight = 25F;
            this.dataGridViewTextBoxColumn9.HeaderText = "Manufacturer" /*no translate*/;
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mkToolTip1
            // 
            this.mkToolTip1.Image = null;
            this.mkToolTip1.OwnerDraw = true;
            // 
            // warningPanel1
            // 
            this.warningPanel1.AutoHide = true;
            this.warningPanel1.BackgroundColorEnd = System.Drawing.Color.PaleGoldenrod;
            this.warningPanel1.BackgroundColorStart = System.Drawing.SystemColors.Info;
            this.warningPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.warningPanel1.FrameColor = System.Drawing.Color.Silver;
            this.warningPanel1.Location = new System.Drawing.Point(0, 0);
            this.warningPanel1.Margin = new System.Windows.Forms.Padding(3, 3, 3, TAB_OWNFILES);
            this.warningPanel1.Name = "warningPanel1";
            this.warningPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.warningPanel1.SelectedIndex = -1;
            this.warningPanel1.Size = new System.Drawing.Size(782, 45);
            this.warningPanel1.SoundForInfoEnabled = false;
            this.warningPanel1.SoundForLightWarningEnabled = false;
            this.warningPanel1.SoundsEnabled = false;
            this.warningPanel1.Style = Quaretix.InShop.Designer.GUI.Components.WarningPanelStyle.Custom;
            this.warningPanel1.TabIndex = 124;
            this.warningPanel1.TextColor = System.Drawing.SystemColors.InfoText;
            this.warningPanel1.TextStyle = System.Drawing.FontStyle.Regular;
            this.warningPanel1.Visible = false;
            this.warningPanel1.OnActionButtonClick += new System.EventHandler<Quaretix.InShop.Designer.GUI.Components.WarningButtonEventArgs>(this.warningPanel1_OnActionButtonClick);
            // 
            // ProductsCodebookEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.warningPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ProductsCodebookEdit";
            this.Size = new System.Drawing.Size(782, 571);
            this.tcMain.ResumeLayout(false);
            this.tpInfo.ResumeLayout(false);
            this.pnl1ClientArea.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.pnlParamsContainer.ResumeLayout(false);
            this.pnlParamsContainer.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tpPrices.ResumeLayout(false);
            this.tpPrices.PerformLayout();
            this.tcPriceLists.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPriceLists)).EndInit();
            this.tsPriceLists.ResumeLayout(false);
            this.tsPriceLists.PerformLayout();
            this.tpAmountPrices.ResumeLayout(false);
            this.tpAmountPrices.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAmountPrices)).EndInit();
            this.tsAmountPrices.ResumeLayout(false);
            this.tsAmountPrices.PerformLayout();
            this.pBasicPrices.ResumeLayout(false);
            this.pBasicPrices.PerformLayout();
            this.tsPriceCurrency.ResumeLayout(false);
            this.tsPriceCurrency.PerformLayout();
            this.panel23.ResumeLayout(false);
            this.panel23.PerformLayout();
            this.tpDescription.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel21.ResumeLayout(false);
            this.panel19.ResumeLayout(false);
            this.panel19.PerformLayout();
            this.panel20.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            this.panel22.PerformLayout();
            this.tabSEO.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.tpRelations.ResumeLayout(false);
            this.tcRelationTypes.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panelRelations.ResumeLayout(false);
            this.panelRelations.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgRelations)).EndInit();
            this.tsRelations.ResumeLayout(false);
            this.tsRelations.PerformLayout();
            this.tpPictures.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tpProperties.ResumeLayout(false);
            this.tcProperties.ResumeLayout(false);
            this.tpParameters.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel26.ResumeLayout(false);
            this.pnlParamInfo.ResumeLayout(false);
            this.pnlParamInfo.PerformLayout();
            this.tsParamsInfo.ResumeLayout(false);
            this.tsParamsInfo.PerformLayout();
            this.pnlParams.ResumeLayout(false);
            this.pnlParams.PerformLayout();
            this.panel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgParameters)).EndInit();
            this.tsParamsBtns.ResumeLayout(false);
            this.tsParamsBtns.PerformLayout();
            this.tpSelectableProperty.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel24.ResumeLayout(false);
            this.panel25.ResumeLayout(false);
            this.panel25.PerformLayout();
            this.pnlPropertyInfo.ResumeLayout(false);
            this.pnlPropertyInfo.PerformLayout();
            this.tsPropsInfo.ResumeLayout(false);
            this.tsPropsInfo.PerformLayout();
            this.pnlSelectableProps.ResumeLayout(false);
            this.pnlSelectableProps.PerformLayout();
            this.panel13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSelectableParameters)).EndInit();
            this.tsProperties.ResumeLayout(false);
            this.tsProperties.PerformLayout();
            this.tpDiscounts.ResumeLayout(false);
            this.panel28.ResumeLayout(false);
            this.mkTabControl1.ResumeLayout(false);
            this.tabDicount.ResumeLayout(false);
            this.tabDicount.PerformLayout();
            this.gbActionDiscount.ResumeLayout(false);
            this.gbActionDiscount.PerformLayout();
            this.pnlInfoAboutDiscountCounting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.gbActionSeason.ResumeLayout(false);
            this.gbActionSeason.PerformLayout();
            this.gbDiscountValue.ResumeLayout(false);
            this.gbDiscountValue.PerformLayout();
            this.gbDiscountToRecommendedPrice.ResumeLayout(false);
            this.gbDiscountToRecommendedPrice.PerformLayout();
            this.pnlDiscountToRecommendedPriceWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbMarginToBuyingPrice.ResumeLayout(false);
            this.gbMarginToBuyingPrice.PerformLayout();
            this.pnlMarginToBuyingPriceWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tpExtrapay.ResumeLayout(false);
            this.tpComponents.ResumeLayout(false);
            this.pnlAssArea.ResumeLayout(false);
            this.pnlAssArea.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel30.ResumeLayout(false);
            this.panel27.ResumeLayout(false);
            this.panel27.PerformLayout();
            this.pnlAssProps.ResumeLayout(false);
            this.pnlAssProps.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.pnlAss.ResumeLayout(false);
            this.pnlAss.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
