using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls.ValuesControls
{
    /// <summary>
    /// Описывает компонент для ввода даты и времени
    /// </summary>
    public class DateTimeValue : System.Windows.Forms.UserControl, IConditionSettingControlInterface
    {
        private System.Windows.Forms.DateTimePicker dtpValue;
        private System.Windows.Forms.Label lblSuffix;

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
            this.dtpValue = new System.Windows.Forms.DateTimePicker();
            this.lblSuffix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dtpValue
            // 
            this.dtpValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.dtpValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpValue.Location = new System.Drawing.Point(0, 0);
            this.dtpValue.Name = "dtpValue";
            this.dtpValue.Size = new System.Drawing.Size(200, 21);
            this.dtpValue.TabIndex = 0;
            this.dtpValue.ValueChanged += new System.EventHandler(this.dtpValue_ValueChanged);
            // 
            // lblSuffix
            // 
            this.lblSuffix.AutoSize = true;
            this.lblSuffix.Location = new System.Drawing.Point(206, 6);
            this.lblSuffix.Name = "lblSuffix";
            this.lblSuffix.Size = new System.Drawing.Size(0, 13);
            this.lblSuffix.TabIndex = 1;
            // 
            // DateTimeValue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSuffix);
            this.Controls.Add(this.dtpValue);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "DateTimeValue";
            this.Size = new System.Drawing.Size(232, 35);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Происходит при изменении значения
        /// </summary>
        public event EventHandler OnDataChanged;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Инициализирует новый экземпляр класса DateTimeValue
        /// </summary>
        public DateTimeValue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Возвращает или задает значение введеного дня и времени в контроле
        /// </summary>
        public Object Value
        {
            get { return dtpValue.Value; }
            // Convert.ToDateTime turns null into DateTime.MinValue and parses strings with the
            // current culture; the picker then throws for any date outside its MinDate to MaxDate
            // range, and DateTime.MinValue is outside it.
            set { dtpValue.Value = Convert.ToDateTime(value); }
        }

        private Quaretix.InShop.Designer.Modules.DesignerInfrastructure infrastructure;

        /// <summary>
        /// Устанавливает объект, содержащий различную значимую информацию  о конструкторе
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            set
            {
                infrastructure = value;
                // The picker uses a custom format, and that format comes only from this language
                // string, so the shown pattern depends on this setter having run. A null value or
                // a null LanguageManager throws here.
                dtpValue.CustomFormat = infrastructure.LanguageManager.GetString(823);
            }
        }

        /// <summary>
        /// Происходит при изменении положения курсора в контроле выбора даты и времени
        /// </summary>
        /// <param name="sender">Ссылка на отправителя события</param>
        /// <param name="e">Параметры события</param>
        private void dtpValue_ValueChanged(object sender, EventArgs e)
        {
            // The picker itself, not this user control, is passed on as the sender.
            if (OnDataChanged != null)
                OnDataChanged(sender, e);
        }

        /// <summary>
        /// Возвращает компонент для выбора даты и времени
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                // Only the picker is returned, without the suffix label; the grid hangs its
                // tooltip on it.
                return dtpValue;
            }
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
                // The label auto-sizes and starts at x = 206: the 200-pixel picker plus a 6-pixel
                // gap.
                lblSuffix.Text = value;
            }
        }
    }
}
