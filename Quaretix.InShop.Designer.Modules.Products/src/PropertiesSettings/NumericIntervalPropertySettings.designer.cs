using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Properties;
namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    partial class NumericIntervalPropertySettings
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
            this.cbUseDefault = new System.Windows.Forms.CheckBox();
            this.leMaxValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.leMinValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ulPropertyName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.rbUseOwn = new System.Windows.Forms.RadioButton();
            this.rbUseDefault = new System.Windows.Forms.RadioButton();
            this.leDefMaxValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.leDefMinValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.btnReset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbUseDefault
            // 
            this.cbUseDefault.AutoSize = true;
            this.cbUseDefault.Location = new System.Drawing.Point(15, 33);
            this.cbUseDefault.Name = "cbUseDefault";
            this.cbUseDefault.Size = new System.Drawing.Size(137, 17);
            this.cbUseDefault.TabIndex = 16;
            this.cbUseDefault.Text = "Použít výchozí hodnotu";
            this.cbUseDefault.UseVisualStyleBackColor = true;
            this.cbUseDefault.Visible = false;
            this.cbUseDefault.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // leMaxValue
            // 
            this.leMaxValue.AutoUpdateValue = true;
            this.leMaxValue.CurrencyFormat = "{0}";
            this.leMaxValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leMaxValue.IgnoreDecimalSeparator = false;
            this.leMaxValue.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMaxValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMaxValue.LabelSpacing = 0;
            this.leMaxValue.LabelText = "Maximalni hodnota";
            this.leMaxValue.Location = new System.Drawing.Point(138, 147);
            this.leMaxValue.MaxLength = 20;
            this.leMaxValue.MinusValueEnabled = false;
            this.leMaxValue.Name = "leMaxValue";
            this.leMaxValue.NullString = "";
            this.leMaxValue.NumberFormat = "#,##0.0#####";
            this.leMaxValue.Size = new System.Drawing.Size(100, 21);
            this.leMaxValue.TabIndex = 22;
            this.leMaxValue.Text = "                 ";
            this.leMaxValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leMaxValue.TruncateNumberFormat = "#,##0.";
            this.leMaxValue.Value = -2147483648D;
            this.leMaxValue.OnValueChanged += new System.EventHandler(this.leMaxValue_OnValueChanged);
            this.leMaxValue.TextChanged += new System.EventHandler(this.leMinValue_TextChanged);
            // 
            // leMinValue
            // 
            this.leMinValue.AutoUpdateValue = true;
            this.leMinValue.CurrencyFormat = "{0}";
            this.leMinValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leMinValue.IgnoreDecimalSeparator = false;
            this.leMinValue.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leMinValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leMinValue.LabelSpacing = 0;
            this.leMinValue.LabelText = "Minimalni hodnota";
            this.leMinValue.Location = new System.Drawing.Point(30, 147);
            this.leMinValue.MaxLength = 20;
            this.leMinValue.MinusValueEnabled = false;
            this.leMinValue.Name = "leMinValue";
            this.leMinValue.NullString = "";
            this.leMinValue.NumberFormat = "#,##0.0#####";
            this.leMinValue.Size = new System.Drawing.Size(100, 21);
            this.leMinValue.TabIndex = 21;
            this.leMinValue.Text = "                 ";
            this.leMinValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leMinValue.TruncateNumberFormat = "#,##0.";
            this.leMinValue.Value = -2147483648D;
            this.leMinValue.OnValueChanged += new System.EventHandler(this.leMaxValue_OnValueChanged);
            this.leMinValue.TextChanged += new System.EventHandler(this.leMinValue_TextChanged);
            // 
            // ulPropertyName
            // 
            this.ulPropertyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulPropertyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulPropertyName.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulPropertyName.GradientHeight = 1;
            this.ulPropertyName.GradientLength = 80;
            this.ulPropertyName.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulPropertyName.LineStartLeft = 0;
            this.ulPropertyName.LineStartTop = 14;
            this.ulPropertyName.Location = new System.Drawing.Point(9, 9);
            this.ulPropertyName.Name = "ulPropertyName";
            this.ulPropertyName.Size = new System.Drawing.Size(396, 15);
            this.ulPropertyName.TabIndex = 17;
            this.ulPropertyName.Text = "Prop name";
            // 
            // rbUseOwn
            // 
            this.rbUseOwn.AutoSize = true;
            this.rbUseOwn.Location = new System.Drawing.Point(16, 109);
            this.rbUseOwn.Name = "rbUseOwn";
            this.rbUseOwn.Size = new System.Drawing.Size(95, 17);
            this.rbUseOwn.TabIndex = 26;
            this.rbUseOwn.TabStop = true;
            this.rbUseOwn.Text = "zde vybranou:";
            this.rbUseOwn.UseVisualStyleBackColor = true;
            this.rbUseOwn.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // rbUseDefault
            // 
            this.rbUseDefault.AutoSize = true;
            this.rbUseDefault.Location = new System.Drawing.Point(16, 31);
            this.rbUseDefault.Name = "rbUseDefault";
            this.rbUseDefault.Size = new System.Drawing.Size(97, 17);
            this.rbUseDefault.TabIndex = 25;
            this.rbUseDefault.TabStop = true;
            this.rbUseDefault.Text = "pouzit vychozi:";
            this.rbUseDefault.UseVisualStyleBackColor = true;
            this.rbUseDefault.CheckedChanged += new System.EventHandler(this.cbUseDefault_CheckedChanged);
            // 
            // leDefMaxValue
            // 
            this.leDefMaxValue.AutoUpdateValue = false;
            this.leDefMaxValue.BackColor = System.Drawing.SystemColors.Control;
            this.leDefMaxValue.CurrencyFormat = "{0}";
            this.leDefMaxValue.Enabled = false;
            this.leDefMaxValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leDefMaxValue.IgnoreDecimalSeparator = false;
            this.leDefMaxValue.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefMaxValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefMaxValue.LabelSpacing = 0;
            this.leDefMaxValue.LabelText = "Maximalni hodnota";
            this.leDefMaxValue.Location = new System.Drawing.Point(141, 69);
            this.leDefMaxValue.MaxLength = 20;
            this.leDefMaxValue.MinusValueEnabled = false;
            this.leDefMaxValue.Name = "leDefMaxValue";
            this.leDefMaxValue.NullString = "";
            this.leDefMaxValue.NumberFormat = "#,##0.0#####";
            this.leDefMaxValue.Size = new System.Drawing.Size(100, 21);
            this.leDefMaxValue.TabIndex = 30;
            this.leDefMaxValue.Text = "                 ";
            this.leDefMaxValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leDefMaxValue.TruncateNumberFormat = "#,##0.";
            this.leDefMaxValue.Value = -2147483648D;
            // 
            // leDefMinValue
            // 
            this.leDefMinValue.AutoUpdateValue = false;
            this.leDefMinValue.BackColor = System.Drawing.SystemColors.Control;
            this.leDefMinValue.CurrencyFormat = "{0}";
            this.leDefMinValue.Enabled = false;
            this.leDefMinValue.ForeColor = System.Drawing.SystemColors.GrayText;
            this.leDefMinValue.IgnoreDecimalSeparator = false;
            this.leDefMinValue.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leDefMinValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leDefMinValue.LabelSpacing = 0;
            this.leDefMinValue.LabelText = "Minimalni hodnota";
            this.leDefMinValue.Location = new System.Drawing.Point(33, 69);
            this.leDefMinValue.MaxLength = 20;
            this.leDefMinValue.MinusValueEnabled = false;
            this.leDefMinValue.Name = "leDefMinValue";
            this.leDefMinValue.NullString = "";
            this.leDefMinValue.NumberFormat = "#,##0.0#####";
            this.leDefMinValue.Size = new System.Drawing.Size(100, 21);
            this.leDefMinValue.TabIndex = 29;
            this.leDefMinValue.Text = "                 ";
            this.leDefMinValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.leDefMinValue.TruncateNumberFormat = "#,##0.";
            this.leDefMinValue.Value = -2147483648D;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.Undo_16x16;
            this.btnReset.Location = new System.Drawing.Point(385, 5);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(18, 18);
            this.btnReset.TabIndex = 35;
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.EnabledChanged += new System.EventHandler(this.btnReset_EnabledChanged);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // NumericIntervalPropertySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.leDefMaxValue);
            this.Controls.Add(this.leDefMinValue);
            this.Controls.Add(this.rbUseOwn);
            this.Controls.Add(this.rbUseDefault);
            this.Controls.Add(this.leMaxValue);
            this.Controls.Add(this.leMinValue);
            this.Controls.Add(this.ulPropertyName);
            this.Controls.Add(this.cbUseDefault);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "NumericIntervalPropertySettings";
            this.Size = new System.Drawing.Size(418, 241);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UnderlineLabel ulPropertyName;
        private System.Windows.Forms.CheckBox cbUseDefault;
        private LabeledCurrencyEdit leMaxValue;
        private LabeledCurrencyEdit leMinValue;
        private System.Windows.Forms.RadioButton rbUseOwn;
        private System.Windows.Forms.RadioButton rbUseDefault;
        private LabeledCurrencyEdit leDefMaxValue;
        private LabeledCurrencyEdit leDefMinValue;
        private System.Windows.Forms.Button btnReset;

    }
}
