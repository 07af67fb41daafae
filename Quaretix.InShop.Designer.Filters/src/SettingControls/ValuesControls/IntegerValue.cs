using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Описывает компонент для ввода целого числа
    /// </summary>
    public class IntegerValue : System.Windows.Forms.UserControl, IConditionSettingControlInterface
    {
        /// <summary>
        /// Происходит при изменении значения
        /// </summary>
        public event EventHandler OnDataChanged;

        private System.ComponentModel.IContainer components = null;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit tbValue;

        /// <summary>
        /// Инициализирует новый экземпляр класса IntegerValue
        /// </summary>
        public IntegerValue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Получает или задает значение
        /// </summary>
        public object Value
        {
            get
            {
                return tbValue.Value;
            }
            set
            {
                // Convert.ToInt32 turns null into 0, rounds fractions to the nearest even integer
                // (2.5 gives 2, 3.5 gives 4) and throws on text that is not a number or lies
                // outside Int32.
                tbValue.Value = Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Происходит при изменении текста в контроле для ввода целого числа
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void tbValue_OnValueChanged(object sender, EventArgs e)
        {
            // The inner editor, not this user control, is passed on as the sender.
            if (OnDataChanged != null)
                OnDataChanged(sender, e);
        }

        /// <summary>
        /// Устанавливает объект, содержащий различную значимую информацию  о конструкторе
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            set { }
        }

        /// <summary>
        /// Получает сам компонент ввода целого числа
        /// </summary>
        public Control Control
        {
            // Only the editor is returned, without the suffix label; the grid hangs its tooltip on
            // this control.
            get { return tbValue; }
        }

        private System.Windows.Forms.Label lblSuffix;

        /// <summary>
        /// Получает или задает суффикс, отображаемый после введенного значения
        /// </summary>
        public string Suffix
        {
            get
            {
                return lblSuffix.Text;
            }
            set
            {
                // The label auto-sizes and starts at x = 127, just past the 121-pixel editor plus
                // a 6-pixel gap.
                lblSuffix.Text = value;
            }
        }

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Значение, показывающее, нужно ли освобождать управляемые ресурсы</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbValue = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblSuffix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbValue
            // 
            this.tbValue.AutoUpdateValue = false;
            this.tbValue.CurrencyFormat = "{0}";
            this.tbValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbValue.IgnoreDecimalSeparator = true;
            this.tbValue.Location = new System.Drawing.Point(0, 0);
            this.tbValue.MaxLength = 20;
            this.tbValue.MinusValueEnabled = false;
            this.tbValue.Name = "tbValue";
            this.tbValue.NullString = "(nezadáno)";
            this.tbValue.NumberFormat = "#,##0.00";
            this.tbValue.Size = new System.Drawing.Size(121, 21);
            this.tbValue.TabIndex = 0;
            this.tbValue.Text = "0";
            this.tbValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValue.TruncateNumberFormat = "#,##0.";
            this.tbValue.Value = 0;
            this.tbValue.OnValueChanged += new System.EventHandler(this.tbValue_OnValueChanged);
            // 
            // lblSuffix
            // 
            this.lblSuffix.AutoSize = true;
            this.lblSuffix.Location = new System.Drawing.Point(127, 3);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(0, 13);
            this.lblSuffix.TabIndex = 1;
            // 
            // IntegerValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSuffix);
            this.Controls.Add(this.tbValue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "IntegerValue";
            this.Size = new System.Drawing.Size(232, 35);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
