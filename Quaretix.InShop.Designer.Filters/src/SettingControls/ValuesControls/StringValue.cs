/*
 * Text editor for a condition value: a TextBox whose Text is the Value, with a suffix label just
 * past its 200-pixel width. Value writes through Convert.ToString, and every TextChanged is
 * forwarded as OnDataChanged. Infrastructure is accepted and ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Описывает компонент для ввода текста
    /// </summary>
    public class StringValue : System.Windows.Forms.UserControl, IConditionSettingControlInterface
    {
        /// <summary>
        /// Происходит при изменении значения
        /// </summary>
        public event EventHandler OnDataChanged;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.Label lblSuffix;

        /// <summary>
        /// Инициализирует новый экземпляр класса StringValue
        /// </summary>
        public StringValue()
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
                return tbValue.Text;
            }
            set
            {
                // null je prazdny text
                tbValue.Text = Convert.ToString(value);
            }
        }

        /// <summary>
        /// TextChanged fires on each keystroke and on any assignment through Value that changes the
        /// text, so subscribers see every intermediate edit.
        /// </summary>
        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            if (OnDataChanged != null)
                OnDataChanged(sender, e);
        }

        /// <summary>
        /// Устанавливает объект, содержащий различную значимую информацию  о конструкторе
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            // Discards the value; nothing in this control uses the infrastructure.
            set { }
        }

        /// <summary>
        /// Получает сам компонент ввода текста
        /// </summary>
        public Control Control
        {
            // Returns the inner TextBox, not this user control.
            get { return tbValue; }
        }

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
                lblSuffix.Text = value;
            }
        }

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when present; base.Dispose then disposes tbValue and
            // lblSuffix.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        private void InitializeComponent()
        {
            this.tbValue = new System.Windows.Forms.TextBox();
            this.lblSuffix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbValue
            // 
            this.tbValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbValue.Location = new System.Drawing.Point(0, 0);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(200, 21);
            this.tbValue.TabIndex = 0;
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            // 
            // lblSuffix
            // 
            this.lblSuffix.AutoSize = true;
            this.lblSuffix.Location = new System.Drawing.Point(206, 3);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(0, 13);
            this.lblSuffix.TabIndex = 1;
            // 
            // StringValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSuffix);
            this.Controls.Add(this.tbValue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "StringValue";
            this.Size = new System.Drawing.Size(232, 35);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
